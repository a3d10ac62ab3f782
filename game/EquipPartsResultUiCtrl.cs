/*
 * Shows the before-and-after result of equipping a parts card onto a Kaizin card: the card's
 * thumbnail and name, plus each of up to three sockets with its category icon, old amount and new
 * amount. ActivateAndUpdateUi loads a sound effect, binds five materials to its resource slots 0
 * to 4, and then fills the labels. Deactivate unloads that effect, so each activation is paired
 * with one unload. Init must run first, because UpdateUi uses the thumbnail controller that Init
 * looks up.
 */
using UnityEngine;

public class EquipPartsResultUiCtrl : UiCtrl {
	/// <summary>
	/// Prefab slot whose object carries the thumbnail controller that Init fetches.
	/// </summary>
	public PrefabSlot _KaizinCardThumbUiPs;
	private KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl;
	
	public UILabel _nameLb;
	
	public GameObject _slot1Ui;
	public UISprite _slot1Sp;
	public UILabel _sourceSlot1Lb;
	public UILabel _targetSlot1Lb;
	
	public GameObject _slot2Ui;
	public UISprite _slot2Sp;
	public UILabel _sourceSlot2Lb;
	public UILabel _targetSlot2Lb;
	
	public GameObject _slot3Ui;
	public UISprite _slot3Sp;
	public UILabel _sourceSlot3Lb;
	public UILabel _targetSlot3Lb;
	
	/// <summary>
	/// Effect loaded on every ActivateAndUpdateUi call and released in Deactivate.
	/// </summary>
	private SfxContainer _enhancedSuccess;
	
	public override void Init(IUiInitData initData = null) {
		base.Init(initData);
		
		// The null check means the thumbnail controller is looked up and initialised only on the
		// first Init, so callers can call Init before every activation.
		if (_kaizinCardThumbUiCtrl == null) {
			_kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
			_kaizinCardThumbUiCtrl.Init(null);
		}
	}
	
	public void ActivateAndUpdateUi(KaizinCardDataCv sourceKaizinCardDataCv, KaizinCardDataCv enhancedKaizinCardDataCv) {
		Activate();
		
		_enhancedSuccess = SfxManager.instance.LoadSfxBySfxId("Eolution_BuildUp");
		
		// The five materials go into resource slots 0 to 4 of the effect in the order listed, and
		// all of them are bound before the labels are filled.
		Material enhancedSuccessBase = RbResources.Instance.Load(ResourcesDbMgr.GetPath("equip_success_1_mat"), typeof(Material), false) as Material;
		_enhancedSuccess.SetResourceSlot(0, enhancedSuccessBase);
		
		Material enhancedSuccess1 = RbResources.Instance.Load(ResourcesDbMgr.GetPath("equip_success_2_mat"), typeof(Material), false) as Material;
		_enhancedSuccess.SetResourceSlot(1, enhancedSuccess1);
		
		Material enhancedSuccess2 = RbResources.Instance.Load(ResourcesDbMgr.GetPath("equip_success_3_mat"), typeof(Material), false) as Material;
		_enhancedSuccess.SetResourceSlot(2, enhancedSuccess2);
		
		Material enhancedSuccess3 = RbResources.Instance.Load(ResourcesDbMgr.GetPath("equip_success_4_mat"), typeof(Material), false) as Material;
		_enhancedSuccess.SetResourceSlot(3, enhancedSuccess3);
		
		Material enhancedSuccessLight = RbResources.Instance.Load(ResourcesDbMgr.GetPath("equip_success_up_mat"), typeof(Material), false) as Material;
		_enhancedSuccess.SetResourceSlot(4, enhancedSuccessLight);
		
		UpdateUi(sourceKaizinCardDataCv, enhancedKaizinCardDataCv);
	}
	
	public override void Deactivate() {
		base.Deactivate();
		
		SfxManager.instance.UnloadSfx(_enhancedSuccess);
	}
	
