/*
 * Shows a group of buttons for a message popup, giving each button its BtData and the shared click
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class MsgBtCtrl : MonoBehaviour
{
    public BtCtrl[] _btCtrlList;
    
    public void UpdateAndActivate(List<BtData> btInitDataList, CallbackType clickCb = null)
    {
        NGUITools.SetActive(gameObject, true);

        for (int idx = 0; idx < _btCtrlList.Length; ++idx)
        {
            var btCtrl = _btCtrlList[idx];
            // Buttons beyond the data count are left as they were, and data entries beyond the
            // buttons are ignored.
            if (idx < btInitDataList.Count)
            {
                BtData data = btInitDataList[idx];
                btCtrl.UpdateUi(data, clickCb);
            }
        }
    }

    // 목록에 따로 Deactivate가 없어서 추가하여 사용
    public void Deactivate()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
