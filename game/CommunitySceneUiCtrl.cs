/*
 * Drives a community screen with three tabs (messages, own friends and friend search), all of
 * which render into one shared list of MsgCvData held by CommunitySceneUiData.
 * ActivateAndUpdateAfterMove takes that data and resets to the message tab on page 0. It then
 * sorts by the active dropdown, fills a fixed pool of slots for the current page, and reports the
 * newest message send time. Tab clicks and server responses replace the shared list, then re-sort,
 * clamp the page and redraw. _curPage and _maxPage are shared between UpdateUi and the page
 * buttons, and Init must run before activation because it wires the dropdowns and the intro effect
 * controller.
 */
using System.Collections.Generic;
using System;

public class CommunitySceneUiCtrl : SceneUiCtrl {
	public enum TabButtonType {
		MsgBtType,
		MyFriendBtType,
		FindFriendBtType
	}

	public UIDraggablePanel _uiDraggablePanel = null;
	public PrefabLoader _msgContentsUiPl = null;
	public UILabel _msgCountLb = null;
	public UILabel _friendCountLb = null;

	public SortUiCtrl _msgSortUiCtrl = null;
	public SortUiCtrl _myFriendSortUiCtrl = null;
	public SortUiCtrl _countrySortUiCtrl = null;
	
	public UnityEngine.GameObject _NothingLetters = null;

	public UnityEngine.GameObject _findPlayerUi = null;
	public UIInput _wordToFindIn = null;
	
	public UILabel _pageLb = null;

	/// <summary>
	/// Number of slots per page, and also how many pooled slot objects UpdateUi asks the loader
	/// for.
	/// </summary>
	public int _maxSlotCount = 4;
	/// <summary>
	/// Zero-based page index; it stays -1 until ActivateAndUpdateAfterMove sets it to 0.
	/// </summary>
	private int _curPage = -1;
	/// <summary>
	/// Recomputed by every UpdateUi call; HandleClickNextPageBt clamps to it, so it reflects the
	/// list as of the last redraw.
	/// </summary>
	private int _maxPage = -1;
	
	public UIImageButton _deleteAllMsgBt = null;

	/// <summary>
	/// Pooled slot objects filled by GetGoList; UpdateUi indexes them from 0 to _maxSlotCount - 1.
	/// </summary>
	private List<UnityEngine.GameObject> _msgContentsUiList = new List<UnityEngine.GameObject>();

	public PrefabSlot _PvpIntroSfxUiPs = null;
	private PvpIntroSfxUiCtrl _pvpIntroSfxUiCtrl = null;

	public TabButtonType _curTabButtonType { get; private set; }
	private CommunitySceneUiData _communitySceneUiData = null;

	private LeaderInfoCvData _cvData = null;
	
	/////////////////////////////////////////////////
	///////              Default Function.
	/////////////////////////////////////////////////
	
	private void Awake() {
		AwakeUi(UiId.CommunitySceneUi);
	}

