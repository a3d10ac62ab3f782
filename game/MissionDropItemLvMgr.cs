/*
 * Tracks the drop-item level for a mission. Start sets it to 1, End and Reset set it to 0, and
 * each CheckAndChangeMissionDropItemLv roll may raise it, capped at 3.
 */
using UnityEngine;

public class MissionDropItemLvMgr {

	private int _missionDropItemLvId;

	public MissionDropItemLvMgr(){
	}

	public void Start(){
		//とりあえず1を設定しておく
		_missionDropItemLvId = 1;
	}

	public void End(){
		Reset ();
	}

	public void Reset(){
		_missionDropItemLvId = 0;
	}

	public int GetMissionDropItemLvId(){
		return _missionDropItemLvId;
	}

	//マッチ時にボムレベルアップチェック
	public void CheckAndChangeMissionDropItemLv(){
		MissionDropItemLvDbData missionDropItemDbData = MissionDropItemLvDbMgr.Instance.GetMissionDropItemLvDbDataByMatchSlot ();
		// Scaled by 100 to compare with the table's percentage; with prob 30, a roll of 25 passes,
		// and level 2 plus increaseLv 2 clamps to 3.
		float prob = ClientCommonFunc.GetRandomFloat () * 100f;	
		if (prob <= missionDropItemDbData.prob) {
			_missionDropItemLvId += missionDropItemDbData.increaseLv;
			if (_missionDropItemLvId > 3) {
				_missionDropItemLvId = 3;
			}
		}
	}
}
