/*
 * Writes a cost number and places the title label just left of it.
 */
using UnityEngine;

public class CostUiCtrl : UiCtrl
{
    public UILabel _CostTitleLb;
    public UILabel _CostNumLb;

	public void ActivateAndUpdateUi(int lv)
	{
		Activate();
		UpdateUi(lv);
	}

	public void UpdateUi(int cost)
	{
	    _CostNumLb.text = cost.ToString();

	    var tmpNum = _CostNumLb.relativeSize;
        var scale = (int)_CostNumLb.transform.localScale.x;
	    // Width is relativeSize.x times the truncated x scale; a relativeSize.x of 3 at scale 20
	    // puts the title 62 units to the left.
	    var width = tmpNum.x * scale;

        var btnMargin = 2;

        var labelPos = _CostNumLb.transform.localPosition;
        labelPos.x -= (width + btnMargin);

        _CostTitleLb.transform.localPosition = labelPos;
	}
}
