/*
 * Fills one row of a deck-buff table with the number of matching cards and the buff ratio as a
 * percent, both read from the buff entry at the given index. An index with no entry leaves the row
 * untouched. Only the current buff recolors both labels with the period-buff text color; the
 * marker object is shown or hidden to match on every call.
 */
using UnityEngine;


public class KaizinTypeBuffContentsUiCtrl : PopUpUiCtrl
{
    public UILabel _CountLb;
    public UILabel _BuffRatioLb;

    public GameObject _CurBuffGo;

    public void UpdateUi(int index, bool isCurBuff)
    {
        var deckBuffDbData = DeckBuffDbMgr.Instance.GetDeckBuffDbData(index);
        if (deckBuffDbData != null)
        {
            _CountLb.text = CapDbMgr.GetCap("buff_kaizin_card_count", deckBuffDbData._matchCount);
            _BuffRatioLb.text = CapDbMgr.GetCap("percent",
                                                RbMath.GetPercent(deckBuffDbData._periodBuffRatio));

            if (isCurBuff)
            {
                _CountLb.color  = ClientViewConst._colorSetting._PeriodBuffTextColor;
                _BuffRatioLb.color = _CountLb.color;
            }

            _CurBuffGo.SetActive(isCurBuff);
        }
    }
}
