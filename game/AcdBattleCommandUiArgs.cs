//----------------------------------------------------------------------
// @brief AcdBattle用のCommandUiに渡す引数
//----------------------------------------------------------------------
public class AcdBattleCommandUiArgs : CommandUiArgs {
  //========================================
  // @brief コンストラクタ
  // @param[in]	changedCoin	増減したコインの量
  //----------------------------------------
  public AcdBattleCommandUiArgs(long changedCoin) {
    // Holds the coin change from the retreat response; AcdBattleUiCtrl reads it back through
    // _changedCoin in CommandUi_DeactivateCb and passes it to the mission UI.
    _changedCoin = changedCoin;
  }
  //========================================
  // @brief 増減したコインの量のプロパティ
  //----------------------------------------
  public long _changedCoin { get; private set; }
}
