using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pooled item rows; Init is repeated on every refresh before activation.
/// </summary>
public class AcquiredNormalItemListCtrl : UiCtrl
{
	private List<GameObject> _uiList = new List<GameObject> ();
	
	public void UpdateUi (List<int> normalItemIdList)
	{
		var loader = gameObject.GetComponent<PrefabLoader> ();
		loader.GetGoList (normalItemIdList.Count, _uiList);
		for (int i = 0; i < _uiList.Count; i++) {
			var ui = _uiList [i];
			if (i < normalItemIdList.Count) {
				int normalItemId = normalItemIdList [i];
				ui.GetComponent<NormalItemContentsUiCtrl> ().Init ();
				ui.GetComponent<NormalItemContentsUiCtrl>().ActivateAndUpdateUi(normalItemId);
			} else {
				ui.GetComponent<NormalItemContentsUiCtrl>().Deactivate ();
			}
		}
	}
}
