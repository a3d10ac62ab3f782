/*
 * Shows the leader's profile panel. Init must run first, because it initializes the portrait and
 * the parts-card children. UpdateDataAndUi asks the client layer for leader info; the reply stores
 * it in _cvData and fills every field through UpdateUi. UpdateUi reads display data from several
 * DB managers and the client controller, and hands costume, agit and parts cards to child
 * controls. OnSubmit and the copy button then act on the current input and on _cvData.
 */
using System;
using UnityEngine;

public class LeaderInfoUiCtrl : UiCtrl
{
	public UITexture _agitImageTx;

	public UISprite _KaizinTypeSp;
	
	public UILabel _LeaderNameLb;
	
	public UILabel _LeaderLvLb;
	
	public UILabel _WinLoseLb;

	public GameObject _InviteCodeUi;

	public UILabel _InviteCodeLb;
	
	public UILabel _FriendCountLb;
	
	public LeaderInfo_PortraitUiCtrl _PortraitUiCtrl;

	public LeaderInfo_AgitUiCtrl _agitUiCtrl;
	
	public UILabel _OffensePowerLb;
	
	public UILabel _DefensePowerLb;
	
	public UILabel _CostLb;
	
	public UILabel _EnergyLb;
	
	public UILabel _GachaTicketCountLb;

	public UILabel _ConspiracyPointLb;

	/// <summary>
	/// Slots by index as UpdateUi fills them: 0 weapon, 1 armor, 2 accessory, so at least three
	/// entries are needed.
	/// </summary>
	public LeaderInfo_PartsCardUiCtrl[] _LeaderPartsCardUiCtrlList;

	public UIInput _GreetingMsgIn;

	/// <summary>
	/// Assigned only in the UpdateDataAndUi reply, so it stays null until the first reply arrives;
	/// HandleClickCopyInviteCode reads it.
	/// </summary>
	private LeaderInfoCvData _cvData;

	public override void Init(IUiInitData initData = null)
	{
		base.Init (initData);
		
		_PortraitUiCtrl.Init ();
		
		foreach(LeaderInfo_PartsCardUiCtrl ctrl in _LeaderPartsCardUiCtrlList)
		{
			ctrl.Init();	
		}
	}

	protected override void InitEventHandler()
	{
		base.InitEventHandler ();
	}
	
	public override void Uninit()
	{
		base.Uninit ();
	}
	
	public override void ActivateAndUpdateAfterMove(IUiData cvData)
	{
		base.ActivateAndUpdateAfterMove (cvData);
	}
	
	/// <summary>
	/// Activates first, then requests data; the fields keep their previous values until the reply
	/// comes.
	/// </summary>
	public void ActivateAndUpdateUi()
	{
		Activate ();
		UpdateDataAndUi ();
	}
	
	public override void Activate()
	{
		base.Activate ();
	}

	public void UpdateDataAndUi()
	{
		// The request carries no arguments; the reply's data both replaces _cvData and redraws the
		// panel.
		ClCvEventMgr.SendReqLeaderInfoDataEvent(null
		       ,new EventHandlerWithArgs((System.EventArgs eventArgs) => { 
												ClCvEventMgr.ResLeaderInfoDataEventArgs args = eventArgs as ClCvEventMgr.ResLeaderInfoDataEventArgs;
												_cvData = args._leaderInfoCvData;
												UpdateUi(_cvData);
				                        }
				                        )
		       );

	}

