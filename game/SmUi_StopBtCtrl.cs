/*
 * Stop button with a three-value state. Activation or the activate event makes it clickable, a
 * press or a click makes it clicked, and Reset clears the state without changing the tint.
 */
using UnityEngine;

public class SmUi_StopBtCtrl : UiCtrl
{
	public enum StopBtState
	{
		InvalidState = 0,
		Clickable = 1,
		Clicked = 2
	}

	public SlotMachUiCtrl _smUiCtrl;
	public UISprite _stopBtSp;
	private StopBtState _state; // state machine

	public SmUi_StopBtCtrl() : base() {}

	private void Update()
	{
	}

	public override void Activate()
	{
		base.Activate();

		UpdateUi(StopBtState.Clickable);
	}

	public override void Reset()
	{
		this._state = StopBtState.InvalidState;
	}

	public void UpdateUi(StopBtState state)
	{
		this._state = state;

		// Only the Clickable state shows white. Clicked and InvalidState both tint the sprite
		// gray.
		if (this._state == StopBtState.Clickable)
		{
			_stopBtSp.color = Color.white;
		} else
		{
			_stopBtSp.color = Color.gray;
		}
	}

	private void OnPress()
	{
		UpdateUi(StopBtState.Clicked);
	}

	private void OnClick()
	{
		UpdateUi(StopBtState.Clicked);
	}

	public void HandleActivateEvent()
	{
		UpdateUi(StopBtState.Clickable);
	}
}
