/// <summary>
/// Names the child page id that the area select screen opens with and checks in its menu.
/// </summary>
public class AreaSelectUiData : IUiData
{
	public UiId _initChildUiId { get; private set; }
	
	
	public AreaSelectUiData(UiId initChildUiId)
	{
		_initChildUiId = initChildUiId;
	}
}
