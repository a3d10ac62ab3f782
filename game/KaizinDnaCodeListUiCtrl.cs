/*
 * Shows the DNA codes of the strike data's set in Inspector-assigned slots, and reports which slot
 * is checked. Each slot carries a KaizinDnaCodeUiCtrl and a UICheckbox. UpdateUi fills the slots,
 * Reset unchecks all of them, and GetSelectedDnaCode reads back the data of the checked slot.
 */
using UnityEngine;

public class KaizinDnaCodeListUiCtrl : UiCtrl
{
    // Inspector向け.
    public GameObject[] _kaizinDnaCodeUiList;

    public void UpdateUi(StrikeUiData strikeUiData)
    {
        for (int index = 0; index < _kaizinDnaCodeUiList.Length; index++)
        {
            var kaizinDnaCodeUi = _kaizinDnaCodeUiList[index];
            // With no set, and for slots past the code array, the slot is deactivated. For
            // example, 2 codes and 4 slots show only slots 0 and 1.
            if (strikeUiData._dnaSetCvData != null &&
                index < strikeUiData._dnaSetCvData._dnaCodeCvDataArray.Length)
            {
                DnaCodeCvData dnaCodeCvData = strikeUiData._dnaSetCvData._dnaCodeCvDataArray[index];
                kaizinDnaCodeUi.GetComponent<KaizinDnaCodeUiCtrl>().ActivateAndUpdateUi(dnaCodeCvData);
            }
            else
            {
                kaizinDnaCodeUi.GetComponent<KaizinDnaCodeUiCtrl>().Deactivate();
            }
        }
    }

    public override void Reset()
    {
        base.Reset();
        foreach (GameObject kaizinDnaCodeUi in _kaizinDnaCodeUiList)
        {
            if (kaizinDnaCodeUi.GetComponent<UICheckbox>().isChecked)
            {
                kaizinDnaCodeUi.GetComponent<UICheckbox>().isChecked = false;
            }
        }
    }

    public DnaCodeCvData GetSelectedDnaCode()
    {
        DnaCodeCvData dnaCodeCvData = null;

        // Returns the first checked slot in array order, or null when none is checked.
        for (int index = 0; index < _kaizinDnaCodeUiList.Length; index++)
        {
            var kaizinDnaCodeUi = _kaizinDnaCodeUiList[index];
            if (kaizinDnaCodeUi.GetComponent<UICheckbox>().isChecked)
            {
                dnaCodeCvData = kaizinDnaCodeUi.GetComponent<KaizinDnaCodeUiCtrl>()._dnaCodeCvData;
                break;
            }
        }
        
        return dnaCodeCvData;
    }
    
    public void SetCheckKaizinDnaCodeUi(int index, bool isChecked)
    {
        // index must lie within the slot array.
        var kaizinDnaCodeUi = _kaizinDnaCodeUiList[index];
        kaizinDnaCodeUi.GetComponent<KaizinDnaCodeUiCtrl>().SetCheck(isChecked);
    }
}
