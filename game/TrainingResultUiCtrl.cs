/*
 * Shows a training result popup: activation loads a success effect with five materials, then fills
 * a card thumb, a name and up to three slot rows. Each slot row gives the source and result card's
 * socket exp as a percent of the parts' max training exp. Init has to run before any update,
 * because it sets up the thumb controller that UpdateUi draws with. Deactivate, which both button
 * handlers call, hides the popup and unloads the effect loaded on activation.
 */
using UnityEngine;

/// <summary>
/// Training result popup: the card's slot progress before and after, with a success effect.
/// </summary>
public class TrainingResultUiCtrl : UiCtrl
{
	/// <summary>
	/// Prefab slot whose object carries the KaizinCardThumbUiCtrl that Init fetches and
	/// initialises.
	/// </summary>
	public PrefabSlot _KaizinCardThumbUiPs;

	/// <summary>
	/// Stays null until the first Init, and UpdateUi dereferences it, so Init must come before any
	/// activation.
	/// </summary>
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
	/// Loaded again on each ActivateAndUpdateUi call and released in Deactivate, so activations and
	/// deactivations are expected to come in pairs.
	/// </summary>
	private SfxContainer _enhancedSuccess;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		// The thumb controller is looked up and initialised only once, however often Init runs.
		if (_kaizinCardThumbUiCtrl == null)
		{
			_kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
			_kaizinCardThumbUiCtrl.Init();
		}
	}

	/// <summary>
	/// Activates first, then loads the effect and its materials, and only then fills the labels;
	/// both cards go unchanged to UpdateUi.
	/// </summary>
	public void ActivateAndUpdateUi(KaizinCardDataCv sourceKaizinCardDataCv, KaizinCardDataCv enhancedKaizinCardDataCv)
	{
		Activate();
		// The effect gets five materials in slots 0 to 4 and is unloaded again in Deactivate.
		_enhancedSuccess = SfxManager.instance.LoadSfxBySfxId("Eolution_BuildUp");
		Material material = RbResources.Instance.Load(ResourcesDbMgr.GetPath("training_success_01_mat"), typeof(Material)) as Material;
		_enhancedSuccess.SetResourceSlot(0, material);
		Material material2 = RbResources.Instance.Load(ResourcesDbMgr.GetPath("training_success_02_mat"), typeof(Material)) as Material;
		_enhancedSuccess.SetResourceSlot(1, material2);
		Material material3 = RbResources.Instance.Load(ResourcesDbMgr.GetPath("training_success_03_mat"), typeof(Material)) as Material;
		_enhancedSuccess.SetResourceSlot(2, material3);
		Material material4 = RbResources.Instance.Load(ResourcesDbMgr.GetPath("training_success_04_mat"), typeof(Material)) as Material;
		_enhancedSuccess.SetResourceSlot(3, material4);
		Material material5 = RbResources.Instance.Load(ResourcesDbMgr.GetPath("training_success_up_mat"), typeof(Material)) as Material;
		_enhancedSuccess.SetResourceSlot(4, material5);
		UpdateUi(sourceKaizinCardDataCv, enhancedKaizinCardDataCv);
	}

	public override void Deactivate()
	{
		base.Deactivate();
		// Runs after the base deactivation, so closing by either button also releases the effect.
		SfxManager.instance.UnloadSfx(_enhancedSuccess);
	}

	/// <summary>
	/// Name, thumb and slot categories all come from the source card's data; the result card
	/// supplies only the after value of each socket's exp.
	/// </summary>
	public void UpdateUi(KaizinCardDataCv sourceKaizinCardDataCv, KaizinCardDataCv resultKaizinCardDataCv)
	{
		// The equip parts row found through the source card decides which of the three slots show,
		// and it supplies their shared max exp.
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(sourceKaizinCardDataCv._id);
		EquipPartsDataDb equipPartsDataDb = EquipPartsDbMgr.Instance.GetEquipPartsDataDb(kaizinCardDbData.equipPartsDbId);
		_kaizinCardThumbUiCtrl.UpdateUi(sourceKaizinCardDataCv._id);
		_nameLb.text = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
		// Every slot's percentage is measured against the same maxTrainingExp.
		int maxTrainingExp = equipPartsDataDb.maxTrainingExp;
		// The category read here only decides whether slot 1 shows; its icon comes from the
		// category row fetched inside the branch.
		PartsCategory partsCategory = PartsCategoryDbMgr.GetPartsCategory(equipPartsDataDb.slot1Category);
		// Slot n reads socket n-1 on both cards; a slot whose category is InvalidCat is hidden and
		// its socket is not read.
		if (partsCategory != PartsCategory.InvalidCat)
		{
			PartsCategoryDataDb partsCategoryDataDb = PartsCategoryDbMgr.Instance.GetPartsCategoryDataDb(equipPartsDataDb.slot1Category);
			PartsSockCv partsSockCv = sourceKaizinCardDataCv._partsSocks[0];
			PartsSockCv partsSockCv2 = resultKaizinCardDataCv._partsSocks[0];
			_slot1Ui.gameObject.SetActive(true);
			_slot1Sp.spriteName = partsCategoryDataDb.thumbIconSpName;
			// Example: 300 exp out of a max of 1200 shows as 25 through the "percent" caption.
			_sourceSlot1Lb.text = CapDbMgr.GetCap("percent", RbMath.GetPercent(partsSockCv._exp, maxTrainingExp));
			_targetSlot1Lb.text = CapDbMgr.GetCap("percent", RbMath.GetPercent(partsSockCv2._exp, maxTrainingExp));
		}
		else
		{
			// Hidden slots are turned back on above when a later card's slot is valid.
			_slot1Ui.gameObject.SetActive(false);
		}
		// Slot 2 follows the slot 1 pattern, reading socket 1 on both cards.
		partsCategory = PartsCategoryDbMgr.GetPartsCategory(equipPartsDataDb.slot2Category);
		if (partsCategory != PartsCategory.InvalidCat)
		{
			PartsCategoryDataDb partsCategoryDataDb2 = PartsCategoryDbMgr.Instance.GetPartsCategoryDataDb(equipPartsDataDb.slot2Category);
			PartsSockCv partsSockCv3 = sourceKaizinCardDataCv._partsSocks[1];
			PartsSockCv partsSockCv4 = resultKaizinCardDataCv._partsSocks[1];
			_slot2Ui.gameObject.SetActive(true);
			_slot2Sp.spriteName = partsCategoryDataDb2.thumbIconSpName;
			_sourceSlot2Lb.text = CapDbMgr.GetCap("percent", RbMath.GetPercent(partsSockCv3._exp, maxTrainingExp));
			_targetSlot2Lb.text = CapDbMgr.GetCap("percent", RbMath.GetPercent(partsSockCv4._exp, maxTrainingExp));
		}
		else
		{
			_slot2Ui.gameObject.SetActive(false);
		}
		// Slot 3 follows the same pattern, reading socket 2 on both cards.
		partsCategory = PartsCategoryDbMgr.GetPartsCategory(equipPartsDataDb.slot3Category);
		if (partsCategory != PartsCategory.InvalidCat)
		{
			PartsCategoryDataDb partsCategoryDataDb3 = PartsCategoryDbMgr.Instance.GetPartsCategoryDataDb(equipPartsDataDb.slot3Category);
			PartsSockCv partsSockCv5 = sourceKaizinCardDataCv._partsSocks[2];
			PartsSockCv partsSockCv6 = resultKaizinCardDataCv._partsSocks[2];
			_slot3Ui.gameObject.SetActive(true);
			_slot3Sp.spriteName = partsCategoryDataDb3.thumbIconSpName;
			_sourceSlot3Lb.text = CapDbMgr.GetCap("percent", RbMath.GetPercent(partsSockCv5._exp, maxTrainingExp));
			_targetSlot3Lb.text = CapDbMgr.GetCap("percent", RbMath.GetPercent(partsSockCv6._exp, maxTrainingExp));
		}
		else
		{
			_slot3Ui.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Confirm and close do the same thing: both only deactivate, and neither passes any result on.
	/// </summary>
	public void HandleClickConfirmBt()
	{
		Deactivate();
	}

	public void HandleClickCloseBtEvent()
	{
		Deactivate();
	}
}
