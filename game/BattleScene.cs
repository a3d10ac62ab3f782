/*
 * Runs one battle on the client. Entering a battle resets the turn state, loads the all-out attack
 * gauge and the friend list, and then answers view events. Each tactics-machine turn settles a
 * slot pattern and builds skill, user, opponent and counter actions in that order. It applies each
 * action to its target deck to produce display data, decides win or lose, charges the gauge, sends
 * the result, and then saves or clears battle state before advancing the turn. An all-out attack
 * posts to the server first and resolves one user action in the reply. Both decks, _battleData and
 * _battleRewardData are read but never assigned here, so they must be in place before
 * HandleEnterBattle or any turn event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using JsonFx.Json;
public abstract class BattleScene : Scene{
    public BattleScene( ClientLogic clientLogic, SceneId sceneId ):base( clientLogic, sceneId ){}
    //--------------------------------------------------------------------------
    // バトル勝敗結果
    //--------------------------------------------------------------------------
    public BattleResultType _battleResult = BattleResultType.InvalidResultType;
    /// <summary>
    /// Created empty by Init. HandleEnterBattle refills it only when it is given a non-null helper
    /// list; otherwise the previous contents stay.
    /// </summary>
    public List<Entity.BattlePlayer> _friendInfoList { get; protected set; }
    public BattleRewardData _battleRewardData{ get; protected set; }
    public UserKaizinCardDeck _userKaizinCardDeck{ get; protected set; }
    public OpponentKaizinCardDeck _opponentKaizinCardDeck{ get; protected set; }
    /// <summary>
    /// Reset to 0 by Init and HandleEnterBattle, and incremented once per tactics-machine turn by
    /// ProcessTurn. All-out attacks do not count as turns.
    /// </summary>
    public int _turnCount{ get; protected set; }
    /// <summary>
    /// Filled by tutorial reward events. It is not cleared when a battle is entered.
    /// </summary>
    protected List<MiscCmd_CardReward> _tutorialCardRewardList = new List<MiscCmd_CardReward>();
    protected BattleData _battleData;
    /// <summary>
    /// Highest damage dealt by any user action, kept by UpdateMaxDamage. Nothing in this class
    /// resets it.
    /// </summary>
    public int _maxDamage;
    // 全力攻撃ゲージ MAX:1.0
    protected float _allOutAttackValue;
    //-------------------------------- implements Scene start

    // スロットパターン出現率変動DbのId
    protected int _slotPatternProbId;


    // 初期化
    public override void Init(){
        base.Init();
        // Init replaces the list object, while HandleEnterBattle clears and refills the same one.
        _friendInfoList = new List<Entity.BattlePlayer>();
        _turnCount = 0;
    }

    // ハンドラ初期化設定
    public override void InitHandler(){
        base.InitHandler();
        // Each slot is set with plain assignment, not +=. HandleEnterBattle calls InitHandler
        // again before every battle.
        ClCvEventMgr.HandleReqTmResultDataCvEvent  
            = new EventHandlerWithArgs( HandleReqTmResultDataCvEvent );
        ClCvEventMgr.HandleReqGetInfoEvent_TacticsMachUi
            =new EventHandlerWithArgs( HandleReqGetInfoEvent_TacticsMachUi );
        ClCvEventMgr.HandleReqBattleResultEvent 
            = new EventHandlerWithArgs( HandleReqBattleResultEvent );
        ClCvEventMgr.HandleTutorialBattleRewardEvent
            =new EventHandlerWithArgs( HandleTutorialBattleRewardEvent );
        ClCvEventMgr.HandleReqAllOutAttackEvent 
            = new EventHandlerWithArgs( HandleReqAllOutAttackEvent );
        ClCvEventMgr.HandleReqActivityBattleNormalItemsEvent
            = new EventHandlerWithArgs( HandleReqActivityBattleNormalItemsEvent );
        CvEventMgr.HandleReqAdjustTypeDamageEvent
            =new EventHandlerWithArgs( HandleReqAdjustTypeDamageEvent );
        CvEventMgr.HandleReqFriendAttackActionInBattleMissionEvent
            =new EventHandlerWithArgs( HandleReqFriendAttackActionInBattleMissionEvent );
        CvEventMgr.HandleReqActionTypeEffectInfoListEvent
            =new EventHandlerWithArgs( HandleReqActionTypeEffectInfoListEvent );
    }
 
    // バトルタイプ取得
    public BattleType GetBattleType(){ return _battleData._battleType; }
    public BattleResultType GetBattleResultType(){ return _battleResult; }
    #region -- 核となる関数 --
    //-------------------------------- 核となる関数 start -------------------------------

    // 対戦時の敵のアクションを作る
    protected Action GetOpponentAction(){
        // デバッグ設定に応じてアクションを設定
        if( RbDebug._setting._isDebug && ( !RbDebug._setting._isEnemyAction) ){
            // In debug with enemy actions switched off, the opponent does nothing this turn. The
            // turn handler skips a null action, and GetTotalDamage counts it as 0.
            return null;
        }

        // The opponent deck builds a fresh action on each call; the turn handler advances that
        // deck's card set afterwards.
        Action action =_opponentKaizinCardDeck.MakeAction();
        return action;
    }

    /// <summary>
    /// Adds up _damage over every card action in the action, taking each one as a CardAttackAction;
    /// a null action gives 0. For example, card actions of 120 and 80 give 200. The counter-attack
    /// uses this total.
    /// </summary>
    protected int GetTotalDamage( Action action ){
        int totalDamage = 0;
        if( action == null ){
            return totalDamage;
        }
        foreach( var cardAction in action._cardActionList ){
            var cardAttAction = cardAction as CardAttackAction;
            totalDamage += cardAttAction._damage;
        }
        return totalDamage;
    }

    //陣形が確定されて、SkillActionを詰めていく前に呼ばれる
    protected virtual int GetMatchedSlotPatternId(
        Dictionary< SlotMatchLineType, List< int > > slotIdListDict,
        out SlotMatchLineType matchedSlotLine
    ){
        int slotPatternId = 0;;
        if(
            RbDebug._setting._isDebug &&
            RbDebug._setting._tmSlotPattern != TacticsMachSlotPattern.InvalidPattern
        ){
                // A debug-forced pattern ignores the drawn slots entirely and always reports
                // Center as the matched line.
                slotPatternId = TacticsMachSlotPatternDbMgr.GetTmSlotPatternId( RbDebug._setting._tmSlotPattern );
                matchedSlotLine = SlotMatchLineType.Center;
                
        }
        else{
            // Otherwise the pattern manager picks both the pattern id and the matched line from
            // the drawn slot ids. The out parameter is assigned on both branches, as the language
            // requires.
            slotPatternId =
                TacticsMachSlotPatternDbMgr.Instance.GetMatchedSlotPatternId(
                    0,
                    slotIdListDict,
                    out matchedSlotLine,
                    3
                );
        }
        return slotPatternId;
    }

    /// <summary>
    /// Maps User to the user deck and Opponent to the opponent deck; any other value gives null.
    /// </summary>
    protected BattleKaizinCardDeck GetTargetKaizinCardDeck(
        TargetActorType targetActorType
    )
    {
        BattleKaizinCardDeck targetDeck = null;
        if( targetActorType == TargetActorType.User ) {
            targetDeck = _userKaizinCardDeck;
        }
        else if( targetActorType == TargetActorType.Opponent ) {
            targetDeck = _opponentKaizinCardDeck;
        }else {
        }

        return targetDeck;
    }

    // アクターのカイジンカードデッキを取得
    public BattleKaizinCardDeck GetKaizinCardDeck(ActorType actorType){
        // The same mapping as GetTargetKaizinCardDeck, keyed by ActorType instead and open to
        // other classes.
        BattleKaizinCardDeck cardDeck = null;
        if( actorType == ActorType.User ) {
            cardDeck = _userKaizinCardDeck;
        }
        else if( actorType == ActorType.Opponent ) {
            cardDeck = _opponentKaizinCardDeck;
        }else {
        }
        return cardDeck;
    }

    //-------------------------------- 核となる関数 end ---------------------------------
    #endregion ----

    #region -- 入り口 --
    //-------------------------------- 入り口 ここから -------------------------------
    protected void HandleEnterBattle( 
        List<Entity.BattlePlayer> helpers,
        CallbackType handleEnterBattleCb
    ){
        // Handlers are registered again first, so every event of this battle reaches this scene.
        InitHandler();
        _turnCount = 0;

        // TM抽選確率変動アイテム使用制御
        var tmActivityBattleNormalItems = _clientLogic._normalItemMgr.GetActivityBattleNormalItems();
        // Sets _slotPatternProbId from the battle items active at entry. Within this class it is
        // recomputed only here.
        CheckAndChangeTmSlotPatternProb( tmActivityBattleNormalItems );

        _battleResult = BattleResultType.InvalidResultType;
        _battleRewardData.Clear();
        if(
            RbDebug._setting._isDebug &&
            RbDebug._setting._AlwaysCanAllOutAttack
        ){
            // In this debug mode the gauge starts full, and ConsumeAllOutAttackValue also leaves
            // it untouched, so it stays full.
            _allOutAttackValue = 1.0f;
        }else{
            // 全力攻撃ゲージ取得、セーブデータになかったらデフォルト値(Max)を設定
            if( SaveMgr.IsSavedAllOutAttackValue() ){
                _allOutAttackValue = SaveMgr.LoadAllOutAttackValue();
            } else {
                _allOutAttackValue = 1.0f;
            }
        }
        // フレンド情報リスト
        if( helpers != null ){
            _friendInfoList.Clear();
            _friendInfoList.AddRange( helpers );
        }
        // The callback runs synchronously, only after the result, reward, gauge and friend list
        // are all set.
        handleEnterBattleCb();



    }
    //-------------------------------- 入り口ここまで -------------------------------
    #endregion -----



    // スロットパターンから判定し、反撃時スロットを作成して追加
    // たたかう時は反撃時スロットは使用しない(ActionがFriendAttackになる)ので実質、かばい時のみ使用
    protected virtual void CheckAndAddCounterAction(
        int slotPatternDbId,
        ref List<Action> actionList,
        Action opponentAction 
    ){
        // Counts as 0 when the opponent made no action.
        int totalDamage = GetTotalDamage( opponentAction );

        TacticsMachSlotPattern pattern =
            TacticsMachSlotPatternDbMgr.GetTmSlotPattern( slotPatternDbId );
        // Only the ThreeProvoke and TwoProvoke patterns add a counter-attack; every other pattern
        // leaves the list unchanged.
        if(
            pattern == TacticsMachSlotPattern.ThreeProvoke ||
            pattern == TacticsMachSlotPattern.TwoProvoke
        ){
            // In a provoke turn the user deck's card set advances twice: once after its normal
            // action in the turn handler and again here.
            Action action =
                _userKaizinCardDeck.MakeCounterAttackActionNew(
                    slotPatternDbId, totalDamage );
            actionList.Add( action );
            _userKaizinCardDeck.ChangeNextKaizinCardSet();
        }
    }




    protected virtual void GetSlotIdDataListDict(
        Dictionary<SlotMatchLineType,List<int>> slotIdListDict,
        Dictionary<SlotMatchLineType,List<SlotIdData>> slotIdDataListDict
    ){
        // Fills slotIdDataListDict in place from the drawn slot ids; the caller passes in an empty
        // dictionary.
        TacticsMachSlotPatternDbMgr.Instance.GetSlotIdDataListDict(
            slotIdListDict,
            slotIdDataListDict
        );
    }

    // TMスロット抽選確率変動DbのId判定＆セット
    public void CheckAndChangeTmSlotPatternProb(
        List<int> usingBattleNormalItems
    ){
        // Reduces the whole list of active item ids to a single condition-table id.
        _slotPatternProbId = TmSlotPatternConditionDbMgr.Instance.GetDbId(
                            usingBattleNormalItems
                        );
    }

    /// <summary>
    /// Only actions whose source is the user count. For the listed action types the display data is
    /// read as AttackActionCvData; other types are ignored. For example, with _maxDamage 300 an
    /// action of 450 raises it to 450, while 200 leaves it unchanged.
    /// </summary>
    private void UpdateMaxDamage( ActionCvData actionCvData ){
        if( actionCvData._action._sourceActorType != ActorType.User ){
            return;
        }
        switch( actionCvData._action._actionType ){
            case ActionType.Attack:
            case ActionType.Special:
            case ActionType.Search:
            case ActionType.Recovery:
            case ActionType.Support:
            case ActionType.FriendAttack:
            case ActionType.CounterAttack:
            case ActionType.Critical:{

                var attackActionData = actionCvData as AttackActionCvData;

                if( _maxDamage < attackActionData._damage ){
                    _maxDamage = attackActionData._damage;
                }
            }
            break;
        }
    }

    public virtual void UpdateComsumedBattleEnergy( int cost ){
        // The cost accumulates across calls, and the change time is stamped with server time, not
        // device time.
        _battleData._consumedBattleEnergy += cost;
        _battleData._recentBattleEnergyChangeDateTime = TimeMgr.GetCurServerDateTime();
    }

    
    /// <summary>
    /// Empty hooks; the turn and all-out handlers call SaveBattle while the result is still open
    /// and ClearBattleSaveData once it is decided.
    /// </summary>
    protected virtual void SaveBattle(){}

    public virtual void ClearBattleSaveData(){}

    // 全力攻撃ゲージチャージ
    private void ChargeAllOutAttackValue(){
        // Clamped at 1.0. For example, 0.9 plus a per-turn value of 0.25 gives 1.15, which is
        // stored as 1.0. Each charge is saved so that HandleEnterBattle can restore the gauge
        // later.
        _allOutAttackValue += ClientLogicConst._data.AllOutAttackValuePerTurn;
        if( _allOutAttackValue > 1.0f ){
            _allOutAttackValue = 1.0f;
        }
        SaveMgr.SaveAllOutAttackValue( _allOutAttackValue );
    }

    // 全力攻撃ゲージ消費
    private void ConsumeAllOutAttackValue(){
        // This condition holds unless debug and always-can-all-out-attack are both on; in that
        // case the gauge is neither emptied nor saved.
        if(
            !RbDebug._setting._isDebug ||
            ( RbDebug._setting._isDebug &&
              !RbDebug._setting._AlwaysCanAllOutAttack
            ) 
        ){
            _allOutAttackValue = 0.0f;
            SaveMgr.SaveAllOutAttackValue( _allOutAttackValue );
        }
    }

    /// <summary>
    /// Uses the normal battle energy change when it is present and otherwise the extra energy
    /// change, never both. The absolute value is taken, so a delta of -3 gives 3.
    /// </summary>
    public int CalcSpentBattleEnergy( Entity.UnifiedChanged uc ){
        int spentBattleEnergy = 0;
        if( uc.battleEnergy != null ){
            spentBattleEnergy = System.Math.Abs( uc.battleEnergy.delta );
        }else{
            spentBattleEnergy = System.Math.Abs( uc.extraBattleEnergy.delta );
        }
        return spentBattleEnergy;
    }

    #region -- バトルフェーズやターンフェーズの処理 --
    //-------------------- バトルフェーズやターンフェーズの処理 start ------------------
    // バトル開始アニメーション時に呼ばれる、確定スロットデータを埋め込んだTMリザルトデータを要求
    protected virtual void HandleReqTmResultDataCvEvent( EventArgs eventArgs ){
        var args = eventArgs as ClCvEventMgr.ReqTmResultDataCvEventArgs;

        var slotIdListDict = args._slotIdListDict;
        // 陣形回転情報(SlotMatchLineType.Invalidなら回転無効)
        SlotMatchLineType matchedSlotLine = SlotMatchLineType.Invalid;

        Dictionary<SlotMatchLineType,List<SlotIdData>> slotIdDataListDict = new Dictionary<SlotMatchLineType, List<SlotIdData>>();

        // The per-line slot data is built before the pattern is settled; both are sent to the view
        // and recorded.
        GetSlotIdDataListDict( slotIdListDict,slotIdDataListDict );
        // 陣形確定処理
        int slotPatternDbId = GetMatchedSlotPatternId( slotIdListDict, out matchedSlotLine );
        #region -- 実行順表示用のスロット情報作成処理 --
        //-------------------- 実行順表示用のスロット情報作成処理 start ------------------
        // 陣形の順序に並び替え

        List<int> orderedSlotIdList = new List<int>();
        // 回転してたら回転適用後のスロット順で扱う
        List<SlotIdData> actionOrderedSlotIdList = new List<SlotIdData>();

        // matchedSlotLine is filled in above, so the display order here follows the matched line,
        // or the Center line when no line matched.
        if( matchedSlotLine != SlotMatchLineType.Invalid ) {
            orderedSlotIdList = slotIdListDict[ matchedSlotLine ];
        }else{
             // 陣形なしの場合は、陣形なしに備えておいた定位置を使う。
            orderedSlotIdList = slotIdListDict[ SlotMatchLineType.Center ];
        }
        // Each entry pairs its execution position with its slot id; for example, a line of [5, 2,
        // 7] gives (0,5), (1,2), (2,7).
        for( int i = 0; i < orderedSlotIdList.Count; ++i ){
            int slotId = orderedSlotIdList[ i ];
            actionOrderedSlotIdList.Add( new SlotIdData( i, slotId ,null) );
        }

        //-------------------- 実行順表示用のスロット情報作成処理 end ------------------
        #endregion ------
        List<Action> actionList = new List<Action>();

        // The order matters. Actions are applied in list order and application stops once a target
        // deck dies, so earlier actions can cut later ones off.
        MakeSkillAction( ActorType.User, slotPatternDbId, ref actionList );

        // TMスロットの結果を UserKaizinCard に反映・アクション作成まで
        Action action = _userKaizinCardDeck.MakeAction( slotPatternDbId );
        // The user deck advances to its next card set right after acting.
        actionList.Add( action );
        _userKaizinCardDeck.ChangeNextKaizinCardSet();

        // Outside PvP battles MakeSkillAction adds nothing for the opponent.
        MakeSkillAction( ActorType.Opponent, slotPatternDbId, ref actionList );
        Action opponentAction = GetOpponentAction();

        if( opponentAction != null ){
            actionList.Add( opponentAction );
        }
        // The opponent deck advances even when it produced no action.
        _opponentKaizinCardDeck.ChangeNextKaizinCardSet();

        CheckAndAddCounterAction( slotPatternDbId, ref actionList, opponentAction );

        //陣形が確定されて、SkillActionを詰めた後
        List<ActionCvData> actionCvDataList = new List<ActionCvData>();
        // 演出用データ作り
        foreach( var act in actionList ){

            BattleKaizinCardDeck targetDeck = GetTargetKaizinCardDeck( act._targetActorType );

            // Applies the action to the deck it targets and returns the data the view animates.
            ActionCvData actionCvData = targetDeck.HandleAction( act );
            actionCvDataList.Add( actionCvData );
            UpdateMaxDamage( actionCvData );
            // Once a target dies, the remaining actions are neither applied nor included in the
            // display data.
            if( !targetDeck.IsAlive() ){
              // カイジン3体と戦ってたけど、ターン途中でやられた
              break;
            }
          }

        bool userAlive    = _userKaizinCardDeck.IsAlive();
        bool opponentAlive = _opponentKaizinCardDeck.IsAlive();
        // If both decks are dead, neither branch sets the result, so it keeps its previous value.
        if( !userAlive || !opponentAlive ){
            if( userAlive ){
                _battleResult = BattleResultType.Win;
            }else if( opponentAlive ){
                _battleResult = BattleResultType.Lose;
            }
            else{
            }
        }else{
            // ここが続いたら、次ターンへ続く
            _battleResult = BattleResultType.InvalidResultType;
        }

        // A random pattern id travels with the result for display.
        int randomSlotPatternId = GetRandomSlotPatternId();
        // The gauge is charged before the result is built, so the view receives the post-charge
        // value.
        ChargeAllOutAttackValue();
        var tacticsMachResultCvData =
            new TacticsMachResultCvData(
                slotPatternDbId,
                actionOrderedSlotIdList,
                matchedSlotLine,
                slotIdDataListDict,
                randomSlotPatternId,
                actionCvDataList,
                _allOutAttackValue
                );
        // The result goes to the view before the critical and ceiling hooks, the save and the turn
        // advance run.
        ClCvEventMgr.SendResTmResultDataCvEvent(
            new ClCvEventMgr.ResTmResultDataCvEventArgs( tacticsMachResultCvData )
        );

        ProcessCriticalAction( slotPatternDbId );
        ProcessCeiling( slotPatternDbId );

        // Battle state is saved while the battle continues and cleared once it is decided.
        if( _battleResult == BattleResultType.InvalidResultType ){
            SaveBattle();
        } else {
            ClearBattleSaveData();
        }

        TmActionData tmActionData =
            new TmActionData(
                slotPatternDbId,
                slotIdDataListDict,
                matchedSlotLine
            );
        ClientActionRecorder.RecordClientAction( tmActionData );

        // The turn counter moves last, after recording.
        ProcessTurn();
    }


    // ターン終了処理
    private void ProcessTurn(){
        ++_turnCount;
        // Only the user deck gets end-of-turn processing here.
        _userKaizinCardDeck.ProcessTurn();
    }

    protected virtual void ProcessCriticalAction( int slotPatternId ){

    }

    protected virtual void ProcessCeiling( int slotPatternId ){

    }

    private void HandleReqGetInfoEvent_TacticsMachUi( EventArgs eventArgs ){
        // Sends the UI a pattern id from the subclass's random choice.
        int slotPatternId = GetRandomSlotPatternId();
        ClCvEventMgr.SendResGetInfoEvent_TacticsMachUi(
            new ClCvEventMgr.ResGetInfoEvent_TacticsMachUiArgs( slotPatternId )
        );
    }

    protected abstract int GetRandomSlotPatternId();


    protected virtual void HandleReqBattleResultEvent( EventArgs eventArgs ){}
    private void HandleTutorialBattleRewardEvent( EventArgs eventArgs ){
        var args = eventArgs as ClCvEventMgr.TutorialBattleRewardEventArgs;
        // The field is initialised at construction, so this branch only matters if something set
        // it to null.
        if( _tutorialCardRewardList == null ){
            _tutorialCardRewardList = new List<MiscCmd_CardReward>(); 
        }
        _tutorialCardRewardList.Add( args._cardReward );
    }

    // 全力攻撃
    private void HandleReqAllOutAttackEvent( EventArgs eventArgs ){
        // 安全策
        if( ClCvCommonInterface._sceneEvtUiCtrl._isDoingAlloutTutorial ){
            // No response is sent at all while the all-out tutorial is running.
            return;
        }
        // Both _curBattleEnergy and the extra energy are checked here, as both are counted as
        // remaining energy below.
        if( _clientLogic._player._curBattleEnergy + _clientLogic._player._extraBattleEnergy > 0 ){
            // The request carries no body, and the attack itself is resolved in
            // HandleDoAllOutAttack when the reply arrives.
            ClientResource.Post(
                ClientResource.GetUri( "/players/{0}/doAllOutAttack", _clientLogic._accountClData._playerId ),
                null,
                HandleDoAllOutAttack
            );
        }else{
            // Reports NotEnoughBattleEnergy with no action data, and nothing is posted.
            ClCvEventMgr.SendResAllOutAttackEvent(
                new ClCvEventMgr.ResAllOutAttackEventArgs(
                    ClientErrorCode.NotEnoughBattleEnergy,
                    null,
                    0
                )
            );
        }
    }

    private void HandleReqActivityBattleNormalItemsEvent( EventArgs eventArgs ){
        var tmNormalItemList = _clientLogic._normalItemMgr.GetActivityBattleNormalItems();
        ClCvEventMgr.SendResActivityBattleNormalItemsEvent(
            new ClCvEventMgr.ResActivityBattleNormalItemsEventArgs( tmNormalItemList )
        );
    }

    /// <summary>
    /// Resolves a single user all-out action with the same apply, result and save steps as a turn.
    /// It advances no card set and turn count and does not charge the gauge.
    /// </summary>
    private void HandleDoAllOutAttack( Response res ){
        var actionList = new List<Action>();

        Action action = _userKaizinCardDeck.MakeAllOutAttack();
        actionList.Add( action );

        List<ActionCvData> actionCvDataList = new List<ActionCvData>();

        foreach( var act in actionList ){

            BattleKaizinCardDeck targetDeck = GetTargetKaizinCardDeck( act._targetActorType );

            ActionCvData actionCvData = targetDeck.HandleAction( act );
            actionCvDataList.Add( actionCvData );
            UpdateMaxDamage( actionCvData );
            if( !targetDeck.IsAlive() ){
              // カイジン3体と戦ってたけど、ターン途中でやられた
              break;
            }
        }

        bool userAlive    = _userKaizinCardDeck.IsAlive();
        bool opponentAlive = _opponentKaizinCardDeck.IsAlive();
        if( !userAlive || !opponentAlive ){
            if( userAlive ){
                _battleResult = BattleResultType.Win;
            }else if( opponentAlive ){
                _battleResult = BattleResultType.Lose;
            }
            else{
            }
        }else{
            // ここが続いたら、次ターンへ続く
            _battleResult = BattleResultType.InvalidResultType;
        }
        

        // The gauge is emptied before the response is built, so the view receives 0 unless the
        // debug always-full mode is on.
        ConsumeAllOutAttackValue();

        ClCvEventMgr.SendResAllOutAttackEvent(
            new ClCvEventMgr.ResAllOutAttackEventArgs(
                ClientErrorCode.NoError,
                actionCvDataList,
                _allOutAttackValue
            )
        );

        // Save Process
        if( _battleResult == BattleResultType.InvalidResultType ){
            SaveBattle();
        } else {
            ClearBattleSaveData();
        }

        // StatusChanged反映
        var uc = JsonReader.Deserialize<Entity.UnifiedChanged>( res.recvString );
        _clientLogic.UpdateUnifiedChanged( uc );

        int spentBattleEnergy = CalcSpentBattleEnergy( uc );
        // Read after UpdateUnifiedChanged has run, summing normal and extra energy.
        int remainderBattleEnergy = _clientLogic._player._curBattleEnergy + _clientLogic._player._extraBattleEnergy;
        
        ClientActionData rdalxResultActionData = new AllOutAttackActionData(
            spentBattleEnergy,
            remainderBattleEnergy
        );
        ClientActionRecorder.RecordClientAction( rdalxResultActionData );
    }

    /// <summary>
    /// The user's skills are always built; the opponent's only in PvP. The guts figures passed in
    /// belong to the other deck. Skills still running are played first, then any newly triggered
    /// skill, and each action gets the deck's skill buff applied before it is queued.
    /// </summary>
    private void MakeSkillAction(
        ActorType actorType,
        int userSlotPatternId,
        ref List<Action> actionList
    ){
        BattleKaizinCardDeck ownCardDeck = null;
        int actDeckMaxGuts = 0;
        int actDeckGuts    = 0;

        if( actorType == ActorType.User ){
            ownCardDeck = _userKaizinCardDeck;
            actDeckGuts = _opponentKaizinCardDeck._curGuts;
            actDeckMaxGuts = _opponentKaizinCardDeck._maxGuts;
        }else if( _battleData._battleType == BattleType.PvpBattle ){
            ownCardDeck = _opponentKaizinCardDeck;
            actDeckGuts = _userKaizinCardDeck._curGuts;
            actDeckMaxGuts = _userKaizinCardDeck._maxGuts;
        }

        if( ownCardDeck != null ){

            List<global::Skill.BattleSkill> runningSkillList = ownCardDeck.ActivateSkills();

            //カイジンスキル再生持続中のスキルリストの回転待機スキル->再生
            foreach( var rotateWaitSkill in runningSkillList ){
                foreach( SkillAction sAct in rotateWaitSkill._actionList ){
                    ownCardDeck.ApplySkillBuffBeforeAction( sAct );
                    actionList.Add( sAct );
                }
            }
            //カイジンスキル再生
            global::Skill.BattleSkill skill =
                ownCardDeck.MakeSkill(
                    actDeckGuts, actDeckMaxGuts, userSlotPatternId
                );
            if( skill != null ){
                foreach( SkillAction act in skill._actionList ){
                    ownCardDeck.ApplySkillBuffBeforeAction( act );
                    actionList.Add( act );
                }
            }
        }
    }
        
    protected virtual void HandleReqActionTypeEffectInfoListEvent( EventArgs eventArgs ){
        List<ActionTypeEffectInfo> actTypeInfoList = new List<ActionTypeEffectInfo>();
        int firstActionType = Convert.ToInt32( ActionType.Special );
        int lastActionType = Convert.ToInt32( ActionType.Counter );

        // Every integer from Special through Counter inclusive is cast to ActionType and given one
        // entry, carrying the user deck's buff ratio for that type.
        for( int actionType = firstActionType; actionType <= lastActionType; actionType++ ){
            ActionType actType = (ActionType)actionType;
            ActionTypeEffectInfo actTypeInfo = new ActionTypeEffectInfo(
                actType, _userKaizinCardDeck.GetActionBuffRatio( actType )
            );
            actTypeInfoList.Add( actTypeInfo );
        }

        CvEventMgr.ResActionTypeInfoList args = new CvEventMgr.ResActionTypeInfoList( actTypeInfoList );
        CvEventMgr.SendResActionTypeEffectInfoListEvent( args );
    }
    #endregion ----

    /// <summary>
    /// Empty hooks for subclasses.
    /// </summary>
    protected virtual void HandleReqAdjustTypeDamageEvent( EventArgs eventArgs ){}

    protected virtual void HandleReqFriendAttackActionInBattleMissionEvent( EventArgs eventArgs ){}
}
