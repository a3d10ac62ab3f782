using UnityEngine;

/// <summary>
/// 怪神ちゃん可愛さAP属性テーブル
/// </summary>
public class KaizinTypeDataDb
{
	///<summary>
	///属性タイプ
	///</summary>
	public int id;
	
	/// <summary>
	/// 属性名CapId
	/// </summary>
	public string nameCapId;

	/// <summary>
	/// 属性背景付きアイコン画像
	/// </summary>
	public string iconWithBgSpName;
	/// <summary>
	/// 属性の画像
	/// </summary>
	public string imageSpName;
	/// <summary>
	/// 属性アイコン画像
	/// </summary>
	public string iconSpName;
	/// <summary>
	/// キャラクター選択画面 アイコン画像
	/// </summary>
	public string charSelImageSpName;
}
