/// <summary>
/// Root of the PvP scene, switching between the DNA info page and the ranking my-page. After a
/// move, it requests the ranking event status and stores it as RankingMyPageUiData. It unlocks the
/// ranking tab when the event is open and checks the menu entry for the requested child page, 0 for
/// DNA info and 1 for ranking. Menu clicks map the index back to a page id and move there, fetching
/// DNA set data first for the info page. Child controls in _uiCtrlDic are deactivated on every
/// scene activation and deactivation.
/// </summary>
public class PvpSceneUiCtrl : SceneUiCtrl
{
	public PvpMenuUiCtrl _pvpMenuUiCtrl;
	public UnityEngine.GameObject _rankingPvpTabBtFence;
	public UnityEngine.GameObject _eventSp;
	public PvpUiHelpWebPageBtCtrl _PvpUiHelpWebPageBtCtrl;

	private RankingMyPageUiData _rankingMyPageUiData;
	/// <summary>
	/// -1 means no entry chosen; it stays -1 if the requested child page matches neither switch
	/// case.
	/// </summary>
	private int _currentMenuIndex = -1;

	private void Awake ()
	{
		AwakeUi (UiId.PvpSceneUi);
	}
	
	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);

		var pvpUiHelpWebPageBtInitData = new PvpUiHelpWebPageBtInitData (this);
		_PvpUiHelpWebPageBtCtrl.Init (pvpUiHelpWebPageBtInitData);
	}
	
	protected override void InitEventHandler ()
	{
		base.InitEventHandler ();
	}
	
	public override void Uninit ()
	{
		foreach (var uiCtrl in _uiCtrlDic.Values) {
			uiCtrl.Uninit ();
		}
		base.Uninit ();
	}
	
	public override void Activate ()
	{
		base.Activate ();
		
		foreach (var uiCtrl in _uiCtrlDic.Values) {
			uiCtrl.Deactivate ();
		}
	}

	public override void ActivateAndUpdateAfterMove (IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove (uiData);

		ClCvEventMgr.SendReqRankingBattleEventStatusEvent(
			eventArgs: null, eventHandler: delegate(System.EventArgs eventArgs){

				var resEventArgs
				= eventArgs as ClCvEventMgr.ResRankingBattleEventStatusEventArgs;

				_rankingMyPageUiData = new RankingMyPageUiData (resEventArgs._status);

				if(_rankingMyPageUiData._opened)
				{
					_rankingPvpTabBtFence.SetActive(false);
				}

				_eventSp.SetActive(_rankingMyPageUiData._opened);

				UiId uiId = UiId.InvalidId;
				
				// Without data, as when InitForTest passes null, the DNA info page is chosen.
				if(uiData != null)
				{
					var pvpSceneUiData = uiData as PvpSceneUiData;
					uiId = pvpSceneUiData._initChildUiId;
				}
				else
				{
					uiId = UiId.Pvp_DnaInfoPageUi;
				}

				switch (uiId)
				{
					case UiId.Pvp_DnaInfoPageUi:
						_currentMenuIndex = 0;
						break;
					case UiId.Pvp_RankingMyPageUi:
						_currentMenuIndex = 1;
						break;
				}

				_pvpMenuUiCtrl.SetChecked(_currentMenuIndex);
				
			}
		);
	}
							
	public override void Deactivate ()
	{
		foreach (var uiCtrl in _uiCtrlDic.Values) {
			uiCtrl.Deactivate ();
		}
		RbResources.Instance.UnloadUnusedAssets ();
		
		base.Deactivate ();
	}
	
	public override void Reset ()
	{
		base.Reset ();
	}
	
	public UiId GetCurPvpPageUiId ()
	{
		int pvpMenuIndex = _pvpMenuUiCtrl.GetChecked ();
		return GetCurPvpPageUiId (pvpMenuIndex);
	}
	
	/// <summary>
	/// Any index other than 0 or 1, including -1 from GetChecked, yields InvalidId.
	/// </summary>
	public UiId GetCurPvpPageUiId (int menuIndex)
	{
		UiId uiId = UiId.InvalidId;
		switch (menuIndex) {
		case 0:
			uiId = UiId.Pvp_DnaInfoPageUi;
			break;
		case 1:
			uiId = UiId.Pvp_RankingMyPageUi;
			break;
		}
		
		return uiId;
	}
	
	public void HandleClickMenuBtEvent (int menuIndex)
	{
		UiId uiId = GetCurPvpPageUiId (menuIndex);
		switch (uiId) {
		case UiId.Pvp_DnaInfoPageUi:
			// 編成画面の更新イベントを送る
			ClCvEventMgr.SendReqDnaSetEvent(
				eventArgs: null, eventHandler: delegate(System.EventArgs eventArgs){
					var resEventArgs 
					= eventArgs as ClCvEventMgr.ResDnaSetEventArgs;

					var dnaCollectionUiData
					= new DnaCollectionUiData (resEventArgs._dnaCvData);

					MoveUi (uiId, dnaCollectionUiData);
				}
			);
			break;
		case UiId.Pvp_RankingMyPageUi:
			// Uses the status stored by the ranking status response in ActivateAndUpdateAfterMove;
			// until that response arrives the field is null.
			MoveUi(uiId, _rankingMyPageUiData);
			break;
		}
	}

	/// <summary>
	/// Handles clicks on the fence over the ranking tab, which is only hidden once the event status
	/// says opened.
	/// </summary>
	private void HandleClickRankingPvpTabBtFence()
	{
		string cap = CapDbMgr.GetCap("not_ranking_pvp_season");
		ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(cap);
	}
	
	protected override void InitForTest ()
	{
		base.InitForTest ();
		Init ();
		ActivateAndUpdateAfterMove (null);
	}
}

public class PvpSceneUiData : IUiData
{
	public PvpSceneUiData (UiId initChildUiId)
	{
		_initChildUiId = initChildUiId;
	}

	public UiId _initChildUiId {
		get;
		private set;
	}
}
