/*
 * Describes an opponent that can be struck. It is built from an init object, from explicit values
 * or from an Entity.SimpleBattlePlayer.
 */
using System.Collections.Generic;


public class StrikeTargetInitData
{
	public long _leaderId;
	public string _name;
	public int _lv;

	public List<KaizinCardInitData> _kaizinCardInitDataList;
}

public class StrikeTargetDataCv
{
	public string _name;
	public long _playerId;
	public KaizinType _kaizinType;
	public int _lv;
	public int _curFriendCount;
	public int _maxFriendCount;

	public int _costumeDbId;

	public int _agitId;

	public List<int> _kaizinCardDbIdList;

	public string _countryCode;

	/// <summary>
	/// Only the name and level are copied from the init data. The player id, type and other fields
	/// keep their defaults, and _kaizinCardDbIdList stays null.
	/// </summary>
	public StrikeTargetDataCv(StrikeTargetInitData strikeTargetInitData)
	{
		_name = strikeTargetInitData._name;
		_lv = strikeTargetInitData._lv;
	}

	public StrikeTargetDataCv(long playerId, string name, int lv, int kaizinType, int costumeDbId, int agitId, List<int> kaizinCardList, string countryCode)
	{
		_name = name;
		_playerId = playerId;
		// The integer is cast straight to KaizinType, unlike ReqFriendCvData, which resolves it
		// through KaizinTypeDbMgr.
		_kaizinType = (KaizinType)kaizinType;
		_lv = lv;
		// Friend counts are not supplied here, so both are set to zero.
		_curFriendCount = 0;
		_maxFriendCount = 0;
		_costumeDbId = costumeDbId;
		_agitId = agitId;
		_kaizinCardDbIdList = new List<int>();
		_kaizinCardDbIdList.AddRange(kaizinCardList);
		_countryCode = countryCode;
	}

	public StrikeTargetDataCv(Entity.SimpleBattlePlayer simpleBattlePlayer)
	{
		_name = simpleBattlePlayer.name;
		_playerId = simpleBattlePlayer.playerId;
		_kaizinType = (KaizinType)simpleBattlePlayer.kaizinType;
		_lv = simpleBattlePlayer.lv;
		_curFriendCount = simpleBattlePlayer.friendCnt;
		_maxFriendCount = simpleBattlePlayer.maxFriendCnt;
		_costumeDbId = simpleBattlePlayer.costumeId;
		_agitId = simpleBattlePlayer.agitId;
		_kaizinCardDbIdList = new List<int>();
		// Copies the player's leader card ids; a null leaderCards throws.
		_kaizinCardDbIdList.AddRange(simpleBattlePlayer.leaderCards);
		_countryCode = simpleBattlePlayer.countryCode;
	}
}
