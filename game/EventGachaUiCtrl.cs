/*
 * Drives an event box-gacha screen. It shows the current box's two winner names, confirms a play
 * through a queued pop-up, requests gacha type 2 while tickets remain, and plays a card-reveal
 * effect for the returned cards. Activation asks for the leader data asynchronously, and that data
 * later supplies the kaizin type used by the serial reveal and the super-rare voice. Each response
 * handler stores the card list and starts its effect, whose deactivate callback tears the effect
 * down and sets the list to null. Timed coroutines reveal skip controls and resize a blocking
 * texture's collider, and the skip handlers jump the effect animation forward and stop those
 * coroutines.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using JsonFx.Json;

public class EventGachaUiCtrl : UiCtrl
{
    public SfxUiCtrl _gachaSfxUiCtrl;
    public SfxUiCtrl _serialGachaSfxUiCtrl;
    public UITexture _bindTexture;
    public UIImageButton _skipBtn;
    public SimpleButtonCtrl _skipBt_Screen;
	public GachaKaizinCardUiCtrl _gachaKaizinCardUiCtrl;
    public SerialGachaKaizinCardUiCtrl _serialGachaKaizinCardUiCtrl; 
    public SerialPremiumVerifyUiCtrl _serialPremiumVerifyUiCtrl;
    public PrefabSlot _UserAssetInfoBar;
    private UserAssetInfoBarUiCtrl _userAssetInfoBarUiCtrl;
    public UITexture _newKaizinCardTx;
    public UILabel _firstWinnerLb;
    public UILabel _secondWinnerLb;

    /// <summary>
    /// Holds the cards from the latest play response. The reveal callbacks read element 0, and the
    /// effect-end callbacks set the field to null.
    /// </summary>
    private List<KaizinCardDataCv> _gachaKaizinCardDataCvList = new List<KaizinCardDataCv>();
    /// <summary>
    /// Assigned only inside the leader-data response callback that Activate registers, so it stays
    /// unset until that response arrives.
    /// </summary>
    private LeaderDbData leaderDbData;
    /// <summary>
    /// Ticket count for gacha type 2. UpdateUi sets it to zero when no event matches the current
    /// event number, and the confirm button requires it to be above zero.
    /// </summary>
    private int _curGachaTicketCount;
	/// <summary>
	/// Set true only by the serial response handler. The delayed coroutines and the screen-skip
	/// handler read it to decide whether to show _skipBtn as well.
	/// </summary>
	private bool _isActiveSerialGacha;

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        _uiId = UiId.Gacha_EventGachaUi;

        _gachaKaizinCardUiCtrl.Init();
        _serialGachaKaizinCardUiCtrl.Init();
        SpriteLoader.LoadSprite(_newKaizinCardTx, ResourcesDbMgr.GetPath("img_event_gacha"));

        // The asset bar controller is taken from the prefab slot's game object and initialised
        // with this controller as its owner.
        _userAssetInfoBarUiCtrl = _UserAssetInfoBar._go.GetComponent<UserAssetInfoBarUiCtrl>();
        UserAssetInfoBarUiInitData userAssetInfoBarUiInitData = new UserAssetInfoBarUiInitData(this);
        _userAssetInfoBarUiCtrl.Init(userAssetInfoBarUiInitData);
    }

    protected override void InitEventHandler()
    {

    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        // PreUpdateUi hides every effect and skip element before UpdateUi refreshes tickets and
        // winners, so re-entering the screen never shows a half-finished reveal.
        base.ActivateAndUpdateAfterMove(uiData);
        PreUpdateUi();
        UpdateUi();
    }

    public override void Activate()
    {
        base.Activate();

        // The callback runs when the response arrives, so leaderDbData may still be unset right
        // after Activate returns.
        ClCvEventMgr.SendReqLeaderDataCvEvent(null, delegate(System.EventArgs resEventArgs){
            ClCvEventMgr.ResLeaderDataCvEventArgs req = resEventArgs as ClCvEventMgr.ResLeaderDataCvEventArgs;
            LeaderDataCv leaderDataCv = req._leaderDataCv;
            leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(leaderDataCv._leaderId);
        });
        _gachaKaizinCardUiCtrl.Deactivate();
        RbResources.Instance.UnloadUnusedAssets();
    }

    private void PreUpdateUi()
    {
        _gachaSfxUiCtrl.gameObject.SetActive(false);
        _serialPremiumVerifyUiCtrl.gameObject.SetActive(false);
        _serialGachaSfxUiCtrl.gameObject.SetActive(false);
        _serialGachaKaizinCardUiCtrl.gameObject.SetActive(false);
        _bindTexture.gameObject.SetActive(false);
        _skipBt_Screen.gameObject.SetActive(false);
        _skipBtn.gameObject.SetActive(false);
    }

    private void UpdateUi()
    {
        int currentEventNo = ClCvCommonInterface.Instance._clCtrl.GetEventGachaEventNo();
        bool hasGacha =  ClCvCommonInterface.Instance._clCtrl.IsExistEventByNo(currentEventNo);
        // Example: if the event number has no matching event, the count becomes 0 and confirm
        // shows the not-enough-tickets error without sending a request.
        if(hasGacha){
            _curGachaTicketCount = ClCvCommonInterface.Instance._clCtrl.GetGachaTicket(2);
        }else{
            _curGachaTicketCount = 0;
        }
        UpdateGachaUi();
    }

    public void UpdateGachaUi()
    {
        _userAssetInfoBarUiCtrl.ActivateAndUpdateUi();
        Entity.GachaBoxInfo gachaBoxInfo = ClCvCommonInterface.Instance._clCtrl.GetGachaBoxInfo(2);
        string firstWinnerName = string.Empty;
        // A null or empty winner name both end as empty label text.
        if(!string.IsNullOrEmpty(gachaBoxInfo.winner1)){
            firstWinnerName = gachaBoxInfo.winner1;
        }
        _firstWinnerLb.text = firstWinnerName;
        string secondWinnerName = string.Empty;
        if(!string.IsNullOrEmpty(gachaBoxInfo.winner2)){
            secondWinnerName = gachaBoxInfo.winner2;
        }
        _secondWinnerLb.text = secondWinnerName;
    }

    public override void Reset()
    {
        base.Reset();

        // The null check matters because the effect-end callbacks set the list to null.
        if(_gachaKaizinCardDataCvList != null){
            _gachaKaizinCardDataCvList.Clear();
        }
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        // Escape returns to the home UI only when neither reveal effect nor the serial verify view
        // is active.
        if (GetRootUiCtrl().CanMoveUiByEscapeKey())
        {
            if (_gachaSfxUiCtrl.IsActive()){
                return;
            }

            if (_serialGachaSfxUiCtrl.IsActive()){
                return;
            }
            if(_serialPremiumVerifyUiCtrl.IsActive()){
                return;
            }

            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));
        }
    }

    private void PremiumGachaIntroSfxUi_DeactivateCb()
    {
        // Single reveal: shows the first returned card and, for SuperRare or SuperRarePlus,
        // schedules the aide voice for 7 seconds later; the skip controls appear after 0.5
        // seconds. When the effect ends, GachaSfxUi_DeactivateCb runs. The list must hold at least
        // one card.
        _gachaKaizinCardUiCtrl.ActivateAndUpdateUi(_gachaKaizinCardDataCvList[0]);
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_gachaKaizinCardDataCvList[0]._id);
        RarityType rarityType = KaizinCardDbMgr.GetKaizinCardRarity(kaizinCardDbData.rarityType);
        if(rarityType == RarityType.SuperRare || rarityType == RarityType.SuperRarePlus){
            StartCoroutine(GachaVoiceDelay(7.0f));
        }
        StartCoroutine(SkipBtnDelay(0.5f));
        _gachaSfxUiCtrl.gameObject.SetActive(true);
        _gachaSfxUiCtrl.UpdateAndActivate("free_gacha","Card", _gachaKaizinCardUiCtrl.gameObject, GachaSfxUi_DeactivateCb);
        _gachaSfxUiCtrl.ResetProxiesColor();
    }

    private void SerialPremiumGachaIntroSfxUi_DeactivateCb()
    {
        // Serial reveal: Delay(11) later shows the bind texture with a full-size collider, and the
        // skip controls appear at 0.5 seconds. When the effect ends, the flow goes to the verify
        // view instead of the full teardown.
        _bindTexture.GetComponent<BoxCollider>().isTrigger = true;
        StartCoroutine(Delay(11.0f));
        StartCoroutine(SkipBtnDelay(0.5f));

        _serialGachaKaizinCardUiCtrl.Activate();
        _serialGachaKaizinCardUiCtrl.UpdateUi();
        _serialGachaSfxUiCtrl.UpdateAndActivate("gacha3","Card", _serialGachaKaizinCardUiCtrl.gameObject, SerialPremiumGachaVerifyUi_DeactivateCb);
    }
    private void SerialPremiumGachaVerifyUi_DeactivateCb()
    {
		// Swaps the serial effect and card view for the verify view, whose data was already set by
		// the serial response handler, and then clears the list.
		_skipBtn.gameObject.SetActive(false);
		_skipBt_Screen.gameObject.SetActive(false);
        _serialGachaSfxUiCtrl.Deactivate();
        _serialGachaKaizinCardUiCtrl.Deactivate();
        _serialPremiumVerifyUiCtrl.Activate();
        _serialPremiumVerifyUiCtrl.SfxStart();
        _gachaKaizinCardDataCvList = null;
        CvEventMgr.SendUpdateTopMenuUiEvent(null);
    }

    private void HandleResPlayGachaEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ResPlayGachaEventArgs resPlayGachaEventArgs = eventArgs as ClCvEventMgr.ResPlayGachaEventArgs;
        // The order matters: the ticket count and labels are refreshed first, and the list is
        // stored before PremiumGachaIntroSfxUi_DeactivateCb reads element 0.
        _curGachaTicketCount = resPlayGachaEventArgs._gachaTicketCount;
        UpdateGachaUi();

        _gachaKaizinCardDataCvList = resPlayGachaEventArgs._kaizinCardDataCvList;
        PremiumGachaIntroSfxUi_DeactivateCb();
        ClientViewConst._soundMgrCtrl.PlayBgmAndStopPrevBgm("bgm_gacha", false);
        CvEventMgr.SendUpdateTopMenuUiEvent(null);
        // The flag is cleared after the reveal starts; the coroutines read it only after waiting
        // at least 0.5 seconds.
        _isActiveSerialGacha = false;

    }

    private void HandleResSerialPremiumGachaEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ResPlayGachaEventArgs resPlayGachaEventArgs = eventArgs as ClCvEventMgr.ResPlayGachaEventArgs;
        _curGachaTicketCount = resPlayGachaEventArgs._gachaTicketCount;
        UpdateGachaUi();

        _gachaKaizinCardDataCvList = resPlayGachaEventArgs._kaizinCardDataCvList;
        _serialPremiumVerifyUiCtrl.UpdateUi(_gachaKaizinCardDataCvList);
        // The serial card view needs leaderDbData's kaizin type, so this depends on Activate's
        // leader response having arrived.
        _serialGachaKaizinCardUiCtrl.UpdateData(_gachaKaizinCardDataCvList, leaderDbData.kaizinType);
        // The collider starts at zero width and height; Delay and the screen-skip handler later
        // enlarge it to 455 by 830.
        _bindTexture.GetComponent<BoxCollider>().size = new Vector3(0, 0, 1);
        SerialPremiumGachaIntroSfxUi_DeactivateCb();
        ClientViewConst._soundMgrCtrl.PlayBgmAndStopPrevBgm("bgm_gacha", false);
        CvEventMgr.SendUpdateTopMenuUiEvent(null);
        _isActiveSerialGacha = true;
    }

	public void HandleClickGachaBt()
	{
		List<BtData> btDatas = new List<BtData> ();

		btDatas.Add (new BtData("view_aquireable_card", new CallbackType(HandleClickViewCardBtCb), true, false));
		btDatas.Add (new BtData("cancel", new CallbackType(HandleClickCancelBtCb),true, false));
		btDatas.Add (new BtData("confirm", new CallbackType(HandleClickConfirmBtCb), true, false));
		ClientViewConst._soundMgrCtrl.PlayEffectSound ("system_new_popup");
		
		// Pop-up for box gacha type 2 with view, cancel and confirm buttons; confirm leads to
		// HandleClickConfirmBtCb.
		BoxGachaPopUpUiData boxGachaPopUpUiData = new BoxGachaPopUpUiData(UiId.PopUpUi_EventBoxGachaPopUpUi, 2, btDatas);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(boxGachaPopUpUiData));
	}

	public void HandleClickViewCardBtCb()
	{
		Entity.GachaBoxInfo gachaBoxInfo = ClCvCommonInterface.Instance._clCtrl.GetGachaBoxInfo(2);
		GameWebLauncher.Instance.OpenWeb(gachaBoxInfo.cardReviewWebUrl);
	}

	public void HandleClickConfirmBtCb()
	{
		// Checks the cached count, which is refreshed from UpdateUi and from each play response,
		// not a fresh server value.
		if(_curGachaTicketCount > 0)
		{
			ClientViewConst._soundMgrCtrl.PlayEffectSound ("system_present");
			// The response goes to HandleResPlayGachaEvent, which is the single-reveal path.
			ClCvEventMgr.SendReqPlayGachaEvent(HandleResPlayGachaEvent,new ClCvEventMgr.ReqPlayGachaEventArgs(2, true, false));
		}else{
			ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.NotEnoughGachaTicket);
		}
	}

	public void HandleClickCancelBtCb()
	{

	}

    private void GachaSfxUi_DeactivateCb()
    {
        // Full teardown after the single reveal: hides the skip controls, both card views, the
        // verify view and the bind texture, restores the looping main BGM and frees unused assets.
        _skipBt_Screen.gameObject.SetActive(false);
        _skipBtn.gameObject.SetActive(false);
        _gachaKaizinCardUiCtrl.Deactivate();
        _serialGachaKaizinCardUiCtrl.Deactivate();
        _serialPremiumVerifyUiCtrl.Deactivate();
        _bindTexture.gameObject.SetActive(false);
        _gachaKaizinCardDataCvList = null;
        ClientViewConst._soundMgrCtrl.PlayBgmAndStopPrevBgm("bgm_main1",true);
        CvEventMgr.SendUpdateTopMenuUiEvent(null);
        RbResources.Instance.UnloadUnusedAssets();
    }

    public void HandleSkipBtnScreen(){
        // Finds the running effect instance by its clone name. The first two jump to 4 seconds
        // before the end of gacha_ani (for example, a 10 second clip jumps to 6); gacha3 jumps to
        // the end of gacha3_ani.
        if(GameObject.Find("gacha(Clone)") != null){
            GameObject.Find("gacha(Clone)").animation["gacha_ani"].time = GameObject.Find("gacha(Clone)").animation["gacha_ani"].length - 4;
        }else if(GameObject.Find("gacha2(Clone)") != null){
            GameObject.Find("gacha2(Clone)").animation["gacha_ani"].time = GameObject.Find("gacha2(Clone)").animation["gacha_ani"].length - 4;
        }else if(GameObject.Find("gacha3(Clone)") != null){
            GameObject.Find("gacha3(Clone)").animation["gacha3_ani"].time = GameObject.Find("gacha3(Clone)").animation["gacha3_ani"].length;
        }
        _bindTexture.GetComponent<BoxCollider>().isTrigger = true;
        _bindTexture.GetComponent<BoxCollider>().size = new Vector3(455,830,1);
        // The serial card view is refreshed only if it is already active.
        if(_serialGachaKaizinCardUiCtrl.IsActive()){
            _serialGachaKaizinCardUiCtrl.Activate();
            _serialGachaKaizinCardUiCtrl.UpdateUi();
        }
        if(_isActiveSerialGacha){
            _skipBtn.gameObject.SetActive(true);
        }
        _skipBt_Screen.gameObject.SetActive(false);
        // Cancels any pending Delay, SkipBtnDelay and GachaVoiceDelay, so the super-rare voice is
        // not played after a screen skip.
        StopAllCoroutines();
    }

    public void HandleSkipBtn(){
        _gachaSfxUiCtrl.Deactivate();
		_serialGachaSfxUiCtrl.Deactivate();
        _skipBtn.gameObject.SetActive(false);
        // Stopping coroutines here also prevents a later Delay from re-showing _skipBtn.
        StopAllCoroutines();
    }

	public void HandleClickMoveEcShopBt()
	{
		ShopSceneUiData shopSceneUiData = new ShopSceneUiData(UiId.Shop_EmpireBankUi, null);
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, shopSceneUiData));
	}

    private IEnumerator Delay(float time)
    {
        // After the wait, the bind texture is enabled with a trigger collider sized 455 by 830,
        // and the screen-skip control is hidden.
        yield return new WaitForSeconds(time);
        if(_isActiveSerialGacha){
            _skipBtn.gameObject.SetActive(true);
        }
        _skipBt_Screen.gameObject.SetActive(false);
        _bindTexture.GetComponent<BoxCollider>().isTrigger = true;
        _bindTexture.GetComponent<BoxCollider>().size = new Vector3(455,830,1);
        _bindTexture.gameObject.SetActive(true);
    }

    private IEnumerator SkipBtnDelay(float time)
    {
        // Shows the screen-skip control, and _skipBtn as well during a serial reveal.
        yield return new WaitForSeconds(time);
        if(_isActiveSerialGacha){
            _skipBtn.gameObject.SetActive(true);
        }
        _skipBt_Screen.gameObject.SetActive(true);
    }

    private IEnumerator GachaVoiceDelay(float time)
    {
        yield return new WaitForSeconds(time);
        AideDbData dbData = AideDbMgr.Instance.GetAideDataDb(leaderDbData.kaizinType);
        // Plays the first super-rare voice entry of the aide that matches the leader's kaizin
        // type, which needs leaderDbData to be loaded by then.
        ClientViewConst._soundMgrCtrl.PlaySystemVoice(dbData.gachaSuperRare[0].soundDbId);
    }

    public override void DefaultButtonHandler(UiCtrl sender)
    {
        // Only the screen-skip control is routed to HandleSkipBtnScreen here.
        if (sender.Equals(_skipBt_Screen))
        {
            HandleSkipBtnScreen();
        }
    }

	protected override void InitForTest()
	{
		base.InitForTest ();
		// For tests, the kaizin card request handler is replaced with one that answers immediately
		// with a fixed card; Init and ActivateAndUpdateAfterMove then run with null data.
		ClCvEventMgr.HandleReqGachaKaizinCardEvent = delegate(System.EventArgs eventAgs) {
			ClCvEventMgr.SendResGachaKaizinCardEvent (new ClCvEventMgr.ResGachaKaizinCardEventArgs (new KaizinCardDataCv (1, 11000001, false, null, 0, 0, 0, 0, false, SupporterType.None, null ,KaizinCardLockType.None)));
			};
		Init();
		ActivateAndUpdateAfterMove (null);
	}
}
