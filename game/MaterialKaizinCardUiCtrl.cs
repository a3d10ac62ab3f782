/*
 * Fills a fixed set of material slots from the selected list. Slot i shows card i, and slots past
 * the end of the list are hidden, so cards beyond the slot count are not shown. The empty-slot UI
 * stays visible while free slots remain. During a scene event it is always shown, its collider is
 * moved to z -30, and the auto-enhance rarity choice is cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>현자의 돌 재료 Ui 컨트롤</summary>
public class MaterialKaizinCardUiCtrl: UiCtrl {
    public GameObject _kaizinCardEnhanceUi;
	public GameObject _emptyMaterialKaizinCardUi;
    public GameObject[] _kaizinCardItemUiList;
	
    public override void Init(IUiInitData initData = null) {
        base.Init(initData);
    }

    public override void Activate() {
        base.Activate();
    }

    public void UpdateUi(List<KaizinCardDataCv> kaizinCardDataCvList) {
        for (int i=0; i<_kaizinCardItemUiList.Length; ++i) {
            MeterialKaizinCardThumbUiCtrl kaizinCardItemUiCtrl = _kaizinCardItemUiList[i].GetComponent<MeterialKaizinCardThumbUiCtrl>();
            if (i < kaizinCardDataCvList.Count) {
                KaizinCardDataCv kaizinCardDataCv = kaizinCardDataCvList[i];
                // Init runs on every redraw, before the slot is shown, which re-resolves the
                // slot's thumbnail UI.
                kaizinCardItemUiCtrl.Init(null);
                kaizinCardItemUiCtrl.UpdateAndActivate(kaizinCardDataCv);
            } else {
                kaizinCardItemUiCtrl.Deactivate();
            }
        }

		bool isDoingSceneEvent = ClCvCommonInterface._sceneEvtUiCtrl.IsDoingSceneEvent(false);
		if (isDoingSceneEvent) {
			NGUITools.SetActive(_emptyMaterialKaizinCardUi, true);
			BoxCollider boxCollider = _emptyMaterialKaizinCardUi.GetComponent<BoxCollider>();
			Vector3 center = boxCollider.center;
			// Only the collider centre's z changes; x and y keep their values.
			center.z = -30.0f;
			boxCollider.center = center;

            SaveMgr.ClearSelectCardRarityType(UserConvenienceMode.AutoEnhance);
		} else {
			// Example: with 5 slots, 5 selected cards hide the empty-slot UI and 3 show it.
			if (kaizinCardDataCvList.Count >= _kaizinCardItemUiList.Length) {
				NGUITools.SetActive(_emptyMaterialKaizinCardUi, false);
			} else {
				NGUITools.SetActive(_emptyMaterialKaizinCardUi, true);
			}
		}
    }
}

/// <summary>재료 현자의 돌 Ui 초기화 정보</summary>
public class MaterialKaizinCardUiInitData: IUiInitData {
   /// <summary>
   /// Carries the enhancement controller to this panel.
   /// </summary>
   public KaizinCardEnhanceUiCtrl _kaizinCardEnhanceUiCtrl;

   public MaterialKaizinCardUiInitData(KaizinCardEnhanceUiCtrl kaizinCardEnhanceUiCtrl) {
       _kaizinCardEnhanceUiCtrl = kaizinCardEnhanceUiCtrl;
   }
}
