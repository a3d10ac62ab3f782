using UnityEngine;
/// <summary>
/// ゲーム終了の確認画面
/// </summary>
public class QuitConfirmUiCtrl : PopUpUiCtrl
{

	public QuitConfirmUiCtrl ()
	{
	}

	//! オブジェクト生成時のイベント
	//!	@param		none
	//! @return		なし
    private void Awake()
	{
		base.AwakeUi(UiId.PopUpUi_QuitConfirm);
    }

    //! ボタンが押された際のイベント
    //!	@param		none
    //! @return		なし
    public void HandleClickConfirmBt()
    {
        // The platform exit hook runs before Application.Quit, so the Android side is notified
        // before the app shuts down.
        UnityToAndroid.GameExit();
        Application.Quit();
    }

    //! ボタンが押された際のイベント
    //!	@param		none
    //! @return		なし
    public void HandleClickCancelBt()
    {
        Deactivate();
        // The root flag is cleared so the exit popup can be raised again later.
        base.GetRootUiCtrl()._isGameExitPopup = false;
    }
	
    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        //キャンセルと同じ挙動を行うようにする
        Deactivate();
        // This repeats the cancel steps so that Escape also clears the root exit-popup flag.
        base.GetRootUiCtrl()._isGameExitPopup = false;
	}
}
