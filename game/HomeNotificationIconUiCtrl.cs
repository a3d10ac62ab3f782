/// <summary>
/// Base home notification icon. UpdateUi hides the count label and background, then shows them with
/// the number only when the count is above zero, so a zero or negative count hides the badge. A
/// click moves to the daily quest scene for the DailyQuest type and otherwise opens a
/// close-by-touch "Under Construction" popup; subclasses override the click.
/// </summary>
public class HomeNotificationIconUiCtrl : UiCtrl
{
	public HomeNotificationType _type;
	public UILabel _countLb;
	public UISprite _countBgSp;

	public HomeNotificationUiCtrl _homeNotificationUiCtrl;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}

	protected virtual void OnClick()
	{
		if (_type == HomeNotificationType.DailyQuest) {
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.DailyQuestSceneUi, null, null));
		} else {

			PopUpUiData popUpData = new MsgPopUpUiData(UiId.PopUpUi_Msg, "Under Construction",
			                                           null, MsgPopUpUiType.CloseByTouch, null, false, 0f, false);
			CvEventMgr.SendActivatePopUpEvent(
				new CvEventMgr.ActivatePopUpEventArgs(popUpData));
		}
	}

	public void UpdateUi(int notificationCount)
	{
		_countLb.enabled = false;
		_countBgSp.enabled = false;
		if (notificationCount > 0) {
			_countBgSp.enabled = true;
			_countLb.enabled = true;
			_countLb.text = notificationCount.ToString();
		}
	}
}
