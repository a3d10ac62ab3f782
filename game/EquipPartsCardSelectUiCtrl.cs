/*
 * Lists the player's parts cards as thumbnails so one can be picked for an equipment slot.
 * Activation stores the slot's category, preselects a matching sort entry and requests the card
 * list. The reply flows into UpdateUi, which copies the list, sorts it, builds the thumbnails and
 * greys out cards of another category. Sort buttons and the filter callback call UpdateUi with no
 * list, so the stored cards are only re-sorted and redrawn. Clicking a thumbnail queues an info
 * popup whose equip button hands the card back to the owning scene controller; back and escape
 * return with no card.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipPartsCardSelectUiCtrl : InventoryBaseUiCtrl
{
    //-------------------------------------------------------------------------
    // public fields.

    public UILabel _cardCountLb;
    /// <summary>
    /// Scroll panel whose UIDraggablePanel is reset to the top after each redraw and filter change.
    /// </summary>
    public GameObject _draggablePanel;
    /// <summary>
    /// Loader that supplies the thumbnail objects into _cardItemListUi, one per card.
    /// </summary>
    public PrefabLoader _cardItemUiPl;
    /// <summary>
    /// Sort button control; its selected entry decides the order used in UpdateUi.
    /// </summary>
    public SortUiCtrl _sortUiCtrl;

    //-------------------------------------------------------------------------
    // protected fields.

    protected List<GameObject> _cardItemListUi = new List<GameObject>();	// 生成したサムネイルUI.
    /// <summary>
    /// Filled by copying the list reply and kept between redraws, so UpdateUi without a list
    /// re-sorts this copy.
    /// </summary>
    protected List<PartsCardDataCv> _partsCardDataCvList = new List<PartsCardDataCv>();	// サムネイルで使用する改神カードのデータ.

    //private fields.

    private EquipPartsCardSelectUiData _uiData;

    //-------------------------------------------------------------------------
    // public methods.

    private void Awake()
    {
        AwakeUi(UiId.KaizinCardEquipPartsScene_SelectPartsUi);
    }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        List<ButtonContentsUiData> sortContentsUiDataList = new List<ButtonContentsUiData>();

        // Entries are added in this order, so positions 0 to 4 hold acquire time, offense,
        // defense, BC and category; ChangePartsCategoryToSortMethodIndex returns these positions.
        sortContentsUiDataList.Add(new PartsCardContentsUiData(PartsCardSortMethod.AcquireTime, ("sort_kaizin_card_by_acquire_time")));
        sortContentsUiDataList.Add(new PartsCardContentsUiData(PartsCardSortMethod.Offense, ("sort_kaizin_card_by_offense_first")));
        sortContentsUiDataList.Add(new PartsCardContentsUiData(PartsCardSortMethod.Defense, ("sort_kaizin_card_by_defense_first")));
        sortContentsUiDataList.Add(new PartsCardContentsUiData(PartsCardSortMethod.Bc, ("sort_kaizin_card_by_bc_first")));
        sortContentsUiDataList.Add(new PartsCardContentsUiData(PartsCardSortMethod.Category, ("sort_kaizin_card_by_category_first")));

        // The string names the public HandleClickContentsUiEvent below, which redraws the list
        // with the newly chosen sort.
        _sortUiCtrl.Init(new SortUiInitData(sortContentsUiDataList, "HandleClickContentsUiEvent"));
    }
    public override void Uninit()
    {
        // 破棄されたPrefab用の子UiCtrl変数の二重破棄防止.
        foreach (var go in _cardItemListUi)
        {
            go.GetComponent<UiCtrl>().Uninit();
        }
        base.Uninit();
    }
    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        // Plain assignment replaces whatever handler these slots held before rather than adding to
        // it.
        CvEventMgr.HandleClickPartsCardThumbUiEvent = HandleClickPartsCardThumbUiEvent;
        CvEventMgr.HandleClickBackBtEvent = HandleClickBackBtEvent;
    }

    /// <summary>
    /// このUIをアクティベートといくつかのUI更新を行う.
    /// </summary>
    /// <param name="uiData">IUiData情報.</param>
    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);

        // uiData must be an EquipPartsCardSelectUiData; the as cast yields null for any other type
        // and the next line then throws.
        _uiData = uiData as EquipPartsCardSelectUiData;
        // Preselects the sort entry matching the slot's category, e.g. category 1 gives position
        // 2, the defense entry.
        int sortIndex = ChangePartsCategoryToSortMethodIndex(_uiData._equipCateDbId);
        // The card list arrives later through HandleResPartsCardListEvent, which passes it to
        // UpdateUi.
        _sortUiCtrl.ActivateAndUpdateUi(sortIndex);

        // 改神カード一覧の取得.
        ClCvEventMgr.SendReqPartsCardListEvent(HandleResPartsCardListEvent);
    }

    /// <summary>
    /// Ctrlがアクティブであるべきか.
    /// </summary>
	public override void Activate()
    {
        base.Activate();
    }

    /// <summary>
    /// ゲームオブジェクトを非表示にする.
    /// </summary>
	public override void Deactivate()
    {
        // Child controls are deactivated before base.Deactivate hides this object.
        _sortUiCtrl.Deactivate();
        foreach (var go in _cardItemListUi)
        {
            go.GetComponent<UiCtrl>().Deactivate();
        }
        base.Deactivate();
    }

    /// <summary>
    /// UIを更新.
    /// </summary>
    /// <param name="cardDataCvList">改神カードCvListデータ.</param>
    public virtual void UpdateUi(List<PartsCardDataCv> cardDataCvList = null)
    {
        // A null list keeps the stored cards, which is how the sort and filter callbacks redraw
        // without a new request.
        if (cardDataCvList != null)
        {
            _partsCardDataCvList.Clear();
            _partsCardDataCvList.AddRange(cardDataCvList);
        }

        ButtonContentsUiData selectedContentsUiData = _sortUiCtrl.GetSelectedContentsUiData();
        // With no sort entry selected, the stored order is shown unchanged.
        if (selectedContentsUiData != null)
        {
            // Every entry added in Init is a PartsCardContentsUiData, so the cast holds for
            // entries from this screen.
            PartsCardContentsUiData partsCardContentsUiData = selectedContentsUiData as PartsCardContentsUiData;
            Sort(partsCardContentsUiData._partsCardSortMethod);
        }

        // サムネイルUI生成.
        _cardItemUiPl.GetGoList(_partsCardDataCvList.Count, _cardItemListUi);
        // Init runs on every thumbnail on each redraw, before UpdatePartsCardThumbUiList fills or
        // hides them.
        foreach (var go in _cardItemListUi)
        {
            go.GetComponent<UiCtrl>().Init();
        }
        UpdatePartsCardThumbUiList();

        // x[カード名].
        int cardCount = _partsCardDataCvList.Count;
        // Formats the card count and the constant 60 through the caption; the step is skipped when
        // the label is unassigned.
        if (_cardCountLb)
        {
            _cardCountLb.text = CapDbMgr.GetCap("string_slash_string_no_space", cardCount, 60);
        }

        // スクロール位置を先頭に戻す.
        _draggablePanel.GetComponent<UIDraggablePanel>().ResetPosition();
        //イージング処理を行わないためリセット処理は自動で呼ばれない
        UpdateInfoRotation();
    }

    /// <summary>
    /// サムネUI一覧の更新.
    /// </summary>
    public void UpdatePartsCardThumbUiList()
    {
        // Walks every thumbnail object; those past the card count are deactivated rather than
        // destroyed.
        for (int index = 0; index < _cardItemListUi.Count; index++)
        {
            GameObject go = _cardItemListUi[index];
            PartsCardStatThumbUiCtrl cardItemUiCtrl = go.GetComponent<PartsCardStatThumbUiCtrl>();
            if (index < _partsCardDataCvList.Count)
            {
                PartsCardDataCv partsCardDataCv = _partsCardDataCvList[index];
                PartsCardDataDb dbData = PartsCardDbMgr.Instance.GetPartsCardDataDb(partsCardDataCv._id);

                bool isNoEnable = false;
                // A card whose category differs from the slot's is shown as not usable, e.g. slot
                // category 1 with card category 2 sets isNoEnable.
                if (dbData.partsCategory != _uiData._equipCateDbId)
                {
                    isNoEnable = true;
                }

                cardItemUiCtrl.ActivateAndUpdateUi(index, partsCardDataCv, isNoEnable);
            }
            else
            {
                cardItemUiCtrl.Deactivate();
            }
        }
    }

    /// <summary>
    /// リセット処理を行う.
    /// </summary>
    public override void Reset()
    {
        base.Reset();

        // Only the card data is dropped; the thumbnail objects stay in _cardItemListUi.
        _partsCardDataCvList.Clear();
    }

    /// <summary>
    /// 属性絞り込み詳細ウィンドウの「決定」が押されたときの処理
    /// </summary>
    private void KaizinTypeFilterUi_SelectTypeCb()
    {
        // スクロール位置を先頭に戻す.
        _draggablePanel.GetComponent<UIDraggablePanel>().ResetPosition();

        // Redraws from the stored list with the current sort.
        UpdateUi();
    }

    /// <summary>
    /// カードの並べ替え.
    /// </summary>
    /// <param name="partsCardSortMethod">並べ替え方法.</param>
    private void Sort(PartsCardSortMethod partsCardSortMethod)
    {
        // List.Sort is not stable, so cards that compare equal may swap places between redraws; a
        // method not listed here leaves the order as it is.
        switch (partsCardSortMethod)
        {
            case PartsCardSortMethod.AcquireTime	://取得順
                _partsCardDataCvList.Sort(ClientViewFunc.ComparePartsCardByAcquireTime);
                break;
            case PartsCardSortMethod.Offense:		// 攻撃
                _partsCardDataCvList.Sort(ClientViewFunc.ComparePartsCardByOffenseFirst);
                break;
            case PartsCardSortMethod.Defense:		// 防御.
                _partsCardDataCvList.Sort(ClientViewFunc.ComparePartsCardByDefenseFirst);
                break;
            case PartsCardSortMethod.Bc:		// BC.
                _partsCardDataCvList.Sort(ClientViewFunc.ComparePartsCardByCategoryFirst);
                break;
            case PartsCardSortMethod.Category:		// パーツカテゴリー.
                _partsCardDataCvList.Sort(ClientViewFunc.ComparePartsCardByCategory);
                break;
        }
    }

    /// <summary>
    /// dbから参照したカテゴリーIdを改神カードソートIndexに変換
    /// </summary>
    /// <param name="index">カテゴリーId.</param>
    private int ChangePartsCategoryToSortMethodIndex(int index)
    {
        // Category 0, 1 and 2 map to 1, 2 and 3 and every other id maps to 0; in Init's order
        // these are offense, defense, BC and acquire time.
        int sortIndex = 0;
        switch (index)
        {
            case 0:
                sortIndex = 1;
                break;
            case 1:
                sortIndex = 2;
                break;
            case 2:
                sortIndex = 3;
                break;
            default:
                sortIndex = 0;
                break;
        }

        return sortIndex;
    }

    //-------------------------------------------------------------------------
    // protected methods.

    /// <summary>
    /// 改神カードの一覧データ受信通知のイベントハンドル.
    /// </summary>
    /// <param name="eventArgs">通知パラメータ.</param>
    protected void HandleResPartsCardListEvent(EventArgs eventArgs)
    {
        // The reply's equip card list replaces the stored list.
        ClCvEventMgr.ResPartsCardListEventArgs args = eventArgs as ClCvEventMgr.ResPartsCardListEventArgs;
        UpdateUi(args._partsCardEquipDataCvList);
    }

    //-------------------------------------------------------------------------
    // private methods.

    /// <summary>
    /// 戻るボタンのクリック時のイベントハンドラ.
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleClickBackBtEvent(EventArgs eventArgs)
    {
        // Returns to the equip parts screen with no card chosen.
        _uiData._ownedUiCtrl.MoveToEquipPartsUi();
    }

    /// <summary>
    /// 改造順 / 攻撃第一等のソートボタンが押された時のイベント
    /// </summary>
    public void HandleClickContentsUiEvent()
    {
        // Redraws the stored list so the newly selected sort takes effect.
        UpdateUi();
    }

    /// <summary>
    /// 表示する情報リストの初期化
    /// </summary>
    protected override void InitInfoRotation()
    {
        //infoRotatorBtはもっているから追加できる仕様
        _maxInfoRotationCount = 2;
        // Two captions for the two rotation states, index 0 the default display and index 1 attack
        // and defense, matching _maxInfoRotationCount of 2.
        _infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_default"));
        _infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_atk_def"));
        _currentInfoRotation = 0;
    }

    /// <summary>
    /// 情報区分ボタンのテキストとリストのカードの情報を現状態に変更する
    /// </summary>
    protected override void UpdateInfoRotation()
    {
        // _currentInfoRotation must stay below the two captions added in InitInfoRotation.
        _infoRotatorBt._infoCategoryLb.text = _infoCategoryLbCapIdList[_currentInfoRotation];
        for (int i = 0; i < _cardItemListUi.Count; i++)
        {
            PartsCardStatThumbUiCtrl infoUi = _cardItemListUi[i].GetComponent<PartsCardStatThumbUiCtrl>();
            // Only active thumbnails are updated; hidden ones receive the state through UpdateUi
            // on their next draw.
            if (infoUi.IsActive())
            {
                infoUi.UpdateUiByInfoRotation(_currentInfoRotation);
            }
        }
    }

    /// <summary>
    /// エスケープキー押下時のイベントハンドラ.
    /// </summary>
    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        // Escape behaves like the back button and returns without a card.
        _uiData._ownedUiCtrl.MoveToEquipPartsUi();
    }

    /// <summary>
    /// カードのクリックイベントハンドラ.
    /// </summary>
    /// <param name="eventArgs">通知パラメータ.</param>
    private void HandleClickPartsCardThumbUiEvent(EventArgs eventArgs)
    {
        CvEventMgr.ClickPartsCardThumbUiEventArgs args = eventArgs as CvEventMgr.ClickPartsCardThumbUiEventArgs;

        List<BtData> btDataList = new List<BtData>();

        // Runs only when the equip button is chosen: it hands the clicked card to the owner screen
        // and plays the equip sound.
        var selectCb = new CallbackType(() =>
        {
            _uiData._ownedUiCtrl.MoveToEquipPartsUi(args._partsCardDataCv);
            ClientViewConst._soundMgrCtrl.OneShotPlay("inventory_equip");
        });

        //「装備する」
        btDataList.Add(new BtData("select_base_card", selectCb));
        //「閉じる」
        btDataList.Add(new BtData("close"));

        // The close button has no callback; both buttons belong to the simple info popup for the
        // clicked card.
        PopUpUiData popUpUiData = new PartsCardSimpleInfoUiData(UiId.PopUpUi_PartsCardSimpleInfoUi, args._partsCardDataCv, btDataList);

        // カード情報(簡易)画面をポップアップUI待機キューに投げる.
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
    } // void HandleClickPartsCardThumbUiEvent(EventArgs eventArgs).

    /// <summary>
    /// デバッグ用初期化処理を行う.
    /// </summary>
    protected override void InitForTest()
    {
        base.InitForTest();
    }
}
