/*
 * Maps the player's story progress to the scene events available at that point and loads those
 * events on demand. InitEventList(WorldData) turns cleared areas and stages into zero-based area
 * and stage indices, then collects that stage's main and sub resource ids from the matching
 * per-area array. GetSceneEvent resolves an index in the stage list or the global sub list to a
 * resource id and loads each event once, caching it by id. The component also keeps registries of
 * UI targets that event commands point at, and stops the running event when a requested target is
 * absent. Awake registers it with RbSceneEventMgr and creates those registries, so it must run
 * first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main ids are placed before sub ids when the stage's list is built.
/// </summary>
[Serializable]
public class AreaStageSceneEventInfo
{
    public string desc;
    public string[] _mainEventResIdList;
    public string[] _subEventResIdList;
}

public class RbSceneEventSettingCtrl : MonoBehaviour
{
    public string _alloutSceneEventResId;

    // tutorial scene event 
    public int _tutorialStardSceneEvtId;
    public int _tutorialLastSceneEvtId;

    /// <summary>
    /// Resource ids for the current stage; positions in this list are the ids GetSceneEvent and
    /// GetSceneEventId use for main events.
    /// </summary>
    private List<string> _eventResIdList;
    /// <summary>
    /// Indexed by zero-based stage; area indices 0 to 4 select these five arrays in order.
    /// </summary>
    public AreaStageSceneEventInfo[] _area1_Stage_Events;
    public AreaStageSceneEventInfo[] _area2_Stage_Events;
    public AreaStageSceneEventInfo[] _area3_Stage_Events;
    public AreaStageSceneEventInfo[] _area4_Stage_Events;
    public AreaStageSceneEventInfo[] _area5_Stage_Events;

    /// <summary>
    /// Global sub event ids, separate from each stage's sub ids; GetSceneEvent with isSubEvent true
    /// indexes this.
    /// </summary>
    public String[] _subEventResIdList;

    /// <summary>
    /// Keyed by resource id; a failed load is stored as null too, so later calls return null
    /// without retrying.
    /// </summary>
    private Dictionary<string, RbSceneEvent> _loadedEventDic = new Dictionary<string, RbSceneEvent>();

    /// <summary>
    /// Counts of cleared areas and cleared stages, which double as the indices of the current ones.
    /// </summary>
    [HideInInspector]
    public int _currentAreaIndex;
    [HideInInspector]
    public int _currentStageIndex;

    private Dictionary<SceneEventIndicatedTargetId, SceneEventIndicatedTarget> _indicateTargetDict;
    private List<SceneEventIndicatedTarget> _thumbUiIndicateTargetList;

    void Awake()
    {
        RbSceneEventMgr._setting = this;
        _indicateTargetDict = new Dictionary<SceneEventIndicatedTargetId, SceneEventIndicatedTarget>();
        _thumbUiIndicateTargetList = new List<SceneEventIndicatedTarget>();
    }

    /// <summary>
    /// The area index is the number of cleared story areas, so with two cleared the current area is
    /// the third id in ascending order. The stage index is the number of that area's stages whose
    /// id lies below the id derived from its done value.
    /// </summary>
    public void InitEventList(WorldData worldData)
    {
        List<int> areaIdList = new List<int>();
        List<int> clearedAreaIdList = new List<int>();

        foreach (KeyValuePair<int, AreaData> pair in worldData._areaDataDic)
        {
            // 1,2,3,4,5 기본 스토리 지역과 엔딩 지역(9)을 구분한다.
            if (pair.Key / 1000000 == 9)
            {
                // For key 9000001, 9000001 / 1000000 = 9, so that area joins neither list.
                continue;
            }

            if (pair.Value.IsCleared())
            {
                clearedAreaIdList.Add(pair.Key);
            }
            areaIdList.Add(pair.Key);
        }
        clearedAreaIdList.Sort( (left, right) => 
        {
            if(left > right)
            {
                return 1;
            }
            else if(left < right)
            {
                return -1;
            }
            return 0;
        });

        // Ascending order lets the cleared count index the current area, which lands on the first
        // uncleared area only when cleared areas hold the lowest ids.
        areaIdList.Sort( (left, right) => 
        {
            if(left > right)
            {
                return 1;
            }
            else if(left < right)
            {
                return -1;
            }
            return 0;
        });

        _currentAreaIndex = clearedAreaIdList.Count;

        List<int> clearedStageIdList = new List<int>();
        // With every story area cleared the index is past the end, so the stage index stays 0.
        if (_currentAreaIndex < areaIdList.Count)
        {
            int currentAreaId = areaIdList[_currentAreaIndex];
            AreaData currentArea = worldData.GetAreaData(currentAreaId);
            List<StageDbData> stageDbDataList = new List<StageDbData>();
            StageDbMgr.Instance.GetStageDbDataList(currentAreaId, stageDbDataList);

            int lastClearedStageId = MissionDbMgr.GetStageDbId(currentArea._svData.done);

            // The loop breaks at the first id at or above lastClearedStageId: for ids 101, 102,
            // 103 and a limit of 103, the count is 2.
            foreach (StageDbData stageDbData in stageDbDataList)
            {
                if (stageDbData.id >= lastClearedStageId)
                {
                    break;
                }

                clearedStageIdList.Add(stageDbData.id);
            }

            clearedStageIdList.Sort( (left, right) => 
            {
                if(left > right)
                {
                    return 1;
                }
                else if(left < right)
                {
                    return -1;
                }
                return 0;
            });
        }

        _currentStageIndex = clearedStageIdList.Count;

        InitEventList(_currentAreaIndex, _currentStageIndex);
    }

    /// <summary>
    /// Debug settings can override both indices. An area outside 0 to 4, or a stage past its
    /// array's end, leaves _eventResIdList as it was.
    /// </summary>
    private void InitEventList(int area, int stage)
    {
        if (RbDebug._setting._isDebug && RbDebug._setting._testSceneEvent)
        {
            area = RbDebug._setting._sceneEvt_Area;
            stage = RbDebug._setting._sceneEvt_Stage;
        }

        AreaStageSceneEventInfo[] sceneEventInfoArray = null;

        if (area == 0) sceneEventInfoArray = _area1_Stage_Events;
        if (area == 1) sceneEventInfoArray = _area2_Stage_Events;
        if (area == 2) sceneEventInfoArray = _area3_Stage_Events;
        if (area == 3) sceneEventInfoArray = _area4_Stage_Events;
        if (area == 4) sceneEventInfoArray = _area5_Stage_Events;

        List<string> resIdList = new List<string>();

        if (sceneEventInfoArray != null && stage < sceneEventInfoArray.Length)
        {
            AreaStageSceneEventInfo sceneEventInfo = sceneEventInfoArray[stage];
            // Main ids come first, so with two main ids and one sub id, index 2 is the sub event.
            foreach (string resId in sceneEventInfo._mainEventResIdList)
            {
                resIdList.Add(resId);
            }

            foreach (string resId in sceneEventInfo._subEventResIdList)
            {
                resIdList.Add(resId);
            }

            _eventResIdList = resIdList;
        }
    }

    /// <summary>
    /// Never returns null: a list not yet built becomes empty. In debug scene event test mode an
    /// existing list is rebuilt from the debug area and stage on every call.
    /// </summary>
    public List<string> GetEventList()
    {
        if(_eventResIdList == null)
        {
            _eventResIdList = new List<string>();
        }
        else
        {
            if (RbDebug._setting._isDebug && RbDebug._setting._testSceneEvent)
            {
                InitEventList(RbDebug._setting._sceneEvt_Area, RbDebug._setting._sceneEvt_Stage);
            }
        }
        return _eventResIdList;
    }

    /// <summary>
    /// Returns a fresh copy on each call; _subEventResIdList must be non-null, as AddRange rejects
    /// null.
    /// </summary>
    public List<string> GetSubEventList()
    {
        List<string> l = new List<string>();
        l.AddRange(_subEventResIdList);

        return l;
    }

    /// <summary>
    /// Returns null when the index is past the end of the chosen list.
    /// </summary>
    public RbSceneEvent GetSceneEvent(int sceneEventId, bool isSubEvent = false)
    {
        if (isSubEvent == false)
        {
            List<string> eventResIdList = GetEventList();
            if (sceneEventId < eventResIdList.Count)
            {
                string eventResId = eventResIdList[sceneEventId];
                return GetSceneEvent(eventResId);
            }
        }
        else
        {
            if (sceneEventId < GetSubEventList().Count)
            {
                List<string> list = GetSubEventList();
                string eventResId = list[sceneEventId];
                return GetSceneEvent(eventResId);
            }
        }

        return null;
    }

    private RbSceneEvent GetSceneEvent( string sceneEventResId)
    {
        if (_loadedEventDic.ContainsKey(sceneEventResId))
        {
            return _loadedEventDic[sceneEventResId];
        }

        string resPath = SceneEventResDbMgr.GetSceneEventResPath(sceneEventResId);
        RbSceneEvent evt = RbResources.Instance.Load(resPath, typeof(RbSceneEvent)) as RbSceneEvent;

        _loadedEventDic.Add(sceneEventResId, evt);

        return evt;
    }
    
    /// <summary>
    /// Searches the stage list first and the global sub list only on a miss, comparing keys through
    /// the resource database. Returns -1 with isSubEvent false if neither holds the event;
    /// otherwise the index fits GetSceneEvent with the same isSubEvent.
    /// </summary>
    public int GetSceneEventId( RbSceneEvent evt, out bool isSubEvent)
    {
        isSubEvent = false;

        int index = -1;

        List<string> eventResIdList = GetEventList();
        index = eventResIdList.FindIndex( delegate(string eventResId)
        {
            SceneEventResDbData resDbData = SceneEventResDbMgr.Instance.GetSceneEventResDb(eventResId);
            return evt.sceneEventKey == resDbData.sceneEventKey;
        });

        if (index == -1)
        {
            eventResIdList = GetSubEventList();
            index = eventResIdList.FindIndex( delegate(string eventResId)
            {
                SceneEventResDbData resDbData = SceneEventResDbMgr.Instance.GetSceneEventResDb(eventResId);
                return evt.sceneEventKey == resDbData.sceneEventKey;
            });

            if (index >= 0)
            {
                isSubEvent = true;
            }
        }

        return index;
    }

    /// <summary>
    /// The first registered target per id is kept; a later one replaces it only when the stored
    /// entry is null. INVALID ids are ignored.
    /// </summary>
    public void RegisterTarget(SceneEventIndicatedTarget target)
    {
        if (IsRegisteredTargetId(target._targetId) == false && target._targetId != SceneEventIndicatedTargetId.INVALID)
        {
            _indicateTargetDict[target._targetId] = target;
        }
    }

    /// <summary>
    /// Unlike the dictionary, this list may hold several targets with one id; only repeats of the
    /// same object are skipped.
    /// </summary>
    public void RegisterTargetWithThumbUiType(SceneEventIndicatedTarget target)
    {
        if(_thumbUiIndicateTargetList.Contains(target)==false && target._targetId != SceneEventIndicatedTargetId.INVALID)
        {
            _thumbUiIndicateTargetList.Add(target);
        }
    }

    public void UnregisterTargetWithThumbUiType(SceneEventIndicatedTarget target)
    {
        if (_thumbUiIndicateTargetList.Contains(target))
        {
            _thumbUiIndicateTargetList.Remove(target);
        }
    }

    private bool IsRegisteredTargetId(SceneEventIndicatedTargetId targetId)
    {
        bool isRegistered = false;

        if (_indicateTargetDict.ContainsKey(targetId) &&
            _indicateTargetDict[targetId] != null)
        {
            isRegistered = true;
        }

        return isRegistered;
    }

    /// <summary>
    /// For normal targets, an id with no entry stops the current scene event and returns null,
    /// while an id present with a null value returns null without stopping.
    /// </summary>
    public SceneEventIndicatedTarget GetIndicateTarget(SceneEventIndicatedTargetId targetId, bool isThumbUiIndication)
    {
        SceneEventIndicatedTarget result = null;

        if (isThumbUiIndication == false)
        {
            if (_indicateTargetDict.ContainsKey(targetId) == false)
            {
                // little hacking.. 
                if(ClCvCommonInterface._sceneEvtUiCtrl._cmdExecuteUiCtrl != null)
                {
                    ClCvCommonInterface._sceneEvtUiCtrl._cmdExecuteUiCtrl.StopSceneEvent();
                }
            }
            else
            {
                result = _indicateTargetDict[targetId];
            }
        }
        else
        {
            List<SceneEventIndicatedTarget> foundList = _thumbUiIndicateTargetList.FindAll(delegate(SceneEventIndicatedTarget obj)
            {
                return obj._targetId == targetId;
            });

            if(foundList.Count > 0)
            {
                // When several thumb UI targets share the id, the last one reporting
                // IsProperTarget wins.
                foreach (var target in foundList)
                {
                    if (target.IsProperTarget())
                    {
                        result = target;
                    }
                }
            }

            // No match, or matches none of which is proper, stops the running event and returns
            // null.
            if (foundList.Count == 0 || result == null)
            {
                if (ClCvCommonInterface._sceneEvtUiCtrl._cmdExecuteUiCtrl != null)
                {
                    ClCvCommonInterface._sceneEvtUiCtrl._cmdExecuteUiCtrl.StopSceneEvent();
                }
            }
        }

        return result;
    }
    
    private delegate bool FindTargetDelegate(SceneEventIndicatedTarget obj);

}
