/*
 * Shows every category-1 card of one kaizin type as a paged grid, marking the ones the player
 * owns, with a label of owned over total. Init sorts all card ids into per-type lists once.
 * Activation resets the rotation to the first type and the page to 0, then draws. The rotator
 * button cycles through three types, and each step recomputes the page range and redraws the grid
 * and count label. Clicking a card thumbnail queues a detail popup through the handler set in
 * InitEventHandler.
 */
using static Entity;
using UnityEngine;
using System.Collections.Generic;


public class KaizinCardCollectionUiCtrl_ByKaizinType : UiCtrl
{
    //----------------------------------------------------
    // PREFAB SETTING PARAMETERS
    //----------------------------------------------------

    public PrefabLoader _kaizinCardThumbUiPl;
    /// <summary>
    /// Cards per page, and the number of pooled thumbnails.
    /// </summary>
    public int _maxSlotCount = 20;

    public UILabel _pageLb;

    public UILabel _cardCountLb;

    //----------------------------------------------------
    // MEMBER VARIABLES
    //----------------------------------------------------

    private KaizinCardCollectionUiData _uiData;

    private List<GameObject> _kaizinCardThumbUiList = new List<GameObject>();

    /// <summary>
    /// Zero-based current page and last page; both are -1 until ResetPageInfo runs.
    /// </summary>
    private int _curPage = -1;
    private int _maxPage = -1;

    /// <summary>
    /// タイプ別のカードデータ
    /// </summary>
    private Dictionary<KaizinType, List<KaizinCardDataCv>> _kaizinCardDataCvByTypeDic = new Dictionary<KaizinType, List<KaizinCardDataCv>>();

    #region Override
    private void Awake()
    {
        AwakeUi(UiId.CollectionUi_ByKaizinType);
    }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        // Cleared first so that calling Init again rebuilds the lists; without it, Dictionary.Add
        // would throw on the existing keys.
        _kaizinCardDataCvByTypeDic.Clear();

        // Lists are created for the KaizinType values 0 to 3; a card whose kaizinType is not one
        // of these keys makes the indexer below throw.
        for (int i = 0; i < 4; i++)
        {
            _kaizinCardDataCvByTypeDic.Add((KaizinType)i, new List<KaizinCardDataCv>());
        }

        List<int> allKaizinCardDbDataList = KaizinCardIdDbMgr.Instance.GetKaizinCardDbDataList();

