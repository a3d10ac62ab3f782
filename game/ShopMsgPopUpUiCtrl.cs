/*
 * Shop message pop-up with a main message, a warning line, and zero, one or two buttons.
 * Activation can override the collider's center z, picks the one-button or two-button control by
 * button count, and lowers the pop-up's local z by 450. Each close runs the data's callback first.
 * Escape closes the pop-up and then queues a simple message with the back-key text, if one is set.
 */
using System;
using UnityEngine;

public class ShopMsgPopUpUiCtrl : PopUpUiCtrl
{
    public UILabel _msgLb;
    public UILabel _warringMsgLb;
    public MsgBtCtrl _confirmBtCtrl;
    public MsgBtCtrl _confirmAndCancelBtCtrl;

    private ShopMsgPopUpUiData _uiData = null;

    public BoxCollider _collider;

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_ShopMsg);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        // 데이터 초기화
        _uiData = uiData as ShopMsgPopUpUiData;

        // Collider의 Size를 일정부분 세팅한다.
        if (_uiData._forcedColliderZ != 0)
        {
            var center = _collider.center;
            _collider.center = new Vector3(center.x, center.y, _uiData._forcedColliderZ);
        }

        // 메시지 업데이트
        _msgLb.text = _uiData._msg;
        _warringMsgLb.text = _uiData._warningMsg;

        // 버튼 초기화
        _confirmBtCtrl.Deactivate();
        _confirmAndCancelBtCtrl.Deactivate();

        // 버튼 활성화
        int cnt = _uiData._btInitDataList.Count;
        // Three or more buttons match no case, so both button controls stay hidden.
        switch (cnt)
        {
            case 1:
                _confirmBtCtrl.UpdateAndActivate(_uiData._btInitDataList, Bt_ClickCb);
                break;
            case 2:
                _confirmAndCancelBtCtrl.UpdateAndActivate(_uiData._btInitDataList, Bt_ClickCb);
                break;
        }

        // 팝업 z 조정
        Vector3 localPos = transform.localPosition;
        localPos.z -= 450;
        transform.localPosition = new Vector3(localPos.x, localPos.y, localPos.z);
    }

    public override void Deactivate()
    {
        // 팝업 닫기시 콜백 실행
        if (_uiData != null && _uiData._cb != null)
            _uiData._cb();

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

        // This message is queued after the close, so it appears as a separate pop-up.
        if (!String.IsNullOrEmpty(_uiData._backKeyMsg))
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(_uiData._backKeyMsg);
    }

    void Bt_ClickCb()
    {
        Deactivate();
    }

    /// <summary>
    /// OnClick receives clicks on this object. It closes the pop-up only when there are no buttons
    /// and IsPossibleToClick allows it. When buttons exist, closing is left to their callback.
    /// </summary>
    void OnClick()
    {
        int cnt = _uiData._btInitDataList.Count;
        if (cnt == 0)
        {
            if (IsPossibleToClick())
                Deactivate();
        }
    }
}
