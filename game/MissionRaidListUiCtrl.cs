/*
 * Controller for the mission raid list. It registers as Mission_RaidListUi on Awake. Each update
 * asks the prefab loader for one object per raid room and gives every object this controller as
 * init data. Objects with a matching room are filled and shown, and the rest are deactivated. The
 * back button deactivates the whole list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// ミッション画面_レイド一覧UIコントローラ
public class MissionRaidListUiCtrl : UiCtrl
{
    public PrefabLoader _raidContentsUiPl; // プレハブローダ

    private List<GameObject> _raidContentsUiList = new List<GameObject>();
    
    private void Awake()
    {
        AwakeUi(UiId.Mission_RaidListUi);
    }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
    }

    public void ActivateAndUpdateUi(List<RaidRoomSimpleCvData> raidRoomSimpleCvDataList)
    {
        Activate();
        
        UpdateUi(raidRoomSimpleCvDataList);
    }

    /// <summary>
    /// A null list counts as zero rooms. Any object beyond the room count is deactivated: with 3
    /// rooms and 5 objects, indexes 3 and 4 are turned off.
    /// </summary>
    public void UpdateUi(List<RaidRoomSimpleCvData> raidRoomSimpleCvDataList)
    {
        // プレハブローダでプレハブを取得する
        _raidContentsUiPl.GetGoList(raidRoomSimpleCvDataList != null ? raidRoomSimpleCvDataList.Count : 0,
                                    _raidContentsUiList);

        for (int idx = 0; idx < _raidContentsUiList.Count; ++idx)
        {
            RaidContentsUiCtrl raidContentsUiCtrl = _raidContentsUiList[idx].GetComponent<RaidContentsUiCtrl>();
                
            // Every item is reinitialized on each update, before it is either filled or
            // deactivated.
            raidContentsUiCtrl.Init(new RaidContentUiInitData(this));

            if (raidRoomSimpleCvDataList != null
                && idx < raidRoomSimpleCvDataList.Count)
            {
                RaidRoomSimpleCvData raidRoomSimpleCvData = raidRoomSimpleCvDataList[idx];
                raidContentsUiCtrl.ActivateAndUpdateUi(raidRoomSimpleCvData);
            }
            else
            {
                raidContentsUiCtrl.Deactivate();
            }
        }
    }
    
    public void HandleClickBackBt()
    {
        Deactivate();
    }
}
