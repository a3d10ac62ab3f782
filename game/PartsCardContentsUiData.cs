/// <summary>
/// Sort option data that pairs a caption id with the parts card sort method it selects.
/// </summary>
public class PartsCardContentsUiData : ButtonContentsUiData
{
	public PartsCardContentsUiData(PartsCardSortMethod partsCardSortMethod, string capId) : base(capId, true)
	{
		_partsCardSortMethod = partsCardSortMethod;
	}

	public PartsCardSortMethod _partsCardSortMethod {get; private set;}
}
