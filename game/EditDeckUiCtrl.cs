/*
 * Lets the player edit one deck of kaizin cards. Twelve slot numbers in _equippedKaizinCardNoList
 * mark the equipped cards, with -1 for an empty slot, and the owned, unlocked cards in no slot are
 * listed in _unequippedKaizinCardNoList and shown thirty per page. ActivateAndUpdateUi seeds both
 * from a DeckCvData and the full card list. UpdateUi then recomputes cost, attack, guts, type and
 * action buffs and rank, and redraws the slots and thumbnails from these arrays. Clicks on slot or
 * thumbnail items arrive through CvEventMgr delegates, move a card number between the two lists
 * and redraw after a short loading popup; confirm compacts the slots and sends a set-deck request,
 * while cancel and close only deactivate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 덱 편집 UI Controller
/// </summary>
public class EditDeckUiCtrl : InventoryBaseUiCtrl
{
  public UILabel _TotalOffensePowerLb;
  public UILabel _TotalGutsLb;
  public UILabel _SpecialActionLb;
  public UILabel _DeckNameLb;
  public UILabel _CostLb;

  /// <summary>
  /// Equipped slot controls. UpdateUi reads _equippedKaizinCardNoList at the same index as this
  /// array, so this array must not be longer than that twelve-entry array.
  /// </summary>
  public EquippedKaizinCardItemUiCtrl[] _KaizinCardThumbUiCtrlList;

  /// <summary>
  /// Pool source for unequipped thumbnails. UpdateUnequippedCardsUi asks it for thirty objects into
  /// _kaizinCardThumbUiList, and UpdateUi resets the position of its UIDraggablePanel when one is
  /// attached.
  /// </summary>
  public PrefabLoader _KaizinCardThumbUiPl;

  public UILabel _DeckRankLb;

  /// <summary>
  /// Info tab panels; HandleClickTabBt shows the one at the given index and hides the rest.
  /// </summary>
  public GameObject[] _InfoUiList;

  public UILabel _SuperCountLb;
  public UILabel _SuperBuffLb;
  public UILabel _OccultCountLb;
  public UILabel _OccultBuffLb;
  public UILabel _MechCountLb;
  public UILabel _MechBuffLb;
  /// <summary>
  /// Shows the summed guts ratio of the three type buffs as a percent, not a card count.
  /// </summary>
  public UILabel _TotalCountLb;
  /// <summary>
  /// Copies the text of the leader type's buff label; it is left untouched when the leader type is
  /// none of Super, Occult or Mechanic.
  /// </summary>
  public UILabel _TypeCountLb;  
  
  public UILabel _SpecialActionBuffLb;
  public UILabel _RecoveryActionBuffLb;
  public UILabel _StealActionBuffLb;
  public UILabel _AllianceActionBuffLb;
  public UILabel _CounterActionBuffLb;

  public SortUiCtrl _sortUiCtrl;
    
  public UILabel _pageLb;
    
  /// <summary>
  /// Cost budget and used cost from the last UpdateUi. HandleClickUnequippedKaizinCardItemUiEvent
  /// checks against these, so they are only current after a redraw.
  /// </summary>
  private int _maxCost;
  private int _curCost;
  private DeckCvData _deckCvData;  

  /// <summary>
  /// Zero-based page of unequipped thumbnails and its upper bound. Both are -1 until the first
  /// activation and update.
  /// </summary>
  private int _curPage = -1;
  private int _maxPage = -1;

  /// <summary>
  /// Pooled thumbnail objects for one page, filled by the prefab loader; indices here are
  /// page-relative.
  /// </summary>
  private List<GameObject> _kaizinCardThumbUiList = new List<GameObject>();

  /// <summary>
  /// Card number per deck slot, -1 for empty. Slots can have gaps after unequipping until
  /// BubbleSort compacts them on confirm.
  /// </summary>
  private long[] _equippedKaizinCardNoList = new long[12];  
  /// <summary>
  /// Unequipped card numbers in display order. Thumbnails carry their absolute index into this
  /// list, and the click handler uses that index directly.
  /// </summary>
  private List<long> _unequippedKaizinCardNoList = new List<long>();

  /// <summary>
  /// 소유하고 있음, 즉 잠금 해제 상태, 장착하고 있든 해제되어 적재창고로 들어갔든 상시 보관중
  /// </summary>
  private List<KaizinCardDataCv> _ownedKaizinCardDataCvList = new List<KaizinCardDataCv>();

  /// <summary>
  /// Rebuilt by every UpdateUi with the five action-type totals and passed as it is to the match
  /// effect popup.
  /// </summary>
  private List<ActionTypeEffectInfo> _actionTypeEffectInfoList = new List<ActionTypeEffectInfo>();

  /// <summary>
  /// Sets the ui id and gives the sort control nine options, each pairing a sort method with a
  /// caption key. The string handed to the sort control is the name of HandleClickContentsUiEvent,
  /// the method that redraws after a choice.
  /// </summary>
  public override void Init(IUiInitData initData = null)
  {
    base.Init(initData);
    _uiId = UiId.DeckManage_SubEditDeckUi;

    List<ButtonContentsUiData> tempButtonContentsUiDataList = new List<ButtonContentsUiData>();

    tempButtonContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.AcquireTime, "sort_kaizin_card_by_acquire_time"));
    tempButtonContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.KaizinType, "sort_kaizin_card_by_kaizin_type"));
    tempButtonContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.LvDesOrder, "sort_kaizin_card_by_lv_des"));
    tempButtonContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.LvAscOrder, "sort_kaizin_card_by_lv_asc"));
    tempButtonContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.RarityDesOrder, "sort_kaizin_card_by_rarity_des"));
    tempButtonContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.RarityAscOrder, "sort_kaizin_card_by_rarity_asc"));
    tempButtonContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.OffenseDesOrder, "sort_kaizin_card_by_offense_des"));
    tempButtonContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.GutsAscOrder, "sort_kaizin_card_by_guts_asc"));
    tempButtonContentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.CostDesOrder, "sort_kaizin_card_by_cost_des"));
    _sortUiCtrl.Init(new SortUiInitData(tempButtonContentsUiDataList, "HandleClickContentsUiEvent"));
  }

  /// <summary>
  /// Assigns, rather than adds, the two click delegates on CvEventMgr, so only the handler assigned
  /// last receives slot and thumbnail clicks.
  /// </summary>
  protected override void InitEventHandler()
  {
    base.InitEventHandler();
    CvEventMgr._handleClickEquippedKaizinCardItemUiEvent
      = new CvEventMgr.HandleClickEquippedKaizinCardItemUiEvent(HandleClickEquippedKaizinCardItemUiEvent);

    CvEventMgr._handleClickUnequippedKaizinCardItemUiEvent
      = new CvEventMgr.HandleClickUnequippedKaizinCardItemUiEvent(HandleClickUnequippedKaizinCardItemUiEvent);
  }

  public override void Uninit()
  {
    base.Uninit();
  }

  /// <summary>
  /// Sets two info views, default and attack/guts, by appending their captions to the inherited
  /// caption list, and restarts at view 0.
  /// </summary>
  protected override void InitInfoRotation()
  {
    _maxInfoRotationCount = 2;
    _infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_default"));
    _infoCategoryLbCapIdList.Add(CapDbMgr.GetCap("inven_info_rotation_atk_def"));
    _currentInfoRotation = 0;
  }

  /// <summary>
  /// Pushes the current view index to every active equipped slot and to each active pooled
  /// thumbnail that has an item control. UpdateUi calls it after filling both kinds of item, so
  /// freshly filled items pick it up.
  /// </summary>
  protected override void UpdateInfoRotation()
  {
    _infoRotatorBt._infoCategoryLb.text = _infoCategoryLbCapIdList[_currentInfoRotation];

    foreach (EquippedKaizinCardItemUiCtrl equippedKaizinCardItemUiCtrl in _KaizinCardThumbUiCtrlList)
    {
      if (equippedKaizinCardItemUiCtrl != null && equippedKaizinCardItemUiCtrl.IsActive() == true)
      {
        equippedKaizinCardItemUiCtrl._kaizinCardItemUiCtrl.UpdateUiByInfoRotation(_currentInfoRotation);
      }
    }

    for (int i = 0; i < _kaizinCardThumbUiList.Count; ++i)
    {
      UnequippedKaizinCardItemUiCtrl unequippedKaizinCardItemUiCtrl = _kaizinCardThumbUiList[i].GetComponent<UnequippedKaizinCardItemUiCtrl>();
      if (unequippedKaizinCardItemUiCtrl.IsActive() == true
        && unequippedKaizinCardItemUiCtrl._kaizinCardItemUiCtrl != null)
      {
        unequippedKaizinCardItemUiCtrl._kaizinCardItemUiCtrl.UpdateUiByInfoRotation(_currentInfoRotation);
      }
    }
  }

  /// <summary>
  /// Entry point; it must run before the other handlers because it sets _deckCvData, the owned list
  /// and the slot array that every redraw reads. The page resets to 0 and tab 0 is shown.
  /// </summary>
  public void ActivateAndUpdateUi(DeckCvData deckCvData, List<KaizinCardDataCv> allKaizinCardDataCvList)
  {
    Activate();

    InitInfoRotation();

    _sortUiCtrl.ActivateAndUpdateUi(0);

    _deckCvData = deckCvData;

    _curPage = 0;

    _ownedKaizinCardDataCvList.Clear();

    // Copies the deck's cards into the twelve slots in order and marks the rest -1, so a deck with
    // more than twelve cards keeps only the first twelve. Example: three cards fill slots 0 to 2,
    // and slots 3 to 11 get -1.
    for (int i = 0; i < _equippedKaizinCardNoList.Length; ++i)
    {
      if (i < deckCvData._kaizinCardDataCvList.Count)
      {
        KaizinCardDataCv kaizinCardDataCv = deckCvData._kaizinCardDataCvList[i];
        _equippedKaizinCardNoList[i] = kaizinCardDataCv._no;
      }
      else
      {
        _equippedKaizinCardNoList[i] = -1;
      }
    }

    // 해당 덱에 장착한 카드 목록
    HashSet<long> tempIncludedNoHashSet = new HashSet<long>();
    foreach (KaizinCardDataCv kaizinCardDataCv in deckCvData._kaizinCardDataCvList)
    {
      tempIncludedNoHashSet.Add(kaizinCardDataCv._no);
    }

    // 유니크 id순으로 퍼펙트 전체의 목록 리스트를 들고 있음
    foreach (KaizinCardDataCv kaizinCardDataCv in allKaizinCardDataCvList)
    {
      _ownedKaizinCardDataCvList.Add(kaizinCardDataCv);
    }

    // The unequipped list is not filled here. UpdateUi rebuilds it through Sort when the sort
    // control reports a selected option.
    UpdateUi(_deckCvData);

    HandleClickTabBt(0);

    _isLoaded = true;
  }

  /// <summary>
  /// Builds the displayed unequipped order. While a scene event is running and has a current event,
  /// cards whose id is in that event's thumbUiIndicatorItemIdList go first and the rest keep their
  /// input order; otherwise the input is copied unchanged. Example: input A, B, C with only C's id
  /// listed gives C, A, B.
  /// </summary>
  private void SetUnequippedKaizinCardNoList(List<long> unequippedKaizinCardNoList)
  {
    _unequippedKaizinCardNoList.Clear();
    SceneEventUiNewCtrl sceneEventUiCtrl = GetSceneEventUiCtrl();
    bool isProcessed = false;
    if (sceneEventUiCtrl != null && sceneEventUiCtrl.IsDoingSceneEvent(true) == true)
    {
      RbSceneEvent currrentSceneEvent
        = sceneEventUiCtrl._cmdExecuteUiCtrl.GetCurrrentSceneEvent();
      if (currrentSceneEvent != null)
      {
        foreach (long no in unequippedKaizinCardNoList)
        {
          // Every number passed in must be in the owned list, because the found card is
          // dereferenced without a null check.
          int id = GetOwnedKaizinCardDataCv(no)._id;
          foreach (int indicatorItemId in currrentSceneEvent.thumbUiIndicatorItemIdList)
          {
            if (indicatorItemId == id)
            {
              _unequippedKaizinCardNoList.Add(no);
              break;
            }
          }
        }

        // 별도로 추가
        foreach (long no in unequippedKaizinCardNoList)
        {
          if (_unequippedKaizinCardNoList.Contains(no) == false)
          {
            _unequippedKaizinCardNoList.Add(no);
          }
        }
        isProcessed = true;
      }
    }

    // Also covers a running scene event that has no current event.
    if (isProcessed == false)
    {
      _unequippedKaizinCardNoList.AddRange(unequippedKaizinCardNoList);
    }
  }

  /// <summary>
  /// Hides the bottom menu through an event whenever this UI opens.
  /// </summary>
  public override void Activate()
  {
    base.Activate();
    CvEventMgr.SendSetActiveBottomMenuUiEvent(new CvEventMgr.SetActiveBottomMenuUiEventArgs(false));
  }
    
  /// <summary>
  /// Recomputes everything from _equippedKaizinCardNoList and the owned list; the deckCvData passed
  /// in supplies only the name. Order matters: the slot loop sets _curCost and _maxCost, Sort
  /// rebuilds the unequipped list before its thumbnails are drawn, and UpdateInfoRotation runs
  /// after both kinds of item are filled.
  /// </summary>
  public void UpdateUi(DeckCvData deckCvData)
  {
    // Deck index 0 always shows the caption default_deck instead of its stored name.
    if (deckCvData._deckIndex == 0)
    {
      _DeckNameLb.text = CapDbMgr.GetCap("default_deck");
    }
    else
    {
      _DeckNameLb.text = deckCvData._deckName;
    }

    // 최대 코스트 획득
    int playerLv = ClCvCommonInterface.Instance._clCtrl.GetPlayerLevel();
    LevelDataDb levelDataDb = LevelDbMgr.Instance.GetLevelDataDbByLv(playerLv);
    // Base budget is the level cost plus the equipped item bc, and each equipped card's
    // _addMaxBcByOpt is added in the slot loop. Example: level cost 40, item bc 5 and two cards
    // with bonuses 2 and 0 give 47.
    _maxCost = levelDataDb.cost + ClCvCommonInterface.Instance._clCtrl.GetEquipedItemBc();

    // 현재 사용 코스트 계산
    _curCost = 0;

    int equippedKaizinCardCount = GetEquippedKaizinCardCount();

    int totalAttackPower = 0;
    int totalGuts = 0;
    int curPageCost = 0;
    int curPageCardCount = 0;
    int pageCount = 0;

    int kaizinTypeSuper = 0;
    int kaizinTypeOccult = 0;
    int kaizinTypeMechanic = 0;
    int kaizinTypeNone = 0;
    int totalKaizinCardCount = 0;
    float totalActionTypeSpecialRatio = 0f;
    float totalActionTypeRecoveryRatio = 0f;
    float totalActionTypeSearchRatio = 0f;
    float totalActionTypeAllianceRatio = 0f;
    float totalActionTypeCounterRatio = 0f;

    // 덱 장착 슬롯
    for (int slotIndex = 0; slotIndex < _KaizinCardThumbUiCtrlList.Length; ++slotIndex)
    {
      EquippedKaizinCardItemUiCtrl equippedKaizinCardItemUiCtrl = _KaizinCardThumbUiCtrlList[slotIndex];
      // Every slot is re-initialised with its index before it is filled or hidden, so a slot click
      // reports its index into _equippedKaizinCardNoList.
      equippedKaizinCardItemUiCtrl.Init(new EquippedKaizinCardItemUiInitData(slotIndex));

      long kaizinCardNo = _equippedKaizinCardNoList[slotIndex];
      if (kaizinCardNo == -1)
      {
        equippedKaizinCardItemUiCtrl.Deactivate();
        continue;
      }

      // The number must exist in the owned list, since the card found here is used without a null
      // check.
      KaizinCardDataCv kaizinCardDataCv = GetOwnedKaizinCardDataCv(kaizinCardNo);

      equippedKaizinCardItemUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv);

      // 카이진 종족수
      KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);

      // 추가 코스트 계산
      _curCost += kaizinCardDataCv._cost;
      _maxCost += kaizinCardDataCv._addMaxBcByOpt;

      // 카드 파워 계산
      int kaizinCardAttackPower
        = kaizinCardDataCv.GetAttackPower() + kaizinCardDataCv.GetEquipPartsAtk();

      // Card attack and guts include equipped parts. The leader type multiplier and the per-card
      // offense bonus are applied to the sums after all slots are read.
      totalAttackPower += kaizinCardAttackPower;

      // 카드 가드 계산
      int kaizinCardGuts
        = kaizinCardDataCv.GetGuts() + kaizinCardDataCv.GetEquipPartsGuts();

      totalGuts += kaizinCardGuts;

      // 페이지의 코스트 계산
      curPageCost += kaizinCardDataCv._cost;
      curPageCardCount++;

      if (curPageCardCount == 3 || slotIndex == equippedKaizinCardCount - 1)
      {
        pageCount++;
        curPageCost = 0;
        curPageCardCount = 0;
      }

      // 종족수 계산
      switch (kaizinCardDbData.kaizinType)
      {
        case KaizinType.Super: kaizinTypeSuper++; break;
        case KaizinType.Occult: kaizinTypeOccult++; break;
        case KaizinType.Mechanic: kaizinTypeMechanic++; break;
        case KaizinType.None: kaizinTypeNone++; break;
      }

      // KaizinType.None cards are counted too, so this total is the number of filled slots, which
      // scales the offense bonus.
      totalKaizinCardCount++;

      // 행동 타입에 따라서
      if (kaizinCardDbData.buffActionType != ActionType.InvalidType)
        {
        // Buff ratio of the card's own action type; a card whose type is InvalidType adds nothing
        // here.
        float curCardBuffBuffRatio = kaizinCardDataCv.GetBuffRatio();
        // UI상 제외된 버프도 포함되지만, 나중에 어차피 제외된 버프가 incActionType와 일치할 경우는 없음
        // 캐릭터 스킬에 해당 버프타입이 발동된 경우에만 적용되고,
        // 종족 버프타입은 캐릭터 스킬과 다를 경우에만 적용되기 때문에..
        switch (kaizinCardDbData.buffActionType)
        {
          case ActionType.Special: totalActionTypeSpecialRatio += curCardBuffBuffRatio; break;
          case ActionType.Recovery: totalActionTypeRecoveryRatio += curCardBuffBuffRatio; break;
          case ActionType.Search: totalActionTypeSearchRatio += curCardBuffBuffRatio; break;
          case ActionType.Alliance: totalActionTypeAllianceRatio += curCardBuffBuffRatio; break;
          case ActionType.Counter: totalActionTypeCounterRatio += curCardBuffBuffRatio; break;
        }
      }

      // The supporter bonus goes to an action total by a fixed map: Destroy to Special, Steal to
      // Search, and Recovery, Alliance and Counter to their namesakes. None, Train and Skill add
      // nothing.
      if (kaizinCardDataCv._supporterType != SupporterType.None
        && kaizinCardDataCv._supporterType != SupporterType.Train
        && kaizinCardDataCv._supporterType != SupporterType.Skill)
      {
        float curCardAdditionalBuffRatio = kaizinCardDataCv.GetAdditionalBuffRatioBySupporter();
        switch (kaizinCardDataCv._supporterType)
        {
          case SupporterType.Destroy: totalActionTypeSpecialRatio += curCardAdditionalBuffRatio; break;
          case SupporterType.Recovery: totalActionTypeRecoveryRatio += curCardAdditionalBuffRatio; break;
          case SupporterType.Steal: totalActionTypeSearchRatio += curCardAdditionalBuffRatio; break;
          case SupporterType.Alliance: totalActionTypeAllianceRatio += curCardAdditionalBuffRatio; break;
          case SupporterType.Counter: totalActionTypeCounterRatio += curCardAdditionalBuffRatio; break;
        }
      }
    }

    // 미착용 컨트롤러 정렬 정보로 젼체 재 정렬
    ButtonContentsUiData buttonContentsUiData
      = _sortUiCtrl.GetSelectedContentsUiData();
    // With no selected option the owned list is not re-sorted and the unequipped list is not
    // rebuilt, so the last list is drawn as it is.
    if (buttonContentsUiData != null)
    {
      KaizinCardContentsUiData kaizinCardContentsUiData
        = buttonContentsUiData as KaizinCardContentsUiData;
      // The cast relies on every option being a KaizinCardContentsUiData, as Init builds them.
      Sort(kaizinCardContentsUiData._kaizinCardSortMethod);
    }

    KaizinType leaderKaizinType
      = ClCvCommonInterface.Instance._clCtrl.GetLeaderKaizinType();

    // totalGutsRatio sums the buff that each type's count earns and later scales guts;
    // kaizinTypeRatio is the leader type's tier ratio and later scales attack. Example: attack
    // 1000 with ratio 0.15 becomes 1150 after flooring, then an offense power of 20 times 6 filled
    // slots adds 120 for 1270. Guts gets GetTotalDefensePower added only once.
    float totalGutsRatio = 0f;
    float kaizinTypeRatio = 0f;

    _SuperCountLb.text = kaizinTypeSuper.ToString();
    // Each call fills one type's buff label and adds that type's ratio to totalGutsRatio.
    UpdateKaizinTypeRatioUi(_SuperBuffLb, leaderKaizinType,
      KaizinType.Super, kaizinTypeSuper, ref totalGutsRatio);

    _OccultCountLb.text = kaizinTypeOccult.ToString();
    UpdateKaizinTypeRatioUi(_OccultBuffLb, leaderKaizinType,
      KaizinType.Occult, kaizinTypeOccult, ref totalGutsRatio);

    _MechCountLb.text = kaizinTypeMechanic.ToString();
    UpdateKaizinTypeRatioUi(_MechBuffLb, leaderKaizinType,
      KaizinType.Mechanic, kaizinTypeMechanic, ref totalGutsRatio);

    _TotalCountLb.text = GetPercentStr(totalGutsRatio);

    // 덱 버프 종족 체크
    switch (leaderKaizinType)
    {
      // The leader type's label turns green and its tier's _gutsAdjustRatio becomes the attack
      // multiplier. A leader type outside these three leaves the multiplier at 0.
      case KaizinType.Mechanic:
        GetKaizinTypeRatio(kaizinTypeMechanic, ref kaizinTypeRatio);
        _MechBuffLb.color = new Color(0f, 1f, 0f);
        _TypeCountLb.text = _MechBuffLb.text;
        break;
      case KaizinType.Occult:
        GetKaizinTypeRatio(kaizinTypeOccult, ref kaizinTypeRatio);
        _OccultBuffLb.color = new Color(0f, 1f, 0f);
        _TypeCountLb.text = _OccultBuffLb.text;
        break;
      case KaizinType.Super:
        GetKaizinTypeRatio(kaizinTypeSuper, ref kaizinTypeRatio);
        _SuperBuffLb.color = new Color(0f, 1f, 0f);
        _TypeCountLb.text = _SuperBuffLb.text;
        break;
    }

    // Cleared before the five entries are added again, so after each redraw the list holds one
    // entry per action type.
    _actionTypeEffectInfoList.Clear();

    // 주,보,정보,실전,륜 계산 
    _SpecialActionBuffLb.text = ConvertRatioToLevelStr(totalActionTypeSpecialRatio);
    _actionTypeEffectInfoList.Add(new ActionTypeEffectInfo(ActionType.Special,
      totalActionTypeSpecialRatio));

    _RecoveryActionBuffLb.text = ConvertRatioToLevelStr(totalActionTypeRecoveryRatio);
    _actionTypeEffectInfoList.Add(new ActionTypeEffectInfo(ActionType.Recovery,
      totalActionTypeRecoveryRatio));

    _StealActionBuffLb.text = ConvertRatioToLevelStr(totalActionTypeSearchRatio);
    _actionTypeEffectInfoList.Add(new ActionTypeEffectInfo(ActionType.Search,
      totalActionTypeSearchRatio));

    _AllianceActionBuffLb.text = ConvertRatioToLevelStr(totalActionTypeAllianceRatio);
    _actionTypeEffectInfoList.Add(new ActionTypeEffectInfo(ActionType.Alliance,
      totalActionTypeAllianceRatio));

    _CounterActionBuffLb.text = ConvertRatioToLevelStr(totalActionTypeCounterRatio);
    _actionTypeEffectInfoList.Add(new ActionTypeEffectInfo(ActionType.Counter,
      totalActionTypeCounterRatio));

    // 하단 대기중인 카이진 카드 업데이트
    UpdateUnequippedCardsUi();

    // 적용된 카이진 세력 공격력 버프
    totalAttackPower += Mathf.FloorToInt(totalAttackPower * kaizinTypeRatio);

    // 화패
    totalAttackPower += ClCvCommonInterface.Instance._clCtrl.GetTotalOffensePower() * totalKaizinCardCount;

    // 적용된 카이진 세력 방어력 버프       
    totalGuts += Mathf.FloorToInt(totalGuts * totalGutsRatio);

    // 명인기
    totalGuts += ClCvCommonInterface.Instance._clCtrl.GetTotalDefensePower();

    // Shows used cost over the budget, and the budget includes the cards' option bonuses.
    _CostLb.text = CapDbMgr.GetCap("string_slash_string_no_space",
      _curCost, _maxCost);
    _TotalOffensePowerLb.text = totalAttackPower.ToString();
    _TotalGutsLb.text = totalGuts.ToString();

    // Runs after equipped and unequipped items are filled, so they show the current info view.
    UpdateInfoRotation();

    // Rank is looked up from the final attack plus guts, after all buffs and bonuses.
    _DeckRankLb.text = GetDeckRank(totalAttackPower, totalGuts);

    // 미착용 카드 썸네일
    UIDraggablePanel draggablePanel = _KaizinCardThumbUiPl.gameObject.GetComponent<UIDraggablePanel>();
    // The scroll returns to its start on each redraw, page changes included.
    if (draggablePanel != null)
    {
      draggablePanel.ResetPosition();
    }
  }

  /// <summary>
  /// Draws one page of thirty unequipped cards from _curPage, and each item gets its absolute list
  /// index. Example: 65 cards on page 2 fill pool slots 0 to 4 with cards 60 to 64, hide slots 5 to
  /// 29 and set _maxPage to 64 / 30 = 2, shown as 3/3. With no cards, integer division of -1 by 30
  /// gives 0, so the label reads 1/1.
  /// </summary>
  private void UpdateUnequippedCardsUi()
  {
    int uiLoadCount = 30;
    _KaizinCardThumbUiPl.GetGoList(uiLoadCount, _kaizinCardThumbUiList);

    int totalCount = _unequippedKaizinCardNoList.Count;

    int curCardIndex = uiLoadCount * _curPage;

    int endCardIndex = curCardIndex + uiLoadCount;
    // Clamps the end to the list size, so the last page can be short.
    if (endCardIndex >= totalCount)
    {
      endCardIndex = totalCount;
    }

    int slotIndex = 0;
    for (; curCardIndex < endCardIndex; ++curCardIndex,
      slotIndex++)
    {
      UnequippedKaizinCardItemUiCtrl unequippedKaizinCardItemUiCtrl
        = _kaizinCardThumbUiList[slotIndex].GetComponent<UnequippedKaizinCardItemUiCtrl>();
      unequippedKaizinCardItemUiCtrl.Init(new UnequippedKaizinCardItemUiInitData(curCardIndex));
      if (curCardIndex < totalCount)
      {
        long kaizinCardNo = _unequippedKaizinCardNoList[curCardIndex];

        KaizinCardDataCv kaizinCardDataCv = GetOwnedKaizinCardDataCv(kaizinCardNo);

        unequippedKaizinCardItemUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv);
      }
      else
      {
        unequippedKaizinCardItemUiCtrl.Deactivate();
      }
    }

    // Hides the pool objects past the last card on this page.
    for (; slotIndex < uiLoadCount; ++slotIndex)
    {
      UnequippedKaizinCardItemUiCtrl unequippedKaizinCardItemUiCtrl
        = _kaizinCardThumbUiList[slotIndex].GetComponent<UnequippedKaizinCardItemUiCtrl>();
      unequippedKaizinCardItemUiCtrl.Deactivate();
    }

    _maxPage = (totalCount - 1) / uiLoadCount;

    _pageLb.text = CapDbMgr.GetCap("string_slash_string", _curPage + 1, _maxPage + 1);
  }

  /// <summary>
  /// Linear search of the owned list by card number. It returns null when the number is absent, and
  /// several callers use the result without a null check.
  /// </summary>
  private KaizinCardDataCv GetOwnedKaizinCardDataCv(long cardNo)
  {
    KaizinCardDataCv kaizinCardDataCv = null;

    int index = _ownedKaizinCardDataCvList.FindIndex((temp) => temp._no == cardNo);
    if (index != -1)
    {
      kaizinCardDataCv = _ownedKaizinCardDataCvList[index];
    }

    return kaizinCardDataCv;
  }

  /// <summary>
  /// Rebuilds the unequipped list from the owned list in its current order, keeping cards that are
  /// in no slot and whose _lockType is None, then applies the scene-event ordering. Because it
  /// reads the slot array, a card taken out of a slot reappears on the next rebuild.
  /// </summary>
  private void FillUnequipCardNoList()
  {
    List<long> unequippedkaizinCardNoList = new List<long>();
    foreach (KaizinCardDataCv kaizinCardDataCv in _ownedKaizinCardDataCvList)
    {
      int index = System.Array.FindIndex(_equippedKaizinCardNoList, (tempNo) => tempNo == kaizinCardDataCv._no);
      if (index == -1
        && kaizinCardDataCv._lockType == KaizinCardLockType.None) // 잠금 해제 상태, 즉 보유중
      {
        unequippedkaizinCardNoList.Add(kaizinCardDataCv._no);
      }
    }

    SetUnequippedKaizinCardNoList(unequippedkaizinCardNoList);
  }

  /// <summary>
  /// Picks the deck buff tier for a type's card count; with no tier the label shows 0% and nothing
  /// is added. A type that matches the current period buff type but is not the leader type uses
  /// _periodBuffRatio and turns its label cyan; otherwise _gutsAdjustRatio applies. Either ratio is
  /// shown and added to totalGutsRatio.
  /// </summary>
  private void UpdateKaizinTypeRatioUi(UILabel buffLb, KaizinType leaderKaizinType,
    KaizinType buffKaizinType, int kaizinCardCount, ref float totalGutsRatio)
  {
    DeckBuffDbData deckBuffDbData
      = DeckBuffDbMgr.Instance.GetAvailableDeckBuffDbData(kaizinCardCount);
    if (deckBuffDbData != null)
      {
      float kaizinTypeBuffRatio = 0f;

      bool isLeaderKaizinType = (leaderKaizinType == buffKaizinType);

      KaizinType curPeriodBuffKaizinType
        = ClCvCommonInterface.Instance._clCtrl.GetCurPeriodBuffKaizinType();
      bool isCurPeriodBuffKaizinType
        = (buffKaizinType == curPeriodBuffKaizinType);

      if (isLeaderKaizinType == false && isCurPeriodBuffKaizinType == true)
      {
        buffLb.color = new Color(0f, 1f, 1f);
        kaizinTypeBuffRatio = deckBuffDbData._periodBuffRatio;
      }
      else
      {
        kaizinTypeBuffRatio = deckBuffDbData._gutsAdjustRatio;
      }

      buffLb.text = GetPercentStr(kaizinTypeBuffRatio);
      totalGutsRatio += kaizinTypeBuffRatio;
    }
    else
    {
      buffLb.text = GetPercentStr(0f);
    }
  }

  /// <summary>
  /// Sets the ratio to the tier's _gutsAdjustRatio for this count and returns it. The ratio is left
  /// unchanged when no tier applies.
  /// </summary>
  private float GetKaizinTypeRatio(int kaizinCardCount, ref float kaizinTypeRatio)
  {
    DeckBuffDbData deckBuffDbData
      = DeckBuffDbMgr.Instance.GetAvailableDeckBuffDbData(kaizinCardCount);
    if (deckBuffDbData != null)
    {
      kaizinTypeRatio = deckBuffDbData._gutsAdjustRatio;
    }

    return kaizinTypeRatio;
  }

  /// <summary>
  /// Formats a ratio through RbMath.GetPercent and the percent caption.
  /// </summary>
  private string GetPercentStr(float ratio)
  {
    return CapDbMgr.GetCap("percent", RbMath.GetPercent(ratio));
  }

  /// <summary>
  /// Converts a summed action ratio to a level number and formats it with the lv_num caption.
  /// </summary>
  private string ConvertRatioToLevelStr(float totalActionTypeRatio)
  {
    int lv = SkillActionFunc.ConvertActionRatioToLevel(totalActionTypeRatio);
    string lvStr = CapDbMgr.GetCap("lv_num", lv);
    return lvStr;
  }

  /// <summary>
  /// Sorts the owned list in place with the chosen comparer and rebuilds the unequipped list from
  /// it, so thumbnail order follows the sort while slot order is untouched. A method with no case
  /// skips the sorting but still rebuilds the list.
  /// </summary>
  private void Sort(KaizinCardSortMethod kaizinCardSortMethod)
  {
    switch (kaizinCardSortMethod)
    {
      case KaizinCardSortMethod.AcquireTime:
        _ownedKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByAcquireTime);
        break;

      case KaizinCardSortMethod.KaizinType:
        _ownedKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByKaizinType);
        break;

      case KaizinCardSortMethod.LvDesOrder:
        _ownedKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByLvDesOrder);
        break;

      case KaizinCardSortMethod.LvAscOrder:
        _ownedKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByLvAscOrder);
        break;

      case KaizinCardSortMethod.RarityDesOrder:
        _ownedKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByRarityDesOrder);
        break;

      case KaizinCardSortMethod.RarityAscOrder:
        _ownedKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByRarityAscOrder);
        break;

      case KaizinCardSortMethod.OffenseDesOrder:
        _ownedKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByOffenseDesOrder);
        break;

      case KaizinCardSortMethod.GutsAscOrder:
        _ownedKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByGutsAscOrder);
        break;
      case KaizinCardSortMethod.CostDesOrder:
        _ownedKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByCostDesOrder);
        break;
    }

    FillUnequipCardNoList();
  }

  /// <summary>
  /// Deck rank comes from attack plus guts, summed as a float.
  /// </summary>
  private string GetDeckRank(int totalAttackPower, int totalGuts)
  {
    float totalPower = totalAttackPower + totalGuts;

    string deckRankStr = DeckRankDbMgr.Instance.GetDeckRankStr(totalPower);
    return deckRankStr;
  }

  /// <summary>
  /// Redraws after a sort choice, through the same delayed path as card moves.
  /// </summary>
  public void HandleClickContentsUiEvent()
  {
    StartCoroutine(UpdateUiAfterLoading());
  }

  /// <summary>
  /// Shows the connecting popup, waits the configured display time, redraws and then hides the
  /// popup.
  /// </summary>
  private IEnumerator UpdateUiAfterLoading()
  {
    CvEventMgr.SendActivateSceneConnectingPopUpUiEvent(null);

    yield return new WaitForSeconds(ClientViewConst._setting._DisplayConnectingUiTime);

    UpdateUi(_deckCvData);

    CvEventMgr.SendDeactivateSceneConnectingPopUpUiEvent(null);
  }

  /// <summary>
  /// Hides the sort control before the base deactivation.
  /// </summary>
  public override void Deactivate()
  {
    _sortUiCtrl.Deactivate();
    base.Deactivate();
  }

  public override void Reset()
  {
    base.Reset();
  }

  /// <summary>
  /// Counts filled slots only up to the first -1. Example: 5, 7, -1, 9 gives 2, not 3.
  /// </summary>
  private int GetEquippedKaizinCardCount()
  {
    int count = 0;
    foreach (long equippedKaizinCardNo in _equippedKaizinCardNoList)
    {
      if (equippedKaizinCardNo == -1)
      {
        break;
      }
      count++;
    }

    return count;
  }

  /// <summary>
  /// Empties the clicked slot and appends its card to the unequipped list, and the gap stays until
  /// confirm. When a sort option is selected, the redraw rebuilds the unequipped list from the
  /// slots anyway.
  /// </summary>
  public void HandleClickEquippedKaizinCardItemUiEvent(int equippedSlotIndex)
  {
    long kaizinCardNo = _equippedKaizinCardNoList[equippedSlotIndex];
    _equippedKaizinCardNoList[equippedSlotIndex] = -1;

    _unequippedKaizinCardNoList.Add(kaizinCardNo);

    StartCoroutine(UpdateUiAfterLoading());
  }

  /// <summary>
  /// Puts the card at this absolute index of the unequipped list into the first empty slot, so gaps
  /// fill before the end. A popup rejects it when used cost plus its cost exceeds the budget plus
  /// its own option bonus, or when an equipped card shares its groupId. Example: used 40, budget
  /// 50, card cost 15 and bonus 3 give 55 &gt; 53, and the popup reports 55 - 50 = 5.
  /// </summary>
  public void HandleClickUnequippedKaizinCardItemUiEvent(int unequippedSlotIndex)
  {
    long kaizinCardNo = _unequippedKaizinCardNoList[unequippedSlotIndex];

    KaizinCardDataCv kaizinCardDataCv
      = GetOwnedKaizinCardDataCv(kaizinCardNo);

    int cost = kaizinCardDataCv._cost + _curCost;
    if (cost > _maxCost + kaizinCardDataCv._addMaxBcByOpt)
    {
      int excessCost = cost - _maxCost;
      string errMsg = CapDbMgr.GetCap("need_more_cost", excessCost);
      PopUpUiData selectedContentsUiData
      = new MsgPopUpUiData(UiId.PopUpUi_Msg, errMsg);

      CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(
        selectedContentsUiData));
      return;
    }

    KaizinCardDbData selectedKaizinCardDbData
      = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);

    if (IsExistEqualCardGroupId(selectedKaizinCardDbData) == true)
    {
      string errMsg = CapDbMgr.GetCap("exist_equal_cards");

      PopUpUiData selectedContentsUiData
      = new MsgPopUpUiData(UiId.PopUpUi_Msg, errMsg);

      CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(
        selectedContentsUiData));
      return;
    }

    bool isProcessed = false;
    for (int i = 0; i < _equippedKaizinCardNoList.Length; ++i)
    {
      if (_equippedKaizinCardNoList[i] == -1)
      {
        _equippedKaizinCardNoList[i] = kaizinCardNo;
        isProcessed = true;
        break;
      }
    }

    // With all twelve slots filled the card stays unequipped, but the UI still redraws.
    if (isProcessed == true)
    {
      _unequippedKaizinCardNoList.RemoveAt(unequippedSlotIndex);
    }

    StartCoroutine(UpdateUiAfterLoading());
  }

  /// <summary>
  /// True when any filled slot holds a card whose table groupId equals the selected card's; empty
  /// slots are skipped.
  /// </summary>
  private bool IsExistEqualCardGroupId(KaizinCardDbData selectedKaizinCardDbData)
  {
    foreach (long kaizinCardNo in _equippedKaizinCardNoList)
    {
      if (kaizinCardNo == -1)
      {
        continue;
      }

      KaizinCardDataCv curKaizinCardDataCv = GetOwnedKaizinCardDataCv(kaizinCardNo);
      KaizinCardDbData curKaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(curKaizinCardDataCv._id);
      if (selectedKaizinCardDbData.groupId == curKaizinCardDbData.groupId)
      {
        return true;
      }
    }

    return false;
  }

  /// <summary>
  /// Requires the first three slots to be filled before compaction, then moves gaps to the end and
  /// sends the deck index with all twelve numbers. The UI closes and the current deck refreshes
  /// only in the response callback.
  /// </summary>
  public void HandleClickConfirmBt()
  {
    // 리더 설정 검사
    for (int i = 0; i < 3; ++i)
    {
      long kaizinCardNo = _equippedKaizinCardNoList[i];
      if (kaizinCardNo == -1)
      {
        string errMsg = CapDbMgr.GetCap("setting_leader_deck");

        PopUpUiData popUpUiData
          = new MsgPopUpUiData(UiId.PopUpUi_Msg, errMsg);

        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(
          popUpUiData));
        return;
      }
    }

    // Compaction keeps filled numbers in their order, so 3, -1, 8, -1, 5 becomes 3, 8, 5, -1, -1.
    BubbleSort(_equippedKaizinCardNoList);

    ClCvEventMgr.SendReqSetDeckEvent(new ClCvEventMgr.ReqSetDeckEventArgs(_deckCvData._deckIndex,
      _equippedKaizinCardNoList), (eventAgs) =>
    {
      Deactivate();
      CvEventMgr.SendUpdateCurDeckEvent(null);
    });
  }

  /// <summary>
  /// Closes without sending any request, so edits held only in this object's lists are dropped, and
  /// the current deck view is told to refresh.
  /// </summary>
  public void HandleClickCancelBt()
  {
    Deactivate();
    CvEventMgr.SendUpdateCurDeckEvent(null);
  }

  /// <summary>
  /// Behaves the same as cancel.
  /// </summary>
  public void HandleClickCloseBt()
  {
    Deactivate();
    CvEventMgr.SendUpdateCurDeckEvent(null);
  }

  /// <summary>
  /// Pools every slotted and unequipped card, empties all slots and the unequipped list, then fills
  /// slots in two passes under the player's base cost budget. Redraws at once, without the loading
  /// popup. When a sort option is selected, that redraw rebuilds the unequipped list from the owned
  /// list and replaces the one built here.
  /// </summary>
  public void HandleClickRecommendDeckBt()
  {
    List<KaizinCardDataCv> tempKaizinCardNoList = new List<KaizinCardDataCv>();

    // 장착 슬롯 중 빈슬롯 제외
    for (int i = 0; i < _equippedKaizinCardNoList.Length; ++i)
    {
      long kaizinCardNo = _equippedKaizinCardNoList[i];
      if (kaizinCardNo != -1)
      {
        KaizinCardDataCv tempKaizinCardDataCv = GetOwnedKaizinCardDataCv(kaizinCardNo);
        if (tempKaizinCardDataCv != null)
        {
          tempKaizinCardNoList.Add(tempKaizinCardDataCv);
        }
        _equippedKaizinCardNoList[i] =-1;
      }
    }

    foreach (long kaizinCardNo in _unequippedKaizinCardNoList)
    {
      KaizinCardDataCv tempKaizinCardDataCv = GetOwnedKaizinCardDataCv(kaizinCardNo);
      if (tempKaizinCardDataCv != null)
      {
        tempKaizinCardNoList.Add(tempKaizinCardDataCv);
      }
    }
    _unequippedKaizinCardNoList.Clear();

    // 현재 파워순 혹은 스킬 사용 필요 종족순 등으로 정리해서 앞에서 부터 순서대로 우선순위로 놓되
    // 종족 버프, 스테풀 장착으로 넣어야함
    int tempKaizinCardCount = tempKaizinCardNoList.Count;

    // kaizinCardIndex is the next slot to fill. equippedGroupIdList keeps group ids in slot order,
    // so no two placed cards share a group.
    int kaizinCardIndex = 0;
    List<int> equippedGroupIdList = new List<int>();
    List<KaizinCardDataCv> equippedKaizinCardDataCvList = new List<KaizinCardDataCv>();

    int playerLv = ClCvCommonInterface.Instance._clCtrl.GetPlayerLevel();
    LevelDataDb levelDataDb = LevelDbMgr.Instance.GetLevelDataDbByLv(playerLv);
    // Unlike _maxCost, maxCost here is the remaining budget: each placement adds the card's option
    // bonus, then subtracts its cost.
    int maxCost = levelDataDb.cost + ClCvCommonInterface.Instance._clCtrl.GetEquipedItemBc();

    tempKaizinCardNoList.Sort(ClientViewFunc.CompareKaizinCardByCostDesOrder);

    // 1.코스트순 정렬. 큰것부터 지정
    for (int i = 0; i < tempKaizinCardCount; ++i)
    {
      // Pass one takes cards costliest first, up to three, each fitting the remaining budget and a
      // new group. Example with no option bonuses, budget 20 and costs 12, 9, 6, 4: 12 fits
      // leaving 8, 9 does not fit, 6 fits leaving 2, and 4 does not fit, so slots 0 and 1 get the
      // 12 and the 6.
      if (kaizinCardIndex < 3)
      {
        KaizinCardDataCv tempKaizinCardDataCv = tempKaizinCardNoList[i];
        KaizinCardDbData tempKaizinCardDbData
        = KaizinCardDbMgr.Instance.GetKaizinCardDbData(tempKaizinCardDataCv._id);

        int index = equippedGroupIdList.FindIndex((tempGroupId)
          => tempGroupId == tempKaizinCardDbData.groupId);

        int curMaxCost = maxCost + tempKaizinCardDataCv._addMaxBcByOpt;
        if (curMaxCost >= tempKaizinCardDataCv._cost && index == -1)
        {
          _equippedKaizinCardNoList[kaizinCardIndex] = tempKaizinCardDataCv._no;
          equippedKaizinCardDataCvList.Add(tempKaizinCardDataCv);
          kaizinCardIndex++;
          maxCost = curMaxCost - tempKaizinCardDataCv._cost;
          equippedGroupIdList.Add(tempKaizinCardDbData.groupId);
        }
      }
      else
      {
        break;
      }
    }

    // 2.공수합순으로 정렬. 보정 비용 부족이면 현재 장착된 덱중 코스트 큰순(첫번째)부터 비교해서 사용해서 장착시킴 
    // (코스트 순이면 굳이 필요없음)
    tempKaizinCardNoList.Sort(ClientViewFunc.CompareKaizinCardByTotalAtkGuts);
    // Pass two restarts at slot 0 in CompareKaizinCardByTotalAtkGuts order. While the index is
    // below three and below the pass-one count, it tries to swap the card into that slot, paying
    // only the cost difference; beyond that it writes into the next slot, up to twelve. A card not
    // placed in this pass is listed as unequipped.
    kaizinCardIndex = 0;
    for (int i = 0; i < tempKaizinCardCount; ++i)
    {
      KaizinCardDataCv tempKaizinCardDataCv = tempKaizinCardNoList[i];
      KaizinCardDbData tempKaizinCardDbData
        = KaizinCardDbMgr.Instance.GetKaizinCardDbData(tempKaizinCardDataCv._id);

      int index = equippedGroupIdList.FindIndex((tempGroupId)
        => tempGroupId == tempKaizinCardDbData.groupId);

      bool isProcessed = false;
      if (kaizinCardIndex < 3 && kaizinCardIndex < equippedKaizinCardDataCvList.Count)
      {
        KaizinCardDataCv substitutedKaizinCardDataCv
          = equippedKaizinCardDataCvList[kaizinCardIndex];
        // A swap needs the difference in cost, and the budget trades the replaced card's option
        // bonus for the new card's. Example: with 2 left, replacing a cost 12 card by a cost 13
        // card needs 1, which leaves 1.
        int needCost = ((tempKaizinCardDataCv._cost)
          - (substitutedKaizinCardDataCv._cost));
        int curMaxCost = maxCost - substitutedKaizinCardDataCv._addMaxBcByOpt
          + tempKaizinCardDataCv._addMaxBcByOpt;
        if (curMaxCost >= needCost && index == -1)
        {
          // 대체 카드번호를 덮어씌우고 curCost는 날아감
          _equippedKaizinCardNoList[kaizinCardIndex]
            = tempKaizinCardDataCv._no;
          // Overwrites the group id at this slot, so the replaced card's group no longer blocks
          // other cards.
          equippedGroupIdList[kaizinCardIndex] = tempKaizinCardDbData.groupId;
          kaizinCardIndex++;
          maxCost = curMaxCost - needCost;
          isProcessed = true;
        }
      }
      else
      {
        // Reached once the index is at or past three or the pass-one count, so new cards are
        // written into the slots after the swapped ones.
        int curMaxCost = maxCost + tempKaizinCardDataCv._addMaxBcByOpt;
        if (curMaxCost >= tempKaizinCardDataCv._cost
          && kaizinCardIndex < 12
          && index == -1)
        {
          _equippedKaizinCardNoList[kaizinCardIndex] = tempKaizinCardDataCv._no;
          kaizinCardIndex++;
          maxCost = curMaxCost - tempKaizinCardDataCv._cost;
          isProcessed = true;

          equippedGroupIdList.Add(tempKaizinCardDbData.groupId);
        }
      }

      if (isProcessed == false)
      {
        _unequippedKaizinCardNoList.Add(tempKaizinCardDataCv._no);
      }
    }

    UpdateUi(_deckCvData);
  }

  /// <summary>
  /// Opens the deck name popup prefilled from the new_deck_name caption. When the popup answers it
  /// sends a rename request, and only on that response does it update _deckCvData and redraw.
  /// </summary>
  public void HandleClickChangeDeckNameBt()
  {
    string defaultStr = CapDbMgr.GetCap("new_deck_name", _deckCvData._deckName);
    CvEventMgr.SendReqActivateDeckPopUpUiEvent(new CvEventMgr.ReqActivateDeckPopUpUiEventArgs(_deckCvData._deckIndex,
      defaultStr, true), (eventAgs) =>
    {
      CvEventMgr.ResActivateDeckPopUpUiEventArgs resActivateDeckPopUpUiEventArgs
        = eventAgs as CvEventMgr.ResActivateDeckPopUpUiEventArgs;

      ClCvEventMgr.SendReqChangeDeckNameEvent(new ClCvEventMgr.ReqChangeDeckNameEventArgs(_deckCvData._deckIndex,
        resActivateDeckPopUpUiEventArgs._newDeckName), (resEventArgs) =>
      {
        _deckCvData.ChangeDeckName(resActivateDeckPopUpUiEventArgs._newDeckName);
        UpdateUi(_deckCvData);
      });
    });
  }

  /// <summary>
  /// Shows the action-type totals from the last redraw.
  /// </summary>
  public void HandleClickMatchEffectBtEvent()
  {
    CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(
      new SlotMatchEffectInfoPopUpUiData(_actionTypeEffectInfoList)));
  }

  /// <summary>
  /// The index must be within _InfoUiList; all panels are hidden before the chosen one is shown.
  /// </summary>
  public void HandleClickTabBt(int index)
  {
    foreach (GameObject ui in _InfoUiList)
    {
      NGUITools.SetActive(ui, false);
    }

    NGUITools.SetActive(_InfoUiList[index], true);
  }

  /// <summary>
  /// Steps back one page, clamped at 0, and redraws everything at once.
  /// </summary>
  public void HandleClickPrevPageBt()
  {
    int nextPage = _curPage - 1;
    if (nextPage < 0)
    {
      nextPage = 0;
    }

    _curPage = nextPage;

    UpdateUi(_deckCvData);
  }

  /// <summary>
  /// Steps forward, clamped at _maxPage from the last redraw, so at least one redraw has to come
  /// before it.
  /// </summary>
  public void HandleClickNextPageBt()
  {
    int nextPage = _curPage + 1;
    if (nextPage > _maxPage)
    {
      nextPage = _maxPage;
    }

    _curPage = nextPage;

    UpdateUi(_deckCvData);
  }

  // 사정상 버블소트로 간다...
  private void BubbleSort(long[] kaizinCardNoList)
  {
    for (int i = 0; i < kaizinCardNoList.Length - 1; ++i)
    {
      for (int j = 0; j < kaizinCardNoList.Length - 1 - i; ++j)
      {
        // Only a -1 followed by a filled entry is swapped, so each pass moves gaps toward the end
        // while filled entries keep their relative order.
        if (kaizinCardNoList[j] == -1
          && kaizinCardNoList[j + 1] != -1)
        {
          long temp = kaizinCardNoList[j];
          kaizinCardNoList[j] = kaizinCardNoList[j + 1];
          kaizinCardNoList[j + 1] = temp;
        }
      }
    }
  }
}
