/// <summary>
/// Empty IUiData for the quest scene, carrying no fields.
/// </summary>
public class DailyQuestSceneUiData : IUiData
{
	public DailyQuestSceneUiData()
	{
	}
}
