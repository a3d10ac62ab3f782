/*
 * Renders one collection row. From a collection DB id and a precomputed state, it fills up to five
 * card thumbnails and darkens the ones the player doesn't own. It sets the number/name,
 * description and reward labels, and shows either a claim button, a cleared mark or a dimmed
 * reward icon. UpdateUi must follow Init, because Init stores the init data that the reward flow
 * later uses to refresh the owning list. Claiming is a chain: the button handler sends the claim
 * to the server, its callback queues a confirmation popup, and that popup's callback requests the
 * card album and then redraws the whole group list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionListItemUiCtrl : UiCtrl
{
    #region UiObject
    /// <summary>
    /// Five thumbnail slots are expected: UpdateCardSlot indexes entries 0 to 4 directly, and each
    /// entry's _go must carry a CollectionKaizinCardThumbUiCtrl.
    /// </summary>
    public List<PrefabSlot> _cardSlotList;

    public UILabel _collectionNoAndNameLb;

    public UILabel _collectionDescLb;

    public UILabel _rewardNameLb;

    public UITexture _rewardIconTx;

    public GameObject _rewardIcon;

    public UISprite _rewardClearSp;

    /// <summary>
    /// CollectionRewardRecieveBtを検索する時用。
    /// </summary>
    public GameObject _receiveRewardBt;
    #endregion UiObject

    #region Prefab
    /// <summary>
    /// カードが未所持の場合の色
    /// </summary>
    public Color _uncollectedCardColor;
    #endregion Prefab

    #region Member
    #region アイテム表示に使用
    /// <summary>
    /// 表示するコレクションのDB情報
    /// </summary>
    private CollectionDbData _collectionDbData;

    /// <summary>
    /// 収集済みのカードのセット（チーム編成も含めて持っている全部）
    /// </summary>
    private HashSet<int> _collectedCardSet;
    #endregion アイテム表示に使用

    /// <summary>
    /// Set by Init; it stays null unless the init data is a CollectionListItemUiInitData, and
    /// ReceiveRewardPopUpCb depends on it.
    /// </summary>
    private CollectionListItemUiInitData _collectionListItemUiInitData;
    #endregion Member

    #region Method
    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        _collectionListItemUiInitData = initData as CollectionListItemUiInitData;
    }

    /// <summary>
    /// アイテムのUiを最新の情報に更新する
    /// </summary>
    /// <param name="collectedCardSet">収集済みのカードのセット</param>
    public void UpdateUi(HashSet<int> collectedCardSet, CollectionListItemUiData collectionListItemUiData)
    {
        Activate();

        // Only the id and state come from the caller; the row's names, cards and reward id are
        // looked up from the DB on every call.
        _collectionDbData = CollectionDbMgr.Instance.GetCollectionDbData(collectionListItemUiData._collectionDbId);
        _collectedCardSet = collectedCardSet;

        // 初期化
        foreach (PrefabSlot prefabSlot in _cardSlotList)
        {
            // Every slot is reset first so a reused row starts clean; UpdateCardSlot then
            // activates or deactivates each one.
            prefabSlot._go.GetComponent<CollectionKaizinCardThumbUiCtrl>().Init();
        }

        // カードの更新
        UpdateCardSlot();

        // コレクション名の更新
        string name = CapDbMgr.GetCap(_collectionDbData.nameCapId);
        string number = CapDbMgr.GetCap("collection_lb_no"
                , _collectionDbData.id
                , name
                );
        // Labels are only written when the caption is non-empty, so an empty caption leaves
        // whatever text the reused row already had.
        if (number != string.Empty)
        {
            _collectionNoAndNameLb.text = number;
        }

        // コレクションの説明の更新
        string desc = CapDbMgr.GetCap(_collectionDbData.descCapId);
        if (desc != string.Empty)
        {
            _collectionDescLb.text = desc;
        }

        // 報酬名の更新
        TutorialRewardDbData rewardDbData = TutorialRewardDbMgr.Instance.GetTutorialDataDb(_collectionDbData.rewardId);
        // With no reward record, the reward icon and name label are not touched.
        if (rewardDbData != null)
        {
            string itemName = string.Empty;
            string path = string.Empty;

            // Returns the icon path and fills itemName through the out parameter.
            path = ClientViewFunc.GetRewardIconPath(rewardDbData.rewardType, rewardDbData.rewardId, out itemName);

            SpriteLoader.LoadSprite(_rewardIconTx, path);
            _rewardNameLb.text = itemName;
            // Builds "name count", or "name ×count" for the listed item types; for example
            // rewardCnt 5 of type ItemPoint gives the name followed by " ×5". A count of 0 or less
            // leaves just the name.
            if (rewardDbData.rewardCnt > 0)
            {
                _rewardNameLb.text += " ";
                if (rewardDbData.rewardType == (int)Entity.Def.GetItemType.ItemPoint
                 || rewardDbData.rewardType == (int)Entity.Def.GetItemType.KaizinCard
                 || rewardDbData.rewardType == (int)Entity.Def.GetItemType.KaizinCardDuplicate
                 || rewardDbData.rewardType == (int)Entity.Def.GetItemType.RaidItemPoint
                 || rewardDbData.rewardType == (int)Entity.Def.GetItemType.MissionClearItemSet
                 || rewardDbData.rewardType == (int)Entity.Def.GetItemType.Korekusyon
                 || rewardDbData.rewardType == (int)Entity.Def.GetItemType.RegionRankingReward
                 || rewardDbData.rewardType == (int)Entity.Def.GetItemType.RaidKnockedOutReward
                 || rewardDbData.rewardType == (int)Entity.Def.GetItemType.Sustainer
                 )
                {
                    _rewardNameLb.text += "×";
                }
                _rewardNameLb.text += rewardDbData.rewardCnt.ToString();
            }
        }

        // 報酬を受け取るボタンのObjectの更新
        _receiveRewardBt.collider.enabled = false;
        _receiveRewardBt.gameObject.SetActive(false);

        // 報酬を受け取った時に表示するクリア画像のObjectの更新
        _rewardClearSp.enabled = false;

        // NotCollected dims the reward icon with the uncollected colour; both collected states
        // restore white, and only CollectedNotReceivedReward makes the button visible and
        // clickable.
        switch (collectionListItemUiData._kaizinCardCollectionState)
        {
            case KaizinCardCollectionState.NotCollected:
                DoTintEffect(_rewardIcon);
                break;
            case KaizinCardCollectionState.CollectedNotReceivedReward:
                _receiveRewardBt.collider.enabled = true;
                _receiveRewardBt.gameObject.SetActive(true);
                ResetTintEffect(_rewardIcon);
                break;
            case KaizinCardCollectionState.CollectedAlreadyReceivedReward:
                _rewardClearSp.enabled = true;
                ResetTintEffect(_rewardIcon);
                break;
        }
    }

    /// <summary>
    /// カードのObjectを更新する
    /// </summary>
    private void UpdateCardSlot()
    {
        // カードの更新
        if (_collectionDbData.kaizinCard1 != 0)
        {
            // A card id of 0 means the slot is unused and is deactivated; otherwise the thumbnail
            // shows the card and is tinted when the id is missing from _collectedCardSet. The same
            // steps repeat for cards 2 to 5 in slots 1 to 4.
            _cardSlotList[0]._go.GetComponent<CollectionKaizinCardThumbUiCtrl>().ActivateAndUpdateUi(_collectionDbData.kaizinCard1);
            // 未所持の場合暗くする
            if (!_collectedCardSet.Contains(_collectionDbData.kaizinCard1))
            {
                DoTintEffect(_cardSlotList[0]._go);
            }
            else
            {
                ResetTintEffect(_cardSlotList[0]._go);
            }
        }
        else
        {
            _cardSlotList[0]._go.GetComponent<CollectionKaizinCardThumbUiCtrl>().Deactivate();
        }

        if (_collectionDbData.kaizinCard2 != 0)
        {
            _cardSlotList[1]._go.GetComponent<CollectionKaizinCardThumbUiCtrl>().ActivateAndUpdateUi(_collectionDbData.kaizinCard2);
            // 未所持の場合暗くする
            if (!_collectedCardSet.Contains(_collectionDbData.kaizinCard2))
            {
                DoTintEffect(_cardSlotList[1]._go);
            }
            else
            {
                ResetTintEffect(_cardSlotList[1]._go);
            }
        }
        else
        {
            _cardSlotList[1]._go.GetComponent<CollectionKaizinCardThumbUiCtrl>().Deactivate();
        }

        if (_collectionDbData.kaizinCard3 != 0)
        {
            _cardSlotList[2]._go.GetComponent<CollectionKaizinCardThumbUiCtrl>().ActivateAndUpdateUi(_collectionDbData.kaizinCard3);
            // 未所持の場合暗くする
            if (!_collectedCardSet.Contains(_collectionDbData.kaizinCard3))
            {
                DoTintEffect(_cardSlotList[2]._go);
            }
            else
            {
                ResetTintEffect(_cardSlotList[2]._go);
            }
        }
        else
        {
            _cardSlotList[2]._go.GetComponent<CollectionKaizinCardThumbUiCtrl>().Deactivate();
        }

        if (_collectionDbData.kaizinCard4 != 0)
        {
            _cardSlotList[3]._go.GetComponent<CollectionKaizinCardThumbUiCtrl>().ActivateAndUpdateUi(_collectionDbData.kaizinCard4);
            // 未所持の場合暗くする
            if (!_collectedCardSet.Contains(_collectionDbData.kaizinCard4))
            {
                DoTintEffect(_cardSlotList[3]._go);
            }
            else
            {
                ResetTintEffect(_cardSlotList[3]._go);
            }
        }
        else
        {
            _cardSlotList[3]._go.GetComponent<CollectionKaizinCardThumbUiCtrl>().Deactivate();
        }

        if (_collectionDbData.kaizinCard5 != 0)
        {
            _cardSlotList[4]._go.GetComponent<CollectionKaizinCardThumbUiCtrl>().ActivateAndUpdateUi(_collectionDbData.kaizinCard5);
            // 未所持の場合暗くする
            if (!_collectedCardSet.Contains(_collectionDbData.kaizinCard5))
            {
                DoTintEffect(_cardSlotList[4]._go);
            }
            else
            {
                ResetTintEffect(_cardSlotList[4]._go);
            }
        }
        else
        {
            _cardSlotList[4]._go.GetComponent<CollectionKaizinCardThumbUiCtrl>().Deactivate();
        }
    }

    /// <summary>
    /// 暗くする処理
    /// </summary>
    private void DoTintEffect(GameObject go)
    {
        // The true argument includes inactive children, so parts that are hidden now are tinted
        // too and keep the tint once shown.
        UIWidget[] uiWidgetArr = go.GetComponentsInChildren<UIWidget>(true);
        foreach (UIWidget uiWidget in uiWidgetArr)
        {
            uiWidget.color = _uncollectedCardColor;
        }
    }

    /// <summary>
    /// 暗くしたのを元に戻す
    /// </summary>
    private void ResetTintEffect(GameObject go)
    {
        UIWidget[] uiWidgetArr = go.GetComponentsInChildren<UIWidget>(true);
        foreach (UIWidget uiWidget in uiWidgetArr)
        {
            // Every widget is set to white as its untinted colour, replacing any other colour it
            // had.
            uiWidget.color = Color.white;
        }
    }

    /// <summary>
    /// 報酬受取ボタンを押したら
    /// </summary>
    public void HandleReceiveRewardBt()
    {
        // The request carries the collection id; only in its callback is the reward looked up
        // again and the confirmation popup queued.
        ClSvEventMgr.Instance.SendGetCollectionRewardEvent(_collectionDbData.id
            , new CallbackType(() =>
            {
                TutorialRewardDbData rewardDbData = TutorialRewardDbMgr.Instance.GetTutorialDataDb(_collectionDbData.rewardId);
                if (rewardDbData != null)
                {
                    RewardTypeDbData rewardTypeDbData = RewardTypeDbMgr.Instance.GetRewardTypeDataDb(rewardDbData.rewardType);

                    // Without a reward-type record no popup is queued, so ReceiveRewardPopUpCb
                    // never runs for this claim.
                    if (rewardTypeDbData != null)
                    {
                        string itemName = string.Empty;
                        string path = ClientViewFunc.GetRewardIconPath(rewardDbData.rewardType, rewardDbData.rewardId, out itemName);

                        PopUpUiData popUpUiData = new CollectionRewardConfirmPopUpUiData(
                              UiId.PopUpUi_CollectionRewardConfirmUi,
                              rewardDbData.rewardCnt,
                              path,
                              itemName,
                              new CallbackType(
                                () =>
                                {
                                    // Runs when the confirmation popup invokes its callback.
                                    ReceiveRewardPopUpCb();
                                }
                            )
                        );
                        CvEventMgr.SendActivateQueuedPopUpUiEvent(
                            new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData, null)
                        );
                    }
                }
            }
            )
        );
    }

    /// <summary>
    /// コレクション報酬受け取りポップアップのコールバック
    /// </summary>
    private void ReceiveRewardPopUpCb()
    {
        // Requests the card album and, in its response callback, redraws the owning group list
        // through the reference stored by Init; this throws if Init was not given a
        // CollectionListItemUiInitData.
        ClCvEventMgr.SendReqGetCardAlbumEvent(
			(eventArgs) =>
			{
				_collectionListItemUiInitData._kaizinCardCollectionUiCtrl_ByGroup.UpdateUi();
			},
			null);
    }
    #endregion Method
}
