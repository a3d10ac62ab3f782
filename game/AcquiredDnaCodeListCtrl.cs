using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One icon per code id; the counts are not shown.
/// </summary>
public class AcquiredDnaCodeListCtrl : UiCtrl
{
	private List<GameObject> _acquiredDnaCodeListItemUiList = new List<GameObject> ();

	public void UpdateUi (Dictionary<int, int> dnaCodeCountDic)
	{
		// Order follows dictionary key enumeration, which is not guaranteed to be sorted.
		var dnaCodeIdList = new List<int> (dnaCodeCountDic.Keys);
		
		var loader = gameObject.GetComponent<PrefabLoader> ();
		loader.GetGoList (dnaCodeIdList.Count, _acquiredDnaCodeListItemUiList);
		// Pooled rows past the id count are deactivated so they can be reused later.
		for (int i = 0; i < _acquiredDnaCodeListItemUiList.Count; i++) {
			var acquiredDnaCodeListItemUi = _acquiredDnaCodeListItemUiList [i];
			if (i < dnaCodeIdList.Count) {
				int dnaCodeId = dnaCodeIdList [i];
				acquiredDnaCodeListItemUi.GetComponent<AcquiredDnaCodeListItemUiCtrl> ().ActivateAndUpdateUi (dnaCodeId);
			} else {
				acquiredDnaCodeListItemUi.GetComponent<AcquiredDnaCodeListItemUiCtrl> ().Deactivate ();
			}
		}
	}
}
