/*
 * Runs the strike page from a StrikeUiData kept in _strikeUiData. It draws the Kaizin DNA code
 * list and the strike target list, marks the passed code and, after a victory, queues a result
 * popup. Clicking a Kaizin code slot fetches targets from the tutorial source or the server,
 * refills the target list inside _strikeUiData and redraws. Clicking strike fetches target detail
 * and queues a confirm popup; confirming plays the intro effect, and only its callback moves to
 * the battle scene. Back and Escape both return to the PvP scene opened on the DNA info page.
 */
using UnityEngine;
using System.Collections.Generic;

public class DnaPvpPageUiCtrl : SceneUiCtrl {
	public KaizinDnaCodeListUiCtrl _KaizinDnaCodeListUiCtrl;
	public PrefabLoader _strikeTargetUiPl;
	public PrefabSlot _PvpIntroSfxUiPs;
	/// <summary>
	/// Taken from its prefab slot in Init, so Init must run before Activate, which hides it.
	/// </summary>
	private PvpIntroSfxUiCtrl _pvpIntroSfxUiCtrl;

	/// <summary>
	/// Set on each move and shared by the handlers, which clear and refill its target list in place
	/// before redrawing; Reset sets it to null, so handlers need a fresh move first.
	/// </summary>
	StrikeUiData _strikeUiData;
	/// <summary>
	/// Target item objects asked from the loader in UpdateUi; the same list object is reused on
	/// every redraw.
	/// </summary>
	private List<GameObject> _strikeTargetUiList = new List<GameObject>();

	private void Awake() {
		AwakeUi(UiId.Pvp_DnaPvpPageUi);
	}

	public override void Init(IUiInitData initData = null) {
		base.Init(initData);
		_pvpIntroSfxUiCtrl = _PvpIntroSfxUiPs._go.GetComponent<PvpIntroSfxUiCtrl>();
		_pvpIntroSfxUiCtrl.Init();
	}

	protected override void InitEventHandler()
	{
		base.InitEventHandler();
		CvEventMgr.HandleClickStrikeBtEvent = HandleClickStrikeBtEvent;
		CvEventMgr.HandleClickKaizinDnaCodeBtEvent = HandleClickKaizinDnaCodeBtEvent;
	}

