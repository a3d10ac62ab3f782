/*
 * Carries the id of the parts card whose full details are shown.
 */
using UnityEngine;

public class PartsCardDetailInfoUiData : PopUpUiData
{
    public PartsCardDetailInfoUiData(UiId uiId, int partsCardDdId)
        : base(uiId)
    {
        _partsCardDdId = partsCardDdId;
    }

    public int _partsCardDdId { get; private set; }
}
