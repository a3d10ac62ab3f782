/*
 * One row of the player level table; LevelDbMgr loads the rows in order and reads row lv - 1 for
 * level lv.
 */
using System.Collections.Generic;

public class LevelDataDb
{
	public long id;
	public int reqExp;
	public int maxExp;

	public int maxEnergy;
	public int maxFriends;
	public int strikeCoolTime;
	public float kaizinTypeMul;
	public int cost;
	public List<int> reqMissionEnergy;
}//end of public class LevelDataDb
