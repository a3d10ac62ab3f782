/*
 * A result subclass that fixes the base result type to TmResult. It adds an action list and an
 * attack value, and fills the inherited per-line dictionary and predicted pattern id in its
 * constructor.
 */
using System.Collections.Generic;
using static CommonDefine;

/// <summary>
/// 連携時の実行結果を格納Cvクラス
/// </summary>
public class TacticsMachResultCvData : SmResultDataCv
{
	public TacticsMachResultCvData(
		int slotPatternId,
		List<SlotIdData> slotIdDataList,
		SlotMatchLineType slotMatchLine,
		Dictionary<SlotMatchLineType, List<SlotIdData>> slotDataListDict,
		int nextSlotPatternIdPredicted,
		List<ActionCvData> actionDataSetCvList,
		float allOutAttackValue
		) : base(SmResultType.TmResult,
			     slotPatternId,
			     slotIdDataList,
			     slotMatchLine)
	{
		// A given action list is copied, but a null argument leaves the property null. The base
		// slot list, by contrast, falls back to empty.
		if (actionDataSetCvList != null)
		{
			_actionCvDataList = new List<ActionCvData>();
			_actionCvDataList.AddRange(actionDataSetCvList);
		}
		else
		{
			_actionCvDataList = null;
		}
		// The dictionary is kept by reference. A null argument leaves the base field unassigned,
		// so it stays null.
		if (slotDataListDict != null)
		{
			_slotDataListDict = slotDataListDict;
		}
		_nextSlotPatternIdPredicted = nextSlotPatternIdPredicted;
		// Uses the same public setter that callers use later to change the value.
		UpdateAllOutAttackValue(allOutAttackValue);
	}

	public List<ActionCvData> _actionCvDataList {get; private set;}
	public float _allOutAttackValue {get; private set;}

	public void UpdateAllOutAttackValue(float allOutAttackValue)
	{
		_allOutAttackValue = allOutAttackValue;
	}

}
