/// <summary>
/// Init data for HomeNotificationUiCtrl: the leader whose aide portrait is shown, plus the home UI
/// used for aide notices.
/// </summary>
public class HomeNotificationUiInitData : IUiInitData
{
	public LeaderDataCv _leaderDataCv;
	public HomeUiCtrl _homeUiCtrl;
	public HomeNotificationUiInitData(LeaderDataCv leaderDataCv, HomeUiCtrl homeUiCtrl)
	{
		_leaderDataCv = leaderDataCv;
		_homeUiCtrl = homeUiCtrl;
	}
}