	public override void Init(IUiInitData initData = null) {
		base.Init(initData);

		// Each entry carries a MsgSortType that SortMsgList reads back through
		// GetSelectedContentsUiData; the handler is given by name as a string, matching the
		// private method HandleClickContentsUiEvent below.
		List<ButtonContentsUiData> buttonContentsUiDataList_1 = new List<ButtonContentsUiData> {
			new MsgDropDownContentsUiData(MsgSortType.ReceiveTime, "sort_by_receive_time"),
			new MsgDropDownContentsUiData(MsgSortType.MsgType, "sort_by_msg_type"),
			new MsgDropDownContentsUiData(MsgSortType.ReqFriend, "sort_by_req_friend_first"),
			new MsgDropDownContentsUiData(MsgSortType.BattleResult, "sort_by_battle_result_first")
		};

		_msgSortUiCtrl.Init(new SortUiInitData(buttonContentsUiDataList_1, "HandleClickContentsUiEvent"));


		// The friend tab also uses MsgDropDownContentsUiData because SortMsgList casts the friend
		// selection to that type as well.
		List<ButtonContentsUiData> buttonContentsUiDataList_2 = new List<ButtonContentsUiData> {
			new MsgDropDownContentsUiData(MsgSortType.Name, "sort_by_name"),
			new MsgDropDownContentsUiData(MsgSortType.Lv, "sort_by_lv")
		};

		_myFriendSortUiCtrl.Init(new SortUiInitData(buttonContentsUiDataList_2, "HandleClickContentsUiEvent"));

		// A single entry; its InvalidCountry value is what FindFriendEvent sends as the language
		// filter, the same value HandleClickFindFriendBt uses on first entry to the tab.
		List<ButtonContentsUiData> buttonContentsUiDataList_3 = new List<ButtonContentsUiData> {
			new LangDropDownContentsUiData(CommonDefine.LangType.InvalidCountry, "search_leader_lang_type_all")
		};
		
		_countrySortUiCtrl.Init(new SortUiInitData(buttonContentsUiDataList_3, "HandleClickContentsUiEvent"));

		_pvpIntroSfxUiCtrl = _PvpIntroSfxUiPs._go.GetComponent<PvpIntroSfxUiCtrl>();
		_pvpIntroSfxUiCtrl.Init();

		_curTabButtonType = TabButtonType.MsgBtType;
	}
	
	protected override void InitEventHandler() {
		base.InitEventHandler();
		
		CvEventMgr.HandleDeleteFriendEvent = HandleDeleteFriendEvent;
		CvEventMgr.HandleDeleteMsgEvent = HandleDeleteMsgEvent;
		CvEventMgr.HandleEnterPvpBattleEventArgs = HandleEnterPvpBattleEventArgs;
		CvEventMgr.HandleUpdateCommunitySceneUiEvent = HandleUpdateCommunitySceneUiEvent;
	}
	
	public override void Uninit() {
		base.Uninit();
	}
	
	public override void Activate() {
		base.Activate();
		
		// Hides every child controller and the intro effect, so only what
		// ActivateAndUpdateAfterMove turns on afterwards is shown.
		foreach (UiCtrl uiCtrl in _uiCtrlDic.Values) {
			uiCtrl.Deactivate();
		}

		_pvpIntroSfxUiCtrl.Deactivate();
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData) {
		base.ActivateAndUpdateAfterMove(uiData);

		// uiData must be a CommunitySceneUiData; otherwise the as-cast yields null and the list
		// access below throws.
		_curPage = 0;

		_communitySceneUiData = uiData as CommunitySceneUiData;

		_curTabButtonType = TabButtonType.MsgBtType;
		
		UpdateTabButton();
		
		// Sorting comes before drawing so that page 0 shows the first entries under the selected
		// order.
		SortMsgList();
		UpdateUi(_communitySceneUiData._msgCvDataList);
		
		UpdateMsg();
	}

