/// <summary>
/// Notification icon whose click does nothing; HomeNotificationUiCtrl hides its count and fills its
/// portrait effect holder instead.
/// </summary>
public class Aide_NotificationIconUiCtrl : HomeNotificationIconUiCtrl
{
	public UITexture _aidePortraitTx;
	public SfxUiCtrl _aidePortraitSfx;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}

	protected override void OnClick()
	{
	}
}
