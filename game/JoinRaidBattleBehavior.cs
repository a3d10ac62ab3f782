/*
 * Handles joining an existing raid room. An enter request stores the room data and push flag,
 * equips the current deck and posts to the room's enter endpoint. On success a second request
 * fetches the room status, and the scene starts the battle from it, later calling back into
 * SendResEnterRaidBattle. The fields carry data between these chained callbacks. Retreat and
 * battle results both go through a checkout request that sends damage, turn count, coins and the
 * recorded client actions, then reports to the view.
 */
using System;
using System.Collections.Generic;
using static CommonDefine;
using JsonFx.Json;

public class JoinRaidBattleBehavior : RaidBattleBehavior
{
    /// <summary>
    /// Room data from the enter request; its room id addresses the enter and checkout requests, and
    /// its battle db id goes into the battle start and the UI data.
    /// </summary>
    private RaidRoomSimpleCvData _enteringRaidRoomCvData;
    /// <summary>
    /// Server result of entering the room; its unified changes are also used to compute spent
    /// battle energy.
    /// </summary>
    private Entity.EnterRaidRoomResult _enteringRaidRoomResult;
    /// <summary>
    /// Room status fetched after a successful enter; it supplies the enemy stats and the room
    /// detail view data.
    /// </summary>
    private Entity.RaidRoomStatus _enteringRaidRoomStatus;

    /// <summary>
    /// Push flag from the enter request, passed on when the battle starts.
    /// </summary>
    private bool _receivedRaidPush;

    /// <summary>
    /// Callback type that receives a checkout result.
    /// </summary>
    public delegate void HandlerCheckoutRaidClSvEvent( Entity.RaidCheckoutResult result );
    
    public JoinRaidBattleBehavior( RaidBattleScene raidBattleScene ) : base( raidBattleScene ) {}

    public override void UpdateHandler()
    {
        // Binds retreat requests to this behavior's checkout while the scene has it selected.
        ClCvEventMgr.HandleReqRetreatRaidBattleEvent = new EventHandlerWithArgs( this.HandleReqRetreatRaidBattleEvent );
    }

    /// <summary>
    /// The battle db id is taken from the stored room data. The UI data type follows the previous
    /// scene, and stays null if that scene is neither the mission scene nor the raid scene.
    /// </summary>
    public override void SendResEnterRaidBattle( BattleKaizinCardDeckData userDeckData, BattleKaizinCardDeckData opponentDeckData, List<ActionCvData> buffActionCvDataList, int raidBattleDbId, float allOutAttackValue, bool receivedRaidPush )
    {
        RaidRoomDetailCvData raidRoomDetailCvData = new RaidRoomDetailCvData( this._enteringRaidRoomStatus );

        RaidBattleUiData raidBattleUiData = null;
        if( this._raidBattleScene._prevSceneId == SceneId.MissionScene )
        {
            int missionId = this._raidBattleScene._inGameScene._missionDataCl._id;
            int missionLv = this._raidBattleScene._inGameScene._missionLvMgr.GetMissionLv();
            raidBattleUiData = new RaidBattleUiDataFromMission( userDeckData, opponentDeckData, buffActionCvDataList, this._enteringRaidRoomCvData._railBattleDbId, missionId, missionLv, allOutAttackValue, receivedRaidPush, MissionRaidEnterType.Join );
        }
        else if( this._raidBattleScene._prevSceneId == SceneId.RaidScene )
        {
            raidBattleUiData = new RaidBattleUiDataFromRaid( userDeckData, opponentDeckData, buffActionCvDataList, this._enteringRaidRoomCvData._railBattleDbId, this._enteringRaidRoomCvData, raidRoomDetailCvData, allOutAttackValue, receivedRaidPush );
        }
        // The error code and error type report success here; a failed enter is reported from
        // HandleEnterRaidRoomSvEvent instead.
        ClCvEventMgr.SendResEnterRaidRoomEvent( new ClCvEventMgr.ResEnterRaidRoomEventArgs( ClientErrorCode.NoError, EnterRaidRoomResultErrorType.None, raidBattleUiData, this._enteringRaidRoomCvData, raidRoomDetailCvData ) );

    	// Top menu data is refreshed after the view has been told.
    	this._raidBattleScene._clientLogic.SendUpdateTopMenuDataCvEvent();
    }