	public void UpdateUi(List<MsgCvData> msgCvDataList) {
		_uiDraggablePanel.ResetPosition();

		// Example with 4 slots and 10 entries: page 1 gives msgIndex 4 and end 8; page 2 gives
		// msgIndex 8, end 12 clamped to 10, so slots 0-1 are filled and the loop after the fill
		// deactivates slots 2-3.
		_msgContentsUiPl.GetGoList(_maxSlotCount, _msgContentsUiList);

		int msgIndex = _maxSlotCount * _curPage;

		int end = msgIndex + _maxSlotCount;

		if (end >= msgCvDataList.Count) {
			end = msgCvDataList.Count;
		}

		int msgContentsUiIndex = 0;
		
		for (; msgIndex < end; msgIndex++) {
			MsgContentsUiCtrl msgContentsUiCtrl = _msgContentsUiList[msgContentsUiIndex].GetComponent<MsgContentsUiCtrl>();

			if (msgIndex < msgCvDataList.Count) {
				MsgCvData msgCvData = msgCvDataList[msgIndex];
			
				msgContentsUiCtrl.ActivateAndUpdateUi(msgCvData);
			}
			else {
				msgContentsUiCtrl.Deactivate();
			}
			
			msgContentsUiIndex++;
		}

		for (; msgContentsUiIndex < _maxSlotCount; msgContentsUiIndex++) {
			MsgContentsUiCtrl msgContentsUiCtrl = _msgContentsUiList[msgContentsUiIndex].GetComponent<MsgContentsUiCtrl>();
			msgContentsUiCtrl.Deactivate();
		}

		// C# integer division truncates toward zero. With 10 entries and 4 slots this gives (9)/4
		// = 2, so the label reads "1/3"; an empty list gives (-1)/4 = 0, so the label reads "1/1".
		_maxPage = (msgCvDataList.Count - 1) / _maxSlotCount;

		_pageLb.text = CapDbMgr.GetCap("string_slash_string", _curPage + 1, _maxPage + 1);

		// _msgCount is kept apart from the list: the friend tab sets it from the response's
		// _msgCount, and the search callback leaves it unchanged.
		_msgCountLb.text = _communitySceneUiData._msgCount.ToString();

		// The empty marker is hidden first and shown again only for an empty list on the message
		// tab.
		NGUITools.SetActive(_NothingLetters, false);
		
		if (msgCvDataList.Count <= 0 && _curTabButtonType == TabButtonType.MsgBtType) {
			NGUITools.SetActive(_NothingLetters, true);
		}

		if (_curTabButtonType == TabButtonType.MsgBtType) {
			NGUITools.SetActive(_friendCountLb.gameObject, false);
		}
		else if (_curTabButtonType == TabButtonType.MyFriendBtType) {
			// The friend tab shows current friends against the level table's maxFriends for the
			// player's level.
			int curFriendCount = ClCvCommonInterface.Instance._clCtrl.GetCurFriendCount();
			
			int lv = ClCvCommonInterface.Instance._clCtrl.GetPlayerLevel();

			LevelDataDb levelDataDb =	LevelDbMgr.Instance.GetLevelDataDbByLv(lv);

			int maxFriendCount = levelDataDb.maxFriends;

			NGUITools.SetActive(_friendCountLb.gameObject, true);

			_friendCountLb.text = CapDbMgr.GetCap("friend_count", curFriendCount, maxFriendCount);
		}
		else {
			NGUITools.SetActive(_friendCountLb.gameObject, false);
		}
	}
	
	public override void Deactivate() {
		foreach (UiCtrl uiCtrl in _uiCtrlDic.Values) {
			uiCtrl.Deactivate();
		}

		base.Deactivate();
	}

	public override void Reset() {
		base.Reset();
	}

