/*
 * Fills the PvP result pop-up on top of the shared battle-result view: coins, experience and, in
 * ranking battles, rank points count up on digit boards. IsAllEndWinding and UpdateNumberUi extend
 * the base so the added boards are waited on and can be set to their final values at once.
 */
using UnityEngine;

public class PvpBattleResultUi : BattleResultUi
{
    public GameObject expLb;
    public GameObject _rankingPtLb;
	public UILabel _rankingPtTitleLb;

    protected PvpBattleResultUiData _uiData;

    void Awake () {
        AwakeUi(UiId.PopUpUi_PvpBattleResult);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb) {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as PvpBattleResultUiData;

        UpdateUi();
    }

    public virtual void UpdateUi()
    {
        PvpBattleResultData pvpBattleResultData = _uiData._pvpBattleResultData;

        UpdateBattleResultUi(pvpBattleResultData);
        
        // Coins count only on a win; any other result shows 0.
        long getCoin = 0;
        if(_battleResultData._resultType == BattleResultType.Win) {
            BattleRewardData battleRewardData = _battleResultData._battleRewardData;

            getCoin = battleRewardData._coin;
        }
        moneyLb.GetComponent<SfxDigitBoard>().SetNumberWindingSmart(getCoin);
        expLb.GetComponent<SfxDigitBoard>().SetNumberWindingSmart(pvpBattleResultData._exp);

		// Rank points and their title show only in ranking battles; other battle types hide both.
		if(_uiData._pvpBattleType == PvpBattleType.RankingPvpBattle)
		{   
            _rankingPtLb.SetActive(true);
            _rankingPtTitleLb.gameObject.SetActive(true);
            _rankingPtLb.GetComponent<SfxDigitBoard>().SetNumberWindingSmart(_uiData._pvpBattleResultData._rankPoint);
		}
		else
		{
			DeactivateRankingPtInfo();
		}
    }

    protected override bool IsAllEndWinding ()
    {
        bool ret = true;

        // True only when the base boards, the experience board and the rank-point board have all
        // finished winding; the rank-point board is checked even when hidden.
        return base.IsAllEndWinding () && expLb.GetComponent<SfxDigitBoard>().isEndWinding && _rankingPtLb.GetComponent<SfxDigitBoard>().isEndWinding == ret;
    }

    protected override void UpdateNumberUi ()
    {
        base.UpdateNumberUi();
        
        PvpBattleResultData pvpBattleResultData = _uiData._pvpBattleResultData;

        // Winding is turned off before the final experience is set; the rank-point board is set
        // only when shown.
        expLb.GetComponent<SfxDigitBoard>().windingMode= false;
        expLb.GetComponent<SfxDigitBoard>().SetNumber(pvpBattleResultData._exp);
        if(_rankingPtLb.activeSelf) {
	        _rankingPtLb.GetComponent<SfxDigitBoard>().windingMode= false;
	        _rankingPtLb.GetComponent<SfxDigitBoard>().SetNumber(pvpBattleResultData._rankPoint);
        }
    }
	
	void DeactivateRankingPtInfo ()
	{
		_rankingPtLb.SetActive(false);
		_rankingPtTitleLb.gameObject.SetActive(false);
	}
}
