/*
 * DNA set completion pop-up. Init fetches the Kaizin card thumbnail controller from its prefab
 * slot and initialises it with null. Every activation stores the pop-up data and then fills the
 * thumbnail with the data's Kaizin card. It also sets the title and description from fixed caption
 * keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class DnaCompletePopUpUiCtrl : PopUpUiCtrl
{
    public UILabel _TitleLb;
    public UILabel _KaizinCardNameLb;
    public UILabel _DescLb;

    public PrefabSlot _KaizinCardThumbUiPs;
    KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl;

    DnaCompletePopUpUiData _uiData;
    
    public List<DnaCodeUiCtrl> _DnaCodeUiCtrlList;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_DnaCompletePopUpUi);
    }

    public override void Init()
    {
        base.Init();
        // Init must run before any activation, because UpdateUi uses this controller and does not
        // fetch it itself.
        _kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
        _kaizinCardThumbUiCtrl.Init(null);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _uiData = uiData as DnaCompletePopUpUiData;
        UpdateUi();
    }

    public void UpdateUi()
    {
        _kaizinCardThumbUiCtrl.UpdateUi(_uiData._kaizinCardDataCv);
        // Title and description come from fixed caption keys and do not depend on the data.
        _TitleLb.text = CapDbMgr.GetCap("strike_battle_result_ui_success_title");
        _DescLb.text = CapDbMgr.GetCap("search_two_desc_2");
    }

    private void DrawDnaList()
    {
        int Length = _uiData._dnaSetCvData._dnaCodeCvDataArray.Length;
        for (int i = 0; i < Length; i++) {
            _DnaCodeUiCtrlList[i].UpdateUi(_uiData._dnaSetCvData._dnaCodeCvDataArray[i]._dnaCodeDbId);
        }
    }

}
