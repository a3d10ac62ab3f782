/*
 * Fills one row of a bundle's contents from a RewardQuantity. UpdateUi chooses a data table by the
 * reward's type, and for items also by their category, and reads a name caption id and an image
 * path from it. It then loads the image and writes a caption built from the name and the count.
 * ActivateAndUpdateUi only forwards to UpdateUi, and Init adds nothing beyond the base call.
 * GetAcquiredItemName repeats the same branching, but it loads the image inside each branch and
 * returns the name.
 */
using UnityEngine;
using static Entity;

/// <summary>
/// One row of bundle contents, showing a reward's icon, its name and how many.
/// </summary>
public class SpecialPackInfoContentsUiCtrl : UiCtrl
{
	//---------------------------------
	// 変数
	//---------------------------------

	// 獲得アイテム
	public UITexture		_IconTx;
	/// <summary>
	/// Receives the combined name-and-count caption, not the bare name.
	/// </summary>
	public UILabel			_NameLb;

	//---------------------------------
	// メソッド
	//---------------------------------
	
	// 初期化
	public override void Init( IUiInitData initData = null )
    {
        // Nothing is stored here; every piece of data a row needs arrives through the
        // RewardQuantity argument of ActivateAndUpdateUi or UpdateUi.
        base.Init( initData);
	}

	//-------------------------
	// UIの表示
	//-------------------------
	public void ActivateAndUpdateUi( RewardQuantity reward )
	{	
		// The row keeps no state between calls, so calling this again with a different reward
		// fully repaints it.
		UpdateUi( reward );
	}
	
	//-------------------------
	// UIの描画
	//-------------------------
	public void UpdateUi( RewardQuantity rewardQuantity )
	{
		// アイテムマスタからデータを取り出し
		string nameCap = string.Empty;
		// Both values start as string.Empty, and a type or item category that matches no branch
		// leaves them that way; they are still passed on to the loader and the caption below.
		string iconTxPath = string.Empty;
		// ゼニーだったら
		if( rewardQuantity.type == (int)RewardTypeId.Zeny )
		{
			// Zeny is looked up by its type id in the reward type table, and rewardQuantity.id is
			// not used.
			RewardTypeDbData dbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb( (int)RewardTypeId.Zeny );
			nameCap = CapDbMgr.GetCap( dbData.nameCapId );
			iconTxPath = dbData.iconPath;
		}
		else if( rewardQuantity.type == (int)RewardTypeId.Agit )
		{
			// Agit rewards use rewardQuantity.id as the key into the agit table.
			AgitDbData agitDb = AgitDbMgr.Instance.GetAgitDataDb( rewardQuantity.id );
			nameCap = CapDbMgr.GetCap( agitDb.nameCapId );
			iconTxPath = agitDb.iconPath;
		}
		else if( rewardQuantity.type == (int)RewardTypeId.Costume )
		{
			// Costume data is looked up per player leader, so the same reward id can show
			// differently.
			CostumeDbData costumeDb = CostumeDbMgr.Instance.GetCostumeDbData( rewardQuantity.id, ClCvCommonInterface.Instance._clCtrl._clientLogic._player._leaderId );
			nameCap = CapDbMgr.GetCap( costumeDb.nameCapId );
			iconTxPath = costumeDb.iconPath;
		}
		else if( rewardQuantity.type == (int)RewardTypeId.Item )
		{
			// For items, the category is worked out from the id first, because each category keeps
			// its name and image in a different table.
			int category = ClientCommonFunc.GetItemCategoryType( rewardQuantity.id );
			if( category == CommonDefine.ItemCategoryType.NormalItem ) // ノーマルアイテム
			{
				NormalItemDbData normalItemDb = NormalItemDbMgr.Instance.GetNormalItemDbData( rewardQuantity.id );
				nameCap = CapDbMgr.GetCap( normalItemDb.nameCapId );
				iconTxPath = normalItemDb.iconPath;
			}
			else if( category == CommonDefine.ItemCategoryType.PartsCard ) // パーツ
			{
				// Parts cards are keyed by the same item id, but in their own table.
				PartsCardDataDb partsCardDb = PartsCardDbMgr.Instance.GetPartsCardDataDb( rewardQuantity.id );
				nameCap = CapDbMgr.GetCap( partsCardDb.nameCapId );
				iconTxPath = partsCardDb.iconPath;
			}
			else if( category == CommonDefine.ItemCategoryType.KaizinCard ) // 怪人情報
			{
				KaizinCardDbData kaizinCardDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData( rewardQuantity.id );
				nameCap = CapDbMgr.GetCap( kaizinCardDb.nameCapId );
				// Kaizin info cards use the portrait image rather than an icon path.
				iconTxPath = kaizinCardDb.portraitPath;
			}
			else
			{
				// 問題あり
			}
		}
		else if( rewardQuantity.type == (int)RewardTypeId.MeraPoint )
		{
			// Currency-like rewards have no id of their own; the type table gives their name and
			// icon.
			RewardTypeDbData dbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb( (int)RewardTypeId.MeraPoint );
			nameCap = CapDbMgr.GetCap( dbData.nameCapId );
			iconTxPath = dbData.iconPath;
		} 
		else if( rewardQuantity.type == (int)RewardTypeId.Ranking )
		{
			// This uses the same type-table lookup as MeraPoint, keyed by the Ranking type id, and
			// KaizWord and BeastMana below follow the same pattern.
			RewardTypeDbData dbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb( (int)RewardTypeId.Ranking );
			nameCap = CapDbMgr.GetCap( dbData.nameCapId );
			iconTxPath = dbData.iconPath;
		}
		else if( rewardQuantity.type == (int)RewardTypeId.KaizWord )
		{
			RewardTypeDbData dbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb( (int)RewardTypeId.KaizWord );
			nameCap = CapDbMgr.GetCap( dbData.nameCapId );
			iconTxPath = dbData.iconPath;
		}
		else if( rewardQuantity.type == (int)RewardTypeId.BeastMana )
		{
			RewardTypeDbData dbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb( (int)RewardTypeId.BeastMana );
			nameCap = CapDbMgr.GetCap( dbData.nameCapId );
			iconTxPath = dbData.iconPath;
		}
		else
		{}
		// This runs for every reward type, including unmatched ones, after the branch chain has
		// set the path.
		SpriteLoader.LoadSprite( _IconTx, iconTxPath );
		// The caption is built from the name and rewardQuantity.cnt.
		_NameLb.text = CapDbMgr.GetCap( "special_pack_reward_num", nameCap, rewardQuantity.cnt );
	}

