/// <summary>
/// Raid notification icon; a click plays the menu-open sound and hands the move to
/// RaidSceneUiCtrl.MoveUi.
/// </summary>
public class Raid_NotificationIconUiCtrl : HomeNotificationIconUiCtrl 
{
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}
	
	protected override void OnClick()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay("menu_open");
		RaidSceneUiCtrl.MoveUi(this);
	}
}
