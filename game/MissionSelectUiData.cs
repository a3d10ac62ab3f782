/// <summary>
/// Carries the stage database id the mission select screen opens for.
/// </summary>
public class MissionSelectUiData : IUiData
{
	// === Properties ===
	public int _stageDbId { get; private set; }



	public MissionSelectUiData( int stageDbId )
	{
		this._stageDbId = stageDbId;
	}
}
