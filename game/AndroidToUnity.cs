/*
 * Handles callbacks from the native Android side: app pause and resume audio, push notifications,
 * Facebook post results and the Google in-app billing flow. Start registers the scene object named
 * "AndroidToUnity" with UnityToAndroid as the listener and hooks the shop-init request event.
 * Awake keeps the object across scene loads. Billing runs in this order: ShopInit shows a
 * connecting popup and asks the native side to initialise the shop, which replies through
 * ShopInitSuccess or ShopInitFail. A purchase then arrives at CheckPurchase and goes to the server
 * for checking, and HandleResCheckPurchaseEvent routes the result to BillingSuccess or
 * BillingFail, which turn codes into captions through OnPurchasesErrorCase.
 */
using UnityEngine;
using static Entity;

public class AndroidToUnity : MonoBehaviour {
	private GameObject m_GVListener;

	void Start () {
		Debug.Log ("[KaizinRumble] AndroidToUnity.Start");

		// The listener is looked up by object name, so the scene object must be named
		// "AndroidToUnity" for UnityToAndroid to get a non-null object.
		this.m_GVListener = GameObject.Find("AndroidToUnity");
		UnityToAndroid.setUnityListerner(this.m_GVListener);

		// Plain assignment replaces any handler set earlier, so shop-init requests raised
		// elsewhere now lead to ShopInit.
		CvEventMgr.HandleReqAndroidShopInitEvent = HandleReqAndroidShopInitEvent;
	}

	void Awake()
	{
		// Keeps the registered listener object alive when scenes change.
		DontDestroyOnLoad( gameObject );
	}
	void Update () {

	}

	private void RalratiaLiveOnEvent(string arg)
	{

	}

