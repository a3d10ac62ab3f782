/*
 * Lets the player pick a supporter type for a base card, assign other owned cards to its supporter
 * slots, and then pay for and submit the change. On activation the base card's supporter numbers
 * are copied into _supporterNoList, a working copy in which 0 marks an empty slot. UpdateUi
 * redraws every part of the screen from that list and from the filter and sort selections: the
 * description, the slot thumbnails, the effect percent, the candidate list at 30 per page, and the
 * cost. Slot and candidate clicks edit the list and switch the card's _lockType, then refresh
 * through a coroutine that shows a connecting popup. Confirm shows the cost, checks money, and
 * sends a set request only when the type or the slot members changed, then returns to the
 * inventory scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class SupporterSceneUiCtrl : SceneUiCtrl {
	public SortUiCtrl _SupporterTypeFilterUiCtrl;
	public UILabel _SupporterTypeDesc;
	public SupporterThumbUiCtrl[] _SupporterThumbUiCtrlList;
	public UILabel _SupporterEffectValue;
	public SortUiCtrl _sortUiCtrl;
	public PrefabLoader _KaizinCardThumbUiPl;
	/// <summary>
	/// Working copy of the base card's supporter card numbers, where 0 is an empty slot. It is
	/// refilled on activation and otherwise only edited by index, so its length stays that of the
	/// base card's list.
	/// </summary>
	private List<long> _supporterNoList = new List<long>();
	private List<GameObject> _kaizinCardThumbUiList = new List<GameObject>();
	/// <summary>
	/// Candidates after Filter and Sort. Each unequipped item is initialised with its index in this
	/// list, and that index comes back in HandleClickUnequippedKaizinCardItemUiEvent.
	/// </summary>
	private List<KaizinCardDataCv> _filteredKaizinCardDataCvList = new List<KaizinCardDataCv>();
	private SupporterSceneUiData _supporterSceneUiData;
	public UILabel _SetReqMoney;
	/// <summary>
	/// Zero-based page of the candidate list. It is -1 until the first activation.
	/// </summary>
	private int _curPage = -1;
	/// <summary>
	/// Last valid page index, recomputed by UpdateCandidateList and used to clamp
	/// HandleClickNextPageBt.
	/// </summary>
	private int _maxPage = -1;
	public UILabel _PageLb;

	private void Awake() {
		AwakeUi(UiId.SupporterSceneUi);
	}

	public override void Init(IUiInitData initData = null) {
		base.Init(initData);
		InitFilterUi();
		InitSortUi();
	}

	/// <summary>
	/// The order of these buttons sets the indices that GetBaseKaizinCardSupporterTypeIndex
	/// searches.
	/// </summary>
	private void InitFilterUi() {
		List<ButtonContentsUiData> contentsUiDataList = new List<ButtonContentsUiData>();
		contentsUiDataList.Add(new SupporterTypeContentsUiData(SupporterType.None, "supporter_none"));
		contentsUiDataList.Add(new SupporterTypeContentsUiData(SupporterType.Train, "supporter_training_instructor"));
		contentsUiDataList.Add(new SupporterTypeContentsUiData(SupporterType.Skill, "supporter_skill_instructor"));
		contentsUiDataList.Add(new SupporterTypeContentsUiData(SupporterType.Destroy, "supporter_destroy_instructor"));
		contentsUiDataList.Add(new SupporterTypeContentsUiData(SupporterType.Recovery, "supporter_recovery_instructor"));
		contentsUiDataList.Add(new SupporterTypeContentsUiData(SupporterType.Steal, "supporter_steal_instructor"));
		contentsUiDataList.Add(new SupporterTypeContentsUiData(SupporterType.Alliance, "supporter_friend_instructor"));
		contentsUiDataList.Add(new SupporterTypeContentsUiData(SupporterType.Counter, "supporter_evasion_instructor"));
		// This string matches the handler HandleClickSupportTypeContentsUi below, so renaming that
		// method means updating this string.
		SortUiInitData initData = new SortUiInitData(contentsUiDataList, "HandleClickSupportTypeContentsUi");
		_SupporterTypeFilterUiCtrl.Init(initData);
	}

	private void InitSortUi() {
		List<ButtonContentsUiData> contentsUiDataList = new List<ButtonContentsUiData>();
		contentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.AcquireTime, "sort_kaizin_card_by_acquire_time"));
		contentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.KaizinType, "sort_kaizin_card_by_kaizin_type"));
		contentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.LvDesOrder, "sort_kaizin_card_by_lv_des"));
		contentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.LvAscOrder, "sort_kaizin_card_by_lv_asc"));
		contentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.RarityDesOrder, "sort_kaizin_card_by_rarity_des"));
		contentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.RarityAscOrder, "sort_kaizin_card_by_rarity_asc"));
		contentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.OffenseDesOrder, "sort_kaizin_card_by_offense_des"));
		contentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.GutsAscOrder, "sort_kaizin_card_by_guts_asc"));
		contentsUiDataList.Add(new KaizinCardContentsUiData(KaizinCardSortMethod.CostDesOrder, "sort_kaizin_card_by_cost_des"));
		// This string matches HandleClickContentsUiEvent below.
		SortUiInitData initData = new SortUiInitData(contentsUiDataList, "HandleClickContentsUiEvent");
		_sortUiCtrl.Init(initData);
	}

	/// <summary>
	/// Plain assignment replaces any handler set before, so these clicks reach only this screen
	/// while it is initialised.
	/// </summary>
	protected override void InitEventHandler() {
		base.InitEventHandler();
		CvEventMgr._handleClickEquippedKaizinCardItemUiEvent = HandleClickEquippedKaizinCardItemUiEvent;
		CvEventMgr._handleClickUnequippedKaizinCardItemUiEvent = HandleClickUnequippedKaizinCardItemUiEvent;
	}

	public override void Uninit() {
		base.Uninit();
	}

	public override void ActivateAndUpdateAfterMove(IUiData uiData) {
		base.ActivateAndUpdateAfterMove(uiData);
		// The data, and the copy of the supporter list, must be in place before the filter
		// selection and UpdateUi, because both read them.
		_supporterSceneUiData = uiData as SupporterSceneUiData;
		_supporterNoList.Clear();
		// Edits go into this copy only, so the base card's own list stays available for comparison
		// in IsChangedSupporterSetting and GetAddedSupporterCount.
		_supporterNoList.AddRange(_supporterSceneUiData._baseKaizinCardDataCv._supporterNoList);
		_curPage = 0;
		// This is -1 when the base card's current type matches no filter button.
		int selectedIndex = GetBaseKaizinCardSupporterTypeIndex();
		_SupporterTypeFilterUiCtrl.ActivateAndUpdateUi(selectedIndex);
		// Sort selection is reset to the first button, acquire time.
		_sortUiCtrl.ActivateAndUpdateUi(0);
		UpdateUi();
	}

	public override void Activate() {
		base.Activate();
	}

	/// <summary>
	/// The order matters: UpdateCandidateList sets _maxPage, which the page buttons rely on. The
	/// scroll panel is reset after the new items are placed.
	/// </summary>
	public void UpdateUi() {
		UpdateDesc();
		UpdateSupporterList();
		UpdateSupporterEffectValue();
		UpdateCandidateList();
		UpdateSetReqMoneyUi();
		UIDraggablePanel uiDraggablePanel = _KaizinCardThumbUiPl.gameObject.GetComponent<UIDraggablePanel>();
		if (uiDraggablePanel != null) {
			uiDraggablePanel.ResetPosition();
		}
	}

	private void UpdateDesc() {
		string desc = null;
		SupporterType selectedSupporterType = GetSelectedSupporterType();
		// None shows one fixed caption. Every other type combines condition, main effect,
		// additional effects and the per-supporter cost.
		if (selectedSupporterType == SupporterType.None) {
			desc = CapDbMgr.GetCap("supporter_type_none");
		} else {
			string conditionDesc = GetConditionDesc(selectedSupporterType);
			string effectDesc = GetEffectDesc(selectedSupporterType);
			string addEffectDesc = GetAddEffectDesc(selectedSupporterType);
			string equipMoney = GetEquipSupporterMoney();
			desc = CapDbMgr.GetCap("supporter_type_desc_format", conditionDesc, effectDesc, addEffectDesc, equipMoney);
		}
		_SupporterTypeDesc.text = desc;
	}

	/// <summary>
	/// Builds the line that states what a card needs in order to qualify. It is only reached for
	/// types other than None. Skill inserts the database _conditionValue, the same minimum skill
	/// level that IsConditionSatisfied checks. The five buff types share one format with a
	/// different type label.
	/// </summary>
	private string GetConditionDesc(SupporterType supporterType) {
		string conditionDesc = null;
		SupporterDbData supporterDbData = SupporterDbMgr.Instance.GetSupporterDbData(supporterType);
		switch (supporterType) {
		case SupporterType.Train:
			conditionDesc = CapDbMgr.GetCap("supporter_condition_training");
			break;
		case SupporterType.Skill:
			int conditionValue = supporterDbData._conditionValue;
			conditionDesc = CapDbMgr.GetCap("supporter_condition_skill", conditionValue);
			break;
		case SupporterType.Destroy:
			string destroyType = CapDbMgr.GetCap("skill_attack_type");
			conditionDesc = CapDbMgr.GetCap("supporter_condition_buff", destroyType);
			break;
		case SupporterType.Recovery:
			string recoverType = CapDbMgr.GetCap("skill_recovery_type");
			conditionDesc = CapDbMgr.GetCap("supporter_condition_buff", recoverType);
			break;
		case SupporterType.Steal:
			string seachType = CapDbMgr.GetCap("skill_steal_type");
			conditionDesc = CapDbMgr.GetCap("supporter_condition_buff", seachType);
			break;
		case SupporterType.Alliance:
			string allianceType = CapDbMgr.GetCap("skill_alliance_type");
			conditionDesc = CapDbMgr.GetCap("supporter_condition_buff", allianceType);
			break;
		case SupporterType.Counter:
			string counterType = CapDbMgr.GetCap("skill_counter_type");
			conditionDesc = CapDbMgr.GetCap("supporter_condition_buff", counterType);
			break;
		default:
			break;
		}
		string desc = CapDbMgr.GetCap("supporter_type_condition_desc", conditionDesc);
		return desc;
	}

	/// <summary>
	/// Builds the main-effect line from the database _effectValue through RbMath.GetPercent. The
	/// five buff types share one format that takes both a type label and the percent.
	/// </summary>
	private string GetEffectDesc(SupporterType supporterType) {
		string effectDesc = null;
		SupporterDbData supporterDbData = SupporterDbMgr.Instance.GetSupporterDbData(supporterType);
		switch (supporterType) {
		case SupporterType.Train:
			int trainPercent = RbMath.GetPercent(supporterDbData._effectValue);
			effectDesc = CapDbMgr.GetCap("supporter_effect_training", trainPercent);
			break;
		case SupporterType.Skill:
			int reducedPercent = RbMath.GetPercent(supporterDbData._effectValue);
			effectDesc = CapDbMgr.GetCap("supporter_effect_skill", reducedPercent);
			break;
		case SupporterType.Destroy:
			string destroyType = CapDbMgr.GetCap("skill_attack_type");
			int destroyPercent = RbMath.GetPercent(supporterDbData._effectValue);
			effectDesc = CapDbMgr.GetCap("supporter_effect_buff", destroyType, destroyPercent);
			break;
		case SupporterType.Recovery:
			string recoverType = CapDbMgr.GetCap("skill_recovery_type");
			int recoverPercent = RbMath.GetPercent(supporterDbData._effectValue);
			effectDesc = CapDbMgr.GetCap("supporter_effect_buff", recoverType, recoverPercent);
			break;
		case SupporterType.Steal:
			string searchType = CapDbMgr.GetCap("skill_steal_type");
			int searchPercent = RbMath.GetPercent(supporterDbData._effectValue);
			effectDesc = CapDbMgr.GetCap("supporter_effect_buff", searchType, searchPercent);
			break;
		case SupporterType.Alliance:
			string allianceType = CapDbMgr.GetCap("skill_alliance_type");
			int alliancePercent = RbMath.GetPercent(supporterDbData._effectValue);
			effectDesc = CapDbMgr.GetCap("supporter_effect_buff", allianceType, alliancePercent);
			break;
		case SupporterType.Counter:
			string counterType = CapDbMgr.GetCap("skill_counter_type");
			int counterPercent = RbMath.GetPercent(supporterDbData._effectValue);
			effectDesc = CapDbMgr.GetCap("supporter_effect_buff", counterType, counterPercent);
			break;
		default:
			break;
		}
		string desc = CapDbMgr.GetCap("supporter_type_main_effect_desc", effectDesc);
		return desc;
	}

	/// <summary>
	/// Joins one entry per additional effect value. Negative values are skipped but still use up
	/// their 1-based order number, so values [0.1, -1, 0.2] produce entries numbered 1 and 3.
	/// </summary>
	private string GetAddEffectDesc(SupporterType supporterType) {
		SupporterDbData supporterDbData = SupporterDbMgr.Instance.GetSupporterDbData(supporterType);
		StringBuilder addEffectDescSb = new StringBuilder(1024);
		for (int i = 0; i < supporterDbData._additionalEffectValueList.Count; ++i) {
			float additionalEffectValue = supporterDbData._additionalEffectValueList[i];
			if (additionalEffectValue >= 0f) {
				int order = i + 1;
				float additionalEffectPercent = RbMath.GetPercent(additionalEffectValue);
				string addEffectDesc = CapDbMgr.GetCap("supporter_add_effect", order, additionalEffectPercent);
				addEffectDescSb.Append(addEffectDesc);
				if (i != supporterDbData._additionalEffectValueList.Count - 1) {
					string addEffectSeparator = CapDbMgr.GetCap("supporter_add_effect_separator");
					addEffectDescSb.Append(addEffectSeparator);
				}
			}
		}
		return CapDbMgr.GetCap("supporter_type_sub_effect_desc", addEffectDescSb.ToString());
	}

	/// <summary>
	/// This per-supporter cost is the same value that GetSupporterSetReqMoney multiplies by the
	/// number of added supporters.
	/// </summary>
	private string GetEquipSupporterMoney() {
		int baseMoney = ClCvCommonInterface.Instance._clCtrl.GetSupporterSetReqMoney();
		string equipDesc = CapDbMgr.GetCap("supporter_equip_money", baseMoney);
		return CapDbMgr.GetCap("supporter_type_money", equipDesc);
	}

	/// <summary>
	/// Linear search over the filter buttons for the one whose type equals the base card's current
	/// supporter type. Returns -1 if none matches.
	/// </summary>
	private int GetBaseKaizinCardSupporterTypeIndex() {
		int selectedIndex = -1;
		int buttonCount = _SupporterTypeFilterUiCtrl.GetButtonCount();
		for (int i = 0; i < buttonCount; i++) {
			SupporterTypeContentsUiData data = _SupporterTypeFilterUiCtrl.GetButtonContentsUiData(i) as SupporterTypeContentsUiData;
			if (data != null && data._supporterType == _supporterSceneUiData._baseKaizinCardDataCv._supporterType) {
				selectedIndex = i;
				break;
			}
		}
		return selectedIndex;
	}

	/// <summary>
	/// For each thumbnail slot i: slots at or beyond the base card's maxExtLv are hidden; slots
	/// past the end of _supporterNoList are shown locked and empty; the rest show their card, or
	/// stay empty for 0. Example: maxExtLv 3, list length 2 and 5 thumbnails give slots 0 and 1 as
	/// cards or empty, slot 2 locked, and slots 3 and 4 hidden.
	/// </summary>
	private void UpdateSupporterList() {
		for (int i = 0; i < _SupporterThumbUiCtrlList.Length; ++i) {
			SupporterThumbUiCtrl target = _SupporterThumbUiCtrlList[i];
			target.Init(new SupporterThumbUiInitData(i));
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_supporterSceneUiData._baseKaizinCardDataCv._id);
			if (i < kaizinCardDbData.maxExtLv) {
				if (i < _supporterNoList.Count) {
					long cardNo = _supporterNoList[i];
					if (cardNo != 0) {
						// If the number is not found among the owned cards this returns null, and
						// the thumbnail then shows as empty.
						KaizinCardDataCv cardData = GetOwnedKaizinCardDataCv(cardNo);
						target.ActivateAndUpdateUi(false, cardData);
					} else {
						target.ActivateAndUpdateUi(false, null);
					}
				} else {
					target.ActivateAndUpdateUi(true, null);
				}
			} else {
				target.Deactivate();
			}
		}
	}

	/// <summary>
	/// Asks the base card for the ratio given by the selected type and the number of filled slots,
	/// then shows it as a percent. None shows 0.
	/// </summary>
	private void UpdateSupporterEffectValue() {
		float value = 0f;
		KaizinCardDataCv baseCard = _supporterSceneUiData._baseKaizinCardDataCv;
		SupporterType supporterType = GetSelectedSupporterType();
		int supporterCount = GetSelectedSupporterCount();
		switch (supporterType) {
		case SupporterType.None:
			value = 0f;
			break;
		case SupporterType.Train:
			value = baseCard.GetTrainingAdditionalExpRatioBySupporter(supporterType, supporterCount);
			break;
		case SupporterType.Skill:
			value = baseCard.GetReducedSkillUpReqMoneyRatioBySupporter(supporterType, supporterCount);
			break;
		case SupporterType.Destroy:
		case SupporterType.Recovery:
		case SupporterType.Steal:
		case SupporterType.Alliance:
		case SupporterType.Counter:
			value = baseCard.GetAdditionalBuffRatioBySupporter(supporterType, supporterCount);
			break;
		default:
			break;
		}
		int percent = RbMath.GetPercent(value);
		_SupporterEffectValue.text = CapDbMgr.GetCap("percent", percent);
	}

	/// <summary>
	/// Rebuilds the candidate page: Filter, then Sort, then 30 items starting at 30 × _curPage.
	/// Example: with 65 candidates on page 2, startIndex is 60 and endIndex is clamped to 65, so
	/// items 0 to 4 show cards 60 to 64 and items 5 to 29 are deactivated.
	/// </summary>
	private void UpdateCandidateList() {
		SupporterType selectedSupporterType = GetSelectedSupporterType();
		Filter(selectedSupporterType);
		ButtonContentsUiData sortModeContentsData = _sortUiCtrl.GetSelectedContentsUiData();
		if (sortModeContentsData != null) {
			KaizinCardContentsUiData data = sortModeContentsData as KaizinCardContentsUiData;
			Sort(data._kaizinCardSortMethod);
		}
		// The loop below indexes 30 entries of this list, so this call must supply at least 30.
		_KaizinCardThumbUiPl.GetGoList(30, _kaizinCardThumbUiList);
		int kaizinCardDataCount = _filteredKaizinCardDataCvList.Count;
		int startIndex = 30 * _curPage;
		int endIndex = startIndex + 30;
		if (endIndex >= kaizinCardDataCount) {
			endIndex = kaizinCardDataCount;
		}
		for (int i = 0; i < 30; ++i) {
			UnequippedKaizinCardItemUiCtrl unequippedKaizinCardItemUiCtrl = _kaizinCardThumbUiList[i].GetComponent<UnequippedKaizinCardItemUiCtrl>();
			// The item is initialised before startIndex advances, so its index equals its card's
			// position in _filteredKaizinCardDataCvList.
			unequippedKaizinCardItemUiCtrl.Init(new UnequippedKaizinCardItemUiInitData(startIndex));
			if (startIndex < endIndex) {
				KaizinCardDataCv kaizinCardDataCv = _filteredKaizinCardDataCvList[startIndex++];
				unequippedKaizinCardItemUiCtrl.ActivateAndUpdateUi(kaizinCardDataCv);
			} else {
				unequippedKaizinCardItemUiCtrl.Deactivate();
			}
		}
		// Integer division truncates toward zero, so 65 candidates give (64)/30 = 2 and a label of
		// 3/3, and 0 candidates give (-1)/30 = 0 and a label of 1/1.
		_maxPage = (kaizinCardDataCount - 1) / 30;
		_PageLb.text = CapDbMgr.GetCap("string_slash_string", _curPage + 1, _maxPage + 1);
	}

	private void UpdateSetReqMoneyUi() {
		int setReqMoney = GetSupporterSetReqMoney();
		_SetReqMoney.text = CapDbMgr.GetCap("supporter_complete_money", setReqMoney);
	}

	/// <summary>
	/// Per-supporter cost multiplied by the number of newly added supporters. Example: a cost of
	/// 500 with 2 added gives 1000. Removed or kept supporters cost nothing.
	/// </summary>
	private int GetSupporterSetReqMoney() {
		int setReqMoneyValue = ClCvCommonInterface.Instance._clCtrl.GetSupporterSetReqMoney();
		int addedCount = GetAddedSupporterCount();
		int setReqMoney = setReqMoneyValue * addedCount;
		return setReqMoney;
	}

	/// <summary>
	/// A card is a candidate only if it meets the type condition, is not the base card, is not
	/// linked by a deck, has no supporter type of its own and is not locked. Assigned cards are
	/// given the Supporter lock, so they drop out of this list until they are removed.
	/// </summary>
	private void Filter(SupporterType supporterType) {
		_filteredKaizinCardDataCvList.Clear();
		foreach (KaizinCardDataCv kaizinCardDataCv in _supporterSceneUiData._kaizinCardEquipDataCvList) {
			bool isConditionSatisfied = IsConditionSatisfied(supporterType, kaizinCardDataCv);
			bool isBaseKaizinCard = (kaizinCardDataCv._no == _supporterSceneUiData._baseKaizinCardDataCv._no);
			bool isLinked = kaizinCardDataCv._isLinkedByDeck;
			bool isSupporterSettled = (kaizinCardDataCv._supporterType != SupporterType.None);
			bool isLocked = (kaizinCardDataCv._lockType != KaizinCardLockType.None);
			if (isConditionSatisfied
				&& !isBaseKaizinCard
				&& !isLinked
				&& !isSupporterSettled
				&& !isLocked) {
				_filteredKaizinCardDataCvList.Add(kaizinCardDataCv);
			}
		}
	}

	/// <summary>
	/// Beyond the rarity check, Train needs all parts at max exp, Skill needs a 1-based skill level
	/// of at least the database condition value, and each buff type needs a matching
	/// buffActionType: Destroy matches Special and Steal matches Search. No branch covers None, so
	/// None yields no candidates.
	/// </summary>
	private bool IsConditionSatisfied(SupporterType supporterType, KaizinCardDataCv kaizinCardDataCv) {
		bool isSatisfied = false;
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);
		RarityType rarity = KaizinCardDbMgr.GetKaizinCardRarity(kaizinCardDbData.rarityType);
		// Cards below SuperRare never qualify for any type.
		if (rarity < RarityType.SuperRare) {
			return false;
		}
		SupporterDbData supporterDbData = SupporterDbMgr.Instance.GetSupporterDbData(supporterType);
		if (supporterType == SupporterType.Train && kaizinCardDataCv.IsAllPartsSockMaxExp()) {
			isSatisfied = true;
		} else if (supporterType == SupporterType.Skill && kaizinCardDataCv.GetSkillLvOf1Based() >= supporterDbData._conditionValue) {
			isSatisfied = true;
		} else if (supporterType == SupporterType.Destroy && kaizinCardDbData.buffActionType == ActionType.Special) {
			isSatisfied = true;
		} else if (supporterType == SupporterType.Recovery && kaizinCardDbData.buffActionType == ActionType.Recovery) {
			isSatisfied = true;
		} else if (supporterType == SupporterType.Steal && kaizinCardDbData.buffActionType == ActionType.Search) {
			isSatisfied = true;
		} else if (supporterType == SupporterType.Alliance && kaizinCardDbData.buffActionType == ActionType.Alliance) {
			isSatisfied = true;
		} else if (supporterType == SupporterType.Counter && kaizinCardDbData.buffActionType == ActionType.Counter) {
			isSatisfied = true;
		}
		return isSatisfied;
	}

	/// <summary>
	/// Maps the selected sort method to its comparer. An unmatched value leaves the list in filter
	/// order.
	/// </summary>
	private void Sort(KaizinCardSortMethod kaizinCardSortMethod) {
		switch (kaizinCardSortMethod) {
		case KaizinCardSortMethod.AcquireTime:
			_filteredKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByAcquireTime);
			break;
		case KaizinCardSortMethod.KaizinType:
			_filteredKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByKaizinType);
			break;
		case KaizinCardSortMethod.LvDesOrder:
			_filteredKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByLvDesOrder);
			break;
		case KaizinCardSortMethod.LvAscOrder:
			_filteredKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByLvAscOrder);
			break;
		case KaizinCardSortMethod.RarityDesOrder:
			_filteredKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByRarityDesOrder);
			break;
		case KaizinCardSortMethod.RarityAscOrder:
			_filteredKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByRarityAscOrder);
			break;
		case KaizinCardSortMethod.OffenseDesOrder:
			_filteredKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByOffenseDesOrder);
			break;
		case KaizinCardSortMethod.GutsAscOrder:
			_filteredKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByGutsAscOrder);
			break;
		case KaizinCardSortMethod.CostDesOrder:
			_filteredKaizinCardDataCvList.Sort(ClientViewFunc.CompareKaizinCardByCostDesOrder);
			break;
		default:
			break;
		}
	}

	public override void Deactivate() {
		base.Deactivate();
	}

	public override void Reset() {
		base.Reset();
	}

	protected override void HandleEscapeKeyEvent() {
		base.HandleEscapeKeyEvent();
		// Leaves for the inventory only when the root controller allows movement by escape key. No
		// set request is sent on this path.
		if (GetRootUiCtrl().CanMoveUiByEscapeKey()) {
			MoveInventoryScene();
		}
	}

	/// <summary>
	/// When the filter has no selection, Train is assumed, not None.
	/// </summary>
	private SupporterType GetSelectedSupporterType() {
		SupporterType supporterType = SupporterType.None;
		ButtonContentsUiData data = _SupporterTypeFilterUiCtrl.GetSelectedContentsUiData();
		if (data != null) {
			SupporterTypeContentsUiData supporterTypeContentsUiData = data as SupporterTypeContentsUiData;
			supporterType = supporterTypeContentsUiData._supporterType;
		} else {
			supporterType = SupporterType.Train;
		}
		return supporterType;
	}

	/// <summary>
	/// Number of filled slots, that is, non-zero entries.
	/// </summary>
	private int GetSelectedSupporterCount() {
		int count = 0;
		foreach (long cardNo in _supporterNoList) {
			if (cardNo != 0) {
				++count;
			}
		}
		return count;
	}

	/// <summary>
	/// Ignores out-of-range indices and empty slots. Otherwise it clears the slot to 0 and removes
	/// the card's lock, so Filter offers the card again on refresh. The gap stays where it is, and
	/// the next added card fills the first 0.
	/// </summary>
	public void HandleClickEquippedKaizinCardItemUiEvent(int equippedSlotIndex) {
		if (equippedSlotIndex < 0 || equippedSlotIndex >= _supporterNoList.Count) {
			return;
		}
		long cardNo = _supporterNoList[equippedSlotIndex];
		if (cardNo == 0) {
			return;
		}
		_supporterNoList[equippedSlotIndex] = 0;
		KaizinCardDataCv cardData = GetOwnedKaizinCardDataCv(cardNo);
		cardData._lockType = KaizinCardLockType.None;
		StartCoroutine(UpdateUiAfterLoading());
	}

	/// <summary>
	/// The index points into _filteredKaizinCardDataCvList. Checks run in this order: a free slot
	/// must exist, then no assigned card may share the candidate's groupId; only then is the first
	/// 0 slot filled.
	/// </summary>
	public void HandleClickUnequippedKaizinCardItemUiEvent(int unequippedSlotIndex) {
		if (!IsExistEmptySupporterSlot()) {
			string message = CapDbMgr.GetCap("no_empty_supporter_slot");
			ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(message);
			return;
		}
		KaizinCardDataCv cardData = _filteredKaizinCardDataCvList[unequippedSlotIndex];
		KaizinCardDbData selectedCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(cardData._id);
		if (IsExistEqualCardGroupId(selectedCardDbData)) {
			string message = CapDbMgr.GetCap("exist_equal_supporter");
			PopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, message);
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
			return;
		}
		bool isChanged = false;
		for (int i = 0; i < _supporterNoList.Count; i++) {
			if (_supporterNoList[i] == 0) {
				_supporterNoList[i] = cardData._no;
				isChanged = true;
				break;
			}
		}
		// The empty-slot check above guarantees that a 0 was found, so this is true whenever this
		// line is reached. The lock removes the card from the candidates on refresh.
		if (isChanged) {
			cardData._lockType = KaizinCardLockType.Supporter;
		}
		StartCoroutine(UpdateUiAfterLoading());
	}

	/// <summary>
	/// Returns false for an empty list, which means no slot can be filled.
	/// </summary>
	private bool IsExistEmptySupporterSlot() {
		bool exist = false;
		foreach (long supporterNo in _supporterNoList) {
			if (supporterNo == 0) {
				exist = true;
			}
		}
		return exist;
	}

	/// <summary>
	/// Compares the candidate's groupId with that of each filled slot, skipping zeros. One match is
	/// enough to block the assignment.
	/// </summary>
	private bool IsExistEqualCardGroupId(KaizinCardDbData selectedKaizinCardDbData) {
		foreach (long cardNo in _supporterNoList) {
			if (cardNo == 0) {
				continue;
			}
			KaizinCardDataCv cardData = GetOwnedKaizinCardDataCv(cardNo);
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(cardData._id);
			if (selectedKaizinCardDbData.groupId == kaizinCardDbData.groupId) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Linear search by _no among the owned cards. Returns null when the number is not found.
	/// </summary>
	private KaizinCardDataCv GetOwnedKaizinCardDataCv(long cardNo) {
		KaizinCardDataCv cardData = null;
		int targetIndex = _supporterSceneUiData._kaizinCardEquipDataCvList.FindIndex(
			delegate(KaizinCardDataCv temp) {
				return temp._no == cardNo;
			});
		if (targetIndex != -1) {
			cardData = _supporterSceneUiData._kaizinCardEquipDataCvList[targetIndex];
		}
		return cardData;
	}

	/// <summary>
	/// Shows the connecting popup, waits the configured display time, redraws, then hides the
	/// popup.
	/// </summary>
	private IEnumerator UpdateUiAfterLoading() {
		CvEventMgr.SendActivateSceneConnectingPopUpUiEvent();
		yield return new WaitForSeconds(ClientViewConst._setting._DisplayConnectingUiTime);
		UpdateUi();
		CvEventMgr.SendDeactivateSceneConnectingPopUpUiEvent();
	}

	/// <summary>
	/// Sort change: redraws with the new order but keeps the current page.
	/// </summary>
	public void HandleClickContentsUiEvent() {
		StartCoroutine(UpdateUiAfterLoading());
	}

	/// <summary>
	/// Changing type empties every slot and unlocks those cards, so no card chosen under the
	/// previous type's condition stays assigned. The page is reset to the first one.
	/// </summary>
	public void HandleClickSupportTypeContentsUi() {
		for (int i = 0; i < _supporterNoList.Count; ++i) {
			long cardNo = _supporterNoList[i];
			if (cardNo != 0) {
				KaizinCardDataCv cardData = GetOwnedKaizinCardDataCv(cardNo);
				cardData._lockType = KaizinCardLockType.None;
				_supporterNoList[i] = 0;
			}
		}
		_curPage = 0;
		UpdateUi();
	}
	
	/// <summary>
	/// Clamped at page 0.
	/// </summary>
	public void HandleClickPrevPageBt() {
		int prevPage = _curPage - 1;
		if (prevPage < 0) {
			prevPage = 0;
		}
		_curPage = prevPage;
		UpdateUi();
	}
	
	/// <summary>
	/// Clamped to the _maxPage computed by the last UpdateCandidateList.
	/// </summary>
	public void HandleClickNextPageBt() {
		int nextPage = _curPage + 1;
		if (nextPage > _maxPage) {
			nextPage = _maxPage;
		}
		_curPage = nextPage;
		UpdateUi();
	}

	/// <summary>
	/// Shows the cost for confirmation. Only the confirm button has a callback,
	/// CompleteEditSupporter, and cancel just closes the popup.
	/// </summary>
	public void HandleClickConfirmBt() {
		int needMoney = GetSupporterSetReqMoney();
		string msg = CapDbMgr.GetCap("supporter_set_money_confirm", needMoney);
		CallbackType chargeMoneyCallback = CompleteEditSupporter;
		MsgPopUpUiData popUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, "confirm", chargeMoneyCallback, "cancel", null);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
	}

	/// <summary>
	/// Recomputes the cost when confirm is pressed and stops with an error if the player's money is
	/// lower. With no change it returns to the inventory without a request. Otherwise the move
	/// happens in the callback of the set request.
	/// </summary>
	private void CompleteEditSupporter() {
		int needMoney = GetSupporterSetReqMoney();
		long money = ClCvCommonInterface.Instance._clCtrl.GetMoney();
		if (needMoney > money) {
			ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.NotEnoughMoney);
			return;
		}
		long cardNo = _supporterSceneUiData._baseKaizinCardDataCv._no;
		SupporterType supporterType = GetSelectedSupporterType();
		if (IsChangedSupporterSetting()) {
			ClCvEventMgr.ReqSetSupporterEventArgs args = new ClCvEventMgr.ReqSetSupporterEventArgs(cardNo, supporterType, _supporterNoList);
			ClCvEventMgr.SendReqSetSupporterEvent(args, delegate(EventArgs eventArgs) {
				MoveInventoryScene();
			});
		} else {
			MoveInventoryScene();
		}
	}

	/// <summary>
	/// A type change always counts as changed. For the same type, sorted copies are compared
	/// element by element, so only membership matters: [5, 0] and [0, 5] are equal. Indexing the
	/// original by the current length relies on both lists having the same length.
	/// </summary>
	private bool IsChangedSupporterSetting() {
		bool isChanged = false;
		SupporterType orgSupporterType = _supporterSceneUiData._baseKaizinCardDataCv._supporterType;
		SupporterType curSupporterType = GetSelectedSupporterType();
		bool isChangedType = (orgSupporterType != curSupporterType);
		if (isChangedType) {
			isChanged = true;
		} else {
			List<long> cloneOrgSupporterNoList = new List<long>(_supporterSceneUiData._baseKaizinCardDataCv._supporterNoList);
			cloneOrgSupporterNoList.Sort();
			List<long> cloneCurSupporterNoList = new List<long>(_supporterNoList);
			cloneCurSupporterNoList.Sort();
			for (int i = 0; i < cloneCurSupporterNoList.Count; ++i) {
				if (cloneCurSupporterNoList[i] != cloneOrgSupporterNoList[i]) {
					isChanged = true;
					break;
				}
			}
		}
		return isChanged;
	}

	/// <summary>
	/// After a type change every filled slot counts as added and is charged. With the same type,
	/// only numbers missing from the base card's original list count. Example: original [3, 7] and
	/// current [7, 9] give 1.
	/// </summary>
	private int GetAddedSupporterCount() {
		int addedSupporterCount = 0;
		SupporterType orgSupporterType = _supporterSceneUiData._baseKaizinCardDataCv._supporterType;
		SupporterType curSupporterType = GetSelectedSupporterType();
		bool isChangedType = (orgSupporterType != curSupporterType);
		if (isChangedType) {
			addedSupporterCount = GetSelectedSupporterCount();
		} else {
			foreach (long supporterNo in _supporterNoList) {
				if (supporterNo == 0) {
					continue;
				}
				int index = _supporterSceneUiData._baseKaizinCardDataCv._supporterNoList.FindIndex(
					delegate(long temp) {
						return temp == supporterNo;
					});
				if (index == -1) {
					++addedSupporterCount;
				}
			}
		}
		return addedSupporterCount;
	}

	/// <summary>
	/// Leaves without sending a request.
	/// </summary>
	public void HandleClickCancelBt() {
		MoveInventoryScene();
	}

	/// <summary>
	/// Returns to the inventory scene, opened on its kaizin card view.
	/// </summary>
	private void MoveInventoryScene() {
		IUiData inventorySceneUiData = new InventorySceneUiData(UiId.Inventory_KaizinCardUi);
		CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.InventorySceneUi, inventorySceneUiData);
		CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
	}
}
