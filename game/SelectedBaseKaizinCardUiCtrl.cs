/*
 * Shows the chosen base card: its thumbnail, name, attack, guts, level as current over max, and,
 * when its kaizin type is found, the cal ratio and the cal still needed to reach max level. Init
 * must run first, because it gets the thumbnail controller from the prefab slot that UpdateUi
 * uses. ActivateAndUpdateAfterMove is not involved; ActivateAndUpdateUi stores the card,
 * activates, and then redraws.
 */
using UnityEngine;

public class SelectedBaseKaizinCardUiCtrl : UiCtrl
{
	public PrefabSlot _KaizinCardThumbUiPs;
	public UILabel _calRatioTitleLb;
	public UILabel _calRatioLb;
	public UISlider _calRatioSl;
	public UILabel _reqCalTitleLb;
	public UILabel _reqCalLb;
    public UILabel _kaizinNameLb;
    public UILabel _lvLb;
	public UILabel _attackLb;
	public UILabel _gutsLb;

	private KaizinCardDataCv _kaizinCardDataCv;
	
	public KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl {get; private set;}
	
	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
		
		// The thumbnail controller comes from the slot's instantiated object, so the slot must
		// hold it before Init.
		_kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
		_kaizinCardThumbUiCtrl.Init();
	}
	
	public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		_kaizinCardDataCv = kaizinCardDataCv;
		
		Activate();
		UpdateUi();
	}
	
	public void UpdateUi()
	{
		// The card must be non-null; it and its database rows are dereferenced without checks.
		_kaizinCardThumbUiCtrl.UpdateUi(_kaizinCardDataCv);
		
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);
		KaizinTypeDataDb kaizinTypeDataDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(kaizinCardDbData.kaizinType);
		LevelKaizinDbData levelKaizinDbData = LevelKaizinDbMgr.Instance.GetLevelKaizinDbData(kaizinCardDbData.levelKaizinDbId,_kaizinCardDataCv._extLv);
        // The current level comes from the level table, extend level and accumulated cal, and the
        // max level comes from the row for the same extend level.
        int curKaizinLv = LevelKaizinDbMgr.GetCurLv(kaizinCardDbData.levelKaizinDbId, _kaizinCardDataCv._extLv, _kaizinCardDataCv._accCal);
        
		
		_kaizinNameLb.text = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
		_attackLb.text = _kaizinCardDataCv.GetAttackPower().ToString();
		_gutsLb.text = _kaizinCardDataCv.GetGuts().ToString();
		_lvLb.text = CapDbMgr.GetCap("string_slash_string_no_space",curKaizinLv,levelKaizinDbData.maxLv);
		
		// With no kaizin type row, the cal labels and slider are not written and keep their
		// earlier values.
		if (kaizinTypeDataDb != null)
		{
			_calRatioTitleLb.text = CapDbMgr.GetCap("kaizin_card_enhance_ui_cal_ratio");
			_calRatioLb.text = CapDbMgr.GetCap("percent",_kaizinCardDataCv.GetCalRatioPercent());
			_calRatioSl.sliderValue = _kaizinCardDataCv.GetCalRatioInCurLv();
			
			_reqCalTitleLb.text = CapDbMgr.GetCap("kaizin_card_enhance_ui_req_cal");
			int maxLvAccCal = LevelKaizinDbMgr.GetMaxLvAccCal(kaizinCardDbData, _kaizinCardDataCv._extLv);
            // Cal still needed to reach max level; for example, 5000 at max level minus 3200
            // accumulated shows 1800.
            int reqCal = maxLvAccCal - _kaizinCardDataCv._accCal;
			_reqCalLb.text = reqCal.ToString();
		}
	}

}
