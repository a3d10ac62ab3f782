/*
 * Records a slot result as a client action with the pattern id and the slot ids of the matched
 * line, serialized as [<head>,pattern,slot ids...].
 */
using ClientActionType = Entity.ClientActionType;
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class TmActionData : ClientActionData
{
	int _slotPatternId;
	List<int> _slotIdList = new List<int>();

	public TmActionData(
		int slotPatternId,
		Dictionary<SlotMatchLineType, List<SlotIdData>> slotIdDataListDict,
		SlotMatchLineType slotMatchLine)
		: base(ClientActionType.TmResult)
	{
		_slotPatternId = slotPatternId;

		// The dictionary must hold the matched line's key. With no matched line, three -1 ids are
		// written instead, e.g. [<head>,4,-1,-1,-1].
		if ( slotMatchLine != SlotMatchLineType.Invalid )
		{
			var slotIdDataList = slotIdDataListDict[slotMatchLine];
			foreach ( var slotIdData in slotIdDataList )
			{
				_slotIdList.Add(slotIdData._slotId);
			}
		}
		else
		{
			for ( int i = 0; i < 3; i++ )
			{
				_slotIdList.Add(-1);
			}
		}
	}

	public override string GetJsonArray()
	{
		var sb = new StringBuilder(1024);
		sb.Append("[");
		sb.Append(GetJsonArrayHead());
		sb.Append(",");
		sb.Append(_slotPatternId.ToString());
		sb.Append(",");

		for ( int i = 0; i < _slotIdList.Count; i++ )
		{
			if ( i > 0 )
				sb.Append(",");

			int slotId = _slotIdList[i];
			sb.Append(slotId.ToString());
		}

		sb.Append("]");
		return sb.ToString();
	}
}
