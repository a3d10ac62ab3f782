/*
 * Shows the collections as pages of list rows. Each refresh takes the collection list from the DB,
 * or from _collectionDbSo when that asset is enabled. It derives each entry's state from the
 * owned-card set and the reward-received list in _uiData, orders the list by the selected sort
 * tab, and fills the pooled rows for the current page. Rows are handed this controller so that
 * after a reward claim they call UpdateUi again. The page index is kept across sort changes and
 * those refreshes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class KaizinCardCollectionUiCtrl_ByGroup : UiCtrl
{
    //----------------------------------------------------
    // EDITOR SETTING PARAMETERS
    //----------------------------------------------------

    /// <summary>
    /// コレクション表示のDBの設定
    /// </summary>
    public CollectionDbSo _collectionDbSo;

    //----------------------------------------------------
    // PREFAB SETTING PARAMETERS
    //----------------------------------------------------

    /// <summary>
    /// コレクションリストアイテム
    /// </summary>
    public PrefabLoader _collectionListItemUiPl;

    /// <summary>
    /// 1ページに表示できるアイテムの最大数
    /// </summary>
    public int _maxSlotCount = 3;

    public UILabel _pageLb;

    //----------------------------------------------------
    // MEMBER VARIABLES
    //----------------------------------------------------

    private KaizinCardCollectionUiData _uiData;

    /// <summary>
    /// 報酬を受け取り済みのコレクションIDのリスト
    /// </summary>
    private List<int> _rewardReceivedCollectionList;

    /// <summary>
    /// 収集済みのカードを格納したセット
    /// </summary>
    private HashSet<int> _collectedCardSet;

    /// <summary>
    /// UiListSlot用のオブジェクト群の配列
    /// </summary>
    private List<GameObject> _collectionItemUiList = new List<GameObject>();

    /// <summary>
    /// Zero-based page shown; -1 until activation sets it to 0.
    /// </summary>
    private int _curPageIndex = -1;

    /// <summary>
    /// Last valid zero-based page, recomputed by every UpdateUi; -1 when there are no collections.
    /// </summary>
    private int _maxPageIndex = -1;

    public SortUiCtrl _sortUiCtrl;

    #region Override
    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);
        _uiData = uiData as KaizinCardCollectionUiData;
        // The lists are taken by reference from the UI data and must be set before UpdateUi reads
        // them.
        _rewardReceivedCollectionList = _uiData._rewardReceivedCollectionList;
        _collectedCardSet = _uiData._collectedCardSet;

        // ページの初期化
        _curPageIndex = 0;

        // The list is built before the sort tabs are set up below, so this first pass sorts by
        // whatever selection _sortUiCtrl reports at this point.
        UpdateUi();

        // テロップ表記用のデータを取得しているので、未読の表示も更新。
        GetRootUiCtrl()._unreadCountMgr.HandleUpdateCollectionUnreadCountEvent();

        // Sortタブの初期化
        List<ButtonContentsUiData> contentsUiList = new List<ButtonContentsUiData>();
        // Tab order: line-up (InvalidMethod, which Sort leaves in source order),
        // not-received-first, already-received-first, not-collected-first.
        contentsUiList.Add(new KaizinCardCollectionSortUiData(KaizinCardCollectionSortMethod.InvalidMethod, "sort_kaizin_card_collection_by_line_up"));
        contentsUiList.Add(new KaizinCardCollectionSortUiData(KaizinCardCollectionSortMethod.NotReceivedRewardFirst, "sort_kaizin_card_collection_by_not_receive_reward"));
        contentsUiList.Add(new KaizinCardCollectionSortUiData(KaizinCardCollectionSortMethod.AlreadyReceivedRewardFirst, "sort_kaizin_card_collection_by_already_receive_reward"));
        contentsUiList.Add(new KaizinCardCollectionSortUiData(KaizinCardCollectionSortMethod.NotCollectedFirst, "sort_kaizin_card_collection_by_not_collected"));
        // The string names the public HandleClickContentsUiEvent below as the tab-click handler.
        _sortUiCtrl.Init(new SortUiInitData(contentsUiList, "HandleClickContentsUiEvent"));
        _sortUiCtrl.ActivateAndUpdateUi(0);
    }
    #endregion Override

    //----------------------------------------------------
    // METHOD
    //----------------------------------------------------

    /// <summary>
    /// Uiを最新の情報に更新する
    /// </summary>
    //--------
    // 更新
    //--------
    public void UpdateUi()
    {
        // コレクション情報の用意
        List<CollectionDbData> collectionDbDataList = new List<CollectionDbData>();
        // When the asset is enabled its list is used as it stands instead of the DB list.
        if (!_collectionDbSo._enabled)
        {
            // DBから全部取ってくる
            CollectionDbMgr.Instance.GetCollectionDbDataList(ref collectionDbDataList);
        }
        else
        {
            // Scriptable Objectから取ってくる
            collectionDbDataList = _collectionDbSo._collectionDbDataList;
        }

        // コレクションリストの作成
        List<CollectionListItemUiData> collectionListItemUiDataList = new List<CollectionListItemUiData>();
        // One entry per collection, in the same order, each with its derived state.
        CreateCollectionListItemUiDataList(ref collectionListItemUiDataList, ref collectionDbDataList);

        // ソート
        ButtonContentsUiData contentsUiData = _sortUiCtrl.GetSelectedContentsUiData();
        // With no selected tab the source order is kept; the cast assumes every tab is a
        // KaizinCardCollectionSortUiData.
        if (contentsUiData != null)
        {
            var sortUiDataData = contentsUiData as KaizinCardCollectionSortUiData;
            Sort(ref collectionListItemUiDataList, sortUiDataData._kaizinCardCollectionSortMethod);
        }

        // データの数
        int collectionDataCount = collectionDbDataList.Count;

        // Fills _collectionItemUiList with _maxSlotCount pooled row objects that every page
        // reuses.
        _collectionListItemUiPl.GetGoList(_maxSlotCount, _collectionItemUiList);

        // アイテム表示
        int listIndex = _maxSlotCount * _curPageIndex;
        // Page window: with 3 slots and 5 collections, page 1 starts at index 3 and endCount 6 is
        // cut to 5. Rows 0 and 1 are filled and the loop below deactivates row 2.
        int endCount = listIndex + _maxSlotCount;
        if (endCount >= collectionDbDataList.Count)
        {
            // ループを終了させるための調整
            endCount = collectionDbDataList.Count;
        }

        int uiListIndex = 0;

        for (; listIndex < endCount; listIndex++)
        {
            // Each row is re-initialised with this controller before it is drawn, so its reward
            // flow can call UpdateUi on this list.
            IUiInitData initData = new CollectionListItemUiInitData(this);
            GameObject go = _collectionItemUiList[uiListIndex];
            var uiCtrl = go.GetComponent<CollectionListItemUiCtrl>();
            uiCtrl.Init(initData);

            if (listIndex < collectionDataCount)
            {
                var uiData = collectionListItemUiDataList[listIndex];
                uiCtrl.UpdateUi(_collectedCardSet, uiData);
            }
            else
            {
                uiCtrl.Deactivate();
            }

            uiListIndex++;
        }

        for (; uiListIndex < _maxSlotCount; uiListIndex++)
        {
            GameObject go = _collectionItemUiList[uiListIndex];
            var uiCtrl = go.GetComponent<CollectionListItemUiCtrl>();
            uiCtrl.Deactivate();
        }

        // The page count rounds up: 5 collections over 3 slots gives ceil(1.67) = 2 pages, so
        // _maxPageIndex is 1 and the last page passes 2 and 2 to the label. With 0 collections it
        // is -1 and the label gets 1 and 0.
        _maxPageIndex = (int)Math.Ceiling((double)collectionDataCount / (double)_maxSlotCount) - 1;
        _pageLb.text = CapDbMgr.GetCap("string_slash_string", _curPageIndex + 1, _maxPageIndex + 1);
    }

    //-------------
    // 前の頁
    //-------------
    public void HandleClickPrevPageBt()
    {
        // Clamped at the first page; the list is rebuilt even when the page does not change.
        int index = _curPageIndex - 1;
        if (index < 0)
        {
            index = 0;
        }
        _curPageIndex = index;

        UpdateUi();
    }


    //-------------
    // 次の頁
    //-------------
    public void HandleClickNextPageBt()
    {
        int index = _curPageIndex + 1;
        // With no data _maxPageIndex is -1, so the page is held at 0.
        if (index > _maxPageIndex)
        {
            index = Math.Max(_maxPageIndex, 0);
        }
        _curPageIndex = index;

        UpdateUi();
    }

    /// <summary>
    /// ソートタブがクリックされた時のイベント
    /// </summary>
    public void HandleClickContentsUiEvent()
    {
        // 通信中のテキスト表示のUI表示のために、少し遅らせて実行する。
        StartCoroutine(UpdateUiAfterLoading());
    }

    private IEnumerator UpdateUiAfterLoading()
    {
        // UpdateUi keeps the current page, so switching the sort order does not return to the
        // first page.
        CvEventMgr.SendActivateSceneConnectingPopUpUiEvent(null);

        yield return new WaitForSeconds(ClientViewConst._setting._DisplayConnectingUiTime);

        UpdateUi();

        CvEventMgr.SendDeactivateSceneConnectingPopUpUiEvent(null);
    }

    #region 独自メソッド
    private void CreateCollectionListItemUiDataList(
        ref List<CollectionListItemUiData> collectionListItemUiDataList
        , ref List<CollectionDbData> collectionDbDataList
    )
    {
        // The state is derived per collection at build time from the current owned set and reward
        // list.
        for (int i = 0; i < collectionDbDataList.Count; i++)
        {
            var state = CheckKaizinCardCollectionState(collectionDbDataList[i]);
            var collectionListItemUiData = new CollectionListItemUiData(
                state
                , collectionDbDataList[i].id
            );

            collectionListItemUiDataList.Add(collectionListItemUiData);
        }
    }

    /// <summary>
    /// 収集状態を判定
    /// </summary>
    /// <param name="collectionDbData">収集状態を調べたいコレクションのDBデータ</param>
    /// <returns></returns>
    private KaizinCardCollectionState CheckKaizinCardCollectionState(CollectionDbData collectionDbData)
    {
        KaizinCardCollectionState state = KaizinCardCollectionState.NotCollected;

        // Reward-received is checked first, so a collection in the received list counts as
        // CollectedAlreadyReceivedReward even if some of its cards are missing from the owned set.
        if (CheckIfRewardReceived(collectionDbData))
        {
            state = KaizinCardCollectionState.CollectedAlreadyReceivedReward;
        }
        else if (CheckIfAllCardsCollected(collectionDbData))
        {
            state = KaizinCardCollectionState.CollectedNotReceivedReward;
        }
        else
        {
            state = KaizinCardCollectionState.NotCollected;
        }

        return state;
    }

    private void Sort(ref List<CollectionListItemUiData> collectionListItemUiDataList, KaizinCardCollectionSortMethod kaizinCardSortMethod)
    {
        // InvalidMethod leaves the list in source order; the other cases use comparers from
        // ClientViewFunc. List.Sort is not stable, so entries that compare equal may change their
        // relative order.
        switch (kaizinCardSortMethod)
        {
            case KaizinCardCollectionSortMethod.InvalidMethod:
                break;

            case KaizinCardCollectionSortMethod.AlreadyReceivedRewardFirst:
                collectionListItemUiDataList.Sort(ClientViewFunc.CompareKaizinCardCollectionByRewardReceived);
                break;

            case KaizinCardCollectionSortMethod.NotReceivedRewardFirst:
                collectionListItemUiDataList.Sort(ClientViewFunc.CompareKaizinCardCollectionByRewardTarget);
                break;

            case KaizinCardCollectionSortMethod.NotCollectedFirst:
                collectionListItemUiDataList.Sort(ClientViewFunc.CompareKaizinCardCollectionByNotComplete);
                break;
        }
    }

    /// <summary>
    /// 報酬を受け取り済みかどうか
    /// </summary>
    /// <param name="collectionDbData">報酬を受け取り済みかどうか判定したいコレクションのDBデータ</param>
    /// <returns></returns>
    private bool CheckIfRewardReceived(CollectionDbData collectionDbData)
    {
        // A linear search of the received list.
        return _rewardReceivedCollectionList.Contains(collectionDbData.id);
    }

    /// <summary>
    /// コレクションのカードを全部所持しているかどうか
    /// </summary>
    /// <param name="collectionDbData">全部所持しているか判定したいコレクションのDBデータ</param>
    /// <returns></returns>
    private bool CheckIfAllCardsCollected(CollectionDbData collectionDbData)
    {
        bool isAlreadyCollected = true;

        // The five card fields are gathered so that ids of 0 (unused slots) can be skipped; a
        // collection whose five ids are all 0 counts as fully collected.
        List<int> cardList = new List<int>();
        cardList.Add(collectionDbData.kaizinCard1);
        cardList.Add(collectionDbData.kaizinCard2);
        cardList.Add(collectionDbData.kaizinCard3);
        cardList.Add(collectionDbData.kaizinCard4);
        cardList.Add(collectionDbData.kaizinCard5);

        foreach (var i in cardList)
        {
            if (i != 0)
            {
                if (!_collectedCardSet.Contains(i))
                {
                    // 収集できていないものがあれば、即末尾脱出
                    isAlreadyCollected = false;
                    break;
                }
            }
        }

        return isAlreadyCollected;
    }
    #endregion
}
