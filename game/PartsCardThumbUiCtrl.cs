/*
 * Draws a parts card thumbnail from its table entry: an icon, an optional rarity sprite, a border
 * for its rarity, and exactly one category icon when the category is weapon, armor or accessory.
 * The id overload builds a card data object with default values, and the last card drawn is kept
 * in _partsCardDataCv.
 */
using UnityEngine;

public class PartsCardThumbUiCtrl : UiCtrl
{
	public UITexture _iconTx;
	public UISprite _raritySp;
	public UISprite _BorderSp;

	public UISprite _WeaponSp;
	public UISprite _ArmorSp;
	public UISprite _AccSp;

	public PartsCardDataCv _partsCardDataCv { get; private set;}
	public override void Init (IUiInitData initData = null) 
	{
		base.Init (initData);
	}
		
	public void ActivateAndUpdateUi(int partsCardDbId)
	{
		Activate ();
		PartsCardDataCv partsCardDataCv = new PartsCardDataCv (-1L, partsCardDbId, false, 0L);
		UpdateUi (partsCardDataCv);
	}

	public void ActivateAndUpdateUi(PartsCardDataCv partsCardDataCv)
	{
		Activate ();
		UpdateUi (partsCardDataCv);
	}

	public void UpdateUi(PartsCardDataCv partsCardDataCv)
	{
		_partsCardDataCv = partsCardDataCv;

		PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb (_partsCardDataCv._id);
		// The rarity sprite is optional, but the border sprite is always set, so the border must
		// be assigned.
		if (_raritySp != null) {
			_raritySp.spriteName = RarityDbMgr.GetSpName (partsCardDataDb.rarityType);
		}
		SpriteLoader.LoadSprite (_iconTx, partsCardDataDb.iconPath);
		RarityDbData rarityData = RarityDbMgr.Instance.GetRarityDbData (partsCardDataDb.rarityType);
		_BorderSp.spriteName = rarityData.partsThumbBorderSpName;

		// All three category icons are hidden first, so changing a card never leaves an old icon
		// showing; a category outside the three shows none.
		NGUITools.SetActive (_WeaponSp.gameObject, false);
		NGUITools.SetActive (_ArmorSp.gameObject, false);
		NGUITools.SetActive (_AccSp.gameObject, false);

		PartsCategory partsCategory = PartsCardDbMgr.GetPartsCategory (partsCardDataDb.partsCategory);
		switch (partsCategory) {

		case PartsCategory.Weapon:
			NGUITools.SetActive (_WeaponSp.gameObject, true);
			break;
		case PartsCategory.Armor:
			NGUITools.SetActive (_ArmorSp.gameObject, true);
			break;
		case PartsCategory.Accessory:
			NGUITools.SetActive (_AccSp.gameObject, true);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Only the icon texture is recoloured; the rarity, border and category sprites keep their
	/// colours.
	/// </summary>
	public void UpdateColor(UnityEngine.Color color)
	{
		_iconTx.color = color;
	}
}
