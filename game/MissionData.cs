/*
 * Wraps one server mission record and judges it against its mission table row: clear state from
 * the repeat count, mode progress from lv, and card completion by matching the record's card slots
 * to the table's.
 */
using static Entity;

public class MissionData
{
    public Entity.Mission _svData { get; private set; }

    public MissionData(Entity.Mission mission)
    {
        _svData = mission;
    }

    /// <summary>
    /// Uses &gt;= while IsClear uses ==: with a target of 3, repeat 3 satisfies both, but repeat 4
    /// satisfies only this one.
    /// </summary>
    public bool IsCleared()
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_svData.id);
        return _svData.repeat >= missionDbData.repeatCount;
    }

    public bool IsClear()
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_svData.id);
        return _svData.repeat == missionDbData.repeatCount;
    }

    public bool IsAllModeCleared()
    {
        // True once lv reaches 2.
        return _svData.lv >= 2;
    }

    public bool IsMissionLvCleared(int missionLv)
    {
        return missionLv <= _svData.lv;
    }

    public bool IsAcquiredAllCards()
    {
        MissionDbData missionDbData = MissionDbMgr.Instance.GetMissionDbData(_svData.id);
        bool isAcquiredAll = true;

        // Slots are scanned in order up to the first -1. A table card whose server slot holds 0
        // means a card is missing, and a table that starts with -1 counts as all acquired.
        for (int i = 0; i < missionDbData.cards.Count; i++)
        {
            // cardsのFromServer配列数は最大枚数で初期化されているので、DBで-1を指定してある所まではループで処理する
            if (missionDbData.cards[i] != -1)
            {
                if (_svData.cards[i] == 0)
                {
                    isAcquiredAll = false;
                    break;
                }
            }
            else
            {
                break;
            }
        }

        return isAcquiredAll;
    }
}
