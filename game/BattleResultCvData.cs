/*
 * Wraps one battle-result message: the base MsgCvData receives the BattleResult type, message id,
 * sent time converted from the server timestamp, agit id and country code. This class keeps the
 * player, leader, DNA and point values as properties that only the constructor sets.
 */
using static Entity;

public class BattleResultCvData : MsgCvData
{
	public BattleResultCvData(
		long msgId,
		long sentDateTimeTick,
		long playerId,
		int lv,
		int kaizinTypeInt,
		int leaderCostumeDbId,
		string leaderName,
		int strikeLogType,
		int dnaSetDbId,
		int dnaCodeDbId,
		int rankPoint,
		long money,
		int infamyPoint,
		bool isTrapped,
		int agitId,
		string countryCode)
		: base(MsgType.BattleResult, msgId, CommonFunc.ConvertServerTimeStampToDateTime(sentDateTimeTick), agitId, countryCode)
	{
		_playerId = playerId;
		// The raw integer type is resolved to a KaizinType once, here, so readers of _kaizinType
		// never handle the server's integer form.
		_kaizinType = KaizinTypeDbMgr.GetKaizinType(kaizinTypeInt);
		_leaderCostumeDbId = leaderCostumeDbId;
		_lv = lv;
		_leaderName = leaderName;
		_strikeLogType = strikeLogType;
		_dnaSetDbId = dnaSetDbId;
		_dnaCodeDbId = dnaCodeDbId;
		_rankPoint = rankPoint;
		_money = money;
		_infamyPoint = infamyPoint;
		_isTrapped = isTrapped;
	}

	public long _playerId { get; private set; }
	public KaizinType _kaizinType { get; private set; }
	public int _leaderCostumeDbId { get; private set; }
	public int _lv { get; private set; }
	public string _leaderName { get; private set; }
	public int _strikeLogType { get; private set; }
	public int _dnaSetDbId { get; private set; }
	public int _dnaCodeDbId { get; private set; }
	public int _rankPoint { get; private set; }
	public long _money { get; private set; }
	public int _infamyPoint { get; private set; }
	public bool _isTrapped { get; private set; }

	public bool IsWin()
	{
		// Strike log types 0 and 2 both count as a win; every other value, including negatives,
		// returns false.
		return _strikeLogType == 2 || _strikeLogType == 0;
	}
}