	// 取得アイテムの名前
	private string GetAcquiredItemName( RewardQuantity rewardQuantity )
	{
		// Mirrors the lookups in UpdateUi, but also loads the icon as a side effect and returns
		// only the name.
		string name = string.Empty;
		// The branch order and the lookups match UpdateUi, so a change to one chain needs the same
		// change in the other to keep names and images consistent.
		if( rewardQuantity.type == (int)RewardTypeId.Zeny )
		{
			RewardTypeDbData dbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb( (int)RewardTypeId.Zeny );
			name = CapDbMgr.GetCap( dbData.nameCapId );
			SpriteLoader.LoadSprite( _IconTx, dbData.iconPath );
		}
		else if( rewardQuantity.type == (int)RewardTypeId.Agit )
		{
			AgitDbData agitDb = AgitDbMgr.Instance.GetAgitDataDb( rewardQuantity.id );
			name = CapDbMgr.GetCap( agitDb.nameCapId );
			SpriteLoader.LoadSprite( _IconTx, agitDb.iconPath );
		}
		else if( rewardQuantity.type == (int)RewardTypeId.Costume )
		{
			// Like UpdateUi, the costume is resolved with the player's current leader id.
			CostumeDbData costumeDb = CostumeDbMgr.Instance.GetCostumeDbData( rewardQuantity.id, ClCvCommonInterface.Instance._clCtrl._clientLogic._player._leaderId );
			name = CapDbMgr.GetCap( costumeDb.nameCapId );
			SpriteLoader.LoadSprite( _IconTx, costumeDb.iconPath );
		}
		else if( rewardQuantity.type == (int)RewardTypeId.Item )
		{
			int category = ClientCommonFunc.GetItemCategoryType( rewardQuantity.id );
			if( category == CommonDefine.ItemCategoryType.NormalItem ) // ノーマルアイテム
			{
				NormalItemDbData normalItemDb = NormalItemDbMgr.Instance.GetNormalItemDbData( rewardQuantity.id );
				name = CapDbMgr.GetCap( normalItemDb.nameCapId );
				SpriteLoader.LoadSprite( _IconTx, normalItemDb.iconPath );
			}
			else if( category == CommonDefine.ItemCategoryType.PartsCard ) // パーツ
			{
				PartsCardDataDb partsCardDb = PartsCardDbMgr.Instance.GetPartsCardDataDb( rewardQuantity.id );
				name = CapDbMgr.GetCap( partsCardDb.nameCapId );
				SpriteLoader.LoadSprite( _IconTx, partsCardDb.iconPath );
			}
			else if( category == CommonDefine.ItemCategoryType.KaizinCard ) // 怪人情報
			{
				KaizinCardDbData kaizinCardDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData( rewardQuantity.id );
				name = CapDbMgr.GetCap( kaizinCardDb.nameCapId );
				// As in UpdateUi, kaizin cards load the portrait image instead of an icon.
				SpriteLoader.LoadSprite( _IconTx, kaizinCardDb.portraitPath );
			}
			else
			{
				// 問題あり
			}
		}
		else if( rewardQuantity.type == (int)RewardTypeId.MeraPoint )
		{
			RewardTypeDbData dbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb( (int)RewardTypeId.MeraPoint );
			name = CapDbMgr.GetCap( dbData.nameCapId );
			SpriteLoader.LoadSprite( _IconTx, dbData.iconPath );
		} 
		else if( rewardQuantity.type == (int)RewardTypeId.Ranking )
		{
			RewardTypeDbData dbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb( (int)RewardTypeId.Ranking );
			name = CapDbMgr.GetCap( dbData.nameCapId );
			SpriteLoader.LoadSprite( _IconTx, dbData.iconPath );
		}
		else if( rewardQuantity.type == (int)RewardTypeId.KaizWord )
		{
			RewardTypeDbData dbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb( (int)RewardTypeId.KaizWord );
			name = CapDbMgr.GetCap( dbData.nameCapId );
			SpriteLoader.LoadSprite( _IconTx, dbData.iconPath );
		}
		else if( rewardQuantity.type == (int)RewardTypeId.BeastMana )
		{
			RewardTypeDbData dbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb( (int)RewardTypeId.BeastMana );
			name = CapDbMgr.GetCap( dbData.nameCapId );
			SpriteLoader.LoadSprite( _IconTx, dbData.iconPath );
		}
		else
		{}
		// An unmatched type or category returns string.Empty and leaves _IconTx as it was.
		return name;
	}
}
