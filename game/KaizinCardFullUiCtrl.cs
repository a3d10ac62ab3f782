/*
 * Fills the front face of a card: rarity image, type, illustration, border, name, supporter role,
 * and the level, stat and grade area. UpdateData must set the card before UpdateUi, and each part
 * looks up the card's table entry again by its id. Several depths are set relative to other
 * widgets, so the badge, grades and multiply-value number draw in order against the border and
 * illustration.
 */
using UnityEngine;

public class KaizinCardFullUiCtrl : UiCtrl {
	public UITexture _RarityTx;
	public UILabel _KaizinTypeLb;
	public UISprite _KaizinTypeSp;
	public UITexture _imageTx;
	public UITexture _borderTx;
	public UILabel _NameLb;
	public UILabel _SupporterTypeLb;
	public UILabel _SupporterEffectValueLb;
	public UILabel _AttackLb;
	public UILabel _GutsLb;
	public UILabel _CategoryLb;
	public GradeUiCtrl _GradeUiCtrl;
	public QualityUiCtrl _MaxGradUiCtrl;
	public UILabel _CostLb;

	public UISprite _newCardSp;
	public UISprite _kaizinCal;
	public GameObject _mulCardInfoUi;
	public NumberUiCtrl _muliplyValueNumberUiCtrl;

	
	private KaizinCardDataCv _kaizinCardDataCv;


	public KaizinCardFullUiCtrl(){
	}
	
