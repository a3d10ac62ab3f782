using UnityEngine;

/// <summary>
/// Card tile showing portrait, type icon, rarity and level.
/// </summary>
public class LeaderInfoPopUpUi_KaizinCardUiCtrl : UiCtrl
{
	public UITexture _portraitTx;
	public UISprite _kaizinTypeSp;
	public UISprite _raritySp;
	public UILabel _lvLb;

	public void ActivateAndUpdateUi (int kaizinCardDbId, int extLv, int accCal)
	{
		Activate ();
		UpdateUi (kaizinCardDbId, extLv, accCal);
	}

	public virtual void UpdateUi (int kaizinCardDbId, int extLv, int accCal)
	{
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData (kaizinCardDbId);
		var kaizinTypeDataDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb (kaizinCardDbData.kaizinType);
		// An unknown type hides the portrait and icon, but rarity and level are still shown.
		if (kaizinTypeDataDb != null) {
			NGUITools.SetActive (_portraitTx.gameObject, true);
			SpriteLoader.LoadSprite (_portraitTx, kaizinCardDbData.portraitPath);

			NGUITools.SetActive (_kaizinTypeSp.gameObject, true);
			_kaizinTypeSp.spriteName = kaizinTypeDataDb.iconSpName;
		} else {
			NGUITools.SetActive (_portraitTx.gameObject, false);
			NGUITools.SetActive (_kaizinTypeSp.gameObject, false);
		}
		
		_raritySp.spriteName = RarityDbMgr.GetSpName (kaizinCardDbData.rarityType);
		
		// Level is derived from the card's level table together with extLv and accCal.
		int curLv = LevelKaizinDbMgr.GetCurLv (kaizinCardDbData.levelKaizinDbId, extLv, accCal);
		_lvLb.text = CapDbMgr.GetCap ("lv", new object[]{curLv});
	}
}
