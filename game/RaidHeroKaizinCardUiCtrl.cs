//! レイドバトルヒーロー側カイジンカードＵＩ管理クラス
public class RaidHeroKaizinCardUiCtrl : OpponentCardUiCtrl
{
	// ---------------------------------------------
	// public 変数
	// ---------------------------------------------
	//! 敵カイジンイラストＵＩ
	public	UITexture		_kaizinPortraitTx;


	// ---------------------------------------------
	// クラス関数
	// ---------------------------------------------
	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 初期化
	public	override	void		Init( IUiInitData initData = null )
	{
		// Only the base setup runs; this card's art comes from the portrait texture, and recovery
		// falls back to the base "recovery" effect.
		base.Init( initData );
	}


	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] アクティブ化して表示を更新
	public	override	void		ActivateAndUpdateUi( BattleKaizinCardCvData cvData )
	{
		base.ActivateAndUpdateUi( cvData );
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 表示を更新
	public	override	void		UpdateUi()
	{
		// Shows the enemy table's battle illustration for the card's id; base.UpdateUi is not
		// called, so no skill icons are refreshed.
		EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData( _battleKaizinCardCvData._battlekaizinCardData._id );
		SpriteLoader.LoadSprite( _kaizinPortraitTx, enemyDbData.illustBattlePath );
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 攻撃アクションを開始
	public	override	void		StartAttackAction( SfxEventCallback sfxEventCb, ref int sfxInstanceId )
	{
		base.StartAttackAction( sfxEventCb, ref sfxInstanceId );
		
		// All three effect slots use the portrait, and the effect is kept in _actionSfx so
		// StopAction can unload it.
		_actionSfx = SfxManager.instance.LoadSfxBySfxId( "boss_attack", sfxEventCb );
		_actionSfx.SetGameObjectSlot( 0, _kaizinPortraitTx.gameObject );
		_actionSfx.SetGameObjectSlot( 1, _kaizinPortraitTx.gameObject );
		_actionSfx.SetGameObjectSlot( 2, _kaizinPortraitTx.gameObject );

		sfxInstanceId = _actionSfx.GetInstanceID();
	}
}
