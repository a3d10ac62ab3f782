/*
 * Builds friend and befriend message entries on top of MsgCvData. The two overloads map a
 * FriendInfo or a BefriendMsg onto the primary constructor, which converts both server timestamps
 * to DateTime and stores the player details. Guild name is always passed empty by both overloads.
 */
using System;
using static Entity;

public class FriendCvData : MsgCvData
{
	public FriendCvData(
		MsgType msgType,
		long msgId,
		long sentDateTimeTick,
		KaizinType kaizinType,
		long playerId,
		int leaderCostumeDbId,
		int lv,
		string leaderName,
		string guildName,
		int curFriendCount,
		long rank,
		string greetingMsg,
		int agitId,
		long recentPlayTime = 0,
		string countryCode = null)
		: base(msgType, msgId, CommonFunc.ConvertServerTimeStampToDateTime(sentDateTimeTick), agitId, countryCode)
	{
		_playerId = playerId;
		_kaizinType = kaizinType;
		_leaderCostumeDbId = leaderCostumeDbId;
		_lv = lv;
		_leaderName = leaderName;
		_guildName = guildName;
		_curFriendCount = curFriendCount;
		_rank = rank;
		_greetingMsg = greetingMsg;
		// recentPlayTime defaults to 0 and goes through the same timestamp conversion as the sent
		// time, so the overloads that pass 0 get whatever that conversion returns for 0.
		_recentPlayTime = CommonFunc.ConvertServerTimeStampToDateTime(recentPlayTime);
	}

	/// <summary>
	/// With a FriendInfo, the player id doubles as the message id and the sent time is 0. The
	/// strike ranking becomes the rank, and the contact time becomes the recent play time.
	/// </summary>
	public FriendCvData(MsgType msgType, FriendInfo friendInfo)
		: this(
		msgType,
		friendInfo.playerId,
		0,
		KaizinTypeDbMgr.GetKaizinType(friendInfo.kaizinType),
		friendInfo.playerId,
		friendInfo.costumeId,
		friendInfo.lv,
		friendInfo.name,
		string.Empty,
		friendInfo.friendCnt,
		friendInfo.strikeRanking,
		friendInfo.greeting,
		friendInfo.agitId,
		friendInfo.contactTime,
		friendInfo.countryCode
	)
	{
	}

	/// <summary>
	/// With a BefriendMsg, the message keeps its own id and time, the sender's details fill the
	/// player fields, and rank is fixed at -1. The recent play time is 0.
	/// </summary>
	public FriendCvData(MsgType msgType, BefriendMsg befriendMsg) : this(
		msgType,
		befriendMsg.id,
		befriendMsg.time,
		KaizinTypeDbMgr.GetKaizinType(befriendMsg.senderType),
		befriendMsg.senderId,
		befriendMsg.senderCostumeId,
		befriendMsg.senderLv,
		befriendMsg.senderName,
		string.Empty,
		befriendMsg.senderFriendCnt,
		-1,
		befriendMsg.greeting,
		befriendMsg.senderAgitId,
		0,
		befriendMsg.senderCountryCode)
	{
	}

	public long _playerId { get; private set; }
	public KaizinType _kaizinType { get; private set; }
	public int _leaderCostumeDbId { get; private set; }
	public int _lv { get; private set; }
	public string _leaderName { get; private set; }
	public string _guildName { get; private set; }
	public int _curFriendCount { get; private set; }
	public long _rank { get; private set; }
	public string _greetingMsg { get; private set; }
	public DateTime _recentPlayTime { get; private set; }
}
