/*
 * Handles a raid battle entered by meeting an enemy during a mission. A begin request posts the
 * conquest value plus one and starts the battle through the scene, which later calls back into
 * SendResEnterRaidBattle to hand UI data to the view. Retreat and battle-result requests both post
 * to the end endpoint. Each applies the returned unified changes and raid count, then answers
 * through ClCvEventMgr. The result path also collects acquired cards, items and coins into the
 * scene's shared reward data.
 */
using System;
using System.Collections.Generic;
using static CommonDefine;
using JsonFx.Json;

public class EncounterRaidBattleBehavior : RaidBattleBehavior
{
    public EncounterRaidBattleBehavior( RaidBattleScene raidBattleScene ) : base( raidBattleScene ) {}

    /// <summary>
    /// Rebinding the retreat handler here routes retreat requests to this behavior's end request
    /// while the scene has this behavior selected.
    /// </summary>
    public override void UpdateHandler()
    {
        ClCvEventMgr.HandleReqRetreatRaidBattleEvent = new EventHandlerWithArgs( this.HandleReqRetreatRaidBattleEvent );
    }

    private long DecRewardCoin()
    {
        long decCoin = 0;
        
        if( this._raidBattleScene._inGameScene._missionRewardData._cmPaneltyCoin > 0 )
        {
            decCoin = -this._raidBattleScene._inGameScene._missionRewardData._cmPaneltyCoin;
        }
        else if( this._raidBattleScene._inGameScene._missionRewardData._cmPaneltyCoin != -1 )
        {
            decCoin = -this._raidBattleScene._inGameScene._missionRewardData._cmResultCoin;
        }

        this._raidBattleScene._battleRewardData.AddRewardCoin( decCoin );

        return decCoin;
    }

    /// <summary>
    /// Wraps both deck snapshots, the buffs and the current mission id and level into
    /// mission-sourced UI data tagged as an encounter, then hands it to the view.
    /// </summary>
    public override void SendResEnterRaidBattle( BattleKaizinCardDeckData userDeckData, BattleKaizinCardDeckData opponentDeckData, List<ActionCvData> buffActionCvDataList, int raidBattleDbId, float allOutAttackValue, bool receivedRaidPush )
    {
        int missionId = this._raidBattleScene._inGameScene._missionDataCl._id;
        int missionLv = this._raidBattleScene._inGameScene._missionLvMgr.GetMissionLv();
        RaidBattleUiDataFromMission raidBattleUiData = new RaidBattleUiDataFromMission( userDeckData, opponentDeckData, buffActionCvDataList, raidBattleDbId, missionId, missionLv, allOutAttackValue, receivedRaidPush, MissionRaidEnterType.Encounter );
        ClCvEventMgr.SendResEnterRaidBattleEvent( new ClCvEventMgr.ResEnterRaidBattleEventArgs( raidBattleUiData ) );
    }

    /// <summary>
    /// Called by the scene after it has set the previous scene to the mission scene and selected
    /// this behavior. The server response supplies the enemy id, level, hp, max hp, attack and raid
    /// battle id. The push flag comes from the request arguments, and spent battle energy is passed
    /// as zero.
    /// </summary>
    public void HandleReqEnterRaidBattleEvent( EventArgs eventArgs )
    {
        ClCvEventMgr.ReqEnterRaidBattleEventArgs reqEnterRaidBattleEventArgs = eventArgs as ClCvEventMgr.ReqEnterRaidBattleEventArgs;

        Entity.BeginRailBattleParam param = new Entity.BeginRailBattleParam();
        // The helper count is fixed at two.
        param.helperCnt = 2;
        // The request asks for one past the current conquest value; for example a current value of
        // 4 posts 5.
        param.conquestValue = reqEnterRaidBattleEventArgs._curConquestValue + 1;

        ClientResource.Post( 
            ClientResource.GetUri( "/players/{0}/railBattle/begin", this._raidBattleScene._clientLogic._accountClData._playerId ),
            param,
            delegate( Response res )
            {
                Entity.BeginRailBattleResult result = JsonReader.Deserialize<Entity.BeginRailBattleResult>( res.recvString );

                // Unified changes are applied before entering the battle, so player state reflects
                // the server response first.
                this._raidBattleScene._clientLogic.UpdateUnifiedChanged( result.uc );

                // Hp and max hp are narrowed to int for the scene's entry method.
                this._raidBattleScene.EnterRaidBattle( result.enemyId, result.lv, (int)result.hp, (int)result.maxHp, result.atk, result.railBattleId, reqEnterRaidBattleEventArgs._receivedRaidPush, 0, result.helpers );
            }
        );
    }

    /// <summary>
    /// Retreat ends the battle on the server with the enemy's damage and current hp but zero turns,
    /// and discards every reward gathered so far.
    /// </summary>
    private void HandleReqRetreatRaidBattleEvent( EventArgs eventArgs )
    {
        int dmg = this._raidBattleScene.GetRaidEnemyReceivedDamage();
        int hp = this._raidBattleScene.GetRaidEnemyCurHp();

        Entity.EndRailBattleParam param = new Entity.EndRailBattleParam();
        param.dmg = dmg;
        param.hp = hp;
        param.turns = 0;

        ClientResource.Post( 
            ClientResource.GetUri( "/players/{0}/railBattle/end", this._raidBattleScene._clientLogic._accountClData._playerId ),
            param,
            delegate( Response res )
            {
                Entity.EndRailBattleResult result = JsonReader.Deserialize<Entity.EndRailBattleResult>( res.recvString );

                this._raidBattleScene._clientLogic.UpdateUnifiedChanged( result.uc );

                this._raidBattleScene._clientLogic._raidCount = result.raidCnt;

                this._raidBattleScene._sentPush = result.pushSent;

                // Reward data is cleared before it is applied, so the apply event carries an empty
                // reward; battle save data is dropped afterwards.
                this._raidBattleScene._battleRewardData.Clear();
                ClEventMgr.SendApplyBattleRewardDataEvent( new ClEventMgr.ApplyBattleRewardDataEventArgs( this._raidBattleScene._battleRewardData ) );
                this._raidBattleScene.ClearBattleSaveData();

                // The retreat response carries zero.
                ClCvEventMgr.SendResRetreatRaidBattleEvent( new ClCvEventMgr.ResRetreatRaidBattleEventArgs( 0 ) );
            }
        );
    }

