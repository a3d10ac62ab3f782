/*
 * One row's input: the collection DB id and the collection/reward state the group view computed
 * for it.
 */
using UnityEngine;


public class CollectionListItemUiData : IUiData
{
    public KaizinCardCollectionState _kaizinCardCollectionState;

    public int _collectionDbId;

    public CollectionListItemUiData(KaizinCardCollectionState kaizinCardCollectionState, int collectionDbId)
    {
        _kaizinCardCollectionState = kaizinCardCollectionState;
        _collectionDbId = collectionDbId;
    }
}
