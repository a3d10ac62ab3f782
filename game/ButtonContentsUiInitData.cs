/// <summary>
/// Links a button to its owning pop-up, which receives its clicks, and to the caption data it
/// shows.
/// </summary>
public class ButtonContentsUiInitData : IUiInitData
{
  public ButtonsPopUpUiCtrl _ownerUiCtrl { get; private set; }
  public ButtonContentsUiData _uiData { get; private set; }

  public ButtonContentsUiInitData(ButtonsPopUpUiCtrl ownerUiCtrl, ButtonContentsUiData uiData)
  {
    _ownerUiCtrl = ownerUiCtrl;
    _uiData = uiData;
  }
}
