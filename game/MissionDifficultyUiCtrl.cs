/*
 * Shows the one difficulty sprite that matches a MissionDifficulty value and hides the rest.
 */
using UnityEngine;

public class MissionDifficultyUiCtrl : UiCtrl
{
	public GameObject[] _missionDifficultySpList;
	
	public void ActivateAndUpdateUi(MissionDifficulty missionDifficulty)
	{
		this.Activate();
		
		this.UpdateUi(missionDifficulty);
	}
	
	public void UpdateUi(MissionDifficulty missionDifficulty)
	{
		// The enum's integer value is used as the array index, so value 2 selects the third
		// object; every value must be within the array length.
		int missionIdx = (int)missionDifficulty;
		for (int i = 0; i < _missionDifficultySpList.Length; i++) {
			GameObject missionDifficultySp = _missionDifficultySpList[i];
			NGUITools.SetActive(missionDifficultySp, false);
		}
		GameObject activeMissionDifficultySp = _missionDifficultySpList[missionIdx];
		NGUITools.SetActive(activeMissionDifficultySp, true);
	}
}
