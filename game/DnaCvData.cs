/*
 * Holds DNA collection data keyed by DNA set id. GetDnaGetState and GetDnaCodeCvData tolerate
 * unknown set ids, but GetDnaSetCvData does not. Each DnaSetCvData derives its completion state
 * from the counts of its codes.
 */
using System.Collections.Generic;

public class DnaCvData
{
	public DnaCvData(
		Dictionary<int, DnaSetCvData> dnaSetCvData)
	{
		_dnaSetCvData = dnaSetCvData;
	}

	public Dictionary<int, DnaSetCvData> _dnaSetCvData { get; private set; }

	// DNA取得状況
	public DnaGetState GetDnaGetState(int dnaSetDbId)
	{
		// An unknown set id yields None, not an exception.
		DnaGetState dnaGetState = DnaGetState.None;

		if (_dnaSetCvData.ContainsKey(dnaSetDbId))
		{
			DnaSetCvData dnaSetCvData = _dnaSetCvData[dnaSetDbId];
			dnaGetState = dnaSetCvData.GetDnaGetState();
		}

		return dnaGetState;
	}

	// dnasetdbidから、dnasetcvdataを取得する
	public DnaSetCvData GetDnaSetCvData(int dnaSetDbId)
	{
		// Direct indexing throws KeyNotFoundException for an unknown id. Callers unsure of the id
		// should use GetDnaGetState or GetDnaCodeCvData instead.
		return _dnaSetCvData[dnaSetDbId];
	}
	
	// dnadbid、dnacodedbidから、dnacodecvdataを取得
	public DnaCodeCvData GetDnaCodeCvData(int dnaSetDbId, int dnaCodeDbId)
	{
		DnaCodeCvData dnaCodeCvData = null;

		if (_dnaSetCvData.ContainsKey(dnaSetDbId))
		{
			DnaSetCvData dnaSetCvData = _dnaSetCvData[dnaSetDbId];

			// A linear scan that returns the first code with a matching id. The result is null
			// when the set is missing or no code matches.
			for (int i = 0; i < dnaSetCvData._dnaCodeCvDataArray.Length; ++i)
			{
				DnaCodeCvData curDnaCodeCvData = dnaSetCvData._dnaCodeCvDataArray[i];
				if (curDnaCodeCvData._dnaCodeDbId == dnaCodeDbId)
				{
					dnaCodeCvData = curDnaCodeCvData;
					break;
				}
			}
		}

		return dnaCodeCvData;
	}
}

public class DnaSetCvData
{
	public int _dnaSetDbId;

	public DnaSetCvData(int dnaSetDbId, DnaCodeCvData[] dnaCodeCvDataArray)
	{
		_dnaSetDbId = dnaSetDbId;
		_dnaCodeCvDataArray = dnaCodeCvDataArray;
	}

	public DnaCodeCvData[] _dnaCodeCvDataArray { get; private set; }

	/// <summary>
	/// Complete only when no code has a count of 0; negative counts still count as held. An empty
	/// array therefore gives Complete. InvalidState is only the starting value and is always
	/// replaced.
	/// </summary>
	public DnaGetState GetDnaGetState()
	{
		bool hasAllDnaCode = true;
		foreach (DnaCodeCvData curDnaCodeCvData in _dnaCodeCvDataArray)
		{
			if (curDnaCodeCvData._dnaCodeCount == 0)
			{
				hasAllDnaCode = false;
			}
		}

		DnaGetState dnaGetState = DnaGetState.InvalidState;
		if (hasAllDnaCode)
		{
			dnaGetState = DnaGetState.Complete;
		}
		else
		{
			dnaGetState = DnaGetState.Getting;
		}

		return dnaGetState;
	}
}

public class DnaCodeCvData
{
	public int _dnaSetDbId;
	public int _dnaCodeDbId;
	public int _dnaCodeCount;
	public int _trapCount;
}
