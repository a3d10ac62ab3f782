/*
 * Shows the outcome of a skill enhancement: the card's name and thumbnail, and side by side the
 * skill level, skill name and description before and after. Each activation loads a sound-effect
 * container. When the outcome type is 2 or 3, it fills that container's resource slots with
 * materials loaded from `_failResourcesDbIdList`. `Deactivate` unloads the container, and both the
 * confirm button and the parent screen's `Deactivate` lead there.
 */
using UnityEngine;
using System.Collections.Generic;
using static Entity;

public class KaizinSkillEnhanceResultUiCtrl : UiCtrl
{
	public PrefabSlot _KaizinCardThumbUiPs;
	private KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl;
	public UILabel _nameLb;
	public UILabel _sourceLvLb;
	public UILabel _sourceSkillNameLb;
	public UILabel _sourceSkillDescLb;
	public UILabel _resultLvLb;
	public UILabel _resultSkillNameLb;
	public UILabel _resultSkillDescLb;
	public List<string> _failResourcesDbIdList;
	private SfxContainer _enhancedSfx;
	
	#region
	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
		
		// The guard lets the parent call `Init` before every result display without re-fetching
		// and re-initialising the thumbnail.
		if (_kaizinCardThumbUiCtrl == null)
		{
			_kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
			_kaizinCardThumbUiCtrl.Init();
		}
	}
	#endregion
	#region
	public void ActivateAndUpdateUi(int successType, KaizinCardDataCv sourceKaizinCardDataCv, KaizinCardDataCv enhancedKaizinCardDataCv)
	{
		Activate();
		
		// Loaded on every activation and released in `Deactivate`.
		_enhancedSfx = SfxManager.instance.LoadSfxBySfxId("Eolution_BuildUp");
		
		if (successType == 2 || successType == 3)
		{
			// List entry i fills resource slot i, so the list order decides which material goes
			// into which slot.
			for (int i = 0; i < _failResourcesDbIdList.Count; i++)
			{
				string path = ResourcesDbMgr.GetPath(_failResourcesDbIdList[i]);
				Material mat = RbResources.Instance.Load(path, typeof(Material)) as Material;
				_enhancedSfx.SetResourceSlot(i, mat);
			}
		}
		
		UpdateUi(sourceKaizinCardDataCv, enhancedKaizinCardDataCv);
	}
	
	public override void Deactivate()
	{
		base.Deactivate();
		
		if (_enhancedSfx != null)
		{
			SfxManager.instance.UnloadSfx(_enhancedSfx);
		}
	}
	#endregion
	#region
	public void UpdateUi(KaizinCardDataCv srcKaizinCardDataCv, KaizinCardDataCv resultKaizinCardDataCv)
	{
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(srcKaizinCardDataCv._id);
		_nameLb.text = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
		_kaizinCardThumbUiCtrl.UpdateUi(srcKaizinCardDataCv._id);
		
		// Both the before and after rows use the source card's database row, so the result is
		// shown as the same card at another skill level.
		KaizinCardDbData cardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(srcKaizinCardDataCv._id);
		UpdateStat(_sourceLvLb, _sourceSkillNameLb, _sourceSkillDescLb, srcKaizinCardDataCv, cardDbData);
		UpdateStat(_resultLvLb, _resultSkillNameLb, _resultSkillDescLb, resultKaizinCardDataCv, cardDbData);
	}
	
	void UpdateStat(UILabel lvLb, UILabel skillNameLb, UILabel skillDescLb, KaizinCardDataCv cardDataCv, KaizinCardDbData cardDbData)
	{
		KaizinSkillDb kaizinSkillDb = KaizinSkillDbMgr.Instance.GetKaizinSkillDb(cardDbData.skillDbId, cardDataCv._skillLv);
		// The level text is the card's 1-based skill level and the max level from the skill row of
		// that same level, joined by the slash format caption.
		lvLb.text = CapDbMgr.GetCap("string_slash_string_no_space", cardDataCv.GetSkillLvOf1Based(), kaizinSkillDb._maxLv);
		skillNameLb.text = CapDbMgr.GetCap(kaizinSkillDb._nameCapId);
		skillDescLb.text = KaizinSkillDbMgr.GetSkillDescCap(cardDbData.skillDbId, cardDataCv._skillLv);
	}
	#endregion
	
	public void HandleClickConfirmBt()
	{
		Deactivate();
	}
}