	public void UpdateUi(LeaderInfoCvData cvData)
	{
		AgitDbData agitDbData = AgitDbMgr.Instance.GetAgitDataDb(cvData._agitDataCv._id);
		SpriteLoader.LoadSprite(_agitImageTx, agitDbData.illustPath);
			
		KaizinTypeDataDb kaizinTypeDataDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(cvData._kaizinType);
		_KaizinTypeSp.spriteName = kaizinTypeDataDb.iconSpName;
		
		_LeaderNameLb.text = cvData._name;
		
		// The level is derived from accumulated exp and reused below: its level-table row supplies
		// maxFriends for the friend count label.
		int lv = LevelDbMgr.Instance.GetLv(cvData._accExp);
		_LeaderLvLb.text = CapDbMgr.GetCap("lv", lv);
		
		_WinLoseLb.text = CapDbMgr.GetCap("win_lose_count", cvData._winCount, cvData._loseCount);
		
		// Only hides the invite code group; the code label below is still written, so it is
		// current if the group is shown again.
		if(ClCvCommonInterface.Instance._clCtrl.InviteOff())
		{
			NGUITools.SetActive(_InviteCodeUi, false);
		}
		
		
		_InviteCodeLb.text = ClientViewFunc.encodePlayerId(cvData._inviteCode);
		
		int curFriendCount = cvData._curFriendCount;
		LevelDataDb db = LevelDbMgr.Instance.GetLevelDataDbByLv(lv);
		int maxFriendCount =db.maxFriends;
		_FriendCountLb.text = CapDbMgr.GetCap("string_slash_string_no_space", curFriendCount, maxFriendCount);
		
		
		_PortraitUiCtrl.ActivateAndUpdateUi(cvData._costumeDataCv);
		
		_agitUiCtrl.ActivateAndUpdateUi(cvData._agitDataCv);


		
		_OffensePowerLb.text = cvData._offensePower.ToString();
		_DefensePowerLb.text = cvData._defensePower.ToString();
		
		// Cost, gacha tickets and conspiracy points come from the client controller, not from
		// cvData.
		_CostLb.text = ClCvCommonInterface.Instance._clCtrl.GetBattleCost().ToString();
		
		_EnergyLb.text = CapDbMgr.GetCap("string_slash_string_no_space", cvData._curEnergy, cvData._maxEnergy);
		
		// The caption receives the counts in the order paid, rare, unpaid, which is GetGachaTicket
		// arguments 1, 3, 2.
		int paidGachaTicketCount = ClCvCommonInterface.Instance._clCtrl.GetGachaTicket(1);
		int rareGachaTicketCount = ClCvCommonInterface.Instance._clCtrl.GetGachaTicket(3);
		int unpaidGachaTicketCount = ClCvCommonInterface.Instance._clCtrl.GetGachaTicket(2);
		
		_GachaTicketCountLb.text = CapDbMgr.GetCap("value_slash_value_slash_value", paidGachaTicketCount, rareGachaTicketCount, unpaidGachaTicketCount);
		
		_ConspiracyPointLb.text = ClCvCommonInterface.Instance._clCtrl.GetConspiracyPoint().ToString();

		// With no dictionary the three slots keep what they showed before. With one, each missing
		// category passes -1, which makes that slot hide its thumbnail.
		if(cvData._partsCardDataCvDic != null)
		{
			if(cvData._partsCardDataCvDic.ContainsKey(PartsCategory.Weapon))
			{

				PartsCardDataCv partsCardDataCv = cvData._partsCardDataCvDic[PartsCategory.Weapon];
				LeaderInfo_PartsCardUiCtrl ctrl = _LeaderPartsCardUiCtrlList[0];
				ctrl.ActivateAndUpdateUi(partsCardDataCv._id);

			}
			else
			{
				LeaderInfo_PartsCardUiCtrl ctrl = _LeaderPartsCardUiCtrlList[0];
				ctrl.ActivateAndUpdateUi(-1);
			}
			
			if(cvData._partsCardDataCvDic.ContainsKey(PartsCategory.Armor))
			{
				
				PartsCardDataCv partsCardDataCv = cvData._partsCardDataCvDic[PartsCategory.Armor];
				LeaderInfo_PartsCardUiCtrl ctrl = _LeaderPartsCardUiCtrlList[1];
				ctrl.ActivateAndUpdateUi(partsCardDataCv._id);
				
			}
			else
			{
				LeaderInfo_PartsCardUiCtrl ctrl = _LeaderPartsCardUiCtrlList[1];
				ctrl.ActivateAndUpdateUi(-1);
			}
			
			if(cvData._partsCardDataCvDic.ContainsKey(PartsCategory.Accessory))
			{
				
				PartsCardDataCv partsCardDataCv = cvData._partsCardDataCvDic[PartsCategory.Accessory];
				LeaderInfo_PartsCardUiCtrl ctrl = _LeaderPartsCardUiCtrlList[2];
				ctrl.ActivateAndUpdateUi(partsCardDataCv._id);
				
			}
			else
			{
				LeaderInfo_PartsCardUiCtrl ctrl = _LeaderPartsCardUiCtrlList[2];
				ctrl.ActivateAndUpdateUi(-1);
			}
		}

		UpdateGreetingMsgIn(cvData._greetingMsg);
	}
	
