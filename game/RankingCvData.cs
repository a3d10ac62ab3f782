/*
 * Holds one ranking entry for display: player id, rank and alternate rank, name, kaizin type,
 * costume, agit, level, ranking points and country code. All of these are fixed after
 * construction.
 */
using static Entity;


public class RankingCvData
{
	public long _playerId { get; private set; }
	public long _ranking { get; private set; }
	public long _vRanking { get; private set; }
	public string _playerName { get; private set; }
	public int _kaizinTypeDbId { get; private set; }
	public int _costumeDbId { get; private set; }
	public int _agitDbId { get; private set; }
	public long _lv { get; private set; }
	public int _rankingPoint { get; private set; }
	public string _countryCode { get; private set; }

	public RankingCvData(
		long playerId, long ranking, long vRanking,
		string playerName, int kaizinTypeDbId, int costumeDbId, int agitDbId,
		long lv, int rankingPoint, string countryCode)
	{
		_playerId = playerId;
		_ranking = ranking;
		_vRanking = vRanking;
		_playerName = playerName;
		_kaizinTypeDbId = kaizinTypeDbId;
		_costumeDbId = costumeDbId;
		_agitDbId = agitDbId;
		_lv = lv;
		_rankingPoint = rankingPoint;
		_countryCode = countryCode;
	}

	/// <summary>
	/// From a CommentMsg, only the sender details are filled in. _playerId takes the message's id
	/// field, and the ranking, vRanking and rankingPoint values stay zero.
	/// </summary>
	public RankingCvData(CommentMsg commentMsg)
	{
		_playerId = commentMsg.id;
		_playerName = commentMsg.senderName;
		_kaizinTypeDbId = commentMsg.senderKaizinType;
		_costumeDbId = commentMsg.senderCostumeId;
		_agitDbId = commentMsg.senderAgitId;
		_lv = commentMsg.senderLv;
		_countryCode = commentMsg.senderCountryCode;
	}
}
