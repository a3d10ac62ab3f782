/*
 * Move data for the shop scene: which tab opens first, plus optional data passed once to that tab.
 */
using UnityEngine;

public class ShopSceneUiData : IUiData {

    public UiId _initChildUiId { get; private set; }
    public IUiData _childUiData;

    public ShopSceneUiData(UiId initChildUiId, IUiData childUiData = null) {
        _initChildUiId = initChildUiId;
        _childUiData = childUiData;
    }
}
