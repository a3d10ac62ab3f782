/*
 * Copies a live event's resource id and web URI into a plain data holder.
 */
using static Entity;

public class LiveEventCvData
{
	public int _eventId;
	public string _webUri;

	public LiveEventCvData(LiveEventScrap liveEvent)
	{
		_eventId = liveEvent.resId;
		_webUri = liveEvent.webUri;
	}
}
