using System.Collections.Generic;

/// <summary>
/// Immutable snapshot of a player profile for LeaderInfoPopUpUiCtrl.
/// </summary>
public class LeaderInfoPopUpUiData : PopUpUiData
{
	public long _playerId { get; private set; }

	public int _kaizinTypeDbId { get; private set; }

	public int _costumeDbId { get; private set; }
	public int _agitDbId { get; private set; }
	public string _greetingMsg { get; private set; }
	public List<int> _kaizinCardDbIdList { get; private set; }
	public int _lv { get; private set; }
	public string _name { get; private set; }
	public long _rank { get; private set; }
	public long _winCount { get; private set; }
	public long _loseCount { get; private set; }
	public string _guildName { get; private set; }
	public int _curFriendCount { get; private set; }
	public int _curKaizinCardCount { get; private set; }
	public int _maxKaizinCardCount { get; private set; }
	public int _dnaCompleteCount { get; private set; }
	public List<string> _strikeRecordList { get; private set; }
	public List<string> _raidRecordList { get; private set; }
	public bool _isFriend { get; private set; }
	public long _msgId { get; private set; }
	public MsgType _msgType { get; private set; }
	public string _countryCode { get; private set; }

	public LeaderInfoPopUpUiData (long playerId, int kaizinTypeDbId, int costumeDbId, int agitDbId, string greetingMsg, List<int> kaizinCardDbIdList, int lv, string name, long rank, long winCount, long loseCount, string guildName, int curFriendCount, int curKaizinCardCount, int maxKaizinCardCount, int dnaCompleteCount, List<string> strikeRecordList, List<string> raidRecordList, 
	                              bool isFriend, long msgId, MsgType msgType, string countryCode) : base(UiId.PopUpUi_LeaderInfoPopUpUi, false)
	{
		_playerId = playerId;

		_kaizinTypeDbId = kaizinTypeDbId;
		_costumeDbId = costumeDbId;
		_agitDbId = agitDbId;
		_greetingMsg = greetingMsg;

		// Copied into new lists so later changes to the caller's lists do not show here; a null
		// argument throws.
		_kaizinCardDbIdList = new List<int> ();
		_kaizinCardDbIdList.AddRange (kaizinCardDbIdList);

		_lv = lv;
		_name = name;
		_rank = rank;
		_winCount = winCount;
		_loseCount = loseCount;
		_guildName = guildName;

		_curFriendCount = curFriendCount;
		_curKaizinCardCount = curKaizinCardCount;
		_maxKaizinCardCount = maxKaizinCardCount;
		_dnaCompleteCount = dnaCompleteCount;

		_strikeRecordList = new List<string> ();
		_strikeRecordList.AddRange (strikeRecordList);
		
		_raidRecordList = new List<string> ();
		_raidRecordList.AddRange (raidRecordList);
		
		_isFriend = isFriend;
		
		// Message id and type are only used when the profile was opened from a friend request.
		_msgId = msgId;
		_msgType = msgType;
		
		_countryCode = countryCode;
	}
}
