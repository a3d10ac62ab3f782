/*
 * Raid list popup. On activation it requests raid data, and the response callback rebuilds the
 * list with UpdateUi. UpdateUi asks the prefab loader for one object per raid, re-initialises
 * every returned row with this popup, fills the rows that have a matching raid and deactivates the
 * rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionRaidListPopUpUiCtrl : PopUpUiCtrl
{
    public PrefabLoader _raidContentsUiPl;

    private List<GameObject> _raidContentsUiList = new List<GameObject>();

    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_MissionRaidListPopUpUi);
    }

    #endregion

    #region Public method

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        ClCvEventMgr.SendReqRaidDataEvent(null, (System.EventArgs resEventArgs) =>
        {
            ClCvEventMgr.ResRaidDataEventArgs args = resEventArgs as ClCvEventMgr.ResRaidDataEventArgs;
            // Rows are built only when this response arrives, not during activation itself.
            UpdateUi(args._raidRoomSimpleCvDataList);
        });
    }

    public void UpdateUi(List<RaidRoomSimpleCvData> raidRoomSimpleCvDataList)
    {
        _raidContentsUiPl.GetGoList(raidRoomSimpleCvDataList.Count, _raidContentsUiList);
        {
            for (int i = 0; i < _raidContentsUiList.Count; i++)
            {
                RaidContentsUiCtrl raidContentsUiCtrl = _raidContentsUiList[i].GetComponent<RaidContentsUiCtrl>();

                // Listのカウント数とprefabの生成数が異なるので、不都合が出ないように初期化処理を組む
                raidContentsUiCtrl.Init(new RaidContentUiInitData(this));

                // For example, 2 raids and 4 rows from the loader fill rows 0 and 1 and deactivate
                // rows 2 and 3.
                if (raidRoomSimpleCvDataList != null && i < raidRoomSimpleCvDataList.Count)
                {
                    RaidRoomSimpleCvData raidRoomSimpleCvData = raidRoomSimpleCvDataList[i];
                    raidContentsUiCtrl.ActivateAndUpdateUi(raidRoomSimpleCvData);
                }
                else
                {
                    raidContentsUiCtrl.Deactivate();
                }
            }
        }
    }
    public override void Deactivate()
    {
        base.Deactivate();
    }

    #endregion

    #region Button event method

    public void HandleClickBackBt()
    {
        Deactivate();
    }

    #endregion
}
