/*
 * Spin button: activating it hides the pressed-down sprite, and a click forwards the spin request
 * to the slot controller's state manager.
 */
using UnityEngine;

public class SmUi_SpinBtCtrl : UiCtrl
{
	public SlotMachUiCtrl _smUiCtrl;
	public UISprite       _spinUpBtSp;
	public UISprite       _spinDownBtSp;

	public SmUi_SpinBtCtrl() : base() {}

	private void Update()
	{

	}

	public override void Activate()
	{
		base.Activate();
		_spinDownBtSp.gameObject.SetActive(false);
	}

	public override void Reset()
	{

	}

	private void OnPress()
	{
	}

	private void OnClick()
	{
		// 게임 시작
		this._smUiCtrl.GetStateMgr().HandleClickSpinBtEvent();
	}

	public void HandleActivateEvent()
	{

	}
}
