/// <summary>
/// Pairs a rarity type with a mutable checked flag.
/// </summary>
public class RarityTypeAndChecked
{
	public RarityType _rarityType;
	public bool _isChecked;
}
