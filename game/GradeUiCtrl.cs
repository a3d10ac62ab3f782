/*
 * Layers the grade sprites so the first rarity+1 of them sit above the card depth and the rest sit
 * beneath it.
 */
using UnityEngine;

public class GradeUiCtrl :UiCtrl{
	public GameObject[] _gradeSpList;
	private RarityType _kaizinCardRarity = RarityType.InvalidType;

	public void ActivateAndUpdateUi(RarityType kaizinCardRarity) {
		Activate();
		int CardFullDepth =43;
		UpdateUi(kaizinCardRarity, CardFullDepth);
	}
	public void UpdateUi(RarityType kaizinCardRarity,int CardFullDepth=43) {
		this._kaizinCardRarity = kaizinCardRarity;
		// For example, rarity value 2 with base depth 43 gives sprites 0 to 2 depth 56 and the
		// others depth 42.
		int lowestLevel = ((int)_kaizinCardRarity)+1;
		int size = _gradeSpList.Length;
		for(int i=0;i<size;i++) {
			var go = _gradeSpList[i];
			if(i<lowestLevel) {
				go.GetComponent<UISprite>().depth = CardFullDepth+13;
			} else {
				int cardBackDepth  = CardFullDepth-1;
				go.GetComponent<UISprite>().depth = cardBackDepth;
			}
		}
	}
}
