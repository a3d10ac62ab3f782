/*
 * Skip button for a running mission. On click outside the INIT and END states, it sends an
 * exit-mission request carrying an empty acquired-item record. The response callback then moves to
 * the mission select screen. If the response is a ResExitMissionEventArgs, the screen opens at the
 * stage of the returned mission id; otherwise it falls back to area select.
 */
using System.Collections.Generic;
using UnityEngine;

// ミッションスキップボタンUIコントローラ
public class MissionSkipBtCtrl : UiCtrl
{
    public ConquestMachNewUiCtrl _cmUiCtrl; // コンクエストマシンUIコントローラ

    /// <summary>
    /// Skip only works while the machine is in a state other than INIT or END.
    /// </summary>
    private void OnClick()
    {
        if (_cmUiCtrl.GetState() != SmUiState_Index.INIT
            && _cmUiCtrl.GetState() != SmUiState_Index.END)
        {
            // The acquired-item record is built from zeros, empty lists and a null last argument,
            // so nothing acquired is carried with the exit.
            MissionAcquiredItemCvData missionAcquiredItemCvData = new MissionAcquiredItemCvData(0L, 0L, 0,
                                                                                               new List<CardDataCv>(),
                                                                                               new List<int>(), new Dictionary<int, int>(), 0, null);
            ClCvEventMgr.SendReqExitMissionEvent(new ClCvEventMgr.ReqExitMissionEventArgs(true, missionAcquiredItemCvData), (eventArgs) =>
            {
                ClCvEventMgr.ResExitMissionEventArgs resExitMissionEventArgs = eventArgs as ClCvEventMgr.ResExitMissionEventArgs;
                // A response of another type, or a null one, falls back to area select with -1 as
                // the stage id.
                if (resExitMissionEventArgs != null)
                {
                    int stageDbId = MissionDbMgr.GetStageDbId(resExitMissionEventArgs._missionId);
                    CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.MissionSelectSceneUi, new MissionSelectSceneUiData(UiId.MissionSelectUi, stageDbId));
                    CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
                }
                else
                {

                    CvEventMgr.MoveUiEventArgs areaSelectMoveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.MissionSelectSceneUi, new MissionSelectSceneUiData(UiId.AreaSelectUi, -1));
                    CvEventMgr.SendMoveUiEvent(this, areaSelectMoveUiEventArgs);
                }
            });
        }
    }
}
