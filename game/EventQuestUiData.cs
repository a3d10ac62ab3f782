/*
 * Carries event quest statuses, the event's begin and end server timestamps, and a server-given
 * offset that replaces the base _startIndex.
 */
using System.Collections.Generic;
using static Entity;

public class EventQuestUiData : QuestUiData
{
	public long _eventQuestBeginTime;
	public long _eventQuestEndTime;
	
	public EventQuestUiData(
		List<DailyQuestStatus> eventQuestStats, 
		long eventQuestBeginTime,
		long eventQuestEndTime,
		int startIndex)
		: base(eventQuestStats)
	{
		_eventQuestBeginTime = eventQuestBeginTime;
		_eventQuestEndTime = eventQuestEndTime;
		// This replaces the default of 1, which shifts the number shown for every entry.
		_startIndex = startIndex;
	}
}
