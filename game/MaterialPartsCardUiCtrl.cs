/*
 * Fills a fixed array of card slots from a list of material cards, deactivating the slots the list
 * does not reach. It also shows an empty marker whenever at least one slot is left free.
 */
using System.Collections.Generic;
using UnityEngine;

public class MaterialPartsCardUiCtrl : UiCtrl
{
	public GameObject _kaizinCardTrainingUi;

	public GameObject _emptyMaterialPartsCardUi;

	public AcquiredPartsCardListItemUiCtrl[] _partsCardItemUiList;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}

	public override void Activate()
	{
		base.Activate();
	}

	/// <summary>
	/// Expects a non-null list. Each filled slot is re-initialised and given the card's id. With 5
	/// slots and 3 cards, slots 3 and 4 are deactivated and the empty marker is shown; with 5 or
	/// more cards it is hidden.
	/// </summary>
	public void UpdateUi(List<PartsCardDataCv> partsCardDataCvList)
	{
		for (int i = 0; i < _partsCardItemUiList.Length; i++)
		{
			AcquiredPartsCardListItemUiCtrl acquiredPartsCardListItemUiCtrl = _partsCardItemUiList[i];
			if (i < partsCardDataCvList.Count)
			{
				PartsCardDataCv partsCardDataCv = partsCardDataCvList[i];
				acquiredPartsCardListItemUiCtrl.Init();
				acquiredPartsCardListItemUiCtrl.ActivateAndUpdateUi(partsCardDataCv._id);
			}
			else
			{
				acquiredPartsCardListItemUiCtrl.Deactivate();
			}
		}
		if (partsCardDataCvList.Count >= _partsCardItemUiList.Length)
		{
			NGUITools.SetActive(_emptyMaterialPartsCardUi, false);
		}
		else
		{
			NGUITools.SetActive(_emptyMaterialPartsCardUi, true);
		}
	}
}
