/*
 * Shows a raid enemy card like the boss card, with a level readout added. UpdateUi loads the
 * enemy's battle illustration and caption name for the card's id and, when a level board is
 * assigned, shows the level rounded down. Attack and recovery load boss effects into the shared
 * _actionSfx and return their instance id through the ref parameter.
 */
using UnityEngine;

//! 敵カイジンカードＵＩ管理クラス
public class RaidEnemyUiCtrl : OpponentCardUiCtrl
{
	// ---------------------------------------------
	// public 変数
	// ---------------------------------------------
	//! 敵カイジンイラストＵＩ
	public	UITexture		_kaizinPortraitTx;
	//! ボス名ラベル
	public	GameObject		_bossNameLb;

	public	SfxDigitBoard		_lvSdb;


	// ---------------------------------------------
	// クラス関数
	// ---------------------------------------------
	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 初期化
	public	override	void	Init( IUiInitData initData = null )
	{
		base.Init( initData );
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] アクティブ化して表示を更新
	public	override	void	ActivateAndUpdateUi( BattleKaizinCardCvData cvData )
	{
		base.ActivateAndUpdateUi( cvData );
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 表示を更新
	public	override	void	UpdateUi()
	{
		EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData( _battleKaizinCardCvData._battlekaizinCardData._id );
		SpriteLoader.LoadSprite( _kaizinPortraitTx, enemyDbData.illustBattlePath );

		//名前
		_bossNameLb.GetComponent<UILabel>().text = CapDbMgr.GetCap( enemyDbData.nameCapId );

		//lv
		if( _lvSdb != null )
		{
			// FloorToInt drops any fraction, so a stored level of 12.7 would show as 12.
			int lv = Mathf.FloorToInt( _battleKaizinCardCvData._battlekaizinCardData._lv );
			_lvSdb.SetNumber( lv );
		}
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 攻撃アクションを開始 
	public	override	void	StartAttackAction( SfxEventCallback sfxEventCb, ref int sfxInstanceId )
	{
		base.StartAttackAction( sfxEventCb, ref sfxInstanceId );

		// All three effect slots point at the portrait, so the illustration is animated in each of
		// them.
		_actionSfx = SfxManager.instance.LoadSfxBySfxId( "boss_attack", sfxEventCb );
		_actionSfx.SetGameObjectSlot( 0, _kaizinPortraitTx.gameObject );
		_actionSfx.SetGameObjectSlot( 1, _kaizinPortraitTx.gameObject );
		_actionSfx.SetGameObjectSlot( 2, _kaizinPortraitTx.gameObject );

		sfxInstanceId = _actionSfx.GetInstanceID();
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 回復アクションを開始
	public	override	void	StartRecoveryAction( SfxEventCallback sfxEventCb, ref int sfxInstanceId )
	{
		// The base is not called, so the boss heal effect replaces the generic recovery effect.
		_actionSfx = SfxManager.instance.LoadSfxBySfxId( "bossheal", 0.0f, gameObject, sfxEventCb );
		sfxInstanceId = _actionSfx.GetInstanceID();
	}
}
