/*
 * Runs a battle against enemy cards inside an in-game mission, answering the enter, exit, retreat
 * and result requests whose handlers InitHandler wires up. On enter, it builds the player deck
 * from equipped cards and the opponent deck from the slot pattern, restores saved values if any,
 * then posts a begin request. Only in that request's callback does it send the UI data and save
 * the battle. On result, it posts an end request, then fills _battleRewardData with cards and coin
 * on a win or a coin deduction otherwise, broadcasts it and replies. _battleRewardData and the
 * in-game scene's _missionRewardData are shared by all these steps.
 */
using System;
using System.Collections.Generic;

public class AcdBattleScene : BattleScene
{
    public AcdBattleScene( ClientLogic clientLogic, InGameScene inGameScene )
        : base( clientLogic, SceneId.AcdBattleScene )
    {
        _inGameScene = inGameScene;
        _battleRewardData = new BattleRewardData();
        // -1 means no battle is active; the exit handler sets it back to -1.
        _missionId = -1;
    }


    public InGameScene _inGameScene { get; private set; }
    public int _missionId { get; private set; }


    public override void Init()
    {
        base.Init();
    }

    public override void InitHandler()
    {
        base.InitHandler();
        // Each handler is assigned rather than added, so it replaces whatever handler that event
        // held before.
        ClCvEventMgr.HandleReqEnterAcdBattleEvent = new EventHandlerWithArgs( HandleReqEnterAcdBattleEvent );
        ClCvEventMgr.HandleReqExitAcdBattleEvent = new EventHandlerWithArgs( HandleReqExitAcdBattleEvent );
        ClCvEventMgr.HandleReqRetreatAcdBattleEvent = new EventHandlerWithArgs( HandleReqRetreatAcdBattleEvent );
        ClCvEventMgr.HandleReqTmResultDataCvEvent = new EventHandlerWithArgs( HandleReqTmResultDataCvEvent );
    }

    /// <summary>
    /// Draws one card at random from the mission's card event, which is chosen by the current
    /// mission level and drop slot pattern. Steal patterns add the drawn id as a parts card and
    /// search patterns add it as a kaizin card; any other pattern adds no card. The result coin is
    /// added in every case.
    /// </summary>
    private void ProcessReward()
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData( _inGameScene._missionDataCl._id );
        int lv = _inGameScene._missionLvMgr.GetMissionLv();
        int dropSlotPatternId = missionDbData.dropSlotPatternDbId;
        int eventId = missionDbData.GetCardEventId( lv, dropSlotPatternId );
        MissionEventData missionEventData = MissionEventDbMgr.Instance.GetMissionEventData( eventId );
        List<ProbData> dataList = new List<ProbData>();
        missionEventData.GetProbList( dataList );

        // Keys are positions in dataList, not card ids, so the drawn key indexes straight back
        // into dataList; for example, probabilities 0.7 and 0.3 become keys 0 and 1.
        List<KeyValuePair<int, float>> probList = new List<KeyValuePair<int, float>>();
        for ( int i = 0; i < dataList.Count; i++ )
        {
            ProbData data = dataList[i];
            probList.Add( new KeyValuePair<int, float>( i, data.prob ) );
        }

        int index = ClientCommonFunc.GetRandomKeyByProb( probList, false );
        ProbData probData = dataList[index];
        CmSlotPattern pattern = CmSlotPatternDbMgr.GetCmSlotPattern( dropSlotPatternId );
        switch ( pattern )
        {
        case CmSlotPattern.TwoSteal:
        case CmSlotPattern.ThreeSteal:
            _battleRewardData.AddPartsCard( probData.id );
            break;
        case CmSlotPattern.TwoSearch:
        case CmSlotPattern.ThreeSearch:
            _battleRewardData.AddKaizinCard( probData.id );
            break;
        default:
            break;
        }

