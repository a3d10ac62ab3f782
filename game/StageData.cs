/*
 * Holds one server stage and a MissionData per mission keyed by mission id, with a back reference
 * to its owning AreaData. UpdateUnifiedChanged records which missions were not exactly at their
 * repeat target, rebuilds every mission from the new payload, then compares. A stage that newly
 * clears (Hirameki ignored) moves the area's done value and sends an open-new-stage message per
 * reward stage. Missions that newly reach their target unlock their reward mission. Conspiracy
 * point messages follow for full card sets and gift rewards, and done is left alone once the area
 * holds 9999999.
 */
using System.Collections.Generic;
using static Entity;

public class StageData
{
    public MissionStage _svData { get; private set; }
    /// <summary>
    /// Keyed by long while lookups pass int ids, which widen implicitly.
    /// </summary>
    public Dictionary<long, MissionData> _missionDataDic;

    private AreaData _owner;
    /// <summary>
    /// True only when the stage, Hirameki ignored, was uncleared before the update.
    /// </summary>
    private bool _needCheckNewClear;
    /// <summary>
    /// Missions that were not exactly at their target before the update, or not present at all;
    /// those exactly at it afterwards count as newly cleared.
    /// </summary>
    private List<int> _checkNewMissionClearList = new List<int>();
    private List<int> _checkAllAcquireCardsList = new List<int>();

    public StageData(MissionStage missionStage, AreaData owner)
    {
        _owner = owner;
        _svData = missionStage;
        _missionDataDic = new Dictionary<long, MissionData>();

        // missions must be non-null, and a repeated mission id makes Add throw.
        foreach (var mission in missionStage.missions)
        {
            _missionDataDic.Add(mission.id, new MissionData(mission));
        }
    }

    public void UpdateUnifiedChanged(Entity.MissionStage missionStage, IntChanged conspiracyPnt, List<GiftBox> createdGifts)
    {
        // Must run before the dictionary is cleared, because the before-state is read from the old
        // missions.
        PreCheckUnifiedChanged(missionStage);

        _svData = missionStage;
        // Rebuilt from scratch, so a mission missing from the new payload disappears.
        _missionDataDic.Clear();
        foreach (var mission in missionStage.missions)
        {
            _missionDataDic.Add(mission.id, new MissionData(mission));
        }

        PostCheckUnifiedChanged(missionStage, conspiracyPnt, createdGifts);
    }

    public bool IsCleared(bool includeHirameki = true)
    {
        bool isCleared = true;
        List<MissionDbData> missionDbDataList = new List<MissionDbData>();
        MissionDbMgr.Instance.GetMissionDbDataList(_svData.id, missionDbDataList);
        foreach (var missionDbData in missionDbDataList)
        {
            // With includeHirameki false, Hirameki missions neither block nor count toward the
            // clear.
            if (!includeHirameki && missionDbData.missionType == MissionType.Hirameki)
            {
                continue;
            }

            // A table mission without a server record counts as uncleared, and a stage with no
            // table missions counts as cleared.
            if (_missionDataDic.ContainsKey(missionDbData.id))
            {
                MissionData missionData = _missionDataDic[missionDbData.id];
                if (!missionData.IsCleared())
                {
                    isCleared = false;
                    break;
                }
            }
            else
            {
                isCleared = false;
                break;
            }
        }

        return isCleared;
    }

    public MissionData GetMissionData(int missionDbId)
    {
        MissionData missionData = null;
        if (_missionDataDic.ContainsKey(missionDbId))
        {
            missionData = _missionDataDic[missionDbId];
        }
        return missionData;
    }

    private void PreCheckUnifiedChanged(Entity.MissionStage missionStage)
    {
        _needCheckNewClear = false;

        bool isCleared = IsCleared(false);
        if (!isCleared)
        {
            _needCheckNewClear = true;
        }

        _checkAllAcquireCardsList.Clear();
        _checkNewMissionClearList.Clear();

        foreach (var mission in missionStage.missions)
        {
            if (_missionDataDic.ContainsKey(mission.id))
            {
                MissionData missionData = _missionDataDic[mission.id];

                // ミッションが未クリアの場合
                if (!missionData.IsClear())
                {
                    _checkNewMissionClearList.Add(mission.id);
                }

                // カード全取得が完了していない場合
                if (!missionData.IsAcquiredAllCards())
                {
                    _checkAllAcquireCardsList.Add(mission.id);
                }
            }
            else
            {
                // Missions new to this stage are queued too, so one that arrives already at its
                // target unlocks its reward.
                _checkNewMissionClearList.Add(mission.id);
            }
        }
    }

