/*
 * Top-level store of AreaData keyed by area id. Area headers and single areas replace whole
 * AreaData objects. Unified changes instead route each changed stage to its loaded area, whose id
 * is derived from the stage id and the stage table, and then reinitialize the event list from this
 * data. Lookups go area, then stage, then mission, and return null at the first missing level,
 * except GetStageData, which needs the area loaded.
 */
using System.Collections.Generic;
using static Entity;

public class WorldData
{
    public Dictionary<int, AreaData> _areaDataDic { get; private set; }

    public WorldData()
    {
        _areaDataDic = new Dictionary<int, AreaData>();
    }
    
    public void UpdateAreaData(MissionArea missionArea)
    {
        // Replacing an area drops its old stage objects together with any pending check state.
        if (_areaDataDic.ContainsKey(missionArea.id))
        {
            _areaDataDic[missionArea.id] = null;
            _areaDataDic[missionArea.id] = new AreaData(missionArea);
        }
        else
        {
            _areaDataDic.Add(missionArea.id, new AreaData(missionArea));
        }
    }

    public void UpdateAreaDataHeadList(List<MissionArea> missionAreaList)
    {
        foreach (var missionArea in missionAreaList)
        {
            UpdateAreaData(missionArea);
        }
    }

    public void UpdateUnifiedChanged(List<MissionStage> missionStages, IntChanged conspiracyPnt, List<GiftBox> createdGifts)
    {
        // A null list returns before the event list is reinitialized.
        if (missionStages == null)
        {
            return;
        }

        foreach (var missionStage in missionStages)
        {
            StageDbData stageDbData = StageDbMgr.Instance.GetStageDbData(missionStage.id);
            // The area id is the stage id minus the table stage number times 1000; e.g. a stage id
            // of 3012 with stage 3 gives area 12.
            int areaId = missionStage.id - (stageDbData.stage * 1000);
            // Changes for areas that are not loaded are dropped by the private overload.
            UpdateUnifiedChanged(areaId, missionStage, conspiracyPnt, createdGifts);
        }

        // Runs once, after all stages have been applied.
        RbSceneEventMgr._setting.InitEventList(this);
    }

    public AreaData GetAreaData(int areaDbId)
    {
        AreaData areaData = null;
        if (_areaDataDic.ContainsKey(areaDbId))
        {
            areaData = _areaDataDic[areaDbId];
        }
        return areaData;
    }

    public StageData GetStageData(int stageDbId)
    {
        int areaId = MissionDbMgr.GetAreaDbId(stageDbId);
        AreaData areaData = GetAreaData(areaId);
        // If the area is not loaded, areaData is null and this call throws, so the area must be
        // loaded first.
        return areaData.GetStageData(stageDbId);
    }

    public MissionData GetMissionSvData(int areaDbId, int stageDbId, int missionDbId)
    {
        MissionData missionData = null;
        // Walks the dictionaries directly with caller-supplied ids instead of deriving the area
        // and stage from the mission id.
        if (_areaDataDic.ContainsKey(areaDbId))
        {
            AreaData areaData = _areaDataDic[areaDbId];
            if (areaData._stageDataDic.ContainsKey(stageDbId))
            {
                StageData stageData = areaData._stageDataDic[stageDbId];
                if (stageData._missionDataDic.ContainsKey(missionDbId))
                {
                    missionData = stageData._missionDataDic[missionDbId];
                    return missionData;
                }
            }
        }
        return missionData;
    }

    public MissionData GetMissionSvData(int missionDbId)
    {
        MissionData missionData = null;
        int areaDbId = MissionDbMgr.GetAreaDbId(missionDbId);
        AreaData areaData = GetAreaData(areaDbId);
        if (areaData != null)
        {
            int stageDbId = MissionDbMgr.GetStageDbId(missionDbId);
            StageData stageData = areaData.GetStageData(stageDbId);
            if (stageData != null)
            {
                missionData = stageData.GetMissionData(missionDbId);
            }
        }

        return missionData;
    }

    /// <summary>
    /// Collects the ids of every loaded mission at or past its repeat target, Hirameki included;
    /// the out list is always newly created.
    /// </summary>
    public void GetCompleteMissionList(out List<long> completedMissionList)
    {
        completedMissionList = new List<long>();

        foreach (var areaData in _areaDataDic.Values)
        {
            foreach (var stageData in areaData._stageDataDic.Values)
            {
                foreach (var missionData in stageData._missionDataDic.Values)
                {
                    if (missionData.IsCleared())
                    {
                        completedMissionList.Add(missionData._svData.id);
                    }
                }
            }
        }
    }

    public bool IsAreaDataUpdated(int areaDbId)
    {
        bool isAreaDataUpdated = false;
        if (_areaDataDic.ContainsKey(areaDbId))
        {
            AreaData areaData = _areaDataDic[areaDbId];
            // True only when the area's server data arrived with a stages array, unlike areas
            // whose stages were null.
            if (areaData._svData.stages != null)
            {
                isAreaDataUpdated = true;
            }
        }

        return isAreaDataUpdated;
    }

    private void UpdateUnifiedChanged(int areaId, MissionStage missionStage, IntChanged conspiracyPnt, List<GiftBox> createdGifts)
    {
        // A stage whose area is not loaded is skipped without error.
        if (_areaDataDic.ContainsKey(areaId))
        {
            AreaData areaData = _areaDataDic[areaId];
            areaData.UpdateUnifiedChanged(missionStage, conspiracyPnt, createdGifts);
        }
    }
}
