
/// <summary>
/// IDのみのカードDBレコード
/// </summary>
public class KaizinCardIdRecord
{
	/// <summary>
	/// Holds only the card id, so the full card list can be known without loading every card group.
	/// </summary>
	public int id;
}
