/*
 * Wraps one server mission area and builds a StageData for each of its stages, keyed by stage id,
 * passing itself as owner so the stages can move the area's done value. Clear state is worked out
 * on demand: the area counts as cleared when done holds 9999999, or when every stage the stage
 * table lists for the area is present and cleared with Hirameki missions ignored.
 * UpdateUnifiedChanged records the before-state, applies the changed stage, then checks again. If
 * the area went from uncleared to cleared, it pins done at 9999999 and sends an open-new-area
 * event for the next area.
 */
using System.Collections.Generic;
using static Entity;

public class AreaData
{
    public MissionArea _svData { get; private set; }

    public Dictionary<int, StageData> _stageDataDic { get; private set; }
    /// <summary>
    /// Set only when the area was uncleared before an update, so PostCheckUnifiedChanged reports
    /// just a clear that the update itself caused.
    /// </summary>
    private bool _needCheckNewClear;

    /// <summary>
    /// Refilled on each update with at most one raid table entry, the first whose _findCond1 equals
    /// this area id, and only when the area was uncleared beforehand.
    /// </summary>
    private List<RaidDbData> _checkRaidList = new List<RaidDbData>();

    public AreaData(Entity.MissionArea missionArea)
    {
        _svData = missionArea;
        _stageDataDic = new Dictionary<int, StageData>();
        // A null stages array leaves the dictionary empty; WorldData.IsAreaDataUpdated reads that
        // same null to tell such areas apart.
        if (missionArea.stages != null)
        {
            foreach (var stage in missionArea.stages)
            {
                // Add throws if the payload repeats a stage id.
                _stageDataDic.Add(stage.id, new StageData(stage, this));
            }
        }
    }

    public void UpdateUnifiedChanged(Entity.MissionStage missionStage, IntChanged conspiracyPnt, List<GiftBox> createdGifts)
    {
        // Must run before the stage is replaced so that the before-state comes from the old data.
        PreCheckUnifiedChanged(missionStage);

        if (_stageDataDic.ContainsKey(missionStage.id))
        {
            StageData stageData = _stageDataDic[missionStage.id];
            // A known stage updates in place and runs its own mission and card checks; a stage
            // seen for the first time is only added, so none of its per-mission messages are sent.
            stageData.UpdateUnifiedChanged(missionStage, conspiracyPnt, createdGifts);
        }
        else
        {
            _stageDataDic.Add(missionStage.id, new StageData(missionStage, this));
        }

        PostCheckUnifiedChanged();
    }

    public bool IsCleared()
    {
        bool isCleared = true;
        // 9999999 is the value PostCheckUnifiedChanged writes once the area clears, so it
        // short-circuits to cleared without reading the tables.
        if (_svData.done != 9999999)
        {
            List<StageDbData> stageDbDataList = new List<StageDbData>();
            StageDbMgr.Instance.GetStageDbDataList(_svData.id, stageDbDataList);
            // An area with no stage table rows counts as uncleared.
            if (stageDbDataList.Count == 0)
            {
                isCleared = false;
            }

            foreach (var stageDbData in stageDbDataList)
            {
                if (_stageDataDic.ContainsKey(stageDbData.id))
                {
                    StageData stageData = _stageDataDic[stageDbData.id];
                    // Passing false skips Hirameki missions, so the area can clear while those are
                    // still open.
                    if (!stageData.IsCleared(false))
                    {
                        isCleared = false;
                        break;
                    }
                }
                else
                {
                    // A table stage the server has not sent counts as uncleared.
                    isCleared = false;
                    break;
                }
            }
        }

        return isCleared;
    }

    public bool IsStageCleared(int stageId)
    {
        bool isCleared = false;
        // Once the whole area is cleared, every stage reports cleared, even one with no server
        // data.
        if (IsCleared())
        {
            isCleared = true;
        }
        else
        {
            StageData stageData = GetStageData(stageId);
            if (stageData != null)
            {
                isCleared = stageData.IsCleared(false);
            }
            else
            {
                // With no server data for the stage, it falls back to the stage id derived from
                // done: stages whose id is below it count as cleared, and the stage done points
                // into does not.
                int doneStage = MissionDbMgr.GetStageDbId(_svData.done);
                if (stageId < doneStage)
                {
                    isCleared = true;
                }
            }
        }
        return isCleared;
    }

    public bool IsMissionCleared(int missionDbId)
    {
        bool isCleared = false;
        if (IsCleared())
        {
            isCleared = true;
        }
        else
        {
            // A stage that is present but lacks this mission leaves the result false.
            int stageId = MissionDbMgr.GetStageDbId(missionDbId);
            StageData stageData = GetStageData(stageId);
            if (stageData != null)
            {
                MissionData missionData = stageData.GetMissionData(missionDbId);
                if (missionData != null)
                {
                    isCleared = missionData.IsCleared();
                }
            }
            else
            {
                if (missionDbId < _svData.done)
                {
                    // ステージが一つもプレイされていなくて、done以下のミッションを過去塗りして飛んだ場合はクリア扱い
                    isCleared = true;
                }
            }
        }
        return isCleared;
    }

    public StageData GetStageData(int stageDbId)
    {
        StageData stageData = null;
        if (_stageDataDic.ContainsKey(stageDbId))
        {
            stageData = _stageDataDic[stageDbId];
        }
        return stageData;
    }

    private void PreCheckUnifiedChanged(Entity.MissionStage missionStage)
    {
        _needCheckNewClear = false;

        bool isCleared = IsCleared();
        if (!isCleared)
        {
            _needCheckNewClear = true;
        }

        // FindIndex returns only the first match in the sorted list.
        int index = RaidDbMgr.Instance._sortedRaidDbDataList.FindIndex(raidDbData => raidDbData._findCond1 == _svData.id);
        _checkRaidList.Clear();
        if (index != -1 && !isCleared)
        {
            _checkRaidList.Add(RaidDbMgr.Instance._sortedRaidDbDataList[index]);
        }
    }

    private void PostCheckUnifiedChanged()
    {
        if (_needCheckNewClear)
        {
            // Evaluated again after the stage was replaced, so a true result here marks the
            // transition.
            bool isCleared = IsCleared();
            if (isCleared)
            {
                // 最終ミッションに到着済みの状態にしておく
                _svData.done = 9999999;

                // The event fires once per transition, because done is now 9999999 and later
                // pre-checks see the area as cleared.
                int nextAreaId = AreaDbMgr.Instance.GetNextAreaDbId(_svData.id);
                ClCvEventMgr.SendNotifyOpenNewAreaEvent(new ClCvEventMgr.NotifyOpenNewAreaEventArgs(nextAreaId));
            }
        }
    }


}
