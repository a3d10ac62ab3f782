/*
 * Carries the raid rooms, a reward flag and the live event status into RaidSceneUiCtrl.
 */
using System.Collections.Generic;
using static Entity;

/// <summary>
/// レイドUiに渡すデータ.
/// </summary>
public class RaidSceneUiData : IUiData
{
    public RaidSceneUiData(List<RaidRoomSimpleCvData> raidRoomSimpleCvDataList, bool isExistReward, LiveEventStatus liveEventStatus)
    {
        // The room list is copied, so the in-place sort in RaidSceneUiCtrl.UpdateUi reorders this
        // copy and not the caller's list. A null list makes the List constructor throw.
        _raidRoomSimpleCvDataList = new List<RaidRoomSimpleCvData>(raidRoomSimpleCvDataList);
        _isExistReward = isExistReward;
        _liveEventStatus = liveEventStatus;
    }

    public List<RaidRoomSimpleCvData> _raidRoomSimpleCvDataList { get; private set; }
    public bool _isExistReward;
    public LiveEventStatus _liveEventStatus { get; private set; }
}
