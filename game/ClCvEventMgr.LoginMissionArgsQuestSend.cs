public partial class ClCvEventMgr
{
	public class ResTopMenuDataCvEventArgs : System.EventArgs
	{
		public TopMenuUiDataCv _topMenuUiDataCv;

		public ResTopMenuDataCvEventArgs(TopMenuUiDataCv topMenuUiDataCv)
		{
			_topMenuUiDataCv = topMenuUiDataCv;
		}
	}

	public class NotifyMsgEventArgs : System.EventArgs
	{
		public NotifyMsgType _type;
		public int _value;

		public NotifyMsgEventArgs(NotifyMsgType type, int value)
		{
			_type = type;
			_value = value;
		}
	}

	public class NotifyOpenNewAreaEventArgs : System.EventArgs
	{
		public int _areaDbId;

		public NotifyOpenNewAreaEventArgs(int areaDbId)
		{
			_areaDbId = areaDbId;
		}
	}

	public class UserRewardDataEventArgs : System.EventArgs
	{
		public UserRewardData _userRewardData;

		public UserRewardDataEventArgs(UserRewardData userRewardData)
		{
			_userRewardData = userRewardData;
		}
	}

	/// <summary>
	/// Stores the caller's callback as the response handler and only then fires the request
	/// handler. Any later SendResAcceptAllGiftsEvent call delivers its args to that callback.
	/// Because the callback is stored first, a response raised while the request handler is still
	/// running already finds it.
	/// </summary>
	public static void SendReqAcceptAllGiftsEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResAcceptAllGiftsEvent, eventHandler);
		CallEventHandler(HandleReqAcceptAllGiftsEvent, eventArgs, true);
	}

	/// <summary>
	/// Fires the callback that the last SendReqAcceptAllGiftsEvent stored. When eventArgs is
	/// omitted, the handler receives null, so handlers must not assume args are present.
	/// </summary>
	public static void SendResAcceptAllGiftsEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResAcceptAllGiftsEvent, eventArgs, true);
	}

	/// <summary>
	/// Follows the same sequence as the gift request: it stores the callback for the
	/// check-invite-code response, then fires the request handler with the caller's args.
	/// </summary>
	public static void SendReqCheckInviteCodeEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResCheckInviteCodeEvent, eventHandler);
		CallEventHandler(HandleReqCheckInviteCodeEvent, eventArgs, true);
	}

	/// <summary>
	/// Delivers the check-invite-code result to whatever callback the matching Req call stored;
	/// args default to null.
	/// </summary>
	public static void SendResCheckInviteCodeEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResCheckInviteCodeEvent, eventArgs, true);
	}

	/// <summary>
	/// Stores the callback for the pre-register-code response before raising the request, so the
	/// reply can reach it even if it is sent during the request handler.
	/// </summary>
	public static void SendReqPreRegisterCodeEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResPreRegisterCodeEvent, eventHandler);
		CallEventHandler(HandleReqPreRegisterCodeEvent, eventArgs, true);
	}

	/// <summary>
	/// Completes the pre-register-code exchange by firing the stored response callback; eventArgs
	/// may be left out and then travels as null.
	/// </summary>
	public static void SendResPreRegisterCodeEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResPreRegisterCodeEvent, eventArgs, true);
	}

	/// <summary>
	/// A one-way notification. It stores no response callback, so nothing is waiting for a reply
	/// and eventArgs may be null.
	/// </summary>
	public static void SendInputCodeEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleInputCodeEvent, eventArgs, true);
	}

	/// <summary>
	/// Stores the caller's callback for the language-change response, then fires the request
	/// handler, in the same order as the other Req senders.
	/// </summary>
	public static void SendReqChangeLangTypeEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResChangeLangTypeEvent, eventHandler);
		CallEventHandler(HandleReqChangeLangTypeEvent, eventArgs, true);
	}

	/// <summary>
	/// Fires the language-change response callback stored by the last SendReqChangeLangTypeEvent;
	/// args default to null.
	/// </summary>
	public static void SendResChangeLangTypeEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResChangeLangTypeEvent, eventArgs, true);
	}

	public class ResAgitDataCvEventArgs : System.EventArgs
	{
		public AgitDataCv _agitDataCv;

		public ResAgitDataCvEventArgs(AgitDataCv agitDataCv)
		{
			_agitDataCv = agitDataCv;
		}
	}

	public class ResLoginPopUpCvEventArgs : System.EventArgs
	{
		public bool _dayConnect;

		public ResLoginPopUpCvEventArgs(bool dayConnect)
		{
			_dayConnect = dayConnect;
		}
	}

	/// <summary>
	/// The error text is exposed through a property with a private setter, so it is fixed once the
	/// constructor runs.
	/// </summary>
	public class ActivateMsgPopUpUiEventArgs : System.EventArgs
	{
		public string _errorStr { get; private set; }

		public ActivateMsgPopUpUiEventArgs(string errorStr)
		{
			_errorStr = errorStr;
		}
	}

	public class ResCanViewWebNoticeEventArgs : System.EventArgs
	{
		public bool _canView;

		public ResCanViewWebNoticeEventArgs(bool canView)
		{
			_canView = canView;
		}
	}

	public class ResPlayerNameEventArgs : System.EventArgs
	{
		public string _playerName;

		public ResPlayerNameEventArgs(string playerName)
		{
			_playerName = playerName;
		}
	}

	/// <summary>
	/// Both durations are read-only once built. The constructor takes them in the same order as the
	/// properties: the plain energy time first, then the battle energy time.
	/// </summary>
	public class UpdateRemainingTimeForRecoverEnergyEventArgs : System.EventArgs
	{
		public System.TimeSpan _remainingTimeToRecoverEnergy { get; private set; }
		public System.TimeSpan _remainingTimeToRecoverBattleEnergy { get; private set; }

		public UpdateRemainingTimeForRecoverEnergyEventArgs(System.TimeSpan remainingTimeToRecoverEnergy, System.TimeSpan remainingTimeToRecoverBattleEnergy)
		{
			_remainingTimeToRecoverEnergy = remainingTimeToRecoverEnergy;
			_remainingTimeToRecoverBattleEnergy = remainingTimeToRecoverBattleEnergy;
		}
	}

	/// <summary>
	/// isSave and isMsg default to true. For example, new ReqActivateAutoControlEventArgs(false)
	/// yields _isActive false, _isSave true and _isMsg true. Callers must pass false explicitly to
	/// turn either flag off.
	/// </summary>
	public class ReqActivateAutoControlEventArgs : System.EventArgs
	{
		public bool _isActive { get; private set; }
		public bool _isSave { get; private set; }
		public bool _isMsg { get; private set; }
		public ReqActivateAutoControlEventArgs(bool isActive, bool isSave = true, bool isMsg = true)
		{
			_isActive = isActive;
			_isSave = isSave;
			_isMsg = isMsg;
		}
	}

	/// <summary>
	/// Carries the resulting control type. _isMsg defaults to true in the same way as in the
	/// request args; both values are read-only after construction.
	/// </summary>
	public class ResActivateAutoControlEventArgs : System.EventArgs
	{
		public SlotMachControlType _controlType { get; private set; }
		public bool _isMsg { get; private set; }
		public ResActivateAutoControlEventArgs(SlotMachControlType controlType, bool isMsg = true)
		{
			_controlType = controlType;
			_isMsg = isMsg;
		}
	}

	/// <summary>
	/// Holds a message and two progress ratios. The constructor stores the floats exactly as given
	/// and does not clamp or check their range.
	/// </summary>
	public class UpdateBundleDownloadGaugeEventArgs : System.EventArgs
	{
		public string _msg { get; private set; }
		public float _loadRatio { get; private set; }
		public float _wwwProgressRatio { get; private set; }

		public UpdateBundleDownloadGaugeEventArgs(string msg
			, float loadRatio
			, float wwwProgressRatio)
		{
			_msg = msg;
			_loadRatio = loadRatio;
			_wwwProgressRatio = wwwProgressRatio;
		}
	}

	public class WarningBundleDownloadEventArgs : System.EventArgs
	{
		public string _msg { get; private set; }

		public WarningBundleDownloadEventArgs(string msg)
		{
			_msg = msg;
		}
	}

	public class UpdateBundleDebugMsgEventArgs : System.EventArgs
	{
		public string _msg { get; private set; }

		public UpdateBundleDebugMsgEventArgs(string msg)
		{
			_msg = msg;
		}
	}

	public class ReqVersionFailEventArgs : System.EventArgs
	{
		public string _msg { get; private set; }

		public ReqVersionFailEventArgs(string msg)
		{
			_msg = msg;
		}
	}

	/// <summary>
	/// When normalItemId is omitted it is -1. A caller that passes only the content type therefore
	/// gets -1 in _normalItemId.
	/// </summary>
	public class UseItemEventArgs : System.EventArgs
	{
		public Entity.ContentType _contentType;
		public long _normalItemId;

		public UseItemEventArgs(Entity.ContentType contentType, long normalItemId = -1)
		{
			_contentType = contentType;
			_normalItemId = normalItemId;
		}
	}

	public class ResUseItemEventArgs : System.EventArgs
	{
		public ClientErrorCode _errorCode;

		public ResUseItemEventArgs(ClientErrorCode errorCode)
		{
			_errorCode = errorCode;
		}
	}

	/// <summary>
	/// password is the last parameter and defaults to null, so a login built from three arguments
	/// carries a null _password. deviceCheck comes before it because optional parameters must
	/// follow required ones.
	/// </summary>
	public class ReqLogInEventArgs : System.EventArgs
	{
		public int _accountIdType;
		public string _accountIdOrUuid;
		public string _password;
		public bool _deviceCheck;

		public ReqLogInEventArgs(int accountIdType, string accountIdOrUuid, bool deviceCheck, string password = null)
		{
			_accountIdType = accountIdType;
			_accountIdOrUuid = accountIdOrUuid;
			_password = password;
			_deviceCheck = deviceCheck;
		}
	}

	/// <summary>
	/// Only errorCode is required. An error-only response built as new ResLogInEventArgs(code) gets
	/// _missionId -1 and _needCharSelect false.
	/// </summary>
	public class ResLogInEventArgs : System.EventArgs
	{
		public int _errorCode;
		public int _missionId;
		public bool _needCharSelect;

		public ResLogInEventArgs(int errorCode, int missionId = -1, bool needCharSelect = false)
		{
			_errorCode = errorCode;
			_missionId = missionId;
			_needCharSelect = needCharSelect;
		}
	}

	/// <summary>
	/// newStart defaults to false and password to an empty string, in contrast to
	/// ReqLogInEventArgs, whose password defaults to null.
	/// </summary>
	public class ReqCreateAccountEventArgs : System.EventArgs
	{
		public string _accountId;
		public int _type;
		public string _password;
		public bool _newStart;

		public ReqCreateAccountEventArgs(string accountId, int type, bool newStart = false, string password = "")
		{
			_accountId = accountId;
			_type = type;
			_password = password;
			_newStart = newStart;
		}
	}

	/// <summary>
	/// Unlike the request args, both values are required here, so the response always states
	/// newStart explicitly.
	/// </summary>
	public class ResCreateAccountEventArgs : System.EventArgs
	{
		public ClientErrorCode _clientErrorCode;
		public bool _newStart;

		public ResCreateAccountEventArgs(ClientErrorCode clientErrorCode, bool newStart)
		{
			_clientErrorCode = clientErrorCode;
			_newStart = newStart;
		}
	}

	/// <summary>
	/// All five values are required and are stored as given, with no validation of the name, invite
	/// code or country code.
	/// </summary>
	public class ReqSelectCharEventArgs : System.EventArgs
	{
		public string _accountId;
		public int _leaderId;
		public string _playerName;
		public long _inviteCode;
		public string _countryCode;

		public ReqSelectCharEventArgs(string accountId, int leaderId, string playerName, long inviteCode, string countryCode)
		{
			_accountId = accountId;
			_leaderId = leaderId;
			_playerName = playerName;
			_inviteCode = inviteCode;
			_countryCode = countryCode;
		}
	}

	public class ResSelectCharEventArgs : System.EventArgs
	{
		public int _errorCode;

		public ResSelectCharEventArgs(int errorCode)
		{
			_errorCode = errorCode;
		}
	}

	public class ReqUpdateAreaDataEventArgs : System.EventArgs
	{
		public int _areaDbId;

		public ReqUpdateAreaDataEventArgs(int areaDbId)
		{
			_areaDbId = areaDbId;
		}
	}

	/// <summary>
	/// The point value is exposed through a property with a private setter, so it is read-only
	/// after construction.
	/// </summary>
	public class ResStageSelectDataEventArgs : System.EventArgs
	{
		public int _hiramekiPoint { get; private set; }

		public ResStageSelectDataEventArgs(int hiramekiPoint)
		{
			_hiramekiPoint = hiramekiPoint;
		}
	}

	public class ReqUnlockHiramekiMissionEventArgs : System.EventArgs
	{
		public int _missionDbId { get; private set; }

		public ReqUnlockHiramekiMissionEventArgs(int missionDbId)
		{
			_missionDbId = missionDbId;
		}
	}

	public class ResUnlockHiramekiMissionEventArgs : System.EventArgs
	{
		public int _curHiramekiPoint { get; private set; }

		public ResUnlockHiramekiMissionEventArgs(int curHiramekiPoint)
		{
			_curHiramekiPoint = curHiramekiPoint;
		}
	}

	public class ReqEnterAreaEventArgs : System.EventArgs
	{
		public int _areaDbId { get; private set; }

		public ReqEnterAreaEventArgs(int areaDbId)
		{
			_areaDbId = areaDbId;
		}
	}

	public class ResCmUiActivateDataEventArgs : System.EventArgs
	{
		public int _missionLv;
		public SmModeType _smModeType;

		public ResCmUiActivateDataEventArgs(int missionLv, SmModeType smModeType)
		{
			_missionLv = missionLv;
			_smModeType = smModeType;
		}
	}

	public class UpdateConquerValueEventArgs : System.EventArgs
	{
		public int _curConquerValue;

		public UpdateConquerValueEventArgs(int curConquerValue)
		{
			_curConquerValue = curConquerValue;
		}
	}

	/// <summary>
	/// Carries no data. The explicit empty constructor only lets callers create an instance to pass
	/// where an EventArgs is expected.
	/// </summary>
	public class ClickEventArgs : System.EventArgs
	{
		public ClickEventArgs()
		{

		}
	}

	/// <summary>
	/// Copies the caller's collections instead of keeping references. Changes the caller makes to
	/// its list or dictionary after raising the request therefore do not show up in the handler's
	/// data.
	/// </summary>
	public class ReqCmResultDataCvEventArgs : System.EventArgs
	{
		
		public int _missionId;
		public SmModeType _smModeType;
		public System.Collections.Generic.List<int> _slotIdList;
		public System.Collections.Generic.Dictionary<SlotMatchLineType, System.Collections.Generic.List<int>> _slotIdListDict;

		public ReqCmResultDataCvEventArgs(int missionId, SmModeType smModeType, System.Collections.Generic.List<int> slotIdList = null, System.Collections.Generic.Dictionary<SlotMatchLineType, System.Collections.Generic.List<int>> slotIdListDict = null, int forcedConquestValue = 0, bool forcedDnaGet = false, bool forcedCardReward = false, string cardRewardArgs = "")
		{
			_missionId = missionId;
			_smModeType = smModeType;

			// A null slot list leaves _slotIdList null rather than empty, so handlers must check
			// for null before reading it.
			if (slotIdList != null)
			{
				_slotIdList = new System.Collections.Generic.List<int>();
				_slotIdList.AddRange(slotIdList);
			}

			// The same rule applies to the dictionary: a null input leaves _slotIdListDict null.
			if (slotIdListDict != null)
			{
				_slotIdListDict = new System.Collections.Generic.Dictionary<SlotMatchLineType, System.Collections.Generic.List<int>>();
				
				// The copy walks indices 0 to Count-1 and casts each index to SlotMatchLineType.
				// The source keys must therefore be exactly those cast values; a missing key makes
				// the indexer throw KeyNotFoundException. For example, Count 3 copies keys
				// (SlotMatchLineType)0, 1 and 2.
				for (int i = 0; i < slotIdListDict.Count; i++)
				{
					SlotMatchLineType type = (SlotMatchLineType)i;
					// Each inner list is rebuilt, so the copy is one level deep. The ints are
					// values, so no entry is shared with the caller's lists.
					_slotIdListDict[type] = new System.Collections.Generic.List<int>();
					_slotIdListDict[type].AddRange(slotIdListDict[type]);
				}
			}
		}
	}

	/// <summary>
	/// _isMaximumMode and _maximumModeComboCount default to false and 0, so a normal-mode result
	/// needs only the data and the cleared flag.
	/// </summary>
	public class ResCmResultDataCvEventArgs : System.EventArgs
	{
		public SmResultDataCv _smResultDataCv;
		public bool _isLvCleared;
		public bool _isMaximumMode;
		public int _maximumModeComboCount;

		public ResCmResultDataCvEventArgs(SmResultDataCv smResultDataCv, bool isLvCleared, bool isMaximumMode = false, int maximumModeComboCount = 0)
		{
			_smResultDataCv = smResultDataCv;
			_isLvCleared = isLvCleared;
			_isMaximumMode = isMaximumMode;
			_maximumModeComboCount = maximumModeComboCount;
		}
	}

	public class ReqMissionDataCvEventArgs : System.EventArgs
	{
		public int _missionId;

		public ReqMissionDataCvEventArgs(int missionId)
		{
			_missionId = missionId;
		}
	}

	public class ResMissionDataCvEventArgs : System.EventArgs
	{
		public MissionDataCv _missionDataCv;

		public ResMissionDataCvEventArgs(MissionDataCv missionDataCv)
		{
			_missionDataCv = missionDataCv;
		}
	}

	public class ReqEnterMissionEventArgs : System.EventArgs
	{
		public int _missionId;
		public int _missionLv;

		public ReqEnterMissionEventArgs(int missionId, int missionLv)
		{
			_missionId = missionId;
			_missionLv = missionLv;
		}
	}

	/// <summary>
	/// The portion count is required. The two maximum-mode fields default to false and 0, matching
	/// the defaults in the result args above.
	/// </summary>
	public class ResEnterMissionEventArgs : System.EventArgs
	{
		public int _missionId;
		public EnterMissionResultType _enterMissionType;
		public int _energyPortionCount;
		public bool _isMaximumMode;
		public int _maximumModeComboCount;

		public ResEnterMissionEventArgs(int missionId, EnterMissionResultType enterMissionType, int energyPortionCount, bool isMaximumMode = false, int maximumModeComboCount = 0)
		{
			_missionId = missionId;
			_enterMissionType = enterMissionType;
			_energyPortionCount = energyPortionCount;
			_isMaximumMode = isMaximumMode;
			_maximumModeComboCount = maximumModeComboCount;
		}
	}

	/// <summary>
	/// The acquired-item data is optional and is null when omitted. Both values are read-only after
	/// construction.
	/// </summary>
	public class ReqExitMissionEventArgs : System.EventArgs
	{
		public bool _isCleared { get; private set; }
		public MissionAcquiredItemCvData _missionAcquiredItemCvData { get; private set; }

		public ReqExitMissionEventArgs(bool isCleared, MissionAcquiredItemCvData missionAcquiredItemCvData = null)
		{
			_isCleared = isCleared;
			_missionAcquiredItemCvData = missionAcquiredItemCvData;
		}
	}

	public class ResExitMissionEventArgs : System.EventArgs
	{
		public int _missionId;

		public ResExitMissionEventArgs(int missionId)
		{
			_missionId = missionId;
		}
	}

	public class ResProgressNextModeEventArgs : System.EventArgs
	{
		public int _missionLv;

		public ResProgressNextModeEventArgs(int missionLv)
		{
			_missionLv = missionLv;
		}
	}

	public class ResCaledMissionAcquiredItemEventArgs : System.EventArgs
	{
		public MissionAcquiredItemCvData _missionAcquiredItemCvData;

		public ResCaledMissionAcquiredItemEventArgs(MissionAcquiredItemCvData missionAcquiredItemCvData)
		{
			_missionAcquiredItemCvData = missionAcquiredItemCvData;
		}
	}

	public class SetActiveSignEventArgs : System.EventArgs
	{
		public bool _isActive;

		public SetActiveSignEventArgs(bool isActive)
		{
			_isActive = isActive;
		}
	}

	public class UpdateSmModeEventArgs : System.EventArgs
	{
		public SmModeType _smModeType;
		public int _maximumModeLv;

		public UpdateSmModeEventArgs(SmModeType smModeType, int maximumModeLv)
		{
			_smModeType = smModeType;
			_maximumModeLv = maximumModeLv;
		}
	}

	public class ReqChangeMaximumModeEventArgs : System.EventArgs
	{
		public bool _isMaximumMode;

		public ReqChangeMaximumModeEventArgs(bool isMaximumMode)
		{
			_isMaximumMode = isMaximumMode;
		}
	}

	/// <summary>
	/// Carries whether an update is needed together with the coin total as a long; both are stored
	/// unchanged.
	/// </summary>
	public class ResCmStartSpinEventArgs : System.EventArgs
	{
		public bool _needUpdate;
		public long _coinAfterSpin;

		public ResCmStartSpinEventArgs(bool needUpdate, long coinAfterSpin)
		{
			_needUpdate = needUpdate;
			_coinAfterSpin = coinAfterSpin;
		}
	}

	public class ActivateMissionEventArgs : System.EventArgs
	{
		public int _dnaCodeDbId { get; private set; }

		public ActivateMissionEventArgs(int dnaCodeDbId)
		{
			_dnaCodeDbId = dnaCodeDbId;
		}
	}

	/// <summary>
	/// The property is declared after the constructor but is still set only there, because its
	/// setter is private.
	/// </summary>
	public class ResResurrectFromItemEventArgs : System.EventArgs
	{
		public ResResurrectFromItemEventArgs(ClientErrorCode clientErrorCode)
		{
			_clientErrorCode = clientErrorCode;
		}

		public ClientErrorCode _clientErrorCode { get; private set; }
	}

	/// <summary>
	/// energyPotionCount defaults to 0. Calling it with only notEnoughEnergy true yields a count of
	/// 0.
	/// </summary>
	public class ResResurrectFromEnergyEventArgs : System.EventArgs
	{
		public bool _notEnoughEnergy;
		public int _energyPotionCount;

		public ResResurrectFromEnergyEventArgs(bool notEnoughEnergy, int energyPotionCount = 0)
		{
			_notEnoughEnergy = notEnoughEnergy;
			_energyPotionCount = energyPotionCount;
		}
	}

	/// <summary>
	/// The handler comes first and args are optional here, unlike
	/// SendReqAcceptEventQuestRewardEvent below, which takes args first. Positional calls must
	/// follow each method's own order. The callback is stored before the request fires.
	/// </summary>
	public static void SendReqGetEventQuestStatusEvent(EventHandlerWithArgs eventHandler, System.EventArgs eventArgs = null)
	{
		SetEventHandler(ref HandleResGetEventQuestStatusEvent, eventHandler);
		CallEventHandler(HandleReqGetEventQuestStatusEvent, eventArgs, true);
	}

	/// <summary>
	/// Fires the event-quest-status callback stored by the matching Req call; args default to null.
	/// </summary>
	public static void SendResGetEventQuestStatusEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResGetEventQuestStatusEvent, eventArgs, true);
	}

	/// <summary>
	/// Stores the reward-response callback, then raises the request with the caller's args, which
	/// are required here.
	/// </summary>
	public static void SendReqAcceptEventQuestRewardEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResAcceptEventQuestRewardEvent, eventHandler);
		CallEventHandler(HandleReqAcceptEventQuestRewardEvent, eventArgs, true);
	}

	public static void SendResAcceptEventQuestRewardEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResAcceptEventQuestRewardEvent, eventArgs, true);
	}

	/// <summary>
	/// Uses the same handler-first, optional-args signature as the event-quest status request, with
	/// the same store-then-fire order.
	/// </summary>
	public static void SendReqGetAchieveQuestStatusEvent(EventHandlerWithArgs eventHandler, System.EventArgs eventArgs = null)
	{
		SetEventHandler(ref HandleResGetAchieveQuestStatusEvent, eventHandler);
		CallEventHandler(HandleReqGetAchieveQuestStatusEvent, eventArgs, true);
	}

	public static void SendResGetAchieveQuestStatusEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResGetAchieveQuestStatusEvent, eventArgs, true);
	}

	/// <summary>
	/// Stores the achieve-reward callback before firing the request, so a reply sent during the
	/// request handler reaches it.
	/// </summary>
	public static void SendReqAcceptAchieveQuestRewardEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResAcceptAchieveQuestRewardEvent, eventHandler);
		CallEventHandler(HandleReqAcceptAchieveQuestRewardEvent, eventArgs, true);
	}

	public static void SendResAcceptAchieveQuestRewardEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResAcceptAchieveQuestRewardEvent, eventArgs, true);
	}
    /// <summary>
    /// The cast leaves the argument unchanged because it already has that type. The flow is the
    /// same as the other Req senders: store the response callback, then fire the request.
    /// </summary>
    public static void SendReqAccumEventStatusEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResAccumEventStatusEvent, eventHandler);
        CallEventHandler(HandleReqAccumEventStatusEvent, eventArgs as System.EventArgs, true);
    }

    public static void SendResAccumEventStatusEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResAccumEventStatusEvent, eventArgs, true);
    }

    /// <summary>
    /// Follows the same store-then-fire sequence for the ranking-board request, including the same
    /// unchanged cast of the args.
    /// </summary>
    public static void SendReqAccumEventRankingBoardEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResAccumEventRankingBoardEvent, eventHandler);
        CallEventHandler(HandleReqAccumEventRankingBoardEvent, eventArgs as System.EventArgs, true);
    }

    public static void SendResAccumEventRankingBoardEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResAccumEventRankingBoardEvent, eventArgs, true);
    }

    /// <summary>
    /// Stores the caller's callback for the battle-entry response, then fires the battle-entry
    /// request handler.
    /// </summary>
    public static void SendReqEnterBattleMissionEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResEnterBattleMissionEvent, eventHandler);
		CallEventHandler(HandleReqEnterBattleMissionEvent, eventArgs, true);
	}

	public static void SendResEnterBattleMissionEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResEnterBattleMissionEvent, eventArgs, true);
	}

	/// <summary>
	/// Stores the exit-battle response callback before raising the request.
	/// </summary>
	public static void SendReqExitBattleMissionEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResExitBattleMissionEvent, eventHandler);
		CallEventHandler(HandleReqExitBattleMissionEvent, eventArgs, true);
	}

	/// <summary>
	/// Unlike its siblings, eventArgs has no default here, so callers must always pass an argument,
	/// even if it is null.
	/// </summary>
	public static void SendResExitBattleMissionEvent(System.EventArgs eventArgs)
	{
		CallEventHandler(HandleResExitBattleMissionEvent, eventArgs, true);
	}

	/// <summary>
	/// Follows the same store-then-fire order for the retreat request.
	/// </summary>
	public static void SendReqRetreatBattleMissionEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResRetreatBattleMissionEvent, eventHandler);
		CallEventHandler(HandleReqRetreatBattleMissionEvent, eventArgs, true);
	}

	public static void SendResRetreatBattleMissionEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResRetreatBattleMissionEvent, eventArgs, true);
	}

	/// <summary>
	/// Follows the same order for the continue request, storing its own response callback before
	/// firing.
	/// </summary>
	public static void SendReqContinueBattleMissionEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResContinueBattleMissionEvent, eventHandler);
		CallEventHandler(HandleReqContinueBattleMissionEvent, eventArgs, true);
	}

	public static void SendResContinueBattleMissionEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResContinueBattleMissionEvent, eventArgs, true);
	}

	/// <summary>
	/// Stores the callback that will receive the repeated-reward response, then fires the request.
	/// </summary>
	public static void SendReqReceiveRewardAgainEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResReceiveRewardAgainEvent, eventHandler);
		CallEventHandler(HandleReqReceiveRewardAgainEvent, eventArgs, true);
	}

	public static void SendResReceiveRewardAgainEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResReceiveRewardAgainEvent, eventArgs, true);
	}

	/// <summary>
	/// Takes no parameters and always passes null args. No response callback is stored, so this is
	/// a one-way signal.
	/// </summary>
	public static void SendDailyMissionOpenTimesInitEvent()
	{
		CallEventHandler(HandleDailyMissionOpenTimesInitEvent, null, true);
	}
	
	/// <summary>
	/// Copies the caller's id list into a new list. A null argument makes AddRange throw
	/// ArgumentNullException, so callers must pass a list, even an empty one.
	/// </summary>
	public class ReqFriendToEncounterEventArgs : System.EventArgs
	{
		public System.Collections.Generic.List<long> _friendPlayerIdList { get; private set; }

		public ReqFriendToEncounterEventArgs(System.Collections.Generic.List<long> friendPlayerIdList)
		{
			_friendPlayerIdList = new System.Collections.Generic.List<long>();
			_friendPlayerIdList.AddRange(friendPlayerIdList);
		}
	}

	/// <summary>
	/// Uses the same copy rule as the request: a fresh list is filled from the argument, which must
	/// not be null.
	/// </summary>
	public class ResFriendToEncounterEventArgs : System.EventArgs
	{
		public System.Collections.Generic.List<long> _friendToEncounterPlayerIdList { get; private set; }

		public ResFriendToEncounterEventArgs(System.Collections.Generic.List<long> friendToEncounterPlayerIdList)
		{
			_friendToEncounterPlayerIdList = new System.Collections.Generic.List<long>();
			_friendToEncounterPlayerIdList.AddRange(friendToEncounterPlayerIdList);
		}
	}

	public class ReqRequestFriendToOtherPlayerEventArgs : System.EventArgs
	{
		public long _playerId { get; private set; }

		public ReqRequestFriendToOtherPlayerEventArgs(long playerId)
		{
			_playerId = playerId;
		}
	}

	/// <summary>
	/// The error is a plain int here, not a ClientErrorCode as in some other response args, so
	/// handlers compare raw values.
	/// </summary>
	public class ResRequestFriendToOtherPlayerEventArgs : System.EventArgs
	{
		public int _error { get; private set; }

		public ResRequestFriendToOtherPlayerEventArgs(int error)
		{
			_error = error;
		}
	}
	
	public class ReqCanActivateCeilingEventArgs : System.EventArgs
	{
		public SlotMachType _smType;

		public ReqCanActivateCeilingEventArgs(SlotMachType smType)
		{
			_smType = smType;
		}
	}

	/// <summary>
	/// Copies the dictionary entry by entry and the list by AddRange. A null input leaves the
	/// matching field null, and the two are handled independently.
	/// </summary>
	public class ResCanActivateCeilingEventArgs : System.EventArgs
	{
		public System.Collections.Generic.Dictionary<CmCeilingType, bool> _cmCeilingActivateDict;
		public System.Collections.Generic.List<int> _ceilingCountList;

		public ResCanActivateCeilingEventArgs(System.Collections.Generic.Dictionary<CmCeilingType, bool> cmCeilingActivateDict, System.Collections.Generic.List<int> ceilingCountList)
		{
			if (cmCeilingActivateDict != null)
			{
				_cmCeilingActivateDict = new System.Collections.Generic.Dictionary<CmCeilingType, bool>();

				foreach (var item in cmCeilingActivateDict)
				{
					_cmCeilingActivateDict[item.Key] = item.Value;
				}
			}

			if (ceilingCountList != null)
			{
				_ceilingCountList = new System.Collections.Generic.List<int>();
				_ceilingCountList.AddRange(ceilingCountList);
			}
		}
	}

	/// <summary>
	/// Stores the caller's list reference directly with no copy. Later changes to that list are
	/// visible to anyone holding these args.
	/// </summary>
	public class ResActivityMissionNormalItemsEventArgs : System.EventArgs
	{
		public System.Collections.Generic.List<int> _activityNormalItems;

		public ResActivityMissionNormalItemsEventArgs(System.Collections.Generic.List<int> activityNormalItems)
		{
			_activityNormalItems = activityNormalItems;
		}
	}

	/// <summary>
	/// Copies the dictionary with the same index-as-key loop as ReqCmResultDataCvEventArgs. The
	/// source keys must be the values cast from 0 to Count-1, or the lookup throws
	/// KeyNotFoundException.
	/// </summary>
	public class ReqTmResultDataCvEventArgs : System.EventArgs
	{
		public System.Collections.Generic.Dictionary<SlotMatchLineType, System.Collections.Generic.List<int>> _slotIdListDict;

		public ReqTmResultDataCvEventArgs(System.Collections.Generic.Dictionary<SlotMatchLineType, System.Collections.Generic.List<int>> slotIdListDict = null)
		{
			if (slotIdListDict != null)
			{
				_slotIdListDict = new System.Collections.Generic.Dictionary<SlotMatchLineType, System.Collections.Generic.List<int>>();

				for (int i = 0; i < slotIdListDict.Count; i++)
				{
					SlotMatchLineType type = (SlotMatchLineType)i;
					_slotIdListDict[type] = new System.Collections.Generic.List<int>();
					_slotIdListDict[type].AddRange(slotIdListDict[type]);
				}
			}
		}
	}

	public class ResTmResultDataCvEventArgs : System.EventArgs
	{
		public TacticsMachResultCvData _tacticsMachResultCvData { get; private set; }

		public ResTmResultDataCvEventArgs(TacticsMachResultCvData tacticsMachResultCvData)
		{
			_tacticsMachResultCvData = tacticsMachResultCvData;
		}
	}

	/// <summary>
	/// The action list is copied through the List constructor when present and stays null
	/// otherwise. The attack value defaults to 0.0f, so an error-only response needs just the code.
	/// </summary>
	public class ResAllOutAttackEventArgs : System.EventArgs
	{
		public ClientErrorCode _clientErrorCode { get; private set; }
		public System.Collections.Generic.List<ActionCvData> _actionCvDataList { get; private set; }
		public float _curAllOutAttackValue { get; private set; }

		public ResAllOutAttackEventArgs(ClientErrorCode clientErrorCode, System.Collections.Generic.List<ActionCvData> actionCvDataList = null, float curAllOutAttackValue = 0.0f)
		{
			_clientErrorCode = clientErrorCode;

			if (actionCvDataList != null)
			{
				_actionCvDataList = new System.Collections.Generic.List<ActionCvData>(actionCvDataList);
			}
			_curAllOutAttackValue = curAllOutAttackValue;
		}
	}

	/// <summary>
	/// Uses the handler-first signature with optional args. The album response callback is stored
	/// before the request fires.
	/// </summary>
	public static void SendReqGetCardAlbumEvent(EventHandlerWithArgs eventHandler, System.EventArgs eventArgs = null)
	{
		SetEventHandler(ref HandleResGetCardAlbumEvent, eventHandler);
		CallEventHandler(HandleReqGetCardAlbumEvent, eventArgs, true);
	}

	public static void SendResGetCardAlbumEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResGetCardAlbumEvent, eventArgs, true);
	}

	/// <summary>
	/// Stores the daily-quest status callback, then raises the request; args may be omitted.
	/// </summary>
	public static void SendReqGetDailyQuestStatusEvent(EventHandlerWithArgs eventHandler, System.EventArgs eventArgs = null)
	{
		SetEventHandler(ref HandleResGetDailyQuestStatusEvent, eventHandler);
		CallEventHandler(HandleReqGetDailyQuestStatusEvent, eventArgs, true);
	}

	public static void SendResGetDailyQuestStatusEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResGetDailyQuestStatusEvent, eventArgs, true);
	}

	/// <summary>
	/// Unlike the status request above, this takes args first and requires them; the callback is
	/// stored before the request handler runs.
	/// </summary>
	public static void SendReqAcceptDailyQuestRewardEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResAcceptDailyQuestRewardEvent, eventHandler);
		CallEventHandler(HandleReqAcceptDailyQuestRewardEvent, eventArgs, true);
	}

	public static void SendResAcceptDailyQuestRewardEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResAcceptDailyQuestRewardEvent, eventArgs, true);
	}

	/// <summary>
	/// Uses the handler-first signature. The training response callback is stored ahead of the
	/// request.
	/// </summary>
	public static void SendReqTrainingKaizinCardEvent(EventHandlerWithArgs eventHandler, System.EventArgs eventArgs = null)
	{
		SetEventHandler(ref HandleResTrainingKaizinCardEvent, eventHandler);
		CallEventHandler(HandleReqTrainingKaizinCardEvent, eventArgs, true);
	}

	public static void SendResTrainingKaizinCardEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResTrainingKaizinCardEvent, eventArgs, true);
	}

	/// <summary>
	/// Stores the equip response callback before firing the request, matching the order used by
	/// every Req sender here.
	/// </summary>
	public static void SendReqEquipPartsToKaizinSockEvent(EventHandlerWithArgs eventHandler, System.EventArgs eventArgs = null)
	{
		SetEventHandler(ref HandleResEquipPartsToKaizinSockEvent, eventHandler);
		CallEventHandler(HandleReqEquipPartsToKaizinSockEvent, eventArgs, true);
	}

	public static void SendResEquipPartsToKaizinSockEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResEquipPartsToKaizinSockEvent, eventArgs, true);
	}
	
	/// <summary>
	/// Stores the given list reference without copying, the same as the mission variant above, so
	/// caller changes remain visible.
	/// </summary>
	public class ResActivityBattleNormalItemsEventArgs : System.EventArgs
	{
		public System.Collections.Generic.List<int> _activityNormalItems;

		public ResActivityBattleNormalItemsEventArgs(System.Collections.Generic.List<int> activityNormalItems)
		{
			_activityNormalItems = activityNormalItems;
		}
	}

	/// <summary>
	/// Stores the supporter response callback, then fires the request, so a response sent during
	/// the request handler reaches the caller.
	/// </summary>
	public static void SendReqSetSupporterEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		SetEventHandler(ref HandleResSetSupporterEvent, eventHandler);
		CallEventHandler(HandleReqSetSupporterEvent, eventArgs, true);
	}

	/// <summary>
	/// Fires the supporter callback stored by the last SendReqSetSupporterEvent; args default to
	/// null.
	/// </summary>
	public static void SendResSetSupporterEvent(System.EventArgs eventArgs = null)
	{
		CallEventHandler(HandleResSetSupporterEvent, eventArgs, true);
	}
}
