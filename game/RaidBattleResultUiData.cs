/// <summary>
/// バトル報酬ポップアップUIデータクラス
/// @note レイド戦闘リザルト時に表記する以内訳の必要はないため、別パケットとして共用はしない
/// </summary>
public class RaidBattleResultUiData : PopUpUiData
{
	/**
     * コンストラクタ
     * @param	raidBattleResultData	戦闘リザルト用データ
	 * @param	isCloseAfterDelayTime		継続時間後の終了可能か否か
     */
	public RaidBattleResultUiData( RaidBattleResultData raidBattleResultData, bool isCloseAfterDelayTime) : 
	base( UiId.PopUpUi_RaidBattleResultUi, isCloseAfterDelayTime )
	{
		// The result data is stored by reference. The popup reads it again on a tap, so it should
		// not be changed while the popup is shown.
		_raidBattleResultData = raidBattleResultData;
    }

	/// <summary>
	/// 戦闘結果データ
	/// </summary>
	public RaidBattleResultData _raidBattleResultData;
}
