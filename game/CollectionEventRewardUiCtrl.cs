/**
 * @file CollectionEventRewardUiCtrl.cs
 * @brief コレクションイベントの報酬を表示するUI
*/

using UnityEngine;

/// <summary>
/// Shows the collection event points earned, together with the running collection event's icon,
/// name and description, then plays a card sfx over the popup.
/// </summary>
public class CollectionEventRewardUiCtrl : PopUpUiCtrl
{
    /// <summary>
    /// _CountLb receives the point count; the other three are filled from the live event DB entry.
    /// </summary>
    public UILabel _NameLb; /**< ラベル:名前**/
    public UITexture _IconTx; /**< テクスチャ:アイコン**/
    public UILabel _CountLb; /**< ラベル:カウント(数)**/
    public UILabel _DescLb; /**< ラベル:説明**/

    #region Unity callback method
    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_CollectionEventReward);
    }
    #endregion

    #region Public method
    public override void Init()
    {
        base.Init();
    }

    /**
     * @brief 情報を更新して表示する
     * @param [uiData] 表示に必要な情報
     * @param [deactivateCb] 非表示にする
    */
    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        // UIデータのダウンキャスト
        CollectionEventItemRewardUiData castUiData = uiData as CollectionEventItemRewardUiData;

        // 情報更新
        UpdateUi(castUiData);

        // Loads the card-show sfx with no callback and binds its GET_01 slot to this popup's own
        // GameObject, so the effect animates the whole popup.
        _sfxContainer = SfxManager.instance.LoadSfxBySfxId("show_parts_card");
        _sfxContainer.SetGameObjectSlot("GET_01", this.gameObject);
    }

    /**
     * @brief UIを更新する
     * @param[in] uiData 情報
    */
    public void UpdateUi(CollectionEventItemRewardUiData uiData)
    {
        // コレクションポイントの設定
        _CountLb.text = uiData._collectionEventPoint.ToString();
        // イベントスクラップの取得
        Entity.LiveEventScrap eventScrap = ClCvCommonInterface.Instance._clCtrl._clientLogic._liveEventMgr.GetEventByEventType((int)LiveEventKindType.Collection);
        // イベントの取得
        if (eventScrap != null)
        {
            // Reached only when a collection event is found; otherwise the icon, name and
            // description keep their previous contents.
            LiveEventDbData liveEventData = LiveEventDbMgr.Instance.GetLiveEventDbData(eventScrap.resId);
            // アイコン読み込み
            SpriteLoader.LoadSprite(_IconTx, liveEventData.iconSpPath);
            // 名前の設定
            _NameLb.text = CapDbMgr.GetCap(liveEventData.nameCapId);
            // 説明の設定
            _DescLb.text = CapDbMgr.GetCap(liveEventData.descCapId);
        }
    }

    /**
     * @brief 非表示にする
    */
    public override void Deactivate()
    {
        base.Deactivate();
    }

    #endregion


    #region Private method
    /// <summary>
    /// Has the sfx callback signature and closes the popup on any event type.
    /// </summary>
    private void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        Deactivate();
    }
    #endregion
}
