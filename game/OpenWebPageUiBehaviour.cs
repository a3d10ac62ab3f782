/*
 * Opens a web page on a help click. The menu sound always plays, and an INVALID_ID setting does
 * nothing more.
 */
using UnityEngine;

public class OpenWebPageUiBehaviour : MonoBehaviour
{
	public int _webPageUrlDbId = CommonDefine.INVALID_ID;

	#region Unity Standard Event
	void HandleClickHelpWebPageBt()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay ("menu_open");

		if (_webPageUrlDbId != CommonDefine.INVALID_ID) 
		{
			// Id 2 skips the URL table and opens the URL returned by GetEventWebUrl.
			if( _webPageUrlDbId == 2 )
			{
				string url = ClCvCommonInterface.Instance._clCtrl.GetEventWebUrl ();
				GameWebLauncher.Instance.OpenWeb (url, urlProcessed: false);
			}
			else
			{
				WebPageUrlDb webPageUrlDb = WebPageUrlDbMgr.Instance.GetWebPageUrlDbData (_webPageUrlDbId);
				// The log line prints the record and its url, or null when no record is found.
				UnityEngine.Debug.Log ("webPageUrlDb : " + webPageUrlDb + ", webPageUrlDb.url : " + (webPageUrlDb != null ? webPageUrlDb.url : null));
				// Opens a page only when the table has a record with a non-empty url; otherwise
				// only the sound plays.
				if (webPageUrlDb != null && webPageUrlDb.url != string.Empty) 
				{
					// 通常ウィンドウ内でwebview利用
					GameWebLauncher.Instance.OpenWeb (webPageUrlDb.url, urlProcessed: false);
				}
			}
		}
	}
	#endregion

}
