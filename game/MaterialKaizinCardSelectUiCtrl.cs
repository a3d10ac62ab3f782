/*
 * Lets the player pick material cards to feed into a base card's enhancement, paging through the
 * owned cards. Activation requests the card list and draws the cost and energy totals. Each list
 * reply, sort or page change goes through UpdateUi, which restores the selection from the passed
 * data unless a page button caused the redraw, then marks and numbers the selected thumbnails.
 * Check requests from thumbnails arrive in HandleSetCheckedMaterialEvent, which enforces the
 * material limit, answers the thumbnail and recalculates the totals. The end button sends the
 * chosen cards' data onward.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MaterialKaizinCardSelectUiCtrl : KaizinCardSelectUiCtrl
{
    //-------------------------------------------------------------------------
    // public fields.

    public UILabel _selectedCountLb; // 選択中のカード.
    public UILabel _requiredMoneyLb; // 必要石数.
    public UILabel _acquireCalLb; // 得られるエネルギー量.
    public UILabel _reqCalLb; // 最大到達に必要なエネルギー量.

    //-------------------------------------------------------------------------
    // private fields.

    private MaterialKaizinCardSelectUiData _uiData;
    /// <summary>
    /// Card numbers in the order they were checked; a card's position plus one is the number shown
    /// on its thumbnail.
    /// </summary>
    private List<long> _selectedMaterialKaizinCardNoList = new List<long>();
    /// <summary>
    /// Set by the page buttons so the next UpdateUi keeps the current selection instead of
    /// reloading it from _uiData; UpdateUi clears it again.
    /// </summary>
    private bool _isUpdateUiByPageBt = false;

    //-------------------------------------------------------------------------
    // public methods.

    private void Awake()
    {
        AwakeUi(UiId.KaizinCardEnhanceSceneUi_MaterialKaizinCardSelectUi);
    }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        List<KaizinCardSortMethod> sortMethodList = new List<KaizinCardSortMethod>();

        // レア度(高).
        sortMethodList.Add(KaizinCardSortMethod.RarityAscOrder);
        // レア度(低).
        sortMethodList.Add(KaizinCardSortMethod.RarityDesOrder);
        // Lv.相場(高).
        sortMethodList.Add(KaizinCardSortMethod.LvDesOrder);
        // Lv.相場(低).
        sortMethodList.Add(KaizinCardSortMethod.LvAscOrder);
        // 属性.
        sortMethodList.Add(KaizinCardSortMethod.KaizinType);
        // 攻撃.
        sortMethodList.Add(KaizinCardSortMethod.OffenseDesOrder);
        // 盾.
        sortMethodList.Add(KaizinCardSortMethod.GutsAscOrder);

        // Passes the seven methods, in this order, to the base sort setup.
        InitSortUi(sortMethodList);
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        // Assignment replaces any handler these slots held before.
        CvEventMgr.HandleReqSetCheckedMaterialEvent = HandleSetCheckedMaterialEvent;
        CvEventMgr.HandleEndEnhanceKaizinCardEvent = HandleEndEnhanceKaizinCardEvent;
    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);

        // Stored before UpdateEnhanceInfoUi, which reads the base card from it.
        _uiData = uiData as MaterialKaizinCardSelectUiData;

        // 改神カード一覧の取得(強化合成はフィルター適用前の所持全改神カードで合成を行う為、ここではApiRes167p4は必要なし).
        ClCvEventMgr.SendReqKaizinCardListEvent(HandleResKaizinCardListEvent);

        // Drawn from the selection held at this moment; the card list reply is handled separately.
        UpdateEnhanceInfoUi();
    }

    public override void Activate()
    {
        base.Activate();

        // The bottom menu is hidden while this screen is active and shown again in Deactivate.
        CvEventMgr.SendSetActiveBottomMenuUiEvent(new CvEventMgr.SetActiveBottomMenuUiEventArgs(false));
    }

    /// <summary>
    /// サムネUI一覧の更新.
    /// </summary>
    /// <param name="kaizinCardDataCvCount">改神カードの保持数.</param>
    public override void UpdateKaizinCardThumbUiList(int kaizinCardDataCvCount)
    {
        // Fills one page, e.g. with _maxSlotCount 20, page 2 and 45 cards, indexes 40 to 44 go to
        // slots 0 to 4.
        int index = _maxSlotCount * _curPage;
        int endIndex = index + _maxSlotCount;
        // The end is clamped to the card count so the last page stops at the final card.
        if (endIndex >= kaizinCardDataCvCount)
        {
            endIndex = kaizinCardDataCvCount;
        }

        int loopCount = 0;
        for (; index < endIndex; index++)
        {
            MaterialKaizinCardItemUiCtrl _kaizinCardItemUiCtrl = _kaizinCardItemListUi[loopCount].GetComponent<MaterialKaizinCardItemUiCtrl>();
            _kaizinCardItemUiCtrl.Init();

            if (index < kaizinCardDataCvCount)
            {
                KaizinCardDataCv kaizinCardDataCv = _kaizinCardDataCvList[index];

                // Base card status comes from the enhance scene, and isNoEnable is always false
                // here.
                bool isBaseCard = IsBaseKaizinCard(kaizinCardDataCv._no);
                bool isNoEnable = false;
                _kaizinCardItemUiCtrl.ActivateAndUpdateUi(new MaterialKaizinCardItemUiData(index, kaizinCardDataCv, isBaseCard, isNoEnable));
            }
            else
            {
                _kaizinCardItemUiCtrl.Deactivate();
            }
            loopCount++;
        }

        // 余ったサムネUIは全て非表示化.
        for (; loopCount < _maxSlotCount; loopCount++)
        {
            // Slots not reached on a short last page, e.g. 5 to 19 above, are hidden.
            MaterialKaizinCardItemUiCtrl _kaizinCardItemUiCtrl = _kaizinCardItemListUi[loopCount].GetComponent<MaterialKaizinCardItemUiCtrl>();
            _kaizinCardItemUiCtrl.Deactivate();
        }
    }

    public override void Deactivate()
    {
        // Restores the bottom menu hidden in Activate before the base hides this screen.
        CvEventMgr.SendSetActiveBottomMenuUiEvent(new CvEventMgr.SetActiveBottomMenuUiEventArgs(true));

        base.Deactivate();
    }

    public override void Reset()
    {
        base.Reset();

        // Only the local selection is dropped; _uiData keeps its own copy.
        _selectedMaterialKaizinCardNoList.Clear();
    }

    /// <summary>
    /// カードの並べ替え.
    /// </summary>
    /// <param name="kaizinCardSortMethod">並べ替え方法.</param>
    public override void Sort(KaizinCardSortMethod kaizinCardSortMethod)
    {
        base.Sort(kaizinCardSortMethod);

        // Runs after every base sort, so cards that cannot be chosen end up behind the rest
        // whatever order was picked.
        UnableSelectCardBackSort();
    }

    public override void UpdateUi(List<KaizinCardDataCv> kaizinCardDataCvList)
    {
        base.UpdateUi(kaizinCardDataCvList);

        // ページボタンでの更新の場合はここでは何もしない.
        if (_isUpdateUiByPageBt)
        {
            // The flag is used once and cleared, so only the redraw right after a page button
            // keeps the selection.
            _isUpdateUiByPageBt = false;
        }
        else
        {
            // Any other redraw replaces the selection with the copy held in _uiData.
            _selectedMaterialKaizinCardNoList.Clear();
            if (_uiData != null)
            {
                _selectedMaterialKaizinCardNoList.AddRange(_uiData._selectedMaterialKaizinCardNoList);
            }
        }

        if (_kaizinCardDataCvList != null)
        {
            // Numbers selected cards from 1 in list order across all pages, so a card keeps its
            // number while paging.
            int selectedIndex = 1;
            for (int index = 0; index < _kaizinCardDataCvList.Count; index++)
            {
                KaizinCardDataCv kaizinCardDataCv = _kaizinCardDataCvList[index];

                if (_uiData == null)
                {
                    // [例外処理]
                    // UIを閉じると_uiDataがnullになるので、nullなら処理中断.
                    break;
                }

                // 選択状態のアイテム位置を更新.
                int materialCardIndex = GetSelectedMaterialkaizinCardIndex(kaizinCardDataCv._no);
                if (materialCardIndex != -1)
                {
                    // 選択状態を補正.
                    if (materialCardIndex < 0)
                    {
                        _selectedMaterialKaizinCardNoList.Add(kaizinCardDataCv._no);
                    }

                    // Converts the list index to a slot on the current page, e.g. index 23 on page
                    // 1 with 20 slots gives slot 3; cards on other pages are skipped.
                    int i = index - (_maxSlotCount * _curPage);
                    if (0 <= i && i < _kaizinCardItemListUi.Count)
                    {
                        GameObject go = _kaizinCardItemListUi[i];
                        go.GetComponent<MaterialKaizinCardItemUiCtrl>().isChecked = true;
                        go.GetComponent<MaterialKaizinCardItemUiCtrl>().UpdateSelectedNo(selectedIndex);
                    }

                    selectedIndex++;
                }
            }
        }
    }

    //素材カードは選択不可のカードを後方にソートする.
    private void UnableSelectCardBackSort()
    {
        // Splits cards into selectable and unselectable groups while keeping the sorted order
        // inside each group.
        List<KaizinCardDataCv> beginList = new List<KaizinCardDataCv>();
        List<KaizinCardDataCv> backSortList = new List<KaizinCardDataCv>();
        SupporterType supporterType;
        KaizinCardLockType lockType;
        bool isEquipped = false;
        bool isLinkedByDeck = false;
        bool isLock = false;
        bool isBaseKaizinCard = false;
        foreach (KaizinCardDataCv kzCardDataCv in _kaizinCardDataCvList)
        {
            supporterType = kzCardDataCv._supporterType;
            lockType = kzCardDataCv._lockType;
            isEquipped = kzCardDataCv._isEquipped;
            isLinkedByDeck = kzCardDataCv._isLinkedByDeck;
            isLock = kzCardDataCv._isLock;
            // Needs _uiData with a base card; the base card itself counts as unselectable.
            if (_uiData._baseKaizinCardDataCv._no == kzCardDataCv._no)
            {
                isBaseKaizinCard = true;
            }
            else
            {
                isBaseKaizinCard = false;
            }
            // A card goes behind if it is equipped, the base card, linked to a deck, locked, or
            // has any supporter or lock type.
            if (isEquipped == true || isBaseKaizinCard == true || isLinkedByDeck == true || isLock == true ||
                supporterType != SupporterType.None || lockType != KaizinCardLockType.None)
            {
                //backSortListに入ったカードは全て選択不可状態.
                backSortList.Add(kzCardDataCv);
            }
            else
            {
                beginList.Add(kzCardDataCv);
            }
        }

        // When no card is selectable the list object is left as it was; otherwise it is replaced
        // by the joined list.
        if (beginList.Count > 0)
        {
            beginList.AddRange(backSortList);
            _kaizinCardDataCvList = beginList;
        }
    }

    //-------------------------------------------------------------------------
    // protected methods.

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        // Escape acts like the back button, sending the same event with null arguments.
        CvEventMgr.SendClickBackBtEvent(null);
    }

    /// <summary>
    /// 合成材料改神カード選択画面の情報UIを更新.
    /// </summary>
    private void UpdateEnhanceInfoUi()
    {
        _selectedCountLb.text = _selectedMaterialKaizinCardNoList.Count.ToString();

        int requiredMoney = 0;
        // The base card's own per-material cost is added once when at least one material is
        // chosen.
        if (_selectedMaterialKaizinCardNoList.Count > 0)
        {
            // 基礎改神カードのコスト算出方法.
            requiredMoney = LevelKaizinDbMgr.Instance.GetReqMoneyPerMatCardToEnhance(
                _uiData._baseKaizinCardDataCv._id, _uiData._baseKaizinCardDataCv.GetLv());
        }

        int acquireCal = 0;
        // Each material adds its own per-card cost and its energy, e.g. a base cost of 100 and
        // materials costing 50 and 70 give 220.
        foreach (int kzCardNo in _selectedMaterialKaizinCardNoList)
        {
            // Looks the card up in the displayed list by number; a number not in the list yields
            // null.
            KaizinCardDataCv kzCardDataCv = GetKzCardDataCvByKzCardDataCvList(kzCardNo);

            //necはneccessity_of_expenses.
            int nec = LevelKaizinDbMgr.Instance.GetReqMoneyPerMatCardToEnhance(kzCardDataCv._id, kzCardDataCv.GetLv());
            //costは合計で使用する為、予めintサイズを保障する必要がある.
            requiredMoney += (int)nec;

            int cal = (int)ClientViewFunc.GetAcquiredCalByEnhance(kzCardDataCv);
            acquireCal += (int)cal;
        }

        // x万z[必要石数].
        _requiredMoneyLb.text = requiredMoney.ToString();

        // x万z[獲得経験値].
        _acquireCalLb.text = acquireCal.ToString();

        // x万z[不足経験値].
        KaizinCardDbData dbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_uiData._baseKaizinCardDataCv._id);
        // 最大到達経験値.
        int maxAccCal = LevelKaizinDbMgr.GetMaxLvAccCal(dbData, _uiData._baseKaizinCardDataCv._extLv);
        // 最大到達に必要な経験値.
        int reqCal = maxAccCal - _uiData._baseKaizinCardDataCv._accCal;
        // Energy still needed to reach the maximum: the level table limit for the base card and
        // its _extLv minus its accumulated energy.
        _reqCalLb.text = reqCal.ToString();
    }

    /// <summary>
    /// 改神カードのIDから現在の強化画面で選択されている基礎のカードかを取得.
    /// </summary>
    /// <param name="kaizinCardNo">改神カードNO.</param>
    public bool IsBaseKaizinCard(long kaizinCardNo)
    {
        bool ret = false;

        // Without _uiData, no card counts as the base card.
        if (_uiData != null)
        {
            ret = _uiData._kaizinCardEnhanceSceneUiCtrl.IsBaseKaizinCard(kaizinCardNo);
        }

        return ret;
    }

    /// <summary>
    /// 改神カードNoからKaizinCardDataCvのインスタンスを取得.
    /// </summary>
    /// <param name="kaizinCardNo">改神カードNo.</param>
    private KaizinCardDataCv GetKzCardDataCvByKzCardDataCvList(long kaizinCardNo)
    {
        KaizinCardDataCv kzCardDataCv = null;

        // Linear search by card number; the first match wins.
        int findMatCardIndex = _kaizinCardDataCvList.FindIndex(temp => temp._no == kaizinCardNo);
        if (findMatCardIndex != -1)
        {
            kzCardDataCv = _kaizinCardDataCvList[findMatCardIndex];
        }

        return kzCardDataCv;
    }

    /// <summary>
    /// 選択済み材料改神カードの一覧から改神カードの登録されている要素位置を取得.
    /// </summary>
    /// <param name="kaizinCardNo">改神カードNO.</param>
    private int GetSelectedMaterialkaizinCardIndex(long kaizinCardNo)
    {
        // Returns -1 when the number is not selected.
        int index = _selectedMaterialKaizinCardNoList.FindIndex(tempNo => tempNo == kaizinCardNo);
        return index;
    }

    //-------------------------------------------------------------------------
    // event handler.

    /// <summary>
    /// 選択完了ボタンのクリックイベントハンドラ.
    /// </summary>
    public void HandleClickEndSelectBt()
    {
        // Builds card data in selection order; the end event carries this list.
        List<KaizinCardDataCv> selectedMaterialKaizinCardDataCvList = new List<KaizinCardDataCv>();
        foreach (int tempNo in _selectedMaterialKaizinCardNoList)
        {
            KaizinCardDataCv kzCardDataCv = GetKzCardDataCvByKzCardDataCvList(tempNo);
            selectedMaterialKaizinCardDataCvList.Add(kzCardDataCv);
        }

        CvEventMgr.ClickEndSelectBtEventArgs eventArgs =
            new CvEventMgr.ClickEndSelectBtEventArgs(selectedMaterialKaizinCardDataCvList);
        CvEventMgr.SendClickEndSelectBtEvent(eventArgs);
    }

    /// <summary>
    /// 選択取消ボタンのクリックイベントハンドラ.
    /// </summary>
    public void HandleClickCancelSelectBt()
    {
        // Cancel only sends the event, with null arguments.
        CvEventMgr.SendClickCancelSelectBtEvent(null);
    }

    /// <summary>
    /// 素材カードのチェック状態変更通知イベントハンドラ.
    /// </summary>
    /// <param name="eventArgs">通知パラメータ.</param>
    private void HandleSetCheckedMaterialEvent(EventArgs eventArgs)
    {
        // The thumbnail takes its check state from this reply, so the result may differ from what
        // it requested.
        bool isChecked = false; // サムネUIに適用する選択状態(ViewのCvEventMgrへ渡す).

        CvEventMgr.SetReqCheckedMaterialEventArgs args = eventArgs as CvEventMgr.SetReqCheckedMaterialEventArgs;

        // サムネUIより通知された選択状態でチェック.
        if (args._isChecked == true)
        {
            // Adding is allowed only while fewer than MaxMaterialCount cards are chosen; at the
            // limit a popup is queued and the reply is unchecked.
            if (_selectedMaterialKaizinCardNoList.Count < ClientLogicConst._data.MaxMaterialCount)
            {
                // 素材カードとして選択.
                _selectedMaterialKaizinCardNoList.Add(args._no);
                isChecked = true;
            }
            else
            {
                //******************************************************************************
                //    素材改神カードが満杯なら、サムネUIに非選択となる値を返す.
                //******************************************************************************

                string messageText = CapDbMgr.GetCap("material_cards_are_full");
                ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(messageText);

                isChecked = false;
            }
        }
        else
        {
            // 素材カード選択状態から解除.
            int index = GetSelectedMaterialkaizinCardIndex(args._no);

            // Unchecking removes the card; a card that was not selected still gets an unchecked
            // reply.
            if (index != -1)
            {
                _selectedMaterialKaizinCardNoList.RemoveAt(index);
                isChecked = false;
            }
            else
            {
                //******************************************************************************
                //    選択済みでなければ、サムネUIに非選択となる値を返す.
                //******************************************************************************

                string messageText = CapDbMgr.GetCap("material_cards_are_full");
                ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(messageText);

                isChecked = false;
            }
        }

        CvEventMgr.SetResCheckedMaterialEventArgs resArgs =
            new CvEventMgr.SetResCheckedMaterialEventArgs(isChecked);
        CvEventMgr.SendResSetCheckedMaterialEvent(resArgs);

        // サムネUIの選択状態を更新.
        foreach (GameObject go in _kaizinCardItemListUi)
        {
            MaterialKaizinCardItemUiCtrl matItemCtrl = go.GetComponent<MaterialKaizinCardItemUiCtrl>();
            // Renumbers every visible thumbnail by selection order, e.g. a selection of [7, 3]
            // shows 2 on card 3; unselected thumbnails lose their number.
            if (matItemCtrl.IsActive())
            {
                int index = GetSelectedMaterialkaizinCardIndex(matItemCtrl.GetKaizinCardNo());
                if (index != -1)
                {
                    matItemCtrl.UpdateSelectedNo(index + 1);
                }
                else
                {
                    matItemCtrl.ResetSelectedNo();
                }
            }
        }
        // Totals are recomputed after each change.
        UpdateEnhanceInfoUi();
    }

    /// <summary>
    /// Clears the selection after an enhancement ends, so the next visit starts from whatever
    /// _uiData supplies.
    /// </summary>
    private void HandleEndEnhanceKaizinCardEvent(EventArgs eventArgs)
    {
        // fieldの初期化を行う.
        _selectedMaterialKaizinCardNoList.Clear();
    }

    /// <summary>
    /// ページ送りボタン(前)のクリック時のイベントハンドラ.
    /// </summary>
    public override void HandleClickPrevPageBt()
    {
        // Set before the base handler runs so the following UpdateUi keeps the current selection.
        _isUpdateUiByPageBt = true;
        base.HandleClickPrevPageBt();
    }

    /// <summary>
    /// ページ送りボタン(次)のクリック時のイベントハンドラ.
    /// </summary>
    public override void HandleClickNextPageBt()
    {
        _isUpdateUiByPageBt = true;
        base.HandleClickNextPageBt();
    }

    //-------------------------------------------------------------------------
    // private methods.

    /// <summary>
    /// デバッグ用初期化処理を行う.
    /// </summary>
    protected override void InitForTest()
    {
        base.InitForTest();

        // 改神カードのリストをセット.
        ClCvEventMgr.HandleReqKaizinCardListEvent = delegate (EventArgs eventArgs)
        {
            // Replaces the list request handler so a request is answered locally with six fixed
            // cards and a count of 6.
            List<KaizinCardDataCv> kaizinCardDataCvList = new List<KaizinCardDataCv>();
            kaizinCardDataCvList.Add(new KaizinCardDataCv(1, 11000001, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(2, 13100001, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(3, 13200001, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(4, 11000001, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(5, 13100001, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None));
            kaizinCardDataCvList.Add(new KaizinCardDataCv(6, 13200001, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None));
            ClCvEventMgr.SendResKaizinCardListEvent(new ClCvEventMgr.ResKaizinCardListEventArgs(kaizinCardDataCvList, 6));
        };

        // Runs Init and activation without scene data, so _uiData stays null.
        Init();
        ActivateAndUpdateAfterMove(null);
    }
}
