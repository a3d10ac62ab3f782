/*
 * Adds a skill icon for a skill action and ends at once inside Start, with no effect to wait for.
 */
using UnityEngine;

public class DispSkillIconAni : Ani {

    private KaizinCardDeckUiCtrl _kaizinCardDeckUiCtrl;
    private SkillActionCvData _actionCvData;

    public DispSkillIconAni(KaizinCardDeckUiCtrl deckUiCtrl,
        SkillActionCvData actionCvData) : base(AniType.Normal) {

        _kaizinCardDeckUiCtrl = deckUiCtrl;
        _actionCvData = actionCvData;

    }

    public override void Start(CallbackType endCb) {

        base.Start(endCb);
        
        SkillAction skillAction = _actionCvData._action as SkillAction;
        KaizinSkillDb kaizinSkillDb = KaizinSkillDbMgr.Instance.GetKaizinSkillDb(skillAction._skillDbId);

        // A skill aimed at the acting card puts the icon, with its remaining turns, on the card in
        // its battle slot; any other target puts it on the deck, which also receives the skill's
        // buff type.
        if (skillAction._target == Skill.ApplyTarget.MySelf) {

            KaizinCardUiCtrl kaizinCardUiCtrl = _kaizinCardDeckUiCtrl._KaizinCardUiCtrlList[skillAction._battleSlotIndex];
            kaizinCardUiCtrl.AddSkillIcon(skillAction._kzCardSetIndex, skillAction._battleSlotIndex,
                kaizinSkillDb._iconSpName, skillAction._remainTurn);

        } else {

            _kaizinCardDeckUiCtrl.AddSkillIcon(kaizinSkillDb._iconSpName, skillAction._remainTurn, kaizinSkillDb._buffType);

        }

        End();

    }

    public override void Stop() {
    }

    /// <summary>
    /// Empty since Start loads no effect.
    /// </summary>
    protected override void HandleSfxEvent(SfxContainer cont, SfxEventType eventType, string slotName) {
    }

}