	public void UpdateUi(KaizinCardDataCv sourceKaizinCardDataCv, KaizinCardDataCv resultKaizinCardDataCv) {
		// The name, thumbnail and socket categories all come from the source card's _id; the
		// result card is read only for its socket amounts.
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(sourceKaizinCardDataCv._id);
		EquipPartsDataDb equipPartsDataDb = EquipPartsDbMgr.Instance.GetEquipPartsDataDb(kaizinCardDbData.equipPartsDbId);
		
		_kaizinCardThumbUiCtrl.UpdateUi(sourceKaizinCardDataCv._id);
		
		_nameLb.text = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
		
		// Each of the three blocks pairs slotNCategory with socket index N-1 of both cards, so
		// slot2Category goes with _partsSocks[1]. A category that resolves to InvalidCat hides
		// that row without reading either card's socket.
		PartsCategory partsCat = PartsCategoryDbMgr.GetPartsCategory(equipPartsDataDb.slot1Category);
		if (partsCat != PartsCategory.InvalidCat) {
			PartsCategoryDataDb partsCategoryDataDb = PartsCategoryDbMgr.Instance.GetPartsCategoryDataDb(equipPartsDataDb.slot1Category);
			PartsSockCv sourcePartsSockCv = sourceKaizinCardDataCv._partsSocks[0];
			PartsSockCv resultPartsSockCv = resultKaizinCardDataCv._partsSocks[0];
			
			_slot1Sp.spriteName = partsCategoryDataDb.thumbIconSpName;
			UpdateStat(_sourceSlot1Lb, _targetSlot1Lb, sourcePartsSockCv, resultPartsSockCv);
			_slot1Ui.gameObject.SetActive(true);
		} else {
			// The valid branch turns the slot back on, so a hidden slot shows again when the window
			// is reused.
			_slot1Ui.gameObject.SetActive(false);
		}
		
		partsCat = PartsCategoryDbMgr.GetPartsCategory(equipPartsDataDb.slot2Category);
		if (partsCat != PartsCategory.InvalidCat) {
			PartsCategoryDataDb partsCategoryDataDb = PartsCategoryDbMgr.Instance.GetPartsCategoryDataDb(equipPartsDataDb.slot2Category);
			PartsSockCv sourcePartsSockCv = sourceKaizinCardDataCv._partsSocks[1];
			PartsSockCv resultPartsSockCv = resultKaizinCardDataCv._partsSocks[1];
			
			_slot2Sp.spriteName = partsCategoryDataDb.thumbIconSpName;
			UpdateStat(_sourceSlot2Lb, _targetSlot2Lb, sourcePartsSockCv, resultPartsSockCv);
			_slot2Ui.gameObject.SetActive(true);
		} else {
			_slot2Ui.gameObject.SetActive(false);
		}
		
		partsCat = PartsCategoryDbMgr.GetPartsCategory(equipPartsDataDb.slot3Category);
		if (partsCat != PartsCategory.InvalidCat) {
			PartsCategoryDataDb partsCategoryDataDb = PartsCategoryDbMgr.Instance.GetPartsCategoryDataDb(equipPartsDataDb.slot3Category);
			PartsSockCv sourcePartsSockCv = sourceKaizinCardDataCv._partsSocks[2];
			PartsSockCv resultPartsSockCv = resultKaizinCardDataCv._partsSocks[2];
			
			_slot3Sp.spriteName = partsCategoryDataDb.thumbIconSpName;
			UpdateStat(_sourceSlot3Lb, _targetSlot3Lb, sourcePartsSockCv, resultPartsSockCv);
			_slot3Ui.gameObject.SetActive(true);
		} else {
			_slot3Ui.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The source label gets the old amount. The target label gets a caption built from the new
	/// amount and the difference: yellow when the amount rose or stayed the same, red when it fell.
	/// For example, 10 to 14 gives diff 4 and yellow; 10 to 7 gives diff -3 and red.
	/// </summary>
	private void UpdateStat(UILabel srcLb, UILabel targetLb, PartsSockCv srcPartsSockCv, PartsSockCv targetPartsSockCv) {
		int diff = targetPartsSockCv._amt - srcPartsSockCv._amt;
		
		srcLb.text = srcPartsSockCv._amt.ToString();
		
		if (diff >= 0) {
			targetLb.text = CapDbMgr.GetCap("value_and_plus_value", targetPartsSockCv._amt, diff);
			targetLb.color = Color.yellow;
		} else {
			targetLb.text = CapDbMgr.GetCap("strike_record", targetPartsSockCv._amt, diff);
			targetLb.color = Color.red;
		}
	}
	
	/// <summary>
	/// Both buttons only deactivate, which also unloads the effect loaded on activation.
	/// </summary>
	public void HandleClickConfirmBt() {
		Deactivate();
	}
	
	public void HandleClickCloseBtEvent() {
		Deactivate();
	}
}
