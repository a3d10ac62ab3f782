/*
 * Draws the basic card thumbnail: portrait, type icon, rarity sprite, optional border and two
 * quality indicators. A card id, a card data object or a battle card all get reduced to rarity,
 * type, portrait path and max rarity, and one private UpdateUi draws from those. The info rotation
 * only toggles the type and rarity icons.
 */
using UnityEngine;

public class KaizinCardThumbUiCtrl : UiCtrl
{
	public UITexture _portraitTx;
	public UISprite _kaizinTypeSp;
	public UISprite _raritySp;
	public UISprite _borderSp;
	public QualityUiCtrl _qualityUiCtrl;
	public QualityUiCtrl _maxQualityUiCtrl;

	public override void Init (IUiInitData initData = null) 
	{
		base.Init (initData);
	}

	public void ActivateAndUpdateUi(int kaizinCardDbId)
	{
		Activate ();
		UpdateUi (kaizinCardDbId);
	}

	public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		Activate ();
		UpdateUi (kaizinCardDataCv);
	}


	public void ActivateAndUpdateUi(BattleKaizinCardCvData battleKaizinCardCvData)
	{
		Activate ();
		UpdateUi (battleKaizinCardCvData);
	}

	public void UpdateUi(int kaizinCardDbId)
	{
		// An id of 0 or -1 hides the whole thumbnail instead of looking up a card.
		if (kaizinCardDbId == 0 || kaizinCardDbId == -1) {
			Deactivate();
			return;
		}

		// Wraps the bare id in a card data object with default values, so it reuses the card-data
		// overload.
		KaizinCardDataCv kaizinCardDataCv = new KaizinCardDataCv (-1L, kaizinCardDbId, false, null, 0, 0, 0, 0L, false, SupporterType.None, null, KaizinCardLockType.None);
		UpdateUi (kaizinCardDataCv);
	}

	public void UpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		KaizinCardDbData kaizinCardData = KaizinCardDbMgr.Instance.GetKaizinCardDbData (kaizinCardDataCv._id);

		UpdateUi (kaizinCardData.rarityType, kaizinCardData.kaizinType, kaizinCardData.portraitPath, kaizinCardData.maxRarityType);
	}

	public void UpdateUi(BattleKaizinCardCvData battleKaizinCardCvData)
	{

		int rarityType = 0;
		KaizinType kaizinType = KaizinType.InvalidType;
		string portraitPath = null;
		int maxRarityType = 0;
		// User cards read the card table. Every other actor type reads the enemy table and uses
		// its rarity as the max rarity too, so both quality indicators show the same tier.
		if (battleKaizinCardCvData._battlekaizinCardData._actorType == ActorType.User) {
			KaizinCardDbData kaizinCardData = KaizinCardDbMgr.Instance.GetKaizinCardDbData (battleKaizinCardCvData._battlekaizinCardData._id);
			rarityType = kaizinCardData.rarityType;
			kaizinType = kaizinCardData.kaizinType;
			portraitPath = kaizinCardData.portraitPath;
			maxRarityType = kaizinCardData.maxRarityType;
		} else {
			EnemyDbData enemyData = EnemyDbMgr.Instance.GetEnemyDbData (battleKaizinCardCvData._battlekaizinCardData._id);
			rarityType = enemyData.rarityType;
			kaizinType = enemyData.kaizinType;
			portraitPath = enemyData.portraitPath;
			maxRarityType = enemyData.rarityType;
		}
		UpdateUi (rarityType, kaizinType, portraitPath, maxRarityType);
	}

	/// <summary>
	/// The rarity sprite and quality indicators are always updated. The portrait, type icon and
	/// border are drawn only when the type is found in the type table; otherwise the portrait and
	/// type icon are hidden.
	/// </summary>
	private void UpdateUi(int rarityType, KaizinType kaizinType, string portraitPath, int maxRarityType)
	{
		_raritySp.spriteName = RarityDbMgr.GetSpName (rarityType);
		// Resizes the rarity sprite to its sprite's native pixel size after the name changes.
		_raritySp.MakePixelPerfect ();

		KaizinTypeDataDb kaizinTypeDataDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb (kaizinType);
		if (kaizinTypeDataDb != null) {
			NGUITools.SetActive(_portraitTx.gameObject, true);
			SpriteLoader.LoadSprite(_portraitTx, portraitPath);
			NGUITools.SetActive(_kaizinTypeSp.gameObject, true);
			_kaizinTypeSp.spriteName = kaizinTypeDataDb.iconSpName;
			if (_borderSp != null) {
				RarityDbData rarityData = RarityDbMgr.Instance.GetRarityDbData (rarityType);
				_borderSp.spriteName = rarityData.kaizinThumbBorderSpName;
			}
		} else {
			NGUITools.SetActive(_portraitTx.gameObject, false);
			NGUITools.SetActive(_kaizinTypeSp.gameObject, false);
		}

		_qualityUiCtrl.UpdateThumbUi ((RarityType)rarityType);
		_maxQualityUiCtrl.UpdateThumbUi ((RarityType)maxRarityType);
	}

	public void UpdateColor(UnityEngine.Color color)
	{
		_portraitTx.color = color;
		_kaizinTypeSp.color = color;
		_raritySp.color = color;
		// Like the border update above, the border is recoloured only when present.
		if (_borderSp != null) {
			_borderSp.color = color;
		}
		_qualityUiCtrl.UpdateColor (color);
		_maxQualityUiCtrl.UpdateColor (color);
	}

	/// <summary>
	/// View 0 shows type and rarity, 1 only type, 2 only rarity, and any other value shows neither.
	/// </summary>
	public void UpdateUiByInfoRotation(int curInfoRotation)
	{
		DeactivateInfoUi ();

		switch (curInfoRotation) {
		case 0:
			NGUITools.SetActive(_kaizinTypeSp.gameObject, true);
			NGUITools.SetActive(_raritySp.gameObject, true);
			break;

		case 1:
			NGUITools.SetActive(_kaizinTypeSp.gameObject, true);
			break;
		case 2:
			NGUITools.SetActive(_raritySp.gameObject, true);
			break;
		}
	}

	public void DeactivateInfoUi()
	{
		NGUITools.SetActive(_kaizinTypeSp.gameObject, false);
		NGUITools.SetActive(_raritySp.gameObject, false);
	}

}
