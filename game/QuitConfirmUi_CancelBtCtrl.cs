using UnityEngine;
/// <summary>
/// ゲーム終了 キャンセルボタン 処理クラス
/// </summary>
public class QuitConfirmUi_CancelBtCtrl : UiCtrl
{
    public GameObject _quitConfirmUi;

    public QuitConfirmUi_CancelBtCtrl()
    {
    }

    //! ボタンが押された際のイベント
    //!	@param		none
    //! @return		なし
    private void OnClick()
    {
        // This assumes the referenced object carries a QuitConfirmUiCtrl component.
        _quitConfirmUi.GetComponent<QuitConfirmUiCtrl>().HandleClickCancelBt();
    }
}
