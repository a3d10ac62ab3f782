/*
 * Shows what one skill enhancement costs: the required material item with its required and owned
 * counts, the stat protector item with the player's count and a use checkbox, and the required
 * money. The money is coloured by whether the player's current money covers it. `Init` must run
 * first because it caches both thumbnail controllers from their prefab slots. Each `UpdateUi` call
 * refreshes the protector section without a popup. The checkbox click path refreshes it with a
 * popup that opens when the player has no protectors. The parent screen reads the checkbox through
 * `IsUseStatProtector` when it sends the enhance request.
 */
using UnityEngine;
using static Entity;

public class KaizinSkillEnhanceMaterialItemsUiCtrl : UiCtrl 
{
	public UILabel _normItemNameLb;
	public UILabel _normItemReqCntLb;
	public UILabel _normItemCurCntLb;
	public GameObject _cardSlotSp;
	public PrefabSlot _NormalItemThumbUiPs;
	NormalItemThumbUiCtrl _normalItemThumbUiCtrl;
	public UILabel _statProtectorCountLb;
	public UICheckbox _useStatProtectorBt;
	public UILabel _useStatProtectorLb;
	public PrefabSlot _statProtectorThumbUiPs;
	NormalItemThumbUiCtrl _statProtectorThumbUiCtrl;
	public UILabel _reqMoneyLb;
	public UILabel _applyLb;
	public Color _enoughMoneyColor;
	public Color _notEnoughMoneyColor;
	
	#region
	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
		_normalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();
		_statProtectorThumbUiCtrl = _statProtectorThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();
	}

	public override void Activate ()
	{
		base.Activate ();
	}
	#endregion
	#region
	public void UpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		// Stays 0 when no card is given, so the money label shows 0 and always gets the
		// enough-money colour.
		int reqMoney = 0;
		
		if (kaizinCardDataCv != null)
		{
			// Chained lookup: card row, then the skill row at the card's current skill level, then
			// the material item that row requires.
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);
			KaizinSkillDb kaizinSkillDb = KaizinSkillDbMgr.Instance.GetKaizinSkillDb(kaizinCardDbData.skillDbId, kaizinCardDataCv._skillLv);
			NormalItemDbData normItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(kaizinSkillDb._reqNormId);
			int normItemCurCnt = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(kaizinSkillDb._reqNormId);
			
			_normalItemThumbUiCtrl.ActivateAndUpdateUi(kaizinSkillDb._reqNormId);
			_normItemNameLb.text = CapDbMgr.GetCap(normItemDbData.nameCapId);
			_normItemReqCntLb.text = kaizinSkillDb._reqNormCnt.ToString();
			_normItemCurCntLb.text = normItemCurCnt.ToString();
			// The shown cost comes from the card data itself, not from the database rows looked up
			// above.
			reqMoney = kaizinCardDataCv.GetSkillUpReqMoneyBySupporter();
			// The empty-slot placeholder is hidden only while a card is shown; the branch below
			// shows it again.
			_cardSlotSp.SetActive(false);
		}
		else
		{
			_cardSlotSp.SetActive(true);
			_normalItemThumbUiCtrl.Deactivate();
			string zero = 0.ToString();
			_normItemReqCntLb.text = zero;
			_normItemCurCntLb.text = zero;
			// With no card the name label shows a fixed caption instead of an item name.
			_normItemNameLb.text = CapDbMgr.GetCap("require_crystal");
		}

		// Passing false means a zero protector count only unchecks the box, with no popup, on
		// every plain refresh.
		UpdateUseStatProtector(false);
		TopMenuUiDataCv topMenuUiDataCv = GetRootUiCtrl()._topMenuUiCtrl.GetTopMenuUiDataCv();
		long money = topMenuUiDataCv._userDataCv._money;
		_reqMoneyLb.text = reqMoney.ToString();
		
		// Strictly greater means an exact match counts as enough, e.g. cost 500 with money 500
		// gets the enough colour and cost 500 with money 300 gets the other colour.
		if (reqMoney > money)
		{
			_reqMoneyLb.color = _notEnoughMoneyColor;
		}
		else
		{
			_reqMoneyLb.color = _enoughMoneyColor;
		}
	}
	#endregion
	#region
	public bool IsUseStatProtector()
	{
		return _useStatProtectorBt.isChecked;
	}
	
	void UpdateUseStatProtector(bool activateNotEnoughPopUpUi = false)
	{
		_statProtectorThumbUiCtrl.ActivateAndUpdateUi(CommonDefine.NormalItem.PARTS_STAT_PROTECTOR_ITEM_ID);
		int curNormalItemCount = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(CommonDefine.NormalItem.PARTS_STAT_PROTECTOR_ITEM_ID);
		_statProtectorCountLb.text = curNormalItemCount.ToString();

		// The use label is chosen from the state before the forced uncheck below.
		if (_useStatProtectorBt.isChecked)
		{
			_useStatProtectorLb.text = CapDbMgr.GetCap("use_str");

			// A checked box with zero or fewer protectors is turned back off, so the request never
			// asks to use an item the player lacks.
			if (curNormalItemCount <= 0)
			{
				_useStatProtectorBt.isChecked = false;
				
				if (activateNotEnoughPopUpUi)
				{
					// `BuyItemCb` is handed to the popup so the shown count can be refreshed after
					// a purchase.
					ClientViewFunc.ActivateNotEnoughStatProtectorPopUpUi(Entity.ContentType.Equip, BuyItemCb);
				}
			}
		}
		else
		{
			_useStatProtectorLb.text = CapDbMgr.GetCap("unuse_str");
		}

		// This reads the checkbox again after the possible uncheck, so the apply label follows the
		// final state.
		if (IsUseStatProtector())
		{
			_applyLb.text = CapDbMgr.GetCap("apply");
		}
		else
		{
			_applyLb.text = CapDbMgr.GetCap("does_not_apply");
		}
	}
	
	/// <summary>
	/// Only the count label is refreshed; the checkbox stays unchecked until the player ticks it
	/// again.
	/// </summary>
	void BuyItemCb()
	{
		int curNormalItemCount = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(CommonDefine.NormalItem.PARTS_STAT_PROTECTOR_ITEM_ID);
		_statProtectorCountLb.text = curNormalItemCount.ToString();
	}
	#endregion
	
	public void HancleClickUseStatProtectorBt()
	{
		// True lets a tick with no protectors open the not-enough popup.
		UpdateUseStatProtector(true);
	}
}
