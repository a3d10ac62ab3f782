/*
 * Runs the screen that raises a kaizin card's extend level. It reads the base card, material cards
 * and required material count from the enhance scene's shared selection, works out the money cost
 * and the warning to show, and shows the extend button only when every requirement holds. The
 * button sends a request event. The response handler puts the extended card into the selection,
 * plays an evolution effect built from card and material portraits, resets the selection, and
 * reselects the new card before refreshing. When the effect ends, its callback hides the card
 * views and starts the result effect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class KaizinCardExtendLvUiCtrl : UiCtrl
{
    // components management
    public ExtendLvBaseCardUiCtrl _baseCardUiCtrl = null;
    public ExtendLvMaterialUiCtrl _materialUiCtrl = null;
    public ExtendLvTargetCardUiCtrl _targetCardUiCtrl = null;
    public SfxUiCtrl _extendLvSfxUi = null;
    public EvolveKaizinCardUiCtrl _extendingLvKaizinCardUi = null;
    public EvolveKaizinCardUiCtrl _extendedLvKaizinCardUi = null;
    public UIButton _extendMaxLvBt = null;
    public GameObject _extLvDescLb = null;
    public UILabel _warningLb = null;
    public UILabel _reqMoneyLb = null;
    /// <summary>
    /// These two colors tint the cost label in UpdateUi, depending on whether the user's money
    /// covers the cost; both default to white.
    /// </summary>
    public Color _enoughMoneyColor = Color.white;
    public Color _notEnoughMoneyColor = Color.white;

    public GameObject _sfxSkipBt = null;
    public KaizinCardFullSfxUiCtrl _resultUi = null;
    
    // instance variables.
    private KaizinCardExtendLvUiData _uiData = null;
    /// <summary>
    /// Cleared when a request is sent and set from the response, so the effect-end callback can
    /// hand the resulting card to the result UI.
    /// </summary>
    private KaizinCardDataCv _extendedKaizinCardDataCv = null;

    private void Awake()
    {
        AwakeUi(UiId.KaizinCardEnhanceSceneUi_KaizinCardExtendLvUi);
    }

    /// <summary>
    /// Child controls are initialised here without data; ActivateAndUpdateAfterMove initialises the
    /// base, material and target views again with init data once the UI data is known.
    /// </summary>
    public override void Init(IUiInitData initData = null)
	{
        base.Init(initData);
        _baseCardUiCtrl.Init();
        _materialUiCtrl.Init();
        _targetCardUiCtrl.Init();
        _extendingLvKaizinCardUi.Init();
        _extendedLvKaizinCardUi.Init();
        _resultUi.Init();
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();
        // Registers the response handler for extend requests and the thumbnail click handler with
        // the event managers.
        ClCvEventMgr.HandleResExtendLvKaizinCardEvent = this.HandleResExtendLvKaizinCardEvent;
        CvEventMgr.HandleClickKaizinCardThumbUiEvent = this.HandleClickKaizinCardThumbUiEvent;
    }

    public override void Uninit()
	{
        _baseCardUiCtrl.Uninit();
        _materialUiCtrl.Uninit();
        _targetCardUiCtrl.Uninit();
        base.Uninit();
    }

    /// <summary>
    /// The skip button, the evolution effect and both card views start hidden; they are shown only
    /// while a response's effect plays.
    /// </summary>
    public override void Activate()
    {
        base.Activate();

        _sfxSkipBt.SetActive(false);
        _extendLvSfxUi.Deactivate();
        _extendingLvKaizinCardUi.Deactivate();
        _extendedLvKaizinCardUi.Deactivate();
    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);
        // The data must be a KaizinCardExtendLvUiData, because UpdateUi and the handlers reach the
        // shared selection through _uiData; the as-cast yields null for any other type.
        _uiData = uiData as KaizinCardExtendLvUiData;
        _baseCardUiCtrl.Init(new ExtendLvBaseCardUiInitData(this));
        // The base and target views get init data that points back to this controller, and the
        // material view also gets the enhance scene controller.
        _materialUiCtrl.Init(new ExtendLvMaterialCardUiInitData(this, _uiData._kaizinCardEnhanceSceneUiCtrl));
        _targetCardUiCtrl.Init(new ExtendLvBaseCardUiInitData(this));
        UpdateUi();
    }

    /// <summary>
    /// Sums _accCal over the first materialReqCount cards and stops early if the list is shorter; a
    /// null list gives 0. For example, values 10, 20 and 30 with a count of 2 give 30.
    /// </summary>
    private int CalculateMaterialCardsAccCal(List<KaizinCardDataCv> materialCardDataCvList1, int materialReqCount1)
    {
        int result = 0;
        int i = 0;
        KaizinCardDataCv kaizinCardDataCv = null;

        if (materialCardDataCvList1 != null)
        {
            for (i = 0; i < materialReqCount1 && i < materialCardDataCvList1.Count; i++)
            {
                kaizinCardDataCv = materialCardDataCvList1[i];
                result += kaizinCardDataCv._accCal;
            }
        }

        return result;
    }
    
    /// <summary>
    /// Recomputes every widget from the shared extend-level selection: the base card, the material
    /// list and the required material count.
    /// </summary>
    public void UpdateUi()
    {
        KaizinCardDataCv baseCardDataCv = _uiData._kaizinCardEnhanceSceneUiCtrl._extendLvSelectedCardData._baseCardDataCv;
        List<KaizinCardDataCv> materialCardDataCvList = _uiData._kaizinCardEnhanceSceneUiCtrl._extendLvSelectedCardData._materialKaizinList;
        int materialReqCount = _uiData._kaizinCardEnhanceSceneUiCtrl._extendLvSelectedCardData._materialReqCount;

        // The warning, result, description and target views are hidden first so each call starts
        // clean; the branches below turn back on only what applies.
        _warningLb.enabled = false;
        _resultUi.gameObject.SetActive(false);
        _extLvDescLb.SetActive(false);
        _baseCardUiCtrl.UpdateUi(baseCardDataCv);
        
        NGUITools.SetActive(_targetCardUiCtrl.gameObject, false);
        int reqMoney = 0;
        bool isReachedMaxLv = false;
        bool isAbleToMaxExtend = false;
        if (baseCardDataCv != null)
        {
            KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(baseCardDataCv._id);
            LevelKaizinDbData levelKaizinDbData = LevelKaizinDbMgr.Instance.GetLevelKaizinDbData(kaizinCardDbData.levelKaizinDbId, baseCardDataCv._extLv);
            // The card counts as at max level when its current level, derived from its extend
            // level and accumulated _accCal, equals the level table's maxLv for that extend level.
            if (levelKaizinDbData.maxLv == LevelKaizinDbMgr.GetCurLv(kaizinCardDbData.levelKaizinDbId, baseCardDataCv._extLv, baseCardDataCv._accCal))
            {
                isReachedMaxLv = true;
            }
            int maxExtendLvOfCard = kaizinCardDbData.maxExtLv;

            // A maxExtLv of 0 or less means the card cannot be extended, so the target preview
            // stays hidden.
            if (kaizinCardDbData.maxExtLv > 0)
            {
                // Extension is possible only while _extLv is below maxExtLv, and the target view
                // then previews the card.
                if (baseCardDataCv._extLv < maxExtendLvOfCard)
                {
                    isAbleToMaxExtend = true;
                    NGUITools.SetActive(_targetCardUiCtrl.gameObject, true);
                    _targetCardUiCtrl.UpdateUi(baseCardDataCv._id, baseCardDataCv);
                }
            }

            // The cost is the card's sell price times a multiplier from the client controller; for
            // example, a price of 500 with a multiplier of 3 gives 1500.
            reqMoney = kaizinCardDbData.sellPrice * ClCvCommonInterface.Instance._clCtrl.GetCardExtLvCostMul();
        }
        else
        {
            // With no base card, the description label is shown instead and the cost stays 0.
            _extLvDescLb.SetActive(true);
        }
        _materialUiCtrl.UpdateUi(materialCardDataCvList, materialReqCount);

        _reqMoneyLb.text = reqMoney.ToString();
        TopMenuUiDataCv topMenuUiDataCv = GetRootUiCtrl()._topMenuUiCtrl.GetTopMenuUiDataCv();
        long curJellyCount = topMenuUiDataCv._userDataCv._money;
        // The int cost is widened to long for comparison with the user's money from the top-menu
        // data.
        if (reqMoney > curJellyCount)
        {
            _reqMoneyLb.color = _notEnoughMoneyColor;
        }
        else
        {
            _reqMoneyLb.color = _enoughMoneyColor;
        }

        bool isEnoughMaterials = false;
        // Materials count as enough only when some are required and the list holds at least that
        // many, so a required count of 0 keeps the button hidden.
        if (materialReqCount > 0)
        {
            if (materialCardDataCvList.Count >= materialReqCount)
            {
                isEnoughMaterials = true;
            }
        }
        
        // Money is not among these conditions, so a short balance only changes the label color and
        // does not hide the button.
        if (baseCardDataCv != null && isEnoughMaterials == true && isReachedMaxLv == true && isAbleToMaxExtend == true)
        {
            _extendMaxLvBt.gameObject.SetActive(true);
        }
        else
        {
            if (baseCardDataCv != null)
            {
                KaizinCardDbData cardDataDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData(baseCardDataCv._id);
                int maxExtendLvOfCard = cardDataDb.maxExtLv;
                
                // Warnings are checked in priority order and only the first failing one is shown:
                // extend cap reached, then level not maxed, then too few materials.
                if (baseCardDataCv._extLv >= maxExtendLvOfCard)
                {
                    _warningLb.enabled = true;
                    _warningLb.text = CapDbMgr.GetCap("reached_max_extend_lv");
                }
                else if (isReachedMaxLv == false)
                {
                    _warningLb.enabled = true;
                    _warningLb.text = CapDbMgr.GetCap("not_enough_lv");
                }
                else if (isEnoughMaterials == false)
                {
                    _warningLb.enabled = true;
                    _warningLb.text = CapDbMgr.GetCap("not_enough_extend_lv_material");
                }
            }
            _extendMaxLvBt.gameObject.SetActive(false);
        }
    }
    
    protected override void HandleEscapeKeyEvent()
	{
        base.HandleEscapeKeyEvent();

        if (GetRootUiCtrl().CanMoveUiByEscapeKey() == true)
        {
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));
        }
    }

    /// <summary>
    /// Uses the same cost formula as UpdateUi and sends the cost with the current selection; the
    /// result arrives later through HandleResExtendLvKaizinCardEvent. A base card must be selected.
    /// </summary>
    public void HandleClickExtendLvBt()
    {
        ExtendLvSelectedCardData extendLvSelectedCardData = _uiData._kaizinCardEnhanceSceneUiCtrl._extendLvSelectedCardData;
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(extendLvSelectedCardData._baseCardDataCv._id);
        int reqMoney = kaizinCardDbData.sellPrice * ClCvCommonInterface.Instance._clCtrl.GetCardExtLvCostMul();

        // Cleared so the result UI cannot receive a card from an earlier extension.
        _extendedKaizinCardDataCv = null;
        ClCvEventMgr.ReqExtendLvKaizinCardEventArgs reqExtendLvKaizinCardEventArgs = new ClCvEventMgr.ReqExtendLvKaizinCardEventArgs(extendLvSelectedCardData, reqMoney);
        ClCvEventMgr.SendReqExtendLvKaizinCardEvent(reqExtendLvKaizinCardEventArgs);
    }

    private void HandleResExtendLvKaizinCardEvent(EventArgs eventArgs)
    {
        ClCvEventMgr.ResExtendLvKaizinCardEventArgs resExtendLvKaizinCardEventArgs = eventArgs as ClCvEventMgr.ResExtendLvKaizinCardEventArgs;

        ExtendLvSelectedCardData extendLvSelectedCardData = _uiData._kaizinCardEnhanceSceneUiCtrl._extendLvSelectedCardData;
        // The extended card from the response replaces the base card in the shared selection.
        extendLvSelectedCardData._baseCardDataCv = resExtendLvKaizinCardEventArgs._extendedLvKaizinCardDataCv;
        List<Material> materialList = new List<Material>();

        Shader materialShader = Shader.Find("Unlit/Transparent Colored");
  
        // The front material uses the portrait of the card as it was before extension.
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(resExtendLvKaizinCardEventArgs._extendingLvKaizinCardDataCv._id);
        Texture2D tempTexture = RbResources.Instance.Load(kaizinCardDbData.portraitPath, typeof(Texture2D), false) as Texture2D;
        Material cardFrontMaterial = ClientCommonFunc.CreateTransparentColoresMaterial(tempTexture);

        int count = 0;
        // Only the first _materialReqCount listed materials are considered, in list order; the
        // counter advances for every item, so extra cards are skipped.
        foreach(KaizinCardDataCv material in extendLvSelectedCardData._materialKaizinList)
        {
            if(count < extendLvSelectedCardData._materialReqCount)
            {
                SetCardSfxMaterials(material, materialShader, materialList);
            }
            count++;
        }

        _sfxSkipBt.SetActive(true);
        _extendingLvKaizinCardUi.UpdateAndActivate(resExtendLvKaizinCardEventArgs._extendingLvKaizinCardDataCv);
        _extendedLvKaizinCardUi.UpdateAndActivate(resExtendLvKaizinCardEventArgs._extendedLvKaizinCardDataCv);

        // EvolveSfxUi_DeactivateCb is handed to the effect as its callback, along with both card
        // views and the portrait materials.
        _extendLvSfxUi.UpdateAndActivate("kazinEvolution", "card", cardFrontMaterial, 3, materialList, _extendingLvKaizinCardUi.gameObject, _extendedLvKaizinCardUi.gameObject, EvolveSfxUi_DeactivateCb);

        // Reset runs only after the materials have been read from the selection. The extended card
        // is then selected again as the base, and UpdateUi runs when SelectEvolveBaseCard invokes
        // the delegate.
        extendLvSelectedCardData.Reset();
        _extendedKaizinCardDataCv = resExtendLvKaizinCardEventArgs._extendedLvKaizinCardDataCv;
        _uiData._kaizinCardEnhanceSceneUiCtrl.SelectEvolveBaseCard(_extendedKaizinCardDataCv, delegate()
        {
            UpdateUi();
        });
    }

    public void HandleSfxSkipBt()
    {
        // Skip button handler: stops the evolution effect early.
        _extendLvSfxUi.StopSfx();
    }

    /// <summary>
    /// Builds a material from the card's portrait with the given shader, but only for kaizin-type
    /// cards; other types add nothing, so the list can be shorter than the material count.
    /// </summary>
    private void SetCardSfxMaterials(CardCvData cardDataCv, Shader materialShader, List<Material> cardMaterials)
    {
        if (cardDataCv._cardType == CardType.KaizinCard)
        {
            KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(cardDataCv._id);
            Texture2D tempTexture = RbResources.Instance.Load(kaizinCardDbData.portraitPath, typeof(Texture2D), false) as Texture2D;

            Material materialForMaterial = new Material(materialShader);
            materialForMaterial.mainTexture = tempTexture;
            cardMaterials.Add(materialForMaterial);
        }
    }

    /// <summary>
    /// Runs when the evolution effect ends: it hides the before and after card views and the skip
    /// button, then shows the result UI with the card stored from the response.
    /// </summary>
    private void EvolveSfxUi_DeactivateCb()
    {
        _extendingLvKaizinCardUi.Deactivate();
        _extendedLvKaizinCardUi.Deactivate();
        _sfxSkipBt.SetActive(false);
        _resultUi.gameObject.SetActive(true);
        _resultUi.StartResultSfx(_extendedKaizinCardDataCv);
    }

    public override void Deactivate()
    {
        // Unity's object truthiness also treats destroyed objects as missing, so each component is
        // checked before its own Deactivate, and base.Deactivate runs last.
        if (_extendLvSfxUi)
        {
            SfxUiCtrl sfxUi = _extendLvSfxUi.GetComponent<SfxUiCtrl>();
            if (sfxUi)
            {
                sfxUi.Deactivate();
            }
        }

        if (_extendedLvKaizinCardUi)
        {
            EnhancedKaizinCardUiCtrl kaizinCardUiCtrl = _extendedLvKaizinCardUi.GetComponent<EnhancedKaizinCardUiCtrl>();
            if (kaizinCardUiCtrl)
            {
                kaizinCardUiCtrl.Deactivate();
            }
        }

        base.Deactivate();
    }

    public KaizinCardExtendLvUiData GetKaizinCardExtendLvUiData()
    {
        return _uiData;
    }

    /// <summary>
    /// Opens a queued detail popup for the clicked card, tagged with the current scene id.
    /// </summary>
    private void HandleClickKaizinCardThumbUiEvent(EventArgs eventArgs)
    {
        CvEventMgr.ClickKaizinCardThumbUiEventArgs clickKaizinCardThumbUiEventArgs = eventArgs as CvEventMgr.ClickKaizinCardThumbUiEventArgs;
        PopUpUiData kaizinCardDetailInfoUiData = new KaizinCardDetailInfoUiData(GetRootUiCtrl()._curSceneUiId, clickKaizinCardThumbUiEventArgs._kaizinCardDataCv, null, true, true);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(kaizinCardDetailInfoUiData));
    }
    
    /// <summary>
    /// Test entry point that initialises and activates without going through
    /// ActivateAndUpdateAfterMove, so no UI data is set.
    /// </summary>
    protected override void InitForTest()
    {
        base.InitForTest();
        Init();
        Activate();
    }
}
