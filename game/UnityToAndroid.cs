/*
 * Static wrappers that call methods on the current Android activity from Unity. Each method logs
 * its name, returns at once when not running on Android, then reads `currentActivity` from the
 * `com.unity3d.player.UnityPlayer` Java class and calls the Java method of the same purpose with
 * the given arguments. The `using` blocks dispose both Java references after each call, so nothing
 * is held between calls. When not on Android, the string getters return an empty string,
 * `GetOSVersion` returns -1, and the void methods do nothing.
 */
using UnityEngine;
using JsonFx.Json;

public class UnityToAndroid
{
	/// <summary>
	/// The platform is read once when the class is first used. Some methods test this cached value
	/// and others read `Application.platform` each time; both give the same platform at runtime.
	/// </summary>
	private static RuntimePlatform _platform = Application.platform;
	
	/// <summary>
	/// Only the GameObject's name reaches Java, so the Java side can address that object by name
	/// later. A null listener throws here, but only on Android, because the name is read inside the
	/// platform check.
	/// </summary>
	public static void setUnityListerner( GameObject listener ){
		Debug.Log("[KaizinRumble] UnityToAndroid.setUnityListerner");
		if( _platform == RuntimePlatform.Android ){
			using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
			{
				using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
				{
					// The arguments go in an object array and are converted to Java types by
					// `AndroidJavaObject.Call`; the Java method's parameters must match in number
					// and type.
					activity.Call("setUnityListerner", new object[1] {listener.name});
				}
			}
		}
	}
	
