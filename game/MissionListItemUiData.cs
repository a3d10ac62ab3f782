/// <summary>
/// Wraps a single public mission id that the constructor sets.
/// </summary>
public class MissionListItemUiData
{
	public MissionListItemUiData(int id)
	{
		_missionDbId = id;
	}
	public int _missionDbId;
}
