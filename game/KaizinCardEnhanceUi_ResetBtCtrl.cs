using UnityEngine;

/// <summary>돌 강화 컨트롤 리셋 버튼 컨트롤</summary>
public class KaizinCardEnhanceUi_ResetBtCtrl: UiCtrl {
    public GameObject _kaizinCardEnhanceUi;

    private void OnClick() {
        // Looked up on each click, so the target needs this component.
        _kaizinCardEnhanceUi.GetComponent<KaizinCardEnhanceUiCtrl>().HandleClickResetBt();
    }
}
