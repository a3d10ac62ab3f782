/*
 * Runs a screen where conspiracy points buy either a single card draw or a serial draw of up to
 * ten cards. A button handler sends a request through ClCvEventMgr, and the response callback
 * stores the returned card list and point total in shared fields. It then starts an sfx controller
 * whose end callback hides the visuals, nulls the list and restores the main BGM. Coroutines
 * reveal the skip screen after a delay, and the skip handlers push the running animation to near
 * its end. The _isActiveSerialGacha flag, set by each response, decides whether skipping shows the
 * serial skip button or the point bar; error events hide the same elements the end callbacks do.
 */
using static ClientView;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 陰謀ガチャ用のUIコントローラー.
/// </summary>
public class ConspiracyGachaUiCtrl : UiCtrl
{
	/// <summary>
	/// ガチャのサウンドを制御するコントローラー.
	/// </summary>
	public SfxUiCtrl _gachaSfxUiCtrl;
	/// <summary>
	/// シリアルガチャのサウンドを制御するコントローラー.
	/// </summary>
	public SfxUiCtrl _serialGachaSfxUiCtrl;
	/// <summary>
	/// テクスチャをバインドしているオブジェクトのコンポーネント.
	/// </summary>
	public UITexture _bindTexture;
	/// <summary>
	/// スキップボタンのプレハブ.
	/// </summary>
	public UIImageButton _skipBtn;
	/// <summary>
	/// スキップボタンを認識する用の黒い幕(Screen).
	/// </summary>
	public SimpleButtonCtrl _skipBt_Screen;
	
	/// <summary>
	/// 黒い幕を管理しているオブジェクト.
	/// </summary>
	public GameObject _BlackBackground;
	/// <summary>
	/// デッキを閉じるボタンのオブジェクト.
	/// </summary>
	public GameObject _CloseDeckLb;

	/// <summary>
	/// 通常のガシャカでのControll.
	/// </summary>
	public GachaKaizinCardUiCtrl _gachaKaizinCardUiCtrl;
	/// <summary>
	/// シリアルガチャ用の回すコントローラー.
	/// </summary>
	public SerialGachaKaizinCardUiCtrl _serialGachaKaizinCardUiCtrl;
	/// <summary>
	/// 獲得カード確認用のコントローラー.
	/// </summary>
	public SerialGachaVerifyUiCtrl _serialGachaVerifyUiCtrl;
	
	/// <summary>
	/// 陰謀ガチャボタンの陰謀Pのラベル.
	/// </summary>
	public UILabel _conspiracyGachaLb;
	/// <summary>
	/// シリアルガチャボタンの陰謀Pのラベル.
	/// </summary>
	public UILabel _serialConspiracyGachaLb;
	
	/// <summary>
	/// 陰謀Pバー.
	/// </summary>
	public GameObject _ConPointBar;
	/// <summary>
	/// 陰謀ポイント上部メニュー用 陰謀ポイントの値ラベル.
	/// </summary>
	public UILabel _TopConPointNumberLb;
	/// <summary>
	/// 陰謀ポイント空き枠専用 陰謀ポイントの値ラベル.
	/// </summary>
	public UILabel _conPointNumberLb;
	/// <summary>
	/// シリアルガチャボタンのテクスチャー.
	/// </summary>
	public UITexture _serialConspiracyGachaTx;

	public GameObject _freeGachaUiGo;
	/// <summary>
	/// Filled asynchronously by the leader-data response requested in Activate; the serial response
	/// and GachaVoiceDelay read its kaizinType, so it must be set before those run.
	/// </summary>
	private LeaderDbData leaderDbData;
	
	/// <summary>
	/// Cards from the latest draw response; replaced by each response, set to null by the end
	/// callbacks and the error handler, which is why Reset checks for null before clearing.
	/// </summary>
	private List<KaizinCardDataCv> _gachaKaizinCardDataCvList = new List<KaizinCardDataCv>();

