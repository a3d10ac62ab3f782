/*
 * Runs the DNA info page: on each move it hands the collection data to the set list and the code
 * list. Clicking a code first asks for the owned trap count and then opens the code detail panel
 * with the code and that count. Every activation starts with the panel hidden. Escape leads home
 * only while the panel is closed.
 */
using UnityEngine;

public class DnaInfoPageUiCtrl : UiCtrl {
	public DnaSetListUiCtrl _DnaSetListUiCtrl;
	public DnaCodeListUiCtrl _DnaCodeListUiCtrl;
	public DnaCodeInfoUiCtrl _DnaCodeInfoUiCtrl;

	private void Awake() {
		AwakeUi(UiId.Pvp_DnaInfoPageUi);
	}

	public override void Init(IUiInitData initData = null) {
		base.Init(initData);
		_DnaSetListUiCtrl.Init();
		_DnaCodeListUiCtrl.Init();
	}

	protected override void InitEventHandler() {
		base.InitEventHandler();
		CvEventMgr.HandleClickDnaCodeEvent = HandleClickDnaCodeEvent;
	}

	public override void Uninit() {
		// Tears the lists down in the reverse of the order Init set them up.
		_DnaCodeListUiCtrl.Uninit();
		_DnaSetListUiCtrl.Uninit();
		base.Uninit();
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData){
		base.ActivateAndUpdateAfterMove(uiData);
		DnaCollectionUiData dnaCollectionUiData = uiData as DnaCollectionUiData;

		// The move data must be a DnaCollectionUiData, because the as-cast result is used
		// directly.
		_DnaSetListUiCtrl.ActivateAndUpdateUi(dnaCollectionUiData._dnaCvData);
		_DnaCodeListUiCtrl.ActivateAndUpdateUi(dnaCollectionUiData._dnaCvData);
	}

	public override void Activate(){
		base.Activate();
		// Each activation starts with the code detail panel closed, even if it was open when the
		// page was left.
		_DnaCodeInfoUiCtrl.Deactivate();
	}

	// 최신화
	public void UpdateUi()
	{
	}

	public override void Deactivate() {
		base.Deactivate();
	}

	public override void Reset(){
		base.Reset();
	}

	protected override void HandleEscapeKeyEvent(){
		base.HandleEscapeKeyEvent();

		// While the code detail panel is open, Escape does not move to home here.
		if(GetRootUiCtrl().CanMoveUiByEscapeKey() == true && _DnaCodeInfoUiCtrl.IsActive() == false)
		{
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));
		}
	}
	  
	private void HandleClickDnaCodeEvent(System.EventArgs eventArgs) {
		// The clicked code is captured here and shown only once the trap count response arrives,
		// passed together with that count.
		CvEventMgr.ClickDnaCodeEventArgs args = eventArgs as CvEventMgr.ClickDnaCodeEventArgs;
		// 트랩의 소유량을 가져와야만, 섭취하기 버튼 활성화여부를 결정할 수 있음.
		ClCvEventMgr.SendReqTrapCountEvent(null, (resEventArgs) => {
			ClCvEventMgr.ResTrapCountEventArgs eventArgs2 = resEventArgs as ClCvEventMgr.ResTrapCountEventArgs;
			_DnaCodeInfoUiCtrl.ActivateAndUpdateUi(args._dnaCodeCvData, eventArgs2._ownedTrapCount);
		});
	}

 protected override void InitForTest() {
  base.InitForTest();
  Init();
  ActivateAndUpdateAfterMove(null);
 }
}
