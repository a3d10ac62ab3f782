/// <summary>
/// Holds user profile numbers in a mutable struct, and TopMenuUiDataCv pairs one with a card count.
/// Because UserDataCv is a value type, the copy constructor copies it as a whole. Changing the
/// copy's user data therefore does not affect the source.
/// </summary>
public struct UserDataCv
{
	public UserDataCv(string playerName, int empirePoint,
	                  long money, int curEnergy, int maxEnergy,
	                  int curAccExp, int leaderId, int agitId, int costumeId)
	{
		_playerName = playerName;
		_empirePoint = empirePoint;
		_money = money;
		_curEnergy = curEnergy;
		_maxEnergy = maxEnergy;
		_curAccExp = curAccExp;
		_leaderId = leaderId;
		_agitId = agitId;
		_costumeId = costumeId;
	}

	public string _playerName;
	public int _empirePoint;
	public long _money;
	public int _curEnergy;
	public int _maxEnergy;
	public int _curAccExp;
	public int _leaderId;
	public int _agitId;
	public int _costumeId;
}

public class TopMenuUiDataCv
{
	public TopMenuUiDataCv(UserDataCv userDataCv, int curKaizinCardCount)
	{
		_userDataCv = userDataCv;
		_curKaizinCardCount = curKaizinCardCount;
	}

	public TopMenuUiDataCv(TopMenuUiDataCv topMenuUiDataCv)
	{
		_userDataCv = topMenuUiDataCv._userDataCv;
		_curKaizinCardCount = topMenuUiDataCv._curKaizinCardCount;
	}

	public UserDataCv _userDataCv;
	public int _curKaizinCardCount;
}