    /// <summary>
    /// With a valid battle result, posts the end request and builds the result data inside the
    /// callback; with an invalid result, replies at once with null result data.
    /// </summary>
    public override void HandleReqBattleResultEvent( EventArgs eventArgs )
    {
        ClCvEventMgr.ReqBattleResultEventArgs reqBattleResultEventArgs = eventArgs as ClCvEventMgr.ReqBattleResultEventArgs;

        BattleResultData battleResultData = null;

        if( this._raidBattleScene._battleResult != BattleResultType.InvalidResultType )
        {
            int dmg = this._raidBattleScene.GetRaidEnemyReceivedDamage();
            int hp = this._raidBattleScene.GetRaidEnemyCurHp();

            Entity.EndRailBattleParam param = new Entity.EndRailBattleParam();
            param.dmg = dmg;
            param.hp = hp;
            // Unlike retreat, the actual turn count is reported.
            param.turns = this._raidBattleScene._turnCount;

            ClientResource.Post( 
                ClientResource.GetUri( "/players/{0}/railBattle/end", this._raidBattleScene._clientLogic._accountClData._playerId ),
                param,
                delegate( Response res )
                {
                    Entity.EndRailBattleResult result = JsonReader.Deserialize<Entity.EndRailBattleResult>( res.recvString );

                    this._raidBattleScene._clientLogic.UpdateUnifiedChanged( result.uc );

                    this._raidBattleScene._clientLogic._raidCount = result.raidCnt;

                    this._raidBattleScene._sentPush = result.pushSent;

                    // Acquired cards, items and the mission coin are added to the reward data only
                    // on a win; other results still apply the reward data and report experience
                    // deltas.
                    if( this._raidBattleScene._battleResult == BattleResultType.Win )
                    {
                        if( result.uc != null )
                        {
                            if( result.uc.createdItems != null && result.uc.createdItems.kaizinCards != null )
                            {
                                foreach( Entity.KaizinCard card in result.uc.createdItems.kaizinCards )
                                {
                                    ( this._raidBattleScene._battleRewardData as RaidBattleRewardData ).AddAcquiredKaizinCardId( card.itemId );
                                }
                            }

                            if( result.uc.createdItems != null && result.uc.createdItems.partsCards != null )
                            {
                                foreach( Entity.PartsCard card in result.uc.createdItems.partsCards )
                                {
                                    ( this._raidBattleScene._battleRewardData as RaidBattleRewardData ).AddAcquiredPartsCardId( card.itemId );
                                }
                            }

                            // Gift rewards count only entries typed as kaizin cards. The category
                            // of each item id then decides whether it is recorded as a kaizin card
                            // or a parts card. Entries with reason 48 are skipped.
                            if( result.uc.createdGifts != null )
                            {
                                foreach( Entity.GiftBox gift in result.uc.createdGifts )
                                {
                                    foreach( Entity.RewardQuantity rewardQuantity in gift.rewards )
                                    {
                                        if( rewardQuantity.type == ( int )CountableItemType.KAIZIN_CARD )
                                        {
                                            int itemId = rewardQuantity.id;
                                            int categoryType = ClientCommonFunc.GetItemCategoryType( itemId );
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

                            if( result.uc.normalItemStacks != null )
                            {
                                // Each changed stack is recorded once here, whatever its delta.
                                foreach( Entity.ItemStackChanged itemStack in result.uc.normalItemStacks )
                                {
                                    ( this._raidBattleScene._battleRewardData as RaidBattleRewardData ).AddAcquiredNormalItemId( itemStack );
                                }
                            }
                        }

                        // The mission's result coin is added to the reward coin, separately from
                        // the server's money delta reported below.
                        this._raidBattleScene._battleRewardData.AddRewardCoin( this._raidBattleScene._inGameScene._missionRewardData._cmResultCoin );
                    }

                    // Collection event points are set only while a collection event exists and the
                    // response carries them, whatever the battle result.
                    if( ClCvCommonInterface.Instance._clCtrl.IsExistEvent( EventData.EventGroupType.CollectionEvent ) && result.uc != null && result.uc.itemCollectionPnt != null )
                    {
                        this._raidBattleScene._battleRewardData.SetCollectionEventPoint( result.uc.itemCollectionPnt.delta );
                    }

                    // The reward data is applied before the result is built, and the result holds
                    // that same instance.
                    ClEventMgr.SendApplyBattleRewardDataEvent( new ClEventMgr.ApplyBattleRewardDataEventArgs( this._raidBattleScene._battleRewardData ) );

                    // Each delta stays zero when the response's unified changes or that field are
                    // missing.
                    long gettedCoin = 0;
                    int gettedBattleExp = 0;
                    int gettedRankExp = 0;

                    if( result.uc != null )
                    {
                        if( result.uc.money != null )
                        {
                            gettedCoin = result.uc.money.delta;
                        }

                        if( result.uc.exp != null )
                        {
                            gettedBattleExp = result.uc.exp.delta;
                        }

                        if( result.uc.rankPnt != null )
                        {
                            gettedRankExp = result.uc.rankPnt.delta;
                        }
                    }

                    // The result combines scene state, the reward deltas and the server's step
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
