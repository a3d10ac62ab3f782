/// <summary>
/// Present notification icon. A click plays the present sound and requests the gift list. Only when
/// the response arrives does it move to the present scene, with that gift box list as the scene's
/// data.
/// </summary>
public class Present_NotificationIconUiCtrl : HomeNotificationIconUiCtrl 
{
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}
	
	protected override void OnClick()
	{
		ClientViewConst._soundMgrCtrl.PlayEffectSound("system_present");
		ClCvEventMgr.SendReqGetGiftsEvent(null, 
		                                  (eventArgs) => {
			ClCvEventMgr.ResGetGiftsEventArgs recvData
			= eventArgs as ClCvEventMgr.ResGetGiftsEventArgs;
			
			PresentUiData presentUiData = new PresentUiData(recvData._giftBoxList);
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.PresentSceneUi, presentUiData, null));
		});
	}
}
