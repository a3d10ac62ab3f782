/*
 * Relays game requests, replies and notifications through static delegate fields of ClCvEventMgr,
 * with each method dispatching one event kind. Most features come in pairs: a SendReq method
 * stores the caller's reply callback in a HandleRes field and then invokes the matching HandleReq
 * handler with the arguments, and whoever fulfils the request later calls the SendRes method,
 * which invokes the stored callback. Each feature has a single static callback field, so a request
 * that stores a new callback replaces the one from any earlier request of that kind. The store
 * comes before the request handler runs so that a reply fired synchronously inside that handler
 * already reaches the new callback. The remaining Send methods are one-way notifications that pass
 * eventArgs to a handler field and store nothing.
 */
using UnityEngine;
using System;

public partial class ClCvEventMgr {
	// ================================================================
	// アジト状態更新イベントを送信
	public static void SendUpdateAgitStatusEvent(EventArgs eventArgs)
	{
		// One-way notification: the arguments go unchanged to HandleUpdateAgitStatusEvent and no
		// reply callback is involved.
		CallEventHandler( HandleUpdateAgitStatusEvent, eventArgs );
	}
	/// <summary>
	/// The version check and bundle download senders that follow are one-way notifications;
	/// eventArgs defaults to null so callers can signal without data.
	/// </summary>
	public static void SendCheckVersionEvent( EventArgs eventArgs = null)
	{
		CallEventHandler( HandleCheckVersionEvent, eventArgs );
	}
	public static void SendUpdateBundleDownloadGaugeEvent( EventArgs eventArgs = null)
	{
		CallEventHandler( HandleUpdateBundleDownloadGaugeEvent, eventArgs );
	}
	public static void SendWarningBundleDownloadEvent( EventArgs eventArgs = null)
	{
		CallEventHandler( HandleWarningBundleDownloadEvent, eventArgs );
	}
	public static void SendUpdateBundleDebugMsgEvent( EventArgs eventArgs = null)
	{
		CallEventHandler( HandleUpdateBundleDebugMsgEvent, eventArgs );
	}
	public static void SendReqVersionFailEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// The callback goes into HandleResVersionFailEvent, the field that SendResVersionFailEvent
		// reads, before the request runs, so a reply raised during the request handler already
		// finds it.
		SetEventHandler( ref HandleResVersionFailEvent, eventHandler );
		// The request handler field is HandleReqVersionFailEvent, while the reply comes back
		// through the Res field set just above.
		CallEventHandler( HandleReqVersionFailEvent, eventArgs );
	}
	public static void SendResVersionFailEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResVersionFailEvent, eventArgs );
	}
	
	public static void SendReqChangGameServerEvent(EventArgs eventArgs = null, EventHandlerWithArgs eventHandler = null )
	{
		// Both parameters are optional; the reply for this request is delivered by
		// SendResChangGameServerEvent from HandleResChangGameServerEvent.
		SetEventHandler( ref HandleResChangGameServerEvent, eventHandler );
		// The request is dispatched to HandleChangGameServerEvent, whose name lacks the Req prefix
		// used by the other request fields.
		CallEventHandler( HandleChangGameServerEvent, eventArgs );
	}
	public static void SendResChangGameServerEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResChangGameServerEvent, eventArgs );
	}
	
	
	public static void SendOldUserGameServerEvent(EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		CallEventHandler( HandleOldUserGameServerEvent, eventArgs );	
	}
	
	public static void SendUseItemEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
	    // Plain assignment rather than a null-guarded store: passing null leaves
	    // HandleResUseItemEvent null instead of keeping an earlier caller's callback.
	    HandleResUseItemEvent = eventHandler;
		// Runs after the callback is stored so a synchronous SendResUseItemEvent inside the
		// request handler reaches this caller.
		CallEventHandler( HandleReqUseItemEvent, eventArgs );
	}
	
	public static void SendResUseItemEvent( EventArgs eventArgs )
	{
        // Delivers the reply to whichever callback the most recent SendUseItemEvent stored.
        CallEventHandler( HandleResUseItemEvent, eventArgs );
	}


	// ================================================================
	// "ログイン"リクエストイベント送信
	public static void SendReqLogInEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Login reply callback is registered through SetEventHandler, which receives the field by
		// ref, before the login request handler is invoked.
		SetEventHandler( ref HandleResLogInEvent, eventHandler );
		CallEventHandler( HandleReqLogInEvent, eventArgs );
	}
	// "ログイン"レスポンスイベント送信
	public static void SendResLogInEvent( EventArgs eventArgs = null )
	{
		// Invoked by the code that completes the login, delivering eventArgs to the callback
		// registered by SendReqLogInEvent.
		CallEventHandler( HandleResLogInEvent, eventArgs );
	}
	// "アカウント登録"リクエストイベント送信
	public static void SendReqCreateAccountEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler )
	{
		// Same request/reply ordering as login: register the account-creation callback, then raise
		// the request.
		SetEventHandler( ref HandleResCreateAccountEvent, eventHandler );
		CallEventHandler( HandleReqCreateAccountEvent, eventArgs );
	}
	// "アカウント登録"レスポンスイベント送信
	public static void SendResCreateAccountEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResCreateAccountEvent, eventArgs );
	}
	// "キャラ選択"リクエストイベント送信
	public static void SendReqSelectCharEvent( EventHandlerWithArgs eventHandler, EventArgs eventArgs = null )
	{
		// Null-guarded store: a null eventHandler keeps the callback from the previous
		// character-selection request, so the reply still goes to that older caller. Note the
		// handler comes first here and eventArgs is optional.
		if ( null != eventHandler ) {
			HandleResSelectCharEvent = eventHandler;
		}
		CallEventHandler( HandleReqSelectCharEvent, eventArgs );
	}
	// "キャラ選択"レスポンスイベント送信
	public static void SendResSelectCharEvent( EventArgs eventArgs = null )
	{
		// Reply for character selection, sent to the callback kept in HandleResSelectCharEvent.
		CallEventHandler( HandleResSelectCharEvent, eventArgs );
	}
	// "エリアデータ更新"リクエストイベント送信
	public static void SendReqUpdateAreaDataEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Area-data update request; callback stored first, then the request handler is raised with
		// the arguments.
		SetEventHandler( ref HandleResUpdateAreaDataEvent, eventHandler );
		CallEventHandler( HandleReqUpdateAreaDataEvent, eventArgs );
	}
	// "エリアデータ更新"レスポンスイベント送信
	public static void SendResUpdateAreaDataEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResUpdateAreaDataEvent, eventArgs );
	}
	// "ステージ選択"リクエストイベント送信
	public static void SendReqStageSelectDataEvent( EventArgs eventArgs , EventHandlerWithArgs eventHandler )
	{
		// Stage-select request; the reply arrives later through SendResStageSelectDataEvent.
		SetEventHandler( ref HandleResStageSelectDataEvent, eventHandler );
		CallEventHandler( HandleReqStageSelectDataEvent, eventArgs );	
	}
	// "ステージ選択"レスポンスイベント送信
	public static void SendResStageSelectDataEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResStageSelectDataEvent, eventArgs );			
	}
    // "Mission解除"リクエストイベント送信
    public static void SendReqUnlockHiramekiMissionEvent( EventArgs eventArgs , EventHandlerWithArgs eventHandler )
    {
        // Mission-unlock request follows the same register-then-request order.
        SetEventHandler( ref HandleResUnlockHiramekiMissionEvent, eventHandler );
        CallEventHandler( HandleReqUnlockHiramekiMissionEvent, eventArgs );	
    }
    // "Mission解除"レスポンスイベント送信
    public static void SendResUnlockHiramekiMissionEvent( EventArgs eventArgs = null )
    {
        CallEventHandler( HandleResUnlockHiramekiMissionEvent, eventArgs );			
    }
	// "エリア入場"リクエストイベント送信
	public static void SendReqEnterAreaEvent( EventArgs eventArgs , EventHandlerWithArgs eventHandler )
	{
		// Area-entry request; callback registered before the request handler runs.
		SetEventHandler( ref HandleResEnterAreaEvent, eventHandler );
		CallEventHandler( HandleReqEnterAreaEvent, eventArgs );			
	}
	// "エリア入場"レスポンスイベント送信
	public static void SendResEnterAreaEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResEnterAreaEvent, eventArgs );				
	}
	// CommonMenuのUI表示データ取得のリクエストイベント送信
	public static void SendReqCmUiActivateDataEvent( EventHandlerWithArgs eventHandler, EventArgs eventArgs = null )
	{
		// Null-guarded like character selection: omitting the callback reuses the one stored by
		// the last CommonMenu UI data request.
		if ( null != eventHandler ) {
			HandleResCmUiActivateDataEvent = eventHandler;
		}
		CallEventHandler( HandleReqCmUiActivateDataEvent, eventArgs );					
	}
	// CommonMenuのUI表示データ取得のレスポンスイベント送信
	public static void SendResCmUiActivateDataEvent( EventArgs eventArgs = null )
	{
		// Reply for the CommonMenu UI data request.
		CallEventHandler( HandleResCmUiActivateDataEvent, eventArgs );					
	}

	// CommonMenuのUI表示データ更新イベント送信
	public static void SendUpdateConquerValueEvent( object eventSender = null, EventArgs eventArgs = null)
	{
		// Invokes the delegate directly with the supplied sender instead of going through
		// CallEventHandler; the null check makes the call a no-op when nothing is subscribed.
		if (null != HandleUpdateConquerValueEvent) {
			HandleUpdateConquerValueEvent(eventSender, eventArgs);
		}
	}
	// スロットマシーン実行イベント送信
	public static void SendPlaySlotMachineEvent( object eventSender, EventArgs eventArgs)
	{
		// Same direct, null-checked invocation as the conquer-value update, forwarding both sender
		// and arguments.
		if (null != HandlePlaySlotMachineEvent) {
			HandlePlaySlotMachineEvent(eventSender, eventArgs);
		}
	}
	// ミッションクリアイベント送信
	public static void SendMissionClearEvent( EventArgs eventArgs = null)
	{
		// One-way notification of a mission clear; nothing is awaited.
		CallEventHandler( HandleMissionClearEvent, eventArgs );		
	}
	// ミッションデータ更新イベントの送信
	public static void SendUpdateMissionDataEvent( EventArgs eventArgs = null)
	{
		// One-way notification that mission data changed.
		CallEventHandler( HandleUpdateMissionDataEvent, eventArgs );				
	}

	// ミッション結果データPICKUP情報取得のリクエストイベント送信
	public static void SendReqCmResultDataCvEvent( object eventSender = null, EventArgs eventArgs = null, EventHandlerWithArgs resHandler = null )
	{
		// Keeps the previously stored result callback when resHandler is null; only eventArgs is
		// passed on to the request handler.
		if ( null != resHandler ) {
			HandleResCmResultDataCvEvent = resHandler;
		}
		CallEventHandler( HandleReqCmResultDataCvEvent, eventArgs );
	}
	// ミッション結果データPICKUP情報取得のレスポンスイベント送信
	public static void SendResCmResultDataCvEvent( object eventSender = null, EventArgs eventArgs = null )
	{
		// Reply for the result PICKUP request, delivered to HandleResCmResultDataCvEvent.
		CallEventHandler( HandleResCmResultDataCvEvent, eventArgs );			
	}
	// ミッションのスロットマシーンデータのリクエストイベント送信
	public static void SendReqMissionDataCvEvent( EventArgs eventArgs = null)
	{
		// No callback is stored, so the reply sent by SendResMissionDataCvEvent goes to whatever
		// HandleResMissionDataCvEvent already holds.
		CallEventHandler( HandleReqMissionDataCvEvent, eventArgs );		
	}
	
	// ミッションのスロットマシーンデータのレスポンスイベント送信
	public static void SendResMissionDataCvEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResMissionDataCvEvent, eventArgs );			
	}
    // ミッション入場のリクエストイベント送信
    public static void SendReqEnterMissionEvent( EventHandlerWithArgs eventHandler, EventArgs eventArgs = null )
    {
        // Null-guarded store; with a null eventHandler the previous mission-entry callback stays
        // in place.
        if ( null != eventHandler ) {
            HandleResEnterMissionEvent = eventHandler;
        }
        CallEventHandler( HandleReqEnterMissionEvent, eventArgs );		
    }

    // ミッション入場のレスポンスイベント送信
    public static void SendResEnterMissionEvent( EventArgs eventArgs = null )
    {
        CallEventHandler( HandleResEnterMissionEvent, eventArgs );			
    }
	// ミッション退場カード選択のリクエストイベント送信
	public static void SendReqExitMissionEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler )
	{
		// Mission exit card selection takes eventArgs first but keeps the same null-guarded
		// callback rule.
		if ( null != eventHandler ) {
			HandleResExitMissionEvent = eventHandler;
		}
		CallEventHandler( HandleReqExitMissionEvent, eventArgs );		
	}

	// ミッション退場カード選択のレスポンスイベント送信
	public static void SendResExitMissionEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResExitMissionEvent, eventArgs );			
	}
	// より上のステージへ移行のリクエストイベント送信
	public static void SendReqProgressNextModeEvent( EventHandlerWithArgs eventHandler, EventArgs eventArgs = null )
	{
		// Null-guarded store for the move to a higher stage; the reply comes through
		// SendResProgressNextModeEvent.
		if ( null != eventHandler ) {
			HandleResProgressNextModeEvent = eventHandler;
		}
		CallEventHandler( HandleReqProgressNextModeEvent, eventArgs );		
	}

	// より上のステージ移行のレスポンスイベント送信
	public static void SendResProgressNextModeEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResProgressNextModeEvent, eventArgs );			
	}

	  //	ミッションのAcquired Item計算のリクエストイベント送信
	public static void SendReqCaledMissionAcquiredItemEvent( EventHandlerWithArgs eventHandler, EventArgs eventArgs = null )
	{
		// Null-guarded store; the acquired-item calculation reports completion through
		// SendResCaledMissionAcquiredItemEvent.
		if ( null != eventHandler ) {
			HandleResCaledMissionAcquiredItemEvent = eventHandler;
		}
		CallEventHandler( HandleReqCaledMissionAcquiredItemEvent, eventArgs );		
	}

	//  ミッションのAcquired Item計算完了のレスポンスイベント送信
	public static void SendResCaledMissionAcquiredItemEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResCaledMissionAcquiredItemEvent, eventArgs );			
	}

    	//  アクティブラベル表示イベント送信
	public static void SendSetActiveSignEvent( EventArgs eventArgs = null)
	{
		// The handler field for this notification is named HandleSendSetActiveSignEvent, unlike
		// the Handle...Event pattern elsewhere.
		CallEventHandler( HandleSendSetActiveSignEvent, eventArgs );			
	}

    	//  スロット更新イベント送信
	public static void SendUpdateSmModeEvent( EventArgs eventArgs = null)
	{
		// One-way notification that the slot machine mode should refresh.
		CallEventHandler( HandleUpdateSmModeEvent, eventArgs );			
	}
	// ====================================以下　Conquest Massion=================================
	// マキシマムモード適用のリクエストイベント送信
	public static void SendReqChangeMaximumModeEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler )
	{
		CallEventHandler( HandleReqChangeMaximumModeEvent, eventArgs );		
	}
	// 開始ボタン押下->スパイン開始のリクエストイベント送信
	public static void SendReqCmStartSpinEvent( EventArgs eventArgs , EventHandlerWithArgs eventHandler )
	{
		// Spin start: callback stored before the request; its reply method is
		// SendResCmStartSpinEventArgs.
		SetEventHandler( ref HandleResCmStartSpinEvent, eventHandler );
		CallEventHandler( HandleReqCmStartSpinEvent, eventArgs );			
	}
	// 開始ボタン押下->スパイン開始のレスポンスイベント送信
	public static void SendResCmStartSpinEventArgs( EventArgs eventArgs = null )
	{
		// Reply for spin start, read from HandleResCmStartSpinEvent.
		CallEventHandler( HandleResCmStartSpinEvent, eventArgs );				
	}
	// バトルフェーズ開始のリクエストイベント送信
	public static void SendActivateMissionEvent( EventArgs eventArgs)
	{
		// One-way request to begin the battle phase; no reply callback is registered.
		CallEventHandler( HandleActivateMissionEvent, eventArgs );				
	}

	// コンティニュー押下->アイテム消費コンティニュー開始のリクエストイベント送信
	public static void SendReqResurrectFromItemEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Item-based continue: callback registered first so a synchronous reply reaches this
		// caller.
		SetEventHandler( ref HandleResResurrectFromItemEvent, eventHandler );
		CallEventHandler( HandleReqResurrectFromItemEvent, eventArgs );				
	}
    
	// コンティニュー押下->アイテム消費コンティニュー開始のレスポンスイベント送信
	public static void SendResResurrectFromItemEvent( EventArgs eventArgs )
	{
		// Reply for the item-based continue.
		CallEventHandler( HandleResResurrectFromItemEvent, eventArgs );					
	}
	
    // コンティニュー押下->エネルギー使用コンティニュー開始のリクエストイベント送信
	public static void SendReqResurrectFromEnergyEvent( EventArgs eventArgs, EventHandlerWithArgs cb  )
	{
		// Plain assignment of cb, so a null cb clears the energy-continue reply field rather than
		// keeping an older callback.
		HandleResResurrectFromEnergyEvent = cb;
		CallEventHandler( HandleReqResurrectFromEnergyEvent, eventArgs );					
	}
    
	// コンティニュー押下->エネルギー使用コンティニュー開始のレスポンスイベント送信
	public static void SendResResurrectFromEnergyEvent( EventArgs eventArgs )
	{
		// Reply for the energy-based continue, sent to whatever cb the last request stored.
		CallEventHandler( HandleResResurrectFromEnergyEvent, eventArgs );					
	}
	// フレンド遭遇のリクエストイベント送信
	public static void SendReqFriendToEncounterEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Friend encounter request with the usual register-then-request order.
		SetEventHandler( ref HandleResFriendToEncounterEvent, eventHandler );
		CallEventHandler( HandleReqFriendToEncounterEvent, eventArgs );
	}
	// フレンド遭遇のレスポンスイベント送信
	public static void SendResFriendToEncounterEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResFriendToEncounterEvent, eventArgs );			
	}
	// 他プレイヤー救助をフレンドに依頼
	public static void SendReqRequestFriendToOtherPlayerEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Asks a friend to rescue another player; the reply is delivered by
		// SendResRequestFriendToOtherPlayerEvent.
		SetEventHandler( ref HandleResRequestFriendToOtherPlayerEvent, eventHandler );
		CallEventHandler( HandleReqRequestFriendToOtherPlayerEvent, eventArgs );
	}
	public static void SendResRequestFriendToOtherPlayerEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResRequestFriendToOtherPlayerEvent, eventArgs );			
	}
	// 他プレイヤー救助を無視する
	public static void SendIgnoreOtherPlayerEvent( EventArgs eventArgs = null )
	{
		// One-way notification that the rescue was declined.
		CallEventHandler( HandleIgnoreOtherPlayerEvent, eventArgs );
	}

	//スロットマシン天井アイテム取得可否のリクエスト
	public static void SendReqCanActivateCeilingEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler)
	{
		// Stored by plain assignment before the type check, so the callback is replaced even when
		// no request handler ends up being called.
		HandleResCanActivateCeilingEvent = eventHandler;
		// The arguments are read as ReqCanActivateCeilingEventArgs to get the slot machine type.
		ReqCanActivateCeilingEventArgs reqArgs = eventArgs as ReqCanActivateCeilingEventArgs;
		// Only ConquestMach requests are dispatched, to HandleReqCanActivateCeilingEvent_CM, which
		// is called directly rather than through CallEventHandler; for any other _smType nothing
		// is requested here.
		if ( SlotMachType.ConquestMach == reqArgs._smType ) {
			HandleReqCanActivateCeilingEvent_CM(eventArgs);
		}
	}

	//スロットマシン天井アイテム取得可否のレスポンス
	public static void SendResCanActivateCeilingEvent( EventArgs eventArgs)
	{
		// Reply for the ceiling check, delivered to the callback stored by the request.
		CallEventHandler( HandleResCanActivateCeilingEvent, eventArgs );
	}
	
	// ================================================================
	// Activity ミッション通常アイテム取得数取得のリクエストイベント送信
	public static void SendReqActivityMissionNormalItemsEvent( EventArgs eventArgs , EventHandlerWithArgs eventHandler )
	{
		// Activity mission normal-item count request; callback registered, then request raised.
		SetEventHandler( ref HandleResActivityMissionNormalItemsEvent, eventHandler );
		CallEventHandler( HandleReqActivityMissionNormalItemsEvent, eventArgs );			
	}
	// Activity ミッション通常アイテム取得数取得のレスポンスイベント送信
	public static void SendResActivityMissionNormalItemsEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResActivityMissionNormalItemsEvent, eventArgs );				
	}

	// ミッション結果データPICKUP情報取得のリクエストイベント送信
	public static void SendReqTmResultDataCvEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler = null )
	{
		// Only the callback parameter is optional here; a null eventHandler keeps the previous
		// result callback.
		if ( null != eventHandler ) {
			HandleResTmResultDataCvEvent = eventHandler;
		}
		CallEventHandler( HandleReqTmResultDataCvEvent, eventArgs );
	}
	// ミッション結果データPICKUP情報取得のレスポンスイベント送信
	public static void SendResTmResultDataCvEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResTmResultDataCvEvent, eventArgs );			
	}
	//Battle全滅攻撃のリクエストイベント送信
	public static void SendReqAllOutAttackEvent( EventArgs eventArgs , EventHandlerWithArgs eventHandler )
	{
		// All-out attack request, register-then-request order.
		SetEventHandler( ref HandleResAllOutAttackEvent, eventHandler );
		CallEventHandler( HandleReqAllOutAttackEvent, eventArgs );			
	}
	//Battle全滅攻撃のレスポンスイベント送信
	public static void SendResAllOutAttackEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResAllOutAttackEvent, eventArgs );				
	}
	//Battle通常アイテム取得数取得のリクエストイベント送信
	public static void SendReqActivityBattleNormalItemsEvent( EventArgs eventArgs , EventHandlerWithArgs eventHandler )
	{
		// Battle normal-item count request, same order.
		SetEventHandler( ref HandleResActivityBattleNormalItemsEvent, eventHandler );
		CallEventHandler( HandleReqActivityBattleNormalItemsEvent, eventArgs );			
	}
	//Battle通常アイテム取得数取得のレスポンスイベント送信
	public static void SendResActivityBattleNormalItemsEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResActivityBattleNormalItemsEvent, eventArgs );				
	}

	// [ACB]戦闘入場のリクエストイベントの送信
	public static void SendReqEnterAcdBattleEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler )
	{
		// Enter battle for the ACB mode, registered through SetEventHandler.
		SetEventHandler( ref HandleResEnterAcdBattleEvent, eventHandler );
		CallEventHandler( HandleReqEnterAcdBattleEvent, eventArgs );		
	}
	
	// [ACB]戦闘入場のレスポンスイベントの送信
	public static void SendResEnterAcdBattleEvent(EventArgs eventArgs = null)
	{
		CallEventHandler( HandleResEnterAcdBattleEvent, eventArgs );			
	}
	// [ACB]戦闘退場のリクエストイベントの送信
	public static void SendReqExitAcdBattleEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler )
	{
		// Exit and retreat for ACB use a null-guarded store instead, so omitting the callback
		// keeps the previous one.
		if ( null != eventHandler ) {
			HandleResExitAcdBattleEvent = eventHandler;
		}
		CallEventHandler( HandleReqExitAcdBattleEvent, eventArgs );		
	}

	// [ACB]戦闘退場のレスポンスイベントの送信
	public static void SendResExitAcdBattleEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResExitAcdBattleEvent, eventArgs );			
	}

	// [ACB]戦闘退散のリクエストイベントの送信
	public static void SendReqRetreatAcdBattleEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler )
	{
		// Null-guarded retreat callback; reply through SendResRetreatAcdBattleEvent.
		if ( null != eventHandler ) {
			HandleResRetreatAcdBattleEvent = eventHandler;
		}
		CallEventHandler( HandleReqRetreatAcdBattleEvent, eventArgs );		
	}
	
	// [ACB]戦闘退散のレスポンスイベントの送信
	public static void SendResRetreatAcdBattleEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResRetreatAcdBattleEvent, eventArgs );			
	}
	// チュートリアル報酬のイベント
	public static void SendTutorialBattleRewardEvent(EventArgs eventArgs)
	{
		// One-way notification for the tutorial battle reward.
		CallEventHandler( HandleTutorialBattleRewardEvent, eventArgs );
	}


	// [Boss]戦闘入場のリクエストイベントの送信
	public static void SendReqEnterBossBattleEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler )
	{
		// Boss battle entry mirrors the ACB flow: SetEventHandler for entry, null-guarded stores
		// for exit and retreat.
		SetEventHandler( ref HandleResEnterBossBattleEvent, eventHandler );
		CallEventHandler( HandleReqEnterBossBattleEvent, eventArgs );		
	}
	
	// [Boss]戦闘入場のレスポンスイベントの送信
	public static void SendResEnterBossBattleEvent(EventArgs eventArgs)
	{
		CallEventHandler( HandleResEnterBossBattleEvent, eventArgs );			
	}
	// [Boss]戦闘退場のリクエストイベントの送信
	public static void SendReqExitBossBattleEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler )
	{
		// Null-guarded boss exit callback.
		if ( null != eventHandler ) {
			HandleResExitBossBattleEvent = eventHandler;
		}
		CallEventHandler( HandleReqExitBossBattleEvent, eventArgs );		
	}

	// [Boss]戦闘退場のレスポンスイベントの送信
	public static void SendResExitBossBattleEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResExitBossBattleEvent, eventArgs );			
	}

	// [Boss]戦闘退散のリクエストイベントの送信
	public static void SendReqRetreatBossBattleEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler )
	{
		// Null-guarded boss retreat callback.
		if ( null != eventHandler ) {
			HandleResRetreatBossBattleEvent = eventHandler;
		}
		CallEventHandler( HandleReqRetreatBossBattleEvent, eventArgs );		
	}

    // [Boss]戦闘退散のレスポンスイベントの送信
    public static void SendResRetreatBossBattleEvent(EventArgs eventArgs = null)
    {
        CallEventHandler( HandleResRetreatBossBattleEvent, eventArgs );			
    }

    // [Raid]戦闘入場のリクエストイベントの送信
    public static void SendReqEnterRaidBattleEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler )
    {
        // Raid battle entry follows the same pattern as ACB and boss entry.
        SetEventHandler( ref HandleResEnterRaidBattleEvent, eventHandler );
        CallEventHandler( HandleReqEnterRaidBattleEvent, eventArgs );		
    }
	
	// [Raid]戦闘入場のレスポンスイベントの送信
	public static void SendResEnterRaidBattleEvent(EventArgs eventArgs=null)
	{
		CallEventHandler( HandleResEnterRaidBattleEvent, eventArgs );			
	}
	// [Raid]戦闘退場のリクエストイベントの送信
	public static void SendReqExitRaidBattleEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler )
	{
		// Null-guarded raid exit callback.
		if ( null != eventHandler ) {
			HandleResExitRaidBattleEvent = eventHandler;
		}
		CallEventHandler( HandleReqExitRaidBattleEvent, eventArgs );		
	}

	// [Raid]戦闘退場のレスポンスイベントの送信
	public static void SendResExitRaidBattleEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResExitRaidBattleEvent, eventArgs );			
	}

	// [Raid]戦闘退散のリクエストイベントの送信
	public static void SendReqRetreatRaidBattleEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler )
	{
		// Null-guarded raid retreat callback.
		if ( null != eventHandler ) {
			HandleResRetreatRaidBattleEvent = eventHandler;
		}
		CallEventHandler( HandleReqRetreatRaidBattleEvent, eventArgs );		
	}

	// [Raid]戦闘退散のレスポンスイベントの送信
	public static void SendResRetreatRaidBattleEvent(EventArgs eventArgs = null)
	{
		CallEventHandler( HandleResRetreatRaidBattleEvent, eventArgs );			
	}

	// リーダー関連情報取得のリクエストイベント送信(Icon用)
	public static void SendReqLeaderDataCvEvent( EventArgs eventArgs , EventHandlerWithArgs eventHandler )
	{
		// The callback lives in _handleResLeaderDataCvEvent, the same field
		// SendResLeaderDataCvEvent reads below.
		SetEventHandler( ref _handleResLeaderDataCvEvent, eventHandler );
		CallEventHandler( HandleReqLeaderDataCvEvent, eventArgs );
	}

	// リーダー関連情報取得のレスポンスイベント送信(Icon用)
	public static void SendResLeaderDataCvEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( _handleResLeaderDataCvEvent, eventArgs );
	}
	
	/**
	 * パーツカード選択画面で表示するキャラ装備情報を取得するためのリクエストイベント送信
	 */
	public static void SendReqEquipPartsCardDataEvent( EventArgs eventArgs = null )
	{
		// Request with no callback stored; the reply comes through SendResEquipPartsCardDataEvent.
		CallEventHandler( HandleReqEquipPartsCardDataEvent, eventArgs );
	}

	/**
	 * パーツカード選択画面で表示するキャラ装備情報を取得するためのレスポンスイベント送信
	 */
	public static void SendResEquipPartsCardDataEvent( object eventSender = null, EventArgs eventArgs = null)
	{
		// Direct, null-checked invocation with the sender, so with no subscriber nothing happens.
		if ( null != HandleResEquipPartsCardDataEvent ) {
			HandleResEquipPartsCardDataEvent(eventSender, eventArgs);
		}
	}

	/**
	 * 改人カード装着を前提とした装備後キャラ表示の更新
	 */
	public static void SendUpdateEquipKaizinCardEvent( object eventSender = null, EventArgs eventArgs = null)
	{
		// Same direct, null-checked invocation for refreshing the character view with a kaizin
		// card equipped.
		if ( null != HandleUpdateEquipKaizinCardEvent ) {
			HandleUpdateEquipKaizinCardEvent(eventSender, eventArgs);
		}
	}

	/**
	 * 改人カード選択画面で表示する情報を取得するためのリクエストイベント送信
	 */
	public static void SendReqKaizinCardListEvent( EventHandlerWithArgs handleResKaizinCardListEvent, EventArgs eventArgs = null )
	{
		// Null-guarded store into _handleResKaizinCardListEvent, the field read by
		// SendResKaizinCardListEvent.
		if (null != handleResKaizinCardListEvent) {
			_handleResKaizinCardListEvent = handleResKaizinCardListEvent;
		}
		CallEventHandler( HandleReqKaizinCardListEvent, eventArgs );
	}

	/**
	 * 改人カード選択画面で表示する情報を取得するためのレスポンスイベント送信
	 */
	public static void SendResKaizinCardListEvent( EventArgs eventArgs = null )
	{
		// Reply for the kaizin card list, delivered to the last non-null callback stored by the
		// request.
		CallEventHandler( _handleResKaizinCardListEvent, eventArgs );
	}
	/**
	 * 改人カード装着イベント送信
	 */
	public static void SendEquipKaizinCardEvent( EventArgs eventArgs = null )
	{
		// Equip and unequip of kaizin cards are separate one-way notifications.
		CallEventHandler( HandleEquipKaizinCardEvent, eventArgs );
	}
	public static void SendUnequipKaizinCardEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleUnequipKaizinCardEvent, eventArgs );
	}
	/**
	 * パーツカード表示情報を取得するためのリクエストイベント送信
	 */
	public static void SendReqPartsCardListEvent( EventHandlerWithArgs eventHandler, EventArgs eventArgs = null )
	{
		// Handler comes first and eventArgs is optional; registration still uses SetEventHandler.
		SetEventHandler( ref HandleResPartsCardListEvent, eventHandler );
		CallEventHandler( HandleReqPartsCardListEvent, eventArgs );
	}

	/**
	 * パーツカード表示情報を取得するためのレスポンスイベント送信
	 */
	public static void SendResPartsCardListEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResPartsCardListEvent, eventArgs );
	}

	/// <summary>
	/// Equip and unequip of parts cards are one-way notifications with optional arguments.
	/// </summary>
	public static void SendEquipPartsCardEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleEquipPartsCardEvent, eventArgs );
	}
	
	public static void SendUnequipPartsCardEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleUnequipPartsCardEvent, eventArgs );
	}
	
	// 直近で装着していたまとめて装備保存情報を取得するためのリクエストイベント送信
	public static void SendReqRecentDnaSetEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Recent equipment-set request, register-then-request order.
		SetEventHandler( ref HandleResRecentDnaSetEvent, eventHandler );
		CallEventHandler( HandleReqRecentDnaSetEvent, eventArgs );
	}
	
	// 直近で装着していたまとめて装備保存情報を取得するためのレスポンスイベント送信
	public static void SendResRecentDnaSetEvent( object  eventSender = null, EventArgs eventArgs = null )
	{
		// Reply for the recent equipment set; only eventArgs reaches the callback.
		CallEventHandler( HandleResRecentDnaSetEvent, eventArgs );			
	}
	
	// ターゲットを決めるリクエストイベント送信
	public static void SendReqStrikeTargetEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Strike target selection request, callback registered first.
		SetEventHandler( ref HandleResStrikeTargetEvent, eventHandler );
		CallEventHandler( HandleReqStrikeTargetEvent, eventArgs );
	}
	
	// ターゲットを決めるレスポンスイベント送信
	public static void SendResStrikeTargetEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResStrikeTargetEvent, eventArgs );			
	}
	
	// STRIKE戦闘開始のリクエストイベント送信
	public static void SendReqEnterStrikeBattleEvent( object  eventSender = null, EventArgs eventArgs = null, EventHandlerWithArgs handleResEnterStrikeBattleEvent = null )
	{
		// Null-guarded store; with no callback supplied the previous strike-entry callback is
		// reused.
		if (null != handleResEnterStrikeBattleEvent) {
			HandleResEnterStrikeBattleEvent = handleResEnterStrikeBattleEvent;
		}
		CallEventHandler( HandleReqEnterStrikeBattleEvent, eventArgs );
	}
	
	// STRIKE戦闘開始のレスポンスイベント送信
	public static void SendResEnterStrikeBattleEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResEnterStrikeBattleEvent, eventArgs );				
	}
	
	// STRIKE戦闘退場のリクエストイベント送信
	public static void SendReqExitStrikeBattleEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Strike exit request, register-then-request order.
		SetEventHandler( ref HandleResExitStrikeBattleEvent, eventHandler );
		CallEventHandler( HandleReqExitStrikeBattleEvent, eventArgs );
	}
	
	// STRIKE戦闘退場のレスポンスイベント送信
	public static void SendResExitStrikeBattleEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResExitStrikeBattleEvent, eventArgs );			
	}
	
	// Strikeターゲット詳細情報取得のリクエストイベント送信
	public static void SendReqStrikeTargetDetailDataEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Strike target detail request, same order.
		SetEventHandler( ref HandleResStrikeTargetDetailDataEvent, eventHandler );
		CallEventHandler( HandleReqStrikeTargetDetailDataEvent, eventArgs );
	}
	
	// Strikeターゲット詳細情報取得のレスポンスイベント送信
	public static void SendResStrikeTargetDetailDataEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResStrikeTargetDetailDataEvent, eventArgs );			
	}
	
	// バトル結果情報取得のリクエストイベント送信
	public static void SendReqBattleResultEvent( EventArgs eventArgs )
	{
		// Battle result request with no reply callback stored.
		CallEventHandler( HandleReqBattleResultEvent, eventArgs );
	}
	
	// ランキング戦闘入場のリクエストイベント送信
	public static void SendReqEnterRankingPvpBattleEvent( EventArgs eventArgs = null )
	{
		// Ranking PvP entry and exit store no callbacks; their replies go to whatever the
		// HandleRes fields already hold.
		CallEventHandler( HandleReqEnterRankingPvpBattleEvent, eventArgs );
	}
	
	// ランキング戦闘入場のレスポンスイベント送信
	public static void SendResEnterRankingPvpBattleEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResEnterRankingPvpBattleEvent, eventArgs );
	}
	
	// ランキング戦闘退場のリクエストイベント送信
	public static void SendReqExitRankingPvpBattleEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleReqExitRankingPvpBattleEvent, eventArgs );
	}
	
	// ランキング戦闘退場のレスポンスイベント送信
	public static void SendResExitRankingPvpBattleEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResExitRankingPvpBattleEvent, eventArgs );
	}
	
	// ランキングバトルイベント状態情報取得のリクエストイベント送信
	public static void SendReqRankingBattleEventStatusEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Ranking event status request, registered through SetEventHandler.
		SetEventHandler( ref HandleResRankingBattleEventStatusEvent, eventHandler );
		CallEventHandler( HandleReqRankingBattleEventStatusEvent, eventArgs );
	}
	
	// ランキングバトルイベント状態情報取得のレスポンスイベント送信
	public static void SendResRankingBattleEventStatusEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResRankingBattleEventStatusEvent, eventArgs );
	}
	
	// ランキングバトルボード情報取得のリクエストイベント送信
	public static void SendReqRankingBattleBoardEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Ranking board request, same register-then-request order.
		SetEventHandler( ref HandleResRankingBattleBoardEvent, eventHandler );
		CallEventHandler( HandleReqRankingBattleBoardEvent, eventArgs );
	}
	
	// ランキングバトルボード情報取得のレスポンスイベント送信
	public static void SendResRankingBattleBoardEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResRankingBattleBoardEvent, eventArgs );
	}

	// コスチューム表示情報を取得するためのリクエストイベント送信
	public static void SendReqCostumeListEvent( EventHandlerWithArgs eventHandler, EventArgs eventArgs = null )
	{
		// Null-guarded store for the costume list callback.
		if ( null != eventHandler ) {
			HandleResCostumeListEvent = eventHandler;
		}
		CallEventHandler( HandleReqCostumeListEvent, eventArgs );
	}

	// コスチューム表示情報を取得するためのレスポンスイベント送信
	public static void SendResCostumeListEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResCostumeListEvent, eventArgs );
	}

	// コスチューム装着イベント送信
	public static void SendEquipCostumeEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleEquipCostumeEvent, eventArgs );
	}

	// 装着コスチューム表示情報を取得するためのリクエストイベント送信
	public static void SendReqEquippedCostumeDataEvent( EventHandlerWithArgs eventHandler, EventArgs eventArgs = null )
	{
		// Null-guarded store for the equipped costume data callback.
		if ( null != eventHandler ) {
			HandleResEquippedCostumeDataEvent = eventHandler;
		}
		CallEventHandler( HandleReqEquippedCostumeDataEvent, eventArgs );
	}

	// 装着コスチューム表示情報を取得するためのレスポンスイベント送信
	public static void SendResEquippedCostumeDataEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResEquippedCostumeDataEvent, eventArgs );
	}

	// コスチューム脱着イベント送信
	public static void SendUnequipCostumeEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleUnequipCostumeEvent, eventArgs );
	}
	
	// アジト表示情報を取得するためのリクエストイベント送信
	public static void SendReqAgitListEvent( EventHandlerWithArgs eventHandler, EventArgs eventArgs = null )
	{
		// Null-guarded store for the hideout list callback.
		if ( null != eventHandler ) {
			HandleResAgitListEvent = eventHandler;
		}
		CallEventHandler( HandleReqAgitListEvent, eventArgs );
	}

	// アジト表示情報を取得するためのレスポンスイベント送信
	public static void SendResAgitListEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResAgitListEvent, eventArgs );
	}

	// アジト装着イベント送信
	public static void SendEquipAgitEvent( EventArgs eventArgs = null )
	{
		// Equip and unequip of a hideout are one-way notifications.
		CallEventHandler( HandleEquipAgitEvent, eventArgs );
	}

	// アジト脱着イベント送信
	public static void SendUnequipAgitEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleUnequipAgitEvent, eventArgs );
	}
	
	// ライブイベント情報取得のリクエストイベントの送信
	public static void SendReqLiveEventDataListEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Live event data request, register-then-request order.
		SetEventHandler( ref HandleResLiveEventDataListEvent, eventHandler );
		CallEventHandler( HandleReqLiveEventDataListEvent, eventArgs );
	}
	
	// ライブイベント情報取得のレスポンスイベントの送信
	public static void SendResLiveEventDataListEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResLiveEventDataListEvent, eventArgs );			
	}
	
	// アイテムアクティビティ状態取得のリクエストイベントの送信
	public static void SendReqItemActivityStatusEvent( EventArgs eventArgs, EventHandlerWithArgs eventHandler  )
	{
		// Item activity status request, same order.
		SetEventHandler( ref HandleResItemActivityStatusEvent, eventHandler );
		CallEventHandler( HandleReqItemActivityStatusEvent, eventArgs );
	}
	
	// アイテムアクティビティ状態取得のレスポンスイベントの送信
	public static void SendResItemActivityStatusEvent( EventArgs eventArgs )
	{
		CallEventHandler( HandleResItemActivityStatusEvent, eventArgs );
	}

	// 改人カードガチャのリクエストイベントの送信
	public static void SendReqGachaKaizinCardEvent( EventHandlerWithArgs eventHandler, EventArgs eventArgs = null )
	{
		// Null-guarded store for the kaizin card gacha callback.
		if ( null != eventHandler ) {
			HandleResGachaKaizinCardEvent = eventHandler;
		}
		CallEventHandler( HandleReqGachaKaizinCardEvent, eventArgs );
	}

	// 改人カードガチャのレスポンスイベントの送信
	public static void SendResGachaKaizinCardEvent( EventArgs eventArgs = null )
	{
		CallEventHandler( HandleResGachaKaizinCardEvent, eventArgs );
	}

	// 改人カード強化のリクエストイベントの送信
	public static void SendReqEnhancedKaizinCardEvent( EventHandlerWithArgs eventHandler, EventArgs eventArgs = null )
	{
		// Null-guarded store for the kaizin card enhancement callback.
		if ( null != eventHandler ) {
			HandleResEnhancedKaizinCardEvent = eventHandler;
		}
		CallEventHandler( HandleReqEnhancedKaizinCardEvent, eventArgs );
	}

	// 改人カード強化のレスポンスイベントの送信
	public static void SendResEnhancedKaizinCardEvent( EventArgs eventArgs = null )
	{
		// Reply for the enhancement request, delivered to the callback kept in
		// HandleResEnhancedKaizinCardEvent.
		CallEventHandler( HandleResEnhancedKaizinCardEvent, eventArgs );
	}
}
