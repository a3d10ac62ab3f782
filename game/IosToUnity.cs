/*
 * Bridges the native iOS store and push layer to the game. A shop-init event runs ShopInit, which
 * serializes every product id with its iOS product code to JSON and asks the native side to start
 * in-app purchase and fetch those products. The native side reports back through two static
 * callbacks: success caches the product JSON in the shared setting `_empireBankDetail`, and
 * failure shows a localized error message. The public one-string methods receive the device token,
 * push payloads and item details, and `Start` must run first so the shop-init handler is
 * registered.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

public class IosToUnity : MonoBehaviour
{
	/// <summary>
	/// One entry of the JSON array sent to the native store; it pairs the game's product id with
	/// the matching iOS product code taken from `ProductIdDbData.ios`.
	/// </summary>
	private class ProductIdDbDataForIos
	{
		public int id;
        public string productCode;
	}
	
	/// <summary>
	/// `DontDestroyOnLoad` keeps this object alive across scene loads so it can still receive
	/// native messages. Assigning the handler, rather than adding it, replaces any handler already
	/// registered there.
	/// </summary>
	void Start()
	{
		DontDestroyOnLoad(gameObject);
		CvEventMgr.HandleReqIosShopInitEvent = HandleReqIosShopInitEvent;
	}
	
	private void ShopInit()
	{
        List<ProductIdDbData> list = ProductIdDbMgr.Instance.GetProductIdData();
        List<ProductIdDbDataForIos> originList = new List<ProductIdDbDataForIos>();
        
        foreach(ProductIdDbData data in list)
        {
            ProductIdDbDataForIos obj = new ProductIdDbDataForIos();
            obj.id = data.id;
            obj.productCode = data.ios;
            originList.Add(obj);
        }
        
		// The JSON is built before the native init call, so it exists even when the call fails and
		// nothing is sent.
		string aJson = JsonWriter.Serialize(originList);
        bool ret = UnityToIos.initInAppPurchase();
		if(ret)
		{
			CvEventMgr.HandleActivateSceneConnectingPopUpUiEvent(null);
	        // Products are requested only while nothing is cached yet. Once
	        // `HandleRequestProductsSucceed` fills the setting, later shop inits skip the request.
	        if (string.IsNullOrEmpty(ClientViewConst._setting._empireBankDetail))
	        {
	            UnityToIos.requestProductsWithDb(aJson, HandleRequestProductsSucceed, HandleRequestProductsFailed);
	        }
		}
	}
    
	/// <summary>
	/// Native code calls these static methods directly; the attribute marks them as callbacks that
	/// native code can invoke.
	/// </summary>
	[MonoPInvokeCallback(typeof(EventHandlerWithString))]
	public static void HandleRequestProductsSucceed(string productsJson)
	{
        CvEventMgr.HandleDeactivateSceneConnectingPopUpUiEvent(null);
        ClientViewConst._setting._empireBankDetail = string.Copy(productsJson);
	}
	
	[MonoPInvokeCallback(typeof(EventHandlerWithString))]
	public static void HandleRequestProductsFailed(string error)
	{
        CvEventMgr.HandleDeactivateSceneConnectingPopUpUiEvent(null);
        // Error codes that `OnPurchasesErrorCase` does not recognise give null, so the default
        // billing message is used instead.
        string msg = OnPurchasesErrorCase(error);
        if(string.IsNullOrEmpty(msg))
        {
            msg = CapDbMgr.GetCap("billing_error_default");
        }
		ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg, null, false);   
	}
	
	void HandleReqIosShopInitEvent(EventArgs eventArgs)
	{
		ShopInit();
	}
	
    public void GetEcItemDetails(string details)
    {
        ClientViewConst._setting._empireBankDetail = details;
    }
	
    /// <summary>
    /// Turns a native error string into a localized message, or null if it is not recognised.
    /// Numeric strings map by code: 0 and 1 give the default, 2 cancel, 3 invalid, 4 block, and 400
    /// and above the server error with the code, so "404" gives `billing_server_error` with 404.
    /// 290 has its own message. Any other number, such as 5 or -1, gives null. Non-numeric strings
    /// must match one of five exact names, and the match is case-sensitive.
    /// </summary>
    public static string OnPurchasesErrorCase(string strError)
    {
        string msg = null;

        int resultCode;
        bool bParseCode = int.TryParse(strError, out resultCode);
        if(bParseCode)
        {
            if (resultCode == 0)
            {
                msg = CapDbMgr.GetCap("billing_error_default");
            }
            else if (resultCode == 2)
            {
                msg = CapDbMgr.GetCap("billing_error_cancel");
            }
            else if (resultCode == 1)
            {
                msg = CapDbMgr.GetCap("billing_error_default");
            }
            else if (resultCode == 3)
            {
                msg = CapDbMgr.GetCap("billing_error_invalid");
            }
            else if (resultCode == 4)
            {
                msg = CapDbMgr.GetCap("billing_block");
            }
            else if (resultCode >= 500)
            {
                msg = CapDbMgr.GetCap("billing_server_error", resultCode);
            }
            else if (resultCode < 500 && resultCode >= 400)
            {
                msg = CapDbMgr.GetCap("billing_server_error", resultCode);
            }
            else if (resultCode == 290)
            {
                msg = CapDbMgr.GetCap("billing_server_error_290", resultCode);
            }
        }
        else
        {
            if (strError == "IAPCracker")
            {
                msg = CapDbMgr.GetCap("billing_error_cracker");
            }
            else if (strError == "EcNotCharge")
            {
                msg = CapDbMgr.GetCap("billing_error_not_charge_ios");
            }
            else if (strError == "receiptInvalid")
            {
                msg = CapDbMgr.GetCap("billing_error_invalid");
            }
            else if (strError == "receiptTimeout")
            {
                msg = CapDbMgr.GetCap("service_is_pending");
            }
            else if (strError == "ServerConnectError")
            {
                msg = CapDbMgr.GetCap("service_is_pending");
            }
        }

        return msg;
    }

    #region Receive
    public void GetDeviceTokenIOS(string deviceToken)
    {
        SaveMgr.SaveDeviceToken(deviceToken);
    }
    
    /// <summary>
    /// A Push value of -1 is treated as enabled and saved as 1. After that, only a value of 1 lets
    /// the payload through. Only messages of type 10 raise the push event and vibrate; a null
    /// result from deserializing is ignored.
    /// </summary>
    public void PushCall(string push)
    {
        if (ClientViewConst._setupData.Push == -1)
        {
            ClientViewConst._setupData.Push = 1;
        }

        if (ClientViewConst._setupData.Push == 1)
        {
            Entity.PushMessage pushMsg = JsonReader.Deserialize<Entity.PushMessage>(push);

            if (pushMsg != null)
            {
                if (pushMsg.type == 10)
                {
                    CvEventMgr.SendPushEvent(this, new CvEventMgr.PushEventArgs(pushMsg.msg));
                    ClientViewFunc.Vibrate();
                }
            }
        } 
    }

    void UnLoadAsset()
    {
        RbResources.Instance.UnloadUnusedAssets();
    }

    void OnApllicationQuit()
    {
        Application.Quit();
    }

    /// <summary>
    /// The error string is ignored; the app quits in every case.
    /// </summary>
    public void GoExitRalratia(string strError)
    {
        Application.Quit();
    }
    #endregion
}