	/// <summary>
	/// 陰謀ポイント現在数.
	/// </summary>
	private int _curConspiracyPoint;
	/// <summary>
	/// 陰謀ポイント最大値.
	/// </summary>
	private int _maxConPoint;
	
	/// <summary>
	/// Set false by the single-draw response and true by the serial one; HandleSkipBtnScreen, Delay
	/// and SkipBtnDelay branch on it.
	/// </summary>
	private bool _isActiveSerialGacha;
	/// <summary>
	/// Becomes true only when the single-draw sfx calls GachaSfxUi_StartNextCb; until then the
	/// again button is ignored.
	/// </summary>
	private bool _isActiveGachaAgainBt;	

	
	#region 初期化関連.
	
	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name='initData'>初期化データ.</param>
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		
		_uiId = UiId.Gacha_ConspiracyGachaUi;

		// Both card controllers are initialised here because the response handlers later feed them
		// card data without initialising them.
		_gachaKaizinCardUiCtrl.Init();
		_serialGachaKaizinCardUiCtrl.Init();
		SpriteLoader.LoadSprite(_serialConspiracyGachaTx, ResourcesDbMgr.GetPath("img_free_gacha"));
	}
	
	/// <summary>
	/// イベントハンドラを初期化する.
	/// </summary>
	protected override void InitEventHandler()
	{
		base.InitEventHandler();
		// These handlers are assigned with '=' rather than added, so each replaces whatever
		// handler the slot held before.
		CvEventMgr.HandleSerialPremiumVerifyCompleteEvent = HandleSerialPremiumVerifyCompleteEvent;
		CvEventMgr.HandleGachaErrorEvent = HandleGachaErrorEvent;
		ClCvEventMgr.HandleResponseStatusErrorEvent = HandleResponseStatusErrorEvent;
	}
	
	/// <summary>
	/// イベントハンドラの登録を解除する.
	/// </summary>
	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();
	}
	
	/// <summary>
	/// UIを移動状態から有効状態にし、データの更新を行う.
	/// </summary>
	/// <param name='initData'>状態に遷移するにあたる追加データ.</param>
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);
		
		// PreUpdateUi hides every draw-effect element first, so reopening the screen shows no
		// leftover card or skip overlay before UpdateUi refreshes the values.
		PreUpdateUi();
		UpdateUi();
	}
	
	/// <summary>
	/// UIを有効にする.
	/// </summary>
	public override void Activate()
	{
		base.Activate();
		// The leader request is asynchronous; leaderDbData stays unset until this callback runs.
		ClCvEventMgr.SendReqLeaderDataCvEvent(null, resEventArgs =>
		                                      {
			var args = resEventArgs as ClCvEventMgr.ResLeaderDataCvEventArgs;
			var leaderDataCv = args._leaderDataCv;
			leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(leaderDataCv._leaderId);
		});
		_gachaKaizinCardUiCtrl.Deactivate();
		_ConPointBar.SetActive(false);
		// Runs after the card controller is hidden, so assets used only by a previous draw can be
		// released.
		RbResources.Instance.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// UIを無効にする.
	/// </summary>
	public override void Deactivate()
	{
		base.Deactivate();
		
		// Deactivation also runs Uninit after the base class has finished its own deactivation.
		Uninit();
	}
	#endregion
	
	#region 更新関連.
	/// <summary>
	/// ショップガチャ画面のボタンを更新する.
	/// </summary>
	public void ShopGachaBtnUpdate()
	{
		// The single-draw label is built with 100, the same amount CheckSerialConspiracyNum
		// divides points by.
		_conspiracyGachaLb.text = CapDbMgr.GetCap("conspiracy_gacha_bt_name", 100);
		
		int num = CheckSerialConspiracyNum();
		// With 350 points num is 3 and the label shows 3; with 150 points num is 1 and the caption
		// gets an empty string instead of a count.
		if (num <= 1)
		{
			_serialConspiracyGachaLb.text = CapDbMgr.GetCap("serialconspiracy_gacha_bt_name", string.Empty);
		}
		else
		{
			_serialConspiracyGachaLb.text = CapDbMgr.GetCap("serialconspiracy_gacha_bt_name", num);
		}
	}
	
	/// <summary>
	/// ガシャ演出開始前にUI要素を更新する.
	/// </summary>
	private void PreUpdateUi()
	{
		_CloseDeckLb.gameObject.SetActive(false);           // デッキを閉じるボタンを不可視化.
		_BlackBackground.SetActive(false);                  // 黒い幕を不可視化.
		_gachaSfxUiCtrl.gameObject.SetActive(false);
		
		_serialGachaVerifyUiCtrl.gameObject.SetActive(false);
		_serialGachaSfxUiCtrl.gameObject.SetActive(false);
		_serialGachaKaizinCardUiCtrl.gameObject.SetActive(false);
		_bindTexture.gameObject.SetActive(false);       // バインドしているオブジェクトを不可視化
		_skipBt_Screen.gameObject.SetActive(false);
		_skipBtn.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 全てのUI要素を更新する.
	/// </summary>
	private void UpdateUi()
	{
		// 陰謀ポイント数を更新.　ConstではClCtrlから直接取得に変更.
		_curConspiracyPoint = ClCvCommonInterface.Instance._clCtrl.GetConspiracyPoint();  // コンスピラシーポイント取得.
		// Both values must be read before ShopGachaBtnUpdate and UpdateCurrentConPoint, which
		// format them into labels.
		_maxConPoint = ClCvCommonInterface.Instance._clCtrl.GetMaxConspiracyPoint();
		
		ShopGachaBtnUpdate();
		UpdateCurrentConPoint();
	}
	/// <summary>
	/// 現在の陰謀ポイントを更新する.
	/// </summary>
	private void UpdateCurrentConPoint()
	{
		// 陰謀Pを更新.
		string conPointStr = CapDbMgr.GetCap(
			"string_slash_string", _curConspiracyPoint.ToString(), _maxConPoint.ToString());
		// The current/max text goes to both the free-slot label and the top menu label so the two
		// stay in step.
		_conPointNumberLb.gameObject.SetActive(true);
		_conPointNumberLb.text = conPointStr;
		_TopConPointNumberLb.text = conPointStr;
	}
	#endregion
	
	#region リセット関連.
	
	/// <summary>
	/// リセット処理.
	/// </summary>
	public override void Reset()
	{
		base.Reset();
		
		if (_gachaKaizinCardDataCvList != null)
		{
			_gachaKaizinCardDataCvList.Clear();
		}
	}
	#endregion
	
	
	#region イベントハンドラ関連.
	
	/// <summary>
	/// エスケープキー押下のイベントハンドラ.
	/// </summary>
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();
		
		// Escape returns home only when neither sfx controller nor the verify view is active, so
		// it cannot leave in the middle of a draw animation.
		if (GetRootUiCtrl().CanMoveUiByEscapeKey() &&
			_gachaSfxUiCtrl.IsActive() == false && 
			_serialGachaSfxUiCtrl.IsActive() == false && 
			_serialGachaVerifyUiCtrl.IsActive() == false )
		{
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi));
		}
	}

	#region 陰謀ガチャ関連.
	/// <summary>
	/// 陰謀ガチャを選択した時.
	/// </summary>
	public void HandleClickConspiracyGachaBt()
	{	
		// The response is delivered to HandleResConspiracyGachaEvent.
		ClCvEventMgr.SendReqConspiracyGachaEvent(HandleResConspiracyGachaEvent, null);
	}

	/// <summary>
	/// もう一回抽選するボタンのイベントハンドラ.
	/// </summary>
	public void HandleGachaAgainBtEvent()
	{
		if (_isActiveGachaAgainBt == false)
		{
			return;
		}

		string msg = CapDbMgr.GetCap("gacha_again_conspiracy",100);
		// On confirm the previous draw's list, deck button, point label and effects are cleared
		// before the new request, with the black curtain up; cancel does nothing.
		ActivateGachaAgainMsgPopUpUi(msg, () =>
		                             {
			Reset();

			_CloseDeckLb.gameObject.SetActive(false);	// デッキを閉じるボタンを不可視化.
			_conPointNumberLb.gameObject.SetActive(false);

			_BlackBackground.SetActive(true);			// 黒い幕.
			
			_gachaSfxUiCtrl.Deactivate();
			_gachaKaizinCardUiCtrl.Deactivate();
			
			HandleClickConspiracyGachaBt();
		});
	}
	
	/// <summary>
	/// ガチャ実行結果の受け取り.
	/// </summary>
	/// <param name='eventArgs'>ガチャ実行結果.</param>
	private void HandleResConspiracyGachaEvent(System.EventArgs eventArgs)
	{
		var args = eventArgs as ClCvEventMgr.ResConspiracyGachaEventArgs;
		// Only the button labels are refreshed from this value here; the point labels are updated
		// when the animation is skipped.
		_curConspiracyPoint = args._conspiracyPoint;
		_gachaKaizinCardDataCvList = args._kaizinCardDataCvList;
		
		// Called directly rather than as a callback; it reads element 0, so the response list must
		// hold at least one card.
		FreeGachaIntroSfxUi_DeactivateCb();
		//クライアントにちゃんとしたの演出のBgm入れる
		ClientViewConst._soundMgrCtrl.PlayBgmAndStopPrevBgm("bgm_gacha");
		
		// トップメニューを更新（所有虹P等）.
		CvEventMgr.SendUpdateTopMenuUiEvent();
		
		// トップ画面の陰謀ポイントを更新.
		ShopGachaBtnUpdate();
		
		_isActiveSerialGacha = false;
	}
	
	/// <summary>
	/// ガシャ演出Sfx1非アクティブ状態イベントハンドラ.
	/// </summary>
	private void FreeGachaIntroSfxUi_DeactivateCb()
	{
		// ガシャSfx2開始.
		// カードテクスチャの適用.
		_gachaKaizinCardUiCtrl.ActivateAndUpdateUi(_gachaKaizinCardDataCvList[0]);
		
		// スキップボタンを用意
		StartCoroutine(SkipBtnDelay(0.5f));
		
		// The sfx receives the card object plus two callbacks: GachaSfxUi_DeactivateCb ends the
		// flow and GachaSfxUi_StartNextCb enables the again button.
		_gachaSfxUiCtrl.gameObject.SetActive(true);
		_gachaSfxUiCtrl.UpdateAndActivate("gacha", "Card",
		                                  _gachaKaizinCardUiCtrl.gameObject, GachaSfxUi_DeactivateCb, 
		                                  GachaSfxUi_StartNextCb);
		
		_gachaSfxUiCtrl.ResetProxiesColor();
		
		_TopConPointNumberLb.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// ガシャ演出2非アクティブ状態イベントハンドラ.
	/// </summary>
	private void GachaSfxUi_DeactivateCb()
	{
		// End of the single-draw flow: every draw element is hidden, the list is nulled and the
		// main BGM resumes.
		_ConPointBar.SetActive(false);
		
		_CloseDeckLb.gameObject.SetActive(false);
		_skipBt_Screen.gameObject.SetActive(false);
		_skipBtn.gameObject.SetActive(false);
		_gachaKaizinCardUiCtrl.Deactivate();

		_serialGachaKaizinCardUiCtrl.Deactivate();
		_serialGachaVerifyUiCtrl.Deactivate();

		_bindTexture.gameObject.SetActive(false);
		
		// Nulling the list means only a new response can supply cards.
		_gachaKaizinCardDataCvList = null;
		
		//クライアントにちゃんとしたの演出のBgm入れる
		ClientViewConst._soundMgrCtrl.PlayBgmAndStopPrevBgm("bgm_main1", true);
		
		// トップメニューを更新（所有虹P等）.
		CvEventMgr.SendUpdateTopMenuUiEvent();
		RbResources.Instance.UnloadUnusedAssets();
	}

	/// <summary>
	/// Passed to the single-draw sfx as its start-next callback.
	/// </summary>
	private void GachaSfxUi_StartNextCb()
	{
		_isActiveGachaAgainBt = true;
	}

	#endregion
	#region シリアル陰謀ガチャ関係.
	/// <summary>
	/// The request is sent without a confirmation screen; HandleResSerialConspiracyGachaEvent
	/// starts the effects when the response arrives.
	/// </summary>
	public void HandleClickSerialConspiracyGachaBt()
	{	
		// 確認画面を表示せずに直接リクエストに移行したのち、Response受取時にSfxのアクティベートを行う
		ClCvEventMgr.SendReqSerialConspiracyGachaEvent(
			HandleResSerialConspiracyGachaEvent);
	}

	public void HandleSerialGachaAgainBtEvent()
	{
		// Unlike the single-draw version, this has no _isActiveGachaAgainBt guard.
		string msg = CapDbMgr.GetCap("gacha_again_conspiracy_serial");
		ActivateGachaAgainMsgPopUpUi(msg, () =>
		                             {
			Reset();
			_skipBtn.gameObject.SetActive(false);
			_skipBt_Screen.gameObject.SetActive(false);
			_serialGachaSfxUiCtrl.Deactivate();
			_serialGachaKaizinCardUiCtrl.Deactivate();
			// The verify view releases its effects before the next request replaces its cards.
			_serialGachaVerifyUiCtrl.TotalUnLoadSfx();
			HandleClickSerialConspiracyGachaBt();
		});
	}

	private void HandleResSerialConspiracyGachaEvent(System.EventArgs eventArgs)
	{
		var args = eventArgs as ClCvEventMgr.ResConspiracyGachaEventArgs;
		_curConspiracyPoint = args._conspiracyPoint;
		// Here the point labels and bar are updated immediately, unlike the single-draw path.
		UpdateCurrentConPoint();
		_ConPointBar.SetActive(true);

		_gachaKaizinCardDataCvList = args._kaizinCardDataCvList;
		
		// シリアルガチャカード描画
		_serialGachaKaizinCardUiCtrl.UpdateData(_gachaKaizinCardDataCvList, leaderDbData.kaizinType);

		// カードのcolliderを初期化
		_bindTexture.GetComponent<BoxCollider>().size = new Vector3(0, 0, 1);
		
		// 最初のエフェクト表示部分について.
		SerialFreeGachaIntroSfxUi_DeactivateCb();
		
		//クライアントにちゃんとしたの演出のBgm入れる
		ClientViewConst._soundMgrCtrl.PlayBgmAndStopPrevBgm("bgm_gacha");
		// The verify view gets the same list now so it is ready when the serial sfx ends.
		_serialGachaVerifyUiCtrl.UpdateUi(_gachaKaizinCardDataCvList);
		// トップメニューを更新（所有虹P等）.
		CvEventMgr.SendUpdateTopMenuUiEvent();
		
		ShopGachaBtnUpdate();
		
		// Set last, after the effects have started, so the skip coroutines queued above see true
		// when they fire.
		_isActiveSerialGacha = true;
	}

	private void SerialFreeGachaIntroSfxUi_DeactivateCb()
	{
		// Two coroutines start here: after 0.5 s the skip screen appears, and after 11 s Delay
		// enlarges the card collider and shows the bound texture.
		_bindTexture.GetComponent<BoxCollider>().isTrigger = true;
		
		StartCoroutine(Delay(11f));
		StartCoroutine(SkipBtnDelay(0.5f));
		
		// ガシャSfx2開始.
		
		_serialGachaKaizinCardUiCtrl.Activate();
		
		_serialGachaKaizinCardUiCtrl.UpdateUi();
		
		// No start-next callback is given, so the serial flow never changes _isActiveGachaAgainBt.
		_serialGachaSfxUiCtrl.UpdateAndActivate("gacha", "Card", 
		                                        _serialGachaKaizinCardUiCtrl.gameObject, SerialFreeGachaVerifyUi_DeactivateCb, null);
	}
	
	/// <summary>
	/// （シリアル陰謀ガチャ）3D画面のアクティブ終了時の動作.
	/// </summary>
	private void SerialFreeGachaVerifyUi_DeactivateCb()
	{
		_skipBtn.gameObject.SetActive(false);
		_skipBt_Screen.gameObject.SetActive(false);
		
		_serialGachaSfxUiCtrl.Deactivate();
		_serialGachaKaizinCardUiCtrl.Deactivate();
		
		
		// The verify view and its 3D animation start only when the draw returned cards; the list
		// is nulled either way.
		if (_gachaKaizinCardDataCvList.Count > 0)
		{
			
			_serialGachaVerifyUiCtrl.Activate();
			// シリアルの3Dプレハブのアニメを起動
			_serialGachaVerifyUiCtrl.SfxStart();
		}
		
		_gachaKaizinCardDataCvList = null;
		
		// トップメニューを更新（所有虹P等）.
		CvEventMgr.SendUpdateTopMenuUiEvent();	
	}

	#endregion 
	/// <summary>
	/// もう一回抽選するボタンのポップアップ用ヘルパ.
	/// </summary>
	/// <param name='msg'>ポップアップメッセージ.</param>
	/// <param name='successCb'>成功ボタン押下時のコールバック.</param>
	private void ActivateGachaAgainMsgPopUpUi(string msg, CallbackType successCb)
	{
		// Only the confirm button carries the callback; cancel and a touch outside just close the
		// popup.
		List<BtData> buttons = new List<BtData>();
		buttons.Add(new BtData("confirm", successCb));
		buttons.Add(new BtData("cancel"));
		MsgPopUpUiData data = new MsgPopUpUiData(
			UiId.PopUpUi_Msg, msg, buttons, MsgPopUpUiType.CloseByTouch);
		CvEventMgr.SendActivatePopUpEvent(
			new CvEventMgr.ActivatePopUpEventArgs(data));
	}

	#region エラーハンドラ
	/// <summary>
	/// Resets both the single and serial flows, because the error event does not say which one
	/// failed.
	/// </summary>
	private void HandleGachaErrorEvent(System.EventArgs eventArgs)
	{
		_serialGachaSfxUiCtrl.Deactivate();
		_serialGachaVerifyUiCtrl.Deactivate();

		if (_ConPointBar != null)
		{
			_ConPointBar.SetActive(false);
		}
		
		_gachaKaizinCardUiCtrl.Deactivate();
		_gachaKaizinCardDataCvList = null;
		CvEventMgr.SendUpdateTopMenuUiEvent();
		ClientViewConst._soundMgrCtrl.PlayBgmAndStopPrevBgm("bgm_main1", true);
		if (_BlackBackground != null)
		{
			_BlackBackground.SetActive(false);          // 黒い幕を不可視化.
			// The point label is shown again only inside the _BlackBackground check.
			_conPointNumberLb.gameObject.SetActive(true);
		}
		if (_CloseDeckLb != null)
		{
			_CloseDeckLb.gameObject.SetActive(false);
		}
		RbResources.Instance.UnloadUnusedAssets();
	}

	private void HandleResponseStatusErrorEvent(System.EventArgs eventArgs)
	{
		// Passes null, which HandleGachaErrorEvent never reads.
		HandleGachaErrorEvent(null);
	}
	#endregion
	#region ガチャ演出スキップ
	/// <summary>
	/// ガチャ演出のスキップボタン.
	/// </summary>
	public void HandleSkipBtnScreen()
	{
		// スキップボタンを不可視化、演出のアニメを飛ばす
		
		// animationを無理やり進める.
		if (GameObject.Find("gacha(Clone)") != null) 
		{
			// The gacha and gacha2 instances are pushed to 4 seconds before the end of gacha_ani;
			// gacha3 is pushed to the full length of gacha3_ani.
			GameObject.Find("gacha(Clone)").animation["gacha_ani"].time =
				GameObject.Find("gacha(Clone)").animation["gacha_ani"].length - 4.000f;
		}
		else if(GameObject.Find("gacha2(Clone)") != null)
		{
			GameObject.Find("gacha2(Clone)").animation["gacha_ani"].time =
				GameObject.Find("gacha2(Clone)").animation["gacha_ani"].length - 4.000f;
		}
		else if(GameObject.Find("gacha3(Clone)") != null)
		{
			Debug.Log(GameObject.Find("gacha3(Clone)").animation.name);
			GameObject.Find("gacha3(Clone)").animation["gacha3_ani"].time =
				GameObject.Find("gacha3(Clone)").animation["gacha3_ani"].length;;
		}
		
		// カードのcolliderを更新
		_bindTexture.GetComponent<BoxCollider>().isTrigger = true;
		// Same collider trigger and 455 by 830 size that Delay applies, so skipping reaches the
		// card state the 11 s wait would have produced.
		_bindTexture.GetComponent<BoxCollider>().size = new Vector3(455, 830, 1);
		
		// スキップを押された時にシリアルガチャカードが表示してた場合の処理
		if(_serialGachaKaizinCardUiCtrl.IsActive())
		{
			// If serial cards were showing, they are redrawn after the animation jump.
			_serialGachaKaizinCardUiCtrl.Activate();
			_serialGachaKaizinCardUiCtrl.UpdateUi();
		}
		
		// シリアルの場合はスキップボタンを表示
		if(_isActiveSerialGacha)
		{
			_skipBtn.gameObject.SetActive(true);
		}
		
		// 通常ガチャの場合は陰謀P表示
		if(!_isActiveSerialGacha)
		{
			// Single draw only: points, bar and deck-close button appear and the curtain is
			// lifted.
			UpdateCurrentConPoint();
			_ConPointBar.SetActive(true);
			_BlackBackground.SetActive(false);
			// デッキを閉じるボタンを可視化
			_CloseDeckLb.gameObject.SetActive(true);
		}

		_skipBt_Screen.gameObject.SetActive(false);

		// Cancels pending Delay and SkipBtnDelay runs so they cannot show the skip screen again
		// afterwards.
		StopAllCoroutines();
	}

	public void HandleSkipBtn()
	{
		// Stops both effect controllers, since this button can be pressed during either flow.
		_gachaSfxUiCtrl.Deactivate();
		_serialGachaSfxUiCtrl.Deactivate();

		_skipBtn.gameObject.SetActive(false);
		StopAllCoroutines();
	}
	#endregion


	/// <summary>
	/// シリアル陰謀ガチャの完了時.
	/// </summary>
	/// <param name="args">Arguments.</param>
	private void HandleSerialPremiumVerifyCompleteEvent (System.EventArgs args)
	{
		// 最初のhide表示を削除.
		if (_ConPointBar != null)
		{
			// Hides the point bar that the serial response showed.
			_ConPointBar.SetActive(false);
		}
	}
	
	/// <summary>
	/// After the wait it does what a skip does to the collider, hides the skip screen, and shows
	/// the bound texture; the serial skip button appears only for a serial draw.
	/// </summary>
	IEnumerator Delay(float time)
	{
		yield return new WaitForSeconds(time);
		if(_isActiveSerialGacha)
		{
			_skipBtn.gameObject.SetActive(true);
		}
		_skipBt_Screen.gameObject.SetActive(false);
		
		// カードのcolliderを更新
		_bindTexture.GetComponent<BoxCollider>().isTrigger = true;
		_bindTexture.GetComponent<BoxCollider>().size = new Vector3(455, 830, 1);
		
		_bindTexture.gameObject.SetActive(true);

	}
	/// <summary>
	/// After the wait the skip screen appears, plus the skip button for a serial draw.
	/// </summary>
	IEnumerator SkipBtnDelay(float time)
	{
		yield return new WaitForSeconds(time);
		if(_isActiveSerialGacha)
		{
			_skipBtn.gameObject.SetActive(true);
		}
		
		_skipBt_Screen.gameObject.SetActive(true);
	}

	/// <summary>
	/// Plays the first gachaSuperRare voice of the aide matching the leader's kaizinType;
	/// leaderDbData must already be set.
	/// </summary>
	IEnumerator GachaVoiceDelay(float time)
	{
		yield return new WaitForSeconds(time);
		AideDbData dbData = AideDbMgr.Instance.GetAideDataDb(leaderDbData.kaizinType);
		ClientViewConst._soundMgrCtrl.PlaySystemVoice(dbData.gachaSuperRare[0].soundDbId);
	}
	
	public override void DefaultButtonHandler(UiCtrl sender)
	{
		// Only the skip screen is routed here; other senders are ignored.
		if(sender.Equals(_skipBt_Screen))
		{
			HandleSkipBtnScreen();
		}
	}
	/// <summary>
	/// 格納可能カード枠数を確認するメソッド.
	/// </summary>
	private int CheckEmptyKaizinCardCount()
	{
		int emptyFrame = -1;
		int nowS = ClCvCommonInterface.Instance._clCtrl.GetKaizinCardCount();
		int maxS = ClCvCommonInterface.Instance._clCtrl.GetMaxKaizinCardCount();
		
		// 空き枠計算
		emptyFrame = maxS - nowS;
		
		return emptyFrame;
	}
	
	/// <summary>
	/// シリアル陰謀ガチャを何回引くべきかを判定する.
	/// </summary>
	private int CheckSerialConspiracyNum()
	{
		int serialNum = -1;

		// Integer division: 350 points gives 3, 1250 gives 12 and is capped to 10, 50 gives 0.
		serialNum = _curConspiracyPoint / 100;
		if (serialNum > 10)
		{
			serialNum = 10;
		}
		
		return serialNum;
	}

	//--------------------------------------------------------------------
	/// <summary>
	/// Checks the enable serial conspiracy gacha.
	/// </summary>
	/// <returns><c>true</c>, if enable serial conspiracy gacha was checked, <c>false</c> otherwise.</returns>
	public bool CheckEnableSerialConspiracyGacha()
	{
		bool isEnable = false;
		
		int serialNum = CheckSerialConspiracyNum();
		int emptyNum = CheckEmptyKaizinCardCount();

		// Each failure opens an error popup as a side effect. With 500 points and 3 free slots, 5
		// > 3 gives OverMaxKaizinCard.
		if (serialNum <= 0)
		{
			ClientViewFunc.ActivateErrorPopUpUi(ErrorDefine.NOT_ENOUGH_CONSPIRACYPOINT);
			isEnable = false;
		}
		else if (emptyNum < serialNum)
		{
			ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.OverMaxKaizinCard);
			isEnable = false;
		}
		else
		{
			isEnable = true;
		}
		
		return isEnable;
	}
	
	#endregion


	#region テスト関連.
	/// <summary>
	/// テスト用の初期化.
	/// </summary>
	protected override void InitForTest()
	{
		base.InitForTest();
		
		// The test replaces the card request handler so it answers at once with one fixed card.
		ClCvEventMgr.HandleReqGachaKaizinCardEvent = 
				eventAgs =>
				{
					ClCvEventMgr.SendResGachaKaizinCardEvent(new ClCvEventMgr.ResGachaKaizinCardEventArgs(
						new KaizinCardDataCv(1, 11000001, false, null, 0, 0, 0, 0, false, SupporterType.None, null, KaizinCardLockType.None)));
					
				};
		
		// Init followed by ActivateAndUpdateAfterMove follows the same order the screen goes
		// through when it is opened normally.
		Init();
		
		ActivateAndUpdateAfterMove(null);
	}
	#endregion
	
	
}
