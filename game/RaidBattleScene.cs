/*
 * Runs a raid battle scene and hands the work that depends on how it was entered to one of two
 * behavior objects. Entry requests set the previous scene and enter type, select the matching
 * behavior and forward the request. The behavior's server callbacks then come back into
 * EnterRaidBattle, which builds both decks and reports through the selected behavior.
 * Battle-result requests go to that behavior. An exit request applies mission rewards, notifies
 * the view and resets the entry state.
 */
using System;
using System.Collections.Generic;

public class RaidBattleScene : BattleScene
{
    /// <summary>
    /// Enemy hp at the moment the battle was entered; received damage is measured from this value.
    /// </summary>
    public int _raidEnemyInitHp;

    public SceneId _prevSceneId;
    public MissionRaidEnterType _missionRaidEnterType;

    /// <summary>
    /// Set from the end response in the encounter path, reported with the exit response and then
    /// reset to false.
    /// </summary>
    public bool _sentPush;

    /// <summary>
    /// Behavior chosen by UpdateHandler; it stays null until an entry request selects one.
    /// </summary>
    private RaidBattleBehavior _behavior;

    private EncounterRaidBattleBehavior _encounterRaidBattleBehavior;
    private JoinRaidBattleBehavior _joinRaidBattleBehavior;

    public InGameScene _inGameScene { get; private set; }

    public RaidBattleScene( ClientLogic clientLogic, InGameScene inGameScene ) : base( clientLogic, SceneId.RaidBattleScene )
    {
        this._inGameScene = inGameScene;

        this._battleRewardData = new RaidBattleRewardData();

        this._prevSceneId = SceneId.InvalidId;
        this._missionRaidEnterType = MissionRaidEnterType.InvalidType;

        // Both behaviors are built once and reused; switching only changes which one _behavior
        // points to.
        this._encounterRaidBattleBehavior = new EncounterRaidBattleBehavior( this );
        this._joinRaidBattleBehavior      = new JoinRaidBattleBehavior( this );
    }

    public override void Init()
    {
        base.Init();
    }

    public override void InitHandler()
    {
        base.InitHandler();

        ClCvEventMgr.HandleReqEnterRaidBattleEvent = new EventHandlerWithArgs( this.HandleReqEnterRaidBattleEvent );
        ClCvEventMgr.HandleReqExitRaidBattleEvent  = new EventHandlerWithArgs( this.HandleReqExitRaidBattleEvent );
        ClCvEventMgr.HandleReqEnterRaidRoomEvent = new EventHandlerWithArgs( this.HandleReqEnterRaidRoomEvent );
    }

    /// <summary>
    /// If the enter type is neither encounter nor join, the previously chosen behavior stays in
    /// place.
    /// </summary>
    public void UpdateHandler()
    {
        if( this._missionRaidEnterType == MissionRaidEnterType.Encounter )
        {
            this._behavior = this._encounterRaidBattleBehavior;
        }
        else if( this._missionRaidEnterType == MissionRaidEnterType.Join )
        {
            this._behavior = this._joinRaidBattleBehavior;
        }

        if( this._behavior != null )
        {
            this._behavior.UpdateHandler();
        }
    }

    /// <summary>
    /// Builds the user's side from the equipped cards, giving each the live event attack multiplier
    /// for its group, and a single enemy card with the given level and attack.
    /// </summary>
    public void EnterRaidBattle( int enemyId, float enemyLv, int enemyCurHp, int enemyMaxHp, long enemyAtk, int raidBattleDbId, bool receivedRaidPush, int spentBe, List<Entity.BattlePlayer> helpers )
    {
        // ユーザ編成
        List<BattleKaizinCardData> myKaizinCardDataList = new List<BattleKaizinCardData>();
        List<KaizinCardData> userCardDataList = new List<KaizinCardData>();
        this._clientLogic._kaizinCardMgr.GetEquipKaizinCardList( userCardDataList );
        foreach( KaizinCardData cardData in userCardDataList )
        {
            KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( cardData._id );

            int atkMul = this._clientLogic._liveEventMgr.GetLimitedPeriodAtkMul( kaizinCardDbData.groupId );

            BattleKaizinCardData kaizinCardData = new BattleKaizinCardData( cardData, atkMul );

            myKaizinCardDataList.Add( kaizinCardData );
        }

        BattleKaizinCardData enemyKaizinCardData = new BattleKaizinCardData( ActorType.Opponent, OpponentType.Enemy, ClientCommonFunc.GetUniqueEnemyNo(), enemyId, 0, 0, enemyLv, null, 0, 0f, SupporterType.None, 0f, 1 );
        enemyKaizinCardData._attackPower = ( int )enemyAtk;

        List<BattleKaizinCardData> opponentKcCardList = new List<BattleKaizinCardData>();
        opponentKcCardList.Add( enemyKaizinCardData );

        int totalBaseDeclareCost = this._clientLogic._kaizinCardMgr.GetTotalLeaderDeckCost();
        this._battleData = new RaidBattleData( BattleType.RaidBattle, myKaizinCardDataList, OpponentType.Enemy, opponentKcCardList, totalBaseDeclareCost );

        List<ActionCvData> buffActionCvDataList = new List<ActionCvData>();

        // Deck type follows the entry. A mission encounter uses a BattlerKaizinCardDeck, while
        // joining from a mission or entering from the raid scene uses a RaiderKaizinCardDeck. Any
        // other combination keeps the previous deck.
        if( this._prevSceneId == SceneId.MissionScene && this._missionRaidEnterType == MissionRaidEnterType.Encounter )
        {
            this._userKaizinCardDeck = new BattlerKaizinCardDeck( this );
        }
        else if( ( this._prevSceneId == SceneId.MissionScene && this._missionRaidEnterType == MissionRaidEnterType.Join ) || this._prevSceneId == SceneId.RaidScene )
        {
            this._userKaizinCardDeck = new RaiderKaizinCardDeck( this );
        }

        this._userKaizinCardDeck.Init( myKaizinCardDataList, ref buffActionCvDataList, -1, -1, -1 );

        this._opponentKaizinCardDeck = new RaidEnemyDeck( this );

        // The enemy deck gets the enemy's current hp and its maximum hp.
        this._opponentKaizinCardDeck.Init( opponentKcCardList, ref buffActionCvDataList, enemyCurHp, 0, enemyMaxHp );

        // Stored so that damage counts only what is dealt after this entry; an enemy entered at
        // 800 that ends at 500 reports 300.
        this._raidEnemyInitHp = enemyCurHp;

        BattleKaizinCardDeckData userDeckData = this._userKaizinCardDeck.GetBattleKaizinCardDeckData();
        BattleKaizinCardDeckData opponentDeckData = this._opponentKaizinCardDeck.GetBattleKaizinCardDeckData();

        // The enter response is sent through the currently selected behavior once
        // HandleEnterBattle invokes the callback.
        this.HandleEnterBattle( helpers, delegate 
            {
                this._behavior.SendResEnterRaidBattle( userDeckData, opponentDeckData, buffActionCvDataList, raidBattleDbId, this._allOutAttackValue, receivedRaidPush );
            }
        );
    }