	protected override void HandleEscapeKeyEvent() {
		base.HandleEscapeKeyEvent();

		// Escape returns to HomeUi only when the root controller allows moving by escape key.
		if (GetRootUiCtrl().CanMoveUiByEscapeKey()) {
			CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null);
			CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
		}
	}

	/////////////////////////////////////////////////
	///////              Private Function.
	/////////////////////////////////////////////////
	
	private void CalcCurPage() {
		// Clamps the page down after the list shrinks. Example with 4 slots: 5 entries on page 1,
		// then one is deleted, leaving 4 entries; maxPage is (3)/4 = 0, so _curPage becomes 0.
		int msgCvDataCount = _communitySceneUiData._msgCvDataList.Count;
		
		int maxPage = (msgCvDataCount - 1) / _maxSlotCount;
		
		if (_curPage > maxPage) {
			_curPage = maxPage;
		}
	}
	
	private void UpdateTabButton() {
		// Everything is hidden first; then only the current tab's controls are shown, with
		// delete-all present only on the message tab.
		NGUITools.SetActive(_msgSortUiCtrl.gameObject, false);
		NGUITools.SetActive(_myFriendSortUiCtrl.gameObject, false);
		NGUITools.SetActive(_findPlayerUi, false);
		NGUITools.SetActive(_countrySortUiCtrl.gameObject, false);
		NGUITools.SetActive(_deleteAllMsgBt.gameObject, false);

		if (_curTabButtonType == TabButtonType.MsgBtType) {
			NGUITools.SetActive(_deleteAllMsgBt.gameObject, true);
			NGUITools.SetActive(_msgSortUiCtrl.gameObject, true);
			_msgSortUiCtrl.ActivateAndUpdateUi();
		}
		else if (_curTabButtonType == TabButtonType.MyFriendBtType) {
			NGUITools.SetActive(_myFriendSortUiCtrl.gameObject, true);
			_myFriendSortUiCtrl.ActivateAndUpdateUi();
		}
		else {
			NGUITools.SetActive(_findPlayerUi, true);
			NGUITools.SetActive(_countrySortUiCtrl.gameObject, true);
			_countrySortUiCtrl.ActivateAndUpdateUi();
		}
	}

	private void SortMsgList() {
		ButtonContentsUiData buttonContentsUiData = null;

		// The message and friend tabs sort the shared list in place. The search tab does not sort;
		// it issues a new search with the selected language, and that callback redraws.
		if (_curTabButtonType == TabButtonType.MsgBtType) {
			buttonContentsUiData = _msgSortUiCtrl.GetSelectedContentsUiData();
			MsgDropDownContentsUiData msgDropDownContentsUiData = buttonContentsUiData as MsgDropDownContentsUiData;
			Sort(msgDropDownContentsUiData._msgSortType);
		}
		else if (_curTabButtonType == TabButtonType.MyFriendBtType) {
			buttonContentsUiData = _myFriendSortUiCtrl.GetSelectedContentsUiData();
			MsgDropDownContentsUiData msgDropDownContentsUiData = buttonContentsUiData as MsgDropDownContentsUiData;
			Sort(msgDropDownContentsUiData._msgSortType);
		}
		else if (_curTabButtonType == TabButtonType.FindFriendBtType) {
			buttonContentsUiData = _countrySortUiCtrl.GetSelectedContentsUiData();
			LangDropDownContentsUiData langDropDownContentsUiData = buttonContentsUiData as LangDropDownContentsUiData;
			FindFriendEvent(langDropDownContentsUiData._langType);
		}
	}

	private void UpdateMsg() {
		// Runs once. The newest send time over all entries is taken as a server timestamp, and it
		// stays 0 for an empty list.
		do {
			long lastMsgSentTime = 0;


			foreach (MsgCvData msgCvData_ in _communitySceneUiData._msgCvDataList) {
				long currentMsgSentTime = CommonFunc.ConvertDateTimeToServerTimeStamp (msgCvData_._sentDateTime);
				if (lastMsgSentTime < currentMsgSentTime) {
					lastMsgSentTime = currentMsgSentTime;
				}
			}
			
			CvEventMgr.SendUpdateLastSeenMsgSentTimeEvent(new CvEventMgr.UpdateLastSeenMsgSentTimeEventArgs(lastMsgSentTime));

		} while (false);
	}
	
	private void Sort(MsgSortType msgSortType) {
		// Each case sorts the shared list in place; an unknown type leaves the order as it is.
		switch (msgSortType) {
		case MsgSortType.ReceiveTime: {
			_communitySceneUiData._msgCvDataList.Sort(ClientViewFunc.CompareMsgByReceiveTime);
			break;
		}
		case MsgSortType.MsgType: {
			_communitySceneUiData._msgCvDataList.Sort(ClientViewFunc.CompareMsgByGreetingFirst);
			break;
		}
		case MsgSortType.Name: {
			_communitySceneUiData._msgCvDataList.Sort(ClientViewFunc.CompareMsgByName);
			break;
		}
		case MsgSortType.Lv: {
			_communitySceneUiData._msgCvDataList.Sort(ClientViewFunc.CompareMsgByLv);
			break;
		}
		case MsgSortType.ReqFriend: {
			_communitySceneUiData._msgCvDataList.Sort(ClientViewFunc.CompareMsgByReqFrientFirst);
			break;
		}
		case MsgSortType.BattleResult: {
			_communitySceneUiData._msgCvDataList.Sort(ClientViewFunc.CompareMsgByBattleResultFirst);
			break;
		}
		default: {
			break;
		}
		}
	}
	
	/////////////////////////////////////////////////
	///////              Event Function.
	/////////////////////////////////////////////////
	
	private void HandleDeleteFriendEvent(EventArgs eventArgs) {
		CvEventMgr.DeleteFriendEventArgs deleteFriendEventArgs = eventArgs as CvEventMgr.DeleteFriendEventArgs;

		// Matches only FriendCvData entries, by player id. Only the first match is removed, along
		// with its saved id, and nothing happens when there is no match.
		int index = _communitySceneUiData._msgCvDataList.FindIndex((MsgCvData msgCvData) => {
			FriendCvData friendCvData = msgCvData as FriendCvData;
			
			if (friendCvData != null && friendCvData._playerId == deleteFriendEventArgs._playerId) {
				return true;
			}
			
			return false;
		});
		
		if (index != -1) {
			SaveMgr.DeleteId(SaveIdType.Friend, deleteFriendEventArgs._playerId);
			_communitySceneUiData._msgCvDataList.RemoveAt(index);
			
			UpdateUi(_communitySceneUiData._msgCvDataList);
		}
	}

	private void HandleDeleteMsgEvent(EventArgs eventArgs) {
		CvEventMgr.DeleteMsgEventArgs deleteMsgEventArgs = eventArgs as CvEventMgr.DeleteMsgEventArgs;

		int index = _communitySceneUiData._msgCvDataList.FindIndex((MsgCvData msgCvData) => {
			if (msgCvData._msgId == deleteMsgEventArgs._msgId) {
				return true;
			}
			
			return false;
		});
		
		// Only the first entry with this id is removed and _msgCount is set to the remaining
		// count. The page is clamped and the list redrawn even when no entry matched.
		if (index != -1) {
			_communitySceneUiData._msgCvDataList.RemoveAt(index);

			_communitySceneUiData._msgCount = _communitySceneUiData._msgCvDataList.Count;
		}
		
		CalcCurPage();
		UpdateUi(_communitySceneUiData._msgCvDataList);
	}
	
	private void HandleEnterPvpBattleEventArgs(EventArgs eventArgs) {
		CvEventMgr.EnterPvpBattleEventArgs enterTowerBattleEventArgs = eventArgs as CvEventMgr.EnterPvpBattleEventArgs;
		// Plays the intro for the target first; the move to BattleSceneUi with the battle data
		// happens only in the completion callback.
		_pvpIntroSfxUiCtrl.ActivateAndUpdateUi(enterTowerBattleEventArgs._pvpTargetDetailData, 0, () => {
			CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.BattleSceneUi, enterTowerBattleEventArgs._pvpBattleUiData);
			CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
		});
	}

	/// <summary>
	/// Used by all three dropdowns. On the search tab, SortMsgList starts a request, so this redraw
	/// shows the old list until the callback redraws again.
	/// </summary>
	private void HandleClickContentsUiEvent() {
		SortMsgList();
		UpdateUi(_communitySceneUiData._msgCvDataList);
	}
	
	private void HandleClickMsgBt() {
		_curTabButtonType = TabButtonType.MsgBtType;
		_curPage = 0;
		// The tab controls switch immediately, while the list is replaced only when the response
		// arrives; the count is taken from the list length.
		UpdateTabButton();

		ClCvEventMgr.SendReqMsgDataEvent(null, (EventArgs eventArgs) => {
			ClCvEventMgr.ResMsgDataEventArgs resMsgDataEventArgs = eventArgs as ClCvEventMgr.ResMsgDataEventArgs;
			UpdateDataAndUpdateUi(resMsgDataEventArgs._msgCvDataList, resMsgDataEventArgs._msgCvDataList.Count);	
		});
	}

	private void HandleUpdateCommunitySceneUiEvent(EventArgs eventArgs) {
		ClCvEventMgr.ResMsgDataEventArgs resMsgDataEventArgs = eventArgs as ClCvEventMgr.ResMsgDataEventArgs;
		UpdateDataAndUpdateUi(resMsgDataEventArgs._msgCvDataList, resMsgDataEventArgs._msgCvDataList.Count);
	}

	/// <summary>
	/// The existing list is cleared and refilled, not replaced, so the list object of the
	/// CommunitySceneUiData is kept. The order is sort, then page clamp, then draw.
	/// </summary>
	private void UpdateDataAndUpdateUi(List<MsgCvData> msgCvDataList, int msgCount) {
		_communitySceneUiData._msgCvDataList.Clear();
		_communitySceneUiData._msgCvDataList.AddRange(msgCvDataList);
		_communitySceneUiData._msgCount = msgCount;
			
		SortMsgList();
		CalcCurPage();
		UpdateUi(_communitySceneUiData._msgCvDataList);
	}
	
	private void HandleClickMyFriendBt() {
		_curTabButtonType = TabButtonType.MyFriendBtType;
		_curPage = 0;
		UpdateTabButton();

		ClCvEventMgr.SendReqMyFriendDataEvent(null, (EventArgs eventArgs) => {
			ClCvEventMgr.ResMyFriendDataEventArgs resMyFriendDataEventArgs = eventArgs as ClCvEventMgr.ResMyFriendDataEventArgs;
			// Unlike the message tab, the count comes from the response's _msgCount rather than
			// from the list length.
			UpdateDataAndUpdateUi(resMyFriendDataEventArgs._friendCvDataList, resMyFriendDataEventArgs._msgCount);
		});
	}
	
	private void HandleClickFindFriendBt() {
		ClientViewConst._soundMgrCtrl.OneShotPlay("menu_open");

		// Entering the tab resets the filter to all countries. Clicking again while on the tab
		// re-runs the search with the current dropdown selection and the current input text.
		if (_curTabButtonType != TabButtonType.FindFriendBtType) {
			_curTabButtonType = TabButtonType.FindFriendBtType;
			_curPage = 0;
			UpdateTabButton();

			FindFriendEvent(CommonDefine.LangType.InvalidCountry);
		}
		else {
			ButtonContentsUiData buttonContentsUiData = _countrySortUiCtrl.GetSelectedContentsUiData();
			LangDropDownContentsUiData langDropDownContentsUiData = buttonContentsUiData as LangDropDownContentsUiData;
			FindFriendEvent(langDropDownContentsUiData._langType);
		}
	}

	private void FindFriendEvent(CommonDefine.LangType langType) {
		DirectFindFriendType directFindFriendType = DirectFindFriendType.InvalidType;
		string nickName = string.Empty;
		long code = -1;

		// Text that parses as a long searches by code, for example "12345" gives code 12345.
		// Anything else, including empty text, searches by name, and code is left at 0 because
		// TryParse sets its out value to 0 on failure.
		bool success = long.TryParse(_wordToFindIn.text, out code);

		if (success) {
			directFindFriendType = DirectFindFriendType.ByCode;
		}
		else {
			directFindFriendType = DirectFindFriendType.ByName;

			nickName = _wordToFindIn.text;
		}

		int searchCount = ClientViewConst._data.MaxFriendCountPerPage;

		KaizinType kaizinType = KaizinType.InvalidType;

		ClCvEventMgr.ReqFindFriendEventArgs reqFindFriendEventArgs =
			new ClCvEventMgr.ReqFindFriendEventArgs(directFindFriendType, nickName, code, searchCount, kaizinType, (int)langType);

		// Results replace the shared list and are drawn without sorting.
		ClCvEventMgr.SendReqFindFriendEvent(reqFindFriendEventArgs, (EventArgs eventArgs) => {
			ClCvEventMgr.ResFindFriendEventArgs resFindFriendEventArgs = eventArgs as ClCvEventMgr.ResFindFriendEventArgs;
			_communitySceneUiData._msgCvDataList.Clear();
			_communitySceneUiData._msgCvDataList.AddRange(resFindFriendEventArgs._friendCvDataList);
			UpdateUi(_communitySceneUiData._msgCvDataList);
		});
	}

	public void HandleClickPrevPageBt() {
		int newPage = _curPage - 1;

		// Clamps at page 0.
		if (newPage < 0) {
			newPage = 0;
		}

		_curPage = newPage;

		UpdateUi(_communitySceneUiData._msgCvDataList);
	}

	public void HandleClickNextPageBt() {
		int newPage = _curPage + 1;

		// Clamps to the _maxPage computed by the last UpdateUi.
		if (newPage > _maxPage) {
			newPage = _maxPage;
		}

		_curPage = newPage;

		UpdateUi(_communitySceneUiData._msgCvDataList);
	}

	public void HandleDeleteAllMsgBt() {
		// The sound plays even when the list is empty and no popup follows.
		ClientViewConst._soundMgrCtrl.OneShotPlay("system_comfirm");

		if (_communitySceneUiData._msgCvDataList.Count <= 0) {
			return;
		}
		
		// The ids are captured when the button is clicked, so confirming deletes exactly the
		// entries listed when the popup opened. After the response,
		// ClientViewFunc.MoveToCommunitySceneUi is called; cancel has no action.
		List<long> allMsgIdList = new List<long>();
		
		foreach (MsgCvData msgCvData in _communitySceneUiData._msgCvDataList) {
			allMsgIdList.Add(msgCvData._msgId);
		}

		List<BtData> btDataList = new List<BtData> {
			new BtData("confirm", () => {
				ClCvEventMgr.ReqDeleteAllMsgEventArgs reqDeleteAllMsgEventArgs = new ClCvEventMgr.ReqDeleteAllMsgEventArgs(allMsgIdList);
				ClCvEventMgr.SendReqDeleteAllMsgEvent(reqDeleteAllMsgEventArgs, (EventArgs eventArgs) => {
					ClientViewFunc.MoveToCommunitySceneUi();
				});
			}),
			new BtData("cancel", null)
		};
		
		string message = CapDbMgr.GetCap("confirm_all_msg");
		
		PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, message, btDataList);
		CvEventMgr.ActivateQueuedPopUpUiEventArgs activateQueuedPopUpUiEventArgs = new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(activateQueuedPopUpUiEventArgs);
	}
	
	/////////////////////////////////////////////////
	///////              For test.
	/////////////////////////////////////////////////

	protected override void InitForTest() {
		base.InitForTest();

		List<MsgCvData> msgCvDataList = new List<MsgCvData>();
		msgCvDataList.Add(new CommentCvData(1, 1, "한국인", 0, "안녕하세요.", 1, 1, 1, 1, "KOR"));

		CommunitySceneUiData communitySceneUiData = new CommunitySceneUiData(msgCvDataList.Count, msgCvDataList);
		// Follows the required order: Init first, then ActivateAndUpdateAfterMove with one sample
		// comment entry.
		Init();
		ActivateAndUpdateAfterMove(communitySceneUiData);
	}
}

public class CommunitySceneUiData : IUiData {
	public CommunitySceneUiData(int msgCount, List<MsgCvData> msgCvDataList) {
		_msgCount = msgCount;
		// The list is copied, so the controller's Clear, AddRange and Sort calls leave the
		// caller's list unchanged, although the entries themselves are shared.
		_msgCvDataList = new List<MsgCvData>(msgCvDataList);
	}

	public int _msgCount { get; set; }
	public List<MsgCvData> _msgCvDataList { get; private set; }
}

public class MsgDropDownContentsUiData : ButtonContentsUiData {
	public MsgDropDownContentsUiData(MsgSortType msgSortType, string capId) : base(capId, true) {
		_msgSortType = msgSortType;
	}

	public MsgSortType _msgSortType { get; private set; }
}

public class LangDropDownContentsUiData : ButtonContentsUiData {
	public LangDropDownContentsUiData(CommonDefine.LangType langType, string capId) : base(capId, true) {
		_langType = langType;
	}
	
	public CommonDefine.LangType _langType { get; private set; }
}
