/*
 * Drives a hero opponent's deck UI in the same way as the boss deck: one fixed card list is bound
 * on each set update, slot 0 plays the wait motion, and animations are queued by action type. Init
 * sets the opponent type to Enemy, not to a hero value. Special and Recovery actions are cast to
 * SpecialEnemyAction and RecoveryEnemyAction, yet the boss animation classes are still queued.
 */
using UnityEngine;
using System;

public class HeroKaizinCardDeckUiCtrl : OpponentKaizinCardDeckUiCtrl
{
    // カードUiのリスト
    public KaizinCardUiCtrl[] _HeroKaizinCardUiList;
    public GameObject _BgUi;

    // 獲得コインUiコントローラー
    public CoinUiCtrl _acquiredCoinUiCtrl;



    public override void Init( IUiInitData initData = null )
    {
        base.Init( initData );

        // オポーネントタイプをセット
        _opponentType = OpponentType.Enemy;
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


    // 戦闘カイジンセットUiを更新
    public override void UpdateBattleKaizinCardSetUi( BattleKaizinCardSetCvData cvData )
    {
        // Rebinds the shared list on every update; the attack handlers below index it at slot 0
        // and assume it is non-empty.
        _KaizinCardUiCtrlList = _HeroKaizinCardUiList;

        // Slots beyond the data count are hidden: 2 slots with 1 entry fill slot 0 and deactivate
        // slot 1.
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


    // 奪ったコインを更新
    public override void UpdateStealedCoin( long coin )
    {
        // Writes the amount straight to the acquired-coin UI and does not call the base
        // implementation.
        _acquiredCoinUiCtrl.UpdateUi( coin );
    }


    // 攻撃アクション情報をAniMgrに追加
    protected override void AddAttackActionToAniMgr( AttackActionCvData attackActionCvData )
    {
        // Action types other than the three handled cases queue nothing.
        ActionType actionType_ = attackActionCvData._action._actionType;

        switch ( actionType_ ) {
            case ActionType.Attack:
                _aniMgr.Add( new EnemySlotPatternDescAni( this, -1, -1 ) );
                _aniMgr.Add( new AttackHeroActionAni( this, attackActionCvData ) );
                break;

            case ActionType.Special:
                _aniMgr.Add( new BossSlotPatternAni( this ) );

                // Special actions must be SpecialEnemyAction; the as-cast yields null otherwise,
                // and the next line would then throw.
                SpecialEnemyAction specialAction_ = attackActionCvData._action as SpecialEnemyAction;
                _aniMgr.Add( new BossSlotPatternDescAni( this, specialAction_._heroAiDbId, specialAction_._heroActionIndex ) );

                _aniMgr.Add( new SpecialBossActionAni( this, attackActionCvData ) );
                break;

            case ActionType.Recovery:
                _aniMgr.Add( new BossSlotPatternAni( this ) );

                // Recovery actions must be RecoveryEnemyAction for the same reason; the branch
                // then queues the recovery animation followed by the special action animation.
                RecoveryEnemyAction recoveryAction_ = attackActionCvData._action as RecoveryEnemyAction;
                _aniMgr.Add( new BossSlotPatternDescAni( this, recoveryAction_._heroAiDbId, recoveryAction_._heroActionIndex ) );
                _aniMgr.Add( new RecoveryBossActionAni( this ) );
                _aniMgr.Add( new SpecialBossActionAni( this, attackActionCvData ) );
                break;
        }
    }


    // 攻撃情報を処理
    public override void HandleAttackAction( CardAttackActionCvData cvData )
    {
        base.HandleAttackAction( cvData );

        // Slot 0 is read without a bounds check, so UpdateBattleKaizinCardSetUi must have bound a
        // non-empty list.
        KaizinCardUiCtrl uiCtrl_ = _KaizinCardUiCtrlList[ 0 ];

        // 待機モーションを実行
        uiCtrl_.HandleAttackAction();

        int battleSlotIndex_ = cvData._cardAttackAction._battleSlotIndex;

        // An out-of-range index skips the hit effects, but the damage is still subtracted from
        // guts below.
        if ( battleSlotIndex_ >= 0 && battleSlotIndex_ < _BeAttackedGoList.Length ) {
            // ダメージを受けた演出を実行
            GameObject beAttackedGo_ = _BeAttackedGoList[ battleSlotIndex_ ];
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
        base.HandleAttackAction( attackActionCvData );

        KaizinCardUiCtrl uiCtrl_ = _KaizinCardUiCtrlList[ 0 ];

        // 待機モーションを実行
        uiCtrl_.HandleAttackAction();

        // Each hit inside the action gets its own hit effect and damage number, using the action's
        // attack type db id.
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
        // Guts are replaced by _targetCurGuts rather than reduced per hit, and then the display is
        // refreshed.
        _GutsUiCtrl.UpdateUi( _curGuts, _maxGuts );
    }
}
