/*
 * Owns the state shared by the equip-parts screens: the target card, the selected socket index and
 * the chosen parts card. Child UIs read this state through KaizinCardEquipPartsUiData, which
 * carries this controller. Opening the scene takes the card from the scene data and moves to the
 * equip-parts UI. Choosing a slot moves to the parts selection UI filtered by that slot's
 * category, and picking a card there comes back through MoveToEquipPartsUi.
 */
using UnityEngine;

public class KaizinCardEquipPartsSceneUiCtrl : SceneUiCtrl {
	/// <summary>
	/// Private setters mean children change this state only through the methods below.
	/// </summary>
	public KaizinCardDataCv _targetKaizinCardDataCv { get; private set; }
	public int _trainingSlotIdx { get; private set; }
	public PartsCardDataCv _selectedEquipPartsCardDataCv { get; private set; }
	
	private KaizinCardEquipPartsSceneUiData _uiData;

	void Awake() {
		AwakeUi(UiId.KaizinCardEquipPartsSceneUi);
		
		ResetSelectedMaterialPartsCardData();
	}
	
	public override void Init(IUiInitData initData = null) {
		base.Init(initData);
		// Each Init starts with the first socket selected.
		SetSelectedSlotIndex(0);
	}
	
	protected override void InitEventHandler() {
		base.InitEventHandler();
	}
	
	public override void Uninit() {
		base.Uninit();
	}
	
	public override void Activate() {
		base.Activate();
		
		// Every child UI is hidden so that only the one MoveUi opens afterwards stays visible.
		foreach (UiCtrl uiCtrl in _uiCtrlDic.Values) {
			uiCtrl.Deactivate();
		}
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData) {
		base.ActivateAndUpdateAfterMove(uiData);
		
		// Data of another type leaves the previously stored target card unchanged.
		_uiData = uiData as KaizinCardEquipPartsSceneUiData;
		if (_uiData != null) {
			_targetKaizinCardDataCv = _uiData._kaizinCardDataCv;
		}
		
		MoveUi(UiId.KaizinCardEquipPartsScene_EquipPartsUi,
			new KaizinCardEquipPartsUiData(this));
	}
	
	// deactivate all ui
	public override void Deactivate() {
		// Children are deactivated before the base scene.
		foreach (UiCtrl uiCtrl in _uiCtrlDic.Values) {
			uiCtrl.Deactivate();
		}
		base.Deactivate();
	}
	
	// reset all ui state
	public override void Reset() {
		base.Reset();
		
		_targetKaizinCardDataCv = null;
		ResetSelectedMaterialPartsCardData();
		_uiData = null;
	}
	
	public void SetSelectedSlotIndex(int idx) {
		_trainingSlotIdx = idx;
	}
	
	public void MoveToMaterialPartsCardSelectUi() {
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_targetKaizinCardDataCv._id);
		EquipPartsDataDb equipPartsDataDb = EquipPartsDbMgr.Instance.GetEquipPartsDataDb(kaizinCardDbData.equipPartsDbId);
		
		// Slot index 0, 1 or 2 maps to slot1, slot2 or slot3Category; any other index passes -1 to
		// the selection UI.
		int selectCat = -1;
		switch (_trainingSlotIdx) {
		case 0:
			selectCat = equipPartsDataDb.slot1Category;
			break;
			
		case 1:
			selectCat = equipPartsDataDb.slot2Category;
			break;

		case 2:
			selectCat = equipPartsDataDb.slot3Category;
			break;
		}
		
		MoveUi(UiId.KaizinCardEquipPartsScene_SelectPartsUi, new EquipPartsCardSelectUiData(this, selectCat));
	}
	
	/// <summary>
	/// Stores the chosen parts card, then returns to the equip-parts UI, which reads it from this
	/// controller.
	/// </summary>
	public void MoveToEquipPartsUi(PartsCardDataCv selectedEquipPartsCardDataCv) {
		_selectedEquipPartsCardDataCv = selectedEquipPartsCardDataCv;
		MoveToEquipPartsUi();
	}
	
	public void MoveToEquipPartsUi() {
		MoveUi(UiId.KaizinCardEquipPartsScene_EquipPartsUi, new KaizinCardEquipPartsUiData(this));
	}
	
	public void UpdateTargetKaizinCardData(KaizinCardDataCv cardDataCv) {
		_targetKaizinCardDataCv = cardDataCv;
	}
	
	public void ResetSelectedMaterialPartsCardData() {
		_selectedEquipPartsCardDataCv = null;
	}

	protected override void InitForTest() {
		base.InitForTest();
		Init();
	}
}
