/*
 * Shows a preview of the base card one skill level higher. It builds a temporary card data copy
 * with the level incremented and passes it to an embedded card controller. The empty-slot
 * placeholder is hidden when the preview is shown.
 */
using UnityEngine;
using static Entity;

public class KaizinSkillEnhanceTargetCardUiCtrl : UiCtrl 
{
	public KaizinSkillEnhanceCardUiCtrl _selectedBaseCardUiCtrl;
	public GameObject _cardSlotSp;
	KaizinCardDataCv _kaizinCardDataCv;
	
	#region
	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
		_selectedBaseCardUiCtrl.Init();
	}
	#endregion
	#region
	void UpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		_kaizinCardDataCv = kaizinCardDataCv;
		// Deactivated first so that a null card leaves no stale preview visible.
		_selectedBaseCardUiCtrl.Deactivate();
		
		if (_kaizinCardDataCv != null)
		{
			_selectedBaseCardUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv);
			_cardSlotSp.SetActive(false);
		}
	}
	
	public void UpdateUi(int kaizinCardDbId, KaizinCardDataCv selectedBaseCardDataCv)
	{
		// The preview copies only the source's skill level plus one and `_accCal`; for example
		// skill level 3 previews level 4. The source must not be null.
		UpdateUi(new KaizinCardDataCv(-1L, kaizinCardDbId, false, null, (selectedBaseCardDataCv._skillLv + 1), selectedBaseCardDataCv._accCal, 0, 0L, false, SupporterType.None, null, KaizinCardLockType.None));
	}	
	
	public override void Reset()
	{
		base.Reset ();
		_kaizinCardDataCv = null;
	}
	#endregion
}
