/*
 * Pop-up data for the simple agit pop-up. The constructor copies the button list into a new list,
 * so later changes to the caller's list don't reach the pop-up.
 */
using System.Collections.Generic;

public class AgitSimpleInfoUiData : PopUpUiData
{
    public AgitDataCv _agitDataCv { get; private set; }
    public List<BtData> _btDataList { get; private set; }

    public AgitSimpleInfoUiData(UiId uiId, AgitDataCv agitDataCv, List<BtData> btDataList)
        : base(uiId, false)
    {
        _agitDataCv = agitDataCv;
        _btDataList = new List<BtData>();
        _btDataList.AddRange(btDataList);
    }
}
