/*
 * Drives the enhancement screen. The selection state (the base card and the material list) lives
 * on the scene controller held in _uiData, and UpdateUi redraws the panels, cost, gain, warning
 * and button states from it. Pressing enhance, after a confirm popup when a high-rarity card is
 * included, sends the base and material card numbers with the cost. The response either offers a
 * shop popup or starts the slider, the fusion effect and the enhanced card view.
 * GachaSfxUi_DeactivateCb then hides these, shows the result panel, clears the materials, makes
 * the enhanced card the new base and redraws. ActivateAndUpdateAfterMove must run before anything
 * reads _uiData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>현자의 돌 연성 Ui 컨트롤</summary>
public class KaizinCardEnhanceUiCtrl: UiCtrl {
	public BaseKaizinCardUiCtrl _baseKaizinCardUiCtrl;
	public MaterialKaizinCardUiCtrl _materialKaizinCardUiCtrl;
	public GameObject _enhanceSfxUi;
	public GameObject _enhanceSliderSfxUi;
	public EnhancedKaizinCardUiCtrl _enhancedKaizinCardUi;
	public EnhanceResultUiCtrl _enhanceResultInfoUi;
    /// <summary>
    /// Base card level before enhancing, taken from the response. It is passed to the slider, the
    /// enhanced card view and the result panel.
    /// </summary>
    private int _prevCardLv;

	public UILabel _requiredMoneyToEnhance;		// 필요 금액.
	public UILabel _acquiredCalByEnhance;		// 획득 가능 칼.
	public Color _enoughMoneyColor;				// 충분 금액 색깔.
	public Color _notEnoughMoneyColor;			// 모질라 금액 색깔.
	public GameObject _warningUi;				// (고 레어리티 카드 포함 시) 경고 표시 Ui.
    public GameObject _enhanceSfx_SkipBt;       // 연성 연출 스킵 버튼.
	public UIImageButton _enhanceBt;			// 연성 버튼.
	public UIImageButton _resetBt;				// 리셋 버튼.
	public UIImageButton _SelectCardRarityBt;	// 선택 카드 등급 설정 버튼.

	/// <summary>
	/// Card returned by the last successful enhancement. It becomes the new base in
	/// GachaSfxUi_DeactivateCb, and Reset clears it.
	/// </summary>
	private KaizinCardDataCv _enhancedKaizinCardDataCv;
    private KaizinCardEnhanceUiData _uiData;

    private void Awake() {
        AwakeUi(UiId.KaizinCardEnhanceSceneUi_KaizinCardEnhanceUi);
    }

    public override void Init(IUiInitData initData = null) {
        base.Init(initData);

        // The bool cast is Unity's object check, so an unassigned or destroyed child is skipped.
        // Each child receives this controller through its init data.
        if ((bool)_baseKaizinCardUiCtrl) {
            _baseKaizinCardUiCtrl.Init(new BaseKaizinCardUiInitData(this));
        }

        if ((bool)_materialKaizinCardUiCtrl) {
            _materialKaizinCardUiCtrl.Init(new MaterialKaizinCardUiInitData(this));
        }

		// The enhanced card view resolves its full-card UI here, which its later UpdateData and
		// UpdateUi calls rely on.
		_enhancedKaizinCardUi.Init(null);
    }

    protected override void InitEventHandler() {
        base.InitEventHandler();

        // Plain assignment, so this handler replaces any handler set before it for
        // material-thumbnail clicks.
        CvEventMgr.HandleClickMeterialKaizinCardThumbUiCtrlEvent = HandleClickMeterialKaizinCardThumbUiCtrlEvent;
    }

    public override void Uninit() {
        _baseKaizinCardUiCtrl.Uninit();
        _materialKaizinCardUiCtrl.Uninit();

        base.Uninit();
    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData) {
        base.ActivateAndUpdateAfterMove(uiData);
        // _uiData is stored before UpdateUi because every query below goes through its scene
        // controller.
        _uiData = uiData as KaizinCardEnhanceUiData;

        UpdateUi();
    }

    public override void Activate() {
        base.Activate();
        _baseKaizinCardUiCtrl.Activate();
        _materialKaizinCardUiCtrl.Activate();
        // Opening the screen hides the effect, slider, enhanced card, result panel and skip
        // button; they are shown only during an enhancement.
        _enhanceSfxUi.GetComponent<SfxUiCtrl>().Deactivate();
        _enhanceSliderSfxUi.GetComponent<UiCtrl>().Deactivate();
        _enhancedKaizinCardUi.GetComponent<EnhancedKaizinCardUiCtrl>().Deactivate();
		_enhanceResultInfoUi.Deactivate();
        _enhanceSfx_SkipBt.SetActive(false);
    }

    public void UpdateUi() {
        var baseKaizinCardDataCv = _uiData._kaizinCardEnhanceSceneUiCtrl._selectedBaseKaizinCardDataCv;
        _baseKaizinCardUiCtrl.UpdateUi(baseKaizinCardDataCv);

        var materialKaizinCardDataCvList = _uiData._kaizinCardEnhanceSceneUiCtrl._selectedMaterialKaizinCardDataCvList;
        _materialKaizinCardUiCtrl.UpdateUi(materialKaizinCardDataCvList);

		// The cost stays 0 while no base card is selected, so the label shows 0 and the money
		// check below counts as enough.
		int reqMoney = 0;
		if (baseKaizinCardDataCv != null) {
			reqMoney = _uiData._kaizinCardEnhanceSceneUiCtrl.GetReqMoneyToEnhance(materialKaizinCardDataCvList);
		}
        _requiredMoneyToEnhance.text = reqMoney.ToString();

		int acquiredCal = _uiData._kaizinCardEnhanceSceneUiCtrl.GetAcquiredCalByEnhance();
		_acquiredCalByEnhance.text = acquiredCal.ToString();

		var topMenuUiDataCv = GetRootUiCtrl()._topMenuUiCtrl.GetTopMenuUiDataCv();
		long moneyHaving = topMenuUiDataCv._userDataCv._money;
		// Example: a cost of 1200 with 1000 money uses the not-enough colour, while a cost equal
		// to the money held counts as enough.
		if (reqMoney > moneyHaving) {
			_requiredMoneyToEnhance.color = _notEnoughMoneyColor;
		} else {
			_requiredMoneyToEnhance.color = _enoughMoneyColor;
		}

		bool isExistKaizinCardToWarning = _uiData._kaizinCardEnhanceSceneUiCtrl.IsExistKaizinCardToWarning();
		NGUITools.SetActive(_warningUi, isExistKaizinCardToWarning);

		bool isBaseSelected = IsBaseKaizinCardSelected();
		bool isMaterialSelected = IsMaterialKaizinCardsSelected();
		// Enhance needs a base card, at least one material and a base card below max level. Reset
		// needs a base card and materials. Rarity selection needs only a base card.
		if (!isBaseSelected || !isMaterialSelected || IsBaseKaizinCardMaxLv()) {
			_enhanceBt.isEnabled = false;
		} else {
			_enhanceBt.isEnabled = true;
		}

		if (!isBaseSelected || !isMaterialSelected) {
			_resetBt.isEnabled = false;
		} else {
			_resetBt.isEnabled = true;
		}

		if (isBaseSelected) {
			_SelectCardRarityBt.isEnabled = true;
		} else {
			_SelectCardRarityBt.isEnabled = false;
		}
    }

    /// <summary>
    /// Each child is checked with the bool cast before it is deactivated, and the base deactivation
    /// runs last.
    /// </summary>
    public override void Deactivate() {
        if ((bool)_baseKaizinCardUiCtrl) {
            _baseKaizinCardUiCtrl.Deactivate();
        }

        if ((bool)_materialKaizinCardUiCtrl) {
            _materialKaizinCardUiCtrl.Deactivate();
        }

        if ((bool)_enhanceSfxUi) {
            SfxUiCtrl sfxUiCtrl = _enhanceSfxUi.GetComponent<SfxUiCtrl>();
            if ((bool)sfxUiCtrl) {
                sfxUiCtrl.Deactivate();
            }
        }

        if ((bool)_enhancedKaizinCardUi) {
            EnhancedKaizinCardUiCtrl enhancedKaizinCardUi = _enhancedKaizinCardUi.GetComponent<EnhancedKaizinCardUiCtrl>();
            if ((bool)enhancedKaizinCardUi) {
                enhancedKaizinCardUi.Deactivate();
            }
        }

        if ((bool)_enhanceResultInfoUi) {
			_enhanceResultInfoUi.Deactivate();
        }

        base.Deactivate();
    }

    public override void Reset() {
        base.Reset();

        _enhancedKaizinCardDataCv = null;
    }

    /// <summary>
    /// Escape returns to the home UI only when the root UI allows it.
    /// </summary>
    protected override void HandleEscapeKeyEvent() {
        base.HandleEscapeKeyEvent();

        if (GetRootUiCtrl().CanMoveUiByEscapeKey()) {
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null, null));
        }
    }

	// 기본 현자의 돌의 현재 레벨이 최대레벨인지 판단.
	public bool IsBaseKaizinCardMaxLv() {
		bool isBaseKaizinCardMaxLv = false;

		KaizinCardDataCv baseKaizinCardDataCv
            = _uiData._kaizinCardEnhanceSceneUiCtrl._selectedBaseKaizinCardDataCv;
		if (baseKaizinCardDataCv != null) {
            KaizinCardDbData kaizinCardDbData
                = KaizinCardDbMgr.Instance.GetKaizinCardDbData(baseKaizinCardDataCv._id);

			// The base card counts as max level when the cal GetReqCalToLv returns for its current
			// level is not above the accumulated cal. For example, 500 required and 520
			// accumulated gives -20, so the result is true. With no base card the result is false.
			int curLv = LevelKaizinDbMgr.GetCurLv(kaizinCardDbData.levelKaizinDbId, baseKaizinCardDataCv._extLv, baseKaizinCardDataCv._accCal);
			int reqCalToLv = LevelKaizinDbMgr.GetReqCalToLv(kaizinCardDbData.levelKaizinDbId, baseKaizinCardDataCv._extLv, curLv);
			int remainCalToNextLv = reqCalToLv - baseKaizinCardDataCv._accCal;
			if (remainCalToNextLv <= 0) {
				isBaseKaizinCardMaxLv = true;
			}
		}

		return isBaseKaizinCardMaxLv;
	}

	// 기본 현자의 돌이 선택되었는지 판단.
	public bool IsBaseKaizinCardSelected() {
		bool isBaseKaizinCardSelected = false;

		KaizinCardDataCv baseKaizinCardDataCv
            = _uiData._kaizinCardEnhanceSceneUiCtrl._selectedBaseKaizinCardDataCv;
		if (baseKaizinCardDataCv != null) {
			isBaseKaizinCardSelected = true;
		}

		return isBaseKaizinCardSelected;
	}

	// 재료 현자의 돌들이 선택되었는지 판단.
	public bool IsMaterialKaizinCardsSelected() {
        List<KaizinCardDataCv> materialKaizinCardDataCvList
            = _uiData._kaizinCardEnhanceSceneUiCtrl._selectedMaterialKaizinCardDataCvList;
        // True when one or more materials are selected.
        return materialKaizinCardDataCvList.Count > 0;
	}

    private void HandleResEnhancedKaizinCardEvent(System.EventArgs eventArgs) {
        ClCvEventMgr.ResEnhancedKaizinCardEventArgs args = eventArgs as ClCvEventMgr.ResEnhancedKaizinCardEventArgs;

        // When the response refuses the enhancement, the code only shows a popup whose confirm
        // button moves to the shop; no state changes.
        if (!args._canEnhance) {
            var btDataList = new List<BtData>();
            btDataList.Add(new BtData("confirm", ClickConfirmBtCb, true, false));
            btDataList.Add(new BtData("cancel", null, true, false));
            var msgPopUpUiData
                = new MsgPopUpUiData(UiId.PopUpUi_Msg, CapDbMgr.GetCap("not_enough_money_and_go_to_shop"), btDataList, MsgPopUpUiType.CloseByTouch, null, false, 0);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(msgPopUpUiData, null));
            return;
        }

        _enhancedKaizinCardDataCv = args._kaizinCardDataCv;
        _prevCardLv = args._prevCardLv;

        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_enhancedKaizinCardDataCv._id);
        // nowLv is the level computed from the returned card's accumulated cal. Together with
        // _prevCardLv, it tells the slider how many level-ups to animate.
        int nowLv = LevelKaizinDbMgr.GetCurLv(kaizinCardDbData.levelKaizinDbId, _enhancedKaizinCardDataCv._extLv, _enhancedKaizinCardDataCv._accCal);
        // Activate resets the bar and starts its delayed start. UpdateData only has to arrive
        // before that wait ends.
        _enhanceSliderSfxUi.GetComponent<EnhanceSliderUiCtrl>().Activate();
        _enhanceSliderSfxUi.GetComponent<EnhanceSliderUiCtrl>().UpdateData(_prevCardLv, nowLv, _enhancedKaizinCardDataCv.GetCalRatioPercent());

        // The view gets the new card data but shows the previous level, and the slider then raises
        // it one level at a time.
        _enhancedKaizinCardUi.GetComponent<EnhancedKaizinCardUiCtrl>().UpdateData(_enhancedKaizinCardDataCv);
        _enhancedKaizinCardUi.GetComponent<EnhancedKaizinCardUiCtrl>().UpdateUi(_prevCardLv);

        // Builds one transparent material from each selected material card's portrait, in list
        // order, for the fusion effect.
        var materialList = new List<Material>();
        for (int i=0, iend=_uiData._kaizinCardEnhanceSceneUiCtrl._selectedMaterialKaizinCardDataCvList.Count; i<iend; ++i) {

            kaizinCardDbData 
                = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_uiData._kaizinCardEnhanceSceneUiCtrl._selectedMaterialKaizinCardDataCvList[i]._id);
            var mainTexture = RbResources.Instance.Load(kaizinCardDbData.portraitPath, typeof(Texture2D), false) as Texture2D;
            var material = ClientCommonFunc.CreateTransparentColoresMaterial(mainTexture);
            
            materialList.Add(material);
        }

        _enhanceSfx_SkipBt.SetActive(true);
        // The skip button is shown while the effect runs. The slider object and
        // GachaSfxUi_DeactivateCb are passed to the effect UI.
        _enhanceSfxUi.GetComponent<SfxUiCtrl>().UpdateAndActivate("KaizinFusion", "card", 10, materialList, _enhanceSliderSfxUi.gameObject, GachaSfxUi_DeactivateCb);
        _enhancedKaizinCardUi.Activate();
        // Asks the top menu to refresh after a successful response.
        CvEventMgr.SendUpdateTopMenuUiEvent(null);
	}

    /// <summary>
    /// Order matters here. The result panel receives the still-selected old base card and the new
    /// card before UpdateSelectedBaseKaizinCardData replaces the base. The materials are cleared so
    /// UpdateUi shows empty slots and disables enhance.
    /// </summary>
    private void GachaSfxUi_DeactivateCb() {
        _enhanceSliderSfxUi.GetComponent<EnhanceSliderUiCtrl>().Deactivate();
        _enhancedKaizinCardUi.GetComponent<EnhancedKaizinCardUiCtrl>().Deactivate();
        _enhanceSfx_SkipBt.SetActive(false);

		CvEventMgr.SendEndEnhanceKaizinCardEvent(null);

		// 결과 정보.
		_enhanceResultInfoUi.Init(null);
		_enhanceResultInfoUi.ActivateAndUpdateUi(_uiData._kaizinCardEnhanceSceneUiCtrl._selectedBaseKaizinCardDataCv, _enhancedKaizinCardDataCv, _prevCardLv);

        _uiData._kaizinCardEnhanceSceneUiCtrl._selectedMaterialKaizinCardDataCvList.Clear();
        
        _uiData._kaizinCardEnhanceSceneUiCtrl.UpdateSelectedBaseKaizinCardData(_enhancedKaizinCardDataCv);
        
        UpdateUi();
    }

    /// <summary>연출 건너뛰기</summary>
    public void HandleSfxSkipBt() {
        // Hides the skip button and stops the running effect.
        _enhanceSfx_SkipBt.SetActive(false);
        _enhanceSfxUi.GetComponent<SfxUiCtrl>().StopSfx();
    }

	/// <summary>
	/// If a high-rarity card is included, the request is sent only through the warning popup's
	/// confirm button; otherwise it is sent at once.
	/// </summary>
	public void HandleClickEnhanceBt() {
        bool isKaizinCardToWarning = _uiData._kaizinCardEnhanceSceneUiCtrl.IsExistKaizinCardToWarning();
        if (isKaizinCardToWarning) {
            var btDataList = new List<BtData>();
            btDataList.Add(new BtData("confirm", ReqEnhancedKaizinCard, true, false));
            btDataList.Add(new BtData("cancel", null, true, false));
            var msgPopUpUiData
                = new MsgPopUpUiData(UiId.PopUpUi_Msg, CapDbMgr.GetCap("warning_high_rarity_and_enhance"), btDataList, MsgPopUpUiType.CloseByTouch, null, false, 0);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(msgPopUpUiData, null));
        } else {
            ReqEnhancedKaizinCard();
        }
	}

    private void ReqEnhancedKaizinCard() {
		KaizinCardDataCv baseKaizinCardDataCv = _uiData._kaizinCardEnhanceSceneUiCtrl._selectedBaseKaizinCardDataCv;
		// With no base card or no materials, only the error sound plays and no request is sent.
		if (baseKaizinCardDataCv == null) {
			ClientViewConst._soundMgrCtrl.OneShotPlay("system_errorbutton");
			return;
		}

		List<KaizinCardDataCv> materialKaizinCardDataCvList = _uiData._kaizinCardEnhanceSceneUiCtrl._selectedMaterialKaizinCardDataCvList;
		if (materialKaizinCardDataCvList.Count <= 0) {
			ClientViewConst._soundMgrCtrl.OneShotPlay("system_errorbutton");
			return;
		}

		// The request identifies cards by their _no values, not by their data objects.
		long baseCardNo = baseKaizinCardDataCv._no;
		List<long> materialCardNoList = new List<long>();
		foreach (KaizinCardDataCv materialKaizinCardDataCv in materialKaizinCardDataCvList) {
			materialCardNoList.Add(materialKaizinCardDataCv._no);
		}
		int reqMoney = _uiData._kaizinCardEnhanceSceneUiCtrl.GetRequiredMoneyToEnhance();
		ClientViewConst._soundMgrCtrl.OneShotPlay("system_enhance");
		ClCvEventMgr.ReqEnhancedKaizinCardEventArgs resEventArgs = new ClCvEventMgr.ReqEnhancedKaizinCardEventArgs(baseCardNo, materialCardNoList, reqMoney);
		EventHandlerWithArgs callback = HandleResEnhancedKaizinCardEvent;
		// HandleResEnhancedKaizinCardEvent receives the response through this callback.
		ClCvEventMgr.SendReqEnhancedKaizinCardEvent(callback, resEventArgs);
    }

	public void HandleClickMeterialKaizinCardThumbUiCtrlEvent(EventArgs eventArgs) {
		CvEventMgr.ClickMeterialKaizinCardThumbUiCtrlEventArgs args = eventArgs as CvEventMgr.ClickMeterialKaizinCardThumbUiCtrlEventArgs;

        // Matches the clicked card by _no, removes the first match and redraws; a click on a card
        // not in the list is ignored.
        int index = _uiData._kaizinCardEnhanceSceneUiCtrl._selectedMaterialKaizinCardDataCvList.FindIndex(
                temp => temp._no == args._kaizinCardDataCv._no);
		if (index != -1) {
            _uiData._kaizinCardEnhanceSceneUiCtrl._selectedMaterialKaizinCardDataCvList.RemoveAt(index);
			UpdateUi();
		}
	}

    public void HandleClickResetBt() {
        _uiData._kaizinCardEnhanceSceneUiCtrl._selectedMaterialKaizinCardDataCvList.Clear();
        // Clears the materials and reruns ActivateAndUpdateAfterMove with the same data, which
        // reactivates the panels and redraws them with the base card kept.
        ActivateAndUpdateAfterMove(_uiData);
    }

    void ClickConfirmBtCb() {
        _uiData._kaizinCardEnhanceSceneUiCtrl.MoveToShopItemUi();
    }

	public void HandleClickSelectCardRarityBtEvent() {
		// Opens the rarity popup in auto-enhance mode. Its callback auto-selects materials on the
		// scene controller and then redraws.
		var selectCardRarityTypePopUpUiData = new SelectCardRarityTypePopUpUiData(UserConvenienceMode.AutoEnhance, HandleSelectCardRarityCallbackEvent);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(selectCardRarityTypePopUpUiData, null));
	}

	private void HandleSelectCardRarityCallbackEvent() {
        _uiData._kaizinCardEnhanceSceneUiCtrl.HandleAutoMaterialKaizinCardSelectEvent();
		UpdateUi();
	}

    public KaizinCardEnhanceUiData GetKaizinCardEnhanceUiData() {
        return _uiData;
    }

    protected override void InitForTest() {
        base.InitForTest();
    }
}

/// <summary>현자의 돌 연성 Ui 정보</summary>
public class KaizinCardEnhanceUiData: IUiData {
    /// <summary>
    /// Holds the scene controller that owns the selected base card and material list.
    /// </summary>
    public KaizinCardEnhanceUiData(KaizinCardEnhanceSceneUiCtrl kaizinCardEnhanceSceneUiCtrl) {
        _kaizinCardEnhanceSceneUiCtrl = kaizinCardEnhanceSceneUiCtrl;
    }

    public KaizinCardEnhanceSceneUiCtrl _kaizinCardEnhanceSceneUiCtrl { get; private set; }
}
