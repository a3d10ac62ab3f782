using UnityEngine;

using System.CodeDom;

// ライブラリ
using JsonFx.Json;

public class CapDataDb
{
	/// <summary>
	/// Holds a caption id plus one format string for each of the six languages; the text fields
	/// start as empty strings, not null.
	/// </summary>
	public string id;
	public string KOR = "";
	public string JPN = "";
	public string ENG = "";
	public string TCN = "";
	public string SCN = "";
	public string GER = "";
	/// <summary>
	/// Initializes a new instance of the <see cref="CapDataDB"/> class.
	/// </summary>
	public CapDataDb()
	{
	}

	/// <summary>
	/// Update the specified addData.
	/// </summary>
	/// <param name="addData">Add data.</param>
	public void Update(CapDataDb addData)
	{
		// Only the first non-empty language in this order is copied, so a record carrying both KOR
		// and JPN updates KOR alone.
		if (string.IsNullOrEmpty(addData.KOR) == false)
		{
			KOR = addData.KOR;
		}
		else if (string.IsNullOrEmpty(addData.JPN) == false)
		{
			JPN = addData.JPN;
		}
		else if (string.IsNullOrEmpty(addData.ENG) == false)
		{
			ENG = addData.ENG;
		}
		else if (string.IsNullOrEmpty(addData.TCN) == false)
		{
			TCN = addData.TCN;
		}
		else if (string.IsNullOrEmpty(addData.SCN) == false)
		{
			SCN = addData.SCN;
		}
		else if (string.IsNullOrEmpty(addData.GER) == false)
		{
			GER = addData.GER;
		}
	}
}
