/*
 * Plays the completed-card sfx, binding each DNA code of the set to its numbered DNA UI and sfx
 * slot, hiding unused DNA UIs and binding the finished card UI.
 */
using System;
using System.Linq;
using UnityEngine;

public class CompleteKaizinCardSfxUiCtrl : SfxUiCtrl
{
	public DnaCodeUiCtrl[] _DnaCodeUiCtrlList;

	private CallbackType _deactivateCb;


	public void ActivateAndUpdateUi(int dnaSetDbId, GameObject cardUi, CallbackType deactivateCb)
	{
		_destroyCb = deactivateCb;

		this.Activate();

		// DNAコード・カイジン変身のSfx
		this._sfxContainer = SfxManager.instance.LoadSfxBySfxId("kaizin_card_by_complete_kaizin_dna_code", SfxEventCb);
		_sfxEventType = SfxEventType.Start;

		var dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData(dnaSetDbId);
		// All seven UIs are visited, so the list needs seven entries; with five codes, dna1 to
		// dna5 are bound and UIs six and seven are deactivated.
		for (var i = 0; i < 7; i++) {
			var dnaCodeUi = this._DnaCodeUiCtrlList[i];
			if (i < dnaSetDbData.dnaCodeDbIdList.Count) {
				var dnaCodeDbId = dnaSetDbData.dnaCodeDbIdList[i];
				dnaCodeUi.UpdateUi(dnaCodeDbId);
				
				var goSlotName = string.Format("dna{0}", 1 + i);
				this._sfxContainer.SetGameObjectSlot(goSlotName, dnaCodeUi.gameObject);
			}
			else {
				dnaCodeUi.Deactivate();
			}
		}

		this._sfxContainer.SetGameObjectSlot("card", cardUi);	// 完成したカイジンカードのUi
	}
}
