using System;
using System.Collections.Generic;

public class BossBattleScene : BattleScene
{
    /// <summary>
    /// Shared in-game scene: this class writes the mission id into its mission data, resets and
    /// advances its level manager, and reads its slot control type and mission level.
    /// </summary>
    private InGameScene _inGameScene;

    public BossBattleScene( ClientLogic clientLogic, InGameScene inGameScene )
        : base( clientLogic, SceneId.BossBattleScene )
    {
        _inGameScene = inGameScene;
        _battleRewardData = new BattleRewardData();

        // -1 means no boss battle is in progress. HandleMoveToBossBattleScene sets a real id, and
        // the exit handler sets it back to -1 before any server call.
        _missionId = -1;
    }

    public int _missionId { get; private set; }


    public override void Init()
    {
        base.Init();
    }

    public override void InitHandler()
    {
        base.InitHandler();
        // These are plain assignments, not subscriptions, so each call replaces whatever handler
        // was there before; the scene that last ran InitHandler receives these requests.
        ClCvEventMgr.HandleReqEnterBossBattleEvent = new EventHandlerWithArgs( HandleReqEnterBossBattleEvent );
        ClCvEventMgr.HandleReqExitBossBattleEvent = new EventHandlerWithArgs( HandleReqExitBossBattleEvent );
        ClCvEventMgr.HandleReqRetreatBossBattleEvent = new EventHandlerWithArgs( HandleReqRetreatBossBattleEvent );
    }

    protected override int GetRandomSlotPatternId()
    {
        // Only the Auto control type counts as auto. Any other slot control type asks the pattern
        // database for a non-auto pattern from the same probability id.
        bool isAuto = ( _inGameScene._slotMachControlType == SlotMachControlType.Auto );
        return TacticsMachSlotPatternDbMgr.Instance.GetRandomSlotPatternId( _slotPatternProbId, isAuto );
    }

    /// <summary>
    /// A continue goes straight to the boss battle; otherwise the mission room is begun on the
    /// server with the active deck and the move happens in its reply.
    /// </summary>
    private void HandleReqEnterBossBattleEvent( EventArgs eventArgs )
    {
        // The handler relies on the event carrying ReqEnterBossBattleEventArgs, because a cast
        // with as gives null for any other type.
        var args = ( eventArgs as ClCvEventMgr.ReqEnterBossBattleEventArgs );

        // The pool is fetched on both paths but is read only on the begin path, where the active
        // deck's equipped cards become the item numbers.
        Entity.CardDeckPool cardDeckPool = _clientLogic._kaizinCardMgr.GetCardDeckPool();
        if ( args._isContinue )
        {
            HandleMoveToBossBattleScene( args._missionId );
        }
        else
        {
            // activeDeck is used as an index into decks, so it must point at an existing deck.
            long[] equipCardNoList = ClientCommonFunc.GetEquipCardNoList( cardDeckPool.decks[cardDeckPool.activeDeck] );
            Entity.CreateMissionParam param = new Entity.CreateMissionParam();
            param.txNo = _clientLogic._txNo;
            param.missionId = args._missionId;
            param.lv = 0;
            param.cardDeckPool = cardDeckPool;
            param.itemNos = equipCardNoList;
            // The move into the boss battle happens only inside the reply, after the server's
            // unified changes are applied, so a begin the server never answers leaves the scene
            // unchanged.
            ClientResource.Post( ClientResource.GetUri( "/players/{0}/missionRoom/begin", _clientLogic._accountClData._playerId ), param, ( Response res ) =>
            {
                Entity.BeginMissionResult result = JsonFx.Json.JsonReader.Deserialize<Entity.BeginMissionResult>( res.recvString );
                _clientLogic.UpdateUnifiedChanged( result.uc );
                HandleMoveToBossBattleScene( args._missionId );
            } );
        }
        // This runs at once on both paths, before the begin reply arrives. The recorded actions
        // are read and cleared on a win at exit, and cleared unread on any other result.
        ClientActionRecorder.PrepareRecord();
    }

