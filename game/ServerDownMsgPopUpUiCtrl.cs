/*
 * Server-down message pop-up that reuses MsgPopUpUiData. It shows the message and shows the
 * confirm button only when exactly one button is supplied. Each activation lowers its local z by
 * 450. Escape exits the game instead of closing the pop-up. Closing runs the data's callback
 * before the base close.
 */
using UnityEngine;

public class ServerDownMsgPopUpUiCtrl : PopUpUiCtrl
{
    public UILabel _msgLb;
    public MsgBtCtrl _confirmBtCtrl;

    private MsgPopUpUiData _uiData = null;

    public BoxCollider _collider;

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_ServerDownMsg);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        // 데이터 초기화
        _uiData = uiData as MsgPopUpUiData;

        // 메시지 업데이트
        _msgLb.text = _uiData._msg;

        // 버튼 초기화
        _confirmBtCtrl.Deactivate();

        // 버튼 활성화
        int cnt = _uiData._btInitDataList.Count;
        // With zero buttons, or two or more, no case matches and the confirm button stays hidden.
        switch (cnt)
        {
            case 1:
                _confirmBtCtrl.UpdateAndActivate(_uiData._btInitDataList);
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
        // The Escape key calls UnityToAndroid.GameExit after the base handling, so this pop-up
        // cannot be dismissed with it.
        UnityToAndroid.GameExit();
    }
}
