/*
 * Debug hooks that are compiled in only for the editor, plus helpers that append timestamped
 * entries to text files under Application.persistentDataPath, one folder per year, month and day.
 * Assert writes through DumpLog, which honours the dump flag in _setting unless DumpLogForced
 * bypasses it. PrintUnityLogToFile writes a separate log with no flag check.
 */
using UnityEngine;
using System;
using System.IO;
using System.Diagnostics;

public partial class RbDebug 
{
	/// <summary>
	/// DumpLog reads this unless its flag check is bypassed, and WebLauncher.StartWeb reads it too,
	/// so it must be assigned before those run.
	/// </summary>
	public static DebugSettingCtrl 			_setting 	= null;
	public static LogSettingCtrl 			_logSetting	= null;
	public static bool 						newDbSystem	= false;
	
	public static bool _isSceneTest = false;
	
	// Assert Expect 함수에 들어간 msg를 로그로 남김.
	// 다만 콘솔로그로만 남기니는 안함. 파일로 덤프까지만 하는 식으로 개발툴임을 감안.
	// note;
	// 처음에는 Debug.LogAssert 나 Debug.LogError 까지 넣으란 방식이었음.
	// 그러나 개발툴에서의 릴리즈 모드, 플레이모드일때 Assertion메시지는 자동으로 예쁘게 나오니까 중복으로 낼필요가 없다고 판단했음.
	[System.Diagnostics.Conditional ("UNITY_EDITOR")]
	public static void Assert(bool comparison, string msg = null) {
		// Calls, including their argument expressions, are dropped when UNITY_EDITOR is undefined.
		// A failure goes through DumpLog with a stack trace, so it is written only while dumping
		// is enabled.
		if(comparison == false) {
			if(msg != null) {
				DumpLog(msg, true);
			}
			else {
				DumpLog("Assert Failed", true);
			}
		}
	}		

	[System.Diagnostics.Conditional ("UNITY_EDITOR")]
	public static void Error(string msg = null) {
	}

	[System.Diagnostics.Conditional ("UNITY_EDITOR")]
	public static void Expect(bool comparison, string msg = null) {
	}
	
	[System.Diagnostics.Conditional ("UNITY_EDITOR")]
	public static void Warning(string msg = null) {
	}

	[System.Diagnostics.Conditional ("UNITY_EDITOR")]
	public static void Log(string msg, LogCat logCat = LogCat.InvalidLogCat) {
	}

	public static void DumpLogForced(string msg, bool printStackTrace = false)
	{
		DumpLog(msg, printStackTrace, true);
	}

	// 인게임 배포버전에서는 실행되지 않는 덤프입니다. 개발자용 PC 플레이에서만 사용 필요.
	public static void DumpLog(string msg,  bool printStackTrace = false, bool ignoreEnableFlag = false)
	{
		// Writing is skipped only when the flag is off and not bypassed; DumpLogForced passes true
		// so it always writes.
		if(ignoreEnableFlag == false
			&& _setting._enableDumpFile == false)
		{
			return;
		}
		
		int year, month, day;

		year = DateTime.Now.Year;
		month = DateTime.Now.Month;
		day = DateTime.Now.Day;

		// Folder parts are not zero-padded, so month 3 gives "/3/" rather than "/03/".
		// CreateDirectory also builds any missing parent folders.
		string path = Application.persistentDataPath + "/dump/" + year.ToString() + "/" + month.ToString() + "/" + day.ToString();

		if (!Directory.Exists(path))
			Directory.CreateDirectory(path);
		
		path += "/dump.txt";

		// AppendText creates the file if it is absent and otherwise appends to it; the using block
		// closes it after each entry.
		using (StreamWriter sw = File.AppendText(path))
		{
			sw.Write("\r\nKaizin Rumble Dump : ");
			sw.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
			sw.WriteLine("  :");
			sw.WriteLine("  :{0}", msg);
			
			if(printStackTrace == true)
			{
				sw.WriteLine("  :{0}", StackTraceUtility.ExtractStackTrace());
			}
			sw.WriteLine("-------------------------------");
		}
	}

	public static void PrintUnityLogToFile(string msg, string stackTrace)
	{
		int year, month, day;

		year = DateTime.Now.Year;
		month = DateTime.Now.Month;
		day = DateTime.Now.Day;

		string path = Application.persistentDataPath + "/log/" + year.ToString() + "/" + month.ToString() + "/" + day.ToString();

		if (!Directory.Exists(path))
			Directory.CreateDirectory(path);
		
		path += "/kaizin_log.txt";

		using (StreamWriter sw = File.AppendText(path))
		{
			sw.Write("\r\nKaizin Rumble Log : ");
			// Unlike the dump format, each entry also records Time.time and the frame count.
			sw.WriteLine("{0} {1} time-{2} frame-{3}", DateTime.Now.ToShortDateString(), DateTime.Now.ToShortTimeString(), Time.time, Time.frameCount );
			sw.WriteLine("  :");
			sw.WriteLine("  :{0}", msg);
			
			// An empty stack trace adds no line; any other value is written as given.
			if( stackTrace != String.Empty )
			{
				sw.WriteLine("  :{0}", stackTrace);
			}
			sw.WriteLine("-------------------------------");
		}
	}
	
}
