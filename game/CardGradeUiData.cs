/*
 * Carries the card whose grade CardGradeUiCtrl shows, under the given popup id.
 */
using UnityEngine;

public class CardGradeUiData : PopUpUiData
{
    public CardDataCv _cardDataCv;
    public CardGradeUiData(UiId uiId, CardDataCv cardDataCv) : base(uiId, false)
    {
        _cardDataCv = cardDataCv;
    }
}
