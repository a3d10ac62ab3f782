

// DB
/// <summary>
/// ガチャデータ管理DB
/// </summary>
public class GachaDataDb
{
	/// <summary>
	/// One row of the draw table; prob is a relative weight, not a normalised probability.
	/// </summary>
	public long id;
	public long kaizinCardId;
	public float prob;
}
