/// <summary>
/// Move data naming which inventory child UI the inventory scene opens first.
/// </summary>
public class InventorySceneUiData : IUiData
{
	public UiId _initChildUiId { get; private set; }

	public InventorySceneUiData(UiId initChildUiId)
	{
		_initChildUiId = initChildUiId;
	}
}