    private void PostCheckUnifiedChanged(Entity.MissionStage missionStage, IntChanged conspiracyPnt, List<GiftBox> createdGifts)
    {
        if (_needCheckNewClear)
        {
            bool isCleared = IsCleared(false);
            if (isCleared)
            {
                StageDbData stageDbData = StageDbMgr.Instance.GetStageDbData(_svData.id);
                // With several reward stages, each overwrites done in turn, so the last one wins;
                // the message is sent even when done is pinned.
                foreach (int rewardStage in stageDbData.rewardStages)
                {
                    if (_owner._svData.done != 9999999)
                    {
                        // For example, a reward stage of 1003 sets done to 1004.
                        int nextStage = rewardStage + 1;
                        _owner._svData.done = nextStage;
                    }

                    // NotifyMsgで新規ステージ解放を表示する
                    ClCvEventMgr.SendNotifyMsgEvent(new ClCvEventMgr.NotifyMsgEventArgs(NotifyMsgType.OpenNewStage, rewardStage));
                }
            }
        }


        foreach (int missionDbId in _checkNewMissionClearList)
        {
            MissionData missionData = GetMissionData(missionDbId);
            if (missionData != null)
            {
                if (missionData.IsClear())
                {
                    MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(missionData._svData.id);
                    // A rewardMission of -1 in the table means there is nothing to unlock.
                    if (missionDbData.rewardMission == -1)
                    {
                        continue;
                    }

                    MissionDbData rewardMissionDbData = MissionDbMgr.Instance.GetMissionDbData(missionDbData.rewardMission);
                    // Hirameki and Battle reward missions neither move done nor send a message.
                    if (rewardMissionDbData.missionType != MissionType.Hirameki && rewardMissionDbData.missionType != MissionType.Battle)
                    {
                        if (_owner._svData.done != 9999999)
                        {
                            // This runs after the stage reward above, so a newly cleared mission's
                            // reward overwrites the done set there, and the last mission in the
                            // list wins.
                            _owner._svData.done = missionDbData.rewardMission;

                        }
                        // NotifyMsgで新規ミッション解放を表示する
                        ClCvEventMgr.SendNotifyMsgEvent(new ClCvEventMgr.NotifyMsgEventArgs(NotifyMsgType.OpenNewMission, missionDbData.rewardMission));
                    }
                }
            }
        }

        foreach (var mission in missionStage.missions)
        {
            MissionData missionData = GetMissionData(mission.id);
            if (missionData != null)
            {
                // With a positive point change, every mission in the payload that has all its
                // cards and a positive rewardCsp sends a message, not only the missions completed
                // in this update.
                if (conspiracyPnt != null)
                {
                    // クリアで全カード取得していたら、配布CP分をNotifyMsgで表示する
                    if (missionData.IsAcquiredAllCards())
                    {
                        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(missionData._svData.id);
                        if (conspiracyPnt.delta > 0 && missionDbData.rewardCsp > 0)
                        {
                            ClCvEventMgr.SendNotifyMsgEvent(new ClCvEventMgr.NotifyMsgEventArgs(NotifyMsgType.RewardCspByMissionCards, missionDbData.rewardCsp));
                        }
                    }
                }
            }
        }

        // ギフトボックスに付与されたCPを表示する
        if (createdGifts != null)
        {
            // One message is sent for each conspiracy point reward across all gifts.
            foreach (var giftBox in createdGifts)
            {
                foreach (var reward in giftBox.rewards)
                {
                    if (reward.type == CommonDefine.RewardType.ConspiracyPnt)
                    {
                        ClCvEventMgr.SendNotifyMsgEvent(new ClCvEventMgr.NotifyMsgEventArgs(NotifyMsgType.RewardCspToGiftBox, reward.cnt));
                    }
                }
            }
        }
    }
}
