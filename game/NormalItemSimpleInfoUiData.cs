/*
 * Holds the item and the button list for the normal-item info pop-up. The constructor copies
 * btDataList into a new list, so passing null throws at AddRange.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalItemSimpleInfoUiData : PopUpUiData
{
    public NormalItemSimpleInfoUiData(UiId uiId, NormalItemCvData normalItemCvData, List<BtData> btDataList)
        : base(uiId)
    {
        _normalItemCvData = normalItemCvData;

        _btDataList = new List<BtData>();
        _btDataList.AddRange(btDataList);
    }

    public NormalItemCvData _normalItemCvData { get; private set; }
    public List<BtData> _btDataList { get; private set; }
}
