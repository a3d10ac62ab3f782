/*
 * Shows either the chosen base card or an empty slot. It also reports clicks on the slot through a
 * click event.
 */
using UnityEngine;

public class KaizinSkillEnhanceBaseCardUiCtrl : UiCtrl
{
	public GameObject _emptyBaseCardLb;

	public GameObject _cardSlotSp;

	public KaizinSkillEnhanceCardUiCtrl _selectedBaseCardUiCtrl;

	private KaizinCardDataCv _kaizinCardDataCv;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		_selectedBaseCardUiCtrl.Init();
	}

	/// <summary>
	/// The label is hidden and the card view deactivated first, so each call starts clean. A null
	/// card then shows the slot sprite and the optional label; otherwise the card view is shown and
	/// the slot sprite hidden.
	/// </summary>
	public void UpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		_kaizinCardDataCv = kaizinCardDataCv;
		if (_emptyBaseCardLb != null)
		{
			_emptyBaseCardLb.SetActive(false);
		}
		_selectedBaseCardUiCtrl.Deactivate();
		if (_kaizinCardDataCv != null)
		{
			_selectedBaseCardUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv);
			_cardSlotSp.SetActive(false);
		}
		else
		{
			_cardSlotSp.SetActive(true);
			if (_emptyBaseCardLb != null)
			{
				_emptyBaseCardLb.SetActive(true);
			}
		}
	}

	public override void Reset()
	{
		base.Reset();
		_kaizinCardDataCv = null;
	}

	private void OnClick()
	{
		CvEventMgr.SendClickSkillEnhanceBaseCardUiEvent();
	}
}
