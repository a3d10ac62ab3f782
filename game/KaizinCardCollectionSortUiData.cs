/*
 * Sort tab entry pairing a caption id with the sort method the group view applies when the tab is
 * selected.
 */
using UnityEngine;

public class KaizinCardCollectionSortUiData : ButtonContentsUiData
{
    public KaizinCardCollectionSortUiData(KaizinCardCollectionSortMethod kaizinCardCollectionSortMethod, string capId)
        : base(capId, true)
    {
        _kaizinCardCollectionSortMethod = kaizinCardCollectionSortMethod;
    }

    public KaizinCardCollectionSortMethod _kaizinCardCollectionSortMethod { get; private set; }
}
