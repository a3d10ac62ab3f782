
/// <summary>
/// Inherits everything from UserKaizinCardDeckUiCtrl; its Init only calls the base Init.
/// </summary>
public class RaiderKaizinCardDeckUiCtrl : UserKaizinCardDeckUiCtrl
{
    /// <summary>
    /// 初期化
    /// 生成直後に呼び出すこと
    /// </summary>
    public override void Init( IUiInitData initData = null )
    {
        base.Init( initData );
    }
}
