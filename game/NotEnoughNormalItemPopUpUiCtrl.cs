/*
 * Pop-up shown when a normal item is needed, with the item's thumbnail and owned count. If at
 * least one is owned it shows a use button, otherwise a buy button. The cancel caption depends on
 * whether an exit callback was given. Clicks arrive through DefaultButtonHandler: cancel runs the
 * exit callback and closes the pop-up. Confirm uses the item: heart potions go through a use-item
 * request whose reply refreshes the top menu, plays an effect on the thumbnail, closes the pop-up
 * and runs the use callback, while the revival item runs the use callback directly.
 */
using System.Diagnostics;
using UnityEngine;

public class NotEnoughNormalItemPopUpUiCtrl : PopUpUiCtrl
{
    public PrefabSlot _NormalItemThumbUiPs;
    NormalItemThumbUiCtrl _normalItemThumbUiCtrl = null;
    public UILabel _msgLb;
    public UILabel _potionCountLb;
    public SimpleButtonCtrl _confirmBtCtrl;
    public SimpleButtonCtrl _cancelBtCtrl;
    public SimpleButtonCtrl _buyBtCtrl;

    NotEnoughNormalItemPopUpUiData _uiData;

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_NotEnoughNormalItem);
    }

    public override void Init()
    {
        base.Init();
        _normalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as NotEnoughNormalItemPopUpUiData;

        _msgLb.text = _uiData._msg;
        _normalItemThumbUiCtrl.UpdateUi(new NormalItemCvData(_uiData._normalItemId, _uiData._portionCount));

        // Both action buttons are hidden first. The if/else below then shows exactly one of them.
        _confirmBtCtrl.Deactivate();
        _buyBtCtrl.Deactivate();

        // When an exit callback is present, the cancel button uses the mission_fail_confirm_bt
        // caption. Without one it reads as a plain cancel.
        if (_uiData._exitCb != null)
        {
            _cancelBtCtrl.GetLabel().text = CapDbMgr.GetCap("mission_fail_confirm_bt");
        }
        else
        {
            _cancelBtCtrl.GetLabel().text = CapDbMgr.GetCap("cancel");
        }

        _potionCountLb.text = CapDbMgr.GetCap("owned_count_x", _uiData._portionCount);

        // An owned count of 2 shows the use button. A count of 0 shows the buy button instead.
        if (_uiData._portionCount > 0)
        {
            _confirmBtCtrl.Activate();
            _confirmBtCtrl.GetLabel().text = CapDbMgr.GetCap("use_normal_item_bt_name");
        }
        else
        {
            _buyBtCtrl.Activate();
            _buyBtCtrl.GetLabel().text = CapDbMgr.GetCap("buy_bt_name");
        }
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public override void Reset()
    {
        base.Reset();
    }

    public override void DefaultButtonHandler(UiCtrl sender)
    {
        if (sender.Equals(_cancelBtCtrl))
        {
            // The exit callback runs before the pop-up closes.
            if (_uiData._exitCb != null)
            {
                _uiData._exitCb();
            }
            Deactivate();
        }

        if (sender.Equals(_confirmBtCtrl))
        {
            if (_uiData._normalItemId == (int)NormalItemId.heartPotion
                || _uiData._normalItemId == (int)NormalItemId.extraHeartPotion)
            {
                // Closing the pop-up and running the use callback both wait for the request's
                // reply, so the pop-up stays open while the request is pending.
                ClCvEventMgr.SendUseItemEvent(new ClCvEventMgr.UseItemEventArgs(_uiData._contentType, _uiData._normalItemId), (eventArgs) => {
                    CvEventMgr.SendUpdateTopMenuUiEvent();
                    SfxContainer sfxContainer = SfxManager.instance.LoadSfxBySfxId("item_popup");
                    sfxContainer.SetGameObjectSlot("item", _normalItemThumbUiCtrl.gameObject);
                    Deactivate();

                    if (_uiData._useItemCb != null)
                    {
                        _uiData._useItemCb();
                    }
                });
            }
            else if (_uiData._normalItemId == (int)NormalItemId.RevivalItem)
            {
                // The revival item sends no use request here. This branch calls _useItemCb without
                // a null check, so a revival pop-up needs that callback set.
                _uiData._useItemCb();
                Deactivate();
            }

            else
                UnityEngine.Debug.Assert(false); // 알수 없는 아이템을 사용하였다.
        }
    }

    private void SfxEventCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
    }
}
