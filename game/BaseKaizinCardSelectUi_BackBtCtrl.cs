/// <summary>
/// Back button whose click sends the shared back event, like the select screen's Escape handling.
/// </summary>
public class BaseKaizinCardSelectUi_BackBtCtrl : UiCtrl
{
    //=============================== スクリプト上のみで発動（ボタンアクション登録は不要） ==============================

    /// <summary>
    /// クリック時
    /// </summary>
    private void OnClick()
    {
        CvEventMgr.SendClickBackBtEvent();
    }
}
