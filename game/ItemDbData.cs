/// <summary>
/// Holds an icon path plus name and description caption ids.
/// </summary>
public class ItemDbData
{
	public string iconPath;
	public string nameCapId;
	public string descCapId;

	public ItemDbData()
	{
		// 処理なし。
	}
}
