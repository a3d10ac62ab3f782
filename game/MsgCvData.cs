/*
 * Models messages received from the server as an abstract base holding type, id, send time, agit
 * id and country code, with two concrete kinds: a chat comment and a friend request. Each concrete
 * class has a field-by-field constructor that fixes its own MsgType and converts the server
 * timestamp to a DateTime through CommonFunc. A second constructor maps an Entity message object
 * onto the first. All properties have private setters, so their values are fixed after
 * construction.
 */
using System;


public abstract class MsgCvData
{
	public MsgType _msgType { get; private set; }
	public long _msgId { get; private set; }
	public DateTime _sentDateTime { get; private set; }
	public int _agitId { get; private set; }
	public string _countryCode { get; private set; }

	public MsgCvData(MsgType msgType, long msgId, DateTime sentDateTime, int agitId, string countryCode)
	{
		_msgType = msgType;
		_msgId = msgId;
		_sentDateTime = sentDateTime;
		_agitId = agitId;
		_countryCode = countryCode;
	}
}


public class CommentCvData : MsgCvData
{
	public long _playerId { get; private set; }
	public string _senderName { get; private set; }
	public string _comment { get; private set; }
	public int _kaizinTypeDbId { get; private set; }
	public int _costumeDbId { get; private set; }
	public long _lv { get; private set; }

	/// <summary>
	/// sentDateTimeTick is a server timestamp, converted in the base call before this body runs;
	/// the MsgType is always Comment.
	/// </summary>
	public CommentCvData(
		long msgId, long playerId, string senderName, long sentDateTimeTick, string comment,
		int kaizinTypeDbId, int costumeDbId, int agitId, long lv, string countryCode) :
		base(MsgType.Comment, msgId, CommonFunc.ConvertServerTimeStampToDateTime(sentDateTimeTick), agitId, countryCode)
	{
		_playerId = playerId;
		_senderName = senderName;
		_comment = comment;
		_kaizinTypeDbId = kaizinTypeDbId;
		_costumeDbId = costumeDbId;
		_lv = lv;
	}

	public CommentCvData(Entity.CommentMsg commentMsg) :
		this(commentMsg.id, commentMsg.senderId, commentMsg.senderName, commentMsg.time, commentMsg.text,
		commentMsg.senderKaizinType, commentMsg.senderCostumeId, commentMsg.senderAgitId, commentMsg.senderLv, commentMsg.senderCountryCode)
	{
		// Nothing is done.
	}
}

public class ReqFriendCvData : MsgCvData
{
	public long _playerId { get; private set; }
	public KaizinType _kaizinType { get; private set; }
	public int _leaderCostumeDbId { get; private set; }
	public int _lv { get; private set; }
	public string _leaderName { get; private set; }
	public string _guildName { get; private set; }
	public int _curFriendCount { get; private set; }

	/// <summary>
	/// The MsgType is always ReqFriend, and the timestamp is converted in the base call as for
	/// comments.
	/// </summary>
	public ReqFriendCvData(
		long msgId, long sentDateTimeTick,
		long playerId, int lv,
		int kaizinTypeInt, int leaderCostumeDbId,
		string leaderName, string guildName,
		int curFriendCount, int agitId, string countryCode) :
		base(MsgType.ReqFriend, msgId,
			CommonFunc.ConvertServerTimeStampToDateTime(sentDateTimeTick),
			agitId, countryCode)
	{
		_playerId = playerId;
		_lv = lv;
		// The raw integer is resolved to a KaizinType through KaizinTypeDbMgr rather than cast
		// directly.
		_kaizinType = KaizinTypeDbMgr.GetKaizinType(kaizinTypeInt);
		_leaderCostumeDbId = leaderCostumeDbId;
		_leaderName = leaderName;
		_guildName = guildName;
		_curFriendCount = curFriendCount;
	}

	/// <summary>
	/// Messages built from a BefriendMsg always get an empty guild name.
	/// </summary>
	public ReqFriendCvData(Entity.BefriendMsg befriendMsg) :
		this(
			befriendMsg.id, befriendMsg.time,
			befriendMsg.senderId, befriendMsg.senderLv,
			befriendMsg.senderType, befriendMsg.senderCostumeId,
			befriendMsg.senderName, string.Empty,
			befriendMsg.senderFriendCnt, befriendMsg.senderAgitId, befriendMsg.senderCountryCode)
	{
		// Nothing is done.
	}
}
