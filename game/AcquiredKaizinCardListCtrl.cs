using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Two overloads: one for card data objects, one for raw ids; both reuse the pooled rows.
/// </summary>
public class AcquiredKaizinCardListCtrl : UiCtrl
{
	private List<GameObject> _acquiredKaizinCardListItemUiList = new List<GameObject> ();
	
	public void UpdateUi (List<CardDataCv> kaizinCardIdList)
	{
		var loader = gameObject.GetComponent<PrefabLoader> ();
		loader.GetGoList (kaizinCardIdList.Count, _acquiredKaizinCardListItemUiList);
		for (int i = 0; i < _acquiredKaizinCardListItemUiList.Count; i++) {
			var acquiredKaizinCardListItemUi = _acquiredKaizinCardListItemUiList [i];
			if (i < kaizinCardIdList.Count) {
				int kaizinCardId = kaizinCardIdList [i]._id;
				// Init runs on every refresh so the thumbnail reference is bound before use.
				acquiredKaizinCardListItemUi.GetComponent<AcquiredKaizinCardListItemUiCtrl>().Init ();
				acquiredKaizinCardListItemUi.GetComponent<AcquiredKaizinCardListItemUiCtrl>().ActivateAndUpdateUi(kaizinCardId);
			} else {
				acquiredKaizinCardListItemUi.GetComponent<AcquiredKaizinCardListItemUiCtrl>().Deactivate ();
			}
		}
	}
	
	public void UpdateUi (List<int> kaizinCardIdList)
	{
		var loader = gameObject.GetComponent<PrefabLoader> ();
		loader.GetGoList (kaizinCardIdList.Count, _acquiredKaizinCardListItemUiList);
		for (int i = 0; i < _acquiredKaizinCardListItemUiList.Count; i++) {
			var acquiredKaizinCardListItemUi = _acquiredKaizinCardListItemUiList [i];
			if (i < kaizinCardIdList.Count) {
				int kaizinCardId = kaizinCardIdList [i];
				// Reused rows get the same Init call as fresh ones.
				acquiredKaizinCardListItemUi.GetComponent<AcquiredKaizinCardListItemUiCtrl>().Init ();
				acquiredKaizinCardListItemUi.GetComponent<AcquiredKaizinCardListItemUiCtrl>().ActivateAndUpdateUi(kaizinCardId);
			} else {
				acquiredKaizinCardListItemUi.GetComponent<AcquiredKaizinCardListItemUiCtrl>().Deactivate ();
			}
		}
	}
}
