/*
 * Animates a skill that changes HP by showing the skill's value, in the skill's effect color, on
 * the affected cards. It counts the display effects it starts, and when the last one is destroyed
 * it hides the displays and updates guts on the deck of the source actor of the deck's current
 * action. Stop does the same cleanup at once.
 */
using UnityEngine;
public class VariationInHpSkillActionAni : ActionAni {
    private SkillActionCvData _actionCvData;
    /// <summary>
    /// Number of display effects still alive: reset in Start, raised once per started display and
    /// lowered on each Destroy.
    /// </summary>
    private int _runningSfxNum;
    public VariationInHpSkillActionAni (KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl, SkillActionCvData actionCvData) : base (kaizinCardDeckUiCtrl) {
        this._actionCvData = actionCvData;
    }
    public override void Start (CallbackType endCb) {
        base.Start (endCb);
        this._runningSfxNum = 0;
        SkillAction skillAction = (SkillAction)this._actionCvData._action;
        KaizinSkillDb kaizinSkillDb = KaizinSkillDbMgr.Instance.GetKaizinSkillDb (skillAction._skillDbId);
        // The skill's database entry supplies the color used for every value shown by this
        // animation.
        Color effectColor = ClientViewFunc.GetColor (kaizinSkillDb._effectNumColor);
        // MySelf targets the single card in the action's slot; any other target shows the same value
        // on every active card.
        if (skillAction._target == Skill.ApplyTarget.MySelf) {
            // 自分が対Self攻撃を受けた
            KaizinCardUiCtrl kaizinCardUiCtrl = this._kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[skillAction._battleSlotIndex];
            int skillEffectDispSfxUiInstanceId = 0;
            kaizinCardUiCtrl._skillEffectDispUiCtrl.ActivateAndUpdateUi (skillAction._value, effectColor);
            kaizinCardUiCtrl.StartSkillEffectDispUiAction (new SfxEventCallback (this.SfxEventCb), ref skillEffectDispSfxUiInstanceId);
            // Registers the display as started in the checker under its instance id;
            // HandleSfxEvent later updates that entry.
            this._sfxEventChecker.UpdateSfxEventType (skillEffectDispSfxUiInstanceId, SfxEventType.Start);
            this._runningSfxNum++;
        } else {
            // 自分が対Enemy攻撃を受けた
            int activeKaizinCardUiNum = 0;
            // Counts the active cards from the front and stops at the first inactive one.
            foreach (KaizinCardUiCtrl kaizinCardUiCtrl in this._kaizinCardDeckUiCtrl._KaizinCardUiCtrlList) {
                if (kaizinCardUiCtrl.IsActive ()) {
                    activeKaizinCardUiNum++;
                } else {
                    break;
                }
            }

            int value = skillAction._value;

            // Only the leading run of active cards shows the value: with cards active, inactive,
            // active, only the first one shows it. If none is active, no display starts, and the
            // cleanup then runs only through Stop.
            foreach (KaizinCardUiCtrl kaizinCardUiCtrl in this._kaizinCardDeckUiCtrl._KaizinCardUiCtrlList) {
                if (kaizinCardUiCtrl.IsActive ()) {
                    int skillEffectDispSfxUiInstanceId = 0;
                    kaizinCardUiCtrl._skillEffectDispUiCtrl.ActivateAndUpdateUi (value, effectColor);
                    kaizinCardUiCtrl.StartSkillEffectDispUiAction (new SfxEventCallback (this.SfxEventCb), ref skillEffectDispSfxUiInstanceId);
                    this._sfxEventChecker.UpdateSfxEventType (skillEffectDispSfxUiInstanceId, SfxEventType.Start);
                    this._runningSfxNum++;
                } else {
                    break;
                }
            }
        }
    }
    public override void Stop () {
        this.ProcStop ();
    }
    private void ProcStop () {
        foreach (KaizinCardUiCtrl kaizinCardUiCtrl in this._kaizinCardDeckUiCtrl._KaizinCardUiCtrlList) {
            if (kaizinCardUiCtrl.IsActive ()) {
                kaizinCardUiCtrl._skillEffectDispUiCtrl.Deactivate ();
            }
        }

        // Reads the deck's current action data, not this animation's skill data. That data must be
        // a VariationInHpActionCvData or the cast throws.
        VariationInHpActionCvData actionCvData = (VariationInHpActionCvData)this._kaizinCardDeckUiCtrl._actionCvData;
        KaizinCardDeckUiCtrl kaizinCardDeckUiCtrl = this._kaizinCardDeckUiCtrl._BattleUiCtrl.GetKaizinCardDeckUiCtrl (actionCvData._action._sourceActorType);
        kaizinCardDeckUiCtrl.UpdateCurGutsAndGutsUi (actionCvData._targetCurGuts);

        this.End ();
    }
    protected override void HandleSfxEvent (SfxContainer cont, SfxEventType eventType, string slotName = null) {
        this._sfxEventChecker.UpdateSfxEventType (cont.GetInstanceID (), eventType);
        switch (eventType) {
        case SfxEventType.Stop:
            break;
        // Only the last running effect's Destroy ends the animation; Stop and all other events are
        // just recorded in the checker.
        case SfxEventType.Destroy:
            // With two displays started, the first Destroy leaves 1 and the second reaches 0 and
            // runs ProcStop.
            this._runningSfxNum--;
            if (this._runningSfxNum == 0) {
                this.ProcStop ();
            }
            break;
        default:
            break;
        }
    }
}
