/// <summary>
/// Tab button: a click checks it.
/// </summary>
public class TabBtCtrl : UiCtrl
{
    public UICheckbox _checkbox;

    void OnClick()
    {
        HandleClick();
    }

    protected virtual void HandleClick()
    {
        SetChecked(true);
    }

    public void SetChecked(bool isChecked)
    {
        _checkbox.isChecked = isChecked;
    }
}
