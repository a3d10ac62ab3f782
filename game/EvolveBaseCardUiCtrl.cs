/*
 * Shows the chosen evolution base card, or an empty state, together with the card's buff action
 * name, icon and ratio. UpdateUi first hides every optional element and deactivates the selected
 * card view. It then turns on only what the current card needs, so a later call with null, or with
 * a card that has no buff action, leaves none of the earlier card's elements visible. Clicking the
 * panel sends the base card UI event with null arguments.
 */
using System;
using UnityEngine;


public class EvolveBaseCardUiCtrl : UiCtrl {
    public EvolveSelectedBaseCardUiCtrl _selectedBaseCardUiCtrl;
    /// <summary>
    /// This label may be left unassigned, so every use of it is null checked.
    /// </summary>
    public GameObject _emptyBaseCardLb;

    // Buff action icon.
    public GameObject _BuffActionUi;
    public UILabel _BuffActionTypeLb;
    public UISprite _SlotIconSp;
    // "?" in the icon slot.
    public GameObject _unknownSlotSp;
    // Buff action ratio.
    public NumberUiCtrl _NumberUiCtrl;


    KaizinCardDataCv _kaizinCardDataCv;


    public override void Init(IUiInitData initData = null) {
        base.Init(initData);

        _selectedBaseCardUiCtrl.Init();
    }

    public void UpdateUi(KaizinCardDataCv kaizinCardDataCv) {
        _kaizinCardDataCv = kaizinCardDataCv;

        NGUITools.SetActive(_SlotIconSp.gameObject, false);
        NGUITools.SetActive(_BuffActionUi, false);
        NGUITools.SetActive(_NumberUiCtrl.gameObject, false);
        if (_emptyBaseCardLb != null) {
            _emptyBaseCardLb.SetActive(false);
        }

        // The card view is deactivated before the null test, so an empty slot never shows the
        // previous card.
        _selectedBaseCardUiCtrl.Deactivate();
        if (_kaizinCardDataCv != null) {
            _selectedBaseCardUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv);

            var kaizinDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);

            // Update buff action display.
            if (kaizinDbData.buffActionType != ActionType.InvalidType) {
                NGUITools.SetActive(_BuffActionUi, true);

                string buffActionTypeCapId = null;
                string buffActionIconSpriteName = null;
                // GetBuffActionInfo fills both strings through ref: the caption id goes to the
                // label and the sprite name goes to the icon.
                ClientViewFunc.GetBuffActionInfo(kaizinDbData.buffActionType, ref buffActionTypeCapId, ref buffActionIconSpriteName);

                _BuffActionTypeLb.text = CapDbMgr.GetCap(buffActionTypeCapId);

                NGUITools.SetActive(_SlotIconSp.gameObject, true);
                _SlotIconSp.spriteName = buffActionIconSpriteName;
                _SlotIconSp.MakePixelPerfect();
                var scaleAdjRatio = 0.75m;
                var localScaleWork = _SlotIconSp.cachedTransform.localScale;
                // The icon is first sized to its sprite, then its current local scale is
                // multiplied by 0.75, so (1,1,1) becomes (0.75,0.75,0.75).
                localScaleWork *= (float)scaleAdjRatio;
                _SlotIconSp.cachedTransform.localScale = new Vector3(localScaleWork.x, localScaleWork.y, localScaleWork.z);

                NGUITools.SetActive(_NumberUiCtrl.gameObject, true);
                // The ratio is shown as a whole percentage rounded down: 0.157 gives 15.7, which
                // floors to 15.
                var buffRatioValue = (int)Math.Floor((decimal)kaizinDbData.buffRatio * 100.0m);
                _NumberUiCtrl.UpdateUi(buffRatioValue, NumType.Num, false);
            }

            // Don't show "?" icon.
            _unknownSlotSp.SetActive(false);

        } else { // Empty base card.
            if (_emptyBaseCardLb != null) {
                _emptyBaseCardLb.SetActive(true);
            }
            _unknownSlotSp.SetActive(true);
        }
    }

    public override void Reset() {
        base.Reset();

        // Only the reference is dropped; the displayed elements keep their state until the next
        // UpdateUi.
        _kaizinCardDataCv = null;

        // No need to deactivate sub uis.
    }

    void OnClick() {
        CvEventMgr.SendClickEvolveBaseCardUiEvent(null);
    }
}