    /// <summary>
    /// Posts a checkout to the current raid room. The damage is the enemy's hp at entry minus its
    /// current guts, without clamping; for 1000 at entry and 600 now it sends 400. The handler runs
    /// only when isBattleEnd is true, so a caller passing true must also pass a handler.
    /// </summary>
    private void SendCheckoutRaidClSvEvent( bool isBattleEnd, BattleResultType battleResult, bool isRetreat, HandlerCheckoutRaidClSvEvent eventHandler = null )
    {
        RaidEnemyDeck raidEnemyDeck = this._raidBattleScene._opponentKaizinCardDeck as RaidEnemyDeck;
        int damage = this._raidBattleScene._raidEnemyInitHp - raidEnemyDeck._curGuts;

        Entity.RaidCheckoutParam param = new Entity.RaidCheckoutParam();
        param.dmg = damage;
        param.turnCnt = this._raidBattleScene._turnCount;
        param.kaizinCardCnts = null;
        param.partsCardCnts = null;
        // A retreat reports zero coins; otherwise the reward data's coin total is sent.
        if( isRetreat == true )
        {
            param.coinCnt = 0;
        }
        else
        {
            param.coinCnt = this._raidBattleScene._battleRewardData._coin;
        }
        param.patternId = 0;
        param.byBattleEnd = true;
        // Win maps to 1, lose to 2 and any other result to 3.
        int winType = 0;
        if( battleResult == BattleResultType.Win )
        {
            winType = 1;
        }
        else if( battleResult == BattleResultType.Lose )
        {
            winType = 2;
        }
        else
        {
            winType = 3;
        }
        param.winType = winType;
        // Recorded client actions are attached and the recorder is then cleared, so each checkout
        // sends only the actions recorded since the last clear.
        param.actionData = ClientActionRecorder.GetClientActionData();
        ClientActionRecorder.Clear();

        long raidRoomId = this._enteringRaidRoomCvData._raidRoomId;
        long playerId = this._raidBattleScene._clientLogic._accountClData._playerId;

        ClientResource.Post( 
            ClientResource.GetUri( "/players/{0}/raidRooms/{1}/checkout", playerId, raidRoomId ),
            param,
            delegate( Response res )
            {
                Entity.RaidCheckoutResult result = JsonReader.Deserialize<Entity.RaidCheckoutResult>( res.recvString );

                // The raid count is updated before the handler runs.
                this._raidBattleScene._clientLogic._raidCount = result.raidCnt;

                if( isBattleEnd == true )
                {
                    eventHandler( result );
                }
            }
        );
    }

    /// <summary>
    /// Called by the scene after it has checked battle energy, set the previous scene and enter
    /// type, and selected this behavior.
    /// </summary>
    public void HandleReqEnterRaidRoomEvent( EventArgs eventArgs )
    {
        ClCvEventMgr.ReqEnterRaidRoomEventArgs reqEnterRaidRoomEventArgs = eventArgs as ClCvEventMgr.ReqEnterRaidRoomEventArgs;

        this._enteringRaidRoomCvData = reqEnterRaidRoomEventArgs._raidRoomSimpleCvData;
        this._receivedRaidPush = reqEnterRaidRoomEventArgs._receivedRaidPush;

        // The current deck pool becomes the card manager's pool and its active deck is equipped,
        // so the battle built later from the equipped list uses this deck.
        Entity.CardDeckPool cardDeckPool = ClientCommonFunc.GetCurrentDeckPool();

        ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.SetNewCardDeckPool( cardDeckPool );
        ClCvCommonInterface.Instance._clCtrl._clientLogic._kaizinCardMgr.EquipKaizinCardList( cardDeckPool.decks[ cardDeckPool.activeDeck ].cards );

        // The equipped card numbers and the pool itself are posted with a fixed helper count of
        // two.
        long[] itemNos = ClientCommonFunc.GetEquipCardNoList( cardDeckPool.decks[ cardDeckPool.activeDeck ] );

        Entity.EnterRaidRoomParam param = new Entity.EnterRaidRoomParam();
        param.helperCnt = 2;
        param.cardDeckPool = cardDeckPool;
        param.itemNos = itemNos;

        ClientResource.Post( 
            ClientResource.GetUri( "/players/{0}/raidRooms/{1}/enter3", this._raidBattleScene._clientLogic._accountClData._playerId, this._enteringRaidRoomCvData._raidRoomId ),
            param,
            HandleEnterRaidRoomSvEvent
        );
    }

