/*
 * Drives a regular enemy deck UI that holds two card layouts, one for an even card count and one
 * for an odd count, and binds one of them as the active list on each set update. Init initializes
 * every card in both layouts, and Activate hides them all, so cards appear only once
 * UpdateBattleKaizinCardSetUi fills them. Attack handling plays the wait motion on each card that
 * is still active rather than only on slot 0. Every attack queues the same two animations whatever
 * the action type.
 */
using UnityEngine;
using System;

public class EnemyKaizinCardDeckUiCtrl : OpponentKaizinCardDeckUiCtrl
{
    // カードUiのリスト
    public KaizinCardUiCtrl[] _evenNumKaizinCardUiList;
    public KaizinCardUiCtrl[] _oddNumKaizinCardUiList;
    public GameObject _bgSp;

    // 獲得コインUiコントローラー
    public CoinUiCtrl _acquiredCoinUiCtrl;



    public override void Init( IUiInitData initData = null )
    {
        // Both layouts are initialized, not only the one that will be bound, since either can be
        // chosen later.
        base.Init( initData );

        // カードUIを初期化
        foreach ( KaizinCardUiCtrl cardUi in _evenNumKaizinCardUiList ) {
            cardUi.Init();
        }

        foreach ( KaizinCardUiCtrl cardUi in _oddNumKaizinCardUiList ) {
            cardUi.Init();
        }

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


    // 有効化する
    public override void Activate()
    {
        base.Activate();

        // After the base helper, both layouts are deactivated explicitly, which also covers the
        // layout not bound as the active list.
        DeactivateAllCardUi();

        // カードUiを無効化
        foreach ( KaizinCardUiCtrl cardUi in _evenNumKaizinCardUiList ) {
            cardUi.Deactivate();
        }

        foreach ( KaizinCardUiCtrl cardUi in _oddNumKaizinCardUiList ) {
            cardUi.Deactivate();
        }
    }


    // 戦闘カイジンセットUiを更新
    public override void UpdateBattleKaizinCardSetUi( BattleKaizinCardSetCvData cvData )
    {
        // The card count picks the layout: 4 cards use the even list, 3 cards use the odd list,
        // and 0 cards use the even list with every slot hidden.
        int kaizinCardNum = cvData._battleKaizinCardCvDataList.Count;

        // 切り分けるため２で割り切れるか
        if ( kaizinCardNum % 2 == 0 ) {
            // 偶数枚のリストを利用
            _KaizinCardUiCtrlList = _evenNumKaizinCardUiList;
        } else {
            // 奇数枚のリストを利用
            _KaizinCardUiCtrlList = _oddNumKaizinCardUiList;
        }

        // Slots past the data count are deactivated, so the bound layout shows exactly as many
        // cards as it has entries.
        for ( int i = 0; i < _KaizinCardUiCtrlList.Length; i++ ) {
            KaizinCardUiCtrl uiCtrl_ = _KaizinCardUiCtrlList[ i ];            

            // データがあるか
            if ( i < cvData._battleKaizinCardCvDataList.Count ) {
                // データを取得
                BattleKaizinCardCvData battleCardCvData_ = cvData._battleKaizinCardCvDataList[ i ];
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
        // The action type is not inspected; every attack queues the pattern description with -1
        // indices followed by the generic attack animation.
        _aniMgr.Add( new EnemySlotPatternDescAni( this, -1, -1 ) );
        _aniMgr.Add( new AttackActionAni( this, attackActionCvData ) );
    }
    

    // 攻撃情報を処理
    public override void HandleAttackAction( CardAttackActionCvData cvData )
    {
        base.HandleAttackAction( cvData );

        int battleSlotIndex_ = cvData._cardAttackAction._battleSlotIndex;

        // The slot index is checked separately against the card list and the hit-target list,
        // since their lengths may differ.
        if ( battleSlotIndex_ >= 0 && battleSlotIndex_ < _KaizinCardUiCtrlList.Length ) {
            KaizinCardUiCtrl kaizinCaridUiCtrl_ = _KaizinCardUiCtrlList[ battleSlotIndex_ ];

            // 死亡していないか
            if ( kaizinCaridUiCtrl_.IsActive() ) {
                // Only an active card plays the motion; a dead card is deactivated and is skipped.
                kaizinCaridUiCtrl_.HandleAttackAction();
            }
        }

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

        // Every card that is still active plays the wait motion, not only the card that attacked.
        foreach ( KaizinCardUiCtrl kaizinCardUiCtrl_ in _KaizinCardUiCtrlList ) {
            // 死亡していないか
            if ( kaizinCardUiCtrl_.IsActive() ) {
                kaizinCardUiCtrl_.HandleAttackAction();
            }
        }

        foreach ( CardAttackActionCvData cardAttackActionCvData_ in attackActionCvData._cardAttackActionCvDataList ) {
            int battleSlotIndex_ = cardAttackActionCvData_._cardAttackAction._battleSlotIndex;

            if ( battleSlotIndex_ >= 0 && battleSlotIndex_ < _BeAttackedGoList.Length ) {
                // ダメージを受けた演出を実行
                GameObject beAttackedGo_ = _BeAttackedGoList[ battleSlotIndex_ ];
                // The action's attack type db id is passed on, whereas the single-hit overload
                // passes 0.
                _BattleUiCtrl.StartBeAttackedAni( beAttackedGo_, attackActionCvData._attackTypeDbId );

                // ダメージを表示
                _BattleUiCtrl.StartDamageAni( beAttackedGo_.transform.position, cardAttackActionCvData_._cardAttackAction._damage );
            }
        }

       // プレイヤーのガッツを更新
        _curGuts = attackActionCvData._targetCurGuts;
        // Guts are taken from _targetCurGuts, not from summing the hits, so the display matches
        // that value.
        _GutsUiCtrl.UpdateUi( _curGuts, _maxGuts );
    }
}
