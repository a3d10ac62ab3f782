/*
 * Per-reel stop button plus the data that initialises it. Init stores the owning controller, the
 * reel index and the list controller, and maps the four visible states to two sprite names.
 * Clicked states share one sprite and clickable states share the other. The highlight states fall
 * back to their plain state after the configured highlight time. A press is forwarded to the slot
 * controller only while the button is clickable.
 */
using System.Collections.Generic;
using UnityEngine;

public class StopReelBtCtrl : UiCtrl
{
	public enum StopReelBtState
	{
		InvalidState = 0,
		HighlightClicked = 1,
		Clicked = 2,
		HighlightClickable = 3,
		Clickable = 4
	}

	public UISprite _stopReelSp;
	private StopReelBtState _state;
	/// <summary>
	/// Init fills this map, so it must run before any UpdateUi call. InvalidState has no entry. A
	/// second Init would throw on the duplicate keys.
	/// </summary>
	private Dictionary<StopReelBtState, string> _stopReelSpNameDic = new Dictionary<StopReelBtState, string>();
	private float _elapsedTime;
	private SlotMachUiCtrl _smUiCtrl;
	private StopReelBtListCtrl _listCtrl;
	private int _index = -1;
	public bool _isClickableDelaying;

	private void Update()
	{
		// The timer advances only in highlight states. Example: with a highlight time of 0.3 s,
		// HighlightClickable becomes Clickable on the first frame where the elapsed time reaches
		// 0.3 s, and the timer then resets to 0.
		if (this._state == StopReelBtState.HighlightClicked || this._state == StopReelBtState.HighlightClickable)
		{
			this._elapsedTime += Time.deltaTime;

			if (this._elapsedTime >= ClientViewConst._setting._stopReelBtHighlightTime)
			{
				if (this._state == StopReelBtState.HighlightClicked)
				{
					UpdateUi(StopReelBtState.Clicked);
				} else if (this._state == StopReelBtState.HighlightClickable)
				{
					UpdateUi(StopReelBtState.Clickable);
				}

				this._elapsedTime = 0;
			}
		}
	}

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		// Init requires a StopReelBtInitData. Any other init data, or none, leaves init null and
		// the next line fails.
		StopReelBtInitData init = initData as StopReelBtInitData;
		this._smUiCtrl = init._smUiCtrl;
		this._index = init._index;
		this._listCtrl = init._listCtrl;

		_stopReelSpNameDic.Add(StopReelBtState.HighlightClicked, "S_machine_button0");
		_stopReelSpNameDic.Add(StopReelBtState.Clicked, "S_machine_button0");
		_stopReelSpNameDic.Add(StopReelBtState.HighlightClickable, "S_machine_button1");
		_stopReelSpNameDic.Add(StopReelBtState.Clickable, "S_machine_button1");
	}

	public override void Activate()
	{
		base.Activate();

		UpdateUi(StopReelBtState.Clicked);
	}

	public void UpdateUi(StopReelBtState stopReelBtState)
	{
		this._state = stopReelBtState;
		string stopReelBtSpriteName = this._stopReelSpNameDic[this._state];

		this._stopReelSp.spriteName = stopReelBtSpriteName;
	}

	public override void Reset()
	{
		base.Reset();

		this._state = StopReelBtState.InvalidState;
		this._elapsedTime = 0;
	}

	/// <summary>
	/// Starting a spin shows the clickable sprite in its highlight phase.
	/// </summary>
	public void HandleClickSpinBtEvent()
	{
		UpdateUi(StopReelBtState.HighlightClickable);
	}

	public void HandleClickReelBtEvent()
	{
		UpdateUi(StopReelBtState.HighlightClicked);
		_listCtrl.HandleStopReelBtClicked(_index);
	}

	/// <summary>
	/// Unlike a reel click, this goes straight to Clicked without a highlight, but it still reports
	/// the click to the list controller.
	/// </summary>
	public void HandleActivateEvent()
	{
		UpdateUi(StopReelBtState.Clicked);
		_listCtrl.HandleStopReelBtClicked(_index);
	}

	private void OnPress()
	{
		// Presses in any clicked or invalid state are ignored, so a reel cannot be stopped twice
		// from this button.
		if (this._state == StopReelBtState.Clickable || this._state == StopReelBtState.HighlightClickable)
		{
			this._smUiCtrl.HandleClickStopReelBtEvent(_index);
			ClientViewConst._soundMgrCtrl.PlayEffectSound("system_button");
		}
	}

	public bool IsClickable()
	{
		if (this._state == StopReelBtState.Clickable || this._state == StopReelBtState.HighlightClickable)
		{
			return true;
		}
		return false;
	}
}

public class StopReelBtInitData : IUiInitData
{
	public SlotMachUiCtrl _smUiCtrl;
	public int _index;
	public StopReelBtListCtrl _listCtrl;

	public StopReelBtInitData(SlotMachUiCtrl smUiCtrl, int index, StopReelBtListCtrl listCtrl)
	{
		this._smUiCtrl = smUiCtrl;
		this._index = index;
		this._listCtrl = listCtrl;
	}
}
