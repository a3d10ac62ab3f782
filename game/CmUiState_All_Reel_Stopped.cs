/*
 * When all reels have stopped, this hides the raid notice and sends the stopped slot lines to the
 * result request. Its callback keeps the previous maximum-mode flag and combo count, copies the
 * new result onto the controller and pushes the post-spin coin total. It then plays a stop sound
 * that depends on the result pattern and starts the controller's result-handling coroutine. The
 * all-stopped event is sent right after the request call, whether or not the callback has run yet.
 */
using System;
using UnityEngine;

public class CmUiState_All_Reel_Stopped : SmUiState_All_Reel_Stopped
{
	public CmUiState_All_Reel_Stopped() : base() {}

	public override void OnEnable()
	{
		base.OnEnable();

		ConquestMachNewUiCtrl cmUi = _smUi as ConquestMachNewUiCtrl;
		cmUi._missionUiCtrl._RaidNoticeUiCtrl.Deactivate();

		var slotListDict = _smUi.GetSlotListDict();
		ClCvEventMgr.SendReqCmResultDataCvEvent(this, new ClCvEventMgr.ReqCmResultDataCvEventArgs(cmUi._missionDataCv._missionId, cmUi._missionDataCv._smModeType, null, slotListDict, 0, false, false), delegate(EventArgs eventArgs)
		{
			ClCvEventMgr.ResCmResultDataCvEventArgs resCmResultDataCvEventArgs = eventArgs as ClCvEventMgr.ResCmResultDataCvEventArgs;
			// The previous maximum-mode values must be saved before they are overwritten, so that
			// later code can compare the last spin with this one.
			cmUi._prevMaximumMode = cmUi._isMaximumMode;
			cmUi._prevMaximumComboCount = cmUi._maximumComboCount;
			cmUi._isMaximumMode = resCmResultDataCvEventArgs._isMaximumMode;
			cmUi._maximumComboCount = resCmResultDataCvEventArgs._maximumModeComboCount;
			cmUi._isLvCleared = resCmResultDataCvEventArgs._isLvCleared;
			cmUi._smResultDataCv = resCmResultDataCvEventArgs._smResultDataCv;

			CmResultDataCv cmResult = cmUi._smResultDataCv as CmResultDataCv;

			CvEventMgr.SendUpdateCoinAfterSpinEvent(new CvEventMgr.UpdateCoinAfterSpinEventArgs(cmResult._coinAfterSpin));

			CmSlotPattern slotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(cmUi._smResultDataCv._slotPatternId);
			ClientViewConst._soundMgrCtrl.StopAmientAudio();
			// A pattern id that maps to 0 or to NoMatchSlot counts as a miss and gets only the
			// plain stop sound. Any other pattern also gets the level effect sound.
			if (slotPattern == CmSlotPattern.NoMatchSlot || slotPattern == 0)
			{
				ClientViewConst._soundMgrCtrl.OneShotPlay("slot_slotstop2");
			} else
			{
				ClientViewConst._soundMgrCtrl.OneShotPlay("slot_slotstop");
				ClientViewConst._soundMgrCtrl.PlayEffectSound("slot_level3");
			}

			StartCoroutine(cmUi.HandleSmResultDataCv());
		});

		CvEventMgr.SendAllSlotListStoppedEvent(null);
	}
}