    /// <summary>
    /// Unified changes are applied whether or not the enter succeeded.
    /// </summary>
    private void HandleEnterRaidRoomSvEvent( Response res )
    {
        this._enteringRaidRoomResult = JsonReader.Deserialize<Entity.EnterRaidRoomResult>( res.recvString );

        this._raidBattleScene._clientLogic.UpdateUnifiedChanged( this._enteringRaidRoomResult.uc );

        EnterRaidRoomResultErrorType errorType = ClientCommonFunc.GetEnterRaidRoomResultErrorType( this._enteringRaidRoomResult.error );
        // Room status is fetched only when there is no error; otherwise the view gets the error
        // type with null data.
        if( errorType == EnterRaidRoomResultErrorType.None )
        {
            ClientResource.Post( 
                ClientResource.GetUri( "/raidRooms/{0}/get", this._enteringRaidRoomResult.raidRoomId ),
                HandleGetRaidRoomStatus
            );
        }
        else
        {
            ClCvEventMgr.SendResEnterRaidRoomEvent( new ClCvEventMgr.ResEnterRaidRoomEventArgs( ClientErrorCode.NoError, errorType, null, null, null ) );
        }
    }

    /// <summary>
    /// Spent battle energy is derived from the enter result's unified changes, and the raid battle
    /// db id comes from the stored room data.
    /// </summary>
    private void HandleGetRaidRoomStatus( Response res )
    {
        this._enteringRaidRoomStatus = JsonReader.Deserialize<Entity.RaidRoomStatus>( res.recvString );
        int spentBe = this._raidBattleScene.CalcSpentBattleEnergy( this._enteringRaidRoomResult.uc );
        this._raidBattleScene.EnterRaidBattle( this._enteringRaidRoomStatus.enemyId, this._enteringRaidRoomStatus.lv, this._enteringRaidRoomStatus.currGuts, this._enteringRaidRoomStatus.maxGuts, this._enteringRaidRoomStatus.atk, this._enteringRaidRoomCvData._railBattleDbId, this._receivedRaidPush, spentBe, this._enteringRaidRoomResult.helpers );
        
        // Recording starts after the battle is entered; the next checkout sends what was recorded
        // and clears it.
        ClientActionRecorder.PrepareRecord();
    }

    /// <summary>
    /// Retreat checks out as a loss with zero coins and reports zero to the view once the server
    /// replies.
    /// </summary>
    private void HandleReqRetreatRaidBattleEvent( EventArgs eventArgs )
    {
        this.SendCheckoutRaidClSvEvent( true, BattleResultType.Lose, true, delegate( Entity.RaidCheckoutResult result ) 
            {
                ClCvEventMgr.SendResRetreatRaidBattleEvent( new ClCvEventMgr.ResRetreatRaidBattleEventArgs( 0 ) );
            }
        );
    }

