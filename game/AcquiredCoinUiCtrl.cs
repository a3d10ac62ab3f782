using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a number as one prefab per digit, so 305 uses three tiles showing 3, 0 and 5.
/// </summary>
public class AcquiredCoinUiCtrl : UiCtrl
{
	private List<GameObject> _coinUiList = new List<GameObject> ();
	
	public void UpdateUi (int coin)
	{
		var coinStr = coin.ToString ();
		
		var loader = gameObject.GetComponent<PrefabLoader> ();
		// Pooled objects beyond the digit count are deactivated, not destroyed.
		loader.GetGoList (coinStr.Length, _coinUiList);
		for (int i = 0; i < _coinUiList.Count; i++) {
			var coinUi = _coinUiList [i];
			if (i < coinStr.Length) {
				char coinChar = coinStr [i];
				// A negative value would yield '-', whose numeric value is -1.
				var num = (int)char.GetNumericValue (coinChar);
				coinUi.GetComponent<MissionRewardCalUi_CoinUiCtrl> ().ActivateAndUpdateUi (num);
			} else {
				coinUi.GetComponent<MissionRewardCalUi_CoinUiCtrl> ().Deactivate ();
			}
		}
	}
}
