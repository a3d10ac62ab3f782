using UnityEngine;

/// <summary>돌 강화 컨트롤 뒤로가기 버튼 컨트롤</summary>
public class KaizinCardEnhanceUi_BackBtCtrl: UiCtrl {
    private void OnClick() {
        // Back always goes home, with no check, unlike the Escape key.
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null, null));
    }
}
