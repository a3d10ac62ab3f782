/*
 * Fills a small card view from the card's table entries. The rarity sprite is always set; the
 * portrait and type icon appear only when the card's type has a table entry; the rarity border is
 * set only when a border sprite is assigned. UpdateUi stores the card, which can then be read
 * through _kaizinCardDataCv.
 */
using UnityEngine;

public class KaizinCardFullMiniUiCtrl : UiCtrl {
	public UITexture _portraitTx;
	public UISprite _kaizinTypeSp;
	public UISprite _raritySp;
	public UISprite _borderSp;

	
	public KaizinCardDataCv _kaizinCardDataCv{get; private set;}
	
	public override void Activate() {
		base.Activate();
	}
	public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv) {
		Activate();
		UpdateUi(kaizinCardDataCv);
	}
	public void UpdateUi(KaizinCardDataCv kaizinCardDataCv) {
		_kaizinCardDataCv= kaizinCardDataCv;
		KaizinCardDbData db = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);
		_raritySp.spriteName = RarityDbMgr.GetSpName(db.rarityType);
		KaizinTypeDataDb typeDb =KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(db.kaizinType);
		if(typeDb!=null) {
			NGUITools.SetActive(_portraitTx.gameObject,true);
			SpriteLoader.LoadSprite(_portraitTx,db.portraitPath);
			NGUITools.SetActive(_kaizinTypeSp.gameObject,true);
			_kaizinTypeSp.spriteName = typeDb.iconSpName;
		}else{
			NGUITools.SetActive(_portraitTx.gameObject,false);
			NGUITools.SetActive(_kaizinTypeSp.gameObject,false);
		}
		int rarity = db.rarityType;
		// The border sprite is optional, so a view without one skips the rarity lookup.
		if(_borderSp!=null){
			RarityDbData Raritydb = RarityDbMgr.Instance.GetRarityDbData(rarity);
			_borderSp.spriteName = Raritydb.kaizinThumbBorderSpName;
		}
	}
}
