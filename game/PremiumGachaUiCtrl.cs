/*
 * Drives the premium gacha screen: it keeps the single and serial draw button captions in step
 * with the ticket count and sale prices, sends draw requests and plays the result effects. A
 * single draw runs request, response, card effect, then an end callback that restores the main
 * music. A serial draw runs request, response, card effect with a delayed full-screen collider,
 * then the verify view. Coroutines reveal skip controls after delays, and any skip stops every
 * coroutine on this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A price of 0 means no sale of that kind; endDate is converted to local time before display.
/// </summary>
public class ShopGachaSaleInfo
{
	public DateTime endDate;			// セールの期限
	public int salePrice;				// 確定購入のセール価格
	public int firstSalePrice;			// 初回購入のセール価格
	
	/// <summary>
	/// Both prices start at 0, so a fresh instance reads as no sale.
	/// </summary>
	public ShopGachaSaleInfo()
	{
		salePrice = 0;
		firstSalePrice = 0;
	}
}

public class PremiumGachaUiCtrl : UiCtrl
{	
	public SfxUiCtrl _gachaSfxUiCtrl;
	public SfxUiCtrl _serialGachaSfxUiCtrl;
	
	public UITexture _bindTexture;
	
	public UnityEngine.GameObject _skipBtn;
	public SimpleButtonCtrl _skipBt_Screen;
	public UnityEngine.GameObject _BlackBackground;
	public UnityEngine.GameObject _CloseDeckLb;
	
	public GachaKaizinCardUiCtrl _gachaKaizinCardUiCtrl;
	public SerialGachaKaizinCardUiCtrl _serialGachaKaizinCardUiCtrl;
	
	public SerialPremiumVerifyUiCtrl _serialPremiumVerifyUiCtrl;
	
	public PrefabSlot _TopUserAssetInfoBar;
	/// <summary>
	/// Taken from its prefab slot in Init. Activate hides it, and only the skip handlers show it
	/// again.
	/// </summary>
	private UserAssetInfoBarUiCtrl _topUserAssetInfoBarUiCtrl;
	
	public UILabel _premiumGachaLb;
	public UILabel _serialPremiumGachaLb;
	
	public PrefabSlot _UserAssetInfoBar;
	private UserAssetInfoBarUiCtrl _userAssetInfoBarUiCtrl;
	
	public UITexture _newKaizinCardTx;
	
	/// <summary>
	/// Set only inside the leader data callback in Activate. The serial response and the super rare
	/// voice both read its kaizinType.
	/// </summary>
	private LeaderDbData leaderDbData;

	
	public UnityEngine.GameObject _serialPremiumGachaUiGo;
	
	public UISprite _premiumBtSp;
	public UISprite _serialPremiumBtSp;
	
    public UILabel _premiumSalePeriodLb;           // 初回セールの期限
    public UILabel _serialPremiumSalePeriodLb;     // 確定セールの期限
    
    public UILabel _premiumSalePeriodTitleLb;      // 初回セールのタイトル
    public UILabel _serialPremiumSalePeriodTitleLb;// 確定セールのタイトル
    
    private ShopGachaSaleInfo _premiumGachaSaleInfo;
    private ShopGachaSaleInfo _serialPremiumGachaSaleInfo;
	
	/// <summary>
	/// Set by UpdateUi and by each draw response. Above 0, single draws use a ticket and the button
	/// shows the ticket caption.
	/// </summary>
	private int _curGachaTicketCount;					// 現在のガチャチケット保持数
	/// <summary>
	/// Cards from the latest draw response. Effect end and error handlers set it to null, and Reset
	/// clears it when it is non-null.
	/// </summary>
	private List<KaizinCardDataCv> _gachaKaizinCardDataCvList = new List<KaizinCardDataCv>();
	/// <summary>
	/// Set at the end of each response handler, after the effects start. The delayed coroutines
	/// read it later, so they see the current draw kind.
	/// </summary>
	private bool _isActiveSerialGacha;					// アクティブ中の連ガチャか
	/// <summary>
	/// False from the start of a single draw effect until its start-next callback, and
	/// HandleGachaAgainBtEvent returns early while it is false.
	/// </summary>
	private bool _isActiveGachaAgainBt;					// アクティブ中か
		
	/// <summary>
	/// Initializes both card views and both asset bars. Each bar receives this controller in its
	/// init data.
	/// </summary>
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		_uiId = UiId.Gacha_PremiumGachaUi;
		_gachaKaizinCardUiCtrl.Init(null);
		_serialGachaKaizinCardUiCtrl.Init(null);
		
		SpriteLoader.LoadSprite(_newKaizinCardTx, ResourcesDbMgr.GetPath("img_premium_gacha"));
		
		_userAssetInfoBarUiCtrl = _UserAssetInfoBar._go.GetComponent<UserAssetInfoBarUiCtrl>();
		var userAssetInfoBarUiInitData = new UserAssetInfoBarUiInitData(this);
		_userAssetInfoBarUiCtrl.Init(userAssetInfoBarUiInitData);
		
		_topUserAssetInfoBarUiCtrl = _TopUserAssetInfoBar._go.GetComponent<UserAssetInfoBarUiCtrl>();
		var topUserAssetInfoBarUiInitData = new UserAssetInfoBarUiInitData(this);
		_topUserAssetInfoBarUiCtrl.Init(topUserAssetInfoBarUiInitData);
	}
	
	public override void Uninit()
	{
		base.Uninit();
		_userAssetInfoBarUiCtrl.Uninit();
		_topUserAssetInfoBarUiCtrl.Uninit();
	}
	
	protected override void InitEventHandler()
	{
		base.InitEventHandler();
		// These are assignments, not additions, so this controller replaces any earlier
		// verify-complete, gacha error and response status error handlers.
		CvEventMgr.HandleSerialPremiumVerifyCompleteEvent = HandleSerialPremiumVerifyCompleteEvent;
		CvEventMgr.HandleGachaErrorEvent = HandleGachaErrorEvent;
		ClCvEventMgr.HandleResponseStatusErrorEvent = HandleResponseStatusErrorEvent;
	}
	
	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();
	}
	
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);
		// Fresh sale info objects must exist before UpdateUi, because the caption and price code
		// reads them without null checks.
		_premiumGachaSaleInfo = new ShopGachaSaleInfo();
		_serialPremiumGachaSaleInfo = new ShopGachaSaleInfo();
		PreUpdateUi();
		UpdateUi();
	}
	
	public override void  Activate()
	{
		base.Activate();
		// leaderDbData is assigned only in this callback.
		ClCvEventMgr.SendReqLeaderDataCvEvent(null, (resEventArgs => {
			var resArgs = resEventArgs as ClCvEventMgr.ResLeaderDataCvEventArgs;
			LeaderDataCv leaderDataCv = resArgs._leaderDataCv;
			leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(leaderDataCv._leaderId);
		}));
		
		_gachaKaizinCardUiCtrl.Deactivate();
		
		_topUserAssetInfoBarUiCtrl.Deactivate();
		RbResources.Instance.UnloadUnusedAssets();
	}
	
	public override void Deactivate()
	{
		base.Deactivate();
		// Deactivation also runs Uninit, which uninitializes both asset bars.
		Uninit();
	}
	
	// 更新前の表示
	private void PreUpdateUi()
	{
		// Hides the effect views, the verify view, the overlay texture and both skip controls, so
		// the screen opens idle.
		_CloseDeckLb.gameObject.SetActive(false);
		_BlackBackground.SetActive(false);
		_gachaSfxUiCtrl.gameObject.SetActive(false);
		_serialPremiumVerifyUiCtrl.gameObject.SetActive(false);
		_serialGachaSfxUiCtrl.gameObject.SetActive(false);
		_serialGachaKaizinCardUiCtrl.gameObject.SetActive(false);
		_bindTexture.gameObject.SetActive(false);
		_skipBt_Screen.gameObject.SetActive(false);
		_skipBtn.SetActive(false);
	}
	
	private void UpdateUi()
	{
		// The ticket count is cached here, before the labels are built. UpdatePremiumGachaUi uses
		// the cached value and never reads the count itself.
		_curGachaTicketCount = ClCvCommonInterface.Instance._clCtrl.GetGachaTicket(1);
		
		UpdatePremiumGachaUi();
	}
	
	// プレミアムガチャのUI更新
	public void UpdatePremiumGachaUi()
	{
		// The two sale info objects are handed to the client controller, and the branches below
		// then read their prices and end dates.
		ClCvCommonInterface.Instance._clCtrl.GetGachaSaleEventInfo(1, _premiumGachaSaleInfo);
		ClCvCommonInterface.Instance._clCtrl.GetSerialGachaSaleEventInfo(1, _serialPremiumGachaSaleInfo);
		
		var gachaBoxInfo = ClCvCommonInterface.Instance._clCtrl.GetGachaBoxInfo(1);
		
		// All four sale period labels start hidden; only the later-purchase sale branches turn
		// their pair back on.
		_premiumSalePeriodTitleLb.enabled = false;
	    _premiumSalePeriodLb.enabled = false;
	    _serialPremiumSalePeriodTitleLb.enabled = false;
		_serialPremiumSalePeriodLb.enabled = false;
		
		// Precedence is tickets, then first-purchase sale, then later-purchase sale, then normal
		// price. Example: with 2 tickets and a sale running, the ticket caption still shows.
		if(_curGachaTicketCount > 0)
		{
			_premiumGachaLb.text = CapDbMgr.GetCap("premium_gacha_ticket_bt_name");
		}
		else if(_premiumGachaSaleInfo.firstSalePrice > 0 || _premiumGachaSaleInfo.salePrice > 0)
		{
			//セール中
			if(_premiumGachaSaleInfo.firstSalePrice > 0)
			{
			    // 初回のみセール価格
				_premiumGachaLb.text = CapDbMgr.GetCap("gacha_premium_sale_bt", gachaBoxInfo.gachaPrice, _premiumGachaSaleInfo.firstSalePrice);
			}
			else
			{
				// 2回目以降セール価格
			    _premiumSalePeriodTitleLb.enabled = true;   // 期限のタイトル
			    _premiumSalePeriodLb.enabled = true;        // 期限
    
				var localEndDate = _premiumGachaSaleInfo.endDate.ToLocalTime();
				_premiumSalePeriodLb.text = CapDbMgr.GetCap("item_sell_period2", localEndDate.ToShortDateString());
				_premiumGachaLb.text = CapDbMgr.GetCap("gacha_premium_period_sale_bt", gachaBoxInfo.gachaPrice, _premiumGachaSaleInfo.salePrice);
			}
		}
		else
		{
			_premiumGachaLb.text = CapDbMgr.GetCap("premium_gacha_bt_name", gachaBoxInfo.gachaPrice);
		}
		
		// There is no ticket branch here, because serial draws never use tickets. Only the sale
		// prices and gacha11Price decide the caption, and the sale captions also receive the count
		// 11.
		if(_serialPremiumGachaSaleInfo.firstSalePrice > 0 || _serialPremiumGachaSaleInfo.salePrice > 0)
		{
			//セール中
			if(_serialPremiumGachaSaleInfo.firstSalePrice > 0)
			{
			    // 初回のみセール価格
				_serialPremiumGachaLb.text = CapDbMgr.GetCap("gacha_serial_premium_sale_bt",
					gachaBoxInfo.gacha11Price, _serialPremiumGachaSaleInfo.firstSalePrice, 11);
			}
			else
			{
				// 2回目以降セール価格
			    _serialPremiumSalePeriodTitleLb.enabled = true;   // 期限のタイトル
			    _serialPremiumSalePeriodLb.enabled = true;        // 期限
    
				var localEndDate = _serialPremiumGachaSaleInfo.endDate.ToLocalTime();
				_serialPremiumSalePeriodLb.text = CapDbMgr.GetCap("item_sell_period2", localEndDate.ToShortDateString());
				_serialPremiumGachaLb.text = CapDbMgr.GetCap("gacha_serial_premium_period_sale_bt",
					gachaBoxInfo.gacha11Price, _serialPremiumGachaSaleInfo.salePrice, 11);
			}
		}
		else
		{
			_serialPremiumGachaLb.text = CapDbMgr.GetCap("serialpremium_gacha_bt_name", gachaBoxInfo.gacha11Price);
		}
		
		// The lower asset bar is refreshed each time the captions are rebuilt.
		_userAssetInfoBarUiCtrl.ActivateAndUpdateUi();
	}
	
	// 今回の支払いECを求める
	private int GetGachaEcPrice()
	{
		var gachaBoxInfo = ClCvCommonInterface.Instance._clCtrl.GetGachaBoxInfo(1);
		int ecPrice = 0;
		if(_premiumGachaSaleInfo.firstSalePrice > 0 || _premiumGachaSaleInfo.salePrice > 0)
		{
			//セール中
			if(_premiumGachaSaleInfo.firstSalePrice > 0)
			{
			    // 初回のみセール価格
				ecPrice = _premiumGachaSaleInfo.firstSalePrice;
			}
			else
			{
				// 2回目以降セール価格
				ecPrice = _premiumGachaSaleInfo.salePrice;
			}
		}
		else
		{
			ecPrice = gachaBoxInfo.gachaPrice;
		}
		return ecPrice;
	}
	
	// 今回の支払いECを求める
	private int GetSerialGachaEcPrice()
	{
		var gachaBoxInfo = ClCvCommonInterface.Instance._clCtrl.GetGachaBoxInfo(1);
		int ecPrice = 0;
		if(_serialPremiumGachaSaleInfo.firstSalePrice > 0 || _serialPremiumGachaSaleInfo.salePrice > 0)
		{
			//セール中
			if(_serialPremiumGachaSaleInfo.firstSalePrice > 0)
			{
			    // 初回のみセール価格
				ecPrice = _serialPremiumGachaSaleInfo.firstSalePrice;
			}
			else
			{
				// 2回目以降セール価格
				ecPrice = _serialPremiumGachaSaleInfo.salePrice;
			}
		}
		else
		{
			ecPrice = gachaBoxInfo.gacha11Price;
		}
		return ecPrice;
	}
	
	public override void Reset()
	{
		base.Reset();
		
		// The null check is needed because the effect end and error handlers set the list to null.
		if(_gachaKaizinCardDataCvList != null)
		{
			_gachaKaizinCardDataCvList.Clear();
		}
	}
	
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();
		
		// Escape returns to the home screen only when neither effect view nor the verify view is
		// active.
		if(GetRootUiCtrl().CanMoveUiByEscapeKey() && !_gachaSfxUiCtrl.IsActive())
		{
			if(!_serialGachaSfxUiCtrl.IsActive() && !_serialPremiumVerifyUiCtrl.IsActive())
			{
				CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null));
			}
		}
	}
	
	public void HandleClickPremiumGachaBt()
	{
		var gachaByTicket = false;
		// A ticket is used whenever the cached count is above 0, and the response is handled by
		// HandleResPlayGachaEvent.
		if(_curGachaTicketCount > 0)
		{
			gachaByTicket = true;
		}
		SceneEventUiNewCtrl sceneEvtUiCtrl = GetSceneEventUiCtrl();
		var isTutorial = sceneEvtUiCtrl.IsDoingTutorial();
		ClCvEventMgr.SendReqPlayGachaEvent(HandleResPlayGachaEvent, new ClCvEventMgr.ReqPlayGachaEventArgs(1, gachaByTicket, isTutorial));
	}
	
	public void HandleGachaAgainBtEvent()
	{
		if(!_isActiveGachaAgainBt)
		{
			return;
		}
		int ecPrice = 0;
		string msg = string.Empty;
		// With tickets, the ticket caption receives 1; otherwise the EC caption receives the price
		// from GetGachaEcPrice.
		if(_curGachaTicketCount > 0)
		{
			ecPrice = 1;
			msg = CapDbMgr.GetCap("gacha_again_ticket", ecPrice.ToString());
		}
		else
		{
			ecPrice = GetGachaEcPrice();
			msg = CapDbMgr.GetCap("gacha_again_ec", ecPrice.ToString());
		}
		
		// On confirm, the old result is cleared and the previous effect and card view are closed
		// before the new request; the black background stays shown.
		ActivateGachaAgainMsgPopUpUi(msg, delegate()
		{
			Reset();
			_CloseDeckLb.gameObject.SetActive(false);
			_BlackBackground.SetActive(true);
			_gachaSfxUiCtrl.gameObject.SetActive(false);		
			_gachaSfxUiCtrl.Deactivate();
			_gachaKaizinCardUiCtrl.Deactivate();

			HandleClickPremiumGachaBt();
		});
	}
	
	// レスポンス
	private void HandleResPlayGachaEvent(EventArgs eventArgs)
	{
		var resArgs = eventArgs as ClCvEventMgr.ResPlayGachaEventArgs;
		// The response carries the new ticket count, so the labels are rebuilt before the effect
		// starts.
		_curGachaTicketCount = resArgs._gachaTicketCount;
		UpdatePremiumGachaUi();
		_gachaKaizinCardDataCvList = resArgs._kaizinCardDataCvList;
		// Called directly to start the card effect with the new list.
		PremiumGachaIntroSfxUi_DeactivateCb();
		ClientViewConst._soundMgrCtrl.PlayBgmAndStopPrevBgm("bgm_gacha", false);
		CvEventMgr.SendUpdateTopMenuUiEvent();
		// Cleared after the effect starts. SkipBtnDelay reads it half a second later, so the
		// serial skip button stays hidden for single draws.
		_isActiveSerialGacha = false;
	}
	
	private void PremiumGachaIntroSfxUi_DeactivateCb()
	{
		// Only the first card is shown, so the response list must hold at least one entry.
		_gachaKaizinCardUiCtrl.ActivateAndUpdateUi(_gachaKaizinCardDataCvList[0]);
		//レアカードの再生
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_gachaKaizinCardDataCvList[0]._id);
		RarityType rarelityType = KaizinCardDbMgr.GetKaizinCardRarity( kaizinCardDbData.rarityType );
		// SuperRare and SuperRarePlus queue the aide voice 7 seconds later; a skip before then
		// stops it along with every other coroutine.
		if(rarelityType == RarityType.SuperRare || rarelityType == RarityType.SuperRarePlus)
		{
            StartCoroutine(GachaVoiceDelay(7f));
		}
		
		_isActiveGachaAgainBt = false;
		StartCoroutine(SkipBtnDelay(0.5f));
		_gachaSfxUiCtrl.gameObject.SetActive(true);
		// GachaSfxUi_DeactivateCb runs when the effect ends, and GachaSfxUi_StartNextCb enables
		// the again button.
		_gachaSfxUiCtrl.UpdateAndActivate("free_gacha", "Card", _gachaKaizinCardUiCtrl.gameObject, GachaSfxUi_DeactivateCb, GachaSfxUi_StartNextCb);
		_gachaSfxUiCtrl.ResetProxiesColor();
    }
    
    // ガチャ演出終了後処理
	private void GachaSfxUi_DeactivateCb()
	{
		// Returns to idle: hides the skip controls, card views, verify view and overlay texture,
		// drops the result list and resumes the main music.
		_topUserAssetInfoBarUiCtrl.Deactivate();
		_CloseDeckLb.gameObject.SetActive(false);
		_skipBt_Screen.gameObject.SetActive(false);
		_skipBtn.SetActive(false);
		_gachaKaizinCardUiCtrl.Deactivate();
		_serialGachaKaizinCardUiCtrl.Deactivate();
		_serialPremiumVerifyUiCtrl.Deactivate();
		_bindTexture.gameObject.SetActive(false);
		_gachaKaizinCardDataCvList = null;
		ClientViewConst._soundMgrCtrl.PlayBgmAndStopPrevBgm("bgm_main1", true);
		CvEventMgr.SendUpdateTopMenuUiEvent();
		RbResources.Instance.UnloadUnusedAssets();
	}
    
	// 再度ガチャ表示
	private void GachaSfxUi_StartNextCb()
	{
		_isActiveGachaAgainBt = true;
	}
	
	// 連ガチャ確定処理
	public void HandleClickSerialPremiumGachaBt(bool gachaByTicket = false)
	{
		// The argument is overwritten, so the serial request always goes out without a ticket and
		// with the tutorial flag false.
		gachaByTicket = false;
		
		ClCvEventMgr.SendReqSerialPlayGachaEvent(HandleResSerialPlayGachaEvent, new ClCvEventMgr.ReqPlayGachaEventArgs(1, gachaByTicket, false));
	}
	
	// 連ガチャ再度確定処理
	public void HandleSerialGachaAgainBtEvent()
	{
		// 連ガチャはチケットを対象外
		int ecPrice = GetSerialGachaEcPrice();
		string msg = string.Empty;
		msg = CapDbMgr.GetCap("gacha_again_ec", ecPrice.ToString());
		// Before resending, closes the serial effect and card view and unloads the verify view's
		// effects through TotalUnLoadSfx.
		ActivateGachaAgainMsgPopUpUi(msg, delegate()
		{
			Reset();
			_skipBtn.SetActive(false);
			_skipBt_Screen.gameObject.SetActive(false);
			_serialGachaSfxUiCtrl.Deactivate();
			_serialGachaKaizinCardUiCtrl.Deactivate();
			_serialPremiumVerifyUiCtrl.TotalUnLoadSfx();
			_topUserAssetInfoBarUiCtrl.Deactivate();
			HandleClickSerialPremiumGachaBt(false);
		});
	}
	
	// 連ガチャレスポンス
	private void HandleResSerialPlayGachaEvent(EventArgs eventArgs)
	{
		var resArgs = eventArgs as ClCvEventMgr.ResPlayGachaEventArgs;
		_curGachaTicketCount = resArgs._gachaTicketCount;
		UpdatePremiumGachaUi();
		_gachaKaizinCardDataCvList = resArgs._kaizinCardDataCvList;
		_serialPremiumVerifyUiCtrl.UpdateUi(_gachaKaizinCardDataCvList);
		// Needs leaderDbData from the Activate callback for its kaizinType.
		_serialGachaKaizinCardUiCtrl.UpdateData(_gachaKaizinCardDataCvList, leaderDbData.kaizinType);
		// Shrinks the overlay collider to zero width and height; Delay or the screen skip later
		// restores it to 455 by 830.
		_bindTexture.GetComponent<BoxCollider>().size = new Vector3(0, 0, 1);
		SerialPremiumGachaIntroSfxUi_DeactivateCb();
		ClientViewConst._soundMgrCtrl.PlayBgmAndStopPrevBgm("bgm_gacha", false);
		CvEventMgr.SendUpdateTopMenuUiEvent();
		_isActiveSerialGacha = true;
	}
    
    private void SerialPremiumGachaIntroSfxUi_DeactivateCb()
    {
		_bindTexture.GetComponent<BoxCollider>().isTrigger = true;
		
		// Delay fires 11 seconds in, showing the serial skip button and the overlay texture with
		// its full collider. SkipBtnDelay shows the screen skip after 0.5 seconds.
		StartCoroutine(Delay(11f));		
		StartCoroutine(SkipBtnDelay(0.5f));
		_serialGachaKaizinCardUiCtrl.Activate();
		_serialGachaKaizinCardUiCtrl.UpdateUi();
		
		// Only an end callback is passed, and that callback opens the verify view.
		_serialGachaSfxUiCtrl.UpdateAndActivate("gacha3", "Card", _serialGachaKaizinCardUiCtrl.gameObject, SerialPremiumGachaVerifyUi_DeactivateCb);
    }
	
	// 連ガチャ検証
	private void SerialPremiumGachaVerifyUi_DeactivateCb()
	{
		_skipBtn.SetActive(false);
		_skipBt_Screen.gameObject.SetActive(false);
		_serialGachaSfxUiCtrl.Deactivate();
		_serialGachaKaizinCardUiCtrl.Deactivate();
	
		// The verify view takes over and plays its effects with the list it received in the
		// response handler; the local list is then dropped.
		_serialPremiumVerifyUiCtrl.Activate();
		_serialPremiumVerifyUiCtrl.SfxStart();
		_gachaKaizinCardDataCvList = null;
		
		CvEventMgr.SendUpdateTopMenuUiEvent();
	}
	
	// ガチャ再度確認メッセージ
	private void ActivateGachaAgainMsgPopUpUi(string msg, CallbackType successCb)
	{
		// Cancel carries a null callback, so declining runs no code here.
		var btDataList = new List<BtData>();
		btDataList.Add(new BtData("confirm", successCb));
		btDataList.Add(new BtData("cancel", null));
		
		MsgPopUpUiData initData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, btDataList);
		// Uses the immediate popup event, not the queued one used for the first draw confirmation.
		CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(initData));
	}
	
	//エラー
	private void HandleGachaErrorEvent(EventArgs eventArgs)
	{
		// Undoes the effect state of either draw kind and restores the main music. Only the
		// background and the close label are null-checked.
		_serialGachaSfxUiCtrl.Deactivate();
		_serialPremiumVerifyUiCtrl.Deactivate();
		_topUserAssetInfoBarUiCtrl.Deactivate();
		_gachaKaizinCardUiCtrl.Deactivate();
		_gachaKaizinCardDataCvList = null;
		CvEventMgr.SendUpdateTopMenuUiEvent();
		ClientViewConst._soundMgrCtrl.PlayBgmAndStopPrevBgm("bgm_main1", true);
		if(_BlackBackground != null)
		{
			_BlackBackground.SetActive(false);
		}
		if(_CloseDeckLb != null)
		{
			_CloseDeckLb.gameObject.SetActive(false);
		}
		RbResources.Instance.UnloadUnusedAssets();
	}
	
	//エラー
	private void HandleResponseStatusErrorEvent(EventArgs eventArgs)
	{
		// Response status errors get the same cleanup as gacha errors; their event args are not
		// passed on.
		HandleGachaErrorEvent(null);
	}
	
	// スキップボタン（全面）処理
	public void HandleSkipBtnScreen()
	{
		// Jumps the running animation: gacha and gacha2 go to 4 seconds before their end, and
		// gacha3 goes to its end. Example: a 10-second gacha_ani resumes at 6 seconds.
		if(GameObject.Find("gacha(Clone)") != null)
		{
			GameObject.Find("gacha(Clone)").animation["gacha_ani"].time = GameObject.Find("gacha(Clone)").animation["gacha_ani"].length - 4f;
		}
		else if(GameObject.Find("gacha2(Clone)") != null)
		{
			GameObject.Find("gacha2(Clone)").animation["gacha_ani"].time = GameObject.Find("gacha2(Clone)").animation["gacha_ani"].length - 4f;
		}
		else if(GameObject.Find("gacha3(Clone)") != null)
		{
			GameObject.Find("gacha3(Clone)").animation["gacha3_ani"].time = GameObject.Find("gacha3(Clone)").animation["gacha3_ani"].length;
		}
		
		// Restores the full 455 by 830 collider that the serial response had shrunk.
		_bindTexture.GetComponent<BoxCollider>().isTrigger = true;
		_bindTexture.GetComponent<BoxCollider>().size = new Vector3(455f, 830f, 1f);
		
		// An already active serial card view is activated and updated again after the jump.
		if(_serialGachaKaizinCardUiCtrl.IsActive())
		{
			_serialGachaKaizinCardUiCtrl.Activate();
			_serialGachaKaizinCardUiCtrl.UpdateUi();
		}
		
		// Serial draws get the skip button; single draws instead get the top asset bar and the
		// close label, and the black background is hidden.
		if(_isActiveSerialGacha)
		{
			_skipBtn.SetActive(true);
		}
		
		if( !_isActiveSerialGacha)
		{
			_topUserAssetInfoBarUiCtrl.ActivateAndUpdateUi();
			_BlackBackground.SetActive(false);
			_CloseDeckLb.gameObject.SetActive(true);
		}
		_skipBt_Screen.gameObject.SetActive(false);
		// Stops every pending Delay, SkipBtnDelay and GachaVoiceDelay, so none of them runs after
		// a skip.
		StopAllCoroutines();
	}
	
	// スキップボタン処理
	public void HandleSkipBtn()
	{
		// Closes both effect views, so it works for either draw kind, then stops all pending
		// coroutines.
		_gachaSfxUiCtrl.Deactivate();
		_serialGachaSfxUiCtrl.Deactivate();
		_skipBtn.SetActive(false);
		_topUserAssetInfoBarUiCtrl.ActivateAndUpdateUi();
		StopAllCoroutines();
	}
	
	// 連ガチャ検証完了イベント
	private void HandleSerialPremiumVerifyCompleteEvent(EventArgs args)
	{
		// Hides the top asset bar when the verify view reports completion.
		_topUserAssetInfoBarUiCtrl.Deactivate();
	}
	
	// エンパイヤバンク
	public void HandleClickMoveEcShopBt()
	{
		// Opens the shop scene on its EmpireBank tab.
		var moveUiEventArgs = new ShopSceneUiData(UiId.Shop_EmpireBankUi);
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, moveUiEventArgs));
	}
	
	// 引数分１回だけ処理が実行される
	private IEnumerator Delay(float time)
	{
		// After the wait, shows the skip button only for a serial draw, hides the screen skip and
		// shows the overlay texture with the full 455 by 830 trigger collider.
		yield return new WaitForSeconds(time);
		if(_isActiveSerialGacha)
		{
			_skipBtn.SetActive(true);
		}
		_skipBt_Screen.gameObject.SetActive(false);
		_bindTexture.GetComponent<BoxCollider>().isTrigger = true;
		_bindTexture.GetComponent<BoxCollider>().size = new Vector3(455f, 830f, 1f);
		_bindTexture.gameObject.SetActive(true);
	}
	
	private IEnumerator SkipBtnDelay(float time)
	{
		yield return new WaitForSeconds( time);
		// The flag is read after the wait, so it reflects the value set at the end of the response
		// handler.
		if(_isActiveSerialGacha)
		{
			_skipBtn.SetActive(true);
		}
		_skipBt_Screen.gameObject.SetActive(true);
	}
	
		
	private IEnumerator GachaVoiceDelay(float time)
	{
		yield return new WaitForSeconds(time);
		// Plays the first super rare voice of the aide matching the leader's kaizinType, so
		// leaderDbData must already be set.
		AideDbData dbData = AideDbMgr.Instance.GetAideDataDb(leaderDbData.kaizinType);
		ClientViewConst._soundMgrCtrl.PlaySystemVoice(dbData.gachaSuperRare[0].soundDbId);			
	}
	
	public override void DefaultButtonHandler(UiCtrl sender)
	{
		// Only the full-screen skip button is routed here; other senders are ignored.
		if(sender.Equals(_skipBt_Screen))
		{
			HandleSkipBtnScreen();
		}
	}
	
	protected override void InitForTest()
	{
		base.InitForTest();
		
		// ガチャ結果イベント.
		ClCvEventMgr.HandleReqGachaKaizinCardEvent = eventAgs =>
		{
			var kaizinCardDataCv = new KaizinCardDataCv(1, 11000001, false, null);
			ClCvEventMgr.SendResGachaKaizinCardEvent(new ClCvEventMgr.ResGachaKaizinCardEventArgs(kaizinCardDataCv));
		};

		this.Init();
		ActivateAndUpdateAfterMove(null);
	}
}
