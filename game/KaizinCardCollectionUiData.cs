/*
 * Data handed to both collection views on activation: the ids of owned cards and of collections
 * whose reward is already received.
 */
using UnityEngine;
using System.Collections.Generic;

public class KaizinCardCollectionUiData : IUiData
{
    public KaizinCardCollectionUiData(HashSet<int> collectedCardSet, List<int> rewardReceivedCollectionList)
    {
        _collectedCardSet = collectedCardSet;
        _rewardReceivedCollectionList = rewardReceivedCollectionList;
    }

    public HashSet<int> _collectedCardSet { get; private set; }

    public List<int> _rewardReceivedCollectionList { get; private set; }
}
