/*
 * Runs the skill enhancement screen. It holds four child controllers: base card, materials, target
 * preview and result popup. It reads the selected base card from the owning scene controller
 * through `_uiData`. `UpdateUi` decides which children show, whether the enhance button appears
 * and which warning is shown. The enhance button either opens a not-enough-money popup or sends
 * the enhance request with the protector checkbox state. The response handler shows the result,
 * writes the enhanced card back to the scene controller and rebuilds the screen, so the next
 * level's preview and costs appear at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static Entity;

public class KaizinSkillEnhanceUiCtrl : UiCtrl 
{
	KaizinSkillEnhanceUiData _uiData;
	public KaizinSkillEnhanceBaseCardUiCtrl _baseCardUiCtrl;
	public KaizinSkillEnhanceMaterialItemsUiCtrl _materialUiCtrl;
	public KaizinSkillEnhanceTargetCardUiCtrl _targetCardUiCtrl;
	public UIButton _enhanceBt;
	public GameObject _extLvDescLb;
	public UILabel _warningLb;
	public KaizinSkillEnhanceResultUiCtrl _resultUi;

	#region	
	void Awake()
	{
		AwakeUi(UiId.KaizinCardEnhanceSceneUi_KaizinSkillEnhanceUi);
	}
	#endregion
	#region
	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
		_baseCardUiCtrl.Init();
		_materialUiCtrl.Init();
		_targetCardUiCtrl.Init();
		_resultUi.Init();
	}
	
	#region
	protected override void InitEventHandler()
	{
		base.InitEventHandler ();		
		// Plain assignment replaces any handler already stored in these static delegates, so only
		// the last controller to register receives the events.
		ClCvEventMgr.HandleResEnhanceKaizinSkillEvent = HandleResEnhanceKaizinSkillEvent;
		CvEventMgr.HandleClickKaizinCardThumbUiEvent = HandleClickKaizinCardThumbUiEvent;
	}
	#endregion
	
	
	public override void Uninit ()
	{
		_baseCardUiCtrl.Uninit();
		_materialUiCtrl.Uninit();
		_targetCardUiCtrl.Uninit();
		
		base.Uninit ();
	}
	#endregion
	#region
	public override void Activate ()
	{
		base.Activate ();
	}
	
	public override void Deactivate ()
	{
		base.Deactivate ();
		// The result popup is hidden together with the screen so it does not reappear on the next
		// visit.
		_resultUi.Deactivate();
	}
	#endregion
	#region
	public override void ActivateAndUpdateAfterMove (IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove (uiData);
		// `as` yields null for any other data type, and `UpdateUi` then dereferences `_uiData`, so
		// this screen must be moved to with `KaizinSkillEnhanceUiData`.
		_uiData = uiData as KaizinSkillEnhanceUiData;
	
		// The children are initialised again on every arrival, not only once.
		_baseCardUiCtrl.Init();
		_materialUiCtrl.Init();
		_targetCardUiCtrl.Init();			
		_resultUi.Deactivate();
		
		UpdateUi();
	}
	#endregion
	#region
	public void UpdateUi()
	{
		// May be null when no base card has been chosen yet; every step below handles that case.
		KaizinCardDataCv baseSkillEnhanceKzCardDataCv = _uiData._ownedUiCtrl._baseSkillEnhanceKzCardDataCv;
		_warningLb.enabled = false;
		_extLvDescLb.SetActive(false);
		
		// update base card ui
		_baseCardUiCtrl.UpdateUi(baseSkillEnhanceKzCardDataCv);
		// Hidden by default and shown only for a card below its max skill level.
		NGUITools.SetActive(_targetCardUiCtrl.gameObject, false);

		KaizinSkillDb kaizinSkillDb = null;
		bool isReachedMaxExLv = false;
		if (baseSkillEnhanceKzCardDataCv != null)
		{
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(baseSkillEnhanceKzCardDataCv._id);
			kaizinSkillDb = KaizinSkillDbMgr.Instance.GetKaizinSkillDb(kaizinCardDbData.skillDbId, baseSkillEnhanceKzCardDataCv._skillLv);
			
			// Example: with a max level of 5, a card at 1-based level 5 counts as maxed, so no
			// target preview is shown and the button is withheld.
			if (baseSkillEnhanceKzCardDataCv.GetSkillLvOf1Based() == kaizinSkillDb._maxLv)
			{
				isReachedMaxExLv = true;
			}
			
			if (!isReachedMaxExLv)
			{
				NGUITools.SetActive(_targetCardUiCtrl.gameObject, true);
				_targetCardUiCtrl.UpdateUi(baseSkillEnhanceKzCardDataCv._id, baseSkillEnhanceKzCardDataCv);
			}
		}
		else
		{
			// The extend-level description appears only while no base card is selected.
			_extLvDescLb.SetActive(true);
		}
		
		// update material ui
		_materialUiCtrl.UpdateUi(baseSkillEnhanceKzCardDataCv);
		
		// update activate enhance button condition
		bool hasEnoughNormalItem = false;
		// With no base card there is no skill row, so this stays false.
		if (kaizinSkillDb != null)
		{
			int curNormalItemCount = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(kaizinSkillDb._reqNormId);
			// Equal counts are enough; for example 3 owned against 3 required passes.
			if (curNormalItemCount >= kaizinSkillDb._reqNormCnt)
			{
				hasEnoughNormalItem = true;
			}
		}
		
		// The button needs all three conditions: a base card, enough material and the card not at
		// max level.
		if (baseSkillEnhanceKzCardDataCv != null && hasEnoughNormalItem && !isReachedMaxExLv)
		{
			_enhanceBt.gameObject.SetActive(true);
		}
		else
		{
			// update warning text
			if (baseSkillEnhanceKzCardDataCv != null)
			{
				// The max-level warning takes priority over the material warning; with no base
				// card no warning is shown.
				if (isReachedMaxExLv)
				{
					_warningLb.enabled = true;
					_warningLb.text = CapDbMgr.GetCap("reached_max_extend_lv");
				}
				else if (!hasEnoughNormalItem)
				{
					_warningLb.enabled = true;
					_warningLb.text = CapDbMgr.GetCap("not_enough_extend_lv_material");			
				}
			}
			
			_enhanceBt.gameObject.SetActive(false);
		}
	}
	#endregion
	#region
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		if (GetRootUiCtrl().CanMoveUiByEscapeKey())
		{
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null));
		}
	}
	#endregion
	#region
	public void HandleClickEnhanceBt()
	{
		// Only reachable while the button is visible, which requires a non-null base card.
		KaizinCardDataCv baseSkillEnhanceKzCardDataCv = _uiData._ownedUiCtrl._baseSkillEnhanceKzCardDataCv;
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(baseSkillEnhanceKzCardDataCv._id);
		// This cost is the card's sell price times a multiplier from the client controller, e.g.
		// 100 × 3 = 300. It is computed separately from the cost label in the materials panel.
		int reqMoney = kaizinCardDbData.sellPrice * ClCvCommonInterface.Instance._clCtrl.GetCardSkillUpCostMul();
		TopMenuUiDataCv topMenuUiDataCv = GetRootUiCtrl()._topMenuUiCtrl.GetTopMenuUiDataCv();
		long money = topMenuUiDataCv._userDataCv._money;
		
		// Too little money opens a queued popup whose confirm button goes to the shop, and returns
		// before any request is sent.
		if (reqMoney > money)
		{
			List<BtData> btDatas = new List<BtData>();
			btDatas.Add(new BtData("confirm", ClickConfirmBtCb));
			btDatas.Add(new BtData("cancel"));			
			MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, CapDbMgr.GetCap("not_enough_money_and_go_to_shop"),
			                                                   btDatas, MsgPopUpUiType.CloseByTouch, null);
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(msgPopUpUiData));
			return;
		}
		
		// The request carries the protector checkbox state at the moment of the click.
		ClCvEventMgr.ReqEnhanceKaizinSkillEventArgs reqEnhanceKaizinSkillEventArgs = new ClCvEventMgr.ReqEnhanceKaizinSkillEventArgs(baseSkillEnhanceKzCardDataCv, 
		                                                                                                                               _materialUiCtrl.IsUseStatProtector());
		ClCvEventMgr.SendReqEnhanceKaizinSkillEvent(reqEnhanceKaizinSkillEventArgs);
	}
	
	public void ClickConfirmBtCb()
	{
		_uiData._ownedUiCtrl.MoveToShopItemUi();
	}
	#endregion
	#region
	void HandleResEnhanceKaizinSkillEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResEnhanceKaizinSkillEventArgs resEnhanceKaizinSkillEventArgs = eventArgs as ClCvEventMgr.ResEnhanceKaizinSkillEventArgs;
		
		// The top menu is refreshed first so the money shown there matches the spend.
		CvEventMgr.SendUpdateTopMenuUiEvent();
		// update target ui & activate it
		_resultUi.Init();
		_resultUi.ActivateAndUpdateUi(resEnhanceKaizinSkillEventArgs._successType, resEnhanceKaizinSkillEventArgs._baseKaizinCardDataCv, 
		                              resEnhanceKaizinSkillEventArgs._resultKaizinCardDataCv);
		
		// The enhanced card must become the scene's base card before `UpdateUi`, which reads it
		// from there to build the next-level preview and costs.
		_uiData._ownedUiCtrl.UpdateBaseSkillEnhanceKzCardData(resEnhanceKaizinSkillEventArgs._resultKaizinCardDataCv);
		UpdateUi();
	}
	#endregion
	#region
	/// <summary>
	/// Card thumbnail clicks on this screen open the detail popup for the clicked card.
	/// </summary>
	void HandleClickKaizinCardThumbUiEvent(EventArgs eventArgs)
	{
		CvEventMgr.ClickKaizinCardThumbUiEventArgs clickKaizinCardThumbUiEventArgs = eventArgs as CvEventMgr.ClickKaizinCardThumbUiEventArgs;
		PopUpUiData kaizinCardDetailInfoUiData = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, clickKaizinCardThumbUiEventArgs._kaizinCardDataCv,
		                                                                        null, true, true);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(kaizinCardDetailInfoUiData));
	}
	#endregion
	#region
	protected override void InitForTest ()
	{
		base.InitForTest ();
		Init();
		Activate();	
	}
	#endregion
}
