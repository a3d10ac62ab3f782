/*
 * Fills the back face of a card from its stored data and several lookup tables: name, background
 * text, skill, illustration, level, buff, equipment part slots, new badge and type image.
 * UpdateData must set the card before UpdateUi, because each step looks up the card's table entry
 * again by its id. ActivateAndUpdateUi activates, stores and fills, in that order.
 */
using UnityEngine;
using System.Collections.Generic;




public class KaizinCardBackUiCtrl : UiCtrl {
	public UISprite _KaizinTypeSp;
	public UILabel _NameBackLb;

	public UILabel _curLvLb;
	public UILabel _RemainExtLvLb;

	public UISprite _NewCardSp;
	public UISprite _NewCardSpBase;

	public UILabel _BackDescLb;

	public UILabel _skillNameLb;
	public UILabel _skillDescLb;
	public GameObject _skillLvTitleLb;
	public UILabel  _skillLvLb;
	public UITexture _imageTx;
	public GameObject _BuffActionInfo;
	public UILabel _BuffRatioLb;
	public UILabel _BuffActionTypeLb;
	public UISprite _SlotIconSp;
	public List<EquipPartsSlotUiCtrl> _equipPartsUiCtrls;
	private KaizinCardDataCv _kaizinCardDataCv;

	public override void Activate() {
		base.Activate();
	}
	public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv) {
		Activate();
		UpdateData(kaizinCardDataCv);
		UpdateUi();
	}
	public void UpdateData(KaizinCardDataCv kaizinCardDataCv) {
		this._kaizinCardDataCv = kaizinCardDataCv;
	}
	public void UpdateUi() {
		KaizinCardDbData db = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);

		_NameBackLb.text= CapDbMgr.GetCap(db.nameCapId);
		
		_BackDescLb.text= CapDbMgr.GetCap(db.bgCapId);
		// A skillDbId of -1 means the card has no skill: the name and level are blanked, and a
		// fixed caption is shown instead of a description.
		if(db.skillDbId!=-1) {
			KaizinSkillDb skillDb = KaizinSkillDbMgr.Instance.GetKaizinSkillDb(db.skillDbId,_kaizinCardDataCv._skillLv);
			_skillNameLb.text = CapDbMgr.GetCap(skillDb._nameCapId);
			_skillDescLb.text = KaizinSkillDbMgr.GetSkillDescCap(db.skillDbId,_kaizinCardDataCv._skillLv);
			_skillLvTitleLb.SetActive(true);
			// Shows the skill level as current over max, with the current level converted to
			// 1-based.
			_skillLvLb.text = CapDbMgr.GetCap("string_slash_string_no_space",_kaizinCardDataCv.GetSkillLvOf1Based(),skillDb._maxLv);
		}else{
			_skillNameLb.text = string.Empty;
			_skillDescLb.text = CapDbMgr.GetCap("kaizin_Skill_0");
			_skillLvLb.text= string.Empty;
			_skillLvTitleLb.SetActive(false);
		}
		SpriteLoader.LoadSprite(_imageTx,db.illustPath);
		
		LevelKaizinDbData levelDb  = LevelKaizinDbMgr.Instance.GetLevelKaizinDbData(db.levelKaizinDbId,_kaizinCardDataCv._extLv);
		int curLv = LevelKaizinDbMgr.GetCurLv(db.levelKaizinDbId,_kaizinCardDataCv._extLv,_kaizinCardDataCv._accCal);
		_curLvLb.text = CapDbMgr.GetCap("string_slash_string_no_space",curLv,levelDb.maxLv);
		// Remaining extension levels are the table maximum minus the card's current value; for
		// example, max 5 and current 2 show 3.
		_RemainExtLvLb.text = CapDbMgr.GetCap("value_in_brackets",  (db.maxExtLv-_kaizinCardDataCv._extLv));
		UpdateBuffUi();
		UpdateEquipPartsSlot();
		UpdateNewUi();
		UpdateKaizinTypeUi();
	}
	private void UpdateEquipPartsSlot() {
		KaizinCardDbData db = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);
		// Each slot controller i is paired with part category i of the card's parts table and with
		// the card's socket entry i. A negative category id hides the slot, so _partsSocks needs
		// an entry for every slot that has a category.
		for(int i=0;i<_equipPartsUiCtrls.Count;i++) {
			var ctrl = _equipPartsUiCtrls[i];
			long index  =EquipPartsDbMgr.GetPartsCategoryId(db.equipPartsDbId,i);
			if(index>=0) {
				ctrl.Init();
				ctrl.ActivateAndUpdateUi(i,db.equipPartsDbId,_kaizinCardDataCv._partsSocks[i]);
			}else{
				ctrl.Deactivate();
			}
		}
	}

	private void UpdateNewUi() {

		if(_kaizinCardDataCv._isNewCard) {
			int d = _NewCardSpBase.depth;
			// Puts the new badge three steps above its base sprite so it draws on top; otherwise
			// it goes back to depth 0.
			_NewCardSp.GetComponent<UISprite>().depth = d+3;
		}else{
			_NewCardSp.GetComponent<UISprite>().depth = 0;
		}
	
	}
	private void UpdateBuffUi() {
		KaizinCardDbData db = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);
		if(db.buffActionType != ActionType.InvalidType) {
			NGUITools.SetActive(_BuffActionInfo,true);
			string typeCapId=null;
			string spName=null;
			// Gets the caption id and sprite name for the buff's action type through the ref
			// arguments.
			ClientViewFunc.GetBuffActionInfo(db.buffActionType,ref typeCapId, ref spName);
			_SlotIconSp.spriteName = spName;
			_BuffActionTypeLb.text =CapDbMgr.GetCap(typeCapId);
			int percent = RbMath.GetPercent(db.buffRatio);
			_BuffRatioLb.text = CapDbMgr.GetCap("kaizin_card_buff_format",percent);
			NGUITools.SetActive(_BuffActionInfo,true);
			NGUITools.SetActive(_BuffRatioLb.gameObject,true);
		}else{
			NGUITools.SetActive(_BuffActionInfo,false);
		}
	
	}

	private void UpdateKaizinTypeUi() {
		KaizinCardDbData db = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);
		KaizinTypeDataDb typeDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(db.kaizinType);
		if(typeDb!=null) {
			NGUITools.SetActive(_KaizinTypeSp.gameObject,true);
			_KaizinTypeSp.spriteName =typeDb.imageSpName;
		}else{
			NGUITools.SetActive(_KaizinTypeSp.gameObject,false);
		}
	}

}
