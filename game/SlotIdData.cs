/// <summary>
/// Struct pairing a battle slot index with a slot id and an optional icon material path, which is
/// null by default.
/// </summary>
public struct SlotIdData
{
	public int _battleSlotIndex;
	public int _slotId;
	public string _slotIconMatPath;

	public SlotIdData(int equipSlotIndex, int slotId, string slotIconMatPath = null)
	{
		_battleSlotIndex = equipSlotIndex;
        _slotId = slotId;
		_slotIconMatPath = slotIconMatPath;
	}
}
