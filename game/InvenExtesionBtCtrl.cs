/// <summary>
/// Forwards clicks to the assigned InventoryKaizinCardUiCtrl's extension-button handler.
/// </summary>
public class InvenExtesionBtCtrl : UiCtrl
{
	public InventoryKaizinCardUiCtrl _invenKaizinCardUiCtrl;

	public void OnClick ()
	{
		_invenKaizinCardUiCtrl.HandleClickInvenExtesionBt();
	}
}
