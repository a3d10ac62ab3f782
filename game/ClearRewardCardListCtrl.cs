/*
 * Shows a list of item ids as pooled slots. The PrefabLoader on this object fills
 * _clearRewardCardListItemUiList for itemIdList.Count entries, and each slot is then reset with
 * Init before being shown with its id or deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClearRewardCardListCtrl : UiCtrl
{

    private List<GameObject> _clearRewardCardListItemUiList = new List<GameObject>();

    public void UpdateUi(List<int> itemIdList)
    {
        PrefabLoader prefabLoader = gameObject.GetComponent<PrefabLoader>();
        prefabLoader.GetGoList(itemIdList.Count, _clearRewardCardListItemUiList);

        for (int i = 0; i < _clearRewardCardListItemUiList.Count; i++)
        {
            GameObject go = _clearRewardCardListItemUiList[i];
            go.GetComponent<MissionAcquiredItemUiCtrl>().Init();

            // The pool may hold more objects than there are ids, and each extra slot is hidden
            // rather than removed.
            if (i < itemIdList.Count)
            {
                int itemId = itemIdList[i];
                go.GetComponent<MissionAcquiredItemUiCtrl>().ActivateAndUpdateUi(itemId);
            }
            else
            {
                // データ無し
                go.GetComponent<MissionAcquiredItemUiCtrl>().Deactivate();
            }
        }
    }
}
