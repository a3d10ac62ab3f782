/*
 * Shows the result of a card enhancement as a before-and-after panel: the card's name, its level,
 * attack power and guts before and after, and its progress ratio within the new level. Init must
 * run first, because it binds the thumbnail controller that UpdateUi drives. ActivateAndUpdateUi
 * loads the completion sound and fills the panel. Deactivate, which both the confirm and close
 * handlers call, releases that sound again.
 */
using UnityEngine;

public class EnhanceResultUiCtrl : UiCtrl
{
	public PrefabSlot _KaizinCardThumbUiPs; 
	KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl; 

	public UILabel _nameLb;
	public UILabel _sourceLvLb;
	public UILabel _enhancedLvLb;
	public UILabel _sourceAttackPowerLb;
	public UILabel _enhancedAttackPowerLb;
	public UILabel _sourceGutsLb;
	public UILabel _enhancedGutsLb;
	public UILabel _calRatioLb;
	public UISlider _calRatioSl;

	SfxContainer _enhancedSuccess;		// 강화완료 이펙트 사운드

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		
		// The null check means repeated Init calls bind and initialise the thumbnail controller
		// only once.
		if( _kaizinCardThumbUiCtrl == null ) {
			_kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
			_kaizinCardThumbUiCtrl.Init();
		}
	}

	public void ActivateAndUpdateUi(KaizinCardDataCv sourceKaizinCardDataCv, KaizinCardDataCv enhancedKaizinCardDataCv, int prevCardLv)
	{
		Activate();
		_enhancedSuccess = SfxManager.instance.LoadSfxBySfxId("Eolution_BuildUp");		// 강화완료 이펙트사운드
		UpdateUi(sourceKaizinCardDataCv, enhancedKaizinCardDataCv, prevCardLv);
	}
	
	public override void Deactivate()
	{
		base.Deactivate();
		// Releases the handle stored by the latest ActivateAndUpdateUi, so each open is paired
		// with one release.
		SfxManager.instance.UnloadSfx(_enhancedSuccess);
	}	

	public void UpdateUi(KaizinCardDataCv sourceKaizinCardDataCv, KaizinCardDataCv enhancedKaizinCardDataCv, int prevCardLv)
	{		
		KaizinCardDbData sourceKaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(sourceKaizinCardDataCv._id);
		// The level table row is chosen by the source card's level table id and its _extLv. It
		// supplies the max level shown on both level labels.
		LevelKaizinDbData levelKaizinDbData = LevelKaizinDbMgr.Instance.GetLevelKaizinDbData(sourceKaizinCardDbData.levelKaizinDbId, sourceKaizinCardDataCv._extLv);
		
		_kaizinCardThumbUiCtrl.UpdateUi(sourceKaizinCardDataCv._id);
		_nameLb.text = CapDbMgr.GetCap(sourceKaizinCardDbData.nameCapId);
		
		/* lv */
		int enhancedCardLv = enhancedKaizinCardDataCv.GetLv();
		int maxCardLv = levelKaizinDbData.maxLv;
		// The before level comes from prevCardLv, not from the source card, so the caller passes
		// the level held before enhancing. For example, prevCardLv 3 and an enhanced level of 5
		// fill the two labels with 3 and 5, each shown against the same maxLv.
		_sourceLvLb.text = CapDbMgr.GetCap("string_slash_string_no_space", prevCardLv, maxCardLv);
		_enhancedLvLb.text = CapDbMgr.GetCap("string_slash_string_no_space", enhancedCardLv, maxCardLv);

		/* attackPower */
		int sourceKaizinCardAttackPower = sourceKaizinCardDataCv.GetAttackPower();
		int enhancedKaizinCardAttackPower = enhancedKaizinCardDataCv.GetAttackPower();
		string enhancedKaizinCardAttackPowerStr = string.Empty;
		int sourceEnhancedAttackPowerGap = enhancedKaizinCardAttackPower - sourceKaizinCardAttackPower;
		if( sourceEnhancedAttackPowerGap > 0) {
			enhancedKaizinCardAttackPowerStr = enhancedKaizinCardAttackPower.ToString();
		} else {
			enhancedKaizinCardAttackPowerStr = enhancedKaizinCardAttackPower.ToString();
		}
		
		_sourceAttackPowerLb.text = sourceKaizinCardAttackPower.ToString();
		_enhancedAttackPowerLb.text = enhancedKaizinCardAttackPowerStr;
		
		/* guts */
		int sourceKaizinCardGuts = sourceKaizinCardDataCv.GetGuts();
		int enhancedKaizinCardGuts = enhancedKaizinCardDataCv.GetGuts();
		string enhancedKaizinCardGutsStr = string.Empty;
		int sourceEnhancedGutsGap = enhancedKaizinCardGuts - sourceKaizinCardGuts;
		if( sourceEnhancedGutsGap > 0) {
			enhancedKaizinCardGutsStr = enhancedKaizinCardGuts.ToString();
		} else {
			enhancedKaizinCardGutsStr = enhancedKaizinCardGuts.ToString();
		}
		
		_sourceGutsLb.text = sourceKaizinCardGuts.ToString();
		_enhancedGutsLb.text = enhancedKaizinCardGutsStr;

		/* calRatio */
		_calRatioLb.text = CapDbMgr.GetCap("percent", enhancedKaizinCardDataCv.GetCalRatioPercent());
		// The label shows the enhanced card's ratio as a percent caption, while the slider takes
		// GetCalRatioInCurLv as its 0 to 1 fill value.
		_calRatioSl.sliderValue = enhancedKaizinCardDataCv.GetCalRatioInCurLv();
	}

	public void HandleClickConfirmBt()
	{
		Deactivate();
	}

	public void HandleClickCloseBtEvent()
	{
		Deactivate();
	}

	
}
