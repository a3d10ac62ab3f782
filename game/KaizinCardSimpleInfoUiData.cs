/*
 * Popup data for a simple card info popup whose id the caller chooses. The button list is always
 * copied, and List.AddRange throws on null, so callers must pass a list, even an empty one.
 */
using System.Collections.Generic;

using UnityEngine;

public class KaizinCardSimpleInfoUiData : PopUpUiData
{
    public KaizinCardDataCv _kaizinCardDataCv { get; private set; }
    public List<BtData> _btDataList { get; private set; }

    public KaizinCardSimpleInfoUiData(
            UiId uiId,
            KaizinCardDataCv kaizinCardDataCv,
            List<BtData> btDataList)
    : base(uiId, false)
    {
        _kaizinCardDataCv = kaizinCardDataCv;
        _btDataList = new List<BtData>();
        _btDataList.AddRange(btDataList);
    }
}
