/*
 * Keeps view settings, sound, setup and URL data in static fields shared across the client, and
 * copies server-sent URLs into one shared UrlData through UpdateUrlData.
 */
using static Entity;
using JsonFx.Json;
using System.Collections.Generic;
using UnityEngine;

public class ClientViewConst
{
    public static ClientViewConstData _data;
    public static ClientViewSettingCtrl _setting;
    /// <summary>
    /// Assigned by ClientViewColorSettingCtrl.Awake, so it is null until that component has woken.
    /// </summary>
    public static ClientViewColorSettingCtrl _colorSetting;
    public static SoundMgrCtrl _soundMgrCtrl;
    public static ClientViewSetupData _setupData;
    public static List<AttendRewardIconData> _attendRewardIconDataList;
    public static UrlData _urlData;

    public static GameOption _gameOption;

    // Sound ids for PlayEffectSound.
    public const string ITEM_MONEY = "item_money", SYSTEM_RADIOBUTTON = "system_radiobutton";

    /// <summary>
    /// Creates the UrlData on the first call and reuses it afterward, overwriting all fourteen URL
    /// fields from result each time, so a value the result leaves null replaces any earlier one; a
    /// null result makes the first field read throw.
    /// </summary>
    public static void UpdateUrlData(CheckVersionResult result)
    {
        if (_urlData == null)
        {
            _urlData = new UrlData();
        }

        _urlData._cafeUrl = result.cafeUrl;
        _urlData._snsUrl = result.snsUrl;
        _urlData._iosDownloadUrl = result.iOsAppUrl;
        _urlData._androidDownloadUrl = result.androidAppUrl;
        _urlData._fbInviteBanner = result.fbInviteBanner;
        _urlData._userReviewUrl = result.userReviewUrl;
        _urlData._lineButtonUrl = result.lineButtonUrl;
        _urlData._lostAccountUrl = result.lostAccountUrl;
        _urlData._gvPolicyUrl = result.gvPolicyUrl;
        _urlData._gvSupportUrl = result.gvSupportUrl;
        _urlData._gvTermsUrl = result.gvTermsUrl;
        _urlData._buyMyCardUrl = result.buyMyCardUrl;
        _urlData._officalCommunityUrl = result.officalCommunityUrl;
        _urlData._officalCommunityUrlScheme = result.officalCommunityUrlScheme;
    }
}
