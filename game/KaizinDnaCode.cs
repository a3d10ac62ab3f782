/// <summary>
/// KaizinDnaCodeInitData carries a slot index, a code id and a count. KaizinDnaCode copies these
/// values at construction, or takes them directly, so later changes to the init object don't affect
/// it.
/// </summary>
public class KaizinDnaCodeInitData
{
	public int _slotIndex;
	public int _kaizinDnaCodeId;
	public int _count;
}

public class KaizinDnaCode
{
	public int _slotIndex;
	public int _kaizinDnaCodeId;
	public int _count;

	public KaizinDnaCode(KaizinDnaCodeInitData kaizinDnaCodeInitData)
	{
		_slotIndex = kaizinDnaCodeInitData._slotIndex;
		_kaizinDnaCodeId = kaizinDnaCodeInitData._kaizinDnaCodeId;
		_count = kaizinDnaCodeInitData._count;
	}

	public KaizinDnaCode(int slotIndex, int kaizinDnaCodeId, int count)
	{
		_slotIndex = slotIndex;
		_kaizinDnaCodeId = kaizinDnaCodeId;
		_count = count;
	}
}
