/*
 * Records a slot result as a client action: the pattern group id, the slot ids on the matched
 * line, the pattern id and the mission event type, plus card rewards for card reward events. The
 * serialized form is [<head>,group,slot ids...,pattern,event type], followed by one [reward type
 * id,card id,1] array per card.
 */
using ClientActionType = Entity.ClientActionType;
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class CmActionData : ClientActionData
{
	int _cmSlotPatternGrpId;
	List<int> _slotIdList = new List<int>();
	int _slotPatternId;
	MissionEventType _missionEventType;
	List<CardDataCv> _cardDataCvList = new List<CardDataCv>();

	public CmActionData(
		int cmSlotPatternGrpId, 
		Dictionary<SlotMatchLineType, List<SlotIdData>> slotIdDataListDict, 
		SlotMatchLineType slotMatchLine, 
		int slotPatternId, 
		MissionEventType missionEventType, 
		SmResultDataCv smResultDataCv)
		:base(ClientActionType.CmResult)
	{
		_cmSlotPatternGrpId = cmSlotPatternGrpId;

		// The dictionary must contain the matched line's key, or the indexer throws
		// KeyNotFoundException. With no matched line, three -1 entries are written in place of the
		// slot ids.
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

		_slotPatternId = slotPatternId;
		_missionEventType = missionEventType;

		// smResultDataCv is read only for the two card reward event types, so it may be null for
		// any other event.
		if ( missionEventType == MissionEventType.KaizinCardReward || missionEventType == MissionEventType.PartsCardReward )
		{
			_cardDataCvList.AddRange(smResultDataCv._cardDataCvList);
		}
	}

	public override string GetJsonArray()
	{
		var sb = new StringBuilder(1024);
		sb.Append("[");
		sb.Append(GetJsonArrayHead());
		sb.Append(",");
		sb.Append(_cmSlotPatternGrpId.ToString());
		sb.Append(",");

		for ( int i = 0; i < _slotIdList.Count; i++ )
		{
			if ( i > 0 )
				sb.Append(",");

			int slotId = _slotIdList[i];
			sb.Append(slotId.ToString());
		}

		sb.Append(",");
		sb.Append(_slotPatternId.ToString());
		sb.Append(",");
		sb.Append(((int)_missionEventType).ToString());

		// With no cards, neither the separating comma nor any card arrays are written, e.g.
		// [<head>,3,7,7,7,12,2].
		if ( _cardDataCvList.Count > 0 )
		{
			sb.Append(",");

			for ( int i = 0; i < _cardDataCvList.Count; i++ )
			{
				var cardDataCv = _cardDataCvList[i];

				if ( i > 0 )
					sb.Append(",");

				sb.Append("[");
				sb.Append(RewardTypeDbMgr.Instance.GetRewardTypeDbId(cardDataCv._type).ToString());
				sb.Append(",");
				sb.Append(cardDataCv._id.ToString());
				sb.Append(",");
				sb.Append("1");
				sb.Append("]");
			}
		}

		sb.Append("]");
		return sb.ToString();
	}
}
