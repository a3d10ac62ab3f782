/*
 * After the inherited spinning setup, this asks whether a ceiling event can fire. It plays the
 * limit-break effect and voice when IsCeilingEventOccurred reports true.
 */
using System;
using UnityEngine;

public class RmUiState_Spinning : TmUiState_Spinning
{
	public RmUiState_Spinning() : base() {}

	public override void OnEnable()
	{
		base.OnEnable();

		ClCvEventMgr.SendReqCanActivateCeilingEvent(new ClCvEventMgr.ReqCanActivateCeilingEventArgs(this._smUi.GetSmType()), delegate(EventArgs eventArgs)
		{
			/** 999 확인 */
			if (IsCeilingEventOccurred() == true)
			{
				SfxManager.instance.LoadSfxBySfxId("Limit_Break", delegate(SfxContainer cont, SfxEventType eventType, string slotName) {});
				ClientViewConst._soundMgrCtrl.PlaySystemVoice("voice_999spinclear");
			}
		});
	}
}
