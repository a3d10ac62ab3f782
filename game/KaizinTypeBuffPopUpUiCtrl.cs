using System;
using UnityEngine;

/// <summary>
/// Bonus panel with a per-second countdown; each row lights up when its match count equals the
/// current period's card count.
/// </summary>
public class KaizinTypeBuffPopUpUiCtrl : PopUpUiCtrl
{
	public UILabel _RemainTimeLb;
	public KaizinTypeBuffContentsUiCtrl[] _KaizinTypeBuffContentsUiCtrlList;

	private void Awake()
	{
		AwakeUi (UiId.PopUpUi_KaizinTypeBuff);
	}

	public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
	{
		base.ActivateAndUpdateUi (uiData, deactivateCb);

		UpdateUi ();

		// First tick runs at once so the label is filled before the first second passes, then
		// repeats every second.
		InvokeRepeating ("HandleTimeInterval", 0f, 1f);
	}

	public void UpdateUi()
	{
		int cardCount = ClCvCommonInterface.Instance._clCtrl.GetCurPeriodKaizinTypeBuffCardCount ();
		
		int deckBuffCount = DeckBuffDbMgr.Instance.GetDeckBuffCount ();
		// Rows beyond the table count keep their previous state; table entries beyond the row
		// array are skipped.
		for (int i = 0; i < deckBuffCount; i++) {
			DeckBuffDbData deckBuffDbData = DeckBuffDbMgr.Instance.GetDeckBuffDbData (i);
			
			// Exact match only, so with counts 3 and 5 and a card count of 4, no row is active.
			bool isActive = (deckBuffDbData._matchCount == cardCount);
			if (i < _KaizinTypeBuffContentsUiCtrlList.Length) {
				KaizinTypeBuffContentsUiCtrl kaizinTypeBuffContentsUiCtrl = _KaizinTypeBuffContentsUiCtrlList[i];
				kaizinTypeBuffContentsUiCtrl.UpdateUi(i, isActive);
			}
		}
	}

	public void HandleTimeInterval()
	{
		TimeSpan timeSpan = ClCvCommonInterface.Instance._clCtrl.GetGetPeriodBuffRemainTime ();
		// The caption takes days, hours, minutes and seconds as four separate arguments in that
		// order.
		string capStr = CapDbMgr.GetCap ("ranking_pvp_remain_time", new object[]{timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds});
		string showStr = capStr;
		_RemainTimeLb.text = showStr.ToString();
	}

	public void HandleClickCloseBt()
	{
		Deactivate ();
	}
}
