/*
 * Shows the card an evolution would produce, built from a card database id plus the selected base
 * card, along with its buff action name, icon and ratio. With a null card it shows the empty card
 * slot sprite, hides the buff elements and returns early. A card without a buff action also hides
 * them, so each call leaves only the current card's elements visible.
 */
using System;
using UnityEngine;


public class EvolveTargetCardUiCtrl : UiCtrl {
    public EvolveSelectedBaseCardUiCtrl _selectedBaseCardUiCtrl;

    // Buff action icon.
    public GameObject _BuffActionUi;
    public UILabel _BuffActionTypeLb;
    public UISprite _SlotIconSp;
    // Buff action ratio.
    public NumberUiCtrl _NumberUiCtrl;

    public GameObject _cardSlotSp;


    KaizinCardDataCv _kaizinCardDataCv;


    public override void Init(IUiInitData initData = null) {
        base.Init(initData);

        _selectedBaseCardUiCtrl.Init();
    }

    public void UpdateUi(KaizinCardDataCv kaizinCardDataCv) {
        _kaizinCardDataCv = kaizinCardDataCv;

        // The card view is deactivated first, so a cleared target never keeps showing the previous
        // card.
        _selectedBaseCardUiCtrl.Deactivate();
        if (_kaizinCardDataCv != null) {
            _selectedBaseCardUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv);
            _cardSlotSp.SetActive(false);
        } else {
            _cardSlotSp.SetActive(true);
        }

        // A null card leaves the empty slot sprite on and returns before the database lookup,
        // which needs a card id.
        if (_kaizinCardDataCv == null) {
            NGUITools.SetActive(_SlotIconSp.gameObject, false);
            NGUITools.SetActive(_BuffActionUi, false);
            NGUITools.SetActive(_NumberUiCtrl.gameObject, false);
            return;
        }

        var kaizinDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);

        // Update buff action display.
        if (kaizinDbData.buffActionType != ActionType.InvalidType) {
            NGUITools.SetActive(_BuffActionUi, true);

            string buffActionTypeCapId = null;
            string buffActionIconSpriteName = null;
            ClientViewFunc.GetBuffActionInfo(kaizinDbData.buffActionType, ref buffActionTypeCapId, ref buffActionIconSpriteName);

            _BuffActionTypeLb.text = CapDbMgr.GetCap(buffActionTypeCapId);

            NGUITools.SetActive(_SlotIconSp.gameObject, true);
            _SlotIconSp.spriteName = buffActionIconSpriteName;
            _SlotIconSp.MakePixelPerfect();
            var scaleAdjRatio = 0.75m;
            // After the icon is sized to its sprite, its local scale is cut to three quarters, so
            // (2,2,1) becomes (1.5,1.5,0.75).
            var localScaleWork = _SlotIconSp.cachedTransform.localScale;
            localScaleWork *= (float)scaleAdjRatio;
            _SlotIconSp.cachedTransform.localScale = new Vector3(localScaleWork.x, localScaleWork.y, localScaleWork.z);

            NGUITools.SetActive(_NumberUiCtrl.gameObject, true);
            // The ratio is shown as a floored whole percentage: 0.25 gives 25, and 0.999 gives 99.
            var buffRatioValue = (int)Math.Floor((decimal)kaizinDbData.buffRatio * 100.0m);
            _NumberUiCtrl.UpdateUi(buffRatioValue, NumType.Num, false);

        } else { // If don't have buff action type.
            NGUITools.SetActive(_SlotIconSp.gameObject, false);
            NGUITools.SetActive(_BuffActionUi, false);
            NGUITools.SetActive(_NumberUiCtrl.gameObject, false);
        }
    }

    /// <summary>
    /// Builds a preview card with -1 as its first argument for the given database id. It copies
    /// _skillLv and _accCal from the base card and sets extension level and exp to zero. The base
    /// card must not be null, because its fields are read.
    /// </summary>
    public void UpdateUi(int kaizinCardDbId, KaizinCardDataCv selectedBaseCardDataCv) {
        UpdateUi(
            new KaizinCardDataCv(-1, kaizinCardDbId, false, null /*greSockList*/,
                                 selectedBaseCardDataCv._skillLv, selectedBaseCardDataCv._accCal,
                                 0 /*extLv*/, 0/*exp*/, false /*isNew*/, SupporterType.None));
    }

    public override void Reset() {
        base.Reset();

        // Only the stored card is cleared; the views keep their state until UpdateUi runs again.
        _kaizinCardDataCv = null;

        // No need to deactivate sub uis.
    }
}
