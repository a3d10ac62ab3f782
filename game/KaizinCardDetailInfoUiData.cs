/*
 * Popup data for the card detail popup. The button list is copied into a new list, so later
 * changes to the caller's list do not reach the popup. A null list stays null, which hides every
 * button. By default no assets are unloaded and the front face shows first.
 */
using System.Collections.Generic;

using UnityEngine;

public class KaizinCardDetailInfoUiData : PopUpUiData
{
    public KaizinCardDataCv _kaizinCardDataCv { get; private set; }
    public List<BtData> _btDataList { get; private set; }
    public bool _unloadUnusedAssets { get; private set; }
    public UiId _prevSceneUiId { get; private set; }
    public bool _isFrontFirst { get; private set; }

    public KaizinCardDetailInfoUiData(
            UiId prevSceneUiId,
            KaizinCardDataCv kaizinCardDataCv,
            List<BtData> btDataList = null,
            bool unloadUnusedAssets = false,
            bool isFrontFirst = true)
    : base(UiId.PopUpUi_KaizinCardDetailInfoUi, false)
    {
        _prevSceneUiId = prevSceneUiId;
        _kaizinCardDataCv = kaizinCardDataCv;
        if (btDataList != null)
        {
            _btDataList = new List<BtData>();
            _btDataList.AddRange(btDataList);
        }
        _unloadUnusedAssets = unloadUnusedAssets;
        _isFrontFirst = isFrontFirst;
    }

}
