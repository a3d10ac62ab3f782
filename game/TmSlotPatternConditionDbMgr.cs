/*
 * On first Instance access, loads slot pattern condition rows straight into
 * SlotPatternConditionDbData objects. GetDbId then finds the row whose four normal item ids match
 * a given item list.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// スロットパターン条件データベースクラス
/// このクラスの外から値を変更された場合、
/// このクラス内の持っているDBが変更に追従して変更されているか確認すること。
/// ・クラス外からDbのListやDictionaryを取得して要素を変更した場合。
/// </summary>
public class TmSlotPatternConditionDbMgr : DbMgr
{
    private static TmSlotPatternConditionDbMgr _instance;

    public static TmSlotPatternConditionDbMgr Instance
    {
        get
        {
            if ( _instance == null )
            {
                _instance = new TmSlotPatternConditionDbMgr();
                _instance.PreInit();
                _instance.Init();
                _instance.PostInit();
            }
            return _instance;
        }
    }

    private List<SlotPatternConditionDbData> _dbDataList = new List<SlotPatternConditionDbData>();

    private TmSlotPatternConditionDbMgr() : base( DbId.TmSlotPatternConditionDb ) { }

    public void Init()
    {
        string _dbJsonFilePath = ResourcesPath.GetDbPath( _dbId );
        DbLoader<SlotPatternConditionDbData>.Load( _dbJsonFilePath, _dbDataList );
    }

    /// <summary>
    /// Compares the first four entries in order, so the list needs at least four items, and the
    /// same ids in another order do not match. The first matching row wins; if none matches,
    /// FindIndex returns -1 and indexing with it throws ArgumentOutOfRangeException.
    /// </summary>
    public int GetDbId( List<int> battleNormalItemList )
    {
        int tempIndex = _dbDataList.FindIndex( delegate( SlotPatternConditionDbData tempData )
        {
            if ( tempData.normalItemId1 == battleNormalItemList[0] &&
                 tempData.normalItemId2 == battleNormalItemList[1] &&
                 tempData.normalItemId3 == battleNormalItemList[2] &&
                 tempData.normalItemId4 == battleNormalItemList[3] )
            {
                return true;
            }

            return false;
        } );

        return _dbDataList[tempIndex].id;
    }

    public void LoadEmpty()
    {
    }
}
