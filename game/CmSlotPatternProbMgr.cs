/*
 * Picks a slot pattern id for the in-game scene by drawing from a probability table chosen by the
 * current table id, the mission id and the mission level, plus the mode, beginner and auto flags.
 * It then lets the drop-item level manager roll for a level-up and hands the chosen pattern to the
 * mode manager. The table id is set from the mission normal items in use by
 * CheckAndChangeCmSlotPatternProb, and Reset or End clear it to 0. Set it before
 * GetCmSlotPatternId to get item-dependent odds.
 */
using System.Collections.Generic;

public class CmSlotPatternProbMgr{
	private InGameScene _inGameScene;
	private int _cmSlotPatternProbId;

	public CmSlotPatternProbMgr( InGameScene inGameScene ){
		_inGameScene = inGameScene;
	}

	public void Start(){
	}

	public void End(){
		Reset ();
	}

	public void Reset(){
		_cmSlotPatternProbId = 0;
	}

	public int GetCmSlotPatternId( bool isMaximumMode, int maximumModeComboCount, bool isBeginner, bool isAutoControl ){
		int missionLv = _inGameScene._missionLvMgr.GetMissionLv ();
		int missionDbId = _inGameScene._missionDataCl._id;
		int cmSlotPatternId = -1;
		{
			cmSlotPatternId = CmSlotPatternProbDbMgr.Instance.GetRandomSlotPatternId ( missionDbId, _cmSlotPatternProbId, missionLv, isBeginner, isAutoControl, isMaximumMode, maximumModeComboCount );
		}

		CmSlotPattern cmSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern ( cmSlotPatternId );
		// Each pattern draw also makes one drop-item level roll, before the mode manager sees the
		// pattern.
		_inGameScene._missionDropItemLvMgr.CheckAndChangeMissionDropItemLv ();
		_inGameScene._smModeMgr.HandleCmSlotPattern (cmSlotPattern);

		return cmSlotPatternId;
	}

	public void CheckAndChangeCmSlotPatternProb( List<int> usingMissionNormalItems ){
		_cmSlotPatternProbId = CmSlotPatternConditionDbMgr.Instance.GetDbId ( usingMissionNormalItems );
	}

	public long GetCmSlotPatternProbId(){
		return _cmSlotPatternProbId;
	}
}

/// <summary>
/// Plain holder for three ids; the manager above never reads or writes it.
/// </summary>
public class CmSlotPatternProbData{
	public long _cmSlotPatternId;
	public long _cmSlotPatternProbId;
	public long _missionDropItemLvId;

	public CmSlotPatternProbData( long cmSlotPatternId, long cmSlotPatternProbId, long missionDropItemLvId ){
		_cmSlotPatternId = cmSlotPatternId;
		_cmSlotPatternProbId = cmSlotPatternProbId;
		_missionDropItemLvId = missionDropItemLvId;
	}
}
