/// <summary>
/// Identifies a DNA code by its id, item definition id and piece number.
/// </summary>
public class KaizinDnaCodeData
{
	public int _kaizinDnaCodeId;
	public int _itemDefId;
	public int _pieceNo;

	public KaizinDnaCodeData(
		int kaizinDnaCodeId, int itemDefId, int pieceNo)
	{
		_kaizinDnaCodeId = kaizinDnaCodeId;
		_itemDefId = itemDefId;
		_pieceNo = pieceNo;
	}
}
