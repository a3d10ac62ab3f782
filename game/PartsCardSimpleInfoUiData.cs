/*
 * Holds the parts card and the button list for its info pop-up. The constructor copies btDataList
 * into a new list, so passing null throws at AddRange.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartsCardSimpleInfoUiData : PopUpUiData
{
    public PartsCardSimpleInfoUiData(UiId uiId, PartsCardDataCv partsCardDataCv, List<BtData> btDataList)
        : base(uiId)
    {
        _partsCardDataCv = partsCardDataCv;

        _btDataList = new List<BtData>();
        _btDataList.AddRange(btDataList);
    }

    public PartsCardDataCv _partsCardDataCv { get; private set; }
    public List<BtData> _btDataList { get; private set; }
}
