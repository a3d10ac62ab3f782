/*
 * Shows one card's thumbnail, skill name, skill description and skill level. Init must run before
 * any update, because it fetches the thumbnail controller from the prefab slot.
 */
using UnityEngine;

public class KaizinSkillEnhanceCardUiCtrl : UiCtrl
{
	public PrefabSlot _KaizinCardThumbUiPs;

	public UILabel _skillNameLb;

	public UILabel _lvLb;

	public UILabel _skillDescLb;

	private KaizinCardDataCv _kaizinCardDataCv;

	public KaizinCardInfoThumbUiCtrl _kaizinCardThumbUiCtrl { get; private set; }

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		_kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
		_kaizinCardThumbUiCtrl.Init();
	}

	public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		_kaizinCardDataCv = kaizinCardDataCv;
		Activate();
		UpdateUi();
	}

	/// <summary>
	/// Looks up the card's database row by id, then the skill row by that row's skill id and the
	/// card's skill level. Name and level text come from the skill row. The level label pairs the
	/// 1-based current level with the skill's maximum.
	/// </summary>
	public void UpdateUi()
	{
		_kaizinCardThumbUiCtrl.UpdateUi(_kaizinCardDataCv);
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardDataCv._id);
		KaizinSkillDb kaizinSkillDb = KaizinSkillDbMgr.Instance.GetKaizinSkillDb(kaizinCardDbData.skillDbId, _kaizinCardDataCv._skillLv);
		_skillNameLb.text = CapDbMgr.GetCap(kaizinSkillDb._nameCapId);
		_skillDescLb.text = KaizinSkillDbMgr.GetSkillDescCap(kaizinCardDbData.skillDbId, _kaizinCardDataCv._skillLv);
		_lvLb.text = CapDbMgr.GetCap("string_slash_string_no_space", _kaizinCardDataCv.GetSkillLvOf1Based(), kaizinSkillDb._maxLv);
	}

	/// <summary>
	/// The event carries the thumbnail controller's card data, not this control's stored field.
	/// </summary>
	public void OnClick()
	{
		CvEventMgr.SendClickKaizinCardThumbUiEvent(new CvEventMgr.ClickKaizinCardThumbUiEventArgs(_kaizinCardThumbUiCtrl._kaizinCardDataCv));
	}
}