    /// <summary>
    /// A valid result checks out with the gathered coin total and builds result data from the
    /// checkout's rewards; an invalid result replies at once with null data.
    /// </summary>
    public override void HandleReqBattleResultEvent( EventArgs eventArgs )
    {
        ClCvEventMgr.ReqBattleResultEventArgs reqBattleResultEventArgs = eventArgs as ClCvEventMgr.ReqBattleResultEventArgs;

        BattleResultData battleResultData = null;

        if( this._raidBattleScene._battleResult != BattleResultType.InvalidResultType )
        {
            this.SendCheckoutRaidClSvEvent( true, this._raidBattleScene._battleResult, false, delegate( Entity.RaidCheckoutResult result ) 
                {
                    Entity.UnifiedChanged uc = result.rewards;

                    long gettedCoin = 0;
                    int gettedBattleExp = 0;
                    int gettedRankExp = 0;

                    // Rewards are recorded for any result whose checkout returns them, not only
                    // for a win.
                    if( uc != null )
                    {
                        this._raidBattleScene._clientLogic.UpdateUnifiedChanged( uc );

                        if( uc.createdItems != null && uc.createdItems.kaizinCards != null )
                        {
                            foreach( Entity.KaizinCard card in uc.createdItems.kaizinCards )
                            {
                                ( this._raidBattleScene._battleRewardData as RaidBattleRewardData ).AddAcquiredKaizinCardId( card.itemId );
                            }
                        }

                        if( uc.createdGifts != null )
                        {
                            foreach( Entity.GiftBox gift in uc.createdGifts )
                            {
                                foreach( Entity.RewardQuantity rewardQuantity in gift.rewards )
                                {
                                    if( rewardQuantity.type == ( int )CountableItemType.KAIZIN_CARD )
                                    {
                                        int itemId = rewardQuantity.id;
                                        int categoryType = ClientCommonFunc.GetItemCategoryType( itemId );
                                        // Only gift entries typed as kaizin cards are considered,
                                        // split by item category, and entries with reason 48 are
                                        // skipped.
                                        if( categoryType == ItemCategoryType.KaizinCard && rewardQuantity.reason != 48 )
                                        {
                                            ( this._raidBattleScene._battleRewardData as RaidBattleRewardData ).AddAcquiredKaizinCardId( rewardQuantity.id );
                                        }

                                        if( categoryType == ItemCategoryType.PartsCard && rewardQuantity.reason != 48 )
                                        {
                                            ( this._raidBattleScene._battleRewardData as RaidBattleRewardData ).AddAcquiredPartsCardId( rewardQuantity.id );
                                        }
                                    }
                                }
                            }
                        }

                        // Each stack is recorded once per unit of its delta; a delta of 3 adds it
                        // three times, and a delta of zero or less adds nothing.
                        if( uc.normalItemStacks != null )
                        {
                            foreach( Entity.ItemStackChanged itemStack in uc.normalItemStacks )
                            {
                                RaidBattleRewardData rewardData = this._raidBattleScene._battleRewardData as RaidBattleRewardData;
                                for( int i = 0; i < itemStack.delta; i++ )
                                {
                                    rewardData.AddAcquiredNormalItemId( itemStack );
                                }
                            }
                        }

                        if( uc.money != null )
                        {
                            gettedCoin = uc.money.delta;
                        }

                        if( uc.exp != null )
                        {
                            gettedBattleExp = uc.exp.delta;
                        }

                        if( uc.rankPnt != null )
                        {
                            gettedRankExp = uc.rankPnt.delta;
                        }
                    }

                    if( ClCvCommonInterface.Instance._clCtrl.IsExistEvent( EventData.EventGroupType.CollectionEvent ) && uc != null && uc.itemCollectionPnt != null )
                    {
                        this._raidBattleScene._battleRewardData.SetCollectionEventPoint( uc.itemCollectionPnt.delta );
                    }

                    // The result combines scene state, the reward deltas and the checkout's step
                    // reward and rank point progression.
                    battleResultData = new RaidBattleResultData( this._raidBattleScene._prevSceneId, this._raidBattleScene._missionRaidEnterType, this._raidBattleScene._battleResult, this._raidBattleScene._maxDamage, this._raidBattleScene._battleRewardData, gettedCoin, gettedBattleExp, gettedRankExp, result.stepReward, result.rankPnt, result.nextStepRankPnt, result.nextStepRewards );
                    reqBattleResultEventArgs._handleResBattleResultEvent( new ClCvEventMgr.ResBattleResultEventArgs( this._raidBattleScene._battleResult, battleResultData ) );
                }
            );
        }
        else
        {
            reqBattleResultEventArgs._handleResBattleResultEvent( new ClCvEventMgr.ResBattleResultEventArgs( this._raidBattleScene._battleResult, battleResultData ) );
        }
    }
}
