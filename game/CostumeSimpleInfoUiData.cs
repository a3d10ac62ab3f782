/*
 * Carries the costume and its button list for the simple info pop-up. The buttons are copied into
 * a new list, so later caller changes don't reach it.
 */
using System.Collections.Generic;

public class  CostumeSimpleInfoUiData :  PopUpUiData
{
    public CostumeDataCv _costumeDataCv { get; private set; }
    public List<BtData> _btDataList { get; private set; }

    public CostumeSimpleInfoUiData(UiId uiId, CostumeDataCv costumeDataCv, List<BtData> btDataList) : 
        base(uiId, false)
    {
        _costumeDataCv = costumeDataCv;
        _btDataList = new List<BtData>();
        _btDataList.AddRange(btDataList);
    }
}
