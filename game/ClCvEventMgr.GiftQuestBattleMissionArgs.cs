/*
 * Defines the argument objects passed with request and response events, nested in the partial
 * ClCvEventMgr. Request types carry ids, codes and option flags, and response types carry error
 * codes, updated card data and status lists. Some types store the caller's list as given, while
 * others copy it into a new list, so whether a later change to the source list is seen depends on
 * the type. Several quest responses split an incoming status sequence, either keeping the first
 * entry apart or skipping leading entries. The file also declares a parameterless delegate type.
 */
using System;
using System.Collections.Generic;
using static CommonDefine;

/// <summary>
/// コントローラーからビュー、ビューからコントローラーへのデータの伝達に用いるイベント管理クラス
/// </summary>
public partial class ClCvEventMgr
{
	#region Event引数

	public class ResGetGiftsEventArgs : EventArgs
	{
		public ResGetGiftsEventArgs(List<GiftCvData> giftBoxDataCvList)
		{
			// Stores the caller's list itself, not a copy, so handlers see any later change made
			// to it.
			_giftBoxList = giftBoxDataCvList;
		}
		public List<GiftCvData> _giftBoxList { get; private set; }
	}

	public class ReqAcceptGiftEventArgs : EventArgs
	{
		public ReqAcceptGiftEventArgs(long giftId)
		{
			_giftId = giftId;
		}
		public long _giftId { get; private set; }
	}
	public class ResAcceptGiftEventArgs : EventArgs
	{
		public ResAcceptGiftEventArgs(List<long> removedGifts, List<int> errors)
		{
			// Both lists are stored by reference with no null check.
			_removedGifts = removedGifts;
			_errors = errors;
		}
		public List<long> _removedGifts { get; private set; }
		public List<int> _errors { get; private set; }
	}
	public class ResAcceptAllGiftsEventArgs : EventArgs
	{
		public ResAcceptAllGiftsEventArgs(List<long> removedGifts, List<int> errors)
		{
			_removedGifts = removedGifts;
			_errors = errors;
		}
		public List<long> _removedGifts { get; private set; }
		public List<int> _errors { get; private set; }
	}

	public class ReqCheckInviteCodeEventArgs : EventArgs
	{
		public long _code;
		public ReqCheckInviteCodeEventArgs(long code)
		{
			_code = code;
		}
	}
	public class ResCheckInviteCodeEventArgs : EventArgs
	{
		public int _error;
		public ResCheckInviteCodeEventArgs(int error)
		{
			_error = error;
		}
	}
	public class ReqPreRegisterCodeEventArgs : EventArgs
	{
		public ReqPreRegisterCodeEventArgs(string code)
		{
			_code = code;
		}
		public string _code { get; private set; }
	}
	public class ResPreRegisterCodeEventArgs : EventArgs
	{
		public ResPreRegisterCodeEventArgs(int error)
		{
			_error = error;
		}
		public int _error { get; private set ;}
	}
	public class ReqChangeLangTypeEventArgs : EventArgs
	{
		public int _changeCountry;
		public ReqChangeLangTypeEventArgs(int changeCountry)
		{
			_changeCountry = changeCountry;
		}
	}

	public class ResAccumEventStatusEventArgs : EventArgs
	{
		public ResAccumEventStatusEventArgs(Entity.LiveEventStatus status)
		{
			_status = status;
		}
		public Entity.LiveEventStatus _status { get; private set; }
	}
	
	public class ReqTrainingKaizinCardEventArgs : EventArgs
	{
		public ReqTrainingKaizinCardEventArgs(long baseKaizinCardNo, List<long> matPartsCardNoList, int slotIndex)
		{
			_baseKaizinCardNo = baseKaizinCardNo;
			// The field initializer creates the list before this body runs, so AddRange appends to
			// a fresh list. A null argument throws here.
			_matPartsCardNoList.AddRange(matPartsCardNoList);
			_slotIndex = slotIndex;
		}

		public long _baseKaizinCardNo;
		public List<long> _matPartsCardNoList = new List<long>();
		public int _slotIndex;
	}
	public class ResTrainingKaizinCardEventArgs : EventArgs
	{
		public ResTrainingKaizinCardEventArgs(KaizinCardDataCv kaizinCardDataCv)
		{
			_kaizinCardDataCv = kaizinCardDataCv;
		}

		public KaizinCardDataCv _kaizinCardDataCv;
	}

	public class ReqEquipPartsToKaizinSockEventArgs : EventArgs
	{
		public ReqEquipPartsToKaizinSockEventArgs(long baseKaizinCardNo, long matPartsCardNo, int slotIndex, bool useDnaCode, bool useExpRecoder)
		{
			_baseKaizinCardNo = baseKaizinCardNo;
			_matPartsCardNo = matPartsCardNo;
			_slotIndex = slotIndex;
			_useDnaCode = useDnaCode;
			_useExpRecoder = useExpRecoder;
		}
		public long _baseKaizinCardNo;
		public long _matPartsCardNo;
		public int _slotIndex;
		public bool _useDnaCode;
		public bool _useExpRecoder;
	}
	public class ResEquipPartsToKaizinSockEventArgs : EventArgs
	{
		public ResEquipPartsToKaizinSockEventArgs(KaizinCardDataCv kaizinCardDataCv)
		{
			_kaizinCardDataCv = kaizinCardDataCv;
		}

