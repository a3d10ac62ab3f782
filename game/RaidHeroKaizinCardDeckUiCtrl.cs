/*
 * Shows a raid boss as the opponent deck, with the boss card at index 0 of the card array after
 * UpdateBattleKaizinCardSetUi swaps in the boss controllers. The background and guts bar are
 * hidden when deck data is applied and shown again by StartAppearCardAni, while Activate also
 * shows the remaining-time display. Attacks on the boss play hit animations per battle slot and
 * update guts, and its death chains two effects before the caller's callback runs.
 */
using UnityEngine;

using static BattleData;

using static Player;


/// <summary>
/// これは一つの、敵の変身覚醒カードデッキを表すクラスです。
/// 適切な子クラスを使えよ。
/// </summary>
public class RaidHeroKaizinCardDeckUiCtrl : OpponentKaizinCardDeckUiCtrl
{
    public KaizinCardUiCtrl[] _BossKaizinCardUiList;
    public GameObject _BgUi;
    public RemainingTimeUiCtrl _remainingTimeUiCtrl;
    public SfxDigitBoard _acquiredCoinBoard;

    /// <summary>
    /// 初期化
    /// 生成直後に呼び出すこと
    /// </summary>
    public override void Init( IUiInitData initData = null )
    {
        base.Init( initData );

        // Marks this deck as the boss opponent, after the base has set the actor type.
        _opponentType = OpponentType.Boss;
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

     
    /// <summary>
    /// 有効化、渡されたデータを使用してUIを即座に初期化する
    /// </summary>
    public override void ActivateAndUpdateUi( BattleKaizinCardDeckData deckData )
    {
        base.ActivateAndUpdateUi( deckData );

        // Background and guts bar stay hidden until StartAppearCardAni turns them on.
        NGUITools.SetActive( _BgUi, false );

        _GutsUiCtrl.Deactivate();
    }


    /// <summary>
    /// ボス出現のアニメーション前はデッキリソースはサーバーから取得せず、DBから固定で取ってくるので
    /// ActivateAndUpdateUiは不要だが、デッキリソースを取得するまで表示されないのはおかしいため
    /// CardDeckUiCtrl.Activateをoverrideして残り時間のUiもActivateするようにしている
    /// </summary>
    public override void Activate()
    {
        base.Activate();

        _remainingTimeUiCtrl.Activate();
    }


    public override void UpdateBattleKaizinCardSetUi( BattleKaizinCardSetCvData cvData )
    {
        // Replaces the card array with the boss controllers, so every base method that walks
        // _KaizinCardUiCtrlList, such as GetKaizinCardUiCtrl and EndBattleTurn, sees only these
        // from then on.
        _KaizinCardUiCtrlList = _BossKaizinCardUiList;

        for( int i = 0; i < _KaizinCardUiCtrlList.Length; ++i )
        {
            KaizinCardUiCtrl kaizinCardUiCtrl = _KaizinCardUiCtrlList[ i ];
            // Controllers beyond the set's card count are deactivated; with one card, only the
            // first boss controller is shown.
            if( i < cvData._battleKaizinCardCvDataList.Count )
            {
                BattleKaizinCardCvData kaizinCardCvData = cvData._battleKaizinCardCvDataList[ i ];
                kaizinCardUiCtrl.ActivateAndUpdateUi( kaizinCardCvData );

            }
            else
            {
                kaizinCardUiCtrl.Deactivate();
            }
        }
    }


    /// <summary>
    /// ゴールド盗賊した
    /// </summary>
    public override void UpdateStealedCoin( long coin )
    {
        // 使ってない
    }


    /// <summary>
    /// カード登場アニメションを開始
    /// 子クラスは、これとStartDieActionを実装すること
    /// </summary>
    public override void StartAppearCardAni()
    {
        base.StartAppearCardAni();
        NGUITools.SetActive( _BgUi, true );
        _GutsUiCtrl.Activate();
    }



    /// <summary>
    /// 死ぬときのアニメションを開始
    /// 子クラスは実装しなくても単体テストは通ってしまう。
    /// </summary>
    public override void StartDieAction( CallbackType cb )
    {
        // Index 0 is taken as the boss card; it is captured here because the lambdas below use it
        // later.
        KaizinCardUiCtrl bossKaizinCardUiCtrl = _KaizinCardUiCtrlList[ 0 ];

        // ボス死亡セリフ演出再生
        SfxContainer sfxContainer = SfxManager.instance.LoadSfxBySfxId( "hero_die",
            (SfxContainer cont, SfxEventType eventType, string slotName) =>
            {
                // The second effect, with the black band, starts when the first reaches StartNext.
                // Its callback runs cb once, on the first event it raises.
                if( eventType == SfxEventType.StartNext )
                {
                    // ボス死亡黒帯表示サウンド
                    bool cbCalled = false;
                    SfxContainer sfxContainer2 = SfxManager.instance.LoadSfxBySfxId( "hero_die_notify",
                        (SfxContainer con, SfxEventType type, string name) =>
                        {
                            if( !cbCalled ) { cbCalled = true; cb(); }
                        }
                        );

                    // ボスの画像を取得する
                    EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData( bossKaizinCardUiCtrl._kaizinCardDbId );
                    Texture2D texCard = RbResources.Instance.Load( enemyDbData.illustBattlePath, typeof( Texture2D ) ) as Texture2D;

                    // 黒板色絵に変更
                    Material mat = ClientCommonFunc.CreateTransparentColoresMaterial( texCard );
                    sfxContainer2.SetResourceSlot( "cardSuccess", mat );

                    // 外す
                    bossKaizinCardUiCtrl.Deactivate();
                }
            }
            );
        // The first effect is given the boss card object; its StartNext event triggers everything
        // above.
        sfxContainer.SetGameObjectSlot( "HEOR01", bossKaizinCardUiCtrl.gameObject );
    }

    protected override void AddAttackActionToAniMgr( AttackActionCvData attackActionCvData )
    {
        ActionType actionType = attackActionCvData._action._actionType;
        switch( actionType )
        {
        case ActionType.Attack:
            // Attack skips the boss slot machine run; Special and Recovery run it first and then
            // describe the pattern from the action's AI id and action index.
            _aniMgr.Add( new EnemySlotPatternDescAni( this, -1, -1 ) );   // スロットパターンを表示
            _aniMgr.Add( new AttackHeroActionAni( this, attackActionCvData ) );
            break;
        case ActionType.Special:
            _aniMgr.Add( new BossSlotPatternAni( this ) );     // スロットパターンで動く
            SpecialBossAction specialBossAction = attackActionCvData._action as SpecialBossAction;
            _aniMgr.Add( new BossSlotPatternDescAni( this, specialBossAction._heroAiDbId, specialBossAction._heroActionIndex ) );   // スロットパターンを表示
            _aniMgr.Add( new SpecialBossActionAni( this, attackActionCvData ) );
            break;
        case ActionType.Recovery:
            _aniMgr.Add( new BossSlotPatternAni( this ) );     // スロットパターンで動く
            RecoveryBossAction recoveryBossAction = attackActionCvData._action as RecoveryBossAction;
            _aniMgr.Add( new BossSlotPatternDescAni( this, recoveryBossAction._heroAiDbId, recoveryBossAction._heroActionIndex ) );   // スロットパターンを表示
            // Recovery plays its recovery animation before the same special boss action animation
            // used by Special.
            _aniMgr.Add( new RecoveryBossActionAni( this ) );
            _aniMgr.Add( new SpecialBossActionAni( this, attackActionCvData ) );
            break;
        // Other action types queue no animation.
        default:
            break;
        }
    }

    /// <summary>
    /// 魔法攻撃を受けた
    /// </summary>
    public override void HandleAttackAction( CardAttackActionCvData cvData )
    {
        base.HandleAttackAction( cvData );

        // Any spell hit plays the boss card's own hit reaction, even for slot -1.
        KaizinCardUiCtrl bossKaizinCardUiCtrl = _KaizinCardUiCtrlList[ 0 ];
        bossKaizinCardUiCtrl.HandleAttackAction();

        int battleSlotIndex = cvData._cardAttackAction._battleSlotIndex; // 捨てゴマは-1

        // Slot -1 and indexes past _BeAttackedGoList skip the hit and damage animations, but the
        // damage still lowers guts below.
        if( battleSlotIndex >= 0 && battleSlotIndex < _BeAttackedGoList.Length )
        {
            GameObject beAttackedGo = _BeAttackedGoList[ battleSlotIndex ];
            _BattleUiCtrl.StartBeAttackedAni( beAttackedGo, 0 );
            _BattleUiCtrl.StartDamageAni( beAttackedGo.transform.position, cvData._cardAttackAction._damage );
        }

        // Damage is subtracted through the clamp: 500 guts and 120 damage give 380, while 80 guts
        // and 120 damage give 0.
        ChangeCurGutsAndGutsUi( -cvData._cardAttackAction._damage );
    }


    /// <summary>
    /// 通常、特殊、スカーレット攻撃を受けた
    /// </summary>
    public override void HandleAttackAction( AttackActionCvData attackActionCvData )
    {
        base.HandleAttackAction( attackActionCvData );

        KaizinCardUiCtrl bossKaizinCardUiCtrl = _KaizinCardUiCtrlList[ 0 ];
        bossKaizinCardUiCtrl.HandleAttackAction();

        // Each card attack in the action plays its own hit and damage number on its slot's object.
        foreach( CardAttackActionCvData cvData in attackActionCvData._cardAttackActionCvDataList )
        {
            int battleSlotIndex = cvData._cardAttackAction._battleSlotIndex; // 捨てゴマは-1

            if( battleSlotIndex >= 0 && battleSlotIndex < _BeAttackedGoList.Length )
            {
                GameObject beAttackedGo = _BeAttackedGoList[ battleSlotIndex ];
                _BattleUiCtrl.StartBeAttackedAni( beAttackedGo, attackActionCvData._attackTypeDbId );
                _BattleUiCtrl.StartDamageAni( beAttackedGo.transform.position, cvData._cardAttackAction._damage );
            }
        }
        // Guts take the action's target value directly instead of subtracting the damages, and
        // with no clamping.
        _curGuts = attackActionCvData._targetCurGuts;
        _GutsUiCtrl.UpdateUi( _curGuts, _maxGuts );
    }
}
