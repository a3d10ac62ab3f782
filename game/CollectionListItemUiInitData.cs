/*
 * Gives each collection row a reference to the group view so the row can redraw that list after a
 * reward claim.
 */
using UnityEngine;

public class CollectionListItemUiInitData : IUiInitData
{
    /// <summary>
    /// コレクションリストアイテムの_collectionListItemUiCtrlからHandleReceiveRewardBtの後に更新したいからそのため。
    /// </summary>
    public KaizinCardCollectionUiCtrl_ByGroup _kaizinCardCollectionUiCtrl_ByGroup;

    public CollectionListItemUiInitData(KaizinCardCollectionUiCtrl_ByGroup uiCtrl)
    {
        _kaizinCardCollectionUiCtrl_ByGroup = uiCtrl;
    }
}