        _battleRewardData.AddRewardCoin( _inGameScene._missionRewardData._cmResultCoin );
    }

    /// <summary>
    /// A null list adds nothing, and entries whose type is neither "kaizin" nor "parts" are
    /// skipped. On a win it runs after ProcessReward, so these cards add to the drawn card.
    /// </summary>
    private void ProcessTutorialReward()
    {
        if ( _tutorialCardRewardList != null )
        {
            foreach ( MiscCmd_CardReward cardReward in _tutorialCardRewardList )
            {
                if ( cardReward.cardType == "kaizin" )
                {
                    _battleRewardData.AddKaizinCard( cardReward.cardId );
                }
                else if ( cardReward.cardType == "parts" )
                {
                    _battleRewardData.AddPartsCard( cardReward.cardId );
                }
                else
                {
                    //例外なので何もしない。
                }
            }
        }
    }


    /// <summary>
    /// Stores both decks' guts, the user's card set index, the buff item flag and the friend list,
    /// then writes to disk at once. The enter handler reads these fields back when a saved battle
    /// is resumed.
    /// </summary>
    protected override void SaveBattle()
    {
        base.SaveBattle();

        BattleSaveData battleSaveData = new BattleSaveData();
        battleSaveData._userCurGuts = _userKaizinCardDeck._curGuts;
        battleSaveData._userKaizinCardSetIndex = _userKaizinCardDeck._curKzCardSetIndex;
        battleSaveData._opponentCurGuts = _opponentKaizinCardDeck._curGuts;
        battleSaveData._isActiveBattleBuffItem = _clientLogic._normalItemMgr._isActiveBattleBuffItem;

        if ( _friendInfoList != null )
        {
            // A new list is made so later changes to _friendInfoList do not change the saved
            // entries.
            battleSaveData._friendInfoList = new List<Entity.BattlePlayer>( _friendInfoList );
        }

        SaveMgr.SaveBattle( battleSaveData );
        SaveMgr.SaveToDisk();
    }

    /// <summary>
    /// Clears both the in-game scene's record written by SaveAcdBattle on enter and the stored
    /// battle save.
    /// </summary>
    public override void ClearBattleSaveData()
    {
        _inGameScene.ClearSavedAcdBattle();
        SaveMgr.ClearBattleSaveData();
    }

    /// <summary>
    /// Stops at the first opponent card whose enemy race maps to Hero; an empty list gives false.
    /// </summary>
    private bool IsExistHero( List<BattleKaizinCardData> opponentKaizinCardList )
    {
        bool isExistHero = false;
        foreach ( BattleKaizinCardData cardData in opponentKaizinCardList )
        {
            EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData( cardData._id );
            if ( EnemyDbMgr.GetRaceType( enemyDbData.race ) == RaceType.Hero )
            {
                isExistHero = true;
                break;
            }
        }
        return isExistHero;
    }

    /// <summary>
    /// A positive penalty is charged; a penalty of exactly -1 charges nothing; any other value
    /// charges the whole result coin. For example, a penalty of 50 gives -50, and a penalty of 0
    /// with a result coin of 120 gives -120. The signed amount is both added to _battleRewardData
    /// and returned.
    /// </summary>
    private long DecRewardCoin()
    {
        long rewardCoin = 0;
        if ( _inGameScene._missionRewardData._cmPaneltyCoin > 0 )
        {
            rewardCoin = -_inGameScene._missionRewardData._cmPaneltyCoin;
        }
        else if ( _inGameScene._missionRewardData._cmPaneltyCoin != -1 )
        {
            rewardCoin = -_inGameScene._missionRewardData._cmResultCoin;
        }
        _battleRewardData.AddRewardCoin( rewardCoin );

        return rewardCoin;
    }

    protected override int GetRandomSlotPatternId()
    {
        // Auto control is passed on so the slot pattern can be drawn differently for auto play.
        bool isAuto = ( _inGameScene._slotMachControlType == SlotMachControlType.Auto );
        return TacticsMachSlotPatternDbMgr.Instance.GetRandomSlotPatternId( _slotPatternProbId, isAuto );
    }

    private void HandleReqEnterAcdBattleEvent( EventArgs eventArgs )
    {
        var args = ( eventArgs as ClCvEventMgr.ReqEnterAcdBattleEventArgs );
        _missionId = args._missionId;

        List<BattleKaizinCardData> userKaizinCardList = new List<BattleKaizinCardData>();
        List<KaizinCardData> equipKaizinCardList = new List<KaizinCardData>();
        _clientLogic._kaizinCardMgr.GetEquipKaizinCardList( equipKaizinCardList );
        foreach ( KaizinCardData card in equipKaizinCardList )
        {
            BattleKaizinCardData cardData = new BattleKaizinCardData( card );
            userKaizinCardList.Add( cardData );
        }

        _battleData = new BattleData( BattleType.AcdBattle, userKaizinCardList, OpponentType.Enemy, args._opponentKaizinCardList );

        List<ActionCvData> buffActionCvDataList = new List<ActionCvData>();

        _userKaizinCardDeck = new BattlerKaizinCardDeck( this );
        // A saved battle restores the user's guts, card set index and friend list, so a resumed
        // battle continues where it was saved.
        if ( args._battleSaveData != null )
        {
            _userKaizinCardDeck.Init( userKaizinCardList, ref buffActionCvDataList, args._battleSaveData._userCurGuts, args._battleSaveData._userKaizinCardSetIndex, -1 );
            if ( args._battleSaveData._friendInfoList != null )
            {
                _friendInfoList.Clear();
                _friendInfoList.AddRange( args._battleSaveData._friendInfoList );
            }
        }
        else
        {
            _userKaizinCardDeck.Init( userKaizinCardList, ref buffActionCvDataList );
        }

        // TwoDanger gives a boss deck if any opponent card is a Hero and an enemy deck otherwise;
        // ThreeDanger gives a mission hero deck.
        CmSlotPattern pattern = CmSlotPatternDbMgr.GetCmSlotPattern( args._cmSlotPatternDbId );
        if ( pattern == CmSlotPattern.TwoDanger )
        {
            if ( IsExistHero( args._opponentKaizinCardList ) )
            {
                _opponentKaizinCardDeck = new BossKaizinCardDeck( this );
            }
            else
            {
                _opponentKaizinCardDeck = new EnemyKaizinCardDeck( this );
            }
        }
        else if ( pattern == CmSlotPattern.ThreeDanger )
        {
            _opponentKaizinCardDeck = new MissionHeroDeck( this );
        }
        else
        {
            // 何もしない
        }
        if ( args._battleSaveData != null )
        {
            _opponentKaizinCardDeck.Init( args._opponentKaizinCardList, ref buffActionCvDataList, args._battleSaveData._opponentCurGuts );
        }
        else
        {
            _opponentKaizinCardDeck.Init( args._opponentKaizinCardList, ref buffActionCvDataList );
        }
        // Deck data is taken now and captured by the callback below, which runs only when the
        // server responds.
        BattleKaizinCardDeckData userDeckData = _userKaizinCardDeck.GetBattleKaizinCardDeckData();
        BattleKaizinCardDeckData opponentDeckData = _opponentKaizinCardDeck.GetBattleKaizinCardDeckData();

        // Coin values come from the in-game save before anything else reads them, so a later
        // retreat or loss charges the restored amounts.
        if ( args._inGameSaveData != null )
        {
            _inGameScene._missionRewardData._cmResultCoin = args._inGameSaveData._cmResultCoin;
            _inGameScene._missionRewardData._cmPaneltyCoin = args._inGameSaveData._cmPaneltyCoin;
        }
        int missionLv = _inGameScene._missionLvMgr.GetMissionLv();
        // Worked out before the post because args is only read again inside the later callback.
        bool isSavedBattle = (args._battleSaveData != null);
        // Records the slot pattern and opponents in the in-game scene; ClearBattleSaveData clears
        // this record again.
        _inGameScene.SaveAcdBattle( args._cmSlotPatternDbId, args._opponentKaizinCardList );

        Entity.BeginMiscBattleParam battleParam = new Entity.BeginMiscBattleParam();
        battleParam.helperCnt = 2;

        ClientResource.Post( ClientResource.GetUri( "/players/{0}/miscBattle/begin", _clientLogic._accountClData._playerId ), battleParam, ( Response res ) =>
        {
            Entity.BeginMiscBattleResult result = JsonFx.Json.JsonReader.Deserialize<Entity.BeginMiscBattleResult>( res.recvString );
            _clientLogic.UpdateUnifiedChanged( result.uc );
            // The UI response is sent from the callback given to HandleEnterBattle, with the
            // helpers returned by the server.
            HandleEnterBattle( result.helpers, () =>
            {
                AcdBattleUiData acdBattleUiData = new AcdBattleUiData( userDeckData, opponentDeckData,
                                                                       buffActionCvDataList,
                                                                       _inGameScene._missionDataCl._id,
                                                                       missionLv,
                                                                       _allOutAttackValue,
                                                                       args._receivedRaidPush,
                                                                       isSavedBattle );
                ClCvEventMgr.SendResEnterAcdBattleEvent( new ClCvEventMgr.ResEnterAcdBattleEventArgs( acdBattleUiData ) );
            } );

            // The battle is saved only after the begin response arrives, so nothing is saved by
            // this handler if the request never completes.
            SaveBattle();
        } );
    }

    /// <summary>
    /// Applies the mission reward data to the in-game scene and replies with the result type and
    /// coin, then resets that data. A loss is recorded only while the newbie helper key has not
    /// been saved.
    /// </summary>
    private void HandleReqExitAcdBattleEvent( EventArgs eventArgs )
    {
        var args = ( eventArgs as ClCvEventMgr.ReqExitAcdBattleEventArgs );
        _missionId = -1;

        // Must come before the Reset below, or the applied reward would already be empty.
        _inGameScene.ApplyMissionRewardData( _inGameScene._missionRewardData );

        ClCvEventMgr.SendResExitAcdBattleEvent( new ClCvEventMgr.ResExitAcdBattleEventArgs( args._battleType, args._battleResultData._resultType, args._battleResultData._battleRewardData._coin ) );

        _inGameScene._missionRewardData.Reset();

        if ( args._battleResultData._resultType == BattleResultType.Lose )
        {
            if ( !SaveMgr.IsSavedOpenBattleNewbieHelperKey() )
            {
                SaveMgr.SaveDefeatAcdBattle();
            }
        }
    }

    /// <summary>
    /// Retreat starts from an empty reward, so the only entry is the coin deduction. The signed
    /// amount is broadcast and returned, and both saves are cleared so the battle cannot be
    /// resumed.
    /// </summary>
    private void HandleReqRetreatAcdBattleEvent( EventArgs eventArgs )
    {
        _battleRewardData.Clear();
        long rewardCoin = DecRewardCoin();
        ClEventMgr.SendApplyBattleRewardDataEvent( new ClEventMgr.ApplyBattleRewardDataEventArgs( _battleRewardData ) );

        ClCvEventMgr.SendResRetreatAcdBattleEvent( new ClCvEventMgr.ResRetreatAcdBattleEventArgs( rewardCoin ) );

        ClearBattleSaveData();
    }

    /// <summary>
    /// An invalid result replies at once with null result data and makes no server call. Otherwise
    /// the reply is sent only from the end request's callback, after the reward has been built and
    /// broadcast.
    /// </summary>
    protected override void HandleReqBattleResultEvent( EventArgs eventArgs )
    {
        var args = ( eventArgs as ClCvEventMgr.ReqBattleResultEventArgs );
        BattleResultData battleResultData = null;

        if ( _battleResult != BattleResultType.InvalidResultType )
        {
            Entity.EndMiscBattleParam param = new Entity.EndMiscBattleParam();
            ClientResource.Post( ClientResource.GetUri( "/players/{0}/miscBattle/end", _clientLogic._accountClData._playerId ), param, ( Response res ) =>
            {
                Entity.EndMiscBattleResult result = JsonFx.Json.JsonReader.Deserialize<Entity.EndMiscBattleResult>( res.recvString );
                // uc can be null here, which is also why it is checked again before
                // itemCollectionPnt is read below.
                if ( result.uc != null )
                {
                    _clientLogic.UpdateUnifiedChanged( result.uc );
                }

                if ( _battleResult == BattleResultType.Win )
                {
                    ProcessReward();
                    ProcessTutorialReward();
                }
                else
                {
                    // Cleared first so that a non-win reward holds only the coin deduction and any
                    // event points.
                    _battleRewardData.Clear();
                    DecRewardCoin();
                }

                // merge後もシングルイベント専用処理が必要な課題に対応
                if ( ClCvCommonInterface.Instance._clCtrl.IsExistEvent( EventType.SingleItemCollection ) && result.uc != null &&
                        result.uc.itemCollectionPnt != null )
                    {
                        _battleRewardData.SetCollectionEventPoint( result.uc.itemCollectionPnt.delta );
                    }

                ClEventMgr.SendApplyBattleRewardDataEvent( new ClEventMgr.ApplyBattleRewardDataEventArgs( _battleRewardData ) );

                // Built inside the callback because it needs the finished _battleRewardData.
                battleResultData = new BattleResultData( _battleData._battleType, _battleResult, _maxDamage, _battleRewardData );
                args._handleResBattleResultEvent.Invoke( new ClCvEventMgr.ResBattleResultEventArgs( _battleResult, battleResultData ) );
            } );
        }
        else
        {
            // battleResultData is still null on this path.
            args._handleResBattleResultEvent.Invoke( new ClCvEventMgr.ResBattleResultEventArgs( _battleResult, battleResultData ) );
        }
    }
}