	private void onGamepause()
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.onGamepause");
		// Both the global audio pause and the BGM pause are undone only by onReStart with
		// "UnLock".
		AudioListener.pause = true;
		ClientViewConst._soundMgrCtrl.PauseBgm();
	}
	private void onReStart(string arg)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.onReStart");
		// "Lock" and any other value leave audio paused. Only "UnLock" resumes audio and raises
		// the foreground event.
		if(arg == "Lock")
		{
		}
		else if(arg == "UnLock")
		{
			AudioListener.pause = false;
			ClientViewConst._soundMgrCtrl.PlayBgm();
            CvEventMgr.SendApplicationForegroundEvent(null);
		}
	}

	//Push 
	void PushCall(string arg)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.PushCall");

        // A setting of -1 is switched to 1 before the check, so it acts as enabled. Any value
        // other than 1 drops the message.
        if (ClientViewConst._setupData.Push == -1) {
            ClientViewConst._setupData.Push = 1;
        }
        if (ClientViewConst._setupData.Push == 1) {
            PushMessage message =((PushMessage)JsonFx.Json.JsonReader.Deserialize(arg,typeof(PushMessage)));
            // Only messages of type 10 are shown and vibrate. Text that deserialises to null is
            // ignored.
            if(message != null && message.type == 10)
            {
                CvEventMgr.SendPushEvent(this,new CvEventMgr.PushEventArgs(message.msg));
                ClientViewFunc.Vibrate();
            }
        }
	}

	//goto facebook
	void FacebookPostSuccess(string arg)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.FacebookPostSuccess");
		string message = CapDbMgr.GetCap("facebook_post_success");
		ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(message, null);
	}

	void FacebookPostFail(string arg)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.FacebookPostFail");
		string message = CapDbMgr.GetCap("facebook_post_fail");
		ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(message, null);
	}

	//google

	void CheckPurchase(string arg)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.CheckPurchase");
		Purchase purchase = ((Purchase)JsonFx.Json.JsonReader.Deserialize(arg, typeof(Purchase)));

		if(purchase != null)
		{
			Debug.Log ("[KaizinRumble] purchase.itemType : " + purchase.itemType);
			Debug.Log ("[KaizinRumble] purchase.signature : " + purchase.signature);
			Debug.Log ("[KaizinRumble] purchase.purchaseData : " + purchase.purchaseData); // json
			Debug.Log ("[KaizinRumble] purchase.productId : " + purchase.productId);

			// The store product id is mapped to an index and then to item data, and these are sent
			// with the raw JSON. The server's answer comes back to HandleResCheckPurchaseEvent.
			int res_idx = ProductIdDbMgr.Instance.GetIndex(purchase.productId);

			EcItemCvData item = CommonFunc.FindEcItemCvDataWithIndex(res_idx);

			ClCvEventMgr.SendReqCheckPurchaseEvent(new ClCvEventMgr.ReqCheckPurchaseArgsAndroid(purchase, arg, item), HandleResCheckPurchaseEvent);
		}
	}

	//구매 성공
	void BillingSuccess(string arg)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.BillingSuccess");

		// Closes the connecting popup shown by ShopInit.
		CvEventMgr.HandleDeactivateSceneConnectingPopUpUiEvent(null);
		// The argument is the ecResult value. For example, "0" only closes the popup, while "5"
		// shows the success caption and passes 5 to UpdateEc.
		if(int.Parse(arg)> 0)
		{
			string message = CapDbMgr.GetCap("billing_success");
			ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(message, null);

			ClCvCommonInterface.Instance._clCtrl._clientLogic._player.UpdateEc(int.Parse(arg));
			// Which UI gets refreshed depends on the current scene, and any scene other than the
			// shop or home refreshes the top menu.
			if(ClCvCommonInterface._rootUiCtrl._curSceneUiId == UiId.ShopSceneUi)
			{
				CvEventMgr.SendUpdateResourcesBarUiEvent(null);
				CvEventMgr.SendShopEmpireBankUiUpdateEvent(null);
			}
			else if(ClCvCommonInterface._rootUiCtrl._curSceneUiId == UiId.HomeUi)
			{
				CvEventMgr.SendUpdateSpecialPackHomeIconBtEvent(null);
			}
			else
			{
				CvEventMgr.SendUpdateTopMenuUiEvent(null);
			}
		}
	}

	//구매 실패
	void BillingFail(string arg)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.BillingFail");

		CvEventMgr.HandleDeactivateSceneConnectingPopUpUiEvent(null);
		string m = this.OnPurchasesErrorCase(arg);

		// Codes with no caption, such as "200", show no popup.
		if(string.IsNullOrEmpty(m))
		{
			return;
		}

		ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(m, null);
	}

	//소도구 상점 리스트 받기
	void ShopInit()
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.ShopInit");
		long id = ClCvCommonInterface.Instance._clCtrl.GetPlayerId();
		CvEventMgr.HandleActivateSceneConnectingPopUpUiEvent(null);
		UnityToAndroid.GoogleShopInit(ClientViewConst._setting._billingServerUrl, id.ToString(), ClientResource.GetAuthKey());
	}

	//아이템 detail 받기
	void GetItemDetail(string arg)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.GetItemDetail : " + arg); 
		ClientViewConst._setting._empireBankDetail = arg;
	}

	//소도구 상점 리스트 받기 fail
	void ShopInitFail(string arg)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.ShopInitFail");

		CvEventMgr.HandleDeactivateSceneConnectingPopUpUiEvent(null);
		string m = this.OnPurchasesErrorCase(arg);

		if(!string.IsNullOrEmpty(m))
		{
			ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(m, null);
		}

        // The failure result is always sent, whether or not a caption was shown.
        CvEventMgr.SendResAndroidShopInitEvent(new CvEventMgr.ResAndroidShopInitEventArgs(false));
	}

	//소도구 상점 리스트 받기 success
	void ShopInitSuccess(string arg)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.ShopInitSuccess");

		// SKUs are registered and details requested only while no details are stored.
		// GetItemDetail fills the field later, so repeated inits skip this step.
		if(ClientViewConst._setting._empireBankDetail.Equals(string.Empty))
		{
			System.Collections.Generic.List<ProductIdDbData> _listProductIdDbData = new System.Collections.Generic.List<ProductIdDbData>();
			_listProductIdDbData = ProductIdDbMgr.Instance.GetProductIdData();

			foreach(ProductIdDbData data in _listProductIdDbData)
			{
				UnityToAndroid.GoogleAddSkuItemList(data.id, data.android ); //안드로이드
			}
			UnityToAndroid.GoogleGetItemDetail();
		}

		// The popup is closed and the success result sent even while details are still pending.
		CvEventMgr.HandleDeactivateSceneConnectingPopUpUiEvent(null);

        CvEventMgr.SendResAndroidShopInitEvent(new CvEventMgr.ResAndroidShopInitEventArgs(true));

		//google, apple success시 Top 메뉴 UI 업데이트
		CvEventMgr.SendUpdateTopMenuUiEvent(null);
	}

	//구매 에러 리스닝
	void IabError(string arg)
	{
		int	error_num = 0;
		// int 형으로 변환
		if (int.TryParse(arg, out error_num))
		{
			string message = CapDbMgr.GetCap("iab_error", error_num);
			ClientViewFunc.ActivateMsgPopUpUi(message, MsgPopUpUiType.CloseByTouch, null);
		}
	}

	void GameExit(string arg)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.GameExit");
		UnityToAndroid.RalratiaActivityExit();
	}

	void HandleReqAndroidShopInitEvent(System.EventArgs eventArgs)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.HandleReqAndroidShopInitEvent");
		ShopInit();
	}

	public string OnPurchasesErrorCase(string strError)
	{
		Debug.Log ("[KaizinRumble] AndroidToUnity.OnPurchasesErrorCase");
		string message = null;
		int	n = 0;
		if (int.TryParse(strError, out n))
		{
			// Numbers of 400 or more use one caption with the number, 290 has its own caption, and
			// other numbers such as 200 return null.
			if (n >= 500)
			{
                message = CapDbMgr.GetCap("billing_server_error", n);
			}
			else if (n < 500 && n >= 400)
			{
                message = CapDbMgr.GetCap("billing_server_error",n);
			}
			else if (n == 290)
			{
                message = CapDbMgr.GetCap("billing_server_error_290",n);
			}
		}
		else if (strError == "EcNotCharge")
		{
            message = CapDbMgr.GetCap("billing_error_not_charge_android");
		}
		else if (strError == "receiptInvalid")
		{
            message = CapDbMgr.GetCap("billing_error_invalid");
		}
		else if (strError == "receiptTimeout")
		{
            message = CapDbMgr.GetCap("service_is_pending");
		}
		else if (strError == "ServerConnectError")
		{
            message = CapDbMgr.GetCap("service_is_pending");
		}
		else if (strError == "billingError")
		{
            message = CapDbMgr.GetCap("billing_error_default");
		}
        else if (strError == "shopinitFail")
		{
            message = CapDbMgr.GetCap("billing_error_init_fail");
		}
        else if(strError == "billingCancel")
        {
            message = CapDbMgr.GetCap("billing_error_cancel");
        }
		// Returns null when nothing matched, and the callers skip the popup on an empty result.
		return message;
	}
	
	void HandleResCheckPurchaseEvent(System.EventArgs eventArgs)
	{
		Debug.Log("[KaizinRumble] AndroidToUnity.HandleResCheckPurchaseEvent");
		
		// Expects the ResCheckPurchaseArgs sent back for a request made in CheckPurchase.
		ClCvEventMgr.ResCheckPurchaseArgs arg = eventArgs as ClCvEventMgr.ResCheckPurchaseArgs;
		
		string android_strError = string.Empty;
		
		
		int error = arg._result.error;
		
		Debug.Log("[KaizinRumble] AndroidToUnity.HandleResCheckPurchaseEvent error: " + error);
		
		switch(error) 
		{
		case 0 :
			// The success popup and the balance update run before the purchase JSON is passed to
			// Consume.
			BillingSuccess( arg._result.ecResult.ToString() );
			//구매 성공시 소모성 아이템 리스트에 추가
			UnityToAndroid.Consume(arg._jsonPurchaseInfo);
			break;
		// Codes 1 to 3 map to fixed failure strings, and any other non-zero code is treated like
		// 2.
		case 1 :
			BillingFail("receiptInvalid");
			break;
		case 2 :
			BillingFail("billingError");
			break;
		case 3 :
			BillingFail("EcNotCharge");
			break;
		default :
			BillingFail("billingError");
			break;
		}
		
	}

}
