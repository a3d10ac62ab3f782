/*
 * Spinning state for this machine type: it starts a two-part spin sound and asks for the spin to
 * start, updating coins if the response says so. It also asks whether a ceiling event can fire
 * and, when no ceiling event and no maximum mode apply, plays the sign presentation for the
 * predicted pattern. Update swaps the intro spin clip for its loop once the intro has played its
 * full length. After the base reel-stop handling, a two-reel match that is not a sign pattern
 * raises the third-reel event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CmUiState_Spinning : SmUiState_Spinning
{
	/// <summary>
	/// Maps each ceiling type to whether it fires on this spin. It is null until the ceiling
	/// response arrives.
	/// </summary>
	[SerializeField]
	private Dictionary<CmCeilingType, bool> _cmCeilingActivateDict;

	private bool _needPlaySpinnigSound;
	private float _accumSec;

	public CmUiState_Spinning() : base() {}

	private void Update()
	{
		if (this.enabled == false)
		{
			return;
		}

		// Clip 0 of the effect list is the spin intro and clip 1 is its loop. Example: with a 1.2
		// s intro, the loop starts on the first frame where the accumulated time reaches 1.2 s.
		// The list needs at least two clips.
		if (_needPlaySpinnigSound == true)
		{
			_accumSec += Time.deltaTime;
			var cmUiCtrl = _smUi as ConquestMachNewUiCtrl;
			if (_accumSec >= cmUiCtrl._effectSoundList[0].length)
			{
				_needPlaySpinnigSound = false;
				ClientViewConst._soundMgrCtrl.PlayLoopEffectSound(cmUiCtrl._effectSoundList[1]);
				ClientViewConst._soundMgrCtrl._effectloopSound.loop = true;
			}
		}
	}

	public override void OnEnable()
	{
		base.OnEnable();

		ConquestMachNewUiCtrl cmUi = _smUi as ConquestMachNewUiCtrl;
		ClientViewConst._soundMgrCtrl.PlayLoopEffectSound(cmUi._effectSoundList[0]);
		// These two fields restart the intro timer that Update checks on each frame.
		_needPlaySpinnigSound = true;
		_accumSec = 0f;

		ClCvEventMgr.SendReqCmStartSpinEvent(null, delegate(EventArgs args)
		{
			ClCvEventMgr.ResCmStartSpinEventArgs r = args as ClCvEventMgr.ResCmStartSpinEventArgs;
			if (r._needUpdate == true)
			{
				CvEventMgr.SendUpdateCoinAfterSpinEvent(new CvEventMgr.UpdateCoinAfterSpinEventArgs(r._coinAfterSpin));
			}
		});

		bool needFind999Event = true;
		CmSlotPattern predictedSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(_stateMgr._currentSlotPatternPredicted);
		var danger3Cnt = ClCvCommonInterface.Instance._clCtrl.GetCmCeilingCount(CmCeilingType.TWO_DANGER);

		// The ceiling request is skipped when the predicted pattern is ThreeDanger and the
		// TWO_DANGER ceiling count has reached entry 3 of the max-count list.
		if (predictedSlotPattern == CmSlotPattern.ThreeDanger && danger3Cnt >= ClientLogicConst._data.CmMaxCeilingCountList[3])
		{
			needFind999Event = false;
		}

		// This flag is set only inside the ceiling callback, so it reads true below only if that
		// callback has already run by the time of the check.
		bool ceilingEventOccurred = false;
		if (needFind999Event == true)
		{
			ClCvEventMgr.SendReqCanActivateCeilingEvent(new ClCvEventMgr.ReqCanActivateCeilingEventArgs(cmUi.GetSmType()), delegate(EventArgs eventArgs)
			{
				ClCvEventMgr.ResCanActivateCeilingEventArgs args = eventArgs as ClCvEventMgr.ResCanActivateCeilingEventArgs;
				_cmCeilingActivateDict = args._cmCeilingActivateDict;
				_stateMgr.UpdateCmCeilingCount(args._ceilingCountList);

				int s1Cnt = args._ceilingCountList[1];
				int s1MtsCnt = ClientLogicConst._data.CmMaxCeilingCountList[1];
				// Clamping the maximum to at least 1 avoids dividing by zero. Example: a count of
				// 30 against a maximum of 100 gives a rate of 0.3, and a maximum of 0 is treated
				// as 1.
				s1MtsCnt = Math.Max(1, s1MtsCnt);
				GimmickManager.instance.SetCeilingRateOf777((float)s1Cnt / (float)s1MtsCnt);

				/** 999 확인 */
				if (IsCeilingEventOccurred() == true)
				{
					ceilingEventOccurred = true;

					// The limit-break effect and voice play only when the ceiling came from
					// THREE_STEAL or THREE_SEARCH, and neither danger ceiling is active.
					if (_cmCeilingActivateDict[CmCeilingType.TWO_DANGER] == false &&
					    _cmCeilingActivateDict[CmCeilingType.THREE_DANGER] == false)
					{
						cmUi._missionUiCtrl.StopBgSfx();
						SfxManager.instance.LoadSfxBySfxId("Limit_Break", delegate(SfxContainer cont, SfxEventType eventType, string slotName) {});
						ClientViewConst._soundMgrCtrl.PlaySystemVoice("voice_999spinclear");
					}
				}
			});
		}

		// 3등분 연타
		// 3등분 체결
		// 설치칸 도달.
		if (ceilingEventOccurred == false && cmUi._isMaximumMode == false)
		{
			CheckAndActivateSignEvent();
		}

		// 버튼 터치시. 여기서 스톱버튼 활성화 하기.
		CvEventMgr.SendClickCmSpinBtEvent(null);
	}

	public override bool IsCeilingEventOccurred()
	{
		// An empty or missing map means no ceiling event. Otherwise all four keys checked below
		// must be present, or the dictionary indexer throws.
		if (_cmCeilingActivateDict == null || _cmCeilingActivateDict.Count == 0)
		{
			return false;
		}

		// if(s3 || s2 || s1 || d2)
		return _cmCeilingActivateDict[CmCeilingType.THREE_STEAL]  == true ||
			   _cmCeilingActivateDict[CmCeilingType.THREE_SEARCH] == true ||
			   _cmCeilingActivateDict[CmCeilingType.THREE_DANGER] == true ||
			   _cmCeilingActivateDict[CmCeilingType.TWO_DANGER]   == true;
	}

	public Dictionary<CmCeilingType, bool> GetCmCeilingActivateDict()
	{
		return _cmCeilingActivateDict;
	}

	/// <summary>
	/// The background effect is stopped before the checks below, so it stops even when nothing new
	/// is started. Tutorial and auto mode skip the sign presentation entirely.
	/// </summary>
	private void CheckAndActivateSignEvent()
	{
		ConquestMachNewUiCtrl cmUi = _smUi as ConquestMachNewUiCtrl;
		cmUi._missionUiCtrl.StopBgSfx();

		bool isDoingTutorial = false;
		SceneEventUiNewCtrl eventUiCtrl = cmUi.GetSceneEventUiCtrl();
		if (eventUiCtrl != null)
		{
			isDoingTutorial = eventUiCtrl.IsDoingTutorial();
		}

		bool isAutoMode = false;
		if (cmUi._curControlType == SlotMachControlType.Auto)
		{
			isAutoMode = true;
		}

		if (isDoingTutorial == false && isAutoMode == false)
		{
			int ptnResultId = _stateMgr._currentSlotPatternPredicted;
			CmSlotPattern cmPtn = CmSlotPatternDbMgr.GetCmSlotPattern(ptnResultId);

			// 3등분 체크
			if (CmSlotPatternDbMgr.IsSignOccurred(ptnResultId) == true)
			{
				if (eventUiCtrl != null)
				{
					eventUiCtrl.Notify_SignEvent();
				}
				ClientViewConst._soundMgrCtrl.PlayEffectSound("slot_maximum");
				ClientViewConst._soundMgrCtrl.PlayAmientAudio2("bridge_missionbonus");

				// Search patterns get the big sign, steal patterns the small sign and ThreeDanger
				// the battle sign. Any other sign pattern gets only the notification and the
				// sounds above.
				if (cmPtn == CmSlotPattern.ThreeSearch || cmPtn == CmSlotPattern.TwoSearch)
				{
					var sfxName = SfxDbMgr.GetSfxPrefabName("signeffect_A");
					cmUi._missionUiCtrl.StartBgSfx(sfxName, ptnResultId, cmUi._slotPatternGroupId);
					GimmickManager.instance.DoAction(GimmickAction.SignBig);
				} else if (cmPtn == CmSlotPattern.ThreeSteal || cmPtn == CmSlotPattern.TwoSteal)
				{
					var sfxName = SfxDbMgr.GetSfxPrefabName("sign02");
					cmUi._missionUiCtrl.StartBgSfx(sfxName, ptnResultId, cmUi._slotPatternGroupId);
					GimmickManager.instance.DoAction(GimmickAction.SignSmall);
				} else if (cmPtn == CmSlotPattern.ThreeDanger)
				{
					var sfxName = SfxDbMgr.GetSfxPrefabName("sign01");
					cmUi._missionUiCtrl.StartBgSfx(sfxName, ptnResultId, cmUi._slotPatternGroupId);
					GimmickManager.instance.DoAction(GimmickAction.SignBattle);
				}
			}
		}
	}

	public override void HandleReelCorrectStopped(int reelIdx)
	{
		base.HandleReelCorrectStopped(reelIdx);

		// 3리치, 그 외 범위가 되면 3리치 연출
		if (CheckIfTwoMatchState() == true && CmSlotPatternDbMgr.IsSignOccurred(_stateMgr._currentSlotPatternPredicted) == false)
		{
			SceneEventUiNewCtrl eventUiCtrl = _smUi.GetSceneEventUiCtrl();
			if (eventUiCtrl != null)
			{
				eventUiCtrl.Notify_ThirdReelEvent();
			}
		}
	}
}