    /// <summary>
    /// Resets the mission level and moves it on one mode; the enemy side is always the single hero
    /// of the mission.
    /// </summary>
    public void HandleMoveToBossBattleScene( int missionId )
    {
        _missionId = missionId;
        _inGameScene._missionDataCl._id = missionId;
        _inGameScene._missionLvMgr.Reset();
        // The exit handler later reads GetMissionLv from this same manager, so the level sent with
        // the mission end starts from this reset.
        _inGameScene._missionLvMgr.ProgressNextMode();

        //ユーザーカードデータ
        List<BattleKaizinCardData> userKaizinCardList = new List<BattleKaizinCardData>();
        List<KaizinCardData> equipKaizinCardList = new List<KaizinCardData>();
        // The method fills the list that is passed in rather than returning a new one.
        _clientLogic._kaizinCardMgr.GetEquipKaizinCardList( equipKaizinCardList );
        foreach ( KaizinCardData card in equipKaizinCardList )
        {
            BattleKaizinCardData cardData = new BattleKaizinCardData( card );
            userKaizinCardList.Add( cardData );
        }

        //敵カード
        List<BattleKaizinCardData> opponentKaizinCardList = new List<BattleKaizinCardData>();
        int enemyDbId = ClientCommonFunc.GetHeroEnemyDbId( missionId );
        // The opponent is built from the mission's hero enemy id and a fresh unique enemy number.
        // Every other argument is fixed here.
        BattleKaizinCardData heroCardData = new BattleKaizinCardData( ActorType.Opponent, OpponentType.Enemy, ClientCommonFunc.GetUniqueEnemyNo(), enemyDbId, 0, 0, 1f, null, 0, 0f, SupporterType.None, 0f );
        opponentKaizinCardList.Add( heroCardData );

        //バトルデータ
        _battleData = new BattleData( BattleType.BossBattle, userKaizinCardList, OpponentType.Enemy, opponentKaizinCardList );


        // Both deck Init calls append to this list by ref, user deck first and opponent deck
        // second, and the UI data later receives the combined list.
        List<ActionCvData> buffActionCvDataList = new List<ActionCvData>();

        //自分
        _userKaizinCardDeck = new BattlerKaizinCardDeck( this );
        _userKaizinCardDeck.Init( userKaizinCardList, ref buffActionCvDataList );
        // Both deck data objects are captured before the server call, so the reply's closure uses
        // the decks as they were built here.
        BattleKaizinCardDeckData userDeckData = _userKaizinCardDeck.GetBattleKaizinCardDeckData();

        //敵
        _opponentKaizinCardDeck = new BossKaizinCardDeck( this );
        _opponentKaizinCardDeck.Init( opponentKaizinCardList, ref buffActionCvDataList );
        BattleKaizinCardDeckData opponentDeckData = _opponentKaizinCardDeck.GetBattleKaizinCardDeckData();

        Entity.BeginMiscBattleParam battleParam = new Entity.BeginMiscBattleParam();
        // The helpers returned for this request are passed on to HandleEnterBattle.
        battleParam.helperCnt = 2;

        ClientResource.Post( ClientResource.GetUri( "/players/{0}/miscBattle/begin", _clientLogic._accountClData._playerId ), battleParam, ( Response res ) =>
        {
            Entity.BeginMiscBattleResult result = JsonFx.Json.JsonReader.Deserialize<Entity.BeginMiscBattleResult>( res.recvString );
            _clientLogic.UpdateUnifiedChanged( result.uc );
            HandleEnterBattle( result.helpers, () =>
            {
                // _allOutAttackValue is read when this callback runs, after HandleEnterBattle, not
                // when the decks were built.
                BossBattleUiData bossBattleUiData = new BossBattleUiData( userDeckData, opponentDeckData, buffActionCvDataList, _missionId, _allOutAttackValue );
                ClCvEventMgr.SendResEnterBossBattleEvent( new ClCvEventMgr.ResEnterBossBattleEventArgs( bossBattleUiData ) );
            } );
        } );
    }

