/*
 * Fills up to three evolution material slots. UpdateUi copies the six caller lists into lists this
 * object owns. It then gets the base card selected in the enhance scene through the init data and
 * takes the material ids from the evolution record. Each slot is filled by UpdateKaizinCardSlotUi,
 * which picks a card, parts or normal-item display from the category of the material id. Init must
 * run with an EvolveMaterialCardUiInitData before UpdateUi, because UpdateUi reads _initData.
 * ShowEquipUi can afterwards lay equip or lock markers over the slots, and Reset empties the
 * copied lists.
 */
using System.Collections.Generic;

public class EvolveMaterialUiCtrl : UiCtrl
{
	/// <summary>
	/// Slots are filled in order from matId1, matId2 and matId3 of the evolution record; slot 1 is
	/// always passed false for the master evolve item flag.
	/// </summary>
	public EvolveMaterialSlotUiCtrl			_materilKaizinCardSlot1;
	public EvolveMaterialSlotUiCtrl			_materilKaizinCardSlot2;
	public EvolveMaterialSlotUiCtrl			_materilKaizinCardSlot3;

	private EvolveMaterialCardUiInitData _initData;
	/// <summary>
	/// Owned copies of the per-slot candidate lists: element 0 is the card or part shown and Count
	/// is passed as the owned count.
	/// </summary>
	private List<KaizinCardDataCv>	_mat1CardDataCvList = new List<KaizinCardDataCv>();
	private List<KaizinCardDataCv>	_mat2CardDataCvList = new List<KaizinCardDataCv>();
	private List<KaizinCardDataCv>	_mat3CardDataCvList = new List<KaizinCardDataCv>();
	private List<PartsCardDataCv>	_mat1PartsDataCvList = new List<PartsCardDataCv>();
	private List<PartsCardDataCv>	_mat2PartsDataCvList = new List<PartsCardDataCv>();
	private List<PartsCardDataCv>	_mat3PartsDataCvList = new List<PartsCardDataCv>();

	public override void Init(IUiInitData initData=null)
	{
		base.Init(initData);
		_initData = initData as EvolveMaterialCardUiInitData;

		_materilKaizinCardSlot1.Init();
		_materilKaizinCardSlot2.Init();
		_materilKaizinCardSlot3.Init();
	}

	public void UpdateUi(EvolutionDbData evolutionDbData,
						List<KaizinCardDataCv> mat1CardDataCvList, List<KaizinCardDataCv> mat2CardDataCvList, List<KaizinCardDataCv> mat3CardDataCvList,
						List<PartsCardDataCv> mat1PartsDataCvList, List<PartsCardDataCv> mat2PartsDataCvList, List<PartsCardDataCv> mat3PartsDataCvList,
						int mat1ReqCount, int mat2ReqCount, int mat3ReqCount,
						int curMasterEvolveItemCount, bool isMasterEvolveItem2, bool isMasterEvolveItem3)
	{
		//ローカル変数に退避しておく（参照ではなくする）
		_mat1CardDataCvList.Clear();		_mat1CardDataCvList.AddRange(mat1CardDataCvList);
		_mat2CardDataCvList.Clear();		_mat2CardDataCvList.AddRange(mat2CardDataCvList);
		_mat3CardDataCvList.Clear();		_mat3CardDataCvList.AddRange(mat3CardDataCvList);
		_mat1PartsDataCvList.Clear();		_mat1PartsDataCvList.AddRange(mat1PartsDataCvList);
		_mat2PartsDataCvList.Clear();		_mat2PartsDataCvList.AddRange(mat2PartsDataCvList);
		_mat3PartsDataCvList.Clear();		_mat3PartsDataCvList.AddRange(mat3PartsDataCvList);

		KaizinCardDataCv kaizinCardDataCv = _initData._kaiziCardEnhanceSceneUiCtrl._evolveSelectedCardData._evolveBaseCardDataCv;
		// -1 means no base card is selected, and in that case UpdateKaizinCardSlotUi clears every
		// slot.
		int baseCardId = -1; if(kaizinCardDataCv != null) { baseCardId = kaizinCardDataCv._id; }

		int mat1Id = -1;
		int mat2Id = -1;
		int mat3Id = -1;
		// Material ids stay -1 without a base card or an evolution record; a -1 id is treated as
		// card material.
		if(baseCardId != -1 && evolutionDbData != null)
		{
			mat1Id = evolutionDbData.matId1;
			mat2Id = evolutionDbData.matId2;
			mat3Id = evolutionDbData.matId3;
		}

		//各素材の更新
		UpdateKaizinCardSlotUi(_materilKaizinCardSlot1, baseCardId, evolutionDbData, mat1Id, _mat1CardDataCvList, _mat1PartsDataCvList, mat1ReqCount, curMasterEvolveItemCount, false);
		UpdateKaizinCardSlotUi(_materilKaizinCardSlot2, baseCardId, evolutionDbData, mat2Id, _mat2CardDataCvList, _mat2PartsDataCvList, mat2ReqCount, curMasterEvolveItemCount, isMasterEvolveItem2);
		UpdateKaizinCardSlotUi(_materilKaizinCardSlot3, baseCardId, evolutionDbData, mat3Id, _mat3CardDataCvList, _mat3PartsDataCvList, mat3ReqCount, curMasterEvolveItemCount, isMasterEvolveItem3);
	}

