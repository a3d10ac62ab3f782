/*
 * On entering spin-ready, shows the raid notice if a raid push has arrived or at least one raid is
 * counted.
 */
using UnityEngine;

public class CmUiState_Spin_Ready : SmUiState_Spin_Ready
{
	public CmUiState_Spin_Ready() : base() {}

	public override void OnEnable()
	{
		base.OnEnable();

		ConquestMachNewUiCtrl cmUi = _smUi as ConquestMachNewUiCtrl;

		int raidCount = ClCvCommonInterface.Instance._clCtrl.GetRaidCount();
		if (cmUi._missionUiCtrl._receivedRaidPush || raidCount > 0)
		{
			// raid notice 활성화
			cmUi._missionUiCtrl._RaidNoticeUiCtrl.Activate();
		}
	}
}