	public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv) {
		Activate();
		UpdateData(kaizinCardDataCv);
		UpdateUi();
	}
	
	public void UpdateData(KaizinCardDataCv kaizinCardDataCv) {
		this._kaizinCardDataCv = kaizinCardDataCv;
	}
	/// <summary>
	/// Runs the parts in a fixed order; prevLevel is passed on to the level part.
	/// </summary>
	public void UpdateUi(int prevLevel=-1) {

		UpdateRarityUi();
		UpdateNewUi();
		UpdateIllust();
		
		UpdateBorderUi();
		UpdateNameUi();
		UpdateSupporterUi();
		UpdateLvUi(prevLevel);

	}

	private void UpdateRarityUi() {
		KaizinCardDbData db = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);
		KaizinTypeDataDb typeDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(db.kaizinType);

		// The rarity image loads whether or not the type entry exists; only the type label and
		// sprite depend on that entry.
		RarityDbData  rarityDb =RarityDbMgr.Instance.GetRarityDbData(db.rarityType);
		string path =rarityDb.imgFontPath;
		SpriteLoader.LoadSprite(_RarityTx,path);
		if(typeDb!=null) {
			NGUITools.SetActive(_KaizinTypeLb.gameObject,true);
			_KaizinTypeLb.text = CapDbMgr.GetCap(typeDb.nameCapId);
			NGUITools.SetActive(_KaizinTypeSp.gameObject,true);
			_KaizinTypeSp.spriteName = typeDb.imageSpName;
		}else{
			NGUITools.SetActive(_KaizinTypeLb.gameObject,false);
			NGUITools.SetActive(_KaizinTypeSp.gameObject,false);
		}
	}
	
	private void UpdateNewUi() {
		
		if(_kaizinCardDataCv._isNewCard ) {
			int d = _borderTx.depth;
			// Puts the new badge three steps above the border texture so it draws over it;
			// otherwise it goes back to depth 0.
			_newCardSp.GetComponent<UISprite>().depth = d+3;
		}else{
			_newCardSp.GetComponent<UISprite>().depth = 0;
		}

	}
	private void UpdateIllust() {
		KaizinCardDbData db = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);
		SpriteLoader.LoadSprite(_imageTx,db.illustPath);
	}

	private void UpdateBorderUi() {
		KaizinCardDbData db = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);
		
		RarityDbData  rarityDb =RarityDbMgr.Instance.GetRarityDbData(db.rarityType);
		string path =rarityDb.borderTxPath;
		SpriteLoader.LoadSprite(_borderTx,path);
	}
	private void UpdateNameUi() {
		KaizinCardDbData db = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);
		_NameLb.text = CapDbMgr.GetCap(db.nameCapId);
	}

	private void UpdateSupporterUi() {
		// With supporter content switched off globally, both supporter labels are hidden and
		// nothing else is set.
		if(!ClientConstDataMgr.Instance._isSupporterContentsActive) {
			NGUITools.SetActive(_SupporterTypeLb.gameObject,false);
			NGUITools.SetActive(_SupporterEffectValueLb.gameObject,false);
			return;
		}
		string supporterTypeXx=string.Empty;
		string supporterEffectValueXx=string.Empty;
		string capId=null;
		float supporterEffectRatio=0f;
		// Each supporter type picks a caption id and, except for None, a ratio. Training and skill
		// each use their own ratio getter on the card, while the other five types share the buff
		// ratio getter.
		switch(_kaizinCardDataCv._supporterType) {
		case SupporterType.None:
			capId = "supporter_none";
			break ;
		case SupporterType.Train:
			capId = "supporter_training_instructor";
			supporterEffectRatio =_kaizinCardDataCv.GetTrainingAdditionalExpRatioBySupporter();
			break;
		case SupporterType.Skill:
			capId = "supporter_skill_instructor";
			supporterEffectRatio =_kaizinCardDataCv.GetReducedSkillUpReqMoneyRatioBySupporter();
			
			break;
		case SupporterType.Destroy:
			capId = "supporter_destroy_instructor";
			supporterEffectRatio =_kaizinCardDataCv.GetAdditionalBuffRatioBySupporter();
			

			break;
		case SupporterType.Recovery:
			capId = "supporter_recovery_instructor";
			supporterEffectRatio =_kaizinCardDataCv.GetAdditionalBuffRatioBySupporter();
			break;
		case SupporterType.Steal:
			capId = "supporter_steal_instructor";
			supporterEffectRatio =_kaizinCardDataCv.GetAdditionalBuffRatioBySupporter();
			break;
		case SupporterType.Alliance:
			capId = "supporter_friend_instructor";
			supporterEffectRatio =_kaizinCardDataCv.GetAdditionalBuffRatioBySupporter();
			
			break;
		case SupporterType.Counter:
			capId = "supporter_evasion_instructor";
			supporterEffectRatio =_kaizinCardDataCv.GetAdditionalBuffRatioBySupporter();
			
			break;
		// An unlisted type leaves capId null and the ratio at 0.
		default:
			break;
		}
		supporterTypeXx = CapDbMgr.GetCap(capId);

		// None shows only its caption, with an empty effect label.
		if(_kaizinCardDataCv._supporterType != SupporterType.None) {
			int percent  =RbMath.GetPercent(supporterEffectRatio);
			supporterEffectValueXx =CapDbMgr.GetCap("percent",percent);
		}

		_SupporterTypeLb.text = CapDbMgr.GetCap("supporter_color_format",supporterTypeXx);
		_SupporterEffectValueLb.text = supporterEffectValueXx;
	}

	private void UpdateLvUi(int prevLevel) {

		KaizinCardDbData db = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);

		float curCal = _kaizinCardDataCv.GetCalRatioInCurLv();
		// The _kaizinCal bar width is 578 times the ratio within the current level, so 0.5 gives
		// 289; its height is fixed at 15.
		_kaizinCal.transform.localScale = new Vector3(578f * curCal,15,0);

		RarityDbData rarityDd = RarityDbMgr.Instance.GetRarityDbData(db.rarityType);
		// The rarity passed to the grade view comes from the rarity table row's id, and the grade
		// sprites are layered against the illustration's depth.
		RarityType curRarity = RarityDbMgr.GetRarity(rarityDd.id);
		
		_CategoryLb.text = CapDbMgr.GetCap(db.kaizinCategoryCapId);
		_GradeUiCtrl.UpdateUi(curRarity,_imageTx.depth);
		// The cost label is optional on this view.
		if(_CostLb!= null) {
			_CostLb.text = _kaizinCardDataCv._cost.ToString();
		}
		
		int equipPartsAtk = _kaizinCardDataCv.GetEquipPartsAtk();
		// The shown attack and guts add the equipped parts' bonus to the card's base value, and
		// turn green when that bonus is positive.
		_AttackLb.text = (  _kaizinCardDataCv.GetAttackPower()+equipPartsAtk).ToString();
		if(equipPartsAtk>0) {
			_AttackLb.color = Color.green;
		}
		
		int equipPartsGuts = _kaizinCardDataCv.GetEquipPartsGuts();
		_GutsLb.text = (  _kaizinCardDataCv.GetGuts()+equipPartsGuts).ToString();
		if(equipPartsGuts>0) {
			_GutsLb.color = Color.green;
		}
		
		// The max grade view shows the card's maximum rarity from its table entry.
		_MaxGradUiCtrl.UpdateUi((RarityType)db.maxRarityType);
		UpdateMulCardInfoUi(_kaizinCardDataCv);
	}

	public void UpdateMulCardInfoUi(KaizinCardDataCv kaizinCardDataCv) {
		// The block is hidden first, so a card whose multiply value is 0 or less leaves it off;
		// otherwise the number is drawn at the border's depth.
		NGUITools.SetActive(_mulCardInfoUi,false);
		int  multiplyValue = ClCvCommonInterface.Instance._clCtrl.GetCardMultiplyValue(kaizinCardDataCv._id);
		if(multiplyValue >0) {
			NGUITools.SetActive(_mulCardInfoUi,true);
			NGUITools.SetActive(_muliplyValueNumberUiCtrl.gameObject,true);
			_muliplyValueNumberUiCtrl.UpdateUi(multiplyValue,NumType.Coin,false,_borderTx.depth);

		}
	}
	public void UpdateLevelUi(int level) {
	}
	public KaizinCardDataCv GetKaizinCardDataCv() {
		return _kaizinCardDataCv;
	}

}
