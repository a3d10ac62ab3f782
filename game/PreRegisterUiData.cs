/// <summary>
/// プレ登録UIのデータ
/// </summary>
public class PreRegisterUiData : PopUpUiData
{
    /**
     * コンストラクタ
     */
    public PreRegisterUiData() : 
        base(UiId.PopUpUi_PreRegisterUi, false)
    {
    }
}
