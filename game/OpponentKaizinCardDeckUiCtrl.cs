/*
 * Specialises the deck for the opponent side: Init marks the actor type as Opponent, which
 * StartAction compares to decide on the turn sprite, and a search hit also plays the stolen
 * animation on the card at the hit slot. Subclasses must supply UpdateStealedCoin.
 */
using UnityEngine;


using static Player;


/// <summary>
/// これは一つの、敵の変身覚醒カードデッキを表すクラスです。
/// 適切な子クラスを使えよ。
/// </summary>
public abstract class OpponentKaizinCardDeckUiCtrl : KaizinCardDeckUiCtrl
{
    public OpponentType _opponentType { get; protected set; }

    /// <summary>
    /// 初期化
    /// 生成直後に呼び出すこと
    /// </summary>
    public override void Init( IUiInitData initData = null )
    {
        base.Init( initData );

        _actorType = ActorType.Opponent;
    }


    /// <summary>
    /// 変身覚醒カードの表示
    /// </summary>
    public override void ActivateAndUpdateUi( BattleKaizinCardDeckData deckData )
    {
        base.ActivateAndUpdateUi( deckData );
    }


    public override void HandleSearchAction( CardAttackActionCvData cvData )
    {
        base.HandleSearchAction( cvData );
        
        int battleSlotIndex = cvData._cardAttackAction._battleSlotIndex; // 捨てゴマは-1
        // Slot -1 and indexes past the card array skip the animation.
        if( battleSlotIndex >= 0 && battleSlotIndex < _KaizinCardUiCtrlList.Length )
        {
            KaizinCardUiCtrl beAttackedUiCtrl = _KaizinCardUiCtrlList[ battleSlotIndex ];
            _BattleUiCtrl.StartBeStealedAni( beAttackedUiCtrl.gameObject );
        }
    }


    /// <summary>
    /// ゴールド盗賊した
    /// </summary>
    public abstract void UpdateStealedCoin( long coin );
}
