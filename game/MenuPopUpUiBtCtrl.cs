using UnityEngine;

/// <summary>
/// Base for menu buttons; MenuPopUpUiCtrl calls UpdateUi on each one whenever it refreshes.
/// </summary>
public abstract class MenuPopUpUiBtCtrl : UiCtrl
{
	public virtual void UpdateUi ()
	{
	}
}