    private void HandleReqExitBossBattleEvent( EventArgs eventArgs )
    {
        var args = ( eventArgs as ClCvEventMgr.ReqExitBossBattleEventArgs );
        _missionId = -1;

        int missionLv = _inGameScene._missionLvMgr.GetMissionLv();
        // This id was written by HandleMoveToBossBattleScene, so the area, stage and level all
        // come from the mission that was entered.
        int missionDbId = _inGameScene._missionDataCl._id;
        int areaDbId = MissionDbMgr.GetAreaDbId( missionDbId );

        AreaData areaData = _clientLogic._worldData.GetAreaData( areaDbId );
        // Copies the area's per-stage hero states so the state for this stage can be changed and
        // sent with the mission end.
        HeroClearState[] heroClearStateList = new HeroClearState[ areaData._svData.heroes.Count ];
        for ( int i = 0; i < areaData._svData.heroes.Count; i++ )
        {
            // Each stored int is cast to HeroClearState, so the stored values must match the
            // enum's values.
            heroClearStateList[i] = (HeroClearState)areaData._svData.heroes[i];
        }

        int stageDbId = MissionDbMgr.GetStageDbId( missionDbId );
        StageDbData stageDbData = StageDbMgr.Instance.GetStageDbData( stageDbId );
        // Stage numbers start at 1, so stage 1 maps to index 0.
        int stageIndex = stageDbData.stage - 1;

        // Any result other than Win takes the cancel path and leaves the hero states unchanged.
        if ( args._battleResultType == BattleResultType.Win )
        {
            MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData( missionDbId );
            // A win on a mission that is not a boss type sets this stage to Hidden.
            HeroClearState heroClearState = HeroClearState.Hidden;
            if ( missionDbData.missionType == MissionType.Boss )
            {
                heroClearState = HeroClearState.Cleared;
            }
            // Only the copied array is changed here; for a stage of 3 it writes index 2, and the
            // stored area data is updated later in the reply.
            heroClearStateList[stageIndex] = heroClearState;

            string json = ClientActionRecorder.GetClientActionData();
            // The record is taken and then cleared, so it is sent with this end only once.
            ClientActionRecorder.Clear();
            MissionCompleteSvData missionCompleteSvData = new MissionCompleteSvData( _clientLogic._txNo, null, missionLv, heroClearStateList, false, json );

            string path = "/players/{0}/missionRoom/end";
            if ( RbDebug._setting._IsDevMode )
            {
                // Dev mode sends the same data to a different end path.
                path = "/players/{0}/missionRoom/endDev";
            }

            ClientResource.Post( ClientResource.GetUri( path, _clientLogic._accountClData._playerId ), missionCompleteSvData._entity, ( Response res ) =>
             {
                 Entity.UnifiedChanged uc = JsonFx.Json.JsonReader.Deserialize<Entity.UnifiedChanged>( res.recvString );
                 _clientLogic.UpdateUnifiedChanged( uc );

                 // The area data is changed only after the server has accepted the end, and only
                 // for a stage index that is not negative.
                 if ( stageIndex >= 0 )
                 {
                     // The chosen state is written back as an int into the same list that was
                     // copied from.
                     areaData._svData.heroes[stageIndex] = (int)heroClearState;
                 }

                 ClCvEventMgr.SendResExitBossBattleEvent( new ClCvEventMgr.ResExitBossBattleEventArgs( args._battleType, args._battleResultType ) );
             } );
        }
        else
        {
            // The recorder is cleared without sending its data. The cancel reply's content is not
            // read, and the exit event goes out with the same battle type and result.
            ClientActionRecorder.Clear();
            ClientResource.Post( ClientResource.GetUri( "/players/{0}/missionRoom/cancel", _clientLogic._accountClData._playerId ), null, ( Response res ) =>
            {
                ClCvEventMgr.SendResExitBossBattleEvent( new ClCvEventMgr.ResExitBossBattleEventArgs( args._battleType, args._battleResultType ) );
            } );
        }
    }

    private void HandleReqRetreatBossBattleEvent( EventArgs eventArgs )
    {
        // A retreat makes no server call and replies at once with null event args.
        ClCvEventMgr.SendResRetreatBossBattleEvent( null );
    }

    protected override void HandleReqBattleResultEvent( EventArgs eventArgs )
    {
        var args = ( eventArgs as ClCvEventMgr.ReqBattleResultEventArgs );
        BattleResultData battleResultData = null;

        // With an invalid result no server call is made, and the response carries a null result
        // data.
        if ( _battleResult != BattleResultType.InvalidResultType )
        {
            Entity.EndMiscBattleParam param = new Entity.EndMiscBattleParam();
            ClientResource.Post( ClientResource.GetUri( "/players/{0}/miscBattle/end", _clientLogic._accountClData._playerId ), param, ( Response res ) =>
            {
                Entity.EndMiscBattleResult result = JsonFx.Json.JsonReader.Deserialize<Entity.EndMiscBattleResult>( res.recvString );
                // The end reply may have no unified changes, so they are applied only when
                // present.
                if ( result.uc != null )
                {
                    _clientLogic.UpdateUnifiedChanged( result.uc );
                }

                // Boss battles give no card or coin, so an empty reward is sent on a win and it
                // carries only the event points, if any.
                BattleRewardData dmBattleRewardData = new BattleRewardData();
                if ( _battleResult == BattleResultType.Win )
                {
                    // The apply event receives the same object that is later given event points
                    // and placed in the result data, but it is sent before those points are set.
                    ClEventMgr.SendApplyBattleRewardDataEvent( new ClEventMgr.ApplyBattleRewardDataEventArgs( dmBattleRewardData ) );
                }

                // merge後もシングルイベント専用処理が必要な課題に対応
                if ( ClCvCommonInterface.Instance._clCtrl.IsExistEvent( EventType.SingleItemCollection ) && result.uc != null &&
                        result.uc.itemCollectionPnt != null )
                    {
                        // The points are set only when the single item collection event exists and
                        // the reply carries a collection point change; the delta is used, not a
                        // total.
                        dmBattleRewardData.SetCollectionEventPoint( result.uc.itemCollectionPnt.delta );
                    }

                battleResultData = new BattleResultData( _battleData._battleType, _battleResult, _maxDamage, dmBattleRewardData );
                // The response goes out through the callback the requester supplied in the args,
                // not through an event manager send.
                args._handleResBattleResultEvent.Invoke( new ClCvEventMgr.ResBattleResultEventArgs( _battleResult, battleResultData ) );
            } );
        }
        else
        {
            args._handleResBattleResultEvent.Invoke( new ClCvEventMgr.ResBattleResultEventArgs( _battleResult, battleResultData ) );
        }
    }
}
