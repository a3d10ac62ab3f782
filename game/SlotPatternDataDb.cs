/// <summary>
/// Slot pattern row pairing an id with the match count and slot id it needs and an order value; the
/// four-argument constructor copies each in turn.
/// </summary>
public class SlotPatternDataDb
{
	public int	id;						// ID
	public int matchCount;				// マッチ数
	public int matchSlotId;				// マッチスロットID
	public int order;					// 優先順位

	public SlotPatternDataDb(){}

	public SlotPatternDataDb(int otherId, int otherMatchCount, int otherMatchSlotId, int otherOrder)
	{
		this.id				= otherId;						// ID
		this.matchCount		= otherMatchCount;				// マッチ数
		this.matchSlotId	= otherMatchSlotId;				// マッチスロットID
		this.order			= otherOrder;					// 優先順位
	}
}
