/// <summary>
/// 侵略ボーナスMode管理
/// </summary>

public class MissionLvMgr {

	/// <summary>
	/// -1 stands for not set; Init with null save data leaves it unchanged.
	/// </summary>
	private int _missionLv = -1;

	public MissionLvMgr(){
	}

	//ゲーム開始時に呼ばれます
	//InGameSaveDataにはセーブデータが入っていて、無いことの方が多い
	public void Init( InGameSaveData inGameSaveData ){
		if ( inGameSaveData != null ) {
			_missionLv = inGameSaveData._missionLv;
		}
	}

	public void Init( int startMissionLv ){
		_missionLv = startMissionLv;
	}

	//MissionLv回す設定に使われる。
	//InGameScene.cs
	//_missionLvMgr.GetMissionLv ()
	public int GetMissionLv(){
		return _missionLv;
	}
	
	//MissionLv回す設定に使われる。
	//InGameScene.cs
	//上限に達したら一つ前のLvに留まる
	public void ProgressNextMode(){
		// Steps up by one but stops at 2: from 2 it goes to 3 and drops back, so the level runs
		// -1, 0, 1, 2 and then stays.
		_missionLv++;
		if ( _missionLv >= 3 ) {
			_missionLv = _missionLv - 1;
		}
	}

	public void Reset(){
		_missionLv = -1;
	}
}
