/// <summary>
/// Names the child UI the login scene opens first; the default is LogInUi.
/// </summary>
public class LogInSceneUiData :IUiData
{
	public UiId _initChildUiId {get; private set;}

	public LogInSceneUiData(UiId initChildUiId = UiId.LogInUi)
	{
		_initChildUiId = initChildUiId;
	}
}
