/*
 * Shows a normal item thumbnail by database id plus an owned-count caption. Init must run first so
 * the inner thumbnail control is found.
 */
using UnityEngine;

public class NormalItemThumbAndCountUiCtrl : UiCtrl
{
	public PrefabSlot _NormalItemThumbUiPs;
	NormalItemThumbUiCtrl _normalItemThumbUiCtrl;

	public UILabel _countLb;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		_normalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();
	}

	public void ActivateAndUpdateUi(int normalItemDbId, int count = 0)
	{
		_normalItemThumbUiCtrl.ActivateAndUpdateUi(normalItemDbId);
        // Count defaults to 0, so callers that omit it still get the caption filled with 0.
        _countLb.text = CapDbMgr.GetCap("owned_count_x", count);
	}
}
