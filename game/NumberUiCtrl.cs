/*
 * Draws an integer as digit sprites, choosing the sprite set (damage, heal, coin or small) by
 * NumType. It stores in _mostLeftNumPos the local position of the leftmost digit drawn.
 */
using UnityEngine;

public class NumberUiCtrl : UiCtrl
{
    public GameObject[] _numSpList;

    int _activateDepth = -1;
    public Vector3 _mostLeftNumPos
    { 
        get;
        private set;
    }

    public NumberUiCtrl() : base()
    {

    }

    protected override void StartUi()
    {
        base.StartUi();
    }

    public void ActivateAndUpdateUi(int num, NumType numType, bool useInSfx, int boaderDepth = 0)
    {
        Activate();

        UpdateUi(num, numType, useInSfx, boaderDepth);
    }

	public void UpdateUi(int num, NumType numType , bool useInSfx = false, int boaderDepth = 0)
    {
        if (_activateDepth == -1)
        {
            _activateDepth = _numSpList[0].GetComponent<UISprite>().depth;
        }

        // Slot 0's current colour is read before any change and copied to every digit drawn.
        var defaultColor = _numSpList[0].GetComponent<UISprite>().color;

        // In effect mode no slot is hidden: every depth drops to 0, and only the digits drawn get
        // the cached depth back. Otherwise every slot is hidden first.
        if ( useInSfx == true )
        {
            foreach( var go in _numSpList )
            {
                go.GetComponent<UISprite>().depth = 0;
            }
        } else {
            foreach(var go in _numSpList){
                NGUITools.SetActive(go, false);
            }
        }

        var _num = num;
        var length = _numSpList.Length;

        for (var i = length - 1; i >= 0;i--) 
        { 
	        var numDokuryoku = 10;
	        var amari = _num%numDokuryoku;
	        var nn = amari;

            string numName = null;

            switch (numType)
            {
                case NumType.Damage:
                    numName = "img_font_damage_" + nn;
                    break;
                case NumType.Heal:
                    numName = "img_font_heal_" + nn;
                    break;
                case NumType.Coin:
                    numName = "img_Font_Coin_" + nn;
                    break;
                case NumType.Num:
                    numName = "img_font_small_" + nn;
                    break;

            }

	        var go = _numSpList[i];
	        NGUITools.SetActive(go, true);
            go.GetComponent<UISprite>().depth = _activateDepth;
	        go.GetComponent<UISprite>().spriteName = numName;
            go.GetComponent<UISprite>().color = defaultColor;
	        _num /= numDokuryoku;
            // Example with three slots and 42: slot 2 shows 2, slot 1 shows 4, the quotient
            // reaches 0 and slot 1's position is stored. If the number has more digits than there
            // are slots, the loop ends without this break and _mostLeftNumPos keeps its previous
            // value.
            if (_num == 0)
            {
                _mostLeftNumPos = go.transform.localPosition;
                break;
            }
        }
    }

}
