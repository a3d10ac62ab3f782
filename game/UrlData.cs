/*
 * Holds external link strings: community, social, store download, review, support, terms, policy
 * and purchase URLs, plus a URL scheme for the community. It has no logic, and each field stays
 * null until assigned.
 */
using UnityEngine;

public class UrlData
{
    //*CafeUrl
    public string _cafeUrl;
    //*SnsUrl
    public string _snsUrl;
    //*IosDownloadUrl
    public string _iosDownloadUrl;
    //*AndroidDownloadUrl
    public string _androidDownloadUrl;
    //*FbInviteBanner
    public string _fbInviteBanner;
    //*UserReviewUrl
    public string _userReviewUrl;
    //*lineButtonUrl
    public string _lineButtonUrl;
    //*lostAccountUrl
    public string _lostAccountUrl;
    //*gv_supportUrl
    public string _gvSupportUrl;
    //*gv_termsUrl
    public string _gvTermsUrl;
    //*gv_policyUrl
    public string _gvPolicyUrl;
    //*buyMyCard
    public string _buyMyCardUrl;
    //*officialCommunityUrl
    public string _officalCommunityUrl;
    //*officialCommunityUrlScheme
    public string _officalCommunityUrlScheme;
}
