/*
 * Shows a leader's costume illustration. Held-touch input goes to a LongTouchCtrl; a long press
 * opens the leader management screen and a tap does nothing.
 */
using UnityEngine;

public class LeaderUiCtrl : UiCtrl
{
	public UITexture _leaderImageTx;

	private LongTouchCtrl _longTouchCtrl = new LongTouchCtrl();

	/// <summary>
	/// The long-touch controller is re-initialised on every Activate, so its callbacks are wired
	/// only after the first activation.
	/// </summary>
	public override void Activate()
	{
		base.Activate ();
		_longTouchCtrl.Init (LongTouchCtrl_ClickCb, LongTouchCtrl_LongPressCb);
	}

	public void UpdateUi(LeaderDataCv leaderDataCv)
	{
		CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData (leaderDataCv._costumeId, leaderDataCv._leaderId);
		SpriteLoader.LoadSprite (_leaderImageTx, costumeDbData.illustPath);
	}

	#region Unity Callback Composit
	#region Unity Standard Event
	void Update ()
	{
		_longTouchCtrl.Update ();
	}

	void OnPress (bool isPressed)
	{
		_longTouchCtrl.OnPress (isPressed);
	}

	void OnDrag (Vector2 delta)
	{
		_longTouchCtrl.OnDrag (delta);
	}
	#endregion
	#region Original Event

	void OnClick()
	{
	}
	#endregion
	#region Local Event
	void LongTouchCtrl_ClickCb()
	{
	}

	void LongTouchCtrl_LongPressCb()
	{
		CvEventMgr.SendMoveUiEvent (this, new CvEventMgr.MoveUiEventArgs (UiId.LeaderManageSceneUi));
	}
	#endregion
	#endregion
}
