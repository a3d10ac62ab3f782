//! 相手側カードＵＩ管理クラス
public abstract	class	OpponentCardUiCtrl : KaizinCardUiCtrl
{
}
