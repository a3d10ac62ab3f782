/*
 * Shows guts as a formatted "current/max" caption and as a slider fill ratio.
 */
using UnityEngine;

public class KaizinCardDeckGutsUiCtrl : UiCtrl
{
	public UILabel _GutsLb;
    public UISlider _GutsSl;



	public void UpdateUi( int curGuts, int maxGuts )
	{
	    _GutsLb.text = CapDbMgr.GetCap( "string_slash_string_no_space", curGuts, maxGuts );
	    // Float division: 30 of 120 gives 0.25, and a maxGuts of 0 yields infinity or NaN instead
	    // of throwing.
	    _GutsSl.sliderValue = (float)curGuts / (float)maxGuts;
	}
}