	/// <summary>
	/// A non-empty message goes into the input's text; otherwise the prompt caption is written
	/// straight to the input's label, leaving the input text untouched.
	/// </summary>
	public void UpdateGreetingMsgIn(string greetingMsg)
	{
		if(!string.IsNullOrEmpty(greetingMsg))
		{
			_GreetingMsgIn.text = greetingMsg;
		}
		else
		{
			string cap = CapDbMgr.GetCap("touch_to_input_greeting");
			_GreetingMsgIn.label.text = cap;
		}
	}

	public override void Deactivate()
	{
		base.Deactivate ();
	}
	
	public override void Reset()
	{
		base.Reset ();
	}
	
	
	public void HandleClickModifyGreetingMsgBt()
	{


	}

	public void OnInput()
	{
	}

	public void OnSubmit()
	{
		bool isCurseMessage = CurseFilterDbMgr.Instance.CurseSearch(_GreetingMsgIn.text, ClientConstDataMgr.Instance._curNationType, CurseFilterType.Message);

		// When the search returns true the text is sent to the server and, on reply, shown again
		// with a confirmation popup; when false the cuss_filter_message popup appears and nothing
		// is sent.
		if(isCurseMessage)
		{
			EventHandlerWithArgs handler = delegate(EventArgs eventArgs) {

				UpdateGreetingMsgIn(_GreetingMsgIn.text);
				ClientViewFunc.ActivateMsgPopUpUi(CapDbMgr.GetCap("modify_greeting_msg"));
			
			};


			ClCvEventMgr.SendReqModifyGreetingMsgEvent(new ClCvEventMgr.ReqModifyGreetingMsgEventArgs(_GreetingMsgIn.text), handler);


		}
		else
		{

			string cussWord = CapDbMgr.GetCap("cuss_filter_message");
			ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(cussWord);
		}
	}

	public void HandleClickCopyInviteCode()
	{
		// Only GooglePlay and AppStore build a code; on any other market type the empty string is
		// copied and the completion popup still appears.
		string inviteCode = string.Empty;
		
		if(ClientConstDataMgr.Instance._marketType == MarketType.GooglePlay)
		{
			inviteCode = ClientViewFunc.encodePlayerId(_cvData._inviteCode);
		}
		else if(ClientConstDataMgr.Instance._marketType == MarketType.AppStore)
		{
			inviteCode = ClientViewFunc.encodePlayerId(_cvData._inviteCode);
		}
		
		UnityToAndroid.ClipBoardCopy(inviteCode);

		string compMsg = CapDbMgr.GetCap("invitecode_copy_complete");
		
		MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, compMsg, null, MsgPopUpUiType.CloseByTouch, null);
		
		CvEventMgr.ActivatePopUpEventArgs args = new CvEventMgr.ActivatePopUpEventArgs(msgPopUpUiData);
		
		CvEventMgr.SendActivatePopUpEvent(args);
	}

	protected override void InitForTest()
	{
		// Runs the normal Init and post-move path with no move data.
		base.InitForTest ();
		
		Init ();
		ActivateAndUpdateAfterMove (null);
	}
	
}
