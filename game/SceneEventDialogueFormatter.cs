/*
 * Fills placeholders in dialogue text. argsString is a JSON array of argument ids, each resolved
 * to text and passed to string.Format in order, so the id at position 0 fills {0}.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

public class SceneEventDialogueFormatter
{
	public SceneEventDialogueFormatter(SceneEventCommandExecuteUiCtrl owner)
	{
	}

	public string GetFormattedString(string dilaougeString, string argsString)
	{
		string[] array = JsonReader.Deserialize<string[]>(argsString);
		List<string> list = new List<string>();
		string[] array2 = array;
		foreach (string argId in array2)
		{
			string formattedArg = GetFormattedArg(argId);
			list.Add(formattedArg);
		}
		return string.Format(dilaougeString, list.ToArray());
	}

	/// <summary>
	/// An unknown id gives an empty string. The player name is used only if the request callback
	/// runs before this method returns; otherwise the result stays empty.
	/// </summary>
	private string GetFormattedArg(string argId)
	{
		string returnStr = string.Empty;
		if (argId == "player_name")
		{
			CvEventMgr.SendReqPlayerNameEvent(null, delegate(EventArgs eventArgs)
			{
				CvEventMgr.ResPlayerNameEventArgs resPlayerNameEventArgs = eventArgs as CvEventMgr.ResPlayerNameEventArgs;
				returnStr = resPlayerNameEventArgs._playerName;
			});
		}
		if (argId == "gacha_kaizin_name")
		{
			KaizinType leaderKaizinType = ClCvCommonInterface.Instance._clCtrl.GetLeaderKaizinType();
			int gachaKaizinId = CommonDefine.Tutorial.GetGachaKaizinId(leaderKaizinType);
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(gachaKaizinId);
			returnStr = CapDbMgr.GetCap(kaizinCardDbData.nameCapId);
		}
		return returnStr;
	}
}
