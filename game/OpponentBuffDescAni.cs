/*
 * Tells the player how much an opponent attack is weakened in a mission battle when the attack's
 * action type is not among the mission's matching actions. The value is read from the mission
 * databases. If it is at least 0 and below 1, the popup shows the shortfall as a percentage and
 * the ShowSpecialActionName effect plays; otherwise the animation ends at once in Start. It also
 * ends on the effect's Destroy event or through Stop.
 */
using UnityEngine;

public class OpponentBuffDescAni : Ani {

    private KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;
    private SfxContainer _sfxContainer;
    private ActionType _actionType;

    public OpponentBuffDescAni(KaizinCardDeckUiCtrl deckUiCtrl, ActionType actionType) : base(AniType.Normal) {

        _kaizinCardDeckUiCtrl = deckUiCtrl;
        _actionType = actionType;

    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);

        string msg = null;
        // 一致しなかったときの価値にかける値
        float min = 0.0f;
        float multVal = 1.0f;

        // Defaults to 1.0, so any battle other than a mission battle ends without a message.
        float defValue = multVal;

        // 一致行動に含まれてなかったら、
        BattleType battleType = _kaizinCardDeckUiCtrl._BattleUiCtrl._battleType;
        if (battleType == BattleType.BattleMissionBattle) {
            BattleMissionSceneUiCtrl missionSceneUiCtrl = _kaizinCardDeckUiCtrl._BattleUiCtrl as BattleMissionSceneUiCtrl;
            defValue = GetOtherAttackBuffValue(missionSceneUiCtrl._missionId);
        }

        // For example, an otherAttackValue of 0.8 passes the range check and 1.0 - 0.8 is handed
        // to RbMath.GetPercent for the message; a value of 1.0 or above, or below 0, skips the
        // message.
        if (min <= defValue && defValue < multVal) {

            int par = RbMath.GetPercent(multVal - defValue);
            msg = CapDbMgr.GetCap("opponent_buff_msg", par);

            _kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.ActivateAndUpdateUi(msg);

            // Sfx
            _sfxContainer = SfxManager.instance.LoadSfxBySfxId("ShowSpecialActionName", SfxEventCb);

        } else {

            End();

        }

    }

    public override void Stop() {

        if (_sfxContainer != null) {
            SfxManager.instance.UnloadSfx(_sfxContainer);
            _sfxContainer = null;
        }

        _kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.Deactivate();

        _sfxEventChecker.Reset();

        End();

    }

    protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName) {

        _sfxEventChecker.UpdateSfxEventType(cont.GetInstanceID(), eventType);

        switch (eventType) {

            case SfxEventType.Destroy:

                if (_sfxEventChecker.IsAllStartNextSfxEventType()) {
                    _kaizinCardDeckUiCtrl._BattleUiCtrl._simpleMsgPopUpUiCtrl.Deactivate();
                    End();
                }

                break;
        }
    }

    /// <summary>
    /// Walks from the mission to its battle mission info and then to the slot pattern probability
    /// data. An ID of -1 stops the walk and leaves 1.0, and otherAttackValue is used only for a
    /// TmSlotPatternAttack mission whose pattern does not match _actionType.
    /// </summary>
    private float GetOtherAttackBuffValue(int missionId) {

        float value = 1.0f;

        // otherAttackValue
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(missionId);
        BattleMissionInfoDbData battleMissionInfoDbData = null;
        if (missionDbData.battleMissionInfoDbId != -1) {

            battleMissionInfoDbData = BattleMissionInfoDbMgr.Instance.GetBattleMissionInfoDbData(missionDbData.battleMissionInfoDbId);

            if (battleMissionInfoDbData.battleMissionInfoType == BattleMissionInfoType.TmSlotPatternAttack
                && battleMissionInfoDbData.battleMissionTmSlotPatternProbDbId != -1) {

                int patternProbDbId = battleMissionInfoDbData.battleMissionTmSlotPatternProbDbId;
                BattleMissionTmSlotPatternProbDbData bmsppDbData = BattleMissionTmSlotPatternProbDbMgr.Instance.GetBattleMissionSlotPatternProbDbData(patternProbDbId);
                bool matchActionType = BattleMissionTmSlotPatternProbDbMgr.Instance.IsMachActionType(_actionType, bmsppDbData);
                if (!matchActionType) {
                    value = bmsppDbData.otherAttackValue;
                }

            }

        }

        return value;

    }

}
