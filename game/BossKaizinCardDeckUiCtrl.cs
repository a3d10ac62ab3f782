/*
 * Drives the boss opponent's card deck UI in battle: it binds its own card list as the shared
 * active list, fills or hides each card slot from the battle card set data, and turns attack data
 * into queued animations and immediate hit effects. Card slot 0 stands for the boss, so the death
 * sequence, the wait motion and the enemy data lookup all read it; UpdateBattleKaizinCardSetUi
 * must therefore run before those methods. Guts are lowered by each card hit's damage, or replaced
 * by the target guts a whole attack action carries.
 */
using UnityEngine;
using System;

public class BossKaizinCardDeckUiCtrl : OpponentKaizinCardDeckUiCtrl
{
    // カードUiのリスト
    public KaizinCardUiCtrl[] _BossKaizinCardUiList;
    public GameObject _BgUi;

    // 獲得コインUiコントローラー
    public CoinUiCtrl _acquiredCoinUiCtrl;



    /// <summary>
    /// The opponent type is set after base.Init, so Boss replaces any value base.Init may assign.
    /// </summary>
    public override void Init( IUiInitData initData = null )
    {
        base.Init( initData );

        // オポーネントタイプをセット
        _opponentType = OpponentType.Boss;
    }


    public override void Uninit()
    {
        base.Uninit();
    }


    // データを更新して、Uiを有効化する
    public override void ActivateAndUpdateUi( BattleKaizinCardDeckData deckData )
    {
        base.ActivateAndUpdateUi( deckData );
    }


    // Uiを有効化する
    public override void Activate()
    {
        base.Activate();
    }


    // 奪ったコインを更新
    public override void UpdateStealedCoin( long coin )
    {
        // Writes the amount straight to the acquired-coin UI and does not call the base
        // implementation.
        _acquiredCoinUiCtrl.UpdateUi( coin );
    }


    // 戦闘カイジンセットUiを更新
    public override void UpdateBattleKaizinCardSetUi( BattleKaizinCardSetCvData cvData )
    {
        // Rebinds the shared list on every update; later methods index it at slot 0 and assume it
        // holds at least one card.
        _KaizinCardUiCtrlList = _BossKaizinCardUiList;

        // Slots beyond the data count are hidden: with 3 slots and 1 data entry, slot 0 is filled
        // and slots 1 and 2 are deactivated, and an empty data list hides every slot.
        for ( int i = 0; i < _KaizinCardUiCtrlList.Length; i++ ) {
            KaizinCardUiCtrl uiCtrl_ = _KaizinCardUiCtrlList[i];

            // データがあるか
            if ( i < cvData._battleKaizinCardCvDataList.Count ) {
                // データを取得
                BattleKaizinCardCvData battleCardCvData_ = cvData._battleKaizinCardCvDataList[i];
                // 更新、有効化
                uiCtrl_.ActivateAndUpdateUi( battleCardCvData_ );
            } else {
                // 無効化
                uiCtrl_.Deactivate();
            }
        }
    }


    // カード出現アニメーション開始
    public override void StartAppearCardAni()
    {
        base.StartAppearCardAni();
    }


    // 死亡時の演出を実行
    public override void StartDieAction( CallbackType cb )
    {
        // Slot 0 is read without a bounds check, so the active list must already be bound and
        // non-empty.
        KaizinCardUiCtrl uiCtrl_ = _KaizinCardUiCtrlList[ 0 ];
        // The card's db id selects the enemy record, which supplies both the death effect id and
        // the illustration path used below.
        EnemyDbData enemyDbData_ = EnemyDbMgr.Instance.GetEnemyDbData( uiCtrl_._kaizinCardDbId );

        // With no death effect id, the method returns without playing anything and without
        // invoking cb.
        if ( enemyDbData_.heroDieSfxId != null ) {
            var sfxContrainer = SfxManager.instance.LoadSfxBySfxId( 
                enemyDbData_.heroDieSfxId,
                delegate( SfxContainer cont, SfxEventType eventType, string slotName ) {
                        // The follow-up effect starts only on the StartNext event; its own
                        // callback, on its first event, ends the sequence through cb once.
                        if ( eventType == SfxEventType.StartNext ) {
                            bool isCbCalled_ = false;
                            var sfxContrainer2_ = SfxManager.instance.LoadSfxBySfxId( 
                                "hero_die_notify",
                                delegate( SfxContainer con, SfxEventType type, string name ) {
                                    // 演出終了
                                    if ( !isCbCalled_ ) { isCbCalled_ = true; cb(); }
                                }
                            );
                            // The battle illustration is loaded as a Texture2D and wrapped in a
                            // transparent material, which then fills the notify effect's
                            // "cardSuccess" resource slot.
                            Texture2D illustTexture_ = RbResources.Instance.Load( enemyDbData_.illustBattlePath, typeof( Texture2D ), false ) as Texture2D;
                            Material material_ = ClientCommonFunc.CreateTransparentColoresMaterial( illustTexture_ );

                            sfxContrainer2_.SetResourceSlot( "cardSuccess", material_ );

                            // The boss card is hidden at the moment the follow-up effect starts,
                            // not when the whole sequence ends.
                            uiCtrl_.Deactivate();
                        }
                    }
            );

            // The card's GameObject goes into the first effect's "HEOR01" slot only after
            // LoadSfxBySfxId returns.
            sfxContrainer.SetGameObjectSlot( "HEOR01", uiCtrl_.gameObject );
        }
    }