	public override void Uninit()
	{
		base.Uninit();
	}

	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();
	}

	public override void Activate(){
		base.Activate();
		_pvpIntroSfxUiCtrl.Deactivate();
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData) {
		base.ActivateAndUpdateAfterMove(uiData);
		// The move data must be a StrikeUiData, because its fields are read right away.
		_strikeUiData = uiData as StrikeUiData;
		UpdateUi(_strikeUiData);

		// -1 is the StrikeUiData default and means no code was passed; any other id is looked up
		// to check its piece in the Kaizin list.
		if(_strikeUiData._dnaCodeDbId != -1) {
			// 여기선 나의 카이진 카드를 보여줘야하므로 인포를 쓰는게 맞음.
			DnaCodeDbData dataDb = DnaCodeDbMgr.Instance.GetDnaCodeDbData(_strikeUiData._dnaCodeDbId);
			_KaizinDnaCodeListUiCtrl.SetCheckKaizinDnaCodeUi(dataDb.pieceNo, true);
		}

		// Only a victory leads to a popup; any other result type shows nothing extra.
		if(_strikeUiData._battleResultType == BattleResultType.Victory) {
			// dna 완성 유무 확인하고 팝업 띄우기

			CheckDnaCodeComplete();
		}

	}

	// 최신화
	// 상대 리스트 새로 뿌리기 
	public void UpdateUi(StrikeUiData strikeUiData)
	{
		// 카이진 dna code UI 설정
		_KaizinDnaCodeListUiCtrl.UpdateUi(strikeUiData);

		// 강타 Target UI 새로 뿌림
		if(strikeUiData._strikeTargetDataCvList != null) {
			// The loader is asked for exactly as many objects as there are targets.
			_strikeTargetUiPl.GetGoList(strikeUiData._strikeTargetDataCvList.Count, _strikeTargetUiList);
		}

		// Walks every loader object: the first N get target data, the rest are hidden. For
		// example, 3 targets with 5 objects shows items 0 to 2 and deactivates items 3 and 4.
		for(int i = 0 ; i < _strikeTargetUiList.Count; i++) {
			StrikeTargetUiCtrl strikeTargetUiCtrl = _strikeTargetUiList[i].GetComponent<StrikeTargetUiCtrl>();

			if(strikeUiData._strikeTargetDataCvList != null && i < strikeUiData._strikeTargetDataCvList.Count) {
				StrikeTargetDataCv strikeTargetDataCv = strikeUiData._strikeTargetDataCvList[i];
				// Reused items are initialised again before each fill.
				strikeTargetUiCtrl.Init();
				strikeTargetUiCtrl.ActivateAndUpdateUi(strikeTargetDataCv);
			}
			else {
				strikeTargetUiCtrl.Deactivate();
			}
		}
		// uidraggablepanel 위치를 reset 해야 함
		_strikeTargetUiPl.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
	}
	
	/// <summary>
	/// Needs _dnaPvpBattleResultDataCv to be set, since its completion flag picks the popup; the
	/// StrikeUiData default for it is null. A completed code gets the completion popup with the set
	/// and Kaizin card, and otherwise the battle result popup is used.
	/// </summary>
	private void CheckDnaCodeComplete() {
		PopUpUiData popUpUiData = null;
		if(_strikeUiData._dnaPvpBattleResultDataCv._isDnaCodeComplete) {
			// 코드 완성 팝업
			popUpUiData = new DnaCompletePopUpUiData(_strikeUiData._dnaSetCvData, _strikeUiData._dnaPvpBattleResultDataCv._kaizinCardDataCv);
		}
		else {
			// 승리 팝업
			popUpUiData = new StrikeBattleResultUiPopUpData(UiId.PopUpUi_StrikeBattleResultPopUpUi, null, _strikeUiData._dnaPvpBattleResultDataCv);
		}
		// Both popup kinds go through the same queued popup event.
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
	}

	public override void Deactivate()
	{
		// Hides the Kaizin code list before the base deactivation.
		_KaizinDnaCodeListUiCtrl.Deactivate();
		base.Deactivate();
	}

	public override void Reset(){
		_strikeUiData = null;
	}

	/// <summary>
	/// Starts the intro effect with the target detail; the move to the battle scene with the battle
	/// data happens only inside the callback the effect is given.
	/// </summary>
	private void StrikeConfirmPopUpUi_ConfirmCb(PvpTargetDetailData pvpTargetDetailData, PvpBattleUiData pvpBattleUiData) {
		_pvpIntroSfxUiCtrl.ActivateAndUpdateUi(pvpTargetDetailData, 0,
			()=>{
                CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.BattleSceneUi, pvpBattleUiData));
			} );
    }

	/// <summary>
	/// Sends the selected code's set and code ids together with the clicked target's player id; the
	/// confirm popup is built from the ids returned in the response rather than the ones sent.
	/// </summary>
	private void HandleClickStrikeBtEvent(System.EventArgs eventArgs) {
		CvEventMgr.ClickStrikeBtEventArgs args = eventArgs as CvEventMgr.ClickStrikeBtEventArgs;
		DnaCodeCvData dnaCodeCvData = _KaizinDnaCodeListUiCtrl.GetSelectedDnaCode();
		ClCvEventMgr.SendReqStrikeTargetDetailDataEvent(new ClCvEventMgr.ReqStrikeTargetDetailDataEventArgs(
			dnaCodeCvData._dnaSetDbId, dnaCodeCvData._dnaCodeDbId, args._strikeTargetDataCv._playerId
		), (resEventArgs) => {
			ClCvEventMgr.ResStrikeTargetDetailDataEventArgs eventArgs2 = resEventArgs as ClCvEventMgr.ResStrikeTargetDetailDataEventArgs;
			StrikeConfirmPopUpUiData popUpUiData = new StrikeConfirmPopUpUiData(eventArgs2._dnaSetDbId, eventArgs2._dnaCodeDbId, eventArgs2._pvpTargetDetailData, StrikeConfirmPopUpUi_ConfirmCb);
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
		});
	}

	// 카이진 dna code 슬롯 클릭 시
	private void HandleClickKaizinDnaCodeBtEvent(System.EventArgs eventArgs) {
		SceneEventUiNewCtrl sceneEventUiCtrl = GetSceneEventUiCtrl();

		// During the tutorial the target list is replaced by the single tutorial target instead of
		// a server request.
		if(sceneEventUiCtrl != null && sceneEventUiCtrl.IsDoingTutorial() == true)
		{
			// 튜토리얼의 경우에는 서버로부터 튜토리얼 대상 Target Card Ui Data를 클라가 받아서 처리한다.
			ClCvCommonInterface.Instance._clCtrl.GetTutorialStrikeTargetDataCv(strikeTargetDataCv =>
			{
                    // Clearing first means the list holds only the tutorial target before the
                    // redraw.
                    _strikeUiData._strikeTargetDataCvList.Clear();
                    _strikeUiData._strikeTargetDataCvList.Add(strikeTargetDataCv);
                    UpdateUi(_strikeUiData);
            });
		}
		else
		{
			// 서버에 강타 Target UI 데이터에 대한 이벤트 request를 보냄
			DnaCodeCvData dnaCodeCvData = _KaizinDnaCodeListUiCtrl.GetComponent<KaizinDnaCodeListUiCtrl>().GetSelectedDnaCode();
			// The server response replaces the whole target list, and the redraw reuses the loader
			// objects for the new count.
			ClCvEventMgr.SendReqStrikeTargetEvent(new ClCvEventMgr.ReqStrikeTargetEventArgs(dnaCodeCvData), args => {
				ClCvEventMgr.ResStrikeTargetEventArgs resStrikeTargetEventArgs = args as ClCvEventMgr.ResStrikeTargetEventArgs;
				_strikeUiData._strikeTargetDataCvList.Clear();
				_strikeUiData._strikeTargetDataCvList.AddRange(resStrikeTargetEventArgs._strikeTargetDataCvList);
				UpdateUi(_strikeUiData);
			});
		}
	}

	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		// Escape runs the same path as the back button.
		if(GetRootUiCtrl().CanMoveUiByEscapeKey() == true)
		{
			HandleClickBackBt();
		}
	}

	private void HandleClickBackBt()
	{
		// Returns to the PvP scene and tells it to open on the DNA info page.
		PvpSceneUiData pvpSceneUiData = new PvpSceneUiData(UiId.Pvp_DnaInfoPageUi);
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.PvpSceneUi, pvpSceneUiData));
	}
}
