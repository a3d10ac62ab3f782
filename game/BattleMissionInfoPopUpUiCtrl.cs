/*
 * Fills a mission info pop-up from the mission database entry picked by the list item's mission
 * id. It shows the mission name, the card rewarded for repeat clears, progress toward the next
 * repeat reward, the reward card's thumbnail, the recommended deck rank, and the user and opponent
 * buff texts. The buff texts come from an optional battle-mission info record, whose type selects
 * either a flat user attack buff or a slot-pattern attack description. The close-button handler
 * only deactivates the pop-up.
 */
using UnityEngine;

public class BattleMissionInfoPopUpUiCtrl : PopUpUiCtrl
{
    public UILabel _MissionNameLb;
    public UILabel _ClearRewardLb;
    public UILabel _ReqRepeatCountLb;

    public PrefabSlot _PrefabSlot;
    private KaizinCardThumbUiCtrl _KaizinCardThumbUiCtrl;

    public UILabel _RecommendDeckRankLb;
    public UILabel _OppnentBuffLb;
    public UILabel _UserBuffLb;

    private BattleMissionInfoPopUpUiData _battleMissionInfoPopUpUiData;

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        // UpdateUi reads this field, so it must be set before the call.
        _battleMissionInfoPopUpUiData = uiData as BattleMissionInfoPopUpUiData;
        UpdateUi();
    }

    public void UpdateUi()
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_battleMissionInfoPopUpUiData._missionListItemUiData._missionDbId);
        _MissionNameLb.text = CapDbMgr.GetCap(missionDbData.nameCapId);

        // The mission's first card id is treated as the repeat-clear reward and is reused below
        // for the thumbnail.
        int kaizinCardId = missionDbData.cards[0];
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardId);
        string kaizinCardName = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
        _ClearRewardLb.text = CapDbMgr.GetCap("repeat_clear_reward", kaizinCardName);

        MissionData missionData = ClCvCommonInterface.Instance._clCtrl.GetMissionData(_battleMissionInfoPopUpUiData._missionListItemUiData._missionDbId);
        int clearCount = 0;
        if( missionData != null )
        {
            // Progress counts the clears since the last completed cycle. With repeat 7 and
            // repeatCount 3, 7 % 3 gives 1, shown as 1 of 3. Null saved data counts as 0 clears.
            clearCount = missionData._svData.repeat % missionDbData.repeatCount;
        }
        _ReqRepeatCountLb.text = CapDbMgr.GetCap("req_repeat_clear_count", clearCount, missionDbData.repeatCount); 

        // The thumbnail controller is fetched from its prefab slot and initialised only on the
        // first update, then reused.
        if ( _KaizinCardThumbUiCtrl == null)
        {
            _KaizinCardThumbUiCtrl = _PrefabSlot._go.GetComponent<KaizinCardThumbUiCtrl>();
            _KaizinCardThumbUiCtrl.Init();
        }
        _KaizinCardThumbUiCtrl.UpdateUi(kaizinCardId);

        string textDeckRankDeckRank = CapDbMgr.GetCap(missionDbData.deckRankCapDbId);
        _RecommendDeckRankLb.text = CapDbMgr.GetCap("recommend_deck_rank", textDeckRankDeckRank);

        string noneBuffCapString = CapDbMgr.GetCap("assault_mission_user_buff_nothing");
        string textUserBuff = string.Empty;
        string textOpponentBuff = string.Empty;
        string textOppnentValue = string.Empty;

        // Both label messages stay empty when an info record exists but its type matches neither
        // branch, or when its sub-record id is NONE.
        string userBuffLabelMessage = string.Empty;
        string oppnentBuffLabelMessage = string.Empty;

        BattleMissionInfoDbData battleMissionInfoDbData = null;
        // NONE means the mission has no info record, and both labels then show the no-buff
        // caption.
        if (missionDbData.battleMissionInfoDbId != (int)SpecialValueId.NONE)
        {
            battleMissionInfoDbData = BattleMissionInfoDbMgr.Instance.GetBattleMissionInfoDbData(missionDbData.battleMissionInfoDbId);
            if (battleMissionInfoDbData.battleMissionInfoType == BattleMissionInfoType.BuffDocument)
            {
                if (battleMissionInfoDbData.battleMissionBuffDbId != (int)SpecialValueId.NONE)
                {
                    BattleMissionBuffDbData battleMissionBuffDbData = BattleMissionBuffDbMgr.Instance.GetBattleMissionBuffDbData(battleMissionInfoDbData.battleMissionBuffDbId);
                    // {0:P1} formats the attack value as a percentage with one decimal, so 0.15
                    // becomes about 15.0%, with culture-dependent spacing. The opponent side shows
                    // the no-buff caption.
                    textUserBuff = CapDbMgr.GetCap(battleMissionBuffDbData.userBuffDescCapId, string.Format("{0:P1}", battleMissionBuffDbData.userAttackValue));
                    userBuffLabelMessage = CapDbMgr.GetCap("assault_mission_user_buff_desc", textUserBuff);
                    oppnentBuffLabelMessage = CapDbMgr.GetCap("assault_mission_opponent_buff_desc", noneBuffCapString);
                }
            }
            else if (battleMissionInfoDbData.battleMissionInfoType == BattleMissionInfoType.TmSlotPatternAttack)
            {
                if (battleMissionInfoDbData.battleMissionTmSlotPatternProbDbId != (int)SpecialValueId.NONE)
                {
                    int battleMissionTmSlotPatternProbDbId = battleMissionInfoDbData.battleMissionTmSlotPatternProbDbId;
                    BattleMissionTmSlotPatternProbDbData battleMissionTmSlotPatternProbDbData = BattleMissionTmSlotPatternProbDbMgr.Instance.GetBattleMissionSlotPatternProbDbData(battleMissionTmSlotPatternProbDbId, false);
                    textUserBuff = CapDbMgr.GetCap(battleMissionTmSlotPatternProbDbData.userBuffDescCapId);
                    userBuffLabelMessage = CapDbMgr.GetCap("assault_mission_user_buff_desc", textUserBuff);

                    // The value is passed into the opponent caption only when it is positive; zero
                    // or less uses the caption on its own.
                    if (battleMissionTmSlotPatternProbDbData.value > 0f)
                    {
                        textOppnentValue = CapDbMgr.GetCap(battleMissionTmSlotPatternProbDbData.opponentBuffDescCapId, battleMissionTmSlotPatternProbDbData.value);
                    }
                    else
                    {
                        textOppnentValue = CapDbMgr.GetCap(battleMissionTmSlotPatternProbDbData.opponentBuffDescCapId);
                    }

                    oppnentBuffLabelMessage = CapDbMgr.GetCap("assault_mission_opponent_buff_desc", textOppnentValue);
                }
            }
        }
        else
        {
            userBuffLabelMessage = CapDbMgr.GetCap("assault_mission_user_buff_desc", noneBuffCapString);
            oppnentBuffLabelMessage = CapDbMgr.GetCap("assault_mission_opponent_buff_desc", noneBuffCapString);
        }
        // Both labels are written on every update, so a reused pop-up does not keep texts from an
        // earlier mission.
        _OppnentBuffLb.text = oppnentBuffLabelMessage;
        _UserBuffLb.text = userBuffLabelMessage;
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public void HandleClickCloseBtEvent()
    {
        this.Deactivate();
    }
}
