
/// <summary>
/// イベントデータベース
/// </summary>
public class IndicatorEventDataDb
{
	/// <summary>
	/// id
	/// </summary>
	public long id;
	/// <summary>
	/// 発言者
	/// </summary>
	public int speakerSide;
	/// <summary>
	/// 発言文章
	/// </summary>
	public string dialogue;
	/// <summary>
	/// 発言時に表示するインジケータ
	/// </summary>
	public string uiWithIndicatorName;
	/// <summary>
	/// UIの表示位置
	/// </summary>
	public int uiPosType;
}
