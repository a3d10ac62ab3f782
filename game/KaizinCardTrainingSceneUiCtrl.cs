/*
 * Holds the state of the kaizin card training scene: the target card, the chosen training slot and
 * the selected material parts cards. It moves between the training UI and the material selection
 * UI as child screens. Required energy, money and experience are each summed from one
 * parts-database field over the selected materials. The material list is replaced as a whole when
 * returning from selection and cleared on Reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class KaizinCardTrainingSceneUiCtrl : SceneUiCtrl
{
    // instance variables.
    private KaizinCardTrainingSceneUiData _uiData = null;

    public KaizinCardDataCv _targetKaizinCardDataCv { get; private set; }
    public int _trainingSlotIdx { get; private set; }
    /// <summary>
    /// Created once in Awake and afterwards only cleared or refilled, so the same list instance
    /// stays referenced.
    /// </summary>
    public List<PartsCardDataCv> _selectedMaterialPartsCardDataCvList { get; private set; }
    
	private void Awake()
	{
        AwakeUi(UiId.KaizinCardTrainingSceneUi);
        _selectedMaterialPartsCardDataCvList = new List<PartsCardDataCv>();
    }
    
	public override void Init(IUiInitData initData = null)
	{
        base.Init(initData);
        // The training slot index restarts at 0 on every Init.
        SetSelectedSlotIndex(0);
	}

    protected override void InitEventHandler()
    {
        base.InitEventHandler();

    }
    
	public override void Uninit()
	{
        base.Uninit();
    }

    public override void Activate()
    {
        base.Activate();
        // All child UIs start hidden; ActivateAndUpdateAfterMove then moves to the training UI.
        foreach (UiCtrl uiCtrl in _uiCtrlDic.Values)
        {
            uiCtrl.Deactivate();
        }

    }

	public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);

        _uiData = uiData as KaizinCardTrainingSceneUiData;
        // If the data is not a KaizinCardTrainingSceneUiData, the previous target card is kept.
        if(_uiData != null) _targetKaizinCardDataCv = _uiData._kaizinCardDataCv;

        MoveUi(UiId.KaizinCardTrainingScene_TrainingUi, new KaizinCardTrainingUiData(this));
    }

    public override void Deactivate()
    {
		foreach (UiCtrl uiCtrl in _uiCtrlDic.Values)
		{
			uiCtrl.Deactivate();
		}

		base.Deactivate();
    }
    
    public override void Reset()
    {
        base.Reset();
        _targetKaizinCardDataCv = null;
        ResetMatCards();
        _uiData = null;
    }

    public void ResetMatCards()
    {
        _selectedMaterialPartsCardDataCvList.Clear();
    }

    public void SetSelectedSlotIndex(int idx)
    {
        this._trainingSlotIdx = idx;
    }

    public int GetReqEnergyToTraining()
    {
        int requiredEnergy = 0;

        // An empty selection gives 0; for example, two cards with trainingEnergy 5 and 8 need 13.
        foreach (PartsCardDataCv partsCardDataCv in _selectedMaterialPartsCardDataCvList)
        {
            PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(partsCardDataCv._id);
            requiredEnergy += partsCardDataDb.trainingEnergy;
        }

        return requiredEnergy;
    }

    public int GetReqMoneyToTraining()
    {
        int requiredMoney = 0;
        // The money cost is the sum of the selected cards' sell prices.
        foreach (PartsCardDataCv partsCardDataCv in _selectedMaterialPartsCardDataCvList)
        {
            PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(partsCardDataCv._id);
            requiredMoney += partsCardDataDb.sellPrice;
        }
        return requiredMoney;
    }

    public int GetExpByMatPartsCards()
    {
        int trainingExp = 0;

        foreach (PartsCardDataCv partsCardDataCv in _selectedMaterialPartsCardDataCvList)
        {
            PartsCardDataDb partsCardDataDb = PartsCardDbMgr.Instance.GetPartsCardDataDb(partsCardDataCv._id);
            trainingExp += partsCardDataDb.trainingExp;
        }

        return trainingExp;
    }

    public void MoveToMaterialPartsCardSelectUi()
    {
        List<long> selectedPartsCardNos = new List<long>();

        foreach (PartsCardDataCv partsCardDataCv in _selectedMaterialPartsCardDataCvList)
        {
            selectedPartsCardNos.Add(partsCardDataCv._no);
        }

        // The category offered for selection comes from the target card's equip-parts entry at the
        // current slot, so a target card must be set first.
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_targetKaizinCardDataCv._id);
        int partsCategoryId = (int)EquipPartsDbMgr.GetPartsCategoryId(kaizinCardDbData.equipPartsDbId, _trainingSlotIdx);

        MoveUi(UiId.KaizinCardTrainingScene_SelectMatUi, new MaterialPartsCardSelectUiData(this, _targetKaizinCardDataCv, PartsCardDbMgr.GetPartsCategory(partsCategoryId), selectedPartsCardNos));
    }

    public bool IsSelectedMaterialPartsCard(long partsCardNo)
    {
        // Matches by card number _no rather than by reference.
        int extCardDataIdxInList = _selectedMaterialPartsCardDataCvList.FindIndex(delegate(PartsCardDataCv tempCardDataCv) { return tempCardDataCv._no == partsCardNo; });

        if (extCardDataIdxInList == -1)
        {
            return false;
        }
        return true;
    }

    public void MoveToTrainingUi(List<PartsCardDataCv> selectedMaterialPartsCardDataCvList)
    {
        // Copies the given cards into the existing list instead of keeping the caller's list, so
        // later changes to that list leave the selection alone.
        _selectedMaterialPartsCardDataCvList.Clear();
        _selectedMaterialPartsCardDataCvList.AddRange(selectedMaterialPartsCardDataCvList);
        MoveToTrainingUi();
    }

    public void MoveToTrainingUi()
    {
        MoveUi(UiId.KaizinCardTrainingScene_TrainingUi, new KaizinCardTrainingUiData(this));
    }

    public void UpdateTargetKaizinCardData(KaizinCardDataCv cardDataCv)
    {
        // Replaces the target card without touching the selected materials or the slot.
        _targetKaizinCardDataCv = cardDataCv;
    }

    protected override void InitForTest()
	{
        // The test setup initialises only and does not activate.
        base.InitForTest();
        Init();
    }
}

/// <summary>
/// Data passed when entering the training scene, giving the card to train.
/// </summary>
public class KaizinCardTrainingSceneUiData : IUiData
{
    public KaizinCardDataCv _kaizinCardDataCv;

    public KaizinCardTrainingSceneUiData(KaizinCardDataCv kaizinCardDataCv)
    {
		_kaizinCardDataCv = kaizinCardDataCv;
	}
}
