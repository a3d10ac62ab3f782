/// <summary>
/// Shows a costume's full details by passing the data's costume to an embedded CostumeFullUiCtrl,
/// which Init sets up with null. UpdateUi relies on ActivateAndUpdateUi having stored the data
/// first. Escape closes it.
/// </summary>
public class CostumeDetailInfoPopUpUiCtrl : PopUpUiCtrl
{
    public CostumeFullUiCtrl _costumeFullUiCtrl;

    CostumeDetailInfoUiData _data;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_CostumeDetailInfoUi);
    }

    public override void Init()
    {
        base.Init();
        _costumeFullUiCtrl.Init(null);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _data = uiData as CostumeDetailInfoUiData;
        UpdateUi();
    }

    public void UpdateUi()
    {
        _costumeFullUiCtrl.UpdateUi(_data._costumeDataCv);
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        Deactivate();
    }
}
