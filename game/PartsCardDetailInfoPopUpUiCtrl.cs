/*
 * Shows the full details of one parts card, chosen by id, through a PartsCardFullUiCtrl that is
 * initialised once in Init. The close button and Escape close the pop-up. The change button sends
 * a move event to the inventory scene opened on its parts-card view, and does not close this
 * pop-up itself.
 */
using UnityEngine;

public class PartsCardDetailInfoPopUpUiCtrl : PopUpUiCtrl
{
    public PartsCardFullUiCtrl _partsCardFullUiCtrl;

    PartsCardDetailInfoUiData _data;

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_PartsCardDetailInfoUi);
    }

    public override void Init()
    {
        base.Init();
        _partsCardFullUiCtrl.Init(null);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _data = uiData as PartsCardDetailInfoUiData;

        UpdateUi();
    }

    public void UpdateUi()
    {
        _partsCardFullUiCtrl.UpdateUi(_data._partsCardDdId);
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        Deactivate();
    }

    public void HandleClickChangeBt()
    {
        InventorySceneUiData uiData = new InventorySceneUiData(UiId.Inventory_PartsCardUi);
        CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.InventorySceneUi, uiData);

        CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
    }

    public void HandleClickCloseBt()
    {
        Deactivate();
    }
}