	/// <summary>
	/// Picks the slot display from the material id. A base card id of -1 clears the slot. Category
	/// 1, or an id of -1, gives a card slot, category 2 a parts slot and category 0 a normal-item
	/// slot; any other category clears the slot. A null evolution record also clears the slot in
	/// each of these branches. reqNormId, reqNormCnt and the master item count are handed to the
	/// slot unchanged.
	/// </summary>
	public void UpdateKaizinCardSlotUi(EvolveMaterialSlotUiCtrl materilKaizinCardSlot, int baseCardId, EvolutionDbData evolutionDbData, int materialId,
										List<KaizinCardDataCv> matCardDataCvList, List<PartsCardDataCv> matPartsDataCvList,
										int matReqCount, int curMasterEvolveItemCount, bool isMasterEvolveItem)
	{
		if(baseCardId == -1)
		{
			materilKaizinCardSlot.ClearSlot();
		}
		else if(materialId == -1 || ClientCommonFunc.GetItemCategoryType(materialId) == 1)
		{//カード素材
			int matCardId = materialId;
			// Example: with matId2 = -1 and base card 1200, the slot is given 1200 as its material
			// card id.
			if(materialId == -1) { matCardId = baseCardId; }

			if(evolutionDbData != null)
			{
				// Only the first candidate is displayed; an empty list passes null with a count of
				// 0.
				KaizinCardDataCv matCardDataCv = matCardDataCvList.Count > 0 ? matCardDataCvList[0] : null;
				materilKaizinCardSlot.ActivateAndUpdateUi(matCardDataCv, matCardDataCvList.Count, matReqCount, baseCardId, matCardId,
														evolutionDbData.reqNormId, evolutionDbData.reqNormCnt, curMasterEvolveItemCount, isMasterEvolveItem);
			}
			else
			{
				materilKaizinCardSlot.ClearSlot();
			}
		}
		else if(ClientCommonFunc.GetItemCategoryType(materialId) == 2)
		{//パーツ素材
			if(evolutionDbData != null)
			{
				PartsCardDataCv matPartsDataCv = matPartsDataCvList.Count > 0 ? matPartsDataCvList[0] : null;
				materilKaizinCardSlot.ActivateAndUpdateUi(matPartsDataCv, matPartsDataCvList.Count, matReqCount, baseCardId, materialId,
														evolutionDbData.reqNormId, evolutionDbData.reqNormCnt, curMasterEvolveItemCount, isMasterEvolveItem);
			}
			else
			{
				materilKaizinCardSlot.ClearSlot();
			}
		}
		else if(ClientCommonFunc.GetItemCategoryType(materialId) == 0)
		{//通常アイテム素材
			// Normal items have no candidate list, so the owned count is read by item id from the
			// client controller, even when the evolution record is null.
			int curNormalItemCount = ClCvCommonInterface.Instance._clCtrl.GetCurNormalItemCount(materialId);
			if(evolutionDbData != null)
			{
				materilKaizinCardSlot.ActivateAndUpdateUi(materialId, curNormalItemCount, matReqCount, baseCardId, materialId,
														evolutionDbData.reqNormId, evolutionDbData.reqNormCnt, curMasterEvolveItemCount, isMasterEvolveItem);
			}
			else
			{
				materilKaizinCardSlot.ClearSlot();
			}
		}
		else
		{
			materilKaizinCardSlot.ClearSlot();
		}
	}

	/// <summary>
	/// Only the copied lists are cleared; the slot UI and _initData are kept.
	/// </summary>
	public override void Reset()
	{
		base.Reset();

		_mat1CardDataCvList.Clear();
		_mat2CardDataCvList.Clear();
		_mat3CardDataCvList.Clear();
		_mat1PartsDataCvList.Clear();
		_mat2PartsDataCvList.Clear();
		_mat3PartsDataCvList.Clear();
	}

	/// <summary>
	/// EquipedOrLinked shows the equip marker tinted red and Locked shows the lock marker. Any
	/// other status leaves the slot untouched, so nothing here hides a marker set earlier.
	/// </summary>
	public void ShowEquipUi(MatCardStatus mat1_AllEquippedOrLinked, MatCardStatus mat2_AllEquippedOrLinked, MatCardStatus mat3_AllEquippedOrLinked)
	{
		if(mat1_AllEquippedOrLinked == MatCardStatus.EquipedOrLinked)
		{
			_materilKaizinCardSlot1._kaizinCardItemUiCtrl.SetEquipUiVisible(true, UnityEngine.Color.red);
		}
		else if(mat1_AllEquippedOrLinked == MatCardStatus.Locked)
		{
			_materilKaizinCardSlot1._kaizinCardItemUiCtrl.SetLockUiVisible(true);
		}

		if(mat2_AllEquippedOrLinked == MatCardStatus.EquipedOrLinked)
		{
			_materilKaizinCardSlot2._kaizinCardItemUiCtrl.SetEquipUiVisible(true, UnityEngine.Color.red);
		}
		else if(mat2_AllEquippedOrLinked == MatCardStatus.Locked)
		{
			_materilKaizinCardSlot2._kaizinCardItemUiCtrl.SetLockUiVisible(true);
		}

		if(mat3_AllEquippedOrLinked == MatCardStatus.EquipedOrLinked)
		{
			_materilKaizinCardSlot3._kaizinCardItemUiCtrl.SetEquipUiVisible(true, UnityEngine.Color.red);
		}
		else if(mat3_AllEquippedOrLinked == MatCardStatus.Locked)
		{
			_materilKaizinCardSlot3._kaizinCardItemUiCtrl.SetLockUiVisible(true);
		}
	}
}
