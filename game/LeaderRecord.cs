using System.Collections.Generic;


/// <summary>
/// 怪神ちゃんDB
/// </summary>
public class LeaderRecord
{
	/// <summary>
	/// レーダーの番号
	/// </summary>
	public int id;
	/// <summary>
	/// 利用の属性
	/// </summary>
	public int kaizinTypeId;
	/// <summary>
	/// 使用コスチュームID
	/// </summary>
	public long initCostumeId;
	/// <summary>
	/// 名前用CapID
	/// </summary>
	public string nameCapId;
	/// <summary>
	/// 説明用CapID
	/// </summary>
	public string descCapId;
	/// <summary>
	/// 怪神ちゃんID1
	/// </summary>
	public int majorKaizinCardDbId0;
	/// <summary>
	/// 怪神ちゃんID2
	/// </summary>
	public int majorKaizinCardDbId1;
	/// <summary>
	/// 二つの怪神ちゃんを包括した名前Id
	/// </summary>
	public string leaderTypeCapId;
	/// <summary>
	/// 二つの怪神ちゃんを包括した見方の説明用CapID
	/// </summary>
	public string majorKaizinDescCapId;
	/// <summary>
	/// 二つの怪神ちゃんを包括した種族の説明用CapID
	/// </summary>
	public string leaderTypeDescCapId;
	/// <summary>
	/// Background sprite for the leader.
	/// </summary>
	public string leaderBgSprite;
	/// <summary>
	/// キャラクターイラストPATH
	/// </summary>
	public string leaderIllustSpPath;
	/// <summary>
	/// キャラクターイラスト名
	/// </summary>
	public string leaderIllustSpName;
	/// <summary>
	/// レーダーづくりにするAIデータのID
	/// </summary>
	public int aideDbId;
	/// <summary>
	/// ダウンロードコンテンツでキャラクターを入手できる時のインデックス(Xperia未使用)
	/// </summary>
	public List<int> acquirableDnaIndexList;
	/// <summary>
	/// Xperiaのキャラクター選択画面でのキャラクター表示文字テクスチャ
	/// </summary>
	public string charSelectTxPath;
	/// <summary>
	/// Xperiaのキャラクター選択画面でのキャラクター表示文字テクスチャ名
	/// </summary>
	public string charSelectTxName;
	/// <summary>
	/// Xperiaのキャラクター選択画面でのキャラクター非表示文字テクスチャ名
	/// </summary>
	public string charDeselectTxName;
}
