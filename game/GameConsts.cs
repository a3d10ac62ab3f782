/*
 * Declares project-wide aliases for item definition ids, with normal items and costumes as 64-bit
 * and parts and kaizin cards as 32-bit. It also declares small static classes of named constants:
 * string keys whose values equal their names, and integer ids. Most of the integers follow
 * CommonDefine values, so they change with it, while a few, such as the reward ids 22 to 24, are
 * fixed here.
 */
global using NormalItemDefId = System.Int64;
global using CostumeDefId = System.Int64;
global using PartsCardDefId = System.Int32;
global using KaizinCardDefId = System.Int32;

/// <summary>
/// Each value is the same text as its field name, so renaming a field leaves the key itself
/// unchanged.
/// </summary>
public static class CapDbKey
{
	public const string sort_kaizin_card_by_acquire_time = "sort_kaizin_card_by_acquire_time";
	public const string inven_popup_bt_equip = "inven_popup_bt_equip";
	public const string string_slash_string_no_space = "string_slash_string_no_space";
	public const string inven_info_rotation_default = "inven_info_rotation_default";
	public const string inven_info_rotation_atk_def = "inven_info_rotation_atk_def";
	public const string close = "close";
}

public static class CommonCapId
{
	public const string gacha_box_warring1 = "gacha_box_warring1";
	public const string gacha_box_warring4 = "gacha_box_warring4";
	public const string gacha_box_reset_success = "gacha_box_reset_success";
}

public static class MyCardItemBuyCompleteCapId
{
	public const string mycard_buy_success = "mycard_buy_success";
	public const string mycard_buy_fail = "mycard_buy_fail";
}

public static class SystemSeType
{
	public const string battle_badbuff = "battle_badbuff";
	public const string system_new_popup = "system_new_popup";
	public const string system_present = "system_present";
}

public static class SoundNames
{
	public const string base_select = "base_select";
}

public static class SpecialValueId
{
	/// <summary>
	/// NONE is tied to CommonDefine.INVALID_ID, so it always holds whatever that constant holds.
	/// </summary>
	public const int NONE = CommonDefine.INVALID_ID;
}

public static class EventType
{
	public const int SingleItemCollection = CommonDefine.LiveEventType.ItemCollection;
	public const int WeekendPvp = CommonDefine.LiveEventType.PVPBattleRanking;
	public const int invite = CommonDefine.LiveEventType.FriendInvite;
}

public static class EventId
{
	/// <summary>
	/// Raid10, Version2 and both CollectionEvent constants resolve to LiveEventType.ItemCollection,
	/// the same value as EventType.SingleItemCollection, so these names cannot be told apart by
	/// value.
	/// </summary>
	public const int Raid10 = CommonDefine.LiveEventType.ItemCollection;
}

public static class VersionCategory
{
	public const int Version2 = CommonDefine.LiveEventType.ItemCollection;
}

public static class EventData
{
	public static class EventGroupType
	{
		public const int CollectionEvent = CommonDefine.LiveEventType.ItemCollection;
	}
}

public static class MggEventData
{
	/// <summary>
	/// Inside MggEventData, the name EventType means this nested class, not the top-level
	/// EventType.
	/// </summary>
	public static class EventType
	{
		public const int CollectionEvent = CommonDefine.LiveEventType.ItemCollection;
	}
}

public static class AccountType
{
	/// <summary>
	/// None is fixed at -1 here, while the other two values follow CommonDefine.AccountIdType.
	/// </summary>
	public const int None = -1;
	public const int DevAccount = CommonDefine.AccountIdType.Developer;
	public const int LiveAccount = CommonDefine.AccountIdType.NORM;
}

public static class ClDefine
{
	/// <summary>
	/// This enum shares the name AccountType with the class above, but being nested, it is reached
	/// as ClDefine.AccountType. Each member takes its value from a CommonDefine.AccountIdType
	/// constant.
	/// </summary>
	public enum AccountType
	{
		AccountTypeUpdate = CommonDefine.AccountIdType.UUID,
		AccountTypePlayGames = CommonDefine.AccountIdType.GV,
		AccountTypeCustomID = CommonDefine.AccountIdType.Developer,
		AccountTypeGamecenter = CommonDefine.AccountIdType.FB,
		AccountTypeUpdate_Mail = CommonDefine.AccountIdType.NORM,
	}
}

public static class RewardTypeDbId
{
	/// <summary>
	/// ENPIE follows CommonDefine.RewardType.EC, and the other three are fixed numbers.
	/// ItemKindType.Leader also uses 22, the same value as VEMON.
	/// </summary>
	public const int ENPIE = CommonDefine.RewardType.EC;
	public const int VEMON = 22;
	public const int MISOYA_COIN = 23;
	public const int KOZARI = 24;
}

public static class ShopItemType
{
	public const int Sale = 1;
	public const int Package = 2;
	public const int Mileage = 3;
}

public static class ItemKindType
{
	public const int Costume = CommonDefine.RewardType.Costume;
	public const int Agit = CommonDefine.RewardType.Agit;
	public const int Leader = 22;
}
