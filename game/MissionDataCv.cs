/*
 * Holds one mission's progress: id, conquest value, current and previous coin values, two card id
 * lists, levels, counters, mode settings, leader id and a repeat count. The field initializers
 * create the three lists, and the constructor fills them with AddRange, so each instance owns its
 * lists and a null list argument throws. The copy constructor passes the source's fields through
 * the main constructor, which gives a copy whose lists are separate from the source's. IsCleared
 * looks the mission up by id and compares the current conquest value with the value that mission
 * defines for the stored level.
 */
using System.Collections.Generic;
using static CommonDefine;

/// <summary>
/// ミッションクラス
/// </summary>
public class MissionDataCv
{
	public MissionDataCv(
		int id,
		int curConquestValue,
		long coin, long prevCoin,
		List<int> kaizinCardIdList,
		List<int> partsCardIdList,
		int missionLv,
		int accSpinCount,
		long cmSlotPatternProbDbId,
		int dropItemLv,
		SmModeType smModeType,
		int maximumModeLv,
		int leaderId,
		List<int> aquiredDnaCodeCountList,
		int missionRepeat,
		MissionEventType prevMissionEventType)
	{
		_missionId = id;
		_curConquestValue = curConquestValue;
		_coin = coin;
        _prevCoin = prevCoin;
		_kaizinCardIdList.AddRange(kaizinCardIdList);
		_partsCardIdList.AddRange(partsCardIdList);
		_missionLv = missionLv;
		_accSpinCount = accSpinCount;
		_cmSlotPatternProbDbId = cmSlotPatternProbDbId;
		_dropItemLv = dropItemLv;
		_smModeType = smModeType;
		_maximumModeLv = maximumModeLv;
		_leaderId = leaderId;
		_aquiredDnaCodeCountList.AddRange(aquiredDnaCodeCountList);
		_missionRepeat = missionRepeat;
		_prevMissionEventType = prevMissionEventType;
	}

	public MissionDataCv(
		MissionDataCv missionDataCv
		) : this(
		missionDataCv._missionId,
		missionDataCv._curConquestValue,
		missionDataCv._coin,
		missionDataCv._prevCoin,
		missionDataCv._kaizinCardIdList,
		missionDataCv._partsCardIdList,
		missionDataCv._missionLv,
		missionDataCv._accSpinCount,
		missionDataCv._cmSlotPatternProbDbId,
		missionDataCv._dropItemLv,
		missionDataCv._smModeType,
		missionDataCv._maximumModeLv,
		missionDataCv._leaderId,
		missionDataCv._aquiredDnaCodeCountList,
		missionDataCv._missionRepeat,
		missionDataCv._prevMissionEventType)
	{}

	public int _missionId;
	public int _curConquestValue;
	public long _coin;
    public long _prevCoin;
	public List<int> _kaizinCardIdList = new List<int>();
	public List<int> _partsCardIdList = new List<int>();
	public int _missionLv;
	public int _accSpinCount;
	public long _cmSlotPatternProbDbId;
	/// <summary>
	/// Only the constructor can set this. Every other field here is a public writable field.
	/// </summary>
	public int _dropItemLv {get; private set;}
	public SmModeType _smModeType;
	public int _maximumModeLv;
	public int _missionRepeat;
	public MissionEventType _prevMissionEventType;
	public int _leaderId;
	public List<int> _aquiredDnaCodeCountList = new List<int>();

	public bool IsCleared()
	{
		MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_missionId);
		int clearConquestValue = missionDbData.GetConquestValue(_missionLv);
		// Uses exact equality, so a value past the clear value, for example 12 against 10, counts
		// as not cleared.
		return _curConquestValue == clearConquestValue;
	}
}