        for (int i = 0; i < allKaizinCardDbDataList.Count; i++)
        {
            int kaizinCardDbDataId = allKaizinCardDbDataList[i];
            var kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbDataId);
            // Only itemCategory 1 entries are listed; all others are left out of both the grid and
            // the totals.
            if (kaizinCardDbData.itemCategory == 1)
            {
                List<KaizinCardDataCv> kaizinCardDataCvList = _kaizinCardDataCvByTypeDic[kaizinCardDbData.kaizinType];
                kaizinCardDataCvList.Add(new KaizinCardDataCv(
                        i,
                        kaizinCardDbDataId,
                        false,
                        null,
                        0,
                        0,
                        0,
                        0,
                        false,
                        SupporterType.None,
                        null,
                        KaizinCardLockType.None
                    )
                );
            }
        }

        // The list is created here, so InitInfoRotation and Uninit need Init to have run first.
        _infoCategoryLbCapIdList = new List<string>();

        if (_infoRotatorBt != null)
        {
            // Lets the rotator button call back into this controller.
            _infoRotatorBt._ownerUiCtrl = this;
        }
    }

    public override void Uninit()
    {
        _infoCategoryLbCapIdList.Clear();

        base.Uninit();
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        // Assigns this instance's handler to the CvEventMgr member used for thumbnail clicks.
        CvEventMgr.HandleClickKaizinCardThumbUiEvent = HandleClickKaizinCardThumbUiEvent;
    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);

        // Stored before InitInfoRotation, whose count label reads _uiData._collectedCardSet.
        _uiData = uiData as KaizinCardCollectionUiData;

        InitInfoRotation();
        // Page info must be reset before UpdateInfoRotation draws, because UpdateUi reads
        // _curPage.
        ResetPageInfo();
        UpdateInfoRotation();
    }
    #endregion Override

    public void UpdateUi(KaizinType selectedKaizinType)
    {
        // 表示位置をリセットする
        _kaizinCardThumbUiPl.GetComponent<UIDraggablePanel>().ResetPosition();

        // リストのUiの作成
        _kaizinCardThumbUiPl.GetGoList(_maxSlotCount, _kaizinCardThumbUiList);

        // リストのUiの初期設定
        foreach (GameObject go in _kaizinCardThumbUiList)
        {
            // Every pooled thumbnail is initialised before filling; slots past the last card are
            // deactivated below.
            go.GetComponent<CollectionKaizinCardItemUiCtrl>().Init();
        }

        // カードの情報を用意
        List<KaizinCardDataCv> kaizinCardDataCvList = _kaizinCardDataCvByTypeDic[selectedKaizinType];

        // アイテム表示
        int listIndex = _maxSlotCount * _curPage;
        // Window example: 45 cards, 20 slots and page 2 give listIndex 40 and endCount 60, which
        // is cut to 45. Five thumbnails are filled and 15 are deactivated.
        int endCount = listIndex + _maxSlotCount;
        if (endCount >= kaizinCardDataCvList.Count)
        {
            // ループを終了させるための調整
            endCount = kaizinCardDataCvList.Count;
        }
        int uiListIndex = 0;

        for (; listIndex < endCount; listIndex++)
        {
            KaizinCardDataCv kaizinCardDataCv = kaizinCardDataCvList[listIndex];
            var uiCtrl = _kaizinCardThumbUiList[uiListIndex].GetComponent<CollectionKaizinCardItemUiCtrl>();
            uiCtrl.Reset();

            // Ownership is looked up by the entry's _id, the card DB id (its _no is the position in
            // the full id list), as the count label does.
            bool isCollected = _uiData._collectedCardSet.Contains(kaizinCardDataCv._id);

            // The debug setting marks every card as owned in the grid only; the count label still
            // uses the real set.
            if (RbDebug._setting._isDebug && RbDebug._setting._showAllCollectionPageByKaizinType)
            {
                isCollected = true;
            }

            uiCtrl.ActivateAndUpdateUi(kaizinCardDataCv
                , isCollected
                );

            uiListIndex++;
        }

        for (int i = uiListIndex; i < _maxSlotCount; i++)
        {
            var uiCtrl = _kaizinCardThumbUiList[i].GetComponent<CollectionKaizinCardItemUiCtrl>();
            uiCtrl.Deactivate();
        }

        UpdatePageLb();
    }


    public override void Reset()
    {
        base.Reset();
    }

    /// <summary>
    /// Goes back to page 0 and recomputes the last page for the current type by integer division.
    /// 45 cards over 20 slots gives 44 / 20 = 2, so pages 0 to 2; 0 cards gives -1 / 20 = 0, since
    /// C# truncates toward zero.
    /// </summary>
    private void ResetPageInfo()
    {
        // ページの初期化
        _curPage = 0;
        // ページの最大値の保持
        _maxPage = (_kaizinCardDataCvByTypeDic[GetCurrentKaizinType()].Count - 1) / _maxSlotCount;
    }


    /// <summary>
    /// Counts each owned id whose DB record has the selected type and category 1, against the size
    /// of that type's list built in Init.
    /// </summary>
    private void UpdateCardCountLb()
    {
        KaizinType selectedKaizinType = GetCurrentKaizinType();

        int collectedCnt = 0;

        List<KaizinCardDataCv> allKaizinCardDataCvList = _kaizinCardDataCvByTypeDic[selectedKaizinType];

        int kaizinCardDbId;
        KaizinCardDbData kaizinCardDbData;
        // Counts owned cards by looking each one up by DB id, counting only category 1 entries so
        // the owned count matches the total.
        foreach (int id in _uiData._collectedCardSet)
        {
            kaizinCardDbId = id;
            kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDbId);

            if (kaizinCardDbData.kaizinType == selectedKaizinType && kaizinCardDbData.itemCategory == 1)
            {
                collectedCnt += 1;
            }
        }

        int allCnt = allKaizinCardDataCvList.Count;

        _cardCountLb.text = CapDbMgr.GetCap("collection_lb_card_count"
                , collectedCnt
                , allCnt
                );
    }

    /// <summary>
    /// Shows the 1-based page and the page total, e.g. 1 and 3 on the first of three pages.
    /// </summary>
    private void UpdatePageLb()
    {
        _pageLb.text = CapDbMgr.GetCap("string_slash_string", _curPage + 1, _maxPage + 1);
    }

    private void HandleClickKaizinCardThumbUiEvent(System.EventArgs eventArgs)
    {
        // The cast assumes the event carries ClickKaizinCardThumbUiEventArgs; the popup is built
        // for the current scene's UI id.
        var convEventArgs = eventArgs as CvEventMgr.ClickKaizinCardThumbUiEventArgs;

        PopUpUiData popUpUiData = new KaizinCardDetailInfoUiData(
                GetRootUiCtrl()._curSceneUiId
                , convEventArgs._kaizinCardDataCv
                , null
                , true
                , true
            );


        CvEventMgr.SendActivateQueuedPopUpUiEvent(
            new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData, null)
        );
    }


    public void HandleClickKaizinTypeTabBtEvent()
    {

    }


    //-------------
    // 前の頁
    //-------------
    public void HandleClickPrevPageBt()
    {
        int index = _curPage - 1;
        if (index < 0)
        {
            index = 0;
        }
        _curPage = index;
        UpdateUi(GetCurrentKaizinType());
    }


    //-------------
    // 次の頁
    //-------------
    public void HandleClickNextPageBt()
    {
        int index = _curPage + 1;
        // Clamped to the last page of the current type; the grid is redrawn even when the page
        // does not change.
        if (index > _maxPage)
        {
            index = _maxPage;
        }
        _curPage = index;
        UpdateUi(GetCurrentKaizinType());
    }


    //---------------
    // Info ローテ
    //---------------
    public void HandleClickInfoRotatorBt()
    {
        // Wraps after the last type: with three types, 2 goes to 0. Page info is reset before
        // redrawing because the new type may have a different page count.
        _currentInfoRotation++;

        if (_currentInfoRotation >= _maxInfoRotationCount)
        {
            _currentInfoRotation = 0;
        }

        ResetPageInfo();
        UpdateInfoRotation();
    }

    #region 自分用
    public KaizinCardCollectionUiCtrl_InfoRotateBt _infoRotatorBt;
    protected int _currentInfoRotation;
    protected int _maxInfoRotationCount;

    /// <summary>
    /// Holds display captions, not caption ids: index i is the label for rotation i.
    /// </summary>
    protected List<string> _infoCategoryLbCapIdList;

    protected void InitInfoRotation()
    {
        _infoCategoryLbCapIdList.Clear();
        _infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("kaizinTypeSuper"));
        _infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("kaizinTypeOccult"));
        _infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("kaizinTypeMech"));

        // The rotation count follows the number of captions added, three here, and must match the
        // cases in GetCurrentKaizinType.
        _maxInfoRotationCount = _infoCategoryLbCapIdList.Count;

        _infoRotatorBt._kaizinTypeLb.text = _infoCategoryLbCapIdList[0];
        _currentInfoRotation = 0;

        UpdateCardCountLb();
    }

    protected void UpdateInfoRotation()
    {
        // _currentInfoRotationらは、_infoCategoryLbCapIdListと直結しているものなので、順序は大事。
        _infoRotatorBt._kaizinTypeLb.text = _infoCategoryLbCapIdList[_currentInfoRotation];

        KaizinType selectedKaizinType = GetCurrentKaizinType();
        UpdateUi(selectedKaizinType);
        UpdateCardCountLb();
    }

    private KaizinType GetCurrentKaizinType()
    {
        KaizinType selectedKaizinType = KaizinType.None;
        // Any other rotation value gives KaizinType.None.
        switch (_currentInfoRotation)
        {
            case 0:
                selectedKaizinType = KaizinType.Super;
                break;

            case 1:
                selectedKaizinType = KaizinType.Occult;
                break;

            case 2:
                selectedKaizinType = KaizinType.Mechanic;
                break;
        }
        return selectedKaizinType;
    }
    #endregion 自分用


    #region Test
    protected override void InitForTest()
    {
        base.InitForTest();
        // Test setup runs the normal Init so the per-type lists exist.
        Init();
    }
    #endregion Test
}
