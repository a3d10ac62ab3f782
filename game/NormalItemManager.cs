/*
 * Tracks normal item counts in a list indexed by item id, together with the activity status of
 * mission and battle buff drinks. Update replaces both wholesale; UpdateNormalItems and
 * UpdateNormalItem apply server changes, and DecreaseNormalItemCount applies local use. The battle
 * buff flag is derived when a new activity status arrives, or copied from battle save data, and
 * gates which battle drinks GetActivityBattleNormalItems reports. Update must run before the other
 * methods, which read both fields.
 */
using System.Collections.Generic;
using static Entity;

/// <summary>
/// 通常アイテム管理者
/// </summary>
public class NormalItemManager
{
    /// <summary>
    /// 通常アイテムのアイテム種類数
    /// </summary>
    private List<int> _normalItems;

    /// <summary>
    /// 通常アイテムの有効化状態
    /// </summary>
    private ItemActivityStatus _itemActivityStatus;

    /// <summary>
    /// 現在戦闘用のバフアイテムが有効か
    /// </summary>
    public bool _isActiveBattleBuffItem { get; private set; }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="normalItems">通常アイテム</param>
    /// <param name="itemActivityStatus">通常アイテムの有効化状態</param>
    public void Update(List<int> normalItems, ItemActivityStatus itemActivityStatus)
    {
        _normalItems = normalItems;
        _itemActivityStatus = itemActivityStatus;
    }

    /// <summary>
    /// 通常アイテムの更新を行う
    /// </summary>
    /// <param name="normalItemStacks">通常アイテム種類数</param>
    /// <param name="itemActivityStatus">通常アイテムの有効化状態</param>
    public void UpdateNormalItems(List<ItemStackChanged> normalItemStacks, ItemActivityStatus itemActivityStatus)
    {
        if (normalItemStacks != null)
        {
            for (int i = 0; i < normalItemStacks.Count; ++i)
            {
                ItemStackChanged normalItemStack = normalItemStacks[i];
                // itemId is used directly as the list index and now is the new count.
                _normalItems[normalItemStack.itemId] = normalItemStack.now;
            }
        }

        if (itemActivityStatus != null)
        {
            // The flag is set when any battle drink count dropped against the stored status; for
            // example a stored count of 3 against a new count of 2 gives true. Arrays are compared
            // position by position up to the new array's length, and a status must already be
            // stored.
            _isActiveBattleBuffItem = false;
            for (int i = 0; i < itemActivityStatus.battleDrinks.Length; ++i)
            {
                ItemActivityStack battleDrink1 = itemActivityStatus.battleDrinks[i];
                ItemActivityStack battleDrink2 = _itemActivityStatus.battleDrinks[i];
                if (battleDrink2.cnt > battleDrink1.cnt)
                {
                    _isActiveBattleBuffItem = true;
                    break;
                }
            }

            // The new status replaces the old one only after the comparison.
            _itemActivityStatus = itemActivityStatus;
        }
    }

    /// <summary>
    /// 通常アイテムの更新を行う
    /// </summary>
    /// <param name="normalItem">通常アイテム</param>
    public void UpdateNormalItem(NormalItem normalItem)
    {
        // Ids outside the list are ignored.
        if ((normalItem.itemId >= 0) && (normalItem.itemId < _normalItems.Count))
        {
            _normalItems[normalItem.itemId] = normalItem.stack;
        }
    }

    /// <summary>
    /// 現在戦闘用のバフアイテムが有効かを更新する
    /// </summary>
    /// <param name="battleSaveData">戦闘用セーブデータ</param>
    public void UpdateActiveBattleBuffItem(BattleSaveData battleSaveData)
    {
        if (battleSaveData != null)
        {
            _isActiveBattleBuffItem = battleSaveData._isActiveBattleBuffItem;
        }
    }

    /// <summary>
    /// 通常アイテムの所持数を減らす
    /// </summary>
    /// <param name="itemUniqueId">アイテムユニークID</param>
    /// <param name="count">個数</param>
    public void DecreaseNormalItemCount(long itemUniqueId, int count)
    {
        int cnt = _normalItems[(int)itemUniqueId];
        // No lower bound is applied here; GetItemCount reports negative counts as 0, so 1 minus 3
        // stores -2 and reads back as 0.
        cnt -= count;
        _normalItems[(int)itemUniqueId] = cnt;
    }

