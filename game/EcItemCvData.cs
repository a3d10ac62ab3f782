/// <summary>
/// Display data for an EC shop item: title, description, price text and index. The parameterless
/// constructor leaves every field unset.
/// </summary>
public class EcItemCvData
{
	public string _title;
	public string _desc;
	public string _price;

	public int _index;

	public EcItemCvData()
	{
		// 処理なし。
	}

	public EcItemCvData(string title, string desc, string price, int index)
	{
		_title = title;
		_desc = desc;
		_price = price;
		_index = index;
	}
}
