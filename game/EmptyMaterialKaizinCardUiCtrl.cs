/// <summary>빈 재료 현자의 돌 이미지 Ui 컨트롤</summary>
public class EmptyMaterialKaizinCardUiCtrl: UiCtrl {
    public KaizinCardEnhanceUiCtrl _kaizinCardEnhanceUiCtrl;

    /// <summary>
    /// Adding materials is allowed only once a base card is chosen.
    /// </summary>
    private void OnClick() {
		if (_kaizinCardEnhanceUiCtrl.IsBaseKaizinCardSelected()) {
			CvEventMgr.SendClickEmptyMaterialKaizinCardUiEvent(null);
		}
    }
}
