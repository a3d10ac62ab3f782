/*
 * Runs the training screen for one card, reading the target card, the chosen slot index and the
 * chosen material cards from the owning controller reached through _uiData.
 * ActivateAndUpdateAfterMove stores _uiData and calls UpdateUi, which draws the slots and then
 * calls UpdateSelectedSlot, which in turn calls UpdateTrainingInfoUi to redraw costs, exp totals
 * and buttons. Click handlers change the owning controller's state first and then redraw.
 * HandleClickTrainingBt checks the target card, the materials, the maximum exp, energy and money
 * before it sends a request. Its reply handler shows the result, clears the materials, swaps in
 * the new card and redraws. _uiData must be set before any update or click handler runs, because
 * each one reads through it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Training screen: shows the card's slots, the chosen slot's progress and cost, and sends the
/// training request.
/// </summary>
public class KaizinCardTrainingUiCtrl : UiCtrl
{
    /// <summary>
    /// One controller per slot; UpdateUi uses the list position as the slot index, so the list
    /// order must match the card's slot order.
    /// </summary>
    public List<EquipPartsSlotUiCtrl> _equipPartsSlotUiCtrls = null;
    /// <summary>
    /// Selection markers indexed by the training slot index; after UpdateSelectedSlot only the
    /// marker at that index is active.
    /// </summary>
    public List<GameObject> _selectedSlotSps = null;
    public MaterialPartsCardUiCtrl _materialPartsCardUiCtrl = null;
    public TrainingResultUiCtrl _resultInfoUi = null;
    public UILabel _reqMoneyLb = null;
    public UILabel _reqEnergyLb = null;
    public UILabel _sumExpLb = null;
    public UILabel _remainExpLb = null;

    /// <summary>
    /// Used for the required-money label when current money covers the cost, including an exact
    /// match.
    /// </summary>
    public Color _enoughMoneyColor = Color.white;
    /// <summary>
    /// Used when the required money is greater than current money, for example 500 required with
    /// 300 held.
    /// </summary>
    public Color _notEnoughMoneyColor = Color.white;

    public UILabel _warningLb = null;
    public GameObject _trainingBt = null;
    public GameObject _resetBt = null;
    
    // instance variables.
    private KaizinCardDataCv _resultKaizinCardDataCv;
    /// <summary>
    /// Null until ActivateAndUpdateAfterMove runs; every update and click method dereferences it to
    /// reach the owning controller.
    /// </summary>
    private KaizinCardTrainingUiData _uiData = null;

	private void Awake()
	{
        AwakeUi(UiId.KaizinCardTrainingScene_TrainingUi);
	}

	public override void Init(IUiInitData initData = null)
	{
        base.Init(initData);
        foreach (EquipPartsSlotUiCtrl equipPartsSlotUiCtrl in _equipPartsSlotUiCtrls)
        {
            equipPartsSlotUiCtrl.Init();
        }

        if (_materialPartsCardUiCtrl)
        {
            _materialPartsCardUiCtrl.Init(new MaterialPartsCardUiInitData(this));
        }
    }

	protected override void InitEventHandler()
	{
        base.InitEventHandler();
        // Assigned rather than added, so only one screen at a time receives slot clicks and back
        // clicks.
        CvEventMgr.HandleClickEquipPartsSlotEvent = HandleClickEquipPartsSlotEvent;
        CvEventMgr.HandleClickBackBtEvent = this.HandleClickBackBtEvent;
    }

	public override void Uninit()
	{
        _materialPartsCardUiCtrl.Uninit();
        base.Uninit();
    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);
        // uiData must be a KaizinCardTrainingUiData: with any other type the cast gives null and
        // UpdateUi fails on its first read of _uiData.
        _uiData = uiData as KaizinCardTrainingUiData;
        UpdateUi();
    }

    public override void Activate()
    {
        base.Activate();
        _materialPartsCardUiCtrl.Activate();
        // The result panel is hidden on each activation, so it is shown only from the training
        // reply handler.
        _resultInfoUi.Deactivate();
    }
    
    public void UpdateUi()
	{
        KaizinCardDataCv targetKaizinCardDataCv = _uiData._ownedUiCtrl._targetKaizinCardDataCv;
        // The card's DB entry supplies equipPartsDbId, which decides each slot's category and the
        // maximum training exp.
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(targetKaizinCardDataCv._id);

        for (int slotIdx = 0; slotIdx < _equipPartsSlotUiCtrls.Count; slotIdx++)
        {
            EquipPartsSlotUiCtrl equipPartsSlotUiCtrl = _equipPartsSlotUiCtrls[slotIdx];
            long partsCategoryId = EquipPartsDbMgr.GetPartsCategoryId(kaizinCardDbData.equipPartsDbId, slotIdx);

            // A negative category id means the card has no part in this slot, so the slot is
            // hidden.
            if (partsCategoryId >= 0)
            {
                // Passes that slot's entry from _partsSocks, so the card must have a socket entry
                // for every slot whose category is not negative.
                equipPartsSlotUiCtrl.ActivateAndUpdateUi(slotIdx, kaizinCardDbData.equipPartsDbId, targetKaizinCardDataCv._partsSocks[slotIdx]);
            }
            else
            {
                equipPartsSlotUiCtrl.Deactivate();
            }
        }

        UpdateSelectedSlot();
        UpdateTrainingInfoUi();
	}

    public override void Deactivate()
    {
        if (_materialPartsCardUiCtrl)
        {
            _materialPartsCardUiCtrl.Deactivate();
        }

        if (_resultInfoUi)
        {
            _resultInfoUi.Deactivate();
        }

        base.Deactivate();
    }

    public override void Reset()
    {
        base.Reset();
        // Drops the previous reply's card so a reset screen holds no old result.
        _resultKaizinCardDataCv = null;
    }


    protected override void HandleEscapeKeyEvent()
	{
        base.HandleEscapeKeyEvent();

        // Escape leaves only when the root controller allows moving by escape key; otherwise only
        // the base handling runs.
        if (GetRootUiCtrl().CanMoveUiByEscapeKey() == true)
        {
            MoveToInventorySceneUi();
        }
    }

    private void HandleClickBackBtEvent(EventArgs eventArgs)
    {
        MoveToInventorySceneUi();
    }

    private void UpdateSelectedSlot()
    {
        foreach (GameObject selectedSlotSp in _selectedSlotSps)
        {
            selectedSlotSp.SetActive(false);
        }

        // The slot index has to be below the number of markers, otherwise this indexing throws.
        _selectedSlotSps[_uiData._ownedUiCtrl._trainingSlotIdx].SetActive(true);
        
        UpdateTrainingInfoUi();
    }

    private void UpdateTrainingInfoUi()
    {
        KaizinCardDataCv targetKaizinCardDataCv = _uiData._ownedUiCtrl._targetKaizinCardDataCv;
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(targetKaizinCardDataCv._id);

        int slotIndex = _uiData._ownedUiCtrl._trainingSlotIdx;
        // maxTrainingExp comes from the parts data shared by all slots of this card, not from the
        // slot itself.
        EquipPartsDataDb equipPartsDataDb = EquipPartsDbMgr.Instance.GetEquipPartsDataDb(kaizinCardDbData.equipPartsDbId);
        // A slot whose exp has reached the maximum hides the training button and shows a
        // completion message.
        if (targetKaizinCardDataCv._partsSocks[slotIndex]._exp >= equipPartsDataDb.maxTrainingExp)
        {
            _warningLb.text = CapDbMgr.GetCap("already_complete_training");
            _trainingBt.gameObject.SetActive(false);
        }
        else
        {
            _warningLb.text = CapDbMgr.GetCap("reset_equip_parts_after_evolve");
            _trainingBt.gameObject.SetActive(true);
        }

        List<PartsCardDataCv> selectedMaterialPartsCardDataCvList = _uiData._ownedUiCtrl._selectedMaterialPartsCardDataCvList;
        _materialPartsCardUiCtrl.UpdateUi(selectedMaterialPartsCardDataCvList);

        // Both costs come from the owning controller and depend on its current material selection.
        int reqMoney = _uiData._ownedUiCtrl.GetReqMoneyToTraining();
        _reqMoneyLb.text = reqMoney.ToString();

        int reqEnergy = _uiData._ownedUiCtrl.GetReqEnergyToTraining();
        _reqEnergyLb.text = reqEnergy.ToString();

        TopMenuUiDataCv topMenuUiDataCv = GetRootUiCtrl()._topMenuUiCtrl.GetTopMenuUiDataCv();
        // Money is read from the top menu data; HandleClickTrainingBt reads the same source for
        // its money check.
        long curJellyCount = topMenuUiDataCv._userDataCv._money;
        if (reqMoney > curJellyCount)
        {
            _reqMoneyLb.color = _notEnoughMoneyColor;
        }
        else
        {
            _reqMoneyLb.color = _enoughMoneyColor;
        }
        
        // Raw exp of the selected materials before the supporter adjustment.
        int exp = _uiData._ownedUiCtrl.GetExpByMatPartsCards();
        // The shown sum includes the supporter bonus on top of the raw part experience.
        exp = targetKaizinCardDataCv.GetTrainingExpBySupporter(exp);
        _sumExpLb.text = exp.ToString();

        EquipPartsDataDb trainequipPartsDataDb = EquipPartsDbMgr.Instance.GetEquipPartsDataDb(kaizinCardDbData.equipPartsDbId);
        // Remaining exp is floored at 0, e.g. a maximum of 1000 with current 1200 shows 0 rather
        // than -200.
        int reqExp = trainequipPartsDataDb.maxTrainingExp - targetKaizinCardDataCv._partsSocks[slotIndex]._exp;
        if (reqExp < 0)
        {
            reqExp = 0;
        }
        _remainExpLb.text = reqExp.ToString();

        // With nothing selected both buttons are hidden, overriding the earlier decision to show
        // the training button.
        if(!IsMaterialPartsCardsSelected())
        {
            _trainingBt.gameObject.SetActive(false);
            _resetBt.gameObject.SetActive(false);
        }
        else
        {
            // The training button keeps whatever the maximum exp check set above.
            _resetBt.gameObject.SetActive(true);
        }
    }

    public bool IsMaterialPartsCardsSelected()
    {
        return _uiData._ownedUiCtrl._selectedMaterialPartsCardDataCvList.Count > 0;
    }

    private void MoveToInventorySceneUi()
    {
        // Returns to the inventory scene with the card tab as the opening sub-screen.
        InventorySceneUiData inventorySceneUiData = new InventorySceneUiData(UiId.Inventory_KaizinCardUi);
        CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.InventorySceneUi, inventorySceneUiData);
        CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
    }
    
    private void HandleResTrainingKaizinCardEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ResTrainingKaizinCardEventArgs resTrainingKaizinCardEventArgs = eventArgs as ClCvEventMgr.ResTrainingKaizinCardEventArgs;
        // The reply's card becomes the new target after the result panel gets both the old and new
        // cards for comparison.
        _resultKaizinCardDataCv = resTrainingKaizinCardEventArgs._kaizinCardDataCv;
        // Asks the top menu to refresh once the reply arrives, so values it shows are read again.
        CvEventMgr.SendUpdateTopMenuUiEvent(null);
        // The result panel is re-initialised before each display.
        _resultInfoUi.Init();
        _resultInfoUi.ActivateAndUpdateUi(_uiData._ownedUiCtrl._targetKaizinCardDataCv, _resultKaizinCardDataCv);
        
        // Clearing before UpdateUi means the redraw shows no materials and hides both buttons.
        _uiData._ownedUiCtrl._selectedMaterialPartsCardDataCvList.Clear();
        _uiData._ownedUiCtrl.UpdateTargetKaizinCardData(this._resultKaizinCardDataCv);
        UpdateUi();
    }

    public void HandleClickEquipPartsSlotEvent(EventArgs eventArgs)
    {
        CvEventMgr.ClickEquipPartsSlotEventArgs clickEquipPartsSlotEventArgs = eventArgs as CvEventMgr.ClickEquipPartsSlotEventArgs;
        // The new index is stored on the owning controller; UpdateSelectedSlot then reads it back
        // for the marker and the info panel.
        _uiData._ownedUiCtrl.SetSelectedSlotIndex(clickEquipPartsSlotEventArgs._index);
        // Switching slots clears the materials because they were chosen for the previous slot's
        // category.
        _uiData._ownedUiCtrl.ResetMatCards();
        UpdateSelectedSlot();
    }

    public void HandleClickEmptyMaterialPartsCardUi()
    {
        // Opening the material selection is left to the owning controller.
        _uiData._ownedUiCtrl.MoveToMaterialPartsCardSelectUi();
    }

    public void HandleClickTrainingBt()
    {
        KaizinCardDataCv targetKaizinCardDataCv = _uiData._ownedUiCtrl._targetKaizinCardDataCv;
        if(targetKaizinCardDataCv == null)
        {
            ClientViewConst._soundMgrCtrl.OneShotPlay("system_errorbutton");
            return;
        }

        // Training stops here with an error sound when no target card or no materials are set, or
        // the slot's exp is already at maximum.
        if(_uiData._ownedUiCtrl._selectedMaterialPartsCardDataCvList.Count <= 0)
        {
            ClientViewConst._soundMgrCtrl.OneShotPlay("system_errorbutton");
            return;
        }

        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(targetKaizinCardDataCv._id);
        EquipPartsDataDb equipPartsDataDb = EquipPartsDbMgr.Instance.GetEquipPartsDataDb(kaizinCardDbData.equipPartsDbId);
        // Exp of the currently selected slot, compared with the same maximum used by
        // UpdateTrainingInfoUi.
        int curExp = targetKaizinCardDataCv._partsSocks[_uiData._ownedUiCtrl._trainingSlotIdx]._exp;

        if(curExp >= equipPartsDataDb.maxTrainingExp)
        {
            ClientViewConst._soundMgrCtrl.OneShotPlay("system_errorbutton");
            return;
        }

        int reqEnergy = _uiData._ownedUiCtrl.GetReqEnergyToTraining();
        // Energy values come from the client controller, while money comes from the top menu data.
        int maxEnergy = ClCvCommonInterface.Instance._clCtrl.GetMaxEnergy();
        // A cost above maximum energy can never be paid, so it gets its own message before the
        // current energy check.
        if (maxEnergy < reqEnergy)
        {
            ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(CapDbMgr.GetCap("NotEnough_Max_Energy"));
        }
        else if (ClCvCommonInterface.Instance._clCtrl.GetCurEnergy() < reqEnergy)
        {
            // The held count of item id 1 is passed to the shared not-enough-energy handling
            // together with the Train content type; no request is sent on this path.
            int count = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(1L);
            CommonMethod.ProcRaidFailedByNotEnoughEnergy(false, count, Entity.ContentType.Train);
        }
        else
        {
            int reqMoney = _uiData._ownedUiCtrl.GetReqMoneyToTraining();
            TopMenuUiDataCv topMenuUiDataCv = GetRootUiCtrl()._topMenuUiCtrl.GetTopMenuUiDataCv();
            long curJellyCount = topMenuUiDataCv._userDataCv._money;
            // Lack of money offers a move to the shop and nothing is sent; only when energy and
            // money both suffice is the request sent.
            if (reqMoney > curJellyCount)
            {
                List<BtData> btDataList = new List<BtData>();
                // Confirm moves to the shop through ClickConfirmBtCb; cancel has no callback.
                btDataList.Add(new BtData("confirm", ClickConfirmBtCb));
                btDataList.Add(new BtData("cancel", null));
                MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, CapDbMgr.GetCap("not_enough_money_and_go_to_shop"), btDataList);

                CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(msgPopUpUiData));
                return;
            }

            // The request identifies the card and materials by their no values, not DB ids, and
            // carries the selected slot index.
            long kaizinCardNo = targetKaizinCardDataCv._no;
            List<long> partsCardNos = new List<long>();
            foreach (PartsCardDataCv partsCardDataCv in _uiData._ownedUiCtrl._selectedMaterialPartsCardDataCvList)
            {
                partsCardNos.Add(partsCardDataCv._no);
            }
            ClientViewConst._soundMgrCtrl.OneShotPlay("system_enhance");
            ClCvEventMgr.ReqTrainingKaizinCardEventArgs reqTrainingKaizinCardEventArgs = new ClCvEventMgr.ReqTrainingKaizinCardEventArgs(kaizinCardNo, partsCardNos, _uiData._ownedUiCtrl._trainingSlotIdx);
            // The screen changes only when the reply reaches HandleResTrainingKaizinCardEvent; the
            // click itself changes no state here.
            ClCvEventMgr.SendReqTrainingKaizinCardEvent(HandleResTrainingKaizinCardEvent, reqTrainingKaizinCardEventArgs);
        }
    }

    public void HandleClickResetBt()
    {
        _uiData._ownedUiCtrl._selectedMaterialPartsCardDataCvList.Clear();
        // Re-entering with the same data redraws every part of the screen after the selection is
        // cleared.
        ActivateAndUpdateAfterMove(_uiData);
    }

    public void HandleClickEquipPartsBt()
    {
        // Opens the equip parts scene for the current target card.
        CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardEquipPartsSceneUi, new KaizinCardEquipPartsSceneUiData(_uiData._ownedUiCtrl._targetKaizinCardDataCv));
        CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
    }

    private void ClickConfirmBtCb()
    {
        // Opens the shop item screen on the money category.
        ShopSceneUiData shopSceneUiData = new ShopSceneUiData(UiId.Shop_ItemUi, new ShopItemUiData(ShopItemCategoryView.MoneyView));
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, shopSceneUiData));
    }

    protected override void InitForTest()
	{
        // Adds nothing beyond the base test setup.
        base.InitForTest();
    }
}
