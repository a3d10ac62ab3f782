//! 敵カイジンカードＵＩ管理クラス
public class EnemyKaizinCardUiCtrl : OpponentCardUiCtrl
{
	// ---------------------------------------------
	// public 変数
	// ---------------------------------------------
	//! カイジンカードサムネイルＵＩ管理クラス
	public	PrefabSlot		_KaizinCardThumbUiPs;


	// ---------------------------------------------
	// 変数
	// ---------------------------------------------
	//! カイジンカードサムネイルＵＩ管理クラス
	private	KaizinCardThumbUiCtrl		_KaizinCardThumbUiCtrl;


	// ---------------------------------------------
	// クラス関数
	// ---------------------------------------------
	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 初期化
	public	override	void	Init( IUiInitData initData = null )
	{
		// Base Init runs first so the shared skill-name, skill-effect and skill-icon controllers
		// are resolved before the thumbnail.
		base.Init( initData );

		// The thumbnail prefab slot must be assigned; the controller found here is cached for
		// every later UpdateUi.
		_KaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl>();
		_KaizinCardThumbUiCtrl.Init();
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] アクティブ化して表示を更新
	public	override	void	ActivateAndUpdateUi( BattleKaizinCardCvData cvData )
	{
		base.ActivateAndUpdateUi( cvData );
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 表示を更新
	public	override	void	UpdateUi()
	{
		// Hands the whole card data to the thumbnail and does not call base.UpdateUi, so skill
		// icons are not refreshed here.
		_KaizinCardThumbUiCtrl.UpdateUi( _battleKaizinCardCvData );
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 攻撃アクションを開始
	public	override	void	StartAttackAction( SfxEventCallback sfxEventCb, ref int sfxInstanceId )
	{
		base.StartAttackAction( sfxEventCb, ref sfxInstanceId );

		// The base attack action is empty; this loads a downward card-movement effect bound to
		// this card through the "Card" slot.
		_actionSfx = SfxManager.instance.LoadSfxBySfxId( "move_down_in_battle_new", sfxEventCb );
		_actionSfx.SetGameObjectSlot( "Card", gameObject );

		sfxInstanceId = _actionSfx.GetInstanceID();
	}
}
