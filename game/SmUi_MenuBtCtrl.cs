/*
 * Menu button: Enable and Disable switch its collider and tint it white or grey. A click is
 * forwarded to the slot controller unless a tutorial is running.
 */
using UnityEngine;

public class SmUi_MenuBtCtrl : UiCtrl
{
	public SlotMachUiCtrl _smUiCtrl;
	public UISprite       _bgSp;

	public SmUi_MenuBtCtrl() : base() {}

	public void Enable()
	{
		this.gameObject.collider.enabled = true;
		_bgSp.color = Color.white;
	}

	public void Disable()
	{
		this.gameObject.collider.enabled = false;
		_bgSp.color = Color.grey;
	}

	private void OnClick()
	{
		// 튜토리얼 중엔 막는다
		SceneEventUiNewCtrl eventCtrl = GetSceneEventUiCtrl();
		if (eventCtrl != null && eventCtrl.IsDoingTutorial() == true)
		{
			return;
		}
		_smUiCtrl.HandleClickMenuBtEvent();
	}
}