    // 攻撃アクション情報をAniMgrに追加
    protected override void AddAttackActionToAniMgr( AttackActionCvData attackActionCvData )
    {
        // Queues animations in order by action type; any type other than the three handled cases
        // queues nothing.
        ActionType actionType_ = attackActionCvData._action._actionType;

        switch ( actionType_ ) {
            case ActionType.Attack:
                // Passes -1 for both indices, whereas the other branches pass the action's AI db
                // id and action index.
                _aniMgr.Add( new EnemySlotPatternDescAni( this, -1, -1 ) );
                _aniMgr.Add( new AttackHeroActionAni( this, attackActionCvData ) );
                break;

            case ActionType.Special:
                _aniMgr.Add( new BossSlotPatternAni( this ) );

                // Special actions must be SpecialBossAction; the as-cast yields null otherwise,
                // and the next line would then throw.
                SpecialBossAction specialAction_ = attackActionCvData._action as SpecialBossAction;
                _aniMgr.Add( new BossSlotPatternDescAni( this, specialAction_._heroAiDbId, specialAction_._heroActionIndex ) );

                _aniMgr.Add( new SpecialBossActionAni( this, attackActionCvData ) );
                break;

            case ActionType.Recovery:
                _aniMgr.Add( new BossSlotPatternAni( this ) );

                RecoveryBossAction recoveryAction_ = attackActionCvData._action as RecoveryBossAction;
                _aniMgr.Add( new BossSlotPatternDescAni( this, recoveryAction_._heroAiDbId, recoveryAction_._heroActionIndex ) );
                _aniMgr.Add( new RecoveryBossActionAni( this ) );
                // Recovery queues the recovery animation and then the same special action
                // animation used by the Special branch, with the same data.
                _aniMgr.Add( new SpecialBossActionAni( this, attackActionCvData ) );
                break;
        }
    }


    // 攻撃情報を処理
    public override void HandleAttackAction( CardAttackActionCvData cvData )
    {
        // Base handling runs first; the slot 0 wait motion always plays, but hit effects play only
        // for a slot index inside _BeAttackedGoList.
        base.HandleAttackAction( cvData );

        KaizinCardUiCtrl uiCtrl_ = _KaizinCardUiCtrlList[ 0 ];

        // 待機モーションを実行
        uiCtrl_.HandleAttackAction();

        int battleSlotIndex_ = cvData._cardAttackAction._battleSlotIndex;

        // An out-of-range index, such as -1, skips the hit effects, yet the damage is still
        // subtracted from guts below.
        if ( battleSlotIndex_ >= 0 && battleSlotIndex_ < _BeAttackedGoList.Length ) {
            // ダメージを受けた演出を実行
            GameObject beAttackedGo_ = _BeAttackedGoList[ battleSlotIndex_ ];
            // Attack type 0 is passed here, while the action overload passes the action's attack
            // type db id.
            _BattleUiCtrl.StartBeAttackedAni( beAttackedGo_, 0 );

            // ダメージを表示
            _BattleUiCtrl.StartDamageAni( beAttackedGo_.transform.position, cvData._cardAttackAction._damage );
        }

        // プレイヤーのガッツを更新
        ChangeCurGutsAndGutsUi( -cvData._cardAttackAction._damage );
    }


    // 攻撃アクション情報を処理
    public override void HandleAttackAction( AttackActionCvData attackActionCvData )
    {
        // Unlike the single-hit overload, this one plays effects for every hit in the action and
        // sets guts from _targetCurGuts instead of subtracting damage.
        base.HandleAttackAction( attackActionCvData );

        KaizinCardUiCtrl uiCtrl_ = _KaizinCardUiCtrlList[ 0 ];

        // 待機モーションを実行
        uiCtrl_.HandleAttackAction();

        foreach ( CardAttackActionCvData cardAttackActionCvData_ in attackActionCvData._cardAttackActionCvDataList ) {
            int battleSlotIndex_ = cardAttackActionCvData_._cardAttackAction._battleSlotIndex;

            if ( battleSlotIndex_ >= 0 && battleSlotIndex_ < _BeAttackedGoList.Length ) {
                // ダメージを受けた演出を実行
                GameObject beAttackedGo_ = _BeAttackedGoList[ battleSlotIndex_ ];
                _BattleUiCtrl.StartBeAttackedAni( beAttackedGo_, attackActionCvData._attackTypeDbId );

                // ダメージを表示
                _BattleUiCtrl.StartDamageAni( beAttackedGo_.transform.position, cardAttackActionCvData_._cardAttackAction._damage );
            }
        }

       // プレイヤーのガッツを更新
        _curGuts = attackActionCvData._targetCurGuts;
        // Refreshes the guts display from the value just assigned and the stored maximum.
        _GutsUiCtrl.UpdateUi( _curGuts, _maxGuts );
    }
}
