/*
 * Holds quest statuses and the offset added to list indices for display, which defaults to 1.
 */
using System.Collections.Generic;
using static Entity;

public class QuestUiData : IUiData
{
	public List<DailyQuestStatus> _questStats;
	public int _startIndex = 1;
	
	public QuestUiData(List<DailyQuestStatus> dailyQuestStats)
	{
		_questStats = dailyQuestStats;
	}
}
