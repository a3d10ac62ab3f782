/// <summary>
/// Shows the support contact mail address for the current market: the Android address for Google
/// Play and the iOS address for the App Store. For any other market the label keeps the text it
/// already had. The cancel button and the escape key both close it.
/// </summary>
public class ContactPopUpUiCtrl : PopUpUiCtrl
{
    public UILabel _EmailAdressLb;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_ContactPopUpUi);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        if (ClientConstDataMgr.Instance._marketType == MarketType.GooglePlay)
        {
            _EmailAdressLb.text = ClientViewConst._data.ContactMailAddressAndroid;
        }
        else if (ClientConstDataMgr.Instance._marketType == MarketType.AppStore)
        {
            _EmailAdressLb.text = ClientViewConst._data.ContactMailAddressIos;
        }
    }

    public void HandleClickCancelBt()
    {
        Deactivate();
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        Deactivate();
    }
}
