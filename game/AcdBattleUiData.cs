using System.Collections.Generic;

//----------------------------------------------------------------------
// @brief	AcBattle用のUiData
//----------------------------------------------------------------------
public class AcdBattleUiData : BattleUiData {
  /// <summary>
  /// Mission DB ID, used for the mission name, the background and the return screen.
  /// </summary>
  public int _missionId;
  /// <summary>
  /// Level passed with the mission's background ID to pick the background path and colour.
  /// </summary>
  public int _missionLv;
  /// <summary>
  /// True when the battle has saved in-progress data.
  /// </summary>
  public bool _isSavedBattle;

  //========================================
  // @brief	コンストラクタ
  // @param[in]	userBattleKaizinCardDeckData	ユーザーの戦闘で使用する海真データ群
  // @param[in]	opponentBattleKaizinCardDeckData	敵の戦闘で使用する海真データ群
  // @param[in] buffCvDataList バフCVDataリスト
  // @param[in]	missionId	対戦する敵のmissionのDbId
  // @param[in]	missionLv		使用するステージのモジュレーション値
  // @param[in]	allOutAttackValue	オールアウトアタック時のパワー
  // @param[in]	receivedRaidPush	レイドプッシュが届いたかどうか
  // @param[in]	isSavedBattle	バトルの途中データを持っているか
  //----------------------------------------
  public AcdBattleUiData(BattleKaizinCardDeckData userBattleKaizinCardDeckData, BattleKaizinCardDeckData opponentBattleKaizinCardDeckData, List<ActionCvData> buffCvDataList, int missionId, int missionLv, float allOutAttackValue, bool receivedRaidPush, bool isSavedBattle = false)
    : base(BattleType.AcdBattle, userBattleKaizinCardDeckData, opponentBattleKaizinCardDeckData, buffCvDataList, allOutAttackValue) {
    _missionId = missionId;
    _missionLv = missionLv;
    // Set through the property, whose setter is private, so after construction only
    // UpdateRecivedRaidPush can change it.
    _receivedRaidPush = receivedRaidPush;
    _isSavedBattle = isSavedBattle;
  }
  //========================================
  // @brief レイドプッシュが届いたかどうかのプロパティ
  //----------------------------------------
  public bool _receivedRaidPush { get; private set; }
  //========================================
  // @brief レイドプッシュが届いたかどうかの更新
  // @param[in]	receivedRaidPush	レイドプッシュが届いたどうか
  //----------------------------------------
  public void UpdateRecivedRaidPush(bool receivedRaidPush) {
    _receivedRaidPush = receivedRaidPush;
  }
}
