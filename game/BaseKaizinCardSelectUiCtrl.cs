/*
 * Lists the player's cards so one can be chosen as the base card for enhancement. Init registers
 * the available sort methods, and arriving on the screen requests the card list. Each page then
 * fills the item slots from _kaizinCardDataCvList. Clicking an item stores the clicked card and
 * opens a popup whose select and detail callbacks act on that stored card. Every sort is followed
 * by a pass that moves cards already at max level to the end of the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseKaizinCardSelectUiCtrl : KaizinCardSelectUiCtrl
{
    /// <summary>
    /// Set by the item click handler and read by both popup button callbacks, so those callbacks
    /// act on the most recently clicked card. Reset clears it to null.
    /// </summary>
    private KaizinCardDataCv _clickedKaizinCardDataCv;
    private BaseKaizinCardSelectUiData _uiData;

    //=================================== Instance系 ==================================

    private void Awake()
    {
        // Registers this controller under its UI id as soon as the object wakes.
        AwakeUi(UiId.KaizinCardEnhanceSceneUi_BaseKaizinCardSelectUi);
    }

    //=================================== KaizinCardEnhanceSceneUi.CurStateUiCtrl.BaseKaizinCardSelectUi系 ==================================

    // Ui_初期設定
    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        // ソート実行順（先に入れたものから実行される）
        List<KaizinCardSortMethod> kaizinCardSortMethodList = new List<KaizinCardSortMethod>();

        kaizinCardSortMethodList.Add(KaizinCardSortMethod.LvDesOrder);
        kaizinCardSortMethodList.Add(KaizinCardSortMethod.LvAscOrder);
        kaizinCardSortMethodList.Add(KaizinCardSortMethod.KaizinType);
        kaizinCardSortMethodList.Add(KaizinCardSortMethod.RarityDesOrder);
        kaizinCardSortMethodList.Add(KaizinCardSortMethod.RarityAscOrder);
        kaizinCardSortMethodList.Add(KaizinCardSortMethod.OffenseDesOrder);
        kaizinCardSortMethodList.Add(KaizinCardSortMethod.GutsAscOrder);
        kaizinCardSortMethodList.Add(KaizinCardSortMethod.AcquireTime);

        // The list built above is passed to InitSortUi.
        InitSortUi(kaizinCardSortMethodList);
    }

    /// <summary>
    /// カスタムイベントの初期化
    /// </summary>
    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        // Plain assignment replaces any handler already set, so only this screen receives
        // base-card item clicks.
        CvEventMgr.HandleClickBaseKaizinCardItemUiSelectBtEvent = HandleClickBaseKaizinCardItemUiSelectBtEvent;
    }

    /// <summary>
    /// 移動後に実行する
    /// </summary>
    /// <param name="uiData"></param>
    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);

        // The card list arrives asynchronously through HandleResKaizinCardListEvent, which is
        // passed as the callback.
        ClCvEventMgr.SendReqKaizinCardListEvent(HandleResKaizinCardListEvent);
    }

    public override void Activate()
    {
        base.Activate();
    }

    // Ui_改造カードThumb一覧更新
    public override void UpdateKaizinCardThumbUiList(int kaizinCardDataCvCount)
    {
        // Slot range for the current page. For example, with _maxSlotCount 10, _curPage 2 and 25
        // cards, start is 20 and end is 30, clamped to 25. Slots 0–4 then get cards 20–24, and the
        // later loop hides slots 5–9.
        int startKaizinCardThumbUiListLoopId = _maxSlotCount * _curPage;
        int endKaizinCardThumbUiListLoopId = startKaizinCardThumbUiListLoopId + _maxSlotCount;
        if (endKaizinCardThumbUiListLoopId >= kaizinCardDataCvCount)
        {
            endKaizinCardThumbUiListLoopId = kaizinCardDataCvCount;
        }

        int kaizinCardThumbUiListId = 0;
        while (startKaizinCardThumbUiListLoopId < endKaizinCardThumbUiListLoopId)
        {
            BaseKaizinCardItemUiCtrl baseKaizinCardUiCtrl = _kaizinCardItemListUi[kaizinCardThumbUiListId].GetComponent<BaseKaizinCardItemUiCtrl>();
            // Init runs on each slot before it is updated because the item's UpdateUi needs the
            // nested thumbnail controller that Init fetches.
            baseKaizinCardUiCtrl.Init();

            if (startKaizinCardThumbUiListLoopId < kaizinCardDataCvCount)
            {
                KaizinCardDataCv kaizinCardDataCv = _kaizinCardDataCvList[startKaizinCardThumbUiListLoopId];
                baseKaizinCardUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv);
            }
            else
            {
                baseKaizinCardUiCtrl.Deactivate();
            }

            ++startKaizinCardThumbUiListLoopId;
            ++kaizinCardThumbUiListId;
        }

        // Hides slots left over after the cards run out. If the page starts past the end of the
        // list, the while loop never runs and every slot is hidden.
        for (; kaizinCardThumbUiListId < _maxSlotCount; ++kaizinCardThumbUiListId)
        {
            BaseKaizinCardItemUiCtrl baseKaizinCardUiCtrl = _kaizinCardItemListUi[kaizinCardThumbUiListId].GetComponent<BaseKaizinCardItemUiCtrl>();
            baseKaizinCardUiCtrl.Deactivate();
        }
    }

    // Ui_リセット
    public override void Reset()
    {
        base.Reset();

        _clickedKaizinCardDataCv = null;
    }

    /// <summary>
    /// Escapeキー押下時
    /// </summary>
    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        // The back event is sent only when the root UI allows moving by Escape.
        if (GetRootUiCtrl().CanMoveUiByEscapeKey())
        {
            CvEventMgr.SendClickBackBtEvent();
        }
    }

    //=================================== カードサイズ調整確認テスト用 ==================================

    protected override void InitForTest()
    {
        base.InitForTest();

        // Replaces the list request with six fixed cards and answers it straight away, so layout
        // can be checked without real data.
        ClCvEventMgr.HandleReqKaizinCardListEvent = (eventArgs) =>
        {
            List<KaizinCardDataCv> kaizinCardDataCvList = new List<KaizinCardDataCv>();

            kaizinCardDataCvList.Add(new KaizinCardDataCv(1, 11000001, true, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(2, 13100001, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(3, 13200001, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(4, 11000001, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(5, 13100001, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(6, 13200001, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None));

            ClCvEventMgr.SendResKaizinCardListEvent(new ClCvEventMgr.ResKaizinCardListEventArgs(kaizinCardDataCvList, kaizinCardDataCvList.Count));
        };

        // Runs the normal init and arrival flow, which then receives the fixed list from the
        // handler above.
        Init();
        ActivateAndUpdateAfterMove(null);
    }

    //=================================== カスタムイベント系 ==================================

    private void HandleClickBaseKaizinCardItemUiSelectBtEvent(EventArgs eventArgs)
    {
        // Expects the args type sent by BaseKaizinCardItemUiCtrl.OnClick.
        var recCastEventArgs = eventArgs as CvEventMgr.ClickBaseKaizinCardItemUiSelectBtEventArgs;

        _clickedKaizinCardDataCv = recCastEventArgs._kaizinCardDataCv;

        // マスターカード選択
        List<BtData> clickedButtonDataList = new List<BtData>();
        clickedButtonDataList.Add(new BtData("select_base_card", ClickSelectBtCb));
        clickedButtonDataList.Add(new BtData("activate_detail_info", ClickDetailInfoBtCb, true));
        // The close button has no callback.
        clickedButtonDataList.Add(new BtData("close", null));

        PopUpUiData popUpUiData = new KaizinCardSimpleInfoUiData(UiId.PopUpUi_KaizinCardSimpleInfoUi, _clickedKaizinCardDataCv, clickedButtonDataList);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
    }

    public override void Sort(KaizinCardSortMethod kaizinCardSortMethod)
    {
        // The chosen sort runs first, and the max-level cards are then moved to the end, whatever
        // sort method was picked.
        base.Sort(kaizinCardSortMethod);

        MaxLevelCardBackSort();
    }

    //=================================== 通常メソッド系 ==================================

    private void ClickSelectBtCb()
    {
        CvEventMgr.SendSelectBaseKaizinCardEvent(new CvEventMgr.SelectBaseKaizinCardEventArgs(_clickedKaizinCardDataCv));
    }

    private void ClickDetailInfoBtCb()
    {
        // Opens the detail popup for the stored card, tagged with the root's current scene UI id.
        PopUpUiData popUpUiData = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, _clickedKaizinCardDataCv, null, false, true);

        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
    }

    /// <summary>
    /// レベル満限界突破のマスターカードを一番後ろにソートする
    /// </summary>
    private void MaxLevelCardBackSort()
    {
        // Splits the list into two groups while keeping order inside each group. For example,
        // A(max), B, C(max), D becomes B, D, A, C.
        List<KaizinCardDataCv> moveKaizinCardDataCvList = new List<KaizinCardDataCv>();
        List<KaizinCardDataCv> kaizinCardDataCvList = new List<KaizinCardDataCv>();

        foreach (KaizinCardDataCv kaizinCardDataCv in _kaizinCardDataCvList)
        {
            //つよさなどからきて、extはあるけどlevelKaizinDbIdだけとりたいときは以下の用にKaizinCardDbDataから引っ張る
            KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);
            LevelKaizinDbData levelKaizinDbData = LevelKaizinDbMgr.Instance.GetLevelKaizinDbData(kaizinCardDbData.levelKaizinDbId, kaizinCardDataCv._extLv);
            // Uses the same max-level test as BaseKaizinCardItemUiCtrl.UpdateUi, so cards moved to
            // the end are exactly the ones shown as unselectable.
            if (levelKaizinDbData.maxLv == LevelKaizinDbMgr.GetCurLv(kaizinCardDbData.levelKaizinDbId, kaizinCardDataCv._extLv, kaizinCardDataCv._accCal))
            {
                moveKaizinCardDataCvList.Add(kaizinCardDataCv);
            }
            else
            {
                kaizinCardDataCvList.Add(kaizinCardDataCv);
            }
        }

        // The list is replaced only when at least one card was moved; otherwise the sorted list is
        // kept as is.
        if (moveKaizinCardDataCvList.Count > 0)
        {
            kaizinCardDataCvList.AddRange(moveKaizinCardDataCvList);
            _kaizinCardDataCvList = kaizinCardDataCvList;
        }
    }

    //=============================================================================
}
