/*
 * Singleton over the tactics machine slot table. Init and _slotDataDbList come from SlotDbMgr, and
 * the first Instance access runs PreInit, Init and PostInit in that order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// このクラスの外から値を変更された場合、
/// このクラス内の持っているDBが変更に追従して変更されているか確認すること。
/// ・クラス外からDbのListやDictionaryを取得して要素を変更した場合。
/// </summary>
public class TmSlotDbMgr : SlotDbMgr
{
    private static TmSlotDbMgr _instance;

    private TmSlotDbMgr() : base( DbId.TmSlotDb ) {}

    public static TmSlotDbMgr Instance
    {
        get
        {
            if ( _instance == null )
            {
                _instance = new TmSlotDbMgr();
                _instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Appends ids in list order without clearing the caller's list.
    /// </summary>
    public void GetSlotIdList( List<int> slotIdList )
    {
        foreach ( SlotDataDb tempSlotData in _slotDataDbList )
        {
            slotIdList.Add( tempSlotData.id );
        }
    }

    /// <summary>
    /// Returns the stored list itself, not a copy.
    /// </summary>
    public List<SlotDataDb> GetSlotDataDbList()
    {
        return _slotDataDbList;
    }
}
