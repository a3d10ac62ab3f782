/*
 * Drives the equip-parts screen for one Kaizin card. It shows the card's sockets, highlights the
 * selected one, shows the money and energy costs and the expected-stat text, checks that the equip
 * can proceed, sends the request, and then opens the result panel. All selection state lives on
 * the scene controller reached through _uiData._ownedUiCtrl; this class only reads it and asks it
 * to change. ActivateAndUpdateAfterMove must supply _uiData before UpdateUi or any click handler
 * runs. When the response arrives, the result card replaces the target card, the selection is
 * cleared, and the screen is redrawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class KaizinCardEquipPartsUiCtrl : UiCtrl {
	/// <summary>
	/// The list index is the socket index, matched with _partsSocks[i] and the category lookup for
	/// that index.
	/// </summary>
	public List<EquipPartsSlotUiCtrl> _equipPartsSlotUiCtrls;
	/// <summary>
	/// Indexed by the scene's _trainingSlotIdx, so it needs one entry for each selectable socket.
	/// </summary>
	public List<GameObject> _selectedSlotSps;
	
	public EquipPartsMaterialItemsUiCtrl _equipPartsMatItemsUiCtrl;
	public EquipPartsResultUiCtrl _resultInfoUi;
	
	public UILabel _reqMoneyLb;
	public UILabel _reqEnergyLb;
	
	public UILabel _expectStatLb;
	public UILabel _preventDecStatLb;
	
	public Color _enoughMoneyColor;
	public Color _notEnoughMoneyColor;
	
	public UILabel _warningLb;
	
	public GameObject _trainingBt;
	
	/// <summary>
	/// Card returned by the equip response; cleared by Reset.
	/// </summary>
	private KaizinCardDataCv _resultKaizinCardDataCv;
	
	private KaizinCardEquipPartsUiData _uiData;
	
	void Awake() {
		AwakeUi(UiId.KaizinCardEquipPartsScene_EquipPartsUi);
	}
	
	public override void Init(IUiInitData initData = null) {
		base.Init(initData);
		
		foreach (EquipPartsSlotUiCtrl slotUiCtrl in _equipPartsSlotUiCtrls) {
			slotUiCtrl.Init();
		}
		
		if (_equipPartsMatItemsUiCtrl) {
			_equipPartsMatItemsUiCtrl.Init(new EquipPartsMaterialItemsUiInitData(this));
		}
	}
	
	protected override void InitEventHandler() {
		base.InitEventHandler();
		
		// Assigning these static handlers replaces any handlers set there before.
		CvEventMgr.HandleClickEquipPartsSlotEvent = HandleClickEquipPartsSlotEvent;
		
		CvEventMgr.HandleClickBackBtEvent = HandleClickBackBtEvent;
	}
	
	public override void Uninit() {
		_equipPartsMatItemsUiCtrl.Uninit();
		
		base.Uninit();
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData) {
		base.ActivateAndUpdateAfterMove(uiData);
		
		_uiData = uiData as KaizinCardEquipPartsUiData;
		
		UpdateUi();
	}
	
	public override void Activate() {
		base.Activate();
		
		// The materials panel is shown and the result panel hidden on every activation;
		// UpdateEquipPartsInfoUi may hide the materials panel again.
		_equipPartsMatItemsUiCtrl.Activate();
		_resultInfoUi.Deactivate();
	}
	
	public void UpdateUi() {
		KaizinCardDataCv kaizinCardDataCv = _uiData._ownedUiCtrl._targetKaizinCardDataCv;
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);
		
		for (int i = 0; i < _equipPartsSlotUiCtrls.Count; ++i) {
			EquipPartsSlotUiCtrl equipPartsSlotUiCtrl = _equipPartsSlotUiCtrls[i];
			long partsCate = EquipPartsDbMgr.GetPartsCategoryId(kaizinCardDbData.equipPartsDbId, i);
			// A negative category id for index i hides that slot UI; otherwise the slot is shown
			// with socket i of the card.
			if (partsCate >= 0) {
				equipPartsSlotUiCtrl.ActivateAndUpdateUi(i, kaizinCardDbData.equipPartsDbId, kaizinCardDataCv._partsSocks[i]);
			}
			else {
				equipPartsSlotUiCtrl.Deactivate();
			}
		}
		
		UpdateSelectedSlot();
		UpdateEquipPartsInfoUi();
		
		// The training button is hidden when no parts card is selected; this method never shows
		// it.
		if (!IsMaterialPartsCardsSelected()) {
			NGUITools.SetActive(_trainingBt, false);
		}
	}
	
	public override void Deactivate() {
		if (_equipPartsMatItemsUiCtrl) {
			_equipPartsMatItemsUiCtrl.Deactivate();
		}
		
		if (_resultInfoUi) {
			_resultInfoUi.Deactivate();
		}
		
		base.Deactivate();
	}
	
	public override void Reset() {
		base.Reset();
		
		_resultKaizinCardDataCv = null;
	}
	
	protected override void HandleEscapeKeyEvent() {
		base.HandleEscapeKeyEvent();
		
		// Escape returns to the inventory only when the root controller allows escape navigation.
		if (GetRootUiCtrl().CanMoveUiByEscapeKey()) {
			MoveToInventorySceneUi();
		}
	}
	
	private void HandleClickBackBtEvent(System.EventArgs eventArgs) {
		MoveToInventorySceneUi();
	}
	
	private void UpdateSelectedSlot() {
		// Every highlight is cleared, then only the one at the current slot index is turned on.
		foreach (GameObject go in _selectedSlotSps) {
			go.SetActive(false);
		}
		
		_selectedSlotSps[_uiData._ownedUiCtrl._trainingSlotIdx].SetActive(true);
		UpdateEquipPartsInfoUi();
	}
	
	private void UpdateEquipPartsInfoUi() {
		// data
		KaizinCardDataCv kaizinCardDataCv = _uiData._ownedUiCtrl._targetKaizinCardDataCv;
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);
		PartsCardDataCv selectedEquipPartsCardDataCv = _uiData._ownedUiCtrl._selectedEquipPartsCardDataCv;
		int selectedSlotIdx = _uiData._ownedUiCtrl._trainingSlotIdx;
		
		EquipPartsDataDb equipPartsDataDb = EquipPartsDbMgr.Instance.GetEquipPartsDataDb(kaizinCardDbData.equipPartsDbId);
		
		// A socket counts as ready once its _exp reaches maxTrainingExp: with a maximum of 100,
		// _exp 100 is ready and 99 is not. Only a ready socket shows the materials panel.
		if (kaizinCardDataCv._partsSocks[selectedSlotIdx]._exp >= equipPartsDataDb.maxTrainingExp) {
			_equipPartsMatItemsUiCtrl.Activate();
			_equipPartsMatItemsUiCtrl.UpdateUi(selectedEquipPartsCardDataCv);
			
			_warningLb.text = CapDbMgr.GetCap("warning_equip_parts_desc");
		}
		else {
			_equipPartsMatItemsUiCtrl.Deactivate();
			
			_warningLb.text = CapDbMgr.GetCap("impossible_equip");
		}
		
		// update req money
		int reqMoney = 0;
		// The required money is the selected parts card's sellPrice, or 0 when nothing is
		// selected.
		if (selectedEquipPartsCardDataCv != null) {
			PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(selectedEquipPartsCardDataCv._id);
			reqMoney = partsCardDataDb.sellPrice;
		}
		
		_reqMoneyLb.text = reqMoney.ToString();
		
		// update req energy
		int reqEnergy = equipPartsDataDb.equipEnergy;
		_reqEnergyLb.text = reqEnergy.ToString();
		
		// change text color according to total money
		TopMenuUiDataCv topMenuUiDataCv = GetRootUiCtrl()._topMenuUiCtrl.GetTopMenuUiDataCv();
		long total = topMenuUiDataCv._userDataCv._money;
		// For example, a price of 500 against 300 money uses the not-enough colour.
		if (reqMoney > total) {
			_reqMoneyLb.color = _notEnoughMoneyColor;
		}
		else {
			_reqMoneyLb.color = _enoughMoneyColor;
		}
		
		UpdateDnaAndExpRecoderInfoUi();
	}
	
	/// <summary>
	/// Does nothing until UI data has been received.
	/// </summary>
	public void UpdateDnaAndExpRecoderInfoUi() {
		if (_uiData == null) {
			return;
		}
		
		PartsCardDataCv selectedMaterialCardData = _uiData._ownedUiCtrl._selectedEquipPartsCardDataCv;		
		bool activeDna = (selectedMaterialCardData != null) ? true : false;
		bool activeStatProtector = _equipPartsMatItemsUiCtrl.IsUseStatProtector();
		
		// With a parts card selected, the expected-stat text depends on how many of the two
		// options are in use: both gives high, one gives normal, none gives low. The protector
		// line is set regardless of the selection.
		if (activeDna) {
			bool activateDnaSampleFlg = _equipPartsMatItemsUiCtrl.IsUseDna();
			_expectStatLb.gameObject.SetActive(true);
			
			if (activeStatProtector && activateDnaSampleFlg) {
				_expectStatLb.text = CapDbMgr.GetCap("equip_stat_high");
			}
			else if (activeStatProtector || activateDnaSampleFlg) {
				_expectStatLb.text = CapDbMgr.GetCap("equip_stat_normal");
			}
			else {
				_expectStatLb.text = CapDbMgr.GetCap("equip_stat_low");
			}
		}
		else {
			_expectStatLb.gameObject.SetActive(false);
		}
		
		if (activeStatProtector) {
			_preventDecStatLb.text = CapDbMgr.GetCap("apply");
		}
		else {
			_preventDecStatLb.text = CapDbMgr.GetCap("does_not_apply");
		}
	}
	
	public bool IsMaterialPartsCardsSelected() {
		if (_uiData._ownedUiCtrl._selectedEquipPartsCardDataCv == null) {
			return false;
		}
		return true;
	}
	
	private void MoveToInventorySceneUi() {
		InventorySceneUiData inventorySceneUiData = new InventorySceneUiData(UiId.Inventory_KaizinCardUi);
		CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.InventorySceneUi, inventorySceneUiData);
		CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
	}
	
	/// <summary>
	/// Order matters here. The old target card is passed as the source before the target is
	/// replaced, so the result panel compares before with after. Then the selection is cleared and
	/// the target updated, so UpdateUi redraws from the new card.
	/// </summary>
	private void HandleResEquipPartsToKaizinSockEvent(System.EventArgs eventArgs) {
		ClCvEventMgr.ResEquipPartsToKaizinSockEventArgs resEquipPartsEventArgs = eventArgs as ClCvEventMgr.ResEquipPartsToKaizinSockEventArgs;
		
		_resultKaizinCardDataCv = resEquipPartsEventArgs._kaizinCardDataCv;
		
		CvEventMgr.SendUpdateTopMenuUiEvent(null);
		
		_resultInfoUi.Init();
		_resultInfoUi.ActivateAndUpdateUi(_uiData._ownedUiCtrl._targetKaizinCardDataCv, _resultKaizinCardDataCv);
		
		_uiData._ownedUiCtrl.ResetSelectedMaterialPartsCardData();
		_uiData._ownedUiCtrl.UpdateTargetKaizinCardData(_resultKaizinCardDataCv);
		
		UpdateUi();
	}
	
	/// <summary>
	/// Changing slot drops the chosen parts card, because the selection UI offered it for the
	/// previous slot's category.
	/// </summary>
	public void HandleClickEquipPartsSlotEvent(System.EventArgs eventArgs) {
		CvEventMgr.ClickEquipPartsSlotEventArgs clickEquipPartsSlotEventArgs = eventArgs as CvEventMgr.ClickEquipPartsSlotEventArgs;
		
		_uiData._ownedUiCtrl.SetSelectedSlotIndex(clickEquipPartsSlotEventArgs._index);
		_uiData._ownedUiCtrl.ResetSelectedMaterialPartsCardData();
		
		UpdateSelectedSlot();
	}
	
	public void HandleClickEmptyMaterialPartsCardUi() {
		_uiData._ownedUiCtrl.MoveToMaterialPartsCardSelectUi();
	}
	
	/// <summary>
	/// Checks in order that a target card exists, a parts card is chosen and the socket's exp has
	/// reached maxTrainingExp; each failure plays the error sound. Next come maximum energy,
	/// current energy and money, each with its own popup. Only then is the request sent, and its
	/// response goes to HandleResEquipPartsToKaizinSockEvent.
	/// </summary>
	public void HandleClickEquipPartsBt() {
		KaizinCardDataCv kaizinCardDataCv = _uiData._ownedUiCtrl._targetKaizinCardDataCv;
		if (kaizinCardDataCv == null) {
			ClientViewConst._soundMgrCtrl.OneShotPlay("system_errorbutton");
			return;
		}
		
		if (_uiData._ownedUiCtrl._selectedEquipPartsCardDataCv == null) {
			ClientViewConst._soundMgrCtrl.OneShotPlay("system_errorbutton");
			return;
		}
		
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);
		EquipPartsDataDb equipPartsDataDb = EquipPartsDbMgr.Instance.GetEquipPartsDataDb(kaizinCardDbData.equipPartsDbId);
		
		int curExp = kaizinCardDataCv._partsSocks[_uiData._ownedUiCtrl._trainingSlotIdx]._exp;
		if (curExp < equipPartsDataDb.maxTrainingExp) {
			ClientViewConst._soundMgrCtrl.OneShotPlay("system_errorbutton");
			return;
		}
		
		// スタミナの最大値がこの後消費するスタミナ量に満たないかを確認
		int maxStaminaValue = ClCvCommonInterface.Instance._clCtrl.GetMaxEnergy();
		// For example, a maximum of 50 against a cost of 60 cannot be covered by recovering, so a
		// message shows instead of the recovery flow.
		if (maxStaminaValue < equipPartsDataDb.equipEnergy){
			ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(CapDbMgr.GetCap("NotEnough_Max_Energy"), null, false);
			return ;
		}
				
		// スタミナが不足しているかを確認
		int curEnergy = ClCvCommonInterface.Instance._clCtrl.GetCurEnergy();
		if (curEnergy < equipPartsDataDb.equipEnergy) {
			// 不足している場合はポップアップを開く
			int itemCnt = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(CommonDefine.NormalItem.RECOVER_FULL_POTION_ITEM_ID);
			// The count of full-recovery potions is passed to the not-enough-energy flow.
			CommonMethod.ProcRaidFailedByNotEnoughEnergy(false, itemCnt, Entity.ContentType.Equip);
			return ;
		}
		
		// reqMoney > totalMoney 時：ポップアップ表示
		int reqMoney = 0;
		PartsCardDataCv selectedMaterialCardData = _uiData._ownedUiCtrl._selectedEquipPartsCardDataCv;
		if (selectedMaterialCardData != null) {
			PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(selectedMaterialCardData._id);
			reqMoney = partsCardDataDb.sellPrice;
		}
		
		TopMenuUiDataCv topMenuUiDataCv = GetRootUiCtrl()._topMenuUiCtrl.GetTopMenuUiDataCv();
		long total = topMenuUiDataCv._userDataCv._money;
		if (reqMoney > total) {
			List<BtData> btDatas = new List<BtData>();
			
			// Confirm opens the shop through ClickConfirmBtCb; cancel has no callback.
			BtData confirmBtData = new BtData("confirm", ClickConfirmBtCb);
			btDatas.Add(confirmBtData);
			
			BtData cancelBtData = new BtData("cancel", null);
			btDatas.Add(cancelBtData);
			
			MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg,
			                                                   CapDbMgr.GetCap("not_enough_money_and_go_to_shop"),
			                                                   btDatas);
			
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(msgPopUpUiData));
			return;
		}
		
		// send event
		long cardId = kaizinCardDataCv._no;
		long selectedPartsCardId = _uiData._ownedUiCtrl._selectedEquipPartsCardDataCv._no;
		bool activateDnaFlg = _equipPartsMatItemsUiCtrl.IsUseDna();
		bool activatePreventDecStatFlg = _equipPartsMatItemsUiCtrl.IsUseStatProtector();
		
		ClientViewConst._soundMgrCtrl.OneShotPlay("system_enhance");
		
		// リクエスト送付
		ClCvEventMgr.ReqEquipPartsToKaizinSockEventArgs reqEquipPartsToKaizinSockEventArgs
			= new ClCvEventMgr.ReqEquipPartsToKaizinSockEventArgs(
				cardId, selectedPartsCardId, _uiData._ownedUiCtrl._trainingSlotIdx,
				activateDnaFlg, activatePreventDecStatFlg);
		ClCvEventMgr.SendReqEquipPartsToKaizinSockEvent(
			HandleResEquipPartsToKaizinSockEvent, reqEquipPartsToKaizinSockEventArgs);
	}
	
	public void HandleClickSelectPartsBt() {
		_uiData._ownedUiCtrl.MoveToMaterialPartsCardSelectUi();
	}
	
	/// <summary>
	/// Opens the training scene for the current target card.
	/// </summary>
	public void HandleClickTrainingBt() {
		CvEventMgr.SendMoveUiEvent(this,
			new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardTrainingSceneUi,
				new KaizinCardTrainingSceneUiData(_uiData._ownedUiCtrl._targetKaizinCardDataCv)));
	}
	
	/// <summary>
	/// Opens the shop's item UI on its money view.
	/// </summary>
	private void ClickConfirmBtCb() {
		ShopSceneUiData shopSceneUiData
			= new ShopSceneUiData(UiId.Shop_ItemUi, new ShopItemUiData(ShopItemCategoryView.MoneyView));
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, shopSceneUiData));
	}

	protected override void InitForTest() {
		base.InitForTest();
	}
}
