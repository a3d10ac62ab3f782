/*
 * Drives the on-screen deck of one battle side: it holds the deck data and guts values, shows card
 * thumbnails, queues per-action animations and tracks buff and debuff icons. Init must run first,
 * since it fetches the guts and skill-icon controllers and fills both thumbnail lists that later
 * methods index. A battle action enters through StartAction, which fills _aniMgr through two
 * overridable builders. The queue runs while UpdateUiPerTick advances it, then is cleared, and
 * EndAction calls the caller's end callback. Subclasses supply UpdateBattleKaizinCardSetUi and may
 * replace the action builders, the attack handlers and the die action.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using static Player;

using System.Linq;

/// <summary>
/// これは一つの、変身覚醒カードデッキを表すクラスです。
/// 適切な子クラスを使えよ。
/// </summary>
public abstract class KaizinCardDeckUiCtrl : UiCtrl
{
    /// <summary>
    /// Battle screen controller that this deck reads the slot machine control type from and drives
    /// popups and hit animations through.
    /// </summary>
    public BattleUiCtrl _BattleUiCtrl;

    /// <summary>
    /// Card controllers searched by GetKaizinCardUiCtrl, counted by GetActivatedKaizinCount and
    /// advanced by EndBattleTurn; a subclass may swap the whole array when it draws a card set.
    /// </summary>
    public KaizinCardUiCtrl[] _KaizinCardUiCtrlList;
    /// <summary>
    /// Loaders for the intro thumbnails and for the thumbnails shown when an action buff fires;
    /// either may be null, which leaves its list empty.
    /// </summary>
    public PrefabLoader _KaizinCardThumbUiPl;
    public PrefabLoader _ActionBuffCardThumbUiPl;

    public GameObject[] _BeAttackedGoList;
    public FriendUiCtrl[] _FriendUiCtrlList;

    public PrefabSlot _GutsUiPs;
    public UILabel _SetNoLb;
    public UISprite _turnSp;
    public PrefabSlot _SkillIconsUiPs;

    /// <summary>
    /// Both lists are created in Init and reused by every intro, so after Init they are never null,
    /// only possibly empty.
    /// </summary>
    public List<GameObject> _KaizinCardThumbUiCtrlList { get; private set; }
    public List<GameObject> _ActionBuffCardThumbUiCtrlList { get; private set; }
    /// <summary>
    /// Compared with an action's source actor in StartAction to decide whether the turn sprite is
    /// shown; subclasses set it in Init.
    /// </summary>
    public ActorType _actorType { get; protected set; }
    public KaizinCardDeckGutsUiCtrl _GutsUiCtrl { get; protected set; }
    public SkillIconsUiCtrl _skillIconsUiCtrl { get; private set; }
    /// <summary>
    /// Set by StartAction and left in place after the action ends.
    /// </summary>
    public ActionCvData _actionCvData { get; private set; }   // 現在実行中のアクション

    public BattleKaizinCardDeckData _battleKaizinCardDeckData { get; protected set; }

    /// <summary>
    /// Stored by StartAction and invoked by EndAction, which runs when the animation queue finishes
    /// or when an effect reaches StartNext.
    /// </summary>
    protected CallbackType _endActionCb;

    /// <summary>
    /// Animation queue that advances only through UpdateUiPerTick and is cleared when a run ends.
    /// </summary>
    protected AniMgr _aniMgr = new AniMgr();
    /// <summary>
    /// Icons for active buffs and debuffs; AddSkillIcon appends to them and EndBattleTurn counts
    /// them down and drops expired ones.
    /// </summary>
    protected List<Skill.SkillIconData> _buffSkillIconDataList = new List<Skill.SkillIconData>();
    protected List<Skill.SkillIconData> _debuffSkillIconDataList = new List<Skill.SkillIconData>();

    /// <summary>
    /// Refreshed from deck data in UpdateData or replaced by UpdateAdjustedMaxGutsUi.
    /// </summary>
    protected int _maxGuts;
    protected int _curGuts;   // 変動途中の値もあるので注意

    /// <summary>
    /// Intro effect kept from StartIntroCardAni(ref, cb) so StopIntroCardAni can unload it.
    /// </summary>
    private SfxContainer _cardIntroSfx;

    /// <summary>
    /// 初期化
    /// 生成直後に呼び出すこと
    /// </summary>
    public override void Init( IUiInitData initData = null )
    {
        base.Init( initData );

        // Fetched from the prefab slot's object; UpdateUi and every guts update use it, so the
        // slot must hold a KaizinCardDeckGutsUiCtrl.
        _GutsUiCtrl = _GutsUiPs._go.GetComponent<KaizinCardDeckGutsUiCtrl>();
        foreach( KaizinCardUiCtrl kaizinCardUiCtrl in _KaizinCardUiCtrlList )
        {
            kaizinCardUiCtrl.Init();
        }

        // 変身覚醒カードサムネイル
        _KaizinCardThumbUiCtrlList = new List<GameObject>();
        if( _KaizinCardThumbUiPl != null )
        {
            // Requests 12 thumbnail objects; whatever count is returned bounds how many cards the
            // intro can show.
            _KaizinCardThumbUiPl.GetGoList( 12, _KaizinCardThumbUiCtrlList );

            // Walks backward so earlier thumbnails get higher depth: with 12 objects, index 11
            // gets 10 and index 0 gets 120, drawing the first card on top.
            int cardDepth = 10;
            for( int i = _KaizinCardThumbUiCtrlList.Count - 1; i >= 0; --i )
            {
                GameObject thumbUiGo = _KaizinCardThumbUiCtrlList[ i ];
                thumbUiGo.GetComponent<BattleKaizinCardThumbUiCtrl>().Init();
                thumbUiGo.GetComponent<BattleKaizinCardThumbUiCtrl>().ChangeDepth( cardDepth );
                cardDepth += 10;
            }
        }

        // アクション使用バフカードサムネイル
        _ActionBuffCardThumbUiCtrlList = new List<GameObject>();
        if( _ActionBuffCardThumbUiPl != null )
        {
            _ActionBuffCardThumbUiPl.GetGoList( 12, _ActionBuffCardThumbUiCtrlList );

            // Goes forward from depth 0: with 12 objects, index 0 gets 0 and index 11 gets 110, so
            // the last thumbnail, which StartIntroCardAni(AttackAction) fills first, is drawn on
            // top.
            int cardDepth = 0;
            for( int i = 0; i < _ActionBuffCardThumbUiCtrlList.Count; ++i )
            {
                GameObject thumbUiGo = _ActionBuffCardThumbUiCtrlList[ i ];
                thumbUiGo.GetComponent<BattleKaizinCardThumbUiCtrl>().Init();
                thumbUiGo.GetComponent<BattleKaizinCardThumbUiCtrl>().ChangeDepth( cardDepth );
                cardDepth += 10;
            }
        }

        foreach( FriendUiCtrl friendUiCtrl in _FriendUiCtrlList )
        {
            friendUiCtrl.Init();
        }

        // The skill icon slot is optional; every later use checks _skillIconsUiCtrl for null.
        if( _SkillIconsUiPs != null )
        {
            _skillIconsUiCtrl = _SkillIconsUiPs._go.GetComponent<SkillIconsUiCtrl>();
            _skillIconsUiCtrl.Init();
        }
    }


    /// <summary>
    /// 破棄
    /// 削除直前に呼び出すこと
    /// 引数　なし
    /// 戻り値　なし
    /// </summary>
    public override void Uninit()
    {
        base.Uninit();
    }


    // 変身覚醒カードの表示
    public virtual void ActivateAndUpdateUi( BattleKaizinCardDeckData deckData )
    {
        // UpdateData must come first because UpdateUi reads the stored deck data and guts values.
        UpdateData( deckData );
        Activate();
        UpdateUi();
    }


    /// <summary>
    /// Beyond the base activation, hides friends, the turn sprite and the skill icons, so a freshly
    /// shown deck starts without them.
    /// </summary>
    public override void Activate()
    {
        base.Activate();

        foreach( FriendUiCtrl friendUiCtrl in _FriendUiCtrlList )
        {
            friendUiCtrl.Deactivate();
        }

        if( _turnSp != null )
        {
            _turnSp.enabled = false;
        }

        if( _skillIconsUiCtrl != null )
        {
            _skillIconsUiCtrl.Deactivate();
        }
    }


    public virtual void UpdateData( BattleKaizinCardDeckData deckData )
    {
        _battleKaizinCardDeckData = deckData;

        // Both guts values are read from the deck data only here; later changes go through the
        // guts methods below without touching deckData.
        _maxGuts = deckData.GetMaxGuts();
        _curGuts = deckData.GetCurGuts();
    }


    public void UpdateUi()
    {
        UpdateBattleKaizinCardSetUi( _battleKaizinCardDeckData.GetCurKaizinCardSetCvData() );

        _GutsUiCtrl.UpdateUi( _curGuts, _maxGuts );
        // The set index is zero based; adding one gives the set number, so index 0 shows the
        // leader caption.
        UpdateKaizinCardSetNoUi( _battleKaizinCardDeckData._curKaizinCardSetIndex + 1 );
    }

    protected override void UpdateUiPerTick()
    {
        base.UpdateUiPerTick();

        // Advancing the queue here is what lets the run begun by StartAni reach its end callback.
        _aniMgr.Update();
    }

    public virtual void UpdateAllBatleKaizinCardUi()
    {
    }


    public void UpdateAdjustedMaxGutsUi( int maxGuts )
    {
        _maxGuts = maxGuts;
        
        // Changing the maximum also refills current guts to it, e.g. a new max of 80 shows 80/80.
        _curGuts = _maxGuts;
        _GutsUiCtrl.UpdateUi( _curGuts, _maxGuts );
    }

    public abstract void UpdateBattleKaizinCardSetUi( BattleKaizinCardSetCvData cvData );

    public void UpdateKaizinCardSetNoUi( int setNo )
    {
        if( _SetNoLb != null )
        {
            // Only set numbers 1 to 4 map to a caption id; any other value passes null to
            // GetCaption.
            string capId = null;
            if( setNo == 1 ){ capId= "leader"; }
            else if( setNo == 2 ){ capId= "second_deck_set"; }
            else if( setNo == 3 ){ capId= "third_deck_set"; }
            else if( setNo == 4 ){ capId= "fourth_deck_set"; }

            _SetNoLb.text = CapDbMgr.Instance.GetCaption( capId );
        }
    }


    /// <summary>
    /// 必要な部分を初期化
    /// </summary>
    public override void Reset()
    {
        base.Reset();
    }



    //
    // 行動
    //


    /// <summary>
    /// カード登場アニメションを開始
    /// </summary>
    public void StartIntroCardAni( ref int sfxInstanceId, SfxEventCallback cb )
    {
        // Loading the effect with cb lets the caller follow its events; the effect is kept for
        // StopIntroCardAni.
        _cardIntroSfx = SfxManager.instance.LoadSfxBySfxId( "arrangement", cb );
        List<BattleKaizinCardCvData> battleKaizinCardCvDataList;
        _battleKaizinCardDeckData.GetBattleKaizinCardCvDataList( out battleKaizinCardCvDataList );

        for( int i = 0; i < _KaizinCardThumbUiCtrlList.Count; ++i )
        {
            GameObject goThumbUiCtrl = _KaizinCardThumbUiCtrlList[ i ];
            BattleKaizinCardThumbUiCtrl thumbUiCtrl = goThumbUiCtrl.GetComponent<BattleKaizinCardThumbUiCtrl>();
            // Thumbnails past the deck's card count are hidden: with 5 cards and 12 thumbnails,
            // indexes 0 to 4 show cards in effect slots "1" to "5" and indexes 5 to 11 are
            // deactivated.
            if( i < battleKaizinCardCvDataList.Count )
            {
                BattleKaizinCardCvData battleKaizinCardCvData = battleKaizinCardCvDataList[ i ];
                thumbUiCtrl.ActivateAndUpdateUi( battleKaizinCardCvData );

                string slotName = string.Format( "{0}", i + 1 );// 1から始まるインデックスに変更
                _cardIntroSfx.SetGameObjectSlot( slotName, thumbUiCtrl.gameObject );
            }
            else
            {
                thumbUiCtrl.Deactivate();
            }
        }

        // Hands the effect's instance id back through the ref parameter so the caller can match it
        // later.
        sfxInstanceId = _cardIntroSfx.GetInstanceID();
    }

    public void StartIntroCardAni( AttackAction attackAction  )
    {
        // Without buff thumbnails nothing can be shown, so the effect is never loaded.
        if( _ActionBuffCardThumbUiCtrlList.Count == 0 ) return;

        List<BattleKaizinCardCvData> battleKaizinCardCvDataList;
        _battleKaizinCardDeckData.GetBattleKaizinCardCvDataList( out battleKaizinCardCvDataList );

        SlotMachType slotMachType = attackAction._slotMachType;
        int slotPatternDbId = attackAction._slotPatternDbId;
        List<int> actionBuffKaizinCardCvDataIndexList = new List<int>();
        // Collects indexes of cards whose buff type matches the rolled slot pattern; a card counts
        // if any of the three checks passes.
        for( int i = 0; i < battleKaizinCardCvDataList.Count; ++i )
        {
            BattleKaizinCardCvData battleKaizinCardCvData = battleKaizinCardCvDataList[ i ];

            bool isSpecial = IsSpecialAction( slotMachType, slotPatternDbId, battleKaizinCardCvData._battlekaizinCardData._id );
            bool isSearch  = IsSearchAction(  slotMachType, slotPatternDbId, battleKaizinCardCvData._battlekaizinCardData._id );
            bool isSleep   = IsSleepAction(   slotMachType, slotPatternDbId, battleKaizinCardCvData._battlekaizinCardData._id );
            if( isSpecial == true ||
                isSearch  == true ||
                isSleep   == true )
            {
                actionBuffKaizinCardCvDataIndexList.Add( i );
            }
        }

        // The effect is loaded only when at least one card matched; with no match, no thumbnail
        // changes.
        if( actionBuffKaizinCardCvDataIndexList.Count > 0 )
        {
            // スキルアクションのサウンドイベント
            SfxContainer sfxContainer = SfxManager.instance.LoadSfxBySfxId( "battlebuff",
                (SfxContainer cont, SfxEventType eventType, string slotName) => 
                {
                    // When the effect is destroyed, every thumbnail is hidden, the intro ones
                    // included, and the character's buff popup closes.
                    if( eventType == SfxEventType.Destroy )
                    {
                        DeactivateThumbUiList();
						//キャラクターにかかっているバフアイコン非表示
						_BattleUiCtrl._buffMsgPopUpUiCtrl.Deactivate();
                    }
                }
                );
            // Matched cards fill thumbnails from the last one backward: the first match goes to
            // the last thumbnail and slot "kaizin01", the second to the one before it and
            // "kaizin02".
            int gameObjectIndex = _ActionBuffCardThumbUiCtrlList.Count - 1;
            for( int i = 0; i < actionBuffKaizinCardCvDataIndexList.Count; ++i )
            {
                int index = actionBuffKaizinCardCvDataIndexList[ i ];
                BattleKaizinCardCvData battleKaizinCardCvData = battleKaizinCardCvDataList[ index ];

                GameObject goThumbUiCtrl = _ActionBuffCardThumbUiCtrlList[ gameObjectIndex ];
                BattleKaizinCardThumbUiCtrl thumbUiCtrl = goThumbUiCtrl.GetComponent<BattleKaizinCardThumbUiCtrl>();
                thumbUiCtrl.ActivateAndUpdateUi( battleKaizinCardCvData );
                string slotName = string.Format( "kaizin{0:D2}", i + 1 );
                sfxContainer.SetGameObjectSlot( slotName, thumbUiCtrl.gameObject );

                --gameObjectIndex;
            }
        }
    }

    /// <summary>
    /// True only for a tactics slot machine whose pattern is two or three special attacks and a
    /// card whose buff action type is Special; the card data is looked up before the machine type
    /// is checked.
    /// </summary>
    private bool IsSpecialAction(  SlotMachType slotMachType, int slotPatternDbId, int kaizinCardDbId )
    {
        bool isAction = false;
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( kaizinCardDbId );
        if( slotMachType == SlotMachType.TacticsMach )
        {
            TacticsMachSlotPattern tacticsMachSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern( slotPatternDbId );
            isAction = ( tacticsMachSlotPattern == TacticsMachSlotPattern.TwoSpecialAttack ||
                         tacticsMachSlotPattern == TacticsMachSlotPattern.ThreeSpecialAttack ) &&
                         kaizinCardDbData.buffActionType == ActionType.Special;
        }
        return isAction;
    }


    /// <summary>
    /// Same test as IsSpecialAction with the two and three search patterns and buff action type
    /// Search.
    /// </summary>
    private bool IsSearchAction( SlotMachType slotMachType, int slotPatternDbId, int kaizinCardDbId )
    {
        bool isAction = false;
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( kaizinCardDbId );
        if( slotMachType == SlotMachType.TacticsMach )
        {
            TacticsMachSlotPattern tacticsMachSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern( slotPatternDbId );
            isAction = ( tacticsMachSlotPattern == TacticsMachSlotPattern.TwoSearch ||
                         tacticsMachSlotPattern == TacticsMachSlotPattern.ThreeSearch ) &&
                         kaizinCardDbData.buffActionType == ActionType.Search;
        }
        return isAction;
    }


    /// <summary>
    /// Same test with the two and three sleep patterns, matched against buff action type Recovery.
    /// </summary>
    private bool IsSleepAction( SlotMachType slotMachType, int slotPatternDbId, int kaizinCardDbId )
    {
        bool isAction = false;
        KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( kaizinCardDbId );
        if( slotMachType == SlotMachType.TacticsMach )
        {
            TacticsMachSlotPattern tacticsMachSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern( slotPatternDbId );
            isAction = ( tacticsMachSlotPattern == TacticsMachSlotPattern.TwoSleep ||
                         tacticsMachSlotPattern == TacticsMachSlotPattern.ThreeSleep ) &&
                         kaizinCardDbData.buffActionType == ActionType.Recovery;
        }
        return isAction;
    }


    /// <summary>
    /// カード登場アニメションを停止
    /// </summary>
    public void StopIntroCardAni()
    {
        // Clears the field after unloading so the effect is not held past this call.
        SfxManager.instance.UnloadSfx( _cardIntroSfx );
        _cardIntroSfx = null;
    }


    /// <summary>
    /// カード登場アニメションを開始
    /// 子クラスは、これとStartDieActionを実装すること
    /// </summary>
    public virtual void StartAppearCardAni()
    {
        // Unity cannot start a coroutine on an inactive object, so the delayed thumbnail hiding
        // runs only when this deck is active; UpdateUi runs either way.
        if( gameObject.activeSelf )
        {
            StartCoroutine( FixedFrameDeactivateThumbUiList() );
        }
        UpdateUi();
    }


    /// <summary>
    /// 死ぬときのアニメションを開始
    /// 子クラスは実装しなくても単体テストは通ってしまう。
    /// </summary>
    public virtual void StartDieAction( CallbackType cb )
    {
        StartCoroutine( Delay( cb ) );      // 何秒か待ってから消える
    }


    private IEnumerator Delay( CallbackType cb )
    {
        // Waits BattleResultDelayTime seconds from the client view constants, then calls cb;
        // nothing is animated here.
        yield return new WaitForSeconds( ClientViewConst._data.BattleResultDelayTime ) ;
        cb();
    }


    /// <summary>
    /// アクションを開始
    /// </summary>
    public void StartAction( ActionCvData actionCvData, CallbackType endActionCb )
    {
        // The turn sprite is shown only when this deck's actor started the action; EndAction hides
        // it again.
        if( actionCvData._action._sourceActorType == _actorType )
        {
            if( _turnSp != null )
            {
                _turnSp.enabled = true;
            }
        }
        
        _actionCvData = actionCvData;
        _endActionCb = endActionCb;

        // KaizinSkill actions are cast to SkillActionCvData; every other type is treated as an
        // attack and cast to AttackActionCvData.
        if( _actionCvData._action._actionType == ActionType.KaizinSkill )
        {
            SkillActionCvData skillActionCvData = _actionCvData as SkillActionCvData;
            AddSkillActionToAniMgr( skillActionCvData );
        }
        else
        {
            AttackActionCvData attackActionCvData = _actionCvData as AttackActionCvData;
            AddAttackActionToAniMgr( attackActionCvData );
        }

        // Queued animations run in the order added; when the queue finishes, the callback clears
        // it and ends the action.
        _aniMgr.StartAni(
            delegate()
            {
                ActionAniMgr_EndActionAniCb();
            }
        );
    }

    protected virtual void AddAttackActionToAniMgr( AttackActionCvData attackActionCvData )
    {
        ActionType     actionType = attackActionCvData._action._actionType;
        AttackAction attackAction = attackActionCvData._action as AttackAction;
        
        // A be-consumption animation leads the queue only when some was consumed.
        if( attackAction._consumedBe > 0 )
        {
            _aniMgr.Add( new ConsumeBeAni( this, attackActionCvData ) );
        }
        if( actionType != ActionType.CounterAttack )
        {
            _aniMgr.Add( new SlotPatternDescAni( this, attackActionCvData ) ); // スロットパターンを表示
        }

        // True for action types other than Attack, CounterAttack and AllOutAttack; together with
        // manual control it adds the slot pattern run. For a manual Special action the queue
        // becomes consume (if any), pattern description, pattern run, opponent buff, special
        // action, replace.
        bool isNotDosirareSlotMach = 
            actionType != ActionType.Attack &&
            actionType != ActionType.CounterAttack && 
            actionType != ActionType.AllOutAttack;

        bool isManualControlType = _BattleUiCtrl._curSlotMachControlType == SlotMachControlType.Manual;

        if( isNotDosirareSlotMach && isManualControlType )
        {
            _aniMgr.Add( new SlotPatternAni( this, attackActionCvData ) );     // スロットパターンで動く
        }

        // Each listed case ends with ReplaceActionAni; Recovery puts RecoveryActionAni before the
        // buff display, Support puts its description first and an after-support attack before the
        // replace, and unlisted types add nothing more.
        switch( actionType )
        {
        case ActionType.Attack:
            _aniMgr.Add( new OpponentBuffDescAni( this, actionType ) );   // 敵カードに発動したバフを表示
            _aniMgr.Add( new AttackActionAni( this, attackActionCvData ) );
            _aniMgr.Add( new ReplaceActionAni( this ) );
            break;
        case ActionType.Special:
            _aniMgr.Add( new OpponentBuffDescAni( this, actionType ) );   // 敵カードに発動したバフを表示
            _aniMgr.Add( new SpecialActionAni( this, attackActionCvData ) );
            _aniMgr.Add( new ReplaceActionAni( this ) );
            break;
        case ActionType.Search:
            _aniMgr.Add( new OpponentBuffDescAni( this, actionType ) );   // 敵カードに発動したバフを表示
            SearchActionCvData searchActionCvData = attackActionCvData as SearchActionCvData;
            _aniMgr.Add( new SearchActionAni( this, searchActionCvData ) );
            _aniMgr.Add( new ReplaceActionAni( this ) );
            break;
        case ActionType.Recovery:
            _aniMgr.Add( new RecoveryActionAni( this ) );
            _aniMgr.Add( new OpponentBuffDescAni( this, actionType ) );   // 敵カードに発動したバフを表示
            _aniMgr.Add( new AttackActionAni( this, attackActionCvData ) );
            _aniMgr.Add( new ReplaceActionAni( this ) );
            break;
        case ActionType.Support:
            SupportActionCvData supportActionCvData = attackActionCvData as SupportActionCvData;
            _aniMgr.Add( new SupportActionDescAni( this, attackActionCvData ) );
            _aniMgr.Add( new OpponentBuffDescAni( this, actionType ) );   // 敵カードに発動したバフを表示
            _aniMgr.Add( new SupportActionAni( this, supportActionCvData  ) );
            _aniMgr.Add( new AttackActionAfterSupportAni( this, supportActionCvData ) );
            _aniMgr.Add( new ReplaceActionAni( this ) );
            break;
        case ActionType.Evade:
            _aniMgr.Add( new OpponentBuffDescAni( this, actionType ) );   // 敵カードに発動したバフを表示
            _aniMgr.Add( new AttackActionAni( this, attackActionCvData ) );
            _aniMgr.Add( new ReplaceActionAni( this ) );
            break;
        case ActionType.CounterAttack:
            _aniMgr.Add( new OpponentBuffDescAni( this, actionType ) );   // 敵カードに発動したバフを表示
            _aniMgr.Add( new AttackActionAni( this, attackActionCvData ) );
            _aniMgr.Add( new ReplaceActionAni( this ) );
            break;
        case ActionType.AllOutAttack:
            _aniMgr.Add( new OpponentBuffDescAni( this, actionType ) );   // 敵カードに発動したバフを表示
            _aniMgr.Add( new AllOutAttackAni( this, attackActionCvData ) );
            _aniMgr.Add( new ReplaceActionAni( this ) );
            break;
        default:
            break;
        }
    }

    protected virtual void AddSkillActionToAniMgr( SkillActionCvData skillActionCvData )
    {
        ActionType     actionType  = skillActionCvData._action._actionType;
        SkillAction    skillAction = skillActionCvData._action as SkillAction;

        if( actionType == ActionType.KaizinSkill )
        {
            // 文字の表示
            if( string.IsNullOrEmpty( skillAction._nameCapId ) == false )
            {
                _aniMgr.Add( new SkillDescAni( this, skillActionCvData ) );

                if( skillAction._iconDispStep == Skill.IconDispStep.DispIcon )
                {
                    // アイコンの表示
                    _aniMgr.Add( new DispSkillIconAni( this, skillActionCvData ) );
                }
            }
        }

        // 変動値 InOut アニメの種類で StartAni の前と後で変わる
        switch( skillAction._applyGroupType )
        {
        case Skill.ApplyGroupType.Atk:
            _aniMgr.Add( new VariationInAtkSkillActionAni( this, skillActionCvData ) );
            break;
        case Skill.ApplyGroupType.Hp:
            _aniMgr.Add( new VariationInHpSkillActionAni( this, skillActionCvData ) );
            break;
        }
    }

    protected void ActionAniMgr_EndActionAniCb()
    {
        // Clearing before EndAction means that animations queued by the end callback, if it starts
        // another action, are not wiped.
        _aniMgr.Clear();
        EndAction();
    }


    protected void EndAction()
    {
        // The caller's callback runs before the turn sprite is hidden.
        _endActionCb();

        if( _turnSp != null )
        {
            _turnSp.enabled = false;
        }
    }


    /// <summary>
    /// 魔法攻撃を受けた
    /// </summary>
    public virtual void HandleAttackAction( CardAttackActionCvData cvData )
    {
    }
    /// <summary>
    /// 通常、特殊、スカーレット攻撃を受けた
    /// </summary>
    public virtual void HandleAttackAction( AttackActionCvData attackActionCvData )
    {
    }


    /// <summary>
    /// サーチ攻撃を受けた
    /// </summary>
    public virtual void HandleSearchAction( CardAttackActionCvData cvData )
    {
        // By default a search hit is handled like a card attack.
        HandleAttackAction( cvData );
    }


    //
    // オーバーライドする必要のない共通メソッド
    //

    protected void HandleActionSfxEventCb( SfxContainer sfxContainer, SfxEventType sfxEventType, string slotName )
    {
        // Lets an effect end the action when it reaches StartNext; other event types are ignored.
        switch( sfxEventType )
        {
        case SfxEventType.StartNext:
            EndAction();
            break;
        }
    }


    protected KaizinCardUiCtrl GetKaizinCardUiCtrl( long kaizinCardNo )
    {
        // Returns the first controller with a matching card number, or null when none matches.
        KaizinCardUiCtrl uiCtrl = null;
        foreach( KaizinCardUiCtrl kaizinCardUiCtrl in _KaizinCardUiCtrlList )
        {
            if( kaizinCardUiCtrl._kaizinCardNo == kaizinCardNo )
            {
                uiCtrl = kaizinCardUiCtrl;
                break;
            }
        }
        return uiCtrl;
    }


    /// <summary>
    /// 自身情報を更新してUIを即座に更新する
    /// </summary>
    /// <param name="curGuts"></param>
    public void UpdateCurGutsAndGutsUi( int curGuts )
    {
        // Sets the value as given, with no clamping, unlike ChangeCurGutsAndGutsUi.
        _curGuts = curGuts;
        _GutsUiCtrl.UpdateUi( _curGuts, _maxGuts );
    }


    /// <summary>
    /// 自身情報を更新してUIを即座に更新する
    /// </summary>
    /// <param name="changedGutsAmount"></param>
    public void ChangeCurGutsAndGutsUi( int changedGutsAmount )
    {
        _curGuts += changedGutsAmount;
        // Clamps to 0 to _maxGuts: with 30 of 100, a change of -50 gives 0 and +90 gives 100.
        if( _curGuts < 0 )
        {
            _curGuts = 0;
        }
        else if(_curGuts > _maxGuts)
        {
            _curGuts = _maxGuts;
        }
        _GutsUiCtrl.UpdateUi( _curGuts, _maxGuts );
    }


    /// <summary>
    /// 変身覚醒カードカードを全て非表示にする（参戦中のカードでも非表示にする）
    /// </summary>
    protected void DeactivateAllCardUi()
    {
        foreach( KaizinCardUiCtrl kaizinCardUiCtrl in _KaizinCardUiCtrlList )
        {
            kaizinCardUiCtrl.Deactivate();
        }
        DeactivateThumbUiList();
    }


    protected void DeactivateThumbUiList()
    {
        // Hides both thumbnail lists, so the intro and action-buff thumbnails disappear together.
        foreach( GameObject go in _KaizinCardThumbUiCtrlList )
        {
            go.GetComponent<BattleKaizinCardThumbUiCtrl>().Deactivate();
        }
        foreach( GameObject go in _ActionBuffCardThumbUiCtrlList )
        {
            go.GetComponent<BattleKaizinCardThumbUiCtrl>().Deactivate();
        }
    }


    public void StopAni()
    {
        _aniMgr.StopAni();
    }


    public int GetActivatedKaizinCount()
    {
        int count = 0;
        // Counts active controllers in the current array, which a subclass may have swapped.
        foreach( KaizinCardUiCtrl kaizinCardUiCtrl in _KaizinCardUiCtrlList )
        {
            if( kaizinCardUiCtrl.IsActive() )
            {
                ++count;
            }
        }
        return count;
    }


    public void SetVisibleTurnSp( bool visible )
    {
        if( _turnSp != null )
        {
            if( visible )
            {
                _turnSp.enabled = true;
            }
            else
            {
                _turnSp.enabled = false;
            }
        }
    }


    private void UpdateSkillIconsUi()
    {
        if( _skillIconsUiCtrl != null )
        {
            _skillIconsUiCtrl.ActivateAndUpdateUi( _buffSkillIconDataList, _debuffSkillIconDataList );
        }
    }


    /// <summary>
    /// Adds to the buff list for BuffType.Buff and to the debuff list for any other type, then
    /// redraws the icons.
    /// </summary>
    public void AddSkillIcon( string spriteName, int remainTurn, Skill.BuffType buffType )
    {
        if( buffType == Skill.BuffType.Buff )
        {
            _buffSkillIconDataList.Add( new Skill.SkillIconData( spriteName, remainTurn ) );
        }
        else
        {
            _debuffSkillIconDataList.Add( new Skill.SkillIconData( spriteName, remainTurn ) );
        }
        UpdateSkillIconsUi();
    }


    public void EndBattleTurn()
    {
        // Iterates copies so entries can be removed from the real lists; the copies hold the same
        // icon objects, so each decrement sticks. An icon with 1 turn left drops to 0 and is
        // removed, one with 3 stays with 2.
        List<Skill.SkillIconData> buffSkillIconDataList = new List<Skill.SkillIconData>( _buffSkillIconDataList );
        foreach( Skill.SkillIconData skillIconData in buffSkillIconDataList )
        {
            skillIconData._remainTurn -= 1;
            if( skillIconData._remainTurn <= 0 )
            {
                _buffSkillIconDataList.Remove( skillIconData );
            }
        }

        List<Skill.SkillIconData> debuffSkillIconDataList = new List<Skill.SkillIconData>( _debuffSkillIconDataList );
        foreach( Skill.SkillIconData skillIconData in debuffSkillIconDataList )
        {
            skillIconData._remainTurn -= 1;
            if( skillIconData._remainTurn <= 0 )
            {
                _debuffSkillIconDataList.Remove( skillIconData );
            }
        }

        // Card controllers count down their own state after the deck's icons.
        foreach( KaizinCardUiCtrl kaizinCardUiCtrl in _KaizinCardUiCtrlList )
        {
            kaizinCardUiCtrl.EndBattleTurn();
        }

        UpdateSkillIconsUi();
    }


    private IEnumerator FixedFrameDeactivateThumbUiList()
    {
        // Waits for the next fixed update before hiding thumbnails, so they stay visible for that
        // interval.
        yield return new WaitForFixedUpdate();
        DeactivateThumbUiList();
    }
}
