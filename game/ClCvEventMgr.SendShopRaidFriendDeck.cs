/*
 * Relays game requests and their replies through static delegate fields of ClCvEventMgr, covering
 * card evolution, shop and billing, gacha, items, raids, friends and messages, decks, and gifts. A
 * typical pair works in two steps: a SendReq or Send method first records the caller's reply
 * callback in a static Res field, then fires the matching Req field through CallEventHandler.
 * Later, other code calls the SendRes method, which fires whatever callback is stored at that
 * moment. Where a reply field is set by plain assignment, a second request of the same kind sent
 * before the first reply arrives replaces the earlier callback, and the reply goes to the newer
 * caller. Several pairs register no callback at all and rely on their Res field being set by other
 * code.
 */
using System;
using UnityEngine;


//#################################################################
// イベントハンドラ
// C#版
//#################################################################
public partial class ClCvEventMgr
{
    //////////////////////////////////////////
    // kaizin_complete
    // 開進素材一覧取得イベント
    public static void SendSearchEvolveMaterialsEvent(EventHandlerWithArgs resHandler, System.EventArgs eventArgs = null)
    {
        // A null resHandler leaves the previously stored callback in place. A caller that passes
        // null therefore still receives this reply through whichever callback an earlier request
        // registered.
        if (resHandler != null) _handleResSearchEvolveMaterialsEvent = resHandler;
        // The callback is stored before the request fires, so a reply raised synchronously from
        // inside HandleSearchEvolveMaterialsEvent already finds it.
        CallEventHandler(HandleSearchEvolveMaterialsEvent, eventArgs);
    }
    public static void SendResSearchEvolveMaterialsEvent(System.EventArgs eventArgs = null)
    {
        // Reads the private _handleResSearchEvolveMaterialsEvent field, so it only reaches a
        // callback that was handed in through SendSearchEvolveMaterialsEvent.
        CallEventHandler(_handleResSearchEvolveMaterialsEvent, eventArgs);
    }