		public KaizinCardDataCv _kaizinCardDataCv;
	}

	public class ResGetCardAlbumEventArgs : EventArgs
	{
		public List<int> _collectedCardList;
		/// <summary>
		/// Both references are stored as given, and the set is not derived from the list.
		/// </summary>
		public HashSet<int> _cardIdHashSet;
		public ResGetCardAlbumEventArgs(List<int> collectedCardList, HashSet<int> cardIdHashSet)
		{
			_collectedCardList = collectedCardList;
			_cardIdHashSet = cardIdHashSet;
		}
	}
		
	public class ResGetDailyQuestStatusEventArgs : EventArgs
	{
		public Entity.DailyQuestStatus _topDailyQuestStat;
		public List<Entity.DailyQuestStatus> _dailyQuestStats;
		public ResGetDailyQuestStatusEventArgs(Entity.DailyQuestStatus[] dailyQuestStats)
		{
			// Entry 0 is kept apart as the top status. An empty array throws
			// IndexOutOfRangeException here.
			_topDailyQuestStat = dailyQuestStats[0];
			_dailyQuestStats = new List<Entity.DailyQuestStatus>();
			// Starts at 1 so the top entry is not repeated. For example, three entries give the
			// top plus a list of two, and one entry leaves the list empty.
			for(int i = 1; i < dailyQuestStats.Length ; ++i)
			{
				_dailyQuestStats.Add(dailyQuestStats[i]);
			}
		}
	}
	
	public class ReqAcceptDailyQuestRewardEventArgs : EventArgs
	{
		public ReqAcceptDailyQuestRewardEventArgs(int questId)
		{
			_questId = questId;
		}
		public int _questId {get; private set;}
	}
	public class ResAcceptDailyQuestRewardEventArgs : EventArgs
	{
		public Entity.DailyQuestStatus _topDailyQuestStat;
		public List<Entity.DailyQuestStatus> _dailyQuestStats;
		public ResAcceptDailyQuestRewardEventArgs(List<Entity.DailyQuestStatus> dailyQuestStats)
		{
			// Splits the input the same way as the get response, but from a List, so an empty list
			// throws ArgumentOutOfRangeException.
			_topDailyQuestStat = dailyQuestStats[0];
			_dailyQuestStats = new List<Entity.DailyQuestStatus>();
			for(int i = 1; i < dailyQuestStats.Count ; ++i)
			{
				_dailyQuestStats.Add(dailyQuestStats[i]);
			}
		}
	}

	public class ResGetEventQuestStatusEventArgs : EventArgs
	{
		public List<Entity.DailyQuestStatus> _eventQuestStats;
		/// <summary>
		/// The constructor overwrites this initializer, and its own default is also 1. The field
		/// therefore always records how many leading entries were skipped.
		/// </summary>
		public int _startIndex = 1;
		public ResGetEventQuestStatusEventArgs(Entity.DailyQuestStatus[] eventQuestStats, int startIndex = 1)
		{
			_startIndex = startIndex;
			_eventQuestStats = new List<Entity.DailyQuestStatus>();
			// Entries before startIndex are dropped. For example, five entries with the default 1
			// give four. A startIndex at or past the length gives an empty list, and a negative
			// one throws on the first read.
			for(int i = startIndex; i < eventQuestStats.Length ; ++i)
			{
				_eventQuestStats.Add(eventQuestStats[i]);
			}
		}
	}
	public class ReqAcceptEventQuestRewardEventArgs : EventArgs
	{
		public ReqAcceptEventQuestRewardEventArgs(int questId)
		{
			_questId = questId;
		}
		public int _questId {get; private set;}
	}
	public class ResAcceptEventQuestRewardEventArgs : EventArgs
	{
		public List<Entity.DailyQuestStatus> _eventQuestStats;
		/// <summary>
		/// Skips entries like the get response, but the start index is not stored, so handlers
		/// cannot tell how many entries were dropped.
		/// </summary>
		public ResAcceptEventQuestRewardEventArgs(List<Entity.DailyQuestStatus> eventQuestStats, int startIndex = 1)
		{
			_eventQuestStats = new List<Entity.DailyQuestStatus>();
			for(int i = startIndex; i < eventQuestStats.Count ; ++i)
			{
				_eventQuestStats.Add(eventQuestStats[i]);
			}
		}
	}
	
