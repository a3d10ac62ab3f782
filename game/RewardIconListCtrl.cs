/*
 * Fills a row of pooled reward icons from a list of reward infos. The prefab loader fills
 * _rewardIconsUiList for the entry count, then every icon in that list is initialized and either
 * shown with its entry's type, id and count or, past the last entry, deactivated.
 */
using UnityEngine;
using System.Collections.Generic;
using static Entity;

/// <summary>
/// Shows a list of rewards, one pooled reward icon per entry.
/// </summary>
public class RewardIconListCtrl : UiCtrl
{
    public PrefabLoader _rewardIconsUiPl;

    private List<GameObject> _rewardIconsUiList = new List<GameObject>();

    public void UpdateUi(List<RewardInfo> rewardInfoList)
    {
        _rewardIconsUiPl.GetGoList(rewardInfoList.Count, _rewardIconsUiList);

        for (int i = 0; i < _rewardIconsUiList.Count; i++)
        {
            RewardIconsUiCtrl rewardIconsUiCtrl = _rewardIconsUiList[i].GetComponent<RewardIconsUiCtrl>();
            rewardIconsUiCtrl.Init();

            // Icons beyond the entry count, such as a fourth icon when there are three rewards,
            // are hidden rather than removed.
            if (i < rewardInfoList.Count)
            {
                RewardQuantity rewardQuantity = new RewardQuantity();
                rewardQuantity.type = rewardInfoList[i]._type;
                rewardQuantity.id = rewardInfoList[i]._id;
                rewardQuantity.cnt = rewardInfoList[i]._cnt;
                rewardIconsUiCtrl.ActivateAndUpdateUi(rewardQuantity);
            }
            else
            {
                rewardIconsUiCtrl.Deactivate();
            }
        }
    }
}
