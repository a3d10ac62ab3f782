/*
 * Pop-up data for the box gacha pop-up. The gacha id selects the box event, and the button list is
 * copied, so a null argument leaves the list empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoxGachaPopUpUiData : PopUpUiData 
{
	public int _gachaId;
    public List<BtData> _btInitDataList = new List<BtData>();

    public BoxGachaPopUpUiData(UiId uiId, int gachaId, List<BtData> btInitDataList = null,CallbackType cb = null) : base(uiId, false)
	{
		_gachaId = gachaId;
        _btInitDataList.Clear();
        if (btInitDataList != null)
        {
            _btInitDataList.AddRange(btInitDataList);
        }
    }
}
