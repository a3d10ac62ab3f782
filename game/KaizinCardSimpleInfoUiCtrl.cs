/*
 * Fills a short card pop-up with a thumbnail, name, level against max level, attack, guts and
 * calibration ratio, plus action buttons taken from the passed data. Init must run before
 * ActivateAndUpdateUi, because UpdateUi calls the thumbnail controller that Init takes from the
 * prefab slot. ActivateAndUpdateUi stores the data, fills every label through UpdateUi, then plays
 * the open sound, and escape or the callback given to the buttons closes the pop-up.
 */
using System;

using UnityEngine;


/// <summary>
/// Short card info pop-up with level, attack, guts and calibration ratio, and plays a sound each
/// time it opens.
/// </summary>
public class KaizinCardSimpleInfoUiCtrl : PopUpUiCtrl
{
    public PrefabSlot _KaizinCardItemUi;
    public UILabel _nameLb;
    public UILabel _lvLb;
    public UILabel _attackPowerLb;
    public UILabel _gutsLb;
    public UILabel _calRatioTitleLb;
    public UILabel _calRatioLb;
    public UISlider _calRatioSl;

    public SimpleInfoBtCtrl[] _btCtrlList;

    private KaizinCardSimpleInfoUiData _data;
    public KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl { get; private set; }

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_KaizinCardSimpleInfoUi);
    }

    public override void Init()
    {
        base.Init();

        _kaizinCardThumbUiCtrl = _KaizinCardItemUi._go.GetComponent<KaizinCardThumbUiCtrl>();
        _kaizinCardThumbUiCtrl.Init();
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        // uiData must be a KaizinCardSimpleInfoUiData, since UpdateUi reads _data on every line.
        _data = uiData as KaizinCardSimpleInfoUiData;
        Activate();
        UpdateUi();

        ClientViewConst._soundMgrCtrl.OneShotPlay("system_new_popup");
    }

    public void UpdateUi()
    {
        _kaizinCardThumbUiCtrl.UpdateUi(_data._kaizinCardDataCv);

        var kaizinDataDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_data._kaizinCardDataCv._id);
        // Max level comes from the level table row for the card's extension level.
        var levelKaizinDataDb = LevelKaizinDbMgr.Instance.GetLevelKaizinDbData(
                kaizinDataDb.levelKaizinDbId, _data._kaizinCardDataCv._extLv);

        var lv = _data._kaizinCardDataCv.GetLv();
        var maxLv = levelKaizinDataDb.maxLv;
        _nameLb.text = CapDbMgr.GetCap(kaizinDataDb.nameCapId);
        // Shown as current over max, so level 12 with a max of 40 reads "12/40".
        _lvLb.text = lv.ToString() + "/" + maxLv.ToString();
        _attackPowerLb.text = _data._kaizinCardDataCv.GetAttackPower().ToString();
        _gutsLb.text = _data._kaizinCardDataCv.GetGuts().ToString();
        _calRatioTitleLb.text = CapDbMgr.GetCap("kaizin_card_enhance_ui_cal_ratio");
        _calRatioLb.text = CapDbMgr.GetCap("percent", _data._kaizinCardDataCv.GetCalRatioPercent());
        // The slider is set from the ratio within the current level, not from the percent value in
        // the label above.
        _calRatioSl.sliderValue = _data._kaizinCardDataCv.GetCalRatioInCurLv();

        // Buttons past the end of the list keep their earlier state and are not hidden.
        for(var idx = 0; idx < _btCtrlList.Length; ++idx)
        {
            var btCtrl = _btCtrlList[idx];
            // _btDataList is read with no null check, so callers must pass a list, even an empty
            // one.
            if (idx < _data._btDataList.Count)
            {
                var btData = _data._btDataList[idx];
                btCtrl.UpdateUi(btData, new CallbackType(ClickBtCb));
            }
        }
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        Deactivate();
    }

    /// <summary>
    /// Given to each filled button, so pressing any of them closes this pop-up.
    /// </summary>
    private void ClickBtCb()
    {
        Deactivate();
    }
}
