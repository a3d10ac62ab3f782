/*
 * Claim button on a collection row: a click forwards to the row's HandleReceiveRewardBt, so
 * _collectionListItemUiCtrl must point at the row that owns this button.
 */
using UnityEngine;

public class CollectionRewardRecieveBtCtrl : UiCtrl
{
    //----------------------------------------------------
    // MEMBER VARIABLES
    //----------------------------------------------------

    /// <summary>
    /// このオブジェクトを持つアイテムのCollectionListItemUiCtrlのCtrl
    /// </summary>
    public CollectionListItemUiCtrl _collectionListItemUiCtrl;

    //----------------------------------------------------
    // METHOD
    //----------------------------------------------------


    //-----------------------
    // ボタンをクリックした
    //-----------------------
    private void OnClick()
    {
        _collectionListItemUiCtrl.HandleReceiveRewardBt();
    }


}
