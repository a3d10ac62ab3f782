/*
 * Fills the list of acquired DNA code items for a mission. Activate hides every item, and UpdateUi
 * maps each nonzero count to the DNA code given by the leader's acquirable index and the mission's
 * DNA set.
 */
using System.Collections.Generic;
using UnityEngine;


public class MissionUi_AcquiredDnaCodeUiCtrl : UiCtrl
{
    #region publiv variables

    public UnityEngine.GameObject[] _acquiredCardListItemUiList;

    #endregion


    #region public functions

    public MissionUi_AcquiredDnaCodeUiCtrl()
        : base() { }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
    }

    public override void Activate()
    {
        base.Activate();

        foreach (GameObject go in _acquiredCardListItemUiList)
        {
            go.GetComponent<MissionUi_AcquiredDnaCodeItemUiCtrl>().Activate();
        }
    }

    public void UpdateUi(int leaderId, int missionId, List<int> aquiredDnaCodeCountList)
    {
        UpdateAcquiredCardListItemUi(leaderId, missionId, aquiredDnaCodeCountList);
    }
    #endregion

    #region private functions
    private void UpdateAcquiredCardListItemUi(int leaderId, int missionId, List<int> dnaCodeCountList)
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(missionId);

        DnaSetDbData dnaSetDbData = null;

        // A dnaSetDbId of -1 means the mission has no set. Counted items then keep the state
        // Activate left them in.
        if (missionDbData.dnaSetDbId != -1)
        {
            dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData(missionDbData.dnaSetDbId);
        }

        LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(leaderId);

        int itemIndex = 0;

        // Nonzero counts are packed into consecutive items. Example: counts [0, 3, 0, 1] fill item
        // 0 with count 3 from index 1 and item 1 with count 1 from index 3. The list needs at
        // least four counts, and the item array needs one entry per nonzero count.
        for (int i = 0; i < 4; ++i)
        {
            if (dnaCodeCountList[i] != 0)
            {
                MissionUi_AcquiredDnaCodeItemUiCtrl missionUiAcquiredDnaCodeItemUiCtrl = _acquiredCardListItemUiList[itemIndex].GetComponent<MissionUi_AcquiredDnaCodeItemUiCtrl>();

                int acquirableDnaIndex = leaderDbData.acquirableDnaIndexList[i];

                if (dnaSetDbData != null)
                {
                    // The acquirable index is one-based: an index of 2 selects dnaCodeDbIdList[1].
                    int dnaCodeDbId = dnaSetDbData.dnaCodeDbIdList[acquirableDnaIndex - 1];
                    missionUiAcquiredDnaCodeItemUiCtrl.UpdateUi(dnaCodeCountList[i], dnaCodeDbId);
                }
                ++itemIndex;
            }
        }
    }
    #endregion
}
