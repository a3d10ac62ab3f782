/*
 * Login message popup with zero, one or two buttons taken from the data's button list. Activation
 * can override the collider's z, fills the label, hides both button groups and shows the one
 * matching the button count. When there are no buttons, a tap on the background collider closes
 * the popup. Every close runs the data's callback before the base deactivation, and escape can
 * queue a follow-up message popup.
 */
using UnityEngine;

public class LoginMsgPopUpUiCtrl : PopUpUiCtrl
{
    public UILabel _msgLb;
    public MsgBtCtrl _confirmBtCtrl;
    public MsgBtCtrl _confirmAndCancelBtCtrl;
    
    private LoginMsgPopUpUiData _uiData;

    public BoxCollider _collider;

    #region Unity Event
    
    void Awake()
    {
        AwakeUi(UiId.PopUpUi_LoginMsg);
    }
    
    #endregion Unity Event
    

    #region ActivateAndUpdateUi & Deactivate & Reset

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as LoginMsgPopUpUiData;

        // Zero means no override; any other value replaces only the collider centre's z and keeps
        // x and y.
        if (_uiData._forcedColliderZ != 0)
        {
            var center = _collider.center;
            _collider.center = new Vector3(center.x, center.y, _uiData._forcedColliderZ);
        }

        _msgLb.text = _uiData._msg;

        _confirmBtCtrl.Deactivate();
        _confirmAndCancelBtCtrl.Deactivate();

        int btCount = _uiData._btInitDataList.Count;
        // Only counts 1 and 2 have a button group; 0 or 3 and more leave both hidden, and with 0
        // the background tap in OnClick closes the popup.
        switch (btCount)
        {
            case 1:
                _confirmBtCtrl.UpdateAndActivate(_uiData._btInitDataList, new CallbackType(Bt_ClickCb));
                break;

            case 2:
                _confirmAndCancelBtCtrl.UpdateAndActivate(_uiData._btInitDataList, new CallbackType(Bt_ClickCb));
                break;
        }

        // 라벨을 Ui 앞에 나타낸다.
        var labelPos = base.transform.localPosition;
        labelPos.z -= 450;
        
        base.transform.localPosition = new Vector3(labelPos.x, labelPos.y, labelPos.z);
    }

    public override void Deactivate()
    {
        if (_uiData != null)
        {
            if (_uiData._cb != null)
            {
                // Runs on every close path (button, background tap, escape) before the base
                // deactivation.
                _uiData._cb();
            }
        }

        base.Deactivate();
    }
    
    public override void Reset()
    {
        base.Reset();
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        Deactivate();

        // Checked after Deactivate, so the follow-up message appears once this popup has closed; a
        // null or empty message skips it.
        if (!string.IsNullOrEmpty(_uiData._backKeyMsg))
        {
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(_uiData._backKeyMsg);
        }
    }

    #endregion ActivateAndUpdateUi & Deactivate & Reset
    
    
    #region ClickBt CallBack

    private void Bt_ClickCb()
    {
        Deactivate();
    }
    
    // Collider 를 Bt보다 뒤에 위치하도록 하여 버튼이 없는 상황에서 터치시 LoginMsgPopUpUi 종료
    void OnClick()
    {
        int btCount = _uiData._btInitDataList.Count;
        
        if (btCount == 0)
        {
            if (IsPossibleToClick())
            {
                Deactivate();
            }
        }
    }

    #endregion ClickBt CallBack

}
