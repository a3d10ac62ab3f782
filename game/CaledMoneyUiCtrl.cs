using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a long as one prefab per digit, for example 1200 as 1, 2, 0 and 0.
/// </summary>
public class CaledMoneyUiCtrl : UiCtrl
{
	private List<GameObject> _numUiList = new List<GameObject> ();
	
	public void UpdateUi (long money)
	{
		var moneyStr = money.ToString ();
		
		var loader = gameObject.GetComponent<PrefabLoader> ();
		loader.GetGoList (moneyStr.Length, _numUiList);
		for (int i = 0; i < _numUiList.Count; i++) {
			var numUi = _numUiList [i];
			if (i < moneyStr.Length) {
				char numChar = moneyStr [i];
				// Digits only; a negative value would yield -1 for its sign character.
				var num = (int)char.GetNumericValue (numChar);
				numUi.GetComponent<MoneyNumUiCtrl> ().ActivateAndUpdateUi (num);
			} else {
				numUi.GetComponent<MoneyNumUiCtrl> ().Deactivate ();
			}
		}
	}
}
