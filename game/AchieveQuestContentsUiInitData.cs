/// <summary>
/// Pairs an achievement status with the owner controller that receives the row's accept tap.
/// </summary>
public class AchieveQuestContentsUiInitData : IUiInitData {
	
	public UiCtrl					_ownerUiCtrl;
	public Entity.AchievementStatus	_achievementStatus;
	
	public AchieveQuestContentsUiInitData(UiCtrl ownerUiCtrl, Entity.AchievementStatus achievementStatus) {
		_ownerUiCtrl = ownerUiCtrl;
		_achievementStatus = achievementStatus;
	}
}
