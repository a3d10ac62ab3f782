/// <summary>
/// Message notification icon; a click plays the SNS button sound and moves to the community scene.
/// </summary>
public class Message_NotificationIconUiCtrl : HomeNotificationIconUiCtrl
{
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}
	
	protected override void OnClick()
	{
		ClientViewConst._soundMgrCtrl.PlayEffectSound("system_snsbutton");
		ClientViewFunc.MoveToCommunitySceneUi();
	}
}
