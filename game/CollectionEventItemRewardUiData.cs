/**
 * @file CollectionEventRewardUiData.cs
 * @brief コレクションイベント報酬演出UIのデータ
*/


public class CollectionEventItemRewardUiData : PopUpUiData
{
    /**
     * @brief コレクションイベントポイントの取得
    */
    public int _collectionEventPoint
    {
        get;
        private set;
    }

    #region Constructor
    /**
     * @brief コンストラクタ
     * @param[in] collectionEventPoint コレクションイベントポイント
     * @param[in] isCloseAfterDelayTime 
    */
    public CollectionEventItemRewardUiData(int collectionEventPoint, bool isCloseAfterDelayTime = false)
        :base(UiId.PopUpUi_CollectionEventReward, isCloseAfterDelayTime)
    {
        _collectionEventPoint = collectionEventPoint;
    }
    #endregion
}
