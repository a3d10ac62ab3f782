/// <summary>
/// Plain holder pairing an index with an iOS purchase receipt string.
/// </summary>
public class BuyEcItemIosReceiptData
{
	public int _index;
	public string _receipt;

	public BuyEcItemIosReceiptData()
	{
		// 処理なし。
	}
}
