/*
 * Runs the card enhancement scene. It owns the shared selection state: the enhance base and
 * materials, the evolve and extend-level selections, and the skill-enhance base. Its four tab
 * screens and the card pickers read this state through the scene reference passed in each UiData.
 * Awake creates the holders, InitEventHandler binds CvEventMgr events to handlers here, and each
 * handler updates the state and then calls MoveUi to change screens. Evolve and extend-level
 * selection take two steps: a search request goes out with a response handler, which stores the
 * materials found and then opens the tab or runs the caller's callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 改鑑カード強化シーンUiコントローラ。
/// </summary>
public class KaizinCardEnhanceSceneUiCtrl : SceneUiCtrl
{
	/// <summary>
	/// Tab menu; GetCurEnhancePageUiId() reads its checked index, and ActivateAndUpdateAfterMove
	/// sets it when a tab is requested on arrival.
	/// </summary>
	public KaizinCardEnhanceMenuUiCtrl _kaizinCardEnhanceMenuUiCtrl;
	/// <summary>
	/// Created in Awake, filled by HandleResSearchEvolveMaterialsEvent and cleared by ResetCards;
	/// the evolve tab reads it through this scene.
	/// </summary>
	public EvolveSelectedCardData _evolveSelectedCardData;
	public ExtendLvSelectedCardData _extendLvSelectedCardData;
	public KaizinCardEnhanceHelpWebPageBtCtrl _HelpWebPageBtCtrl;
	
	/// <summary>
	/// Private setters mean only this class changes the selection: the select event,
	/// UpdateSelectedBaseKaizinCardData, arrival data, Reset and ResetCards.
	/// </summary>
	public KaizinCardDataCv _selectedBaseKaizinCardDataCv { get; private set; }
	/// <summary>
	/// HandleClickEndSelectBtEvent replaces this list object, while Reset, ResetCards and auto
	/// selection clear it in place.
	/// </summary>
	public List<KaizinCardDataCv> _selectedMaterialKaizinCardDataCvList { get; private set; }
	public KaizinCardDataCv _baseSkillEnhanceKzCardDataCv { get; private set; }
	
	/// <summary>
	/// Set on each arrival; it is null when the arrival data is of another IUiData type, and Reset
	/// clears it.
	/// </summary>
	private KaizinCardEnhanceSceneUiData _uiData;
	
	/// <summary>
    /// Awake.
    /// </summary>
    private void Awake ()
    {
        // Registers the scene under its UiId before the holders are created.
        AwakeUi(UiId.KaizinCardEnhanceSceneUi);
        
        // The holders are created here so they exist before Init, the event handlers or the Clear
        // calls in Reset and ResetCards.
        _selectedMaterialKaizinCardDataCvList = new List<KaizinCardDataCv>();
        _evolveSelectedCardData = new EvolveSelectedCardData();
		_extendLvSelectedCardData = new ExtendLvSelectedCardData();
    }
	
	/// <summary>
	/// Init the specified initData.
	/// </summary>
	/// <param name='initData'>
	/// Init data.
	/// </param>
	public override void Init (IUiInitData initData = null)
	{
		base.Init(initData);
		
		// The help button gets this scene through its init data.
		KaizinCardEnhanceHelpWebPageBtInitData webPageBtInitData = new KaizinCardEnhanceHelpWebPageBtInitData(this);
		_HelpWebPageBtCtrl.Init(webPageBtInitData);
	}

    /// <summary>
    /// イベント定義。
    /// </summary>
    protected override void InitEventHandler ()
    {
        base.InitEventHandler ();

        // Each handler is assigned with =, which replaces any handler set on that CvEventMgr
        // member before, so the scene that ran this last receives these events.
        CvEventMgr.HandleClickBackBtEvent = HandleClickBackBtEvent;
		CvEventMgr.HandleClickBaseKaizinCardUiEvent = HandleClickBaseKaizinCardUiEvent;
		CvEventMgr.HandleClickEmptyMaterialKaizinCardUiEvent = HandleClickEmptyMaterialKaizinCardUiEvent;
		CvEventMgr.HandleClickMaterialKaizinCardThumbUiEvent = HandleClickMaterialKaizinCardThumbUiEvent;
		CvEventMgr.HandleSelectBaseKaizinCardEvent = HandleSelectBaseKaizinCardEvent;
		CvEventMgr.HandleClickEndSelectBtEvent = HandleClickEndSelectBtEvent;
		CvEventMgr.HandleClickCancelSelectBtEvent = HandleClickCancelSelectBtEvent;
		CvEventMgr.HandleClickKaizinCardEnhanceMenuBtEvent = HandleClickKaizinCardEnhanceMenuBtEvent;
		CvEventMgr.HandleClickEvolveBaseCardUiEvent = HandleClickEvolveBaseCardUiEvent;
		CvEventMgr.HandleSelectEvolveBaseCardEvent = HandleSelectEvolveBaseCardEvent;
		CvEventMgr.HandleSelectEvolveMaterialCardEvent = HandleSelectEvolveMaterialCardEvent;
		CvEventMgr.HandleSelectEvolveMaterialItemEvent = HandleSelectEvolveMaterialItemEvent;
		CvEventMgr.HandleClickExtendLvBaseCardUiEvent = HandleClickExtendLvBaseCardUiEvent;
		CvEventMgr.HandleSelectExtendLvBaseCardEvent = HandleSelectExtendLvBaseCardEvent;
		CvEventMgr.HandleClickSkillEnhanceBaseCardUiEvent = HandleClickSkillEnhanceBaseCardUiEvent;
		CvEventMgr.HandleSelectSkillEnhanceBaseCardEvent = HandleSelectSkillEnhanceBaseCardEvent;
    }

    /// <summary>
    /// Uninit this instance.
    /// </summary>
    public override void Uninit()
    {
        base.Uninit();
    }

    /// <summary>
    /// Activate this instance.
    /// </summary>
    public override void Activate ()
    {
        base.Activate ();

        // Every sub-screen is hidden after activation; ActivateAndUpdateAfterMove then shows one
        // through MoveUi.
        foreach (UiCtrl uiCtrl in _uiCtrlDic.Values)
        {
            uiCtrl.Deactivate ();
        }
    }
	
	/// <summary>
	/// ダイアログを終了し、次のUIに遷移するためにこのクラスをアクティベートする。
	/// </summary>
	/// <param name='uiData'>
	/// Ui data.
	/// </param>
	public override void ActivateAndUpdateAfterMove (IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove (uiData);
		
		// The as-cast gives null for any other IUiData, so the scene opens tab 0 and keeps its
		// current base card.
		_uiData = uiData as KaizinCardEnhanceSceneUiData;
		
		int selectedSubUiIndex = 0;
		if (_uiData != null)
		{
			// This is assigned even when the data carries a null card, which clears the base
			// selection on arrival.
			_selectedBaseKaizinCardDataCv = _uiData._kaizinCardDataCv;
			// -1, the constructor default, means no tab was requested: the index stays 0 and the
			// menu check is left as it was.
			if (_uiData._selectedSubUiIndex != -1)
			{
                selectedSubUiIndex = _uiData._selectedSubUiIndex;
                _kaizinCardEnhanceMenuUiCtrl.SetChecked (selectedSubUiIndex);
			}
		}
		
		// For example, _selectedSubUiIndex 2 checks the third menu item and opens the extend-level
		// screen.
		MoveSubUi(selectedSubUiIndex);
	}

    /// <summary>
    /// Deactivate this instance.
    /// </summary>
    public override void Deactivate ()
    {
        // Children are deactivated before the base call, the reverse of the order in Activate.
        foreach (UiCtrl uiCtrl in _uiCtrlDic.Values)
        {
            uiCtrl.Deactivate();
        }

        base.Deactivate ();
    }

    /// <summary>
    /// Reset this instance.
    /// </summary>
    public override void Reset ()
    {
        // Clears the enhance base, the materials and the arrival data, but not the evolve,
        // extend-level or skill-enhance selections; ResetCards clears those.
        base.Reset();
		
		_selectedBaseKaizinCardDataCv = null;
        _selectedMaterialKaizinCardDataCvList.Clear();
		_uiData = null;
    }
	
	/// <summary>
	/// カードへの参照をリセットする
	/// </summary>
	public void ResetCards ()
	{
		// Clears the card selections of all four tabs but keeps _uiData.
		_selectedBaseKaizinCardDataCv = null;
		_selectedMaterialKaizinCardDataCvList.Clear();
		
		// Both calls are needed: ResetBaseCard clears only the base and Reset only the material
		// slots.
		_evolveSelectedCardData.ResetBaseCard();
		_evolveSelectedCardData.Reset();
		
		_extendLvSelectedCardData.ResetBaseCard();
		_extendLvSelectedCardData.Reset();
		
		_baseSkillEnhanceKzCardDataCv = null;
	}
	
	/// <summary>
	/// これから描画するサブUIを、指定したIndexに基づいて切り替え
	/// </summary>
	/// <param name='selectedIndex'>
	/// Selected index.
	/// </param>
	private void MoveSubUi (int selectedIndex)
	{
		// An index outside 0 to 3 gives InvalidId, which matches no case, so the screen stays as
		// it is.
		UiId uiId = GetCurEnhancePageUiId(selectedIndex);
		
		switch (uiId)
		{
			case UiId.KaizinCardEnhanceSceneUi_KaizinCardEnhanceUi:
				// Each page's data gets this scene, so the page reads the shared selection state
				// from here.
				MoveUi (uiId, new KaizinCardEnhanceUiData(this));
				break;
			case UiId.KaizinCardEnhanceSceneUi_KaizinCardEvolveUi:
				MoveUi (uiId, new KaizinCardEvolveUiData(this));
                break;
			case UiId.KaizinCardEnhanceSceneUi_KaizinCardExtendLvUi:
				MoveUi (uiId, new KaizinCardExtendLvUiData(this));
				break;
			case UiId.KaizinCardEnhanceSceneUi_KaizinSkillEnhanceUi:
				MoveUi (uiId, new KaizinSkillEnhanceUiData(this));
				break;
		}
	}
	
	/// <summary>
	/// 必要金額の計算
	/// </summary>
	/// <returns>
	/// 必要金額
	/// </returns>
	public int GetRequiredMoneyToEnhance ()
	{
		// Uses the current material list; the overload below holds the formula.
		return GetReqMoneyToEnhance (_selectedMaterialKaizinCardDataCvList);
	}
	
	/// <summary>
	/// 必要金額の計算
	/// </summary>
	/// <returns>
	/// 必要金額
	/// </returns>
	public int GetReqMoneyToEnhance (List<KaizinCardDataCv> matCardDataList)
	{
		// Total is one per-material lookup for the base card at its id and level, counted once
		// when any material is given, plus one lookup per material at its own level. For example,
		// base 100 with materials 50 and 70 gives 220.
		int reqMoney = 0;
		
		// An empty list returns 0 without reading the base card; a non-empty list needs a non-null
		// base, since its _id and level are read.
		if (matCardDataList.Count > 0)
		{
			reqMoney = LevelKaizinDbMgr.Instance.GetReqMoneyPerMatCardToEnhance(_selectedBaseKaizinCardDataCv._id, _selectedBaseKaizinCardDataCv.GetLv());
		}
		
		foreach (KaizinCardDataCv matCardDataCv in matCardDataList)
		{
			int lv = matCardDataCv.GetLv();
			reqMoney += LevelKaizinDbMgr.Instance.GetReqMoneyPerMatCardToEnhance(matCardDataCv._id, lv);
		}
		
		return reqMoney;
	}
	
	/// <summary>
	/// 進化に必要なお金を計算
	/// </summary>
	/// <returns>
	/// The required money to evolve.
	/// </returns>
	public int GetRequiredMoneyToEvolve ()
	{
		int requiredMoney = 0;
		
		// Returns 0 when no evolve base is chosen or its evolutionId has no evolution row, and
		// that row's cost otherwise.
		if (_evolveSelectedCardData._evolveBaseCardDataCv != null)
		{
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_evolveSelectedCardData._evolveBaseCardDataCv._id);
			// The card row is used without a null check, so the base card's id must exist in the
			// card database.
			EvolutionDbData evolutionDbData = EvolutionDbMgr.Instance.GetEvolutionDbData(kaizinCardDbData.evolutionId);
			if (evolutionDbData != null)
			{
				requiredMoney = evolutionDbData.cost;
			}
		}
		
		return requiredMoney;
	}
	
	/// <summary>
	/// 強化によって取得できるカルを計算
	/// </summary>
	/// <returns>
	/// 取得できるカル
	/// </returns>
	public int GetAcquiredCalByEnhance ()
	{
		// Sums each material's cal from ClientViewFunc; an empty list gives 0.
		int acquiredCal = 0;
		
		foreach (KaizinCardDataCv matCardDataCv in _selectedMaterialKaizinCardDataCvList)
		{
			acquiredCal += ClientViewFunc.GetAcquiredCalByEnhance(matCardDataCv);
		}
		
		return acquiredCal;
	}
	
	/// <summary>
	/// 素材カードのうちに警告対象のレアリティのカードが存在するか
	/// </summary>
	/// <returns>
	/// The kaizin card agreement exist.
	/// </returns>
	public bool IsExistKaizinCardToWarning ()
	{
		// Stops at the first material whose max rarity type is at or above RarityToWarning; an
		// empty list gives false.
		bool isExistWarningCard = false;
		
		foreach (KaizinCardDataCv matCardDataCv in _selectedMaterialKaizinCardDataCvList)
		{
			KaizinCardDbData matCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData (matCardDataCv._id);

			if(matCardDbData.maxRarityType >= ClientLogicConst._data.RarityToWarning)
			{
				isExistWarningCard = true;
				break;
			}
		}
		
		return isExistWarningCard;
	}
	
	/// <summary>
	/// 金額が不足している場合に、金額不足ダイアログの金額を購入ボタンから遷移する処理
	/// </summary>
    public void MoveToShopItemUi()
    {
        // Opens the shop scene at the item screen on the money category, with this scene as the
        // event sender.
        ShopSceneUiData param = new ShopSceneUiData(UiId.Shop_ItemUi, new ShopItemUiData(ShopItemCategoryView.MoneyView));
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, param, null));
	}
	
	/// <summary>
	/// 選択されている強化ページを取得
	/// </summary>
	/// <returns>
	/// The cur enhance page ui identifier.
	/// </returns>
	public UiId GetCurEnhancePageUiId ()
	{
		// Reads the menu's checked index, so the result follows the tab shown on screen.
		int index = _kaizinCardEnhanceMenuUiCtrl.GetChecked();
		return GetCurEnhancePageUiId (index);
	}
	
	/// <summary>
    /// 指定したindexから、どのタブが選択されているか特定。
	/// </summary>
	/// <returns>
	/// The cur enhance page ui identifier.
	/// </returns>
	/// <param name='menuIndex'>
	/// Menu index.
	/// </param>
	public UiId GetCurEnhancePageUiId (int menuIndex)
	{
		// 0 maps to enhance, 1 to evolve, 2 to extend level and 3 to skill; any other index gives
		// InvalidId.
		UiId uiId = UiId.InvalidId;
		
		switch (menuIndex)
		{
			case 0://Enhance
				uiId = UiId.KaizinCardEnhanceSceneUi_KaizinCardEnhanceUi;
				break;
			case 1://Evolve
				uiId = UiId.KaizinCardEnhanceSceneUi_KaizinCardEvolveUi;
				break;
			case 2://Extend
				uiId = UiId.KaizinCardEnhanceSceneUi_KaizinCardExtendLvUi;
				break;
			case 3://Skill
				uiId = UiId.KaizinCardEnhanceSceneUi_KaizinSkillEnhanceUi;
				break;
		}
		
		return uiId;
	}
	
	/// <summary>
	/// ベースに選択されている改鑑カードか
	/// </summary>
	/// <returns>
	/// The kaizin card selected.
	/// </returns>
	/// <param name='kaizinCardNo'>
	/// Kaizin card no.
	/// </param>
	public bool IsBaseKaizinCard (long kaizinCardNo)
	{
		bool isBaseKaizinCard = false;
        // Compares _no, not _id, so only the one owned card chosen as base matches; with no base
        // it returns false.
        if (_selectedBaseKaizinCardDataCv != null && _selectedBaseKaizinCardDataCv._no == kaizinCardNo)
        {
            isBaseKaizinCard = true;
        }

		return isBaseKaizinCard;
	}

	/// <summary>
	/// 素材となる改鑑カードを選択するUIに遷移
	/// </summary>
	private void MoveToMaterialKaizinCardSelectUi ()
	{
		// Collects the _no of every material already chosen and passes the list to the select
		// screen together with the base card.
		List<long> exceptKaizinNoList = new List<long>();
		foreach (KaizinCardDataCv kaizinCardDataCv in _selectedMaterialKaizinCardDataCvList)
		{
			exceptKaizinNoList.Add(kaizinCardDataCv._no);
		}
		
		MoveUi (UiId.KaizinCardEnhanceSceneUi_MaterialKaizinCardSelectUi, new MaterialKaizinCardSelectUiData(this,_selectedBaseKaizinCardDataCv,exceptKaizinNoList));
	}
	
    /// <summary>
	/// ベースカードを更新
	/// </summary>
	/// <param name='cardDataCv'>
	/// Card data cv.
	/// </param>
	public void UpdateSelectedBaseKaizinCardData (KaizinCardDataCv cardDataCv)
	{
		// Sets the base without the automatic material selection that
		// HandleSelectBaseKaizinCardEvent runs.
		_selectedBaseKaizinCardDataCv = cardDataCv;
	}
	
	/// <summary>
    /// ベースカードを更新
	/// </summary>
	/// <param name='cardDataCv'>
	/// Card data cv.
	/// </param>
	public void UpdateBaseSkillEnhanceKzCardData (KaizinCardDataCv cardDataCv)
	{
		// Sets the skill-enhance base only; the enhance-tab base is left alone.
		_baseSkillEnhanceKzCardDataCv = cardDataCv;
	}
	
	/// <summary>
	/// 戻るボタンイベントをハンドリング
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleClickBackBtEvent (EventArgs eventArgs)
	{
		// Back always opens the enhance tab, whichever sub-screen was showing.
		MoveUi (UiId.KaizinCardEnhanceSceneUi_KaizinCardEnhanceUi, new KaizinCardEnhanceUiData(this));
	}
	
	/// <summary>
	/// 改鑑カード一覧画面を表示イベントをハンドリング
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleClickBaseKaizinCardUiEvent (EventArgs eventArgs)
	{
		MoveUi(UiId.KaizinCardEnhanceSceneUi_BaseKaizinCardSelectUi, new BaseKaizinCardSelectUiData(this));
	}
	
	/// <summary>
	/// 改鑑カードの選択決定イベントをハンドリング
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleSelectBaseKaizinCardEvent(System.EventArgs eventArgs)
	{
		// The as-cast gives null for other argument types, and the next line then dereferences it,
		// so this handler needs SelectBaseKaizinCardEventArgs.
		CvEventMgr.SelectBaseKaizinCardEventArgs param = eventArgs as CvEventMgr.SelectBaseKaizinCardEventArgs;
		
		//baseカードの設定
		_selectedBaseKaizinCardDataCv = param._kaizinCardDataCv;
		
		//素材の改鑑カード自動選択
		HandleAutoMaterialKaizinCardSelectEvent();
		
		//強化画面に戻る
		MoveUi (UiId.KaizinCardEnhanceSceneUi_KaizinCardEnhanceUi, new KaizinCardEnhanceUiData(this));
	}

	/// <summary>
	/// 改鑑カード素材の追加ボタン、又は選択中の改鑑カード素材が押されたイベントをハンドリング
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleClickEmptyMaterialKaizinCardUiEvent (EventArgs eventArgs)
	{
		MoveToMaterialKaizinCardSelectUi();
	}
	
	/// <summary>
	/// 改鑑カード素材の追加ボタン、又は選択中の改鑑カード素材が押されたイベントをハンドリング
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleClickMaterialKaizinCardThumbUiEvent (EventArgs eventArgs)
	{
		MoveToMaterialKaizinCardSelectUi();
	}
	
	/// <summary>
	/// 選択決定イベントをハンドリング
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	public void HandleClickEndSelectBtEvent (EventArgs eventArgs)
	{
		// Needs ClickEndSelectBtEventArgs, since param is dereferenced without a check.
		CvEventMgr.ClickEndSelectBtEventArgs param = eventArgs as CvEventMgr.ClickEndSelectBtEventArgs;
		
		// A new list is built instead of clearing the old one, so code holding the earlier list
		// keeps its contents; AddRange copies the event's elements into it.
		_selectedMaterialKaizinCardDataCvList = new List<KaizinCardDataCv>();
		_selectedMaterialKaizinCardDataCvList.AddRange(param._selectedMaterialKaizinCardDataCvList);
		
		MoveUi (UiId.KaizinCardEnhanceSceneUi_KaizinCardEnhanceUi, new KaizinCardEnhanceUiData(this));
	}
	
	/// <summary>
	/// 選択中の改鑑カード素材一覧画面から、強化UIに戻るイベントをハンドリング
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	public void HandleClickCancelSelectBtEvent (EventArgs eventArgs)
	{
		// Cancel returns to the enhance tab and keeps the material list unchanged.
		MoveUi (UiId.KaizinCardEnhanceSceneUi_KaizinCardEnhanceUi, new KaizinCardEnhanceUiData(this));
	}
	
	/// <summary>
	/// 改鑑強化画面メニュー項目をクリックした時のイベント
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleClickKaizinCardEnhanceMenuBtEvent (EventArgs eventArgs)
	{
        CvEventMgr.ClickKaizinCardEnhanceMenuBtEventArgs param = eventArgs as CvEventMgr.ClickKaizinCardEnhanceMenuBtEventArgs;
        // ResetCards runs before the switch, so the new tab opens with no card left over from the
        // previous tab.
        ResetCards ();
        MoveSubUi(param._selectedIndex);
	}
	
	/// <summary>
	/// 素材改鑑カードの自動選択
	/// </summary>
	public void HandleAutoMaterialKaizinCardSelectEvent()
	{
		// With no base, the current materials are kept unchanged.
		if (_selectedBaseKaizinCardDataCv == null) 
		{
			return;
		}
		
		List<KaizinCardDataCv> kaizinCardDataCvList = ClientCommonFunc.GetUnaffectedKaizinCardList(_selectedBaseKaizinCardDataCv);
		
		//設定に基づいて素材を絞る
		kaizinCardDataCvList = ClientCommonFunc.GetAgreementCardListRarityType(kaizinCardDataCvList, 
		                                                                       UserConvenienceMode.AutoEnhance);	
		
		//必要なカル値の計算
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_selectedBaseKaizinCardDataCv._id);
        // reqCal is the cal still needed to reach max level at the current extend level; for
        // example, maxLvAccCal 1000 and _accCal 400 give 600, which the next call uses to build
        // the candidate list.
        int maxLvAccCal = LevelKaizinDbMgr.GetMaxLvAccCal(kaizinCardDbData, _selectedBaseKaizinCardDataCv._extLv);
        int reqCal = maxLvAccCal - _selectedBaseKaizinCardDataCv._accCal;
		
		//量が多い方からソートした素材リストの生成
		kaizinCardDataCvList = ClientCommonFunc.SeparateAutoMatterialKaizinCardList(kaizinCardDataCvList,reqCal);
		
		int materialCount = kaizinCardDataCvList.Count;
		// Caps the count at MaxMaterialCount; for example, 12 candidates with a cap of 10 keep the
		// first 10 in the order returned.
		if (materialCount > ClientLogicConst._data.MaxMaterialCount)
		{
			materialCount = ClientLogicConst._data.MaxMaterialCount;
		}
		
		// Earlier materials are always dropped, so a base with no candidates ends with an empty
		// list.
		_selectedMaterialKaizinCardDataCvList.Clear();
		for (int i = 0;i < materialCount; i++)
		{
			_selectedMaterialKaizinCardDataCvList.Add (kaizinCardDataCvList[i]);
		}
	}
	
	/// <summary>
	/// 進化改鑑カード選択UIに遷移するボタンが押された時のイベント
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleClickEvolveBaseCardUiEvent (EventArgs eventArgs)
	{
		MoveUi (UiId.KaizinCardEnhanceSceneUi_EvolveBaseCardSelectUi, new EvolveBaseCardSelectUiData(this));
	}
	
	/// <summary>
	/// 進化改鑑カードを選択
	/// </summary>
	/// <param name='kaizinCardDataCv'>
	/// Kaizin card data cv.
	/// </param>
	/// <param name='cb'>
	/// Callback.
	/// </param>
	public void SelectEvolveBaseCard (KaizinCardDataCv kaizinCardDataCv, CallbackType cb)
	{
		// The base is stored before the request so the response handler and the evolve screen see
		// it; cb goes out in the event args and comes back in the response.
		_evolveSelectedCardData._evolveBaseCardDataCv = kaizinCardDataCv;
		
		//素材候補を検索するイベントをキック
		ClCvEventMgr.SendSearchEvolveMaterialsEvent(
			HandleResSearchEvolveMaterialsEvent, 
			new ClCvEventMgr.SearchEvolveMaterialsEventArgs(
				_evolveSelectedCardData._evolveBaseCardDataCv._no, 
				_evolveSelectedCardData._evolveBaseCardDataCv._id, 
				cb
			)
		);
	}
	
	/// <summary>
	/// 進化改鑑カードを選択した時のイベント
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleSelectEvolveBaseCardEvent (EventArgs eventArgs)
	{
		CvEventMgr.SelectEvolveBaseCardEventArgs param = eventArgs as CvEventMgr.SelectEvolveBaseCardEventArgs;
		// Passes a null callback, so the response opens the evolve tab.
		SelectEvolveBaseCard (param._kaizinCardDataCv, null);
	}
	
	/// <summary>
	/// 素材検索完了時のイベント
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleResSearchEvolveMaterialsEvent(System.EventArgs eventArgs)
	{
		//受け取りのみ
		ClCvEventMgr.ResSearchEvolveMaterialsEventArgs param = eventArgs as ClCvEventMgr.ResSearchEvolveMaterialsEventArgs;
		
		// The lists are taken by reference from the response args, not copied into the existing
		// lists.
		_evolveSelectedCardData._mat1KaizinList = param._mat1KaizinList;
		_evolveSelectedCardData._mat1PartsList = param._mat1PartsList;
		_evolveSelectedCardData._mat1NormItemId = param._mat1NormItemId;
		_evolveSelectedCardData._mat1_AllEquippedOrLinkedOrLock = param._mat1_AllEquippedOrLinkedOrLock;
		
		_evolveSelectedCardData._mat2KaizinList = param._mat2KaizinList;
		_evolveSelectedCardData._mat2PartsList = param._mat2PartsList;
		_evolveSelectedCardData._mat2NormItemId = param._mat2NormItemId;
		_evolveSelectedCardData._mat2_AllEquippedOrLinkedOrLock = param._mat2_AllEquippedOrLinkedOrLock;
		
		_evolveSelectedCardData._mat3KaizinList = param._mat3KaizinList;
		_evolveSelectedCardData._mat3PartsList = param._mat3PartsList;
		_evolveSelectedCardData._mat3NormItemId = param._mat3NormItemId;
		_evolveSelectedCardData._mat3_AllEquippedOrLinkedOrLock = param._mat3_AllEquippedOrLinkedOrLock;
		
		// _isMasterEvolveItem2 and _isMasterEvolveItem3 are not set here.
		_evolveSelectedCardData._masterEvolveItemId = param._masterEvolveItemId;
		_evolveSelectedCardData._curMasterEvolveItemCount = param._curMasterEvolveItemCount;
		
		// With no callback the evolve screen opens; otherwise only the caller's callback runs and
		// the screen is not changed here.
		if (param._cb == null)
		{
			MoveUi (UiId.KaizinCardEnhanceSceneUi_KaizinCardEvolveUi, new KaizinCardEvolveUiData(this));
		}
		else
		{
			param._cb();
		}
	}
	
	/// <summary>
	/// 素材改鑑カードを選択
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleSelectEvolveMaterialCardEvent (EventArgs eventArgs)
	{
	}

	/// <summary>
	/// 素材アイテムを選択
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleSelectEvolveMaterialItemEvent (EventArgs eventArgs)
	{
	}
	
	/// <summary>
	/// 限界突破改鑑カード選択UIに遷移するボタンが押された時のイベント
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleClickExtendLvBaseCardUiEvent (EventArgs eventArgs)
	{
		MoveUi (UiId.KaizinCardEnhanceSceneUi_ExtendLvBaseCardSelectUi, new ExtendLvBaseCardSelectUiData(this));
	}
	
	/// <summary>
	/// 拡張する改鑑カード選択
	/// </summary>
	/// <param name='kaizinCardDataCv'>
	/// Kaizin card data cv.
	/// </param>
	/// <param name='cb'>
	/// Callback.
	/// </param>
	public void SelectExtendLvBaseCard (KaizinCardDataCv kaizinCardDataCv, CallbackType cb)
	{
		// Sends the same request as HandleSelectExtendLvBaseCardEvent but forwards the caller's
		// cb. This send takes the args first and the handler second, the reverse of the evolve
		// send.
		_extendLvSelectedCardData._baseCardDataCv = kaizinCardDataCv;
		long kaizinCardNo = _extendLvSelectedCardData._baseCardDataCv._no;
		long cardId = _extendLvSelectedCardData._baseCardDataCv._id;

		ClCvEventMgr.SendReqSearchExtendLvMaterialsEvent(
			new ClCvEventMgr.ReqSearchExtendLvMaterialsEventArgs(kaizinCardNo, cardId, cb),
			HandleResSearchExtendLvMaterialsEvent);
	}
	
	/// <summary>
	/// 拡張する改鑑カード選択
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleSelectExtendLvBaseCardEvent (EventArgs eventArgs)
	{
		CvEventMgr.SelectExtendLvBaseCardEventArgs param = eventArgs as CvEventMgr.SelectExtendLvBaseCardEventArgs;
		// Same steps as SelectExtendLvBaseCard with a null callback, so the response opens the
		// extend-level tab.
		_extendLvSelectedCardData._baseCardDataCv = param._kaizinCardDataCv;
		long kaizinCardNo = _extendLvSelectedCardData._baseCardDataCv._no;
		long cardId = _extendLvSelectedCardData._baseCardDataCv._id;
		
		ClCvEventMgr.SendReqSearchExtendLvMaterialsEvent(
			new ClCvEventMgr.ReqSearchExtendLvMaterialsEventArgs(kaizinCardNo, cardId, null),
			HandleResSearchExtendLvMaterialsEvent);
	}
	
	/// <summary>
	/// 拡張カード検索完了時のイベント
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleResSearchExtendLvMaterialsEvent(System.EventArgs eventArgs)
	{
		//受け取りのみ
		ClCvEventMgr.ResSearchExtendLvMaterialsEventArgs param = eventArgs as ClCvEventMgr.ResSearchExtendLvMaterialsEventArgs;
		
		// Unlike the evolve response, this clears the existing list and copies into it, keeping
		// only the first material list and its required count.
		_extendLvSelectedCardData._materialKaizinList.Clear();
		_extendLvSelectedCardData._materialKaizinList.AddRange(param._materialKaizinList1);
		_extendLvSelectedCardData._materialReqCount = param._materialReqCount1;

		// Same callback rule as the evolve response: null opens the extend-level tab, otherwise
		// the callback runs.
		if (param._cb == null)
		{
			MoveUi (UiId.KaizinCardEnhanceSceneUi_KaizinCardExtendLvUi, new KaizinCardExtendLvUiData(this));
		}
		else
		{
			param._cb();
		}
	}
	
	/// <summary>
    /// 改鑑スキル強化ベースカード選択。
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleClickSkillEnhanceBaseCardUiEvent (EventArgs eventArgs)
	{
		MoveUi(UiId.KaizinCardEnhanceSceneUi_KzSkillEnhanceBaseCardSelectUi, new KzSkillEnhanceBaseCardSelectUiData(this));
	}
	
	/// <summary>
    /// 改鑑スキル強化ベースカード選択。
	/// </summary>
	/// <param name='eventArgs'>
	/// Event arguments.
	/// </param>
	private void HandleSelectSkillEnhanceBaseCardEvent(System.EventArgs eventArgs)
	{
		CvEventMgr.SelectSkillEnhanceBaseCardEventArgs param = eventArgs as CvEventMgr.SelectSkillEnhanceBaseCardEventArgs;
		// Skill enhance needs no search, so the base is stored and the tab opens at once.
		_baseSkillEnhanceKzCardDataCv = param._kaizinCardDataCv;
		
		MoveUi (UiId.KaizinCardEnhanceSceneUi_KaizinSkillEnhanceUi, new KaizinSkillEnhanceUiData(this));
	}
	
	/// <summary>
	/// UIの強制テスト開始処理。
	/// </summary>
	protected override void InitForTest()
	{
		// The test path runs Init with no init data after the base test setup.
		base.InitForTest();
		
		Init();
	}
}


/// <summary>
/// 改鑑カード強化UIデータ
/// </summary>
public class KaizinCardEnhanceSceneUiData : IUiData
{
	public KaizinCardDataCv _kaizinCardDataCv;
	public int _selectedSubUiIndex;
	
	/// <summary>
	/// A selectedSubUiIndex of -1 keeps tab 0 and the menu unchanged; a null card clears the base
	/// selection on arrival.
	/// </summary>
	public KaizinCardEnhanceSceneUiData (KaizinCardDataCv kaizinCardDataCv, int selectedSubUiIndex=-1)
	{
		_kaizinCardDataCv = kaizinCardDataCv;
		_selectedSubUiIndex = selectedSubUiIndex;
	}
}
