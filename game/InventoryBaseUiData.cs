/// <summary>
/// Move data for inventory child UIs, carrying the controller that opened them.
/// </summary>
public class InventoryBaseUiData : IUiData
{
	public UiCtrl _ownerCtrl;

	public InventoryBaseUiData(UiCtrl ownerCtrl)
	{
		_ownerCtrl = ownerCtrl;
	}
}
