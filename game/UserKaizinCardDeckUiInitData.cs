// ---------------------------------------------
// name：	UserKaizinCardDeckUiInitData.cs
// 内容：	ユーザー側カイジンカードデッキＵＩを初期化するデータ
// ---------------------------------------------




//! ユーザー側カイジンカードデッキＵＩを初期化するデータ
public class UserKaizinCardDeckUiInitData : IUiInitData
{
	// ---------------------------------------------
	// public 変数
	// ---------------------------------------------
	//! バトルＵＩ管理クラス
	public	BattleUiCtrl	_battleUiCtrl;


	// ---------------------------------------------
	// クラス関数
	// ---------------------------------------------
	//! コンストラクタ
	public UserKaizinCardDeckUiInitData( BattleUiCtrl battleUiCtrl ){
		// UserKaizinCardDeckUiCtrl.Init reads this field as the deck's battle UI after casting its
		// init data to this type.
		_battleUiCtrl = battleUiCtrl;
	}
}
