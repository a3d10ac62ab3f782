/*
 * Supporter slot thumbnail. isLock toggles the lock overlay; a null card deactivates and resets
 * the inner card item, and any other card activates it and draws it through the base UpdateUi.
 */
using UnityEngine;

public class SupporterThumbUiCtrl : EquippedKaizinCardItemUiCtrl {
	public GameObject _LockUi;

	public override void Init(IUiInitData initData = null) {
		base.Init(initData);
	}

	public void ActivateAndUpdateUi(bool isLock, KaizinCardDataCv kaizinCardDataCv = null) {
		Activate();
		UpdateUi(isLock, kaizinCardDataCv);
	}

	public void UpdateUi(bool isLock, KaizinCardDataCv kaizinCardDataCv) {
		_LockUi.SetActive(isLock);
		if (kaizinCardDataCv != null) {
			_kaizinCardItemUiCtrl.Activate();
			UpdateUi(kaizinCardDataCv);
		} else {
			_kaizinCardItemUiCtrl.Deactivate();
			_kaizinCardItemUiCtrl.Reset();
		}
	}
}
