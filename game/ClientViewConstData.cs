/*
 * Plain container of client tuning values: text length limits, timings, store and support URLs,
 * app keys and analytics event keys, with public fields and no logic.
 */
using UnityEngine;
using JsonFx.Json;

/// <summary>
/// Has only the implicit parameterless constructor, so any field not assigned after creation keeps
/// its default of 0, 0f or null; ClientViewConst._data holds the shared instance.
/// </summary>
public class ClientViewConstData
{
    public int MaxCommentLetterCount;
    public int MaxFriendCountPerPage;
    public float LongTouchSec;
    public int MaxRaidCommentLetterCount;
    public int MaxGreetingMsgLetterCount;
    public int MaxInviteCodeLetterCount;
    public float BattleTickerDisplayTime;
    public float DropDownContentsUiSpeed;
    public float AttackIntervalTime;
    public float SetAttackIntervalTime;
    public float BattleResultDelayTime;

    public string AppStoreUrl;
    public string PlayStoreUrl;
    public int CpiAppkeyGoogle;
    public int CpiAppkeyApple;
    public string PrivacyPolicyUrl;
    public string AccountContactData;
    public string PvpIntroIconPath;
    public string ChinaSupportWebUrl;
    public int MaxNameDeckCount;
    public string ContactMailAddressAndroid;
    public string ContactMailAddressIos;
    public string AdMobAndroidAdUnitId;
    public string AdStoreAppTrackingAccessCodeAndroid;
    public string AdStoreAppTrackingAccessCodeIos;
    public string CurrencyCode;
    public string EventKeyBuyEC;
    public string EventKeyUseEC;
    public string EventKeyUseMoney;
    public string EventKeyKillAcrath;
    public string EventKeyCreatePlayer;
    public int    NumberOfEventTimes;
    public string TutorialEndSceneEventKey;
    public string EventKeyTutorialEnd;
}
