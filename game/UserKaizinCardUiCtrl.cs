//! ユーザー側カイジンカードＵＩ管理クラス
public class UserKaizinCardUiCtrl : KaizinCardUiCtrl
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
		base.Init( initData );

		// Runs after base.Init; the thumbnail prefab slot must be assigned, and the controller is
		// cached for UpdateUi.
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
		// The base refresh runs first so this card's skill icons are shown again from the stored
		// icon lists before the thumbnail is updated.
		base.UpdateUi();
		_KaizinCardThumbUiCtrl.UpdateUi( _battleKaizinCardCvData.GetKaizinCardDataCv() );
	}

	//! [ｵｰﾊﾞｰﾗｲﾄﾞ] 攻撃アクションを開始
	public	override	void	StartAttackAction( SfxEventCallback sfxEventCb, ref int sfxInstanceId )
	{
		base.StartAttackAction( sfxEventCb, ref sfxInstanceId );

		// Uses the upward movement effect, where opponent cards use the downward one; it is kept
		// in _actionSfx for StopAction, and its id is returned through the ref parameter.
		_actionSfx = SfxManager.instance.LoadSfxBySfxId( "move_up_in_battle_new", sfxEventCb );
		_actionSfx.SetGameObjectSlot( "Card", gameObject );

		sfxInstanceId = _actionSfx.GetInstanceID();
	}
}
