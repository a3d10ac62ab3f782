/*
 * Abstract base for spin results. It holds a result type, a pattern id, slot data, a match line,
 * an optional per-line dictionary, the coin count after the spin and a predicted next pattern id.
 * SmModeData pairs a mode type with a maximum level.
 */
using System.Collections.Generic;
using static CommonDefine;

/// <summary>
/// スロットマシンの実行結果Cv
/// </summary>
public abstract class SmResultDataCv
{
	public SmResultDataCv(SmResultType smResultType,
	                      int slotPatternId,
	                      List<SlotIdData> slotIdDataList,
	                      SlotMatchLineType slotMatchLine)
	{
		_smResultType = smResultType;
		_slotPatternId = slotPatternId;
		// A null list leaves the field as its empty initial list, so it is never null after
		// construction.
		if (slotIdDataList != null)
		{
			_slotIdDataList.AddRange(slotIdDataList);
		}
		_slotMatchLine = slotMatchLine;
	}
	
	public SmResultType _smResultType;
	public int _slotPatternId;
	public List<SlotIdData> _slotIdDataList = new List<SlotIdData>();
	public SlotMatchLineType _slotMatchLine;
	public Dictionary<SlotMatchLineType, List<SlotIdData>> _slotDataListDict;
	public long _coinAfterSpin;
	/// <summary>
	/// Starts at -1 and the base constructor does not change it. TacticsMachResultCvData overwrites
	/// it in its own constructor.
	/// </summary>
	public int _nextSlotPatternIdPredicted = -1;
	public List<CardDataCv> _cardDataCvList = new List<CardDataCv>();
}

public class SmModeData
{
	public SmModeData(SmModeType smModeType, int maximumModeLv)
	{
		_smModeType = smModeType;
		_maximumModeLv = maximumModeLv;
	}

	public SmModeType _smModeType;
	public int _maximumModeLv;
}
