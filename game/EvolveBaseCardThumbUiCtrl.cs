/*
 * Shows one candidate base card for evolution as a thumbnail, and covers it with an "unable"
 * sprite and label when the card's rarity has reached its maximum. Init fetches the inner thumb
 * controller, and UpdateUi then fills it and sets the overlay. OnClick reads that overlay state,
 * so a card marked unable never sends the base card select event.
 */
using UnityEngine;


public class EvolveBaseCardThumbUiCtrl : KaizinCardLongTouchUiCtrl {
    public PrefabSlot _KaizinCardItemUi;

    //Unable select for evolution.
    public GameObject _unableSelectSp;
    public UILabel _unableSelectLb;


    public override void Init(IUiInitData initData = null) {
        base.Init(initData);

        // Init must run before UpdateUi, because the inner thumb controller is fetched from the
        // prefab slot here.
        _kaizinCardItemUiCtrl = _KaizinCardItemUi._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
        _kaizinCardItemUiCtrl.Init();
    }

    public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv) {
        Activate();
        UpdateUi(kaizinCardDataCv);
    }

    public void UpdateUi(KaizinCardDataCv kaizinCardDataCv) {
        _kaizinCardItemUiCtrl.UpdateUi(kaizinCardDataCv);

        var kaizinDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);

        // A card at or above its max rarity cannot evolve: rarity 5 with max 5 shows the overlay,
        // and rarity 4 with max 5 hides it.
        if (kaizinDbData.rarityType >= kaizinDbData.maxRarityType) {
            NGUITools.SetActive(_unableSelectSp, true);
            NGUITools.SetActive(_unableSelectLb.gameObject, true);
        } else {
            var evolutionDbData = EvolutionDbMgr.Instance.GetEvolutionDbData(kaizinDbData.evolutionId);
            NGUITools.SetActive(_unableSelectSp, false);
            NGUITools.SetActive(_unableSelectLb.gameObject, false);
        }
    }

    public override void UpdateUiByInfoRotation(int currentInfoRotation) {
        _kaizinCardItemUiCtrl.UpdateUiByInfoRotation(currentInfoRotation);
    }

    protected override void OnClick() {
        // activeInHierarchy is also false while any parent is inactive, so this check relies on
        // the thumb being shown.
        if (!_unableSelectSp.activeInHierarchy) {
            var clickEvolveBaseCardSelectEventArgs = new CvEventMgr.ClickEvolveBaseCardSelectEventArgs(_kaizinCardItemUiCtrl._kaizinCardDataCv);
            CvEventMgr.SendClickEvolveBaseCardSelectEvent(clickEvolveBaseCardSelectEventArgs);
        }
    }
}
