using System.Collections.Generic;

//----------------------------------------------------------------------
// @brief BossBattle用のUiData
//----------------------------------------------------------------------
public class BossBattleUiData : BattleUiData {
  /// <summary>
  /// Mission DB ID, used for the intro, the stage background and the return stage.
  /// </summary>
  public int _missionId;

  //========================================
  // @brief コンストラクタ
  // @param[in]	userBattleKaizinCardDeckData	ユーザーの戦闘で使用する海真データ群
  // @param[in]	opponentBattleKaizinCardDeckData	敵の戦闘で使用する海真データ群
  // @param[in] buffCvDataList バフCVDataリスト
  // @param[in]	missionId	対戦する敵のmissionのDbId
  // @param[in]	allOutAttackValue	オールアウトアタック時のパワー
  //----------------------------------------
  public BossBattleUiData(BattleKaizinCardDeckData userBattleKaizinCardDeckData, BattleKaizinCardDeckData opponentBattleKaizinCardDeckData, List<ActionCvData> buffCvDataList, int missionId, float allOutAttackValue)
    : base(BattleType.BossBattle, userBattleKaizinCardDeckData, opponentBattleKaizinCardDeckData, buffCvDataList, allOutAttackValue) {
    _missionId = missionId;
  }
}
