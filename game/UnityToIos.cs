/*
 * Declares native entry points linked into the iOS app ("__Internal") for device info, exiting,
 * in-app purchases, logging and opening a community page. It also provides public static wrappers
 * for game code. The wrappers shown do not call those native functions: most return null, 0 or
 * false or do nothing. getUUID returns Unity's SystemInfo.deviceUniqueIdentifier instead.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class UnityToIos : MonoBehaviour
{
    /// <summary>
    /// "__Internal" makes each extern resolve against symbols statically linked into the player
    /// binary rather than a separate library.
    /// </summary>
    [DllImport ("__Internal", EntryPoint = "_getCurrentLanguage")]
    public extern static string _getCurrentLanguage();
    [DllImport ("__Internal", EntryPoint = "_getOsVersion")]
    public extern static string _getOsVersion();
    [DllImport ("__Internal", EntryPoint = "_getPhoneModel")]
    public extern static string _getPhoneModel();
    [DllImport ("__Internal", EntryPoint = "_getAppVersion")]
    public extern static string _getAppVersion();
    [DllImport ("__Internal", EntryPoint = "_getMacAddress")]
    public extern static string _getMacAddress();
	[DllImport ("__Internal", EntryPoint = "_getMcc")] 
    public extern static string _getMcc();
	[DllImport ("__Internal", EntryPoint = "_exitGame")] 
    public extern static void _exitGame();
    [DllImport ("__Internal", EntryPoint = "_getUUID")]
    public extern static string _getUUID();
    [DllImport("__Internal", EntryPoint = "_initInAppPurchase")]
    public extern static bool _initInAppPurchase();
    [DllImport("__Internal", EntryPoint = "_isEnableBuyEcItem")]
    public extern static bool _isEnableBuyEcItem();
    [DllImport("__Internal", EntryPoint = "_buyEcItemWithProductId")]
    public extern static void _buyEcItemWithProductId(string productId, EventHandlerWithString succeedCb, EventHandlerWithString failedCb);
	[DllImport("__Internal", EntryPoint = "_requestProductsWithDb")]
	public extern static void _requestProductsWithDb(string productsDbJson, EventHandlerWithString succeedCb, EventHandlerWithString failedCb);
	[DllImport ("__Internal", EntryPoint = "_printUnityLog")]
    public extern static void _printUnityLog(string log);
	[DllImport("__Internal", EntryPoint = "_openOfficialCommunity_ios")]
	extern static private void _openOfficialCommunity_ios(string officialCommunityUrlStr, string officialCommunityUrlSchemeStr);

    public static string getCurrentLanguage()
    {
        return null;
    }

    public static string getOsVersion()
    {
        return null;
    }

    public static string getPhoneModel()
    {
        return null;
    }

    public static string getAppVersion()
    {
        return null;
    }

    public static string getMacAddress()
    {
        return null;
    }
	
	/// <summary>
	/// This wrapper returns int, while the native _getMcc declared above returns string.
	/// </summary>
	public static int getMcc()
	{
		return 0;
	}	

	public static void exitGame() 
	{ 
	}
	
    public static string getUUID()
    {
        // This is the only wrapper that returns live data, and Unity supplies this identifier on
        // every platform it runs on.
        return SystemInfo.deviceUniqueIdentifier;
    }

    /// <summary>
    /// Always reports false, as does isEnableBuyEcItem.
    /// </summary>
    public static bool initInAppPurchase()
    {
        return false;
    }

    public static bool isEnableBuyEcItem()
    {
        return false;
    }

    /// <summary>
    /// Neither callback is invoked here, so a caller waiting on succeedCb or failedCb receives no
    /// response.
    /// </summary>
    public static void buyEcItemWithProductId(string productId, EventHandlerWithString succeedCb, EventHandlerWithString failedCb)
    {
    }

	/// <summary>
	/// As with the purchase call, neither callback fires and the JSON argument is ignored.
	/// </summary>
	public static void requestProductsWithDb(string productsDbJson, EventHandlerWithString succeedCb, EventHandlerWithString failedCb)
	{
		
	}

    public static void printUnityLog(string log)
    {
    }

	/// <summary>
	/// Does nothing with either argument; the private native declaration above is the only related
	/// entry point.
	/// </summary>
	static public void OpenOfficialCommunity_ios(string officialCommunityUrlStr, string officialCommunityUrlSchemeStr)
	{
		
	}
}
