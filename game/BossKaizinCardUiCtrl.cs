/*
 * Shows a boss enemy card by looking up the enemy record for the card's id, loading its battle
 * illustration into the portrait texture and setting the name label from the caption table. The
 * attack and recovery actions swap in boss effects. Each effect is stored in the shared _actionSfx
 * so StopAction can unload it, and its instance id is returned through the ref parameter.
 */
using UnityEngine;


//! ボス側カイジンカードＵＩ管理クラス
public class BossKaizinCardUiCtrl : OpponentCardUiCtrl
{
	// ---------------------------------------------
	// public 変数
	// ---------------------------------------------
	//! 敵カイジンイラストＵＩ
	public	UITexture		_kaizinPortraitTx;
	//! ボス名ラベル
	public	GameObject		_bossNameLb;

	public	SfxDigitBoard		_lvSdb;

	//! 挑戦回数
	public	SfxDigitBoard		_tryCountSdb;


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
		// base.UpdateUi is not called, so the base class's skill-icon refresh does not run for
		// this card.
		EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData( _battleKaizinCardCvData._battlekaizinCardData._id );
		SpriteLoader.LoadSprite( _kaizinPortraitTx, enemyDbData.illustBattlePath );
		// <!-------------------------------------------->
		//! 名前
		_bossNameLb.GetComponent<UILabel>().text = CapDbMgr.GetCap( enemyDbData.nameCapId );
	}
	// <!-------------------------------------------->
	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 攻撃アクションを開始 
	public	override	void	StartAttackAction( SfxEventCallback sfxEventCb, ref int sfxInstanceId )
	{
		base.StartAttackAction( sfxEventCb, ref sfxInstanceId );

		// All three object slots of the effect are bound to the same portrait, so every target the
		// effect animates is the illustration.
		_actionSfx = SfxManager.instance.LoadSfxBySfxId( "boss_attack", sfxEventCb );
		_actionSfx.SetGameObjectSlot( 0, _kaizinPortraitTx.gameObject );
		_actionSfx.SetGameObjectSlot( 1, _kaizinPortraitTx.gameObject );
		_actionSfx.SetGameObjectSlot( 2, _kaizinPortraitTx.gameObject );

		sfxInstanceId = _actionSfx.GetInstanceID();
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 回復アクションを開始
	public	override	void		StartRecoveryAction( SfxEventCallback sfxEventCb, ref int sfxInstanceId )
	{
		// base.StartRecoveryAction is not called, so the generic recovery effect is replaced
		// rather than layered.
		_actionSfx = SfxManager.instance.LoadSfxBySfxId( "bossheal", 0.0f, gameObject, sfxEventCb );
		sfxInstanceId = _actionSfx.GetInstanceID();
	}
}
