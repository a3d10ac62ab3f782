/*
 * Spinning indicator shown during scene changes; each tick it turns _binggulTx around its forward
 * axis by _speed degrees per second.
 */
using UnityEngine;

public class SceneConnectingUiCtrl : UiCtrl
{
	public bool testCheck;
	public GameObject _binggulTx;

	public float _speed = 1.0f;

	void Awake () {
		AwakeUi(UiId.PopUpUi_SceneConnectingUi);
	}

	protected override void UpdateUiPerTick ()
	{
		base.UpdateUiPerTick();

		_binggulTx.transform.Rotate(Vector3.forward, _speed * Time.deltaTime);
	}
	
	public void ActivateAndUpdateUi ()
	{
		Activate();
	}

	public override void Deactivate ()
	{
		// テスト用の処理
		if(testCheck)
			return;

		// Calls the base only while active; with testCheck set, it never hides.
		if(IsActive()) {
			base.Deactivate();
		}
	}

	public override void Reset ()
	{
		base.Reset();
	}

	protected override void InitForTest ()
	{
		Init();
		ActivateAndUpdateUi();
	}
}
