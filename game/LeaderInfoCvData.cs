/*
 * Holds the leader's profile for display: agit, type, name, experience, rank, win and loss counts,
 * invite code, costume, skills, power, energy, equipped parts, greeting and country code. Every
 * value is set once by the constructor. The skill list and parts dictionary are copied, so changes
 * to the caller's collections do not reach this object.
 */
using System.Collections.Generic;

public class LeaderInfoCvData
{
	public LeaderInfoCvData(
		AgitDataCv agitDataCv,
		KaizinType kaizinType,
		string name,
		int accExp,
		int rank,
		int winCount,
		int loseCount,
		long inviteCode,
		int curFriendCount,
		CostumeDataCv costumeDataCv,
		List<int> leaderSkillDbIdList,
		int offensePower,
		int defensePower,
		int curEnergy,
		int maxEnergy,
		Dictionary<PartsCategory, PartsCardDataCv> partsCardDataCvDic,
		string greetingMsg,
		string countryCode)
	{
		_agitDataCv = agitDataCv;
		_kaizinType = kaizinType;
		_name = name;
		_accExp = accExp;
		_rank = rank;
		_winCount = winCount;
		_loseCount = loseCount;
		_inviteCode = inviteCode;
		_curFriendCount = curFriendCount;
		_costumeDataCv = costumeDataCv;

		// A null skill list leaves _leaderSkillDbIdList null rather than empty, so readers must
		// check for null.
		if (leaderSkillDbIdList != null)
		{
			_leaderSkillDbIdList = new List<int>();
			_leaderSkillDbIdList.AddRange(leaderSkillDbIdList);
		}

		_offensePower = offensePower;
		_defensePower = defensePower;
		_curEnergy = curEnergy;
		_maxEnergy = maxEnergy;

		if (partsCardDataCvDic != null)
		{
			// A shallow copy: a new dictionary holding the same PartsCardDataCv objects. A null
			// argument leaves the property null.
			_partsCardDataCvDic = new Dictionary<PartsCategory, PartsCardDataCv>(partsCardDataCvDic);
		}

		_greetingMsg = greetingMsg;
		_countryCode = countryCode;
	}

	public AgitDataCv _agitDataCv { get; private set; }
	public KaizinType _kaizinType { get; private set; }
	public string _name { get; private set; }
	public int _accExp { get; private set; }
	public int _rank { get; private set; }
	public int _winCount { get; private set; }
	public int _loseCount { get; private set; }
	public long _inviteCode { get; private set; }
	public int _curFriendCount { get; private set; }
	public CostumeDataCv _costumeDataCv { get; private set; }
	public List<int> _leaderSkillDbIdList { get; private set; }
	public int _offensePower { get; private set; }
	public int _defensePower { get; private set; }
	public int _curEnergy { get; private set; }
	public int _maxEnergy { get; private set; }
	public Dictionary<PartsCategory, PartsCardDataCv> _partsCardDataCvDic { get; private set; }
	public string _greetingMsg { get; private set; }
	public string _countryCode { get; private set; }
}