    // 開進イベント
    public static void SendReqEvolveKaizinCardEvent(System.EventArgs eventArgs = null)
    {
        // No reply callback is registered by this request. SendResEvolveKaizinCardEvent fires
        // HandleResEvolveKaizinCardEvent, which has to be attached by other code beforehand.
        CallEventHandler(HandleReqEvolveKaizinCardEvent, eventArgs);
    }
    public static void SendResEvolveKaizinCardEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResEvolveKaizinCardEvent, eventArgs);
    }

    // 再臨素材検索
    public static void SendReqSearchExtendLvMaterialsEvent( System.EventArgs eventArgs , EventHandlerWithArgs eventHandler )
    {
        // The handler goes through SetEventHandler by ref instead of an inline null check. How a
        // null eventHandler is treated therefore depends on that helper, not on this method.
        SetEventHandler(ref HandleResSearchExtendLvMaterialsEvent, eventHandler);
        CallEventHandler(HandleReqSearchExtendLvMaterialsEvent, eventArgs);
    }

    public static void SendResSearchExtendLvMaterialsEvent(System.EventArgs eventArgs = null)
    {
        // Reaches only the callback stored by the last SendReqSearchExtendLvMaterialsEvent or set
        // on the field by other code.
        CallEventHandler( HandleResSearchExtendLvMaterialsEvent, eventArgs);
    }

    // 再臨イベント
    public static void SendReqExtendLvKaizinCardEvent(System.EventArgs eventArgs = null)
    {
        // Like the evolve pair above, this request registers nothing. Its reply travels through
        // HandleResExtendLvKaizinCardEvent as other code has set it.
        CallEventHandler(HandleReqExtendLvKaizinCardEvent, eventArgs);
    }

    public static void SendResExtendLvKaizinCardEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResExtendLvKaizinCardEvent, eventArgs);
    }

    // スキル重ねがけ
    public static void SendReqEnhanceKaizinSkillEvent(System.EventArgs eventArgs = null)
    {
        // Skill enhancement also registers no reply callback here. The response side depends on
        // HandleResEnhanceKaizinSkillEvent being attached elsewhere.
        CallEventHandler(HandleReqEnhanceKaizinSkillEvent, eventArgs);
    }

    public static void SendResEnhanceKaizinSkillEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResEnhanceKaizinSkillEvent, eventArgs);
    }

    // 体力消費
    public static void SendConsumeEnergyEvent(System.EventArgs eventArgs = null)
    {
        // Fires HandleConsumeEnergyEvent with the given args and registers no reply callback.
        CallEventHandler(HandleConsumeEnergyEvent, eventArgs);
    }

    //////////////////////////////////////////
    // ======ショップ関係の通信=======
    // ショップアイテムリストの取得
    public static void SendReqShopItemListEvent(EventHandlerWithArgs handleResShopItemListEvent, System.EventArgs eventArgs = null)
    {
        // The null check keeps an earlier shop list callback when null is passed, so repeated list
        // requests can reuse the first registration.
        if (handleResShopItemListEvent != null)
            _handleResShopItemListEvent = handleResShopItemListEvent;
        CallEventHandler(HandleReqShopItemListEvent, eventArgs);
    }
    public static void SendResShopItemListEvent(System.EventArgs eventArgs)
    {
        // eventArgs has no default value here, unlike most SendRes methods, so every caller has to
        // pass an argument explicitly, even if it is null.
        CallEventHandler(_handleResShopItemListEvent, eventArgs);
    }

    // ECアイテムリストの取得
    public static void SendReqEcItemListEvent(EventHandlerWithArgs handleResEcItemListEvent, System.EventArgs eventArgs = null)
    {
        // The same keep-on-null rule applies to the EC list callback. The request call below is
        // the only one in this class portion that passes a third argument, true, to
        // CallEventHandler.
        if (handleResEcItemListEvent != null)
            _handleResEcItemListEvent = handleResEcItemListEvent;

		//※20160428
		//　ゲーム用通信の真っ最中のチェックを削除　isGameCom->true
        CallEventHandler(HandleReqEcItemListEvent, eventArgs,true);
    }
    public static void SendResEcItemListEvent(System.EventArgs eventArgs)
    {
        // Fires the private EC list callback stored above. It stays separate from the shop list
        // callback, so both lists can be requested with different receivers.
        CallEventHandler(_handleResEcItemListEvent, eventArgs);
    }

    // ショップ購入
    public static void SendBuyShopItemEvent(EventHandlerWithArgs resEventHandler, System.EventArgs eventArgs = null)
    {
        // Assignment replaces, rather than adds to, any delegate other code may have attached to
        // the public HandleResBuyShopItemEvent field. A null argument leaves that field untouched.
        if (resEventHandler != null)
            HandleResBuyShopItemEvent = resEventHandler;
        CallEventHandler(HandleBuyShopItemEvent, eventArgs);
    }
    public static void SendResBuyShopItemEvent(System.EventArgs eventArgs = null)
    {
        // Whatever HandleResBuyShopItemEvent holds at this point receives the purchase result.
        // That may be a delegate set by other code if no non-null handler was passed with the buy
        // request.
        CallEventHandler(HandleResBuyShopItemEvent, eventArgs);
    }

    // 購入直前の最終チェック
    public static void SendReqCheckBuyMyCardEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        // The three purchase-related pairs that follow, the final check, payload creation and
        // purchase check, each keep their own reply field. A callback registered for one of them
        // never receives another's reply.
        SetEventHandler(ref HandleResCheckBuyMyCardEvent, eventHandler);
        CallEventHandler(HandleReqCheckBuyMyCardEvent, eventArgs);
    }

    public static void SendResCheckBuyMyCardEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResCheckBuyMyCardEvent, eventArgs);
    }

    // mycard billing
    public static void SendReqCreatePayloadEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        // The payload reply callback is stored before the payload request fires, following the
        // same order as the other SetEventHandler pairs.
        SetEventHandler(ref HandleResCreatePayloadEvent, eventHandler);
        CallEventHandler(HandleReqCreatePayloadEvent, eventArgs);
    }

    public static void SendResCreatePayloadEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResCreatePayloadEvent, eventArgs);
    }

    public static void SendReqCheckPurchaseEvent(System.EventArgs eventArgs, EventHandlerWithArgs eventHandler)
    {
        // Purchase check registers its callback in HandleResCheckPurchaseEvent. That field is
        // distinct from the payload and final-check reply fields.
        SetEventHandler(ref HandleResCheckPurchaseEvent, eventHandler);
        CallEventHandler(HandleReqCheckPurchaseEvent, eventArgs);
    }

    public static void SendResCheckPurchaseEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResCheckPurchaseEvent, eventArgs);
    }

    ////////////////////////////////////////////////
    // 陰謀ガチャ関係の通信

    public static void SendReqConspiracyGachaEvent(EventHandlerWithArgs handleResConspiracyGachaEvent, System.EventArgs eventArgs = null)
    {
        // Normal and serial conspiracy gacha requests both write _handleResConspiracyGachaEvent.
        // Either kind's reply therefore reaches the callback from the most recent non-null
        // registration.
        if (handleResConspiracyGachaEvent != null)
            _handleResConspiracyGachaEvent = handleResConspiracyGachaEvent;
        CallEventHandler(HandleReqConspiracyGachaEvent, eventArgs);
    }

    public static void SendReqSerialConspiracyGachaEvent(EventHandlerWithArgs handleResConspiracyGachaEvent, System.EventArgs eventArgs = null)
    {
        // Shares the reply field with the normal request, but fires
        // HandleReqSerialConspiracyGachaEvent instead of HandleReqConspiracyGachaEvent.
        if (handleResConspiracyGachaEvent != null)
            _handleResConspiracyGachaEvent = handleResConspiracyGachaEvent;
        CallEventHandler(HandleReqSerialConspiracyGachaEvent, eventArgs);
    }

    public static void SendResConspiracyGachaEvent(System.EventArgs eventArgs)
    {
        // A single reply method serves both conspiracy gacha request kinds, so the callback has to
        // tell the cases apart from eventArgs if it needs to.
        CallEventHandler(_handleResConspiracyGachaEvent, eventArgs);
    }

    ////////////////////////////////////////////////
    // ガチャ関係の通信

    //////////////////////
    // ガチャを実行
    public static void SendReqPlayGachaEvent(EventHandlerWithArgs resHandler, System.EventArgs eventArgs = null)
    {
        // Normal and serial gacha plays both register into HandleResPlayGachaEvent, so one
        // SendResPlayGachaEvent call answers whichever was sent.
        SetEventHandler(ref HandleResPlayGachaEvent, resHandler);
        CallEventHandler(HandleReqPlayGachaEvent, eventArgs);
    }

    public static void SendReqSerialPlayGachaEvent(EventHandlerWithArgs resHandler, System.EventArgs eventArgs = null)
    {
        SetEventHandler(ref HandleResPlayGachaEvent, resHandler);
        // Only the request field differs from SendReqPlayGachaEvent. The reply field and reply
        // method are shared.
        CallEventHandler(HandleReqSerialPlayGachaEvent, eventArgs);
    }

    public static void SendResPlayGachaEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResPlayGachaEvent, eventArgs);
    }

    //////////////////////
    // ボックスガチャリセット用
    public static void SendReqBoxGachaResetEvent(EventHandlerWithArgs handleResBoxGachaResetEvent, System.EventArgs eventArgs)
    {
        // eventArgs has no default here, so callers must pass it even though the handler parameter
        // comes first.
        if ( handleResBoxGachaResetEvent != null )
            _handleResBoxGachaResetEvent = handleResBoxGachaResetEvent;
        CallEventHandler(HandleReqBoxGachaResetEvent, eventArgs);
    }
    public static void SendResBoxGachaResetEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(_handleResBoxGachaResetEvent, eventArgs);
    }
    
    //////////////////////////////////////
    // 通常アイテム型一覧
    public static void SendReqNormalItemListEvent(EventHandlerWithArgs eventHandler, System.EventArgs eventArgs = null)
    {
        // Keeps the earlier normal item list callback when null is passed.
        if ( eventHandler != null )
            _handleResNormalItemListEvent = eventHandler;
        CallEventHandler(HandleReqNormalItemListEvent, eventArgs);
    }
    public static void SendResNormalItemListEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(_handleResNormalItemListEvent, eventArgs);
    }
    
    //未所属探索状態取得
    public static void SendReqOwnedRaidEvent(EventHandlerWithArgs eventHandler, System.EventArgs eventArgs = null)
    {
        // Writes the public HandleResOwnedRaidEvent field directly. Passing null keeps what is
        // there, and a non-null handler replaces any delegate attached by other code.
        if (eventHandler != null)
            HandleResOwnedRaidEvent = eventHandler;
        CallEventHandler(HandleReqOwnedRaidEvent, eventArgs);
    }
    
    //未所属探索状態取得
    public static void SendResOwnedRaidEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResOwnedRaidEvent, eventArgs);
    }
    
    ////////////////////////////////////////////////
    //sell item
    
    //	売却
    public static void SendSellItemEvent(System.EventArgs eventArgs = null)
    {
        // Selling and locking, below, both fire their request fields without registering reply
        // callbacks. Their Res fields have to be attached by other code for SendResSellItemEvent
        // or SendResLockItemEvent to reach anyone.
        CallEventHandler(HandleSellItemEvent, eventArgs);
    }
    public static void SendResSellItemEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResSellItemEvent, eventArgs);
    }
    
    //	ロック
    public static void SendLockItemEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleLockItemEvent, eventArgs);
    }
    public static void SendResLockItemEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResLockItemEvent, eventArgs);
    }
    
    // 持ち物拡張
    public static void SendReqExtendInven( System.EventArgs eventArgs , EventHandlerWithArgs resHandler )
    {
        // Inventory extension registers its reply callback through SetEventHandler before sending
        // the request.
        SetEventHandler( ref HandleResExtendInven , resHandler );
        CallEventHandler( HandleReqExtendInven , eventArgs );
    }
    /// <summary>
    /// Takes no parameters and calls CallEventHandler with the delegate alone, so no result data
    /// can be passed to the callback through this method.
    /// </summary>
    public static void SendResExtendInven( )
    {
        CallEventHandler( HandleResExtendInven );
    }
    // 持ち物拡張情報
    public static void SendReqInvenExtensionInfo( EventHandlerWithArgs resHandler )
    {
        SetEventHandler( ref HandleResInvenExtensionInfo , resHandler );
        // The request is fired without event args, so HandleReqInvenExtensionInfo receives no data
        // from this call.
        CallEventHandler( HandleReqInvenExtensionInfo );
    }
    public static void SendResInvenExtensionInfo( System.EventArgs eventArgs )
    {
        CallEventHandler( HandleResInvenExtensionInfo , eventArgs );
    }
    
    ////////////////////////////////////////////////
    //break down item
    
    //	分解
    public static void SendReqBreakDownItemEvent(System.EventArgs eventArgs = null)
    {
        // Break-down sends no reply callback. HandleResBreakDownItemEvent must already be attached
        // for SendResBreakDownItemEvent to deliver anything.
        CallEventHandler(HandleReqBreakDownItemEvent, eventArgs);
    }
    public static void SendResBreakDownItemEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResBreakDownItemEvent, eventArgs);
    }

    ////////////////////////////////////////////////
    // レイドデータ取得
    public static void SendReqRaidDataEvent( System.EventArgs eventArgs , EventHandlerWithArgs eventHandler )
    {
        // Raid data, room entry, battle CV data, search, log, comment send and ranking all use
        // this same register-then-request order, each with its own reply field.
        SetEventHandler( ref HandleResRaidDataEvent , eventHandler );
        CallEventHandler( HandleReqRaidDataEvent , eventArgs );
    }
    public static void SendResRaidDataEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResRaidDataEvent,eventArgs);
    }

    ////////////////////////////////////////////////
    // レイド部屋入室
    public static void SendReqEnterRaidRoomEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResEnterRaidRoomEvent, eventHandler);
        CallEventHandler(HandleReqEnterRaidRoomEvent, eventArgs);
    }
    public static void SendResEnterRaidRoomEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResEnterRaidRoomEvent,eventArgs);
    }
    ////////////////////////////////////////////////
    // イベントレイドバトル用CV情報取得
    public static void SendReqEventRaidBattleCvDataEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResEventRaidBattleCvDataEvent, eventHandler);
        CallEventHandler(HandleReqEventRaidBattleCvDataEvent, eventArgs);
    }
    public static void SendResEventRaidBattleCvDataEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResEventRaidBattleCvDataEvent,eventArgs);
    }

    ////////////////////////////////////////////////
    // レイド報酬受領
    public static void SendReqGetRaidRewardEvent(System.EventArgs eventArgs)
    {
        // Both reward requests, single and all, register nothing and share one reply method and
        // HandleResGetRaidRewardEvent. The receiver cannot tell them apart except through
        // eventArgs.
        CallEventHandler(HandleReqGetRaidRewardEvent,eventArgs);
    }
    public static void SendReqGetAllRaidRewardEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleReqGetAllRaidRewardEvent,eventArgs);
    }
     /// <summary>
     /// One reply path serves both reward request kinds above.
     /// </summary>
     public static void SendResGetRaidRewardEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResGetRaidRewardEvent,eventArgs);
    }

    ////////////////////////////////////////////////
    // EventRaid ExitEvent
    public static void SendReqExitEventRaidBattleEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // Uses an inline null check on a public field instead of SetEventHandler. A null
        // eventHandler keeps the current exit-battle callback.
        if ( eventHandler != null )
            HandleResExitEventRaidBattleEvent = eventHandler;
        CallEventHandler(HandleReqExitEventRaidBattleEvent, eventArgs);
    }
    public static void SendResExitEventRaidBattleEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResExitEventRaidBattleEvent,eventArgs);
    }
    ////////////////////////////////////////////////
    // レイド検索
    public static void SendReqFindRaidEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResFindRaidEvent, eventHandler);
        CallEventHandler(HandleReqFindRaidEvent, eventArgs);
    }
    public static void SendResFindRaidEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResFindRaidEvent,eventArgs);
    }
    ////////////////////////////////////////////////
    // バトルログ取得
    public static void SendReqRaidLogEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResRaidLogEvent, eventHandler);
        CallEventHandler(HandleReqRaidLogEvent, eventArgs);
    }
    public static void SendResRaidLogEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResRaidLogEvent,eventArgs);
    }
    ////////////////////////////////////////////////
    // コメント読み込み
    public static void SendReqRaidCommentListEvent(System.EventArgs eventArgs)
    {
        // Loading the raid comment list registers no callback, unlike sending a comment below. The
        // list reply goes through HandleResRaidCommentListEvent as other code set it.
        CallEventHandler(HandleReqRaidCommentListEvent,eventArgs);
    }
    public static void SendResRaidCommentListEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResRaidCommentListEvent,eventArgs);
    }
    ////////////////////////////////////////////////
    // コメント送信
    public static void SendReqRaidCommentEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // Sending a comment stores its own reply callback, kept apart from the comment list reply
        // field.
        SetEventHandler(ref HandleResRaidCommentEvent, eventHandler);
        CallEventHandler(HandleReqRaidCommentEvent, eventArgs);
    }
    public static void SendResRaidCommentEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResRaidCommentEvent,eventArgs);
    }

    ////////////////////////////////////////////////
    // ランキング取得
    public static void SendReqRaidRankingEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResRaidRankingEvent, eventHandler);
        CallEventHandler(HandleReqRaidRankingEvent, eventArgs);
    }
    public static void SendResRaidRankingEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResRaidRankingEvent,eventArgs);
    }
    
    ////////////////////////////////////////////////
    // メッセージ系通信

    ////////////////////////////////////////////////
    //
    // アジトステイタス
    public static void SendReqAgitStatusEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // Agit status and message data requests register their callbacks the same way as the raid
        // pairs above.
        SetEventHandler(ref HandleResAgitStatusEvent, eventHandler);
        CallEventHandler(HandleReqAgitStatusEvent, eventArgs);
    }
    public static void SendResAgitStatusEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResAgitStatusEvent, eventArgs);
    }

    // メッセージデータ
    public static void SendReqMsgDataEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResMsgDataEvent, eventHandler);
        CallEventHandler(HandleReqMsgDataEvent, eventArgs);
    }
    public static void SendResMsgDataEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResMsgDataEvent, eventArgs);
    }

    ////////////////////////////////////////////////
    // マイフレンドデータ
    public static void SendReqMyFriendDataEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // Friend list, friend search and single friend data, below, each keep a separate reply
        // field, so requesting all three at once routes each reply to its own callback.
        SetEventHandler(ref HandleResMyFriendDataEvent, eventHandler);
        CallEventHandler(HandleReqMyFriendDataEvent, eventArgs);
    }
    public static void SendResMyFriendDataEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResMyFriendDataEvent, eventArgs);
    }

    // フレンド検索（40位ランキング）
    public static void SendReqFindFriendEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResFindFriendEvent, eventHandler);
        CallEventHandler(HandleReqFindFriendEvent, eventArgs);
    }
    public static void SendResFindFriendEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResFindFriendEvent, eventArgs);
    }

    // フレンド
    public static void SendReqFriendDataEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResFriendDataEvent, eventHandler);
        CallEventHandler(HandleReqFriendDataEvent, eventArgs);
    }
    public static void SendResFriendDataEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResFriendDataEvent, eventArgs);
    }

    // フレンド申請
    public static void SendReqRequestFriendEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler = null)
    {
        // eventHandler defaults to null here. The request fires HandleReqRequireFriendEvent, while
        // the reply is routed through HandleResRequestFriendEvent.
        SetEventHandler(ref HandleResRequestFriendEvent, eventHandler);
        CallEventHandler(HandleReqRequireFriendEvent, eventArgs);
    }
    public static void SendResRequestFriendEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResRequestFriendEvent, eventArgs);
    }

    // フレンド解除
    public static void SendReqDeleteFriendEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResDeleteFriendEvent, eventHandler);
        CallEventHandler(HandleReqDeleteFriendEvent, eventArgs);
    }
    public static void SendResDeleteFriendEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResDeleteFriendEvent, eventArgs);
    }

    // チャット送信
    public static void SendSendCommentEvent(System.EventArgs eventArgs, EventHandlerWithArgs callbackHandler)
    {
        // Assigned without any null check, so passing null clears an earlier chat callback.
        // SendResCommentEvent then hands a null delegate field to CallEventHandler.
        HandleResCommentEvent = callbackHandler;
        CallEventHandler(HandleSendCommentEvent, eventArgs);
    }
    public static void SendResCommentEvent(System.EventArgs eventArgs)
    {
        // Fires HandleResCommentEvent exactly as last set by SendSendCommentEvent or other code.
        CallEventHandler(HandleResCommentEvent, eventArgs);
    }

    // メッセージ削除
    public static void SendReqDeleteMsgEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResDeleteMsgEvent, eventHandler);
        // The request field fired here is HandleDeleteMsgEvent, not a HandleReq-prefixed field.
        // The reply still goes through HandleResDeleteMsgEvent.
        CallEventHandler(HandleDeleteMsgEvent, eventArgs);
    }
    public static void SendResDeleteMsgEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResDeleteMsgEvent, eventArgs);
    }

    // 全メッセージ拒否
    public static void SendReqDeleteAllMsgEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResDeleteAllMsgEvent, eventHandler);
        // Reject-all fires HandleDeleteAllMsgEvent and keeps a reply field separate from single
        // message deletion.
        CallEventHandler(HandleDeleteAllMsgEvent, eventArgs);
    }
    public static void SendResDeleteAllMsgEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResDeleteAllMsgEvent, eventArgs);
    }

    // フレンド申請承諾
    public static void SendReqAcceptReqFriendEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResAcceptReqFriendEvent, eventHandler);
        CallEventHandler(HandleReqAcceptReqFriendEvent, eventArgs);
    }
    public static void SendResAcceptReqFriendEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResAcceptReqFriendEvent, eventArgs);
    }

    // DNA PvPログ
    public static void SendReqDnaPvpLogEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResDnaPvpLogEvent, eventHandler);
        CallEventHandler(HandleReqDnaPvpLogEvent, eventArgs);
    }
    public static void SendResDnaPvpLogEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResDnaPvpLogEvent, eventArgs);
    }

    ///////////////////////////////////////////
    // Uiに表示されるNotificationの出しわけ用通信
    public static void SendReqGetInfoEvent_HomeNotificationUi(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // The reply callback is stored unconditionally, including null, and before the null test.
        // It is replaced even when no request handler is attached and nothing is sent.
        HandleResGetInfoEvent_HomeNotificationUi = eventHandler;
        // Invokes the request delegate directly behind a null test instead of going through
        // CallEventHandler, as do all the GetInfo methods below.
        if(HandleReqGetInfoEvent_HomeNotificationUi != null)
        {
            HandleReqGetInfoEvent_HomeNotificationUi(eventArgs);
        }
    }

    public static void SendResGetInfoEvent_HomeNotificationUi(System.EventArgs eventArgs)
    {
        // Fires the home notification callback only when one is stored, so a null registration
        // above makes this reply a no-op.
        if(HandleResGetInfoEvent_HomeNotificationUi != null)
        {
            HandleResGetInfoEvent_HomeNotificationUi(eventArgs);
        }
    }

    public static void SendReqGetInfoEvent_ShopGachaUi(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // Reverses the home notification order: the reply callback is registered only when a
        // request handler exists. With no HandleReqGetInfoEvent_ShopGachaUi attached, the previous
        // callback stays and no request is sent.
        if(HandleReqGetInfoEvent_ShopGachaUi != null)
        {
            SetEventHandler(ref HandleResGetInfoEvent_ShopGachaUi, eventHandler);
            HandleReqGetInfoEvent_ShopGachaUi(eventArgs);
        }
    }

    public static void SendResGetInfoEvent_ShopGachaUi(System.EventArgs eventArgs)
    {
        if(HandleResGetInfoEvent_ShopGachaUi != null)
        {
            HandleResGetInfoEvent_ShopGachaUi(eventArgs);
        }
    }

    /// <summary>
    /// Takes no event args, so the request delegate is invoked with null. The reply callback is
    /// overwritten unconditionally, including with null.
    /// </summary>
    public static void SendReqGetInfoEvent_MissionFailUi(EventHandlerWithArgs eventHandler)
    {
        HandleResGetInfoEvent_MissionFailUi = eventHandler;
        if(HandleReqGetInfoEvent_MissionFailUi != null)
        {
            HandleReqGetInfoEvent_MissionFailUi(null);
        }
    }

    public static void SendResGetInfoEvent_MissionFailUi(System.EventArgs eventArgs)
    {
        if(HandleResGetInfoEvent_MissionFailUi != null)
        {
            HandleResGetInfoEvent_MissionFailUi(eventArgs);
        }
    }

    /// <summary>
    /// Same shape as the mission-fail pair: unconditional callback assignment, then a null-guarded
    /// request invoked with null args. The tactics and raid variants below repeat this shape.
    /// </summary>
    public static void SendReqGetInfoEvent_ConquestMachUi(EventHandlerWithArgs eventHandler)
    {
        HandleResGetInfoEvent_ConquestMachUi = eventHandler;
        if(HandleReqGetInfoEvent_ConquestMachUi != null)
        {
            HandleReqGetInfoEvent_ConquestMachUi(null);
        }
    }

    public static void SendResGetInfoEvent_ConquestMachUi(System.EventArgs eventArgs)
    {
        if(HandleResGetInfoEvent_ConquestMachUi != null)
        {
            HandleResGetInfoEvent_ConquestMachUi(eventArgs);
        }
    }

    public static void SendReqGetInfoEvent_TacticsMachUi(EventHandlerWithArgs eventHandler)
    {
        HandleResGetInfoEvent_TacticsMachUi = eventHandler;
        if(HandleReqGetInfoEvent_TacticsMachUi != null)
        {
            HandleReqGetInfoEvent_TacticsMachUi(null);
        }
    }

    public static void SendResGetInfoEvent_TacticsMachUi(System.EventArgs eventArgs)
    {
        if(HandleResGetInfoEvent_TacticsMachUi != null)
        {
            HandleResGetInfoEvent_TacticsMachUi(eventArgs);
        }
    }

    public static void SendReqGetInfoEvent_RaidMachUi(EventHandlerWithArgs eventHandler)
    {
        HandleResGetInfoEvent_RaidMachUi = eventHandler;
        if(HandleReqGetInfoEvent_RaidMachUi != null)
        {
            HandleReqGetInfoEvent_RaidMachUi(null);
        }
    }

    public static void SendResGetInfoEvent_RaidMachUi(System.EventArgs eventArgs)
    {
        if(HandleResGetInfoEvent_RaidMachUi != null)
        {
            HandleResGetInfoEvent_RaidMachUi(eventArgs);
        }
    }

    ///////////////////////////////////////////
    // フレンド
    public static void SendReqCommentDataEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // Comment data and leader info requests each register their own reply callback before
        // firing the request.
        SetEventHandler(ref HandleResCommentDataEvent, eventHandler);
        CallEventHandler(HandleReqCommentDataEvent, eventArgs);
    }

    public static void SendResCommentDataEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResCommentDataEvent, eventArgs);
    }

    public static void SendReqLeaderInfoDataEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResLeaderInfoDataEvent, eventHandler);
        CallEventHandler(HandleReqLeaderInfoDataEvent, eventArgs);
    }

    public static void SendResLeaderInfoDataEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResLeaderInfoDataEvent, eventArgs);
    }

    ///////////////////////////////////////////
    // 部隊編成
    public static void SendReqGetCurDeckEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // The deck pairs that follow share one pattern. Each stores its reply callback with
        // SetEventHandler and then fires its own request field. Each reply method reads back only
        // its matching Res field.
        SetEventHandler(ref HandleResGetCurDeckEvent, eventHandler);
        CallEventHandler(HandleReqGetCurDeckEvent, eventArgs);
    }
    public static void SendResGetCurDeckEventEvent(System.EventArgs eventArgs)
    {
        // Fires the callback registered by SendReqGetCurDeckEvent.
        CallEventHandler(HandleResGetCurDeckEvent, eventArgs);
    }

 	public static void SendReqDeckListEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResDeckListEvent, eventHandler);
        CallEventHandler(HandleReqDeckListEvent, eventArgs);
    }
    public static void SendResDeckListEventEvent(System.EventArgs eventArgs)
    {
        // Fires the callback registered by SendReqDeckListEvent.
        CallEventHandler(HandleResDeckListEvent, eventArgs);
    }

	public static void SendReqEditDeckDataEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResEditDeckDataEvent, eventHandler);
        CallEventHandler(HandleReqEditDeckDataEvent, eventArgs);
    }
    public static void SendResEditDeckDataEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResEditDeckDataEvent, eventArgs);
    }

	public static void SendReqSetDeckEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // Setting the current deck and using a deck have distinct reply fields, so a callback for
        // one is never triggered by the other's reply.
        SetEventHandler(ref HandleResSetDeckEvent, eventHandler);
        CallEventHandler(HandleReqSetDeckEvent, eventArgs);
    }
    public static void SendResSetDeckEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResSetDeckEvent, eventArgs);
    }

	public static void SendReqCopyDeckEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // Copy, delete and rename each store a separate reply callback, so overlapping deck
        // operations of different kinds do not overwrite each other's receivers.
        SetEventHandler(ref HandleResCopyDeckEvent, eventHandler);
        CallEventHandler(HandleReqCopyDeckEvent, eventArgs);
    }
    public static void SendResCopyDeckEvent(System.EventArgs eventArgs)
    {
        CallEventHandler(HandleResCopyDeckEvent, eventArgs);
    }

	public static void SendReqDeleteDeckEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResDeleteDeckEvent, eventHandler);
        CallEventHandler(HandleReqDeleteDeckEvent, eventArgs);
    }
    public static void SendResDeleteDeckEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResDeleteDeckEvent, eventArgs);
    }

	public static void SendReqChangeDeckNameEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResChangeDeckNameEvent, eventHandler);
        CallEventHandler(HandleReqChangeDeckNameEvent, eventArgs);
    }
    public static void SendResChangeDeckNameEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResChangeDeckNameEvent, eventArgs);
    }

	public static void SendReqUseDeckEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResUseDeckEvent, eventHandler);
        CallEventHandler(HandleReqUseDeckEvent, eventArgs);
    }
    public static void SendResUseDeckEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResUseDeckEvent, eventArgs);
    }

	public static void SendReqModifyGreetingMsgEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // The greeting message update uses the same register-then-request order as the deck
        // operations.
        SetEventHandler(ref HandleResModifyGreetingMsgEvent, eventHandler);
        CallEventHandler(HandleReqModifyGreetingMsgEvent, eventArgs);
    }
    public static void SendResModifyGreetingMsgEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResModifyGreetingMsgEvent, eventArgs);
    }

    // US117 DNA設定実通信
	public static void SendReqDnaSetEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // DNA setting, trap setting and trap slot count, below, each register a separate reply
        // callback before sending.
        SetEventHandler(ref HandleResDnaSetEvent, eventHandler);
        CallEventHandler(HandleReqDnaSetEvent, eventArgs);
    }
    public static void SendResDnaSetEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResDnaSetEvent, eventArgs);
    }

    // US127 トラップ解除実通信
	public static void SendReqSetTrapEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResSetTrapEvent, eventHandler);
        CallEventHandler(HandleReqSetTrapEvent, eventArgs);
    }
    public static void SendResSetTrapEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResSetTrapEvent, eventArgs);
    }

    // US118 トラップ枠拡張実通信
	public static void SendReqTrapCountEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResTrapCountEvent, eventHandler);
        CallEventHandler(HandleReqTrapCountEvent, eventArgs);
    }
    public static void SendResTrapCountEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResTrapCountEvent, eventArgs);
    }

    //=================================
    // スキル
	// 開進カード一覧取得
	// 引数は、ClCvEventPlayerDeck内部のMsgCvPlayerKaizinCardCollectionDataにて定義した
	// class ReqKaizinCardCollectionData			
	// class ResKaizinCardCollectionData_SortIndex
	public static void SendReqKaizinCardCollectionDataEvent( System.EventArgs eventArgs , EventHandlerWithArgs eventHandler )
	{
        // The collection reply callback is stored before the request fires, so a synchronous reply
        // through SendResKaizinCardCollectionDataEvent finds it.
        SetEventHandler(ref HandleResKaizinCardCollectionDataEvent, eventHandler);
		CallEventHandler(HandleReqKaizinCardCollectionDataEvent,eventArgs);
	}
    public static void SendResKaizinCardCollectionDataEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResKaizinCardCollectionDataEvent,eventArgs);
    }
    //=================================
    // ギフト
	public static void SendReqGetGiftsEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        // Fetching gifts and accepting a gift keep separate reply fields. Listing and accepting
        // can therefore be in flight together with different callbacks.
        SetEventHandler(ref HandleResGetGiftsEvent, eventHandler);
        CallEventHandler(HandleReqGetGiftsEvent, eventArgs);
    }
    public static void SendResGetGiftsEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResGetGiftsEvent, eventArgs);
    }

	public static void SendReqAcceptGiftEvent(System.EventArgs eventArgs , EventHandlerWithArgs eventHandler)
    {
        SetEventHandler(ref HandleResAcceptGiftEvent, eventHandler);
        CallEventHandler(HandleReqAcceptGiftEvent, eventArgs);
    }
    public static void SendResAcceptGiftEvent(System.EventArgs eventArgs = null)
    {
        CallEventHandler(HandleResAcceptGiftEvent, eventArgs);
    }
}