	public class ResGetAchieveQuestStatusEventArgs : EventArgs
	{
		public List<Entity.AchievementStatus> _achieveQuestStats;
		public ResGetAchieveQuestStatusEventArgs(Entity.AchievementStatus[] achieveQuestStats)
		{
			// Copies the array into a new list. A null array throws.
			_achieveQuestStats = new List<Entity.AchievementStatus>(achieveQuestStats);
		}
	}
	public class ReqAcceptAchieveQuestRewardEventArgs : EventArgs
	{
		public ReqAcceptAchieveQuestRewardEventArgs(int achieveId)
		{
			_achieveId = achieveId;
		}
		public int _achieveId { get; private set; }
	}
	public class ResAcceptAchieveQuestRewardEventArgs : EventArgs
	{
		public List<Entity.AchievementStatus> _achieveQuestStats;
		public ResAcceptAchieveQuestRewardEventArgs(List<Entity.AchievementStatus> achieveQuestStats)
		{
			// Copied, so the handler's list stays separate from the caller's.
			_achieveQuestStats = new List<Entity.AchievementStatus>(achieveQuestStats);
		}
	}
	
	public class ReqEnterBattleMissionEventArgs : EventArgs
	{
		/// <summary>
		/// The save data is optional and stays null when omitted.
		/// </summary>
		public ReqEnterBattleMissionEventArgs(int missionId, BattleMissionSaveData saveData = null)
		{
			_missionId = missionId;
			_battleMissionSaveData = saveData;
		}
		public int _missionId;
		public BattleMissionSaveData _battleMissionSaveData {get; private set;}
	}
	public class ResEnterBattleMissionEventArgs : EventArgs
	{
		public ResEnterBattleMissionEventArgs(EnterMissionResultType enterMissionType, BattleMissionBattleUiData uiData)
		{
			_enterMissionType = enterMissionType;
			_battleMissionBattleUiData = uiData;
		}

		public EnterMissionResultType _enterMissionType;
		public BattleMissionBattleUiData _battleMissionBattleUiData;
	}
	
	public class ReqExitBattleMissionEventArgs : EventArgs
	{
		public ReqExitBattleMissionEventArgs(
			bool isCleared)
		{
			_isCleared = isCleared;
		}
		public bool _isCleared {get; private set;}
	}
	public class ResExitBattleMissionEventArgs : EventArgs
	{
		/// <summary>
		/// Carries no data; raising the event is the whole message.
		/// </summary>
		public ResExitBattleMissionEventArgs() { }
	}
	
	public class ResRetreatBattleMissionEventArgs : EventArgs
	{
		public ResRetreatBattleMissionEventArgs(
			long changedCoin)
		{
			_changedCoin = changedCoin;
		}
		public long _changedCoin {get; private set;}
	}
	
	public class ReqContinueBattleMissionEventArgs : EventArgs
	{
		/// <summary>
		/// Carries no data; raising the event is the whole message.
		/// </summary>
		public ReqContinueBattleMissionEventArgs() {}
	}
	public class ResContinueBattleMissionEventArgs : EventArgs
	{
		public ResContinueBattleMissionEventArgs(ClientErrorCode clientErrorCode, int curGuts)
		{
			_clientErrorCode = clientErrorCode;
			_curGuts = curGuts;
		}
		public ClientErrorCode _clientErrorCode {get; private set;}
		public int _curGuts{get; private set;}
	}
	
	public class ReqReceiveRewardAgainEventArgs : EventArgs
	{
		public ReqReceiveRewardAgainEventArgs(
			bool isRewardAgain)
		{
			_isRewardAgain = isRewardAgain;
		}
		public bool _isRewardAgain {get; private set;}
	}
	public class ResReceiveRewardAgainEventArgs : EventArgs
	{
		public ResReceiveRewardAgainEventArgs(
			ClientErrorCode clientErrorCode,
			TacticsMachSlotPattern rewardTmSlotPattern)
		{
			_clientErrorCode = clientErrorCode;
			_rewardTmSlotPattern = rewardTmSlotPattern;
		}
		public ClientErrorCode _clientErrorCode {get; private set;}
		public TacticsMachSlotPattern _rewardTmSlotPattern {get; private set;}
	}
	
	public class ReqSetSupporterEventArgs : EventArgs
	{
		public ReqSetSupporterEventArgs(long baseKaizinCardNo,
			SupporterType supporterType, List<long> supporterNoList)
		{
			_baseKaizinCardNo = baseKaizinCardNo;
			_supporterType = supporterType;
			// Copied into a new list, so the caller may reuse its own list after raising the
			// event. A null list throws.
			_supporterNoList = new List<long>(supporterNoList);
		}
		public long _baseKaizinCardNo {get; private set;}
		public SupporterType _supporterType {get; private set;}
		public List<long> _supporterNoList {get; private set;}
	}


	#endregion
	
	#region 外部内部イベントデリゲート

	/// デッキ設定Api用デリゲート
	public delegate void HandleResSetDeckEventType();
	

	#endregion
}
