/*
 * Collects client action records in a static list and serializes them as one JSON array of each
 * record's own array. PrepareRecord must run first, because RecordClientAction drops records until
 * the start time is set. Each kept record is stamped with the milliseconds elapsed since that
 * start, by server time. Clear stops recording and empties the list.
 */
using ClientActionType = Entity.ClientActionType;
using System.Collections.Generic;
using System;
using System.Text;

public static class ClientActionRecorder
{
	private static List<ClientActionData> _clientActionDataList = new List<ClientActionData>();
	private static DateTime _recordStartTime = DateTime.MinValue;

	public static void PrepareRecord()
	{
		_recordStartTime = TimeMgr.GetCurServerDateTime();
	}

	public static void RecordClientAction(ClientActionData data)
	{
		if ( _recordStartTime == DateTime.MinValue )
		{
			return;
		}

		var elapsedTime = TimeMgr.GetCurServerDateTime() - _recordStartTime;
		// The cast drops the fraction, so 1234.9 ms becomes 1234.
		data.UpdateElapsedTime((int)elapsedTime.TotalMilliseconds);
		_clientActionDataList.Add(data);
	}

	public static void Clear()
	{
		_recordStartTime = DateTime.MinValue;
		_clientActionDataList.Clear();
	}

	public static string GetClientActionData()
	{
		var sb = new StringBuilder(1024);

		sb.Append("[");

		for ( int i = 0; i < _clientActionDataList.Count; i++ )
		{
			if ( i > 0 )
				sb.Append(",");

			var clientActionData = _clientActionDataList[i];
			var userAction = clientActionData.GetJsonArray();
			sb.Append(userAction);
		}

		sb.Append("]");

		return sb.ToString();
	}
}
