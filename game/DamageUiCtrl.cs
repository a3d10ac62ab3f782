/*
 * Draws an integer as digit sprites, one per slot in _numSpList, filling from the last slot
 * leftwards. The first call caches slot 0's depth and reapplies it to every digit drawn.
 */
using UnityEngine;

public class DamageUiCtrl : UiCtrl 
{
	public GameObject[] _numSpList;

    int _activateDepth = -1;

    public DamageUiCtrl() : base()
    {

    }

    protected override void StartUi () 
	{
		base.StartUi();
	}

	public void ActivateAndUpdateUi(int num) 
	{
		Activate ();
		UpdateUi(num);
	}

	public void UpdateUi(int num)
    {
        if (_activateDepth == -1)
        {
            _activateDepth = _numSpList[0].GetComponent<UISprite>().depth;
        }

        foreach (var go in _numSpList)
        {
            NGUITools.SetActive(go, false);
        }

        var _num = num;
        var length = _numSpList.Length;

        // Example with four slots and 305: slot 3 shows 5, slot 2 shows 0, slot 1 shows 3, then
        // the quotient is 0 and slot 0 stays hidden. An input of 0 still shows one digit.
        for (var i = length - 1; i >= 0;i--) 
        { 
            var numDokuryoku = 10;
            var amari = _num%numDokuryoku;
            var nn = amari;

            var go = _numSpList[i];
            NGUITools.SetActive(go, true);
            go.GetComponent<UISprite>().depth = _activateDepth;
            var numName = "img_font_num_" + nn;
            go.GetComponent<UISprite>().spriteName = numName;

            _num /= numDokuryoku;
            if (_num == 0) break ;
        }
    }

}
