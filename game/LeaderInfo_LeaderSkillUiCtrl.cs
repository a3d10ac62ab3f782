/*
 * Shows the leader skill panel: ActivateAndUpdateUi activates it and then hands the skill id to
 * UpdateUi.
 */
using UnityEngine;

public class LeaderInfo_LeaderSkillUiCtrl :UiCtrl
{
	public void ActivateAndUpdateUi(int leaderSkillDbId)
	{
		Activate ();

		UpdateUi (leaderSkillDbId);
	}

	public void UpdateUi(int leaderSkillDbId)
	{
		
	}
}
