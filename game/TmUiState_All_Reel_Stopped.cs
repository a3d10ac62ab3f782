/*
 * When all reels have stopped on the tactics machine, this sends the stopped slot lines for a
 * result. Its callback stores the result, clears the match effect icons, plays a stop sound based
 * on the result pattern and starts the slot effect coroutine. It then stores the next predicted
 * pattern on the state manager, which the next spin reads, and passes that pattern to the
 * controller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TmUiState_All_Reel_Stopped : SmUiState_All_Reel_Stopped
{
	public TmUiState_All_Reel_Stopped() : base() {}

	public override void OnEnable()
	{
		base.OnEnable();

		TacticsMachUiCtrl tmUi = _smUi as TacticsMachUiCtrl;
		Dictionary<SlotMatchLineType, List<int>> slotListDict = tmUi.GetSlotListDict();

		ClCvEventMgr.SendReqTmResultDataCvEvent(new ClCvEventMgr.ReqTmResultDataCvEventArgs(slotListDict), delegate(EventArgs eventArgs)
		{
			ClCvEventMgr.ResTmResultDataCvEventArgs resTmResultDataCvEventArgs = eventArgs as ClCvEventMgr.ResTmResultDataCvEventArgs;
			tmUi._tacticsMachResultCvData = resTmResultDataCvEventArgs._tacticsMachResultCvData;

			// 이펙트 소거
			tmUi.HandleDeactivateSlotMatchEffectIcnEvent();

			// SFX
			TacticsMachSlotPattern tmSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern(tmUi._tacticsMachResultCvData._slotPatternId);

			// A pattern that maps to 0 or to IndivisualAction gets only the plain stop sound.
			// Other patterns also get the level effect sound.
			if (tmSlotPattern == 0 || tmSlotPattern == TacticsMachSlotPattern.IndivisualAction)
			{
				ClientViewConst._soundMgrCtrl.OneShotPlay("slot_slotstop2");
			} else
			{
				ClientViewConst._soundMgrCtrl.OneShotPlay("slot_slotstop");
				ClientViewConst._soundMgrCtrl.PlayEffectSound("slot_level3");
			}

			StartCoroutine(tmUi.HandleDeactiveSlotEffectUiCtrl());

			_stateMgr._currentSlotPatternPredicted = tmUi._tacticsMachResultCvData._nextSlotPatternIdPredicted;

			int nextPtnId = tmUi._tacticsMachResultCvData._nextSlotPatternIdPredicted;
			TacticsMachSlotPattern nextTmPtn = TacticsMachSlotPatternDbMgr.GetTmSlotPattern(nextPtnId);

			tmUi.HandleSetNextTmSlotPatternEvent(nextTmPtn);

			// When the next prediction is IndivisualAction, the controller refreshes its list of
			// random no-match slot ids.
			if (nextTmPtn == TacticsMachSlotPattern.IndivisualAction)
			{
				tmUi.UpdateNoMatchRandomSlotIdList();
			}

			// The first log line shows this spin's result pattern. The second shows the newly
			// stored prediction for the next spin.
			RbDebug.DumpLog("[TM]predicted pattern: " + tmSlotPattern.ToString());
			RbDebug.DumpLog("[TM]predicted pattern: " + TacticsMachSlotPatternDbMgr.GetTmSlotPattern(_stateMgr._currentSlotPatternPredicted).ToString());
		});
	}
}