	/// <summary>
	/// Getters like this one use the generic `Call&lt;string&gt;`, which returns the Java method's
	/// string result. The value is logged before it is returned.
	/// </summary>
	public static string getPhoneNumber(){
		Debug.Log("[KaizinRumble] UnityToAndroid.getPhoneNumber");
		string phoneNumber = string.Empty;
		if( Application.platform != RuntimePlatform.Android ){	return string.Empty; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				phoneNumber = activity.Call<string>("getPhoneNumber");
				Debug.Log("[KaizinRumble] UnityToAndroid.getPhoneNumber - phoneNumber : " + phoneNumber);
			}
		}
		return phoneNumber;
	}
	
	public static string getUUID(){
		Debug.Log("[KaizinRumble] UnityToAndroid.getUUID");
		string uuid = string.Empty;
		if( Application.platform != RuntimePlatform.Android ){	return string.Empty; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				uuid = activity.Call<string>("getUUID");
				Debug.Log("[KaizinRumble] UnityToAndroid.getUUID - uuid : " + uuid);
			}
		}
		return uuid;
	}
	
	/// <summary>
	/// Returns the constant "0" on every platform and never calls into Java.
	/// </summary>
	public static string getMacAddress(){
		Debug.Log("[KaizinRumble] UnityToAndroid.getMacAddress");
		return  "0";
	}
	
	public static string getModelName(){
		Debug.Log("[KaizinRumble] UnityToAndroid.getModelName");
		string modelName = string.Empty;
		if( Application.platform != RuntimePlatform.Android ){	return string.Empty; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				modelName = activity.Call<string>("getModelName");
				Debug.Log("[KaizinRumble] UnityToAndroid.getModelName - modelName : " + modelName);
			}
		}
		return modelName;
	}
	
	public static string getLanguage(){
		Debug.Log("[KaizinRumble] UnityToAndroid.getLanguage");
		string language = string.Empty;
		if( Application.platform != RuntimePlatform.Android ){	return string.Empty; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				language = activity.Call<string>("getLanguage");
				Debug.Log("[KaizinRumble] UnityToAndroid.getLanguage - language : " + language);
			}
		}
		return language;
	}
	
	/// <summary>
	/// `SleepModeOff` and `SleepModeOn` call Java methods with lowercase names, `sleepModeOff` and
	/// `sleepModeOn`, which differ from the C# method names.
	/// </summary>
	public static void SleepModeOff(){
		Debug.Log("[KaizinRumble] UnityToAndroid.SleepModeOff");
		if( Application.platform != RuntimePlatform.Android ){	return ; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				activity.Call("sleepModeOff");
			}
		}
	}
	
	public static void SleepModeOn(){
		Debug.Log("[KaizinRumble] UnityToAndroid.SleepModeOn");
		if( Application.platform != RuntimePlatform.Android ){	return ; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				activity.Call("sleepModeOn");
			}
		}
	}
	
	/// <summary>
	/// The bool is boxed into the argument array and passed to the Java method as a boolean.
	/// </summary>
	public static void setUserAcceptC2dm( bool isAccept ){
		Debug.Log("[KaizinRumble] UnityToAndroid.setUserAcceptC2dm");
		if( _platform == RuntimePlatform.Android ){
			using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
			{
				using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
				{
					activity.Call("setUserAcceptC2dm", new object[1] {isAccept});
				}
			}
			
		}
	}
	
	public static void  GameExit(){
		Debug.Log("[KaizinRumble] UnityToAndroid.GameExit");
		if( Application.platform != RuntimePlatform.Android ){	return ; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				activity.Call("GameExit");
			}
		}
	}
	
	public static void  RalratiaActivityExit(){
		Debug.Log("[KaizinRumble] UnityToAndroid.RalratiaActivityExit");
		if( Application.platform != RuntimePlatform.Android ){	return ; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				activity.Call("RalratiaActivityExit");
			}
		}
	}
	
	/// <summary>
	/// Passes the url, player id and auth token to the Java method `ShopInit`, in that order.
	/// </summary>
	public static void  GoogleShopInit(string url,string playerId,string auth){
		Debug.Log("[KaizinRumble] UnityToAndroid.GoogleShopInit");
		if( _platform == RuntimePlatform.Android ){
			using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
			{
				using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
				{
					activity.Call("ShopInit", new object[3] {url,playerId,auth});
				}
			}
		}
	}
	
	/// <summary>
	/// The int index is boxed and passed as a Java int, followed by the product id string, to the
	/// Java method `addSkuItemList`.
	/// </summary>
	public static void  GoogleAddSkuItemList(int index, string ProductId)
	{
		Debug.Log("[KaizinRumble] UnityToAndroid.GoogleAddSkuItemList");
		
		if( _platform == RuntimePlatform.Android ){
			using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
			{
				using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
				{
					activity.Call("addSkuItemList", new object[2] {index,ProductId});
				}
			}
		}
	}
	
	/// <summary>
	/// Takes no arguments and returns nothing here; any result must come back from the Java side by
	/// some other route.
	/// </summary>
	public static void  GoogleGetItemDetail(){
		Debug.Log("[KaizinRumble] UnityToAndroid.GoogleGetItemDetail");
		if( _platform == RuntimePlatform.Android ){
			using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
			{
				using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
				{
					activity.Call("GetItemDetail");
				}
			}
		}
	}
	/// <summary>
	/// Forwards the product id and payload to the Java method `BuyItem`; no purchase result is
	/// returned to C#.
	/// </summary>
	public static void  GoogleBuyItem(string productId,string payload){
		Debug.Log("[KaizinRumble] UnityToAndroid.GoogleBuyItem");
		if( _platform == RuntimePlatform.Android ){
			using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
			{
				using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
				{
					activity.Call("BuyItem", new object[2] {productId,payload});
				}
			}
		}
	}
	
	/// <summary>
	/// Passes the purchase information, already as a JSON string, unchanged to the Java method
	/// `Consume`.
	/// </summary>
	public static void  Consume(string jsonPurchaseInfo){
		Debug.Log("[KaizinRumble] UnityToAndroid.Consume");
		if( _platform == RuntimePlatform.Android ){
			using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
			{
				using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
				{
					activity.Call("Consume", new object[1] {jsonPurchaseInfo});
				}
			}
		}
	}
	
	/// <summary>
	/// `ClipBoardCopy`, `SendSms`, `SendEmail` and `CallWebBrowser` pass their strings straight
	/// through, and the Java method names are the same as the C# ones.
	/// </summary>
	public static void ClipBoardCopy(string str){
		Debug.Log("[KaizinRumble] UnityToAndroid.ClipBoardCopy");
		if( Application.platform != RuntimePlatform.Android ){	return ; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				activity.Call( "ClipBoardCopy",new object[1] {str});
			}
		}
			
	}
	
	public static void SendSms(string message){
		Debug.Log("[KaizinRumble] UnityToAndroid.SendSms");
		if( Application.platform != RuntimePlatform.Android ){	return ; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				activity.Call( "SendSms",new object[1] {message});
			}
		}
	}
	
	public static void SendEmail(string subject,string message){
		Debug.Log("[KaizinRumble] UnityToAndroid.SendEmail");
		if( Application.platform != RuntimePlatform.Android ){	return ; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				activity.Call( "SendEmail",new object[2] {subject,message});
			}
		}
	}
	
	public static void CallWebBrowser(string url){
		Debug.Log("[KaizinRumble] UnityToAndroid.CallWebBrowser");
		if( Application.platform != RuntimePlatform.Android ){	return ; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				activity.Call( "CallWebBrowser", new object[1] {url} );
			}
		}
	}
	
	/// <summary>
	/// The return happens inside both `using` blocks, which dispose the Java references before the
	/// value leaves the method. Off Android, the result is -1.
	/// </summary>
	public static int GetOSVersion()
	{
		Debug.Log("[KaizinRumble] UnityToAndroid.GetOSVersion");
		if( _platform == RuntimePlatform.Android ){
			using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
			{
				using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
				{
					return activity.Call<int>("GetOSVersion");
				}
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Returns whatever string the Java method `getRegId` gives, after logging it; off Android, the
	/// result is an empty string.
	/// </summary>
	public static string getRegId(){
		Debug.Log("[KaizinRumble] UnityToAndroid.getRegId");
		string regId = string.Empty;
		if( Application.platform != RuntimePlatform.Android ){	return string.Empty; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				regId = activity.Call<string>("getRegId");
				Debug.Log("[KaizinRumble] UnityToAndroid.getRegId - regId : " + regId);
			}
		}
		return regId;
	}
	
	/// <summary>
	/// The version name is a string from the Java method `getAppVersionName`; off Android, the
	/// result is an empty string.
	/// </summary>
	public static string getAppVersionName(){
		Debug.Log("[KaizinRumble] UnityToAndroid.getAppVersionName");
		string appVersion = string.Empty;
		if( Application.platform != RuntimePlatform.Android ){	return string.Empty; }
		using ( AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer") )
		{
			using ( AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity") )
			{
				appVersion = activity.Call<string>("getAppVersionName");
				Debug.Log("[KaizinRumble] UnityToAndroid.getAppVersionName - appVersion : " + appVersion);
			}
		}
		return appVersion;
	}
}
