/*
 * Drives an opponent deck shown as a strike target. It hides its cards on activation and brings
 * the current card set in with an appear effect. It also plays hit reactions, damage numbers and
 * guts changes for attacks. Cards are matched to UI slots by index, and any surplus slots are
 * deactivated. A single hit subtracts its damage from guts, while a multi-card attack takes the
 * target's guts straight from the action data.
 */
using UnityEngine;

//! 攻撃側カイジンカードデッキＵＩ管理クラス
public class StrikeTargetKaizinCardDeckUiCtrl : OpponentKaizinCardDeckUiCtrl
{
	// ---------------------------------------------
	// public 変数
	// ---------------------------------------------
	//! 盤面を隠す背景
	public GameObject _BgUi;
	//! 獲得コインＵＩ管理クラス
	public CoinUiCtrl _acquiredCoinUiCtrl;


	// ---------------------------------------------
	// クラス関数
	// ---------------------------------------------
	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 初期化
	public	override	void	Init( IUiInitData initData = null )
	{
		base.Init( initData );

		// Set after base.Init so this value replaces anything the base assigns.
		_opponentType = OpponentType.StrikeTarget;
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] アクティブ化して表示を更新
	public	override	void	ActivateAndUpdateUi( BattleKaizinCardDeckData deckData )
	{
		base.ActivateAndUpdateUi( deckData );

		// Cards, background and guts display stay hidden until StartAppearCardAni shows them.
		DeactivateAllCardUi();

		NGUITools.SetActive( _BgUi, false );
		_GutsUiCtrl.Deactivate();
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] ｶｲｼﾞﾝｶｰﾄﾞデッキUIをアクティブ化
	public	override	void	Activate()
	{
		base.Activate();
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] ｶｲｼﾞﾝｶｰﾄﾞｾｯﾄUIを更新
	public	override	void	UpdateBattleKaizinCardSetUi( BattleKaizinCardSetCvData cvData )
	{
		for( int sIdx=0; sIdx<_KaizinCardUiCtrlList.Length; ++sIdx )
		{
			KaizinCardUiCtrl				kaizinCardUiCtrl = _KaizinCardUiCtrlList[sIdx];

			// Example: 3 card slots and 2 entries show slots 0 and 1 and deactivate slot 2.
			if( sIdx < cvData._battleKaizinCardCvDataList.Count )
			{
				BattleKaizinCardCvData		battleKaizinCardCvData = cvData._battleKaizinCardCvDataList[sIdx];

				kaizinCardUiCtrl.ActivateAndUpdateUi( battleKaizinCardCvData );
			}
			else
			{
				kaizinCardUiCtrl.Deactivate();
			}
		}
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 奪取したコインの表示を更新
	public	override void	UpdateStealedCoin( long coin ){
		_acquiredCoinUiCtrl.UpdateUi( coin );
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] カイジンカードが登場する演出を開始
	public	override	void	StartAppearCardAni()
	{
		base.StartAppearCardAni();

		BattleKaizinCardSetCvData			cvData = _battleKaizinCardDeckData.GetCurKaizinCardSetCvData();

		SfxContainer		appearSfx = SfxManager.instance.LoadSfxBySfxId( "opponent_appear" );

		for( int sIdx=0; sIdx<_KaizinCardUiCtrlList.Length; ++sIdx )
		{
			KaizinCardUiCtrl				kaizinCardUi = _KaizinCardUiCtrlList[sIdx];

			if( sIdx < cvData._battleKaizinCardCvDataList.Count )
			{
				kaizinCardUi.Activate();
				// Activate and UpdateUi are called without UpdateData, so each card shows the data
				// it already holds.
				kaizinCardUi.UpdateUi();

				// Slot names follow the card index, such as "kaizin0" and "kaizin1", so each shown
				// card is bound to its own part of the appear effect.
				string			linkKeyStr = "kaizin"+sIdx.ToString();
				appearSfx.SetGameObjectSlot( linkKeyStr, kaizinCardUi.gameObject );
			}
			else
			{
				kaizinCardUi.Deactivate();
			}
		}

		NGUITools.SetActive( _BgUi, true );
		_GutsUiCtrl.Activate();
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 攻撃アクションを処理
	public override	void	HandleAttackAction( CardAttackActionCvData cvData )
	{
		base.HandleAttackAction( cvData );

		int			battleSlotIndex = cvData._cardAttackAction._battleSlotIndex;

		// The two arrays are bounds-checked separately, so an index valid for only one of them
		// still triggers that part; the guts change below runs either way.
		if( 0<=battleSlotIndex && battleSlotIndex<_KaizinCardUiCtrlList.Length )
		{
			KaizinCardUiCtrl			KaizinCardUiCtrl = _KaizinCardUiCtrlList[battleSlotIndex];

			if( KaizinCardUiCtrl.IsActive() )
			{
				KaizinCardUiCtrl.HandleAttackAction();
			}
		}

		if( 0<=battleSlotIndex && battleSlotIndex<_BeAttackedGoList.Length )
		{
			GameObject				beAttackedTargetGo = _BeAttackedGoList[battleSlotIndex];

			// Attack type 0 is passed here, while the multi-card handler passes the action's
			// attack type id.
			_BattleUiCtrl.StartBeAttackedAni( beAttackedTargetGo, 0 );

			_BattleUiCtrl.StartDamageAni( beAttackedTargetGo.transform.position, cvData._cardAttackAction._damage );			
		}

		// Negated so the damage lowers guts.
		ChangeCurGutsAndGutsUi( -cvData._cardAttackAction._damage );
	}
	// <!-------------------------------------------->
	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 攻撃アクションを処理
	public	override	void	HandleAttackAction( AttackActionCvData attackActionCvData )
	{
		base.HandleAttackAction( attackActionCvData );

		foreach( KaizinCardUiCtrl KaizinCardUiCtrl in _KaizinCardUiCtrlList )
		{
			if( KaizinCardUiCtrl.IsActive() )
			{
				KaizinCardUiCtrl.HandleAttackAction();
			}
		}

		foreach( CardAttackActionCvData cardAttackActionCvData in attackActionCvData._cardAttackActionCvDataList )
		{
			int			battleSlotIndex = cardAttackActionCvData._cardAttackAction._battleSlotIndex;

			if( 0<=battleSlotIndex && battleSlotIndex<_BeAttackedGoList.Length )
			{
				GameObject				beAttackedTargetGo = _BeAttackedGoList[battleSlotIndex];

				_BattleUiCtrl.StartBeAttackedAni( 
					beAttackedTargetGo, attackActionCvData._attackTypeDbId );

				_BattleUiCtrl.StartDamageAni( 
					beAttackedTargetGo.transform.position, cardAttackActionCvData._cardAttackAction._damage );			
			}
		}

		// Guts are set to the target's value from the action rather than reduced per hit, so the
		// damage numbers above are display only.
		_curGuts = attackActionCvData._targetCurGuts;
		_GutsUiCtrl.UpdateUi( _curGuts, _maxGuts );
	}
}
