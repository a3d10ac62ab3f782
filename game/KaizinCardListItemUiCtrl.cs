/*
 * Fills one list row for a card from the card, type and level tables. UpdateData must store a card
 * before UpdateUi reads it; UpdateAndActivate does both in order.
 */
using UnityEngine;

public class KaizinCardListItemUiCtrl : UiCtrl
{
	public UnityEngine.GameObject _kaizinTypeSp;
	public UITexture _portraitTx;
	public UnityEngine.GameObject _nameLb;
	public UnityEngine.GameObject _lvLb;
	public UnityEngine.GameObject _attackLb;
	public UnityEngine.GameObject _gutsLb;
	public UnityEngine.GameObject _speedLb;
	public UnityEngine.GameObject _gradeUi;

	protected KaizinCardDataCv _kaizinCardDataCv;

	public void UpdateAndActivate(KaizinCardDataCv kaizinCardEquipDataCv)
	{
		Activate ();
		UpdateData (kaizinCardEquipDataCv);
		UpdateUi ();
	}

	public virtual void UpdateData(KaizinCardDataCv kaizinCardEquipDataCv)
	{
		_kaizinCardDataCv = kaizinCardEquipDataCv;
	}

	public virtual void UpdateUi()
	{
		// The level row is chosen by the card's level table id plus _extLv. The current level
		// comes from the accumulated _accCal, so a card at 12 in a 40 cap row shows "12/40".
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData (_kaizinCardDataCv._id);
		KaizinTypeDataDb kaizinTypeDataDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb (kaizinCardDbData.kaizinType);
		LevelKaizinDbData levelKaizinDbData = LevelKaizinDbMgr.Instance.GetLevelKaizinDbData (kaizinCardDbData.levelKaizinDbId, _kaizinCardDataCv._extLv);
		int curLv = LevelKaizinDbMgr.GetCurLv (kaizinCardDbData.levelKaizinDbId, _kaizinCardDataCv._extLv, _kaizinCardDataCv._accCal);
		int maxLv = levelKaizinDbData.maxLv;
		RarityType rarityType = KaizinCardDbMgr.GetKaizinCardRarity(kaizinCardDbData.rarityType);

		// An unknown type hides the type icon. All other fields are still filled.
		if (kaizinTypeDataDb != null) {
			NGUITools.SetActive(_kaizinTypeSp, true);
			_kaizinTypeSp.GetComponent<UISprite>().spriteName = kaizinTypeDataDb.iconWithBgSpName;
		} else {
			NGUITools.SetActive(_kaizinTypeSp, false);
		}
		SpriteLoader.LoadSprite(_portraitTx, kaizinCardDbData.portraitPath);
		_nameLb.GetComponent<UILabel>().text = CapDbMgr.GetCap (kaizinCardDbData.nameCapId);
		_lvLb.GetComponent<UILabel>().text = curLv.ToString() + "/"+  maxLv.ToString();
		_attackLb.GetComponent<UILabel>().text = _kaizinCardDataCv.GetAttackPower().ToString();
		_gutsLb.GetComponent<UILabel>().text = _kaizinCardDataCv.GetGuts().ToString();
		// The grade display is given the portrait's depth so it can layer itself against the
		// portrait.
		_gradeUi.GetComponent<GradeUiCtrl>().UpdateUi(rarityType, _portraitTx.depth);
	}
}
