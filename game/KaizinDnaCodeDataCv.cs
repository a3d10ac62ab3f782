/// <summary>
/// Pairs a slot index and a count with a new KaizinDnaCodeData built from the code id, item
/// definition id and piece number.
/// </summary>
public class KaizinDnaCodeDataCv
{
	public int _slotIndex;
	public KaizinDnaCodeData _kaizinDnaCodeData;
	public int _count;

	public KaizinDnaCodeDataCv(int slotIndex,
		int kaizinDnaCodeId, int itemDefId, int pieceNo,
		int count)
	{
		_slotIndex = slotIndex;
		_kaizinDnaCodeData = new KaizinDnaCodeData(
			kaizinDnaCodeId, itemDefId, pieceNo);
		_count = count;
	}
}
