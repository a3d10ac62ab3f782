/*
 * Runs the mission screen built around a slot machine. On entry it prepares the slot UI,
 * background, raid notice and beginner badge, then requests the mission's data and redraws itself
 * each time that data arrives. Each response goes through UpdateUi, which keeps the previous
 * snapshot so it can detect a clear, decide whether the player can still afford a spin, animate
 * progress and coin changes, and refresh labels. Most outcomes are queued as pop-ups through
 * CvEventMgr, and callbacks chain them toward the reward calculation or an exit to mission
 * selection. Init must run before the first data response, because the update path uses the
 * background changer and buff icons that Init creates.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 冒険ミッションの画面制御クラス。
/// </summary>
public class MissionUiCtrl : SceneUiCtrl
{
	//================================================================================
	// データメンバ
	//================================================================================
	// ユーザー操作可能.
	public SlotMachUiCtrl _cmUiCtrl;
	public GameObject MissionDescLb;

	public UITexture _missionBgTx;
	public UITexture _missionBgOverlayTx;
	public GameObject _stopSfxBt;
	public GameObject _missionStartSfxUi;
	/// <summary>
	/// Coin counter for the mission. UpdateAcquiredItemUi, DecreaseCoin and the after-spin handler
	/// set its number or wind it toward the current coin value.
	/// </summary>
	public SfxDigitBoard _acquiredCoinBoard;
	public UILabel _AcquiredKaizinCardCountLb;
	public UILabel _AcquiredPartsCardCountLb;
	public UILabel _AcquiredDnaCountLb;

	/// <summary>
	/// Latest mission data snapshot. UpdateUi replaces it with a copy of each response, and change
	/// detection compares against the copy it replaces. It is null until the first response arrives
	/// and again after Reset.
	/// </summary>
	private MissionDataCv _missionDataCv;
	/// <summary>
	/// Screen data received on entry. The previous screen id, battle result and mission id read
	/// from it decide which messages, effects and requests appear.
	/// </summary>
	public MissionUiData _missionUiData;
	private List<long> _oldMissionBgIdList = new List<long>();
	private BgImgChanger _bgImgChanger;

    // BGM..
    public List<BgSubSoundData> _bgSubSoundList = new List<BgSubSoundData>();
    public List<AudioClip> _effectSoundList = new List<AudioClip>();

	public BuffItemIconsUiCtrl _buffItemIconsUiCtrl { get; private set; }

	// 画面効果.
	public Transform centerAnchorTransform;

	// 頭上吹き出し.
	public CmResultUiCtrl _CmResultUiCtrl;
	public SpecialActionNameUiCtrl _BattleResultMsgUiCtrl;

	// BG演出.
	public bool _isBgSfxEnabled;
	/// <summary>
	/// Effect id loaded on each spin button press; HandleClickCmSpinBtEvent skips loading when this
	/// equals string.Empty.
	/// </summary>
	public string _advanceSfxId;

	// レイド通知.
	public bool _receivedRaidPush = false;
	public RaidNoticeUiCtrl _RaidNoticeUiCtrl;

	// エナジー消費.
	public ParticleSystem _ConsumeEnergyParticle;

    // ビギナー表示.
    public BeginnerUiCtrl _BeginnerUiCtrl;

	// バフ.
	public PrefabSlot _missionBuffItemIconsUiPs;
	/// <summary>
	/// Stays false until the mission-start effect finishes. Until then, UpdateUi refreshes the coin
	/// and card counters only when the screen was entered from a battle screen.
	/// </summary>
	private bool _canUpdateAcquiredItemUi = false;
	/// <summary>
	/// True from screen entry until the first fail check has run. It lets that first check raise
	/// the fail pop-up even when the last event was an AcdBattle.
	/// </summary>
	private bool _isCheckFailedAfterActivate = false;

	/// <summary>
	/// Sign effect loaded when a background effect starts with a slot pattern; StopBgSfx unloads
	/// it.
	/// </summary>
	private SfxContainer _signStartSfx02;
	/// <summary>
	/// Effect loaded on each spin and unloaded when all reels stop or the screen deactivates.
	/// </summary>
	private SfxContainer _advanceEffect;

	// コレクションイベント.
	public CollectionEventUiCtrl _CollectionEventUiCtrl;


	//================================================================================
	// メソッド
	//================================================================================
	/// <summary>
	/// Awake()です。
	/// </summary>
	private void Awake()
	{
		AwakeUi(UiId.MissionUi);

		// ギミックを実行.
		GimmickFacility gimmickFacility = GetComponent< GimmickFacility >();
		GimmickManager gimmickManager = GimmickManager.instance;
		// The manager is set up for this object's GimmickFacility before the MissionStart action
		// fires, so the action runs against this screen's facility.
		gimmickManager.InitializeForMission( gimmickFacility
										   , 0
										   , false
										   , 0
										   , 0.0f );
		gimmickManager.DoAction( GimmickAction.MissionStart );
	}

	/// <summary>
	/// OnDestroy()です。
	/// </summary>
	private void OnDestroy()
	{
	}
	
	/// <summary>
	/// 毎フレームのUIの頻度処理を更新します。
	/// </summary>
	protected override void UpdateUiPerTick()
	{
		base.UpdateUiPerTick();
	}

	/// <summary>
	/// UIの初期化処理を行ないます。
	/// </summary>
	/// <param name="initData">UI初期化データ。</param>
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		// CM.
		_cmUiCtrl.Init();

		// BG画像変更役を作成.
		_bgImgChanger = new BgImgChanger();
		// The changer is bound to both background textures here. CheckAndChangeMissionBg uses it
		// on every data update, so Init has to run before the first response.
		_bgImgChanger.Init(_missionBgTx, _missionBgOverlayTx);

		// ごっそり減る演出.
		_ConsumeEnergyParticle.Stop();

		// バフ.
		_buffItemIconsUiCtrl = _missionBuffItemIconsUiPs._go.GetComponent<BuffItemIconsUiCtrl>();
		// This controller comes from the object held by the prefab slot. The normal-items response
		// requested in ActivateAndUpdateAfterMove later fills it.
		_buffItemIconsUiCtrl.Init();
	}

	/// <summary>
	/// UI用のイベント追加処理を行ないます。
	/// サブクラスで継承して使用します。
	/// </summary>
	protected override void InitEventHandler()
	{
		base.InitEventHandler();

		// Each handler is assigned with '=', so it replaces whatever the manager held before. Only
		// the push handler is added with '+=', and it is the one UninitEventHandler removes.
		ClCvEventMgr.HandleResMissionDataCvEvent         = new EventHandlerWithArgs(HandleResMissionDataCvEvent);
		ClCvEventMgr.HandleSendSetActiveSignEvent        = new EventHandlerWithArgs(HandleSendSetActiveSignEvent);
		ClCvEventMgr.HandleActivateMissionEvent          = new EventHandlerWithArgs(HandleActivateMissionEvent);
		ClCvEventMgr.HandleReqFriendToEncounterEvent     = new EventHandlerWithArgs(HandleReqFriendToEncounterEvent);
		ClCvEventMgr.HandleNetworkErrorEvent             = new EventHandlerWithArgs(HandleNetworkErrorEvent);
		CvEventMgr.HandleUpdateMissionUiEvent            = new EventHandlerWithArgs(HandleUpdateMissionUiEvent);
		CvEventMgr.HandleClickCalAndExitMissionBtEvent   = new EventHandlerWithArgs(HandleClickCalAndExitMissionBtEvent);
		CvEventMgr.HandleClickMissionFailUiConfirmBtEvent= new EventHandlerWithArgs(HandleClickMissionFailUiConfirmBtEvent);
		CvEventMgr.HandleUpdateCoinAfterSpinEvent        = new EventHandlerWithArgs(HandleUpdateCoinAfterSpinEvent);
		CvEventMgr.HandleResurrectionFailEvent           = new EventHandlerWithArgs(HandleResurrectionFailEvent);
		CvEventMgr.HandleClickCmSpinBtEvent              = new EventHandlerWithArgs(HandleClickCmSpinBtEvent);
		CvEventMgr.HandleAllSlotListStoppedEvent         = new EventHandlerWithArgs(HandleAllSlotListStoppedEvent);
		CvEventMgr.HandleEncounterOtherPlayerEvent       = new EventHandlerWithArgs(HandleEncounterOtherPlayerEvent);
		CvEventMgr.HandleEncounterFriendEvent            = new EventHandlerWithArgs(HandleEncounterFriendEvent);
		CvEventMgr.HandlePushEvent                      += new EventHandler(HandlePushEvent);
		CvEventMgr.HandleConsumeEnergyEvent              = new EventHandlerWithArgs(HandleConsumeEnergyEvent);
		CvEventMgr.HandleStartBgSfxEvent                 = new EventHandlerWithArgs(HandleStartBgSfxEvent);
		CvEventMgr.HandleMaximumModeComboSfxEvent        = new EventHandlerWithArgs(HandleMaximumModeComboSfxEvent);
	}

	/// <summary>
	/// UIの終了処理を行ないます。
	/// </summary>
	public override void Uninit()
	{
		// The slot machine UI is torn down before the base class finishes its own teardown.
		_cmUiCtrl.Uninit();
		base.Uninit();
	}

	/// <summary>
	/// UI用のイベント削除処理を行ないます。
	/// サブクラスで継承して使用します。
	/// </summary>
	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();

		// Removing a freshly created delegate works because C# delegate equality compares the
		// target and the method. The slot-activated handler is cleared outright.
		CvEventMgr.HandlePushEvent           -= new EventHandler(HandlePushEvent);
		CvEventMgr.HandleSlotMachActivatedEvent = null;		
	}

	/// <summary>
	/// 移動直後に利用する初期化処理を行ないます。
	/// </summary>
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		base.ActivateAndUpdateAfterMove(uiData);

		// The screen data must be a MissionUiData; its mission id is used right away to look up
		// the slot icon pattern group.
		_missionUiData = uiData as MissionUiData;
		
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionUiData._missionId);
		_cmUiCtrl.InitSlotIconSprites(missionDbData.cmSlotPatternGrpId);

		// Arms the first fail check after entry; CheckAndActivateMissionFailUi clears the flag
		// once it has run.
		_isCheckFailedAfterActivate = true;

		// Activate runs after _missionUiData is set because it reads the previous screen id to
		// decide whether to play the mission-start effect.
		Activate();

		if (       _missionUiData._prevUiId == UiId.BattleSceneUi
			    || _missionUiData._prevUiId == UiId.Battle_RaidBattleUi )
		{
			// Coming back from a normal or raid battle queues the win or lose message with the
			// coin change.
			ActivateBattleResultMsgUi();
		}

		_cmUiCtrl.ActivateAndUpdateAfterMove(new SlotMachUiData(_missionUiData._controlType));

		// The response arrives in HandleResMissionDataCvEvent, which calls UpdateUi and so fills
		// or replaces _missionDataCv.
		ClCvEventMgr.SendReqMissionDataCvEvent(new ClCvEventMgr.ReqMissionDataCvEventArgs(_missionUiData._missionId));

		if (        _missionUiData._prevUiId == UiId.Battle_RaidBattleUi 
			     && _missionUiData._battleResultType == BattleResultType.Lose
			     && _missionUiData._pushSent )
		{
			// The help request message appears only after a lost raid battle for which a push was
			// sent.
			ActivateHelpRequestMsgUi();
		}

		// The card counters read the _missionDataCv snapshot.
		UpdateAcquiredCardCount();

		// 確率UIの初期化..
		ConquestMachNewUiCtrl conquestCm = _cmUiCtrl as ConquestMachNewUiCtrl;
		// Maximum mode state and combo count carried by the screen data go to the slot controller,
		// which is handled as a ConquestMachNewUiCtrl.
		conquestCm.InitMaximumMode(_missionUiData._isMaximumMode, _missionUiData._maximumModeComboCount);

		// A debug setting can force the raid notice on; otherwise the flag comes from the screen
		// data.
		if (RbDebug._setting._isDebug == true && RbDebug._setting._AlwayShowRaidNoticeUi == true) {
			_receivedRaidPush = true;
		} else {
			_receivedRaidPush = _missionUiData._receivedRaidPush;
		}

		int raidCount = ClCvCommonInterface.Instance._clCtrl.GetRaidCount();
		// The raid notice shows when a raid push was received or the client reports at least one
		// raid.
		if (_receivedRaidPush == true || raidCount > 0) {
			_RaidNoticeUiCtrl.Activate();
		} else {
			_RaidNoticeUiCtrl.Deactivate();
		}

		// ビギナー表示.
		bool isBeginner = ClCvCommonInterface.Instance._clCtrl.IsBeginner();
		if( isBeginner == true )
		{
			// Beginners get the badge updated with their level; everyone else has it hidden.
			int beginnerLv = ClCvCommonInterface.Instance._clCtrl.GetBeginnerLv();
			_BeginnerUiCtrl.ActivateAndUpdateUi( beginnerLv );
		}
		else
		{
			_BeginnerUiCtrl.Deactivate();
		}

		// 付与アイテム項目更新.
		ClCvEventMgr.SendReqActivityMissionNormalItemsEvent
		(
			null,
			( EventArgs eventArgs ) =>
			{
				// The callback receives the normal-items response and hands its item list to the
				// buff icons.
				var missionNormalItemsArgs = eventArgs as ClCvEventMgr.ResActivityMissionNormalItemsEventArgs;
				_buffItemIconsUiCtrl.UpdateUi( missionNormalItemsArgs._activityNormalItems );
			}
		);
	}

	/// <summary>
	/// 戦闘結果メッセージUIを有効化します。
	/// </summary>
	private void ActivateBattleResultMsgUi()
	{
		string battleResultStr = null;
		string changedCoinTypeStr = null;
		if ( _missionUiData._battleResultType == BattleResultType.Win )
		{
			// Builds the message from the win or lose caption, the absolute coin change and an
			// acquisition or loss caption. For example, _changedCoin of -120 gives "loss" with
			// 120; a change of 0 counts as acquisition.
			battleResultStr = CapDbMgr.GetCap("message_win");
		}
		else
		{
			battleResultStr = CapDbMgr.GetCap("message_lose");
		}
		if( _missionUiData._changedCoin >= 0 )
		{
			changedCoinTypeStr = CapDbMgr.GetCap( "acquisition" );
		}
		else
		{
			changedCoinTypeStr = CapDbMgr.GetCap( "loss" );
		}

		string resultMsgStr = CapDbMgr.GetCap( "acd_battle_result", battleResultStr, Math.Abs(_missionUiData._changedCoin), changedCoinTypeStr );
		// The UI is activated only to set its text, then deactivated at once so the queued pop-up
		// can show it gradually.
		_BattleResultMsgUiCtrl.ActivateAndUpdateUi( resultMsgStr );

		// すぐ消すので即時演出します.
		_BattleResultMsgUiCtrl.Deactivate();

		// 徐々に表示します.
		SfxPopUpUiData sfxPopUpUAppearData = new SfxPopUpUiData( "ShowSpecialActionName" , "card get", _BattleResultMsgUiCtrl.gameObject );
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(sfxPopUpUAppearData));
	}

	/// <summary>
	/// ヘルプ要請メッセージUIを有効化します。
	/// </summary>
	private void ActivateHelpRequestMsgUi()
	{
		// Auto control mode is passed to the message pop-up along with the caption.
		bool isAutoControl = false;
		if( _cmUiCtrl._curControlType == SlotMachControlType.Auto )
		{
			isAutoControl = true;
		}

		string helpRequestMsgStr = CapDbMgr.GetCap( "send_help_request" );
		SimpleMsgPopUpUiData simpleMsgPopUpUiData = new SimpleMsgPopUpUiData( helpRequestMsgStr, isAutoControl );

		CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs( simpleMsgPopUpUiData ) );
	}

	/// <summary>
	/// 有効化します。
	/// </summary>
	public override void Activate()
	{
		base.Activate();
		_cmUiCtrl.Activate();

		// Both the stop-effect button and the start effect start out hidden on every activation.
		NGUITools.SetActive(_stopSfxBt, false);
		_missionStartSfxUi.GetComponent<SfxUiCtrl>().Deactivate();

		// The start effect plays only when screen data exists and the player came from mission
		// selection or login. Its end callback is what enables coin and card counter updates.
		if ( _missionUiData != null ) {

			if( _missionUiData._prevUiId == UiId.MissionSelectSceneUi
				|| _missionUiData._prevUiId == UiId.LogInSceneUi )
			{
				_missionStartSfxUi.GetComponent<SfxUiCtrl>().UpdateAndActivate("start_mission", new CallbackType(DeactivateStartMissionSfxUiCb));
			}
		}

		// Speech bubbles from earlier visits are hidden on every activation.
		_CmResultUiCtrl.Deactivate();
		_BattleResultMsgUiCtrl.Deactivate();
	}
	
	/// <summary>
	/// 開始用Sfx演出を終了時のコールバックです。
	/// </summary>
	private void DeactivateStartMissionSfxUiCb() {

		// Once the start effect finishes, its collider is switched off, guarded against a missing
		// object or collider.
		if ( _missionStartSfxUi != null && _missionStartSfxUi.collider != null) {
			_missionStartSfxUi.collider.enabled = false;
		}

		// Sets the flag, then updates right away. This relies on _missionDataCv having been filled
		// by a data response.
		_canUpdateAcquiredItemUi = true;
		UpdateAcquiredItemUi();
	}

	/// <summary>
	/// 無効化します。
	/// </summary>
	public override void Deactivate()
	{
		// The advance effect from an unfinished spin is unloaded, looping sounds stop, and unused
		// assets are released before the slot UI and base class deactivate.
		SfxManager.instance.UnloadSfx(_advanceEffect);

		// 呼び声.
		ClientViewConst._soundMgrCtrl.StopLoopEffectSound();
		ClientViewConst._soundMgrCtrl.StopLoopEffectSound2();

		RbResources.Instance.UnloadUnusedAssets();
		_cmUiCtrl.Deactivate();
		base.Deactivate();
	}

	/// <summary>
	/// ESCキーイベントを処理する。
	/// </summary>
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();

		RootUiCtrl rootUiCtrl = GetRootUiCtrl();
		if ( rootUiCtrl == null ) {
			return;
		}

		// Escape toggles the slot menu only when no exit pop-up is open, the root allows escape
		// moves, and the slot machine is in SPIN_READY.
		if (       rootUiCtrl._isGameExitPopup != true && rootUiCtrl.CanMoveUiByEscapeKey()
			    && _cmUiCtrl.GetState() == SmUiState_Index.SPIN_READY ) {

			if ( _cmUiCtrl._smMenuUiCtrl.IsActive() == false ) {
				// 表示.
				_cmUiCtrl._smMenuUiCtrl.Activate();
			} else {
				// 非表示.
				_cmUiCtrl._smMenuUiCtrl.Deactivate();
			}
		}
	}

	/// <summary>
	/// UIのリセット処理を行ないます。
	/// </summary>
	public override void Reset()
	{
		base.Reset();

		// Clearing the snapshot makes the next UpdateUi treat its data as the first. The progress
		// bar is then set without animation, and a clear is judged from the new data alone.
		_missionDataCv = null;
		_oldMissionBgIdList.Clear();
	}

	/// <summary>
	/// ミッションUIを更新します。
	/// </summary>
	/// <param name="missionDataCv">ミッションデータCV。</param>
	public void UpdateUi( MissionDataCv missionDataCv )
	{
		MissionDataCv oldMissionDataCv = null;
		if( _missionDataCv != null )
		{
			// The old snapshot is copied before being replaced, so the comparisons below see the
			// state before this response.
			oldMissionDataCv = new MissionDataCv( _missionDataCv );
		}
		_missionDataCv = new MissionDataCv( missionDataCv );
		
		// Order matters. The mode-change check clamps _curConquestValue before UpdateMiscUi
		// computes the progress ratio, and the fail check runs on the clamped, already-judged
		// data.
		CheckAndActivateMissionModeChangeUi( oldMissionDataCv );
		CheckAndActivateMissionFailUi();
		CheckAndChangeMissionBg();
		UpdateMiscUi( oldMissionDataCv );

		// アイテムを獲得したタイミングで取得するか、初めて入った時は控えの値で更新する.
		if ( _canUpdateAcquiredItemUi == true ||
			    _missionUiData._prevUiId == UiId.BattleSceneUi ||
			    _missionUiData._prevUiId == UiId.Battle_RaidBattleUi ) {
			// Coin and card counters update only after the start effect has finished, or
			// immediately when entering from a battle screen.
			UpdateAcquiredItemUi();
		}

		UpdateMissionModeUi();
		UpdateCoinPerSpinUi();
		UpdateAccSpinCountUi();

		if( ClCvCommonInterface.Instance._clCtrl.IsExistEvent( 1 ) )
		{
			// The collection event panel is shown only while the client reports the event checked
			// here.
			_CollectionEventUiCtrl.ActivateAndUpdateUi();
		}
		else
		{
			_CollectionEventUiCtrl.Deactivate();
		}

	}

	/// <summary>
	/// ミッションモード移行UIを有効化する条件を満たしているか確認し、満たしていれば有効化します。
	/// </summary>
	/// <param name="oldMissionDataCv">古いミッションデータCV。</param>
	private void CheckAndActivateMissionModeChangeUi( MissionDataCv oldMissionDataCv )
	{
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData( _missionDataCv._missionId );
		int conquestValue = missionDbData.GetConquestValue( _missionDataCv._missionLv );
		if( _missionDataCv._curConquestValue > conquestValue )
		{
			// Progress is clamped to the level's target. For example, a target of 100 with 130
			// received stores 100, so the ratio never exceeds 1.
			_missionDataCv._curConquestValue = conquestValue;
		}

		// モード移行確認.
		if( oldMissionDataCv != null &&
			oldMissionDataCv._curConquestValue < _missionDataCv._curConquestValue )
		{
			// A clear is shown only when progress rose and the cleared state flipped from false to
			// true between snapshots. Setting the slot state to END first stops further spins.
			bool isCleared = oldMissionDataCv.IsCleared();
			if( isCleared == false && _missionDataCv.IsCleared() == true )
			{
				// スロットを非操作中にして詐欺防止.
				_cmUiCtrl.GetStateMgr().SetState( SmUiState_Index.END );
				ActivateMissionClearUi();
			}
		}
		else if( oldMissionDataCv == null && 
			_missionDataCv != null &&
			_missionDataCv.IsCleared() == true )
		{
			// スロットを非操作中にして詐欺防止.
			_cmUiCtrl.GetStateMgr().SetState( SmUiState_Index.END );
			// On the first snapshot after entry or Reset, an already-cleared mission shows the
			// clear UI right away.
			ActivateMissionClearUi();
		}
	}

	/// <summary>
	/// ミッションクリアUIを有効化します。
	/// </summary>
	private void ActivateMissionClearUi()
	{
		// ミッションクリアのギミックを発行.
		GimmickManager.instance.DoAction( GimmickAction.MissionClear );

		// 最終モード用のコールバックを防止.
		CallbackType callback = null;
		// Only the final mode (level 2) gets a close callback, which leads to the reward
		// calculation. Lower levels exit automatically below.
		if( _missionDataCv._missionLv == 2 )
		{
			callback = new CallbackType( FinalModeMissionClearUi_DeactivateCb );
		}

		bool isMissionCleared = false;
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData( _missionDataCv._missionId );
		// Marks the whole mission cleared on its last repeat. For example, _missionRepeat 2 with
		// repeatCount 3 gives 2 + 1 == 3, so true.
		if( _missionDataCv._missionRepeat + 1 == missionDbData.repeatCount )
		{
			isMissionCleared = true;
		}

		ActivateMissionClearUiData missionClearUiData = new ActivateMissionClearUiData( UiId.PopUpUi_MissionClear , _missionDataCv._missionId, isMissionCleared, callback );
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(missionClearUiData));

		// The device vibrates only in auto control mode, so the player notices without watching.
		if( _cmUiCtrl._curControlType == SlotMachControlType.Auto )
		{
			ClientViewFunc.Vibrate();
		}

		// 自動遷移.
		if(_missionDataCv._missionLv < 2) {
			// Below the final level, the calc-and-exit click event is sent at once.
			// HandleClickCalAndExitMissionBtEvent turns it into the acquired-item request.
			CvEventMgr.SendClickCalAndExitMissionBtEvent(null);
		}
	}

	/// <summary>
	/// ミッション失敗UIを有効化する条件を満たしているか確認し、満たしていれば有効化します。
	/// </summary>
	private void CheckAndActivateMissionFailUi()
	{
		// The fail pop-up is needed only when the mission is not cleared and the coins are below
		// the cost of one spin.
		bool isNecessary = true;
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData( _missionDataCv._missionId );

		if( _missionDataCv.IsCleared() == false )
		{
			// 1回回すためのコインが無い場合.
			int coinPerSpin = missionDbData.GetCoinPerSpin( _missionDataCv._missionLv );
			// For example, a spin costing 50 with 40 coins fails, unless the last event was a
			// ReplayEvent.
			if( _missionDataCv._coin < coinPerSpin )
			{
				if( _missionDataCv._prevMissionEventType == MissionEventType.ReplayEvent )
				{
					isNecessary = false;
				}
				// AcdBattle suppresses the fail only on later checks. On the first check after
				// entry the fail still shows, so a lost battle that drained the coins ends the
				// mission.
				if( _isCheckFailedAfterActivate == false &&
					_missionDataCv._prevMissionEventType == MissionEventType.AcdBattle )
				{
					isNecessary = false;
				}

			}
			else
			{
				isNecessary = false;
			}

			// 1回回すごとに画面を更新するため、この段階でコインが足りないと必ず起動する画面.
		}
		else
		{
			isNecessary = false;
		}

		// 起動すべき画面.
		if( isNecessary == true )
		{
			// スロットを非操作中にして詐欺防止.
			_cmUiCtrl.GetStateMgr().SetState( SmUiState_Index.END );

			// The slot state is set to END before the fail pop-up is queued. The pop-up receives
			// this controller and the current level.
			MissionFailUiData missionFailUiData = new MissionFailUiData( UiId.PopUpUi_MissionFail, this, _missionDataCv._missionLv );
			CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(missionFailUiData));
		}


		if( _isCheckFailedAfterActivate == true )
		{
			// The flag is cleared after the first check whatever its outcome, so AcdBattle
			// suppression applies from then on.
			_isCheckFailedAfterActivate = false;
		}
	}

	/// <summary>
	/// ミッションBGを更新する条件を満たしているか確認し、満たしていれば変更します。
	/// </summary>
	private void CheckAndChangeMissionBg()
	{
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData( _missionDataCv._missionId );
		BgPathColorData bgPathColorData = MissionBgDbMgr.Instance.GetMissionBgPathColorData( missionDbData.missionBgId, _missionDataCv._missionLv );
		// The background is restarted on every update with the data for the mission's background
		// id and current level.
		_bgImgChanger.Start( bgPathColorData, 0f );
	}

	/// <summary>
	/// BGMを再生します。
	/// </summary>
	private void PlayBgSubSound()
	{
		// 音を止める.
		StopBgSubSound();

		bool isBeginner = ClCvCommonInterface.Instance._clCtrl.IsBeginner();
		bool isAutoControl = ( _cmUiCtrl._curControlType == SlotMachControlType.Auto );
		// Probability data is chosen by mission, pattern probability id, beginner status and auto
		// control. Its name selects the sub-BGM entry.
		CmSlotPatternProbDbData cmSlotPatternProbDbData = CmSlotPatternProbDbMgr.Instance.GetCmSlotPatternProbDbData( _missionDataCv._missionId, _missionDataCv._cmSlotPatternProbDbId, isBeginner, isAutoControl );

		if( cmSlotPatternProbDbData.name.Length > 0 )
		{
			// BGM切り替えデータを使用する場合。.
			int bgSubSoundListIdx = _bgSubSoundList.FindIndex(
				( BgSubSoundData tempData ) =>
				{
					return ( tempData._probDbDataName == cmSlotPatternProbDbData.name );
				} );

			// Nothing plays when the name matches no _probDbDataName in _bgSubSoundList, since the
			// previous sound was already stopped.
			if( bgSubSoundListIdx != -1 )
			{
				BgSubSoundData bgSubSoundData = _bgSubSoundList[ bgSubSoundListIdx ];
				// 音の出るデータの中からランダムで選んだデータを再生します.
				int rand = ClientCommonFunc.GetRandomInt( 0, bgSubSoundData._bgSubSoundList.Count );
				AudioClip audioClip = bgSubSoundData._bgSubSoundList[ rand ];
				gameObject.audio.clip = audioClip;
				gameObject.audio.Play();
			}
		}
	}
	/// <summary>
	/// BGMを停止します。
	/// </summary>
	private void StopBgSubSound()
	{
		// 既に音が出ている場合.
		if ( gameObject.audio.isPlaying ) {
			// The sound is stopped only if it is playing.
			gameObject.audio.Stop();
		}
	}

	/// <summary>
	/// その他UIを更新します。
	/// </summary>
	/// <param name="oldMissionDataCv">古いミッションデータCV。</param>
	private void UpdateMiscUi( MissionDataCv oldMissionDataCv )
	{
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData( _missionDataCv._missionId );
		int conquestValue = missionDbData.GetConquestValue( _missionDataCv._missionLv );
		float conquestValueRatio = 0.0f;
		if( conquestValue > 0 )
		{
			// The ratio stays 0 when the target is not positive, which avoids dividing by zero.
			// For example, progress 30 of 120 gives 0.25.
			conquestValueRatio = (float)_missionDataCv._curConquestValue / (float)conquestValue;
		}

		float goalValue = conquestValueRatio;
		// The bar animates only when there is an earlier snapshot. On the first data it jumps
		// straight to the value.
		if( oldMissionDataCv != null )
		{
			_cmUiCtrl._missionProgressSlAni.GetComponent< SlotSliderAniCtrl >().PlayAniToTargetSliderValue( goalValue );
		}
		else
		{
			_cmUiCtrl._missionProgressSlAni.GetComponent< SlotSliderAniCtrl >().SetTargetSliderValue( goalValue );
		}
		
		// The percentage is rounded down. For example, 119 of 120 gives 0.9916, which shows "99%",
		// so 100% appears only when progress meets the target.
		int conquestValueRatioPercent = Mathf.FloorToInt( conquestValueRatio * 100.0f );
		string conquestValueRatioPercentStr = conquestValueRatioPercent.ToString() + "%";
		_cmUiCtrl.missionProgressLb.GetComponent< UILabel >().text = conquestValueRatioPercentStr;
		_cmUiCtrl.missionProgressLbShadow.GetComponent< UILabel >().text = conquestValueRatioPercentStr;

		string descCapId = MissionDbMgr.Instance.GetMissionDbData( _missionDataCv._missionId ).nameCapId;
		string desc = CapDbMgr.GetCap( descCapId );
		MissionDescLb.GetComponent< UILabel >().text = desc;
	}

	/// <summary>
	/// 取得アイテムUIを更新します。
	/// </summary>
	public void UpdateAcquiredItemUi()
	{
		bool isCoinIncrease = false;
		// An unchanged coin total takes the decrease path as well, which just winds the counter to
		// the same value.
		if( _missionDataCv._prevCoin >= _missionDataCv._coin )
		{

		}
		else
		{
			isCoinIncrease = true;
			// コインの前回値を設定.
			_acquiredCoinBoard.SetNumber( _missionDataCv._prevCoin );
		}

		if( isCoinIncrease == true )
		{
			// 増える.
			long tempCoin = _missionDataCv._coin - _acquiredCoinBoard.number;

			long count = 0;

			// 巻き上がるスピードを取得.
			_acquiredCoinBoard.windingSpeed = GetAcquiredCoinWindingSpeed(tempCoin);

			// 巻き上げ以外で増やしておきたい値を事前に増やしておく.
			_acquiredCoinBoard.number += tempCoin;
			// The board number is capped at the current coin total.
			if( _acquiredCoinBoard.number > _missionDataCv._coin )
			{
				_acquiredCoinBoard.number = _missionDataCv._coin;
			}

			// 大きいコインの数を数える.
			while(true){
				// Splits the gain into tens and a remainder. For example, a gain of 37 leaves
				// count 3 and tempCoin 7, giving three large-coin and seven small-coin particles.
				if (tempCoin >= 10) {
					tempCoin -= 10;
					++count;
				} else if (tempCoin < 10) {
					break;
				}
			}
			// At most 10 large coins fly. For example, a gain of 250 gives count 25, capped to 10,
			// with remainder 0, so no small coins spawn.
			if (count > 10) {
				count = 10;
			}

			// 0.08秒毎に産み出し.
			string sfxName       = SfxDbMgr.GetSfxPrefabName("LootingParticle_Money");
			string particleName  = SfxDbMgr.GetSfxPrefabName("LootingParticle_Money10");
			// Each coroutine spawns one particle every 0.08 s until it reaches its total. The two
			// run side by side.
			StartCoroutine(CoinDelay(0.08f, tempCoin, sfxName, false));		//コインの爆発
			StartCoroutine(CoinDelay(0.08f, count, particleName, true));	//10コインの爆発

			// 0.8秒後、移動中に再生.
			StartCoroutine(DelaySound(0.8f, "misssion_coinfly2"));

			// 再生開始音を鳴らす.
			ClientViewConst._soundMgrCtrl.PlayEffectSound("coin_start");
		}
		else
		{
			// 減る.
			StartCoroutine( DecreaseCoin() );
		}

		// The card counters are refreshed whichever coin path ran.
		UpdateAcquiredCardCount();
	}

	/// <summary>
	/// 獲得カードの枚数を更新します。
	/// </summary>
	public void UpdateAcquiredCardCount()
	{
		_AcquiredKaizinCardCountLb.text = _missionDataCv._kaizinCardIdList.Count.ToString();
		_AcquiredPartsCardCountLb.text = _missionDataCv._partsCardIdList.Count.ToString();
		// The DNA count is the sum over all DNA code counts rather than the number of entries.
		_AcquiredDnaCountLb.text = GetAcquiredDnaCount().ToString();
	}
	
	/// <summary>
	/// コインを減らします。
	/// </summary>
	private IEnumerator DecreaseCoin()
	{
		// The speed uses the new total with a floor of 15 (see GetAcquiredCoinWindingSpeed).
		float windingSpeed = GetAcquiredCoinWindingSpeed( _missionDataCv._coin );

		_acquiredCoinBoard.SetNumber( _missionDataCv._prevCoin );

		// Waits one frame between setting the starting value and starting the wind-down toward the
		// current total.
		yield return null;
		_acquiredCoinBoard.startFromZero = false;
		_acquiredCoinBoard.SetNumberWindingWithSpeed( _missionDataCv._coin, windingSpeed );
	}

	/// <summary>
	/// ミッションモードUIを更新します。
	/// </summary>
	private void UpdateMissionModeUi()
	{
		string capId = string.Empty;
		switch( _missionDataCv._missionLv )
		{
		case 0:
			// Levels 0, 1 and 2 map to the normal, fever and final mode captions; any other level
			// leaves capId unchanged.
			capId = "normal_mode";
			break;
		case 1:
			capId = "fever_mode";
			break;
		case 2:
			capId = "final_mode";
			break;
		default:
			break;
		}

		// The gimmick manager is told the level even when the slot controller has no level label.
		GimmickManager.instance.SetMissionLevel( _missionDataCv._missionLv );

		if( _cmUiCtrl._missionLvLb != null ) {
			_cmUiCtrl._missionLvLb.text = CapDbMgr.GetCap( capId );
		}
	}

	/// <summary>
	/// 1回転分のコインUIを更新します。
	/// </summary>
	private void UpdateCoinPerSpinUi()
	{
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData( _missionDataCv._missionId );
		int coinPerSpin = missionDbData.GetCoinPerSpin( _missionDataCv._missionLv );

		// The cost of one spin is shown with a leading minus sign.
		_cmUiCtrl._coinPerSpinLb.text = "-" + coinPerSpin.ToString();
	}

	/// <summary>
	/// 累計回転数UIを更新します。
	/// </summary>
	private void UpdateAccSpinCountUi()
	{
		// The spin count is read from a save key built from the ceiling count prefix and the
		// THREE_SEARCH enum name.
		int spinCount = SaveMgr.GetCeilingCount( SlotMachCeilingSystem.CmCeilingCountKey + CmCeilingType.THREE_SEARCH.ToString() );
		_cmUiCtrl._accSpinCountLb.text = CapDbMgr.GetCap( "ceiling_count", spinCount );
	}

	/// <summary>
	/// 獲得したDNAコードの枚数を取得します。
	/// </summary>
	/// <returns></returns>
	private int GetAcquiredDnaCount()
	{
		// Sums every entry; an empty list gives 0.
		int count = 0;
		for( int i = 0 ; i < _missionDataCv._aquiredDnaCodeCountList.Count ; i++ )
		{
			count += _missionDataCv._aquiredDnaCodeCountList[ i ];
		}

		return count;
	}

	/// <summary>
	/// クリア演出ポップアップUI消滅時のCBです。
	/// </summary>
	private void SfxPopUpUi_DeactivateCb(){
		
	}


	/// <summary>
	/// 獲得コインのスピードを取得します。
	/// </summary>
	/// <returns></returns>
	private float GetAcquiredCoinWindingSpeed(long coin)
	{
		// Uses the coin amount as the speed, with a minimum of 15. For example, 7 gives 15 and 40
		// gives 40.
		float windingSpeed = coin;
		if( windingSpeed < 15 )
		{
			windingSpeed = 15;
		}

		return windingSpeed;
	}

	/// <summary>
	/// 現在のミッションIDを取得します
	/// </summary>
	/// <returns></returns>
	public long GetMissionId()
	{
		// Reads the current snapshot, so a data response must have arrived.
		return _missionDataCv._missionId;
	}

	/// <summary>
	/// 最終モードのミッションクリアUI消滅時のCBです。
	/// </summary>
	private void FinalModeMissionClearUi_DeactivateCb()
	{
		// When the final-mode clear pop-up closes, the acquired-item calculation is requested. Its
		// response opens the reward calculation pop-up.
		ClCvEventMgr.SendReqCaledMissionAcquiredItemEvent( new EventHandlerWithArgs( HandleResCaledMissionAcquiredItemEvent ), null );
	}

	/// <summary>
	/// Stops every BgImgSfxManager on this object, adds a new one and restarts the sub-BGM. It
	/// returns whatever Init returns, which HandleMaximumModeComboSfxEvent treats as a GameObject.
	/// </summary>
	public UnityEngine.Object StartBgImgSfx( string sfxPathStr = null )
	{
		// もう要らないやつを止める
		BgImgSfxManager[] managers = GetComponents<BgImgSfxManager>();
		foreach (var manager in managers) {
			if (manager != null) {
				manager.Stop();
			}
		}
		
		// ロード＆スタート
		BgImgSfxManager sfxManager = gameObject.AddComponent<BgImgSfxManager>();

		// BGM.
		PlayBgSubSound();

		return sfxManager.Init( sfxPathStr, _missionDataCv._cmSlotPatternProbDbId, centerAnchorTransform );
	}

	/// <summary>
	/// The counterpart of StartBgImgSfx: stops every BgImgSfxManager on this object and the
	/// sub-BGM.
	/// </summary>
	public void StopBgImgSfx()
	{
		// もう要らないやつを止める
		BgImgSfxManager[] managers = GetComponents<BgImgSfxManager>();
		foreach (var manager in managers) {
			if (manager != null) {
				manager.Stop();
			}
		}
		// BGM.
		StopBgSubSound();
	}

	/// <summary>
	/// BG演出を再生.
	/// </summary>
	/// <param name="sfxPath"></param>
	/// <param name="slotPatternId"></param>
	/// <param name="slotPatterGroupId"></param>
	/// <returns></returns>
	public UnityEngine.Object StartBgSfx( string sfxPath, int slotPatternId = -1, int slotPatterGroupId = 0 )
	{
		// Returns null while an effect is already running. With effects turned off in setup, the
		// flag stays unset and the backgrounds stay visible, but StartBgImgSfx still runs.
		if (_isBgSfxEnabled == true) {
			// 二重起動防止.
			return null;
		}

		// 再生する場合.
		if ( ClientViewConst._setupData._sfxOn == true ) {
			// BgSfx.
			_isBgSfxEnabled = true;
			
			// playModeBg.
			_missionBgTx.enabled = false;
			// Both mission background textures are hidden so the effect shows in their place;
			// StopBgSfx turns them back on.
			_missionBgOverlayTx.enabled = false;

			// appBg.
			RootUiCtrl rootUiCtrl = GetRootUiCtrl();
			if ( rootUiCtrl != null && rootUiCtrl._appBgTx != null ) {
				// The app background is hidden as well, if the root exposes one.
				rootUiCtrl._appBgTx.enabled = false;
			}

			// SlotPatternCの場合、キャラ呼び声演出が入ります.
			if (slotPatternId != -1) {

				// The callback runs when the leader data response arrives. It builds the sign
				// effect from the leader's aide, the slot pattern's match icon and a dialogue
				// label.
				ClCvEventMgr.SendReqLeaderDataCvEvent( null,
					( EventArgs eventArgs ) => {

						// 通知サインSfx.
						_signStartSfx02 = SfxManager.instance.LoadSfxBySfxId("signappear");						
						var leaderData = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv();
						var leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(leaderData._leaderId);
						var aideData = AideDbMgr.Instance.GetAideDataDb(leaderDbData.kaizinType);
						var aideSignSfxCtrl = _signStartSfx02.GetComponent<AideSignSfxCtrl>();
						// The aide's id minus one indexes the sign info array. The first face
						// material goes into resource slot 0.
						var aideFaceTex = aideSignSfxCtrl._aideSignSfxInfo[(int)aideData.id-1]._faceAniMaterial;
						_signStartSfx02.resourceSlots[0].obj = aideFaceTex[0];

						// 必中アイコン.
						var slotPatternData = CmSlotPatternDbMgr.Instance.GetCmSlotPatternDataDb(slotPatterGroupId, slotPatternId);
						var slotData = CmSlotDbMgr.Instance.GetSlotDataDb(slotPatternData.matchSlotId) as CmSlotDataDb;
						var matchTex = SpriteLoader.CreateMaterialWithImage(slotData.iconTxPath);
						
						// The matched slot's icon material fills both resource slots 1 and 2.
						_signStartSfx02.resourceSlots[1].obj = matchTex;
						_signStartSfx02.resourceSlots[2].obj = matchTex;
						
						// セリフを使用して、キャラのセリフAnimationを作成します.
						aideSignSfxCtrl._aideDialogueLb.text = CapDbMgr.GetCap("sign1");
						// The dialogue label is cloned, parented under the sign effect, activated
						// and placed in game object slot 0.
						var temAideD = UnityEngine.Object.Instantiate( (UnityEngine.Object)aideSignSfxCtrl._aideDialogueLb.gameObject ) as GameObject;
                        temAideD.transform.parent = _signStartSfx02.transform;
						temAideD.SetActive(true);
						_signStartSfx02.SetGameObjectSlot(0, temAideD);
						
						// キャラ音声.
						ClientViewConst._soundMgrCtrl.PlaySystemVoice( aideData.gachaSuperRare[0].soundDbId );

        	        } );
			}
		}
		// Reached whenever the guard above did not return.
		return StartBgImgSfx (sfxPath);
	}

	public void StopBgSfx() {

		// キャラ呼び音声.
		ClientViewConst._soundMgrCtrl.StopAmientAudio2();

		// Clearing the flag lets StartBgSfx run again. The mission background textures are
		// restored below.
		_isBgSfxEnabled = false;
		StopBgImgSfx();
		
		// playModeBg.
		_missionBgTx.enabled = true;
		_missionBgOverlayTx.enabled = true;
		
		// appBg.
		RootUiCtrl rootUiCtrl = GetRootUiCtrl();
		if ( rootUiCtrl != null && rootUiCtrl._appBgTx != null ) {
			rootUiCtrl._appBgTx.enabled = false;
		}
		
		// The sign effect loaded by StartBgSfx is unloaded here.
		SfxManager.instance.UnloadSfx(_signStartSfx02);
	}
	
	/// <summary>
	/// ミッションデータCVレスポンスイベントハンドラ。
	/// </summary>
	/// <param name="eventArgs">イベント引数</param>
	private void HandleResMissionDataCvEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ResMissionDataCvEventArgs missionDataCvArgs = eventArgs as ClCvEventMgr.ResMissionDataCvEventArgs;
		// UpdateUi runs before the slot controller receives the same data.
		UpdateUi(missionDataCvArgs._missionDataCv);

		// Csvから取り出したミッション情報.
		_cmUiCtrl.UpdateUi(missionDataCvArgs._missionDataCv);
		_cmUiCtrl.HandleActivateEvent ();
	}

	/// <summary>
	/// 通知サインSfx用: 立ち絵を反映する。.
	/// </summary>
	/// <param name="eventArgs">イベント引数</param>
	private void HandleSendSetActiveSignEvent( EventArgs eventArgs ) {

	}

	/// <summary>
	/// ミッション起動時のイベントのハンドラです。
	/// </summary>
	/// <param name="eventArgs"></param>
	private void HandleActivateMissionEvent( EventArgs eventArgs )
	{
		ClCvEventMgr.ActivateMissionEventArgs activateMissionEventArgs = eventArgs as ClCvEventMgr.ActivateMissionEventArgs;

		bool isCollected = false;
		// The DNA code pop-up is always queued with isCollected false.
		DnaCodePopUpUiData temDnaCodeUiData = new DnaCodePopUpUiData( UiId.PopUpUi_DnaCodePopUpUi, activateMissionEventArgs._dnaCodeDbId, isCollected );
		CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs( temDnaCodeUiData ) );
	}

	/// <summary>
	/// フレンドエンカウント指示イベントのハンドラです。
	/// </summary>
	/// <param name="eventArgs"></param>
	private void HandleReqFriendToEncounterEvent( EventArgs eventArgs )
	{
		// Offers only friends whose ids are not yet saved as encountered;
		// HandleEncounterFriendEvent saves them.
		ClCvEventMgr.ReqFriendToEncounterEventArgs reqFriendToEncounterEventArgs = eventArgs as ClCvEventMgr.ReqFriendToEncounterEventArgs;

		List<long> encounterReadyFriendPlayerIdList = new List<long>();

		foreach( long friendPlayerId in reqFriendToEncounterEventArgs._friendPlayerIdList )
		{
			bool isEncountered = SaveMgr.IsSavedId( SaveIdType.EncounteredFriend, friendPlayerId );
			if( isEncountered == false )
			{
				encounterReadyFriendPlayerIdList.Add( friendPlayerId );
			}
		}

		// エンカウント可能なフレンドがいない場合、保存しているエンカウント済みのフレンドのIDリストをクリアして最初からにします。
		if( encounterReadyFriendPlayerIdList.Count == 0 )
		{
			// When every friend has been encountered, their saved ids are deleted to start a new
			// cycle. For example, with friends A and B both saved, an empty list is sent this
			// time, and both are offered on the next request.
			foreach( long friendPlayerId in reqFriendToEncounterEventArgs._friendPlayerIdList )
			{
				SaveMgr.DeleteId( SaveIdType.EncounteredFriend, friendPlayerId );
			}
		}

		ClCvEventMgr.SendResFriendToEncounterEvent( new ClCvEventMgr.ResFriendToEncounterEventArgs( encounterReadyFriendPlayerIdList ) );
	}

	/// <summary>
	/// ミッションの獲得アイテム(増えた分のみ)の計算完了イベントのハンドラです。
	/// </summary>
	/// <param name="eventArgs"></param>
	private void HandleResCaledMissionAcquiredItemEvent( EventArgs eventArgs )
	{
		ClCvEventMgr.ResCaledMissionAcquiredItemEventArgs resCaledMissionRewardEventArgs = eventArgs as ClCvEventMgr.ResCaledMissionAcquiredItemEventArgs;

		// The reward calculation pop-up gets the calculated items, the mission id and the current
		// level.
		PopUpUiData popUpUiData = new MissionRewardCalUiData( UiId.PopUpUi_MissionAcquiredItemCal, resCaledMissionRewardEventArgs._missionAcquiredItemCvData, _missionUiData._missionId, _missionDataCv._missionLv );		
		CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs( popUpUiData ) );
	}
	
	/// <summary>
	/// 蘇生モード変更レスポンスイベントハンドラ。
	/// </summary>
	/// <param name="eventArgs">イベント引数</param>
	private void HandleResChangeResurrectionMode(EventArgs eventArgs)
	{
		_cmUiCtrl.Deactivate();
	}

	/// <summary>
	/// 通常モード変更レスポンスイベントハンドラ。
	/// </summary>
	/// <param name="eventArgs">イベント引数</param>
	private void HandleResChangeNormalMode(EventArgs eventArgs)
	{
		_cmUiCtrl.Activate();
	}

	/// <summary>
	/// ミッション終了レスポンスイベントハンドラ。
	/// </summary>
	/// <param name="eventArgs">イベント引数</param>
	private void HandleResExitMissionEvent(EventArgs eventArgs)
	{
		// Moves to mission selection, opened on the stage that contains this mission.
		int stageDbId = MissionDbMgr.GetStageDbId( _missionDataCv._missionId );
		CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs( UiId.MissionSelectSceneUi, new MissionSelectSceneUiData( UiId.MissionSelectUi, stageDbId ) );		
		CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
	}

	/// <summary>
	/// 通信切断イベントハンドラ。
	/// </summary>
	/// <param name="eventArgs">イベント引数</param>
	private void HandleNetworkErrorEvent(EventArgs eventArgs)
	{
		// The device vibrates on a network error only in auto control mode.
		if ( _cmUiCtrl._curControlType == SlotMachControlType.Auto ) {
			ClientViewFunc.Vibrate();
		}
	}

	/// <summary>
	/// ミッションUI更新事前要求イベントハンドラ。
	/// </summary>
	/// <param name="eventArgs">イベント引数</param>
	private void HandleUpdateMissionUiEvent(EventArgs eventArgs)
	{
		// Asks for fresh mission data; the response runs through UpdateUi again.
		ClCvEventMgr.SendReqMissionDataCvEvent(new ClCvEventMgr.ReqMissionDataCvEventArgs(_missionUiData._missionId));
	}

	/// <summary>
	/// 集めてミッションから抜けるボタン操作イベントハンドラ。
	/// </summary>
	/// <param name="eventArgs">イベント引数</param>
	private void HandleClickCalAndExitMissionBtEvent(EventArgs eventArgs)
	{
		// The same request the final-mode clear callback sends; its response opens the reward
		// calculation pop-up.
		ClCvEventMgr.SendReqCaledMissionAcquiredItemEvent( new EventHandlerWithArgs( HandleResCaledMissionAcquiredItemEvent ), null );
	}

	private void HandleClickMissionFailUiConfirmBtEvent(EventArgs eventArgs)
	{
		// Confirming the fail pop-up queues the fail effect and plays its voice. The mission exit
		// is requested only when that effect closes.
		PopUpUiData sfxPopUpUiData = new SfxPopUpUiData( "mission_fail", new CallbackType( MissionFailSfx_DeactivateCb ) );
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(sfxPopUpUiData));
		
		ClientViewConst._soundMgrCtrl.SfxVoicePlay("mission_fail");
	}

	private void MissionFailSfx_DeactivateCb()
	{
		// Requests the mission exit; HandleResExitMissionEvent then moves to mission selection.
		ClCvEventMgr.SendReqExitMissionEvent( new ClCvEventMgr.ReqExitMissionEventArgs( false ), new EventHandlerWithArgs( HandleResExitMissionEvent ) );
	}

	private void HandleUpdateCoinAfterSpinEvent(EventArgs eventArgs)
	{
		CvEventMgr.UpdateCoinAfterSpinEventArgs updateCoinAfterSpinEventArgs = eventArgs as CvEventMgr.UpdateCoinAfterSpinEventArgs;
		
		// Winds the counter to the post-spin total and stores it in the snapshot, so later checks
		// see it until the next response replaces the snapshot.
		float windingSpeed = GetAcquiredCoinWindingSpeed( updateCoinAfterSpinEventArgs._coinAfterSpin );
		_acquiredCoinBoard.SetNumberWindingWithSpeed( updateCoinAfterSpinEventArgs._coinAfterSpin, windingSpeed );
		_missionDataCv._coin = updateCoinAfterSpinEventArgs._coinAfterSpin;
	}

	private void HandleResurrectionFailEvent(EventArgs eventArgs)
	{
		// A failed resurrection exits the mission the same way a confirmed failure does.
		ClCvEventMgr.SendReqExitMissionEvent( new ClCvEventMgr.ReqExitMissionEventArgs( false ), new EventHandlerWithArgs( HandleResExitMissionEvent ) );
	}

	private void HandleClickCmSpinBtEvent(EventArgs eventArgs)
	{
		// The advance effect is loaded on each spin with the overlay texture in slot 1.
		// HandleAllSlotListStoppedEvent or Deactivate unloads it.
		if (_advanceSfxId != string.Empty) {
			_advanceEffect = SfxManager.instance.LoadSfxBySfxId(_advanceSfxId);
			_advanceEffect.SetGameObjectSlot(1, _missionBgOverlayTx.gameObject);
		}
	}

	private void HandleAllSlotListStoppedEvent( EventArgs eventArgs )
	{
		// Unloads the effect loaded when the spin started.
		SfxManager.instance.UnloadSfx(_advanceEffect);
	}

	/// <summary>
	/// 他プレイヤー遭遇イベントハンドラ。
	/// </summary>
	/// <param name="eventArgs"></param>
	private void HandleEncounterOtherPlayerEvent(EventArgs eventArgs)
	{
		// The encountered player's data is queued as a pop-up.
		CvEventMgr.EncounterOtherPlayerEventArgs encounterOtherPlayerEventArgs = eventArgs as CvEventMgr.EncounterOtherPlayerEventArgs;

		// 他プレイヤー情報表示UIデータに遭遇したプレイヤーの情報を設定。
		EncounterOtherPlayerPopUpUiData encounterOtherPlayerUiData = new EncounterOtherPlayerPopUpUiData( encounterOtherPlayerEventArgs._cvData );
		// 他プレイヤー情報表示UIを起動するためのイベント。
		CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs( encounterOtherPlayerUiData ) ); 
	}

	/// <summary>
	/// フレンドエンカウントイベントハンドラ。
	/// </summary>
	/// <param name="eventArgs"></param>
	private void HandleEncounterFriendEvent(EventArgs eventArgs)
	{
		// After queuing the friend pop-up, the friend's id is saved so
		// HandleReqFriendToEncounterEvent skips that friend until the cycle resets.
		CvEventMgr.EncounterFriendEventArgs encounterFriendEventArgs = eventArgs as CvEventMgr.EncounterFriendEventArgs;

		// フレンド情報表示UIデータにフレンドの情報を設定。
		EncounterFriendPopUpUiData encounterFriendPopUpUiData = new EncounterFriendPopUpUiData( encounterFriendEventArgs._cvData, _missionUiData._missionId );
		// フレンド情報表示UIを起動するためのイベント。
		CvEventMgr.SendActivateQueuedPopUpUiEvent( new CvEventMgr.ActivateQueuedPopUpUiEventArgs( encounterFriendPopUpUiData ) );

		// 遭遇したフレンドのIDをセーブデータに保存する。
		SaveMgr.SaveId( SaveIdType.EncounteredFriend, encounterFriendEventArgs._cvData._playerId );
	}

	/// <summary>
	/// プッシュイベントハンドラ。
	/// </summary>
	/// <param name="eventArgs"></param>
	public void HandlePushEvent(object eventSender, EventArgs eventArgs)
	{
		// A push marks a raid as received and shows the raid notice at once.
		_receivedRaidPush = true;
		_RaidNoticeUiCtrl.Activate();
    }

	/// <summary>
	/// エナジー消費開始.
	/// </summary>
	private void HandleConsumeEnergyEvent( EventArgs eventArgs )
	{
		// 再生.
		_ConsumeEnergyParticle.Play();
	}
	
	
	/// <summary>
	/// Spawns one coin particle after each delay, then starts itself again with count + 1 until
	/// count reaches tempCoin. For example, tempCoin 3 spawns at counts 1, 2 and 3, one every 0.08
	/// s; tempCoin 0 spawns nothing.
	/// </summary>
	private System.Collections.IEnumerator CoinDelay( float time, long tempCoin, string sfxName, bool isMultiCoin, long count = 1 ) {
		
		yield return new WaitForSeconds(time);
		
		// The board may be gone by the time the delay ends, so the coroutine stops.
		if( _acquiredCoinBoard == null ) {
			Debug.Log( "CoinDelay() - Logic Error: '_acquiredCoinBoard' is null" );
			yield break;
		}

		long TempCoin = tempCoin;
		long Count = count;

		Vector3 posTo = SfxUtil.GetGameObjectCenter( _acquiredCoinBoard.gameObject );

		// コイン生成.
		if (tempCoin != 0) {
			
		     // Particles fly from a fixed offset below the center toward the board's center.
		     if (tempCoin > count) {
				SfxContainer contCoin = SfxManager.instance.LoadSfx(sfxName);
				contCoin.SetParticlePositionFromTo(new Vector3(0f, -120f), posTo);
				StartCoroutine(CoinDelay(time, TempCoin, sfxName, isMultiCoin, Count + 1L));
			} else {
				SfxContainer contCoin = SfxManager.instance.LoadSfx(sfxName);
				contCoin.SetParticlePositionFromTo(new Vector3(0f, -120f), posTo);
			}
		}
	}

	private System.Collections.IEnumerator DelaySound( float time, string sound ) {
		// Plays the effect sound after the delay.
		yield return new WaitForSeconds(time);
		ClientViewConst._soundMgrCtrl.PlayEffectSound(sound);
    }

    /// <summary>
    /// BGM音のみ再生を開始します。
    /// </summary>
    /// <param name="eventArgs"></param>
    private void HandleStartBgSfxEvent(EventArgs eventArgs)
    {
    	CvEventMgr.StartBgSfxEventArgs startBgSfxEventArgs = eventArgs as CvEventMgr.StartBgSfxEventArgs;

    	// The effect id is turned into a prefab name and started without a slot pattern, so no
    	// sign effect is built.
    	string sfxPath = SfxDbMgr.GetSfxPrefabName( startBgSfxEventArgs._sfxId );

    	StartBgSfx( sfxPath );
    }

    /// <summary>
    /// 確率変動の演出Sfx.
    /// </summary>
    /// <param name="eventArgs"></param>
    public void HandleMaximumModeComboSfxEvent(EventArgs eventArgs)
    {
    	var args = eventArgs as CvEventMgr.MaximumModeComboSfxEventArgs;

    	UnityEngine.Object bgSfx = null;

    	// BG.
    	var sfxPath = SfxDbMgr.GetSfxPrefabName("MaximumModeComboStart");
    	// StartBgSfx returns null while another background effect runs. In that case the combo
    	// number is not shown.
    	bgSfx = StartBgSfx( sfxPath );

    	// コンボSfx.
    	GameObject temB = bgSfx as GameObject;
    	// The combo number is set only for a positive count and when the effect carries an
    	// SfxMaximumCombo.
    	if (temB != null && args._comboCount > 0) {
    		var sfxMaximumCombo = temB.GetComponent<SfxMaximumCombo>();
    		if (sfxMaximumCombo != null) {
    			sfxMaximumCombo.ChangeNumber(args._comboCount);
    		}
    	}
    }

    public void HandleClickStopSfxBt() 
    {
		// Unloads all infinite effects with a 0.1 argument and hides the button; HandleLoadSfx
		// shows it again.
		SfxManager.instance.UnloadAllInfiniteSfxes (0.1f);
		NGUITools.SetActive(_stopSfxBt, false);
    }
    
    public void HandleLoadSfx()
	{
		// Shows the stop button when an effect loads.
		NGUITools.SetActive(_stopSfxBt, true);
	}

	public void HandleClickRaidNoticeUi()
	{
		PopUpUiData popUpUiData = new RaidListPopUpUiData();
		// Opens the raid list pop-up directly, not through the queue.
		CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popUpUiData));
	}

	public void HandleChangeState( SmUiState_Index stateIdx )
	{
		// The raid notice is disabled while the reels spin and enabled in every other state.
		if( stateIdx == SmUiState_Index.SPINNING )
		{
			_RaidNoticeUiCtrl.Disable();
		}
		else
		{
			_RaidNoticeUiCtrl.Enable();
		}
	}

	//================================================================================
	// テスト用
	//================================================================================
	/// <summary>
	/// テスト用の初期化処理を行います。
	/// </summary>
	protected override void InitForTest()
	{
		base.InitForTest();

		// Replaces the data request with a stub that answers with a MissionDataCv for the
		// requested mission id, built from fixed test values.
		ClCvEventMgr.HandleReqMissionDataCvEvent = new EventHandlerWithArgs((EventArgs eventArgs) =>
		{
			ClCvEventMgr.ReqMissionDataCvEventArgs missionDataCvEventArgs = eventArgs as ClCvEventMgr.ReqMissionDataCvEventArgs;

			MissionDataCv missionDataCv = new MissionDataCv(
				missionDataCvEventArgs._missionId,
				0, 0L, 0L, new List<int>(), new List<int>(),
				1, 1,
				0L, 1,
				SmModeType.Maximum,
				1, 1, new List<int>(), 0,
				MissionEventType.InvalidType );

			ClCvEventMgr.SendResMissionDataCvEvent(new ClCvEventMgr.ResMissionDataCvEventArgs( missionDataCv ));
		} );
		Init();
		// Enters with a fixed test mission id from mission selection, so the start effect plays
		// and the stub answers the data request.
		ActivateAndUpdateAfterMove( new MissionUiData(1101001, UiId.MissionSelectSceneUi, BattleResultType.InvalidResultType, 0L, false, false, 0) );

		// The coin board starts at 0 for the test.
		_acquiredCoinBoard.number = 0;
	}

	/// <summary>
	/// テスト用の更新処理を行ないます。
	/// </summary>
	protected override void UpdateUiPerTickForTest()
	{
		base.UpdateUiPerTickForTest();

		if( Input.GetKeyUp( KeyCode.Space ) )
		{
		}
	}
}
