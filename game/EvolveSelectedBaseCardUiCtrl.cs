/*
 * Fills in a card's name, level, attack, guts and remaining extension levels, using its runtime
 * data and the card and level databases. ActivateAndUpdateUi stores the card before calling
 * UpdateUi, which reads the stored card. UpdateUi on its own therefore needs a card that was set
 * earlier.
 */
using UnityEngine;


public class EvolveSelectedBaseCardUiCtrl : UiCtrl {
    public PrefabSlot _KaizinCardThumbUiPs;
    public UILabel _kaizinNameLb;
    public UILabel _lvLb;
    public UILabel _remainExtLvLb;
    public UILabel _attackLb;
    public UILabel _gutsLb;


    KaizinCardDataCv _kaizinCardDataCv;

    public KaizinCardInfoThumbUiCtrl _kaizinCardThumbUiCtrl {
        get;
        private set;
    }


    public override void Init(IUiInitData initData = null) {
        base.Init(initData);

        _kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
        _kaizinCardThumbUiCtrl.Init();
    }

    public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv) {
        _kaizinCardDataCv = kaizinCardDataCv;
        Activate();
        UpdateUi();
    }

    public void UpdateUi() {
        _kaizinCardThumbUiCtrl.UpdateUi(_kaizinCardDataCv);

        var kaizinDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);
        var levelKaizinDbData = LevelKaizinDbMgr.Instance.GetLevelKaizinDbData(kaizinDbData.levelKaizinDbId, _kaizinCardDataCv._extLv);
        // The current level comes from the level table id, _extLv and _accCal; the table row
        // fetched above supplies maxLv for the label.
        var lv = LevelKaizinDbMgr.GetCurLv(kaizinDbData.levelKaizinDbId, _kaizinCardDataCv._extLv, _kaizinCardDataCv._accCal);

        _kaizinNameLb.text = CapDbMgr.GetCap(kaizinDbData.nameCapId);
        _attackLb.text = _kaizinCardDataCv.GetAttackPower().ToString();
        _gutsLb.text = _kaizinCardDataCv.GetGuts().ToString();
        // The current level and the max level go into one caption, for example 12 and 40.
        _lvLb.text = CapDbMgr.GetCap("string_slash_string_no_space", lv, levelKaizinDbData.maxLv);

        // nullable check for small resolution
        if (_remainExtLvLb) {
            // Shows the extension levels left: max 4 with _extLv 1 gives 3.
            _remainExtLvLb.text = CapDbMgr.GetCap("value_in_brackets", kaizinDbData.maxExtLv - _kaizinCardDataCv._extLv);
        }
    }

    public void OnClick() {
        // Uses the thumb controller's card data, not the stored field.
        var clickKaizinCardThumbUiEventArgs = new CvEventMgr.ClickKaizinCardThumbUiEventArgs(_kaizinCardThumbUiCtrl._kaizinCardDataCv);
        CvEventMgr.SendClickKaizinCardThumbUiEvent(clickKaizinCardThumbUiEventArgs);
    }
}
