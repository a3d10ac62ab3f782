using System;
using UnityEngine;

/// <summary>
/// Server time is estimated from the last server timestamp plus the local UTC time passed since
/// then, so changes to the device clock between updates move the result.
/// </summary>
public static class TimeMgr
{
	// 서버로부터 GetCurServerDateTime 반환을 위해 Recv받는 정보 
	private static DateTime _serverDateTime;

	// 서버 시간을 갱신한 시점의 로컬 UTC 시간
	private static DateTime _startTime;

	// ================================
	// Client
	// ================================

	/// <summary>
	/// 서버 시간 업데이트
	/// </summary>
	public static void UpdateServerDateTime(long serverClockMillisecond)
	{
		// 전달받은 시간 정보를 DateTime으로 저장
		_serverDateTime = CommonFunc.ConvertServerTimeStampToDateTime(serverClockMillisecond);

		// 이 시점에 서버 DateTime을 Update 했다는 기록을 저장.
		_startTime = DateTime.UtcNow;
	}

	/// <summary>
	/// 현재 서버 시간 받기
	/// </summary>
	public static DateTime GetCurServerDateTime()
	{
		// 마지막 서버 타임 업데이트 시점부터 지금까지 경과된 시간
		TimeSpan elapsedTime = DateTime.UtcNow - _startTime;

		// 서버 타임에 경과 시간 더해서, 서버 현재 시간 구하기
		DateTime currentServerDateTime = _serverDateTime.Add(elapsedTime);
		return currentServerDateTime;
	}

	/// <summary>
	/// [UTC]Utc Base의 Datetime을 각국의 Datetime으로 구함(썸머타임 X)
	/// </summary>
	public static DateTime GetNationDateTime(DateTime dateTime)
	{
		// ex: 오후4일, gmt = 9(한국), return : 오후 13일
		return dateTime.AddHours(CommonDefine.NATION_GMT_OFFSETS[ClientConstDataMgr.Instance._curNationType]);
	}

	/// <summary>
	/// [UTC]Utc Base의 Datetime을 각국의 Datetime으로 구함(썸머타임 X)
	/// </summary>
	public static DateTime GetNationDateTimeByLangType(DateTime dateTime, CommonDefine.LangType langType)
	{
		// ex: 오후4일, gmt = 9(한국), return : 오후 13일
		int natType = 2;

		return dateTime.AddHours(CommonDefine.NATION_GMT_OFFSETS[natType]);
	}
}
