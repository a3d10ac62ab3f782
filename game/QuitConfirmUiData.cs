using UnityEngine;
/// <summary>
/// ゲーム終了の確認画面
/// </summary>
public class QuitConfirmUiData : PopUpUiData
{
    /**
     * コンストラクタ
     * @param   uiId    UIのID
     */
    public QuitConfirmUiData(UiId uiId) :
        base(uiId, false)
    {
    }
}