    /// <summary>
    /// Clamped at zero, so a current hp above the entry hp, such as 1100 against 1000, reports 0
    /// rather than -100.
    /// </summary>
    public int GetRaidEnemyReceivedDamage()
    {
        RaidEnemyDeck raidEnemyDeck = this._opponentKaizinCardDeck as RaidEnemyDeck;

        int receivedDamage = this._raidEnemyInitHp - raidEnemyDeck._curGuts;

        if( receivedDamage < 0 )
        {
            receivedDamage = 0;
        }

        return receivedDamage;
    }

    public int GetRaidEnemyCurHp()
    {
        RaidEnemyDeck raidEnemyDeck = this._opponentKaizinCardDeck as RaidEnemyDeck;

        return raidEnemyDeck._curGuts;
    }

    public SceneId GetPrevSceneId()
    {
        return this._prevSceneId;
    }

    /// <summary>
    /// Auto mode applies only to encounters and follows the mission's slot machine control type;
    /// joined raids always request non-auto patterns.
    /// </summary>
    protected override int GetRandomSlotPatternId()
    {
        bool isAutoMode = false;

        if( this._missionRaidEnterType == MissionRaidEnterType.Encounter )
        {
            isAutoMode = this._inGameScene._slotMachControlType == SlotMachControlType.Auto;
        }

        return TacticsMachSlotPatternDbMgr.Instance.GetRandomSlotPatternId( this._slotPatternProbId, isAutoMode, null );
    }


    private void HandleReqEnterRaidBattleEvent( EventArgs eventArgs )
    {
        // Encounter entries always come from the mission scene.
        this._prevSceneId = SceneId.MissionScene;
        this._missionRaidEnterType = MissionRaidEnterType.Encounter;

        this.UpdateHandler();

        this._encounterRaidBattleBehavior.HandleReqEnterRaidBattleEvent( eventArgs );
    }

    private void HandleReqExitRaidBattleEvent( EventArgs eventArgs )
    {
        ClCvEventMgr.ReqExitRaidBattleEventArgs reqExitRaidBattleEventArgs = eventArgs as ClCvEventMgr.ReqExitRaidBattleEventArgs;

        // Mission rewards are applied and reset only when the battle was entered from the mission
        // scene.
        if( this._prevSceneId == SceneId.MissionScene )
        {
            this._inGameScene.ApplyMissionRewardData( this._inGameScene._missionRewardData );

            this._inGameScene._missionRewardData.Reset();
        }

        // The push flag is read here, before the entry state is reset below.
        ClCvEventMgr.SendResExitRaidBattleEvent( new ClCvEventMgr.ResExitRaidBattleEventArgs( reqExitRaidBattleEventArgs._battleType, reqExitRaidBattleEventArgs._battleResultData._resultType, reqExitRaidBattleEventArgs._battleResultData._battleRewardData._coin, this._sentPush ) );

        this._prevSceneId = SceneId.InvalidId;
        this._missionRaidEnterType = MissionRaidEnterType.InvalidType;

        this._sentPush = false;
    }

    private void HandleReqEnterRaidRoomEvent( EventArgs eventArgs )
    {
        // A player with zero or less battle energy gets an error response before any entry state
        // changes.
        if( this._clientLogic._player._curBattleEnergy <= 0 )
        {
            ClCvEventMgr.SendResEnterRaidRoomEvent( new ClCvEventMgr.ResEnterRaidRoomEventArgs( ClientErrorCode.NotEnoughBattleEnergy, EnterRaidRoomResultErrorType.None, null, null, null ) );
            return;
        }

        ClCvEventMgr.ReqEnterRaidRoomEventArgs reqEnterRaidRoomEventArgs = eventArgs as ClCvEventMgr.ReqEnterRaidRoomEventArgs;

        this._prevSceneId = reqEnterRaidRoomEventArgs._sceneId;
        this._missionRaidEnterType = reqEnterRaidRoomEventArgs._missionRaidEnterType;

        this.UpdateHandler();

        this._joinRaidBattleBehavior.HandleReqEnterRaidRoomEvent( eventArgs );
    }

    protected override void HandleReqBattleResultEvent( EventArgs eventArgs )
    {
        // Goes to whichever behavior the last entry selected.
        this._behavior.HandleReqBattleResultEvent( eventArgs );
    }
}
