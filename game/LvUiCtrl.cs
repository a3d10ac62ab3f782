/*
 * Shows a level number with a title label that is moved to sit just left of the number whenever
 * the number changes.
 */
using UnityEngine;

public class LvUiCtrl : UiCtrl
{
	public UILabel _LvTitleLb;
	public UILabel _LvNumLb;

	public void ActivateAndUpdateUi(int lv)
	{
		Activate ();
		UpdateUi (lv);
	}

	public void UpdateUi(int lv)
	{
		_LvNumLb.text = lv.ToString ();

		// Width is relative size times the integer-truncated x scale. With the number at x 100, a
		// relative width of 2 and scale 20, the title goes to 100 - 40 - 2 = 58.
		Vector2 lvNumLbTextSize = _LvNumLb.relativeSize;
		int scale = (int)_LvNumLb.transform.localScale.x;
		float shiftPosX_LvNumLb = lvNumLbTextSize.x * scale;
		float displaceDistance = 2;

		Vector3 lvTitleLbPosition = _LvNumLb.transform.localPosition;
		lvTitleLbPosition.x = lvTitleLbPosition.x - shiftPosX_LvNumLb - displaceDistance;
		lvTitleLbPosition.y = _LvTitleLb.transform.localPosition.y;
		_LvTitleLb.transform.localPosition = lvTitleLbPosition;
	}
}
