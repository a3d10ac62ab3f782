/// <summary>
/// Checks the conditions for beginner help. IsSatisfyFirstMissionClear is true only for the stored
/// target mission id, when the first required scene event is cleared and the second is not.
/// IsSatisfyFirstBattleDefeat is true when a saved defeat exists but the open-battle helper key is
/// not saved. The public ids select help web pages.
/// </summary>
public class NewbieHelper
{
    public UiId _targetMoveUi = UiId.InvalidId;
    public int _missionTipWebPageUrlDbId = 6;
    int _targetMissionId = 1101001;
    string _reqClearedSceneEventKey = "scene_evt_0_0_7";
    string _reqNotClearSceneEventKey = "scene_evt_0_0_8";

    public int _battleTipWebPageUrlDbId = 7;

    public bool IsSatisfyFirstMissionClear(int missionId)
    {
        if (_targetMissionId == missionId && ClCvCommonInterface.Instance._clCtrl.IsClearedSceneEvent(_reqClearedSceneEventKey))
        {
            bool isClearedNotClearSceneEvent = ClCvCommonInterface.Instance._clCtrl.IsClearedSceneEvent(_reqNotClearSceneEventKey);

            if (isClearedNotClearSceneEvent == false)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsSatisfyFirstBattleDefeat()
    {
        if (!SaveMgr.IsSavedOpenBattleNewbieHelperKey()
            && SaveMgr.IsSavedDefeatAcdBattle())
        {
            return true;
        }

        return false;
    }
}
