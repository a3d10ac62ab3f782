/*
 * Builds one leader's master entry from a loaded LeaderRecord by copying its ids and caption ids,
 * resolving its kaizin type and choosing its asset paths. When RbResources.Instance.useBundle is
 * set, only the bare asset names are kept. Otherwise each stored path is the record's folder path
 * joined to the asset name. The DNA index list is copied, so the entry does not share the record's
 * list.
 */
using System.Collections.Generic;


/// <summary>
/// リーダーマスタデータ。
/// </summary>
public class LeaderDbData
{
	public	int			id;								// ID
	public	int			kaizinTypeId;					// 制圧タイプID
	public	KaizinType	kaizinType;						// 制圧タイプ
	public	long		initCostumeId;					// 初期コスチュームID
	public	string		nameCapId;						// 名前テロップID
	public	string		descCapId;						// 解説テキストID
	public	int			majorKaizinCardDbId0;			// 主な制圧カードDB ID0
	public	int			majorKaizinCardDbId1;			// 主な制圧カードDB ID1
	public	string		leaderTypeCapId;				// タイプ名テロップID
	public	string		majorKaizinDescCapId;			// 専用制圧カード説明テロップID
	public	string		leaderTypeDescCapId;			// タイプ説明テロップID
	public	string		leaderBgSprite;					// リーダー背景スプライト
	public	int			aideDbId;						// アイドルデータ
	public	string		leaderIllustPath;				// リーダー画像
	public	List<int>	acquirableDnaIndexList;			// 習得可能なDNA記憶

	public string	charSelectTxPath;					// キャラ用選択テクスチャ
	public string	charDeselectTxPath;					// キャラ用非選択テクスチャ


	public LeaderDbData( LeaderRecord record )
	{
		this.id						= record.id;
		this.kaizinTypeId			= record.kaizinTypeId;
		// The enum value is looked up once here through KaizinTypeDbMgr, so the entry holds both
		// the int id and the resolved type for later lookups.
		this.kaizinType				= KaizinTypeDbMgr.GetKaizinType( record.kaizinTypeId );
		this.initCostumeId			= record.initCostumeId;
		this.nameCapId				= record.nameCapId;
		this.descCapId				= record.descCapId;
		this.majorKaizinCardDbId0	= record.majorKaizinCardDbId0;
		this.majorKaizinCardDbId1	= record.majorKaizinCardDbId1;
		this.leaderTypeCapId		= record.leaderTypeCapId;
		this.majorKaizinDescCapId	= record.majorKaizinDescCapId;
		this.leaderTypeDescCapId	= record.leaderTypeDescCapId;
		this.leaderBgSprite			= record.leaderBgSprite;

		if ( RbResources.Instance.useBundle ) {
			this.leaderIllustPath		= record.leaderIllustSpName;
			charSelectTxPath			= record.charSelectTxName;
			charDeselectTxPath			= record.charDeselectTxName;
		}
		else {
			this.leaderIllustPath		= record.leaderIllustSpPath + record.leaderIllustSpName;
			charSelectTxPath			= record.charSelectTxPath + record.charSelectTxName;
			charDeselectTxPath			= record.charSelectTxPath + record.charDeselectTxName;
		}
		
		this.aideDbId				= record.aideDbId;
		// AddRange into a new list copies the ints; a null list in the record makes AddRange throw
		// ArgumentNullException here.
		this.acquirableDnaIndexList	= new List<int>();
		this.acquirableDnaIndexList.AddRange( record.acquirableDnaIndexList );
	}
}
