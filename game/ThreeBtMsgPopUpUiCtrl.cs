/*
 * Message pop-up that hands its whole button list to one MsgBtCtrl, whatever the count. Any button
 * closes it, and every close runs the data's callback first.
 */
using UnityEngine;

public class ThreeBtMsgPopUpUiCtrl : PopUpUiCtrl
{
    public UILabel _msgLb;
    public MsgBtCtrl _btCtrl;

    private ThreeBtMsgPopUpUiData _uiData = null;

    void Awake()
    {
        AwakeUi(UiId.PopUpUi_ThreeBtMsg);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        // 데이터 초기화
        _uiData = uiData as ThreeBtMsgPopUpUiData;

        // 메시지 업데이트
        _msgLb.text = _uiData._msg;

        // 버튼 활성화
        _btCtrl.Deactivate();
        _btCtrl.UpdateAndActivate(_uiData._btInitDataList, Bt_ClickCb);
    }

    public override void Deactivate()
    {
        // 팝업 닫기시 콜백 실행
        if (_uiData != null && _uiData._cb != null)
            _uiData._cb();

        base.Deactivate();
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        // Escape is ignored while GameWebLauncher reports a loaded page, leaving this pop-up open.
        if (!GameWebLauncher.Instance.isWebLoaded)
            Deactivate();
    }

    void Bt_ClickCb()
    {
        Deactivate();
    }
}
