/*
 * Adds the top daily reward status to the shared quest list data passed to QuestUiData.
 */
using System.Collections.Generic;
using static Entity;

public class DailyQuestUiData : QuestUiData
{
	public DailyQuestStatus _topDailyQuestStat;

	public DailyQuestUiData(
		DailyQuestStatus topDailyQuestStat,
		List<DailyQuestStatus> dailyQuestStats)
		: base(dailyQuestStats)
	{
		_topDailyQuestStat = topDailyQuestStat;
	}
}