    /// <summary>
    /// アイテムの所持数を取得
    /// </summary>
    /// <param name="itemUniqueId">アイテムユニークID</param>
    /// <returns>所持数</returns>
    public int GetItemCount(long itemUniqueId)
    {
        // Item id 4 always reports zero without reading the list.
        if (itemUniqueId == 4)
        {
            return 0;
        }

        int cnt = _normalItems[(int)itemUniqueId];
        if (cnt < 0) 
        {
            cnt = 0;
        }
        return cnt;
    }

    /// <summary>
    /// 通常アイテムの種類数を取得
    /// </summary>
    /// <returns>通常アイテムの種類数</returns>
    public int GetNormaItemsCount()
    {
        return _normalItems.Count;
    }

    /// <summary>
    /// 使用中のミッションバフアイテムIDリストを取得する
    /// </summary>
    /// <returns>使用中のミッションバフアイテムIDリスト</returns>
    public List<int> GetActivityMissionNormalItems()
    {
        List<int> normalItems = new List<int>();

        foreach (ItemActivityStack missionItem in _itemActivityStatus.missionDrinks)
        {
            int itemId = -1;
            // One entry per mission drink slot, -1 where the count is 0, so positions follow the
            // status array.
            if (0 < missionItem.cnt)
            {
                itemId = missionItem.itemId;
            }

            normalItems.Add(itemId);
        }

        return normalItems;
    }

    /// <summary>
    /// 使用中の戦闘バフアイテムIDリストを取得する
    /// </summary>
    /// <returns>使用中の戦闘バフアイテムIDリスト</returns>
    public List<int> GetActivityBattleNormalItems()
    {
        List<int> normalItems = new List<int>();

        foreach (ItemActivityStack battleItem in _itemActivityStatus.battleDrinks)
        {
            int itemId = -1;
            // Battle drinks also report -1 while the battle buff flag is false, even with a
            // positive count.
            if (_isActiveBattleBuffItem && 0 < battleItem.cnt)
            {
                itemId = battleItem.itemId;
            }
            
            normalItems.Add(itemId);
        }

        return normalItems;
    }

    /// <summary>
    /// 通常アイテムの使用状態を取得する
    /// </summary>
    /// <returns>通常アイテムの使用状態</returns>
    public ItemActivityStatus GetItemActivityStatus()
    {
        return _itemActivityStatus;
    }

    /// <summary>
    /// 使用中のバフアイテムが存在するかをを取得する
    /// </summary>
    /// <returns>使用中のバフアイテムが存在するか</returns>
    public bool IsActiveBuffItems()
    {
        // Unlike GetActivityBattleNormalItems, this check ignores the battle buff flag and looks
        // only at counts.
        bool isActiveBuffItems = System.Array.Exists<ItemActivityStack>(_itemActivityStatus.missionDrinks, temp => temp.cnt > 0);
        if (isActiveBuffItems)
        {
            return true;
        }

        isActiveBuffItems = System.Array.Exists<ItemActivityStack>(_itemActivityStatus.battleDrinks, temp => temp.cnt > 0);
        if (isActiveBuffItems)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 使用中のバフアイテムかを判定をする
    /// </summary>
    /// <param name="itemId">アイテムID</param>
    /// <returns>使用中のバフアイテムか</returns>
    public bool IsActiveBuffItem(long itemId)
    {
        // The item's use type from the database picks which array to search; other use types give
        // false.
        NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(itemId);

        if (normalItemDbData.useType == ItemUseType.BattleBuff)
        {
            bool isActiveBuffItem = System.Array.Exists<ItemActivityStack>(_itemActivityStatus.battleDrinks, temp => temp.itemId == itemId && temp.cnt > 0);
            if (isActiveBuffItem)
            {
                return true;
            }
        }
        else if (normalItemDbData.useType == ItemUseType.MissionBuff)
        {
            bool isActiveBuffItem = System.Array.Exists<ItemActivityStack>(_itemActivityStatus.missionDrinks, temp => temp.itemId == itemId && temp.cnt > 0);
            if (isActiveBuffItem)
            {
                return true;
            }
        }

        return false;
    }
}
