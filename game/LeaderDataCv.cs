/// <summary>
/// Snapshot of a leader: id, name, experience, costume, agit, offense and defense power, and
/// country code. Unlike CostumeDataCv, the powers are stored values and are not looked up.
/// </summary>
public class LeaderDataCv
{
	public int _leaderId;
	public string _name;
	public int _exp;
	public int _costumeId;
	public long _agitId;
	public int _offensePower;
	public int _defensePower;
	public string _countryCode;

	public LeaderDataCv(
		int leaderId, string name, int exp, int costumeId, long agitId, 
		int offensePower, int defensePower, string countryCode)
	{
		_leaderId = leaderId;
		_name = name;
		_exp = exp;
		_costumeId = costumeId;
		_agitId = agitId;
		_offensePower = offensePower;
		_defensePower = defensePower;
		_countryCode = countryCode;
	}
}
