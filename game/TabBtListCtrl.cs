/// <summary>
/// Base of the lists of tab buttons.
/// </summary>
public class TabBtListCtrl : UiCtrl
{
}
