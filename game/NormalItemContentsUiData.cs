/// <summary>
/// Sort button entry that carries the NormalItemSortMethod the inventory list applies when this
/// button is selected.
/// </summary>
public class NormalItemContentsUiData : ButtonContentsUiData
{
	public NormalItemSortMethod _normalItemSortMethod { get; private set; }
	
	public NormalItemContentsUiData(NormalItemSortMethod normalItemSortMethod, string capId)
		: base(capId, true)
	{
		_normalItemSortMethod = normalItemSortMethod;
	}
}
