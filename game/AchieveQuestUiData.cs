/*
 * Holds the achievement status list handed to AchieveQuestUiCtrl when its screen opens.
 */
using System.Collections.Generic;

public class AchieveQuestUiData : IUiData {
	
	public List<Entity.AchievementStatus>	_achieveQuestStatus;
	
	public AchieveQuestUiData(List<Entity.AchievementStatus> achieveQuestStatus) {
		_achieveQuestStatus = achieveQuestStatus;
	}
}
