using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled parts-card rows; extra rows are deactivated, not removed.
/// </summary>
public class AcquiredPartsCardListCtrl : UiCtrl
{
	private List<GameObject> _acquiredPartsCardListItemUiList = new List<GameObject> ();

	public void UpdateUi (List<int> partsCardIdList)
	{
		var loader = gameObject.GetComponent<PrefabLoader> ();
		loader.GetGoList (partsCardIdList.Count, _acquiredPartsCardListItemUiList);
		for (int i = 0; i < _acquiredPartsCardListItemUiList.Count; i++) {
			var acquiredPartsCardListItemUi = _acquiredPartsCardListItemUiList [i];
			if (i < partsCardIdList.Count) {
				int partsCardId = partsCardIdList [i];
				// Init binds the thumbnail reference, so it must come before ActivateAndUpdateUi.
				acquiredPartsCardListItemUi.GetComponent<AcquiredPartsCardListItemUiCtrl> ().Init ();
				acquiredPartsCardListItemUi.GetComponent<AcquiredPartsCardListItemUiCtrl>().ActivateAndUpdateUi(partsCardId);
			} else {
				acquiredPartsCardListItemUi.GetComponent<AcquiredPartsCardListItemUiCtrl>().Deactivate ();
			}
		}
	}
}
