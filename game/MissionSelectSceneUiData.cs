/// <summary>
/// Names the child UI that the mission select scene should open and the stage id it needs, with -1
/// when none is given.
/// </summary>
public class MissionSelectSceneUiData : IUiData
{
	public UiId _targetUi;
	public int _stageDbId;
	
	public MissionSelectSceneUiData(UiId targetUi, int stageDbId = -1)
	{
		_targetUi = targetUi;
		_stageDbId = stageDbId;
	}
}
