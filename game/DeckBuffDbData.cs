/// <summary>
/// DeckBuffRecord holds one loaded row, and DeckBuffDbData copies its four values one for one into
/// its own fields.
/// </summary>
public class DeckBuffRecord
{
    public int id;
    public int matchCount;
    public float gutsAdjustRatio;
    public float periodBuffRatio;
}

public class DeckBuffDbData
{
	public int _id;
	public int _matchCount;
	public float _gutsAdjustRatio;
	public float _periodBuffRatio;
	
	public DeckBuffDbData (DeckBuffRecord record)
	{
		this._id = record.id;
		this._matchCount = record.matchCount;
		this._gutsAdjustRatio = record.gutsAdjustRatio;
		this._periodBuffRatio = record.periodBuffRatio;
	}
}
