/*
 * Converts between server millisecond timestamps and DateTime, maps shop payment types to item
 * ids, and handles native purchase callbacks and analytics events. On a successful purchase it
 * hides the connecting popup, parses the receipt JSON, and finds the item by index in the settings
 * JSON. It then sends a server purchase check whose response shows the success message. On a
 * failure it hides the same popup and shows a mapped or default error.
 */
using System;
using JsonFx.Json;
using static CommonDefine;

public static class CommonFunc
{
	public static DateTime ConvertServerTimeStampToDateTime(long timeStamp)
	{
		DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);

		// Dividing by 1000.0 keeps the fraction, so 1500 becomes AddSeconds(1.5), which is 1.5
		// seconds past the epoch.
		dateTime = dateTime.AddSeconds(timeStamp / 1000.0);

		return dateTime;
	}

	public static long ConvertDateTimeToServerTimeStamp(DateTime dateTime)
	{
		DateTime epoch = new DateTime (1970, 1, 1, 0, 0, 0, 0);
		TimeSpan timeSpan = dateTime.Subtract (epoch);
		// The cast truncates toward zero, so a sub-millisecond remainder is dropped: 1.9 ms past
		// the epoch gives 1.
		long timestamp = (long)timeSpan.TotalMilliseconds;
		return timestamp;
	}

	public static int ShopPaymentTypeToNormalItemId(int shopPaymentType)
	{
		// Any payment type without a case below returns -1.
		int normalItemId = -1;
		switch (shopPaymentType)
		{
		case ShopPaymentType.SpiritStone:
			normalItemId = (int)NormalItemId.SpiritStone;
			break;

		case ShopPaymentType.EmpireCoin:
			normalItemId = (int)NormalItemId.EmpireCoin;
			break;

		case ShopPaymentType.PremiumGachaTicket:
			normalItemId = (int)NormalItemId.PremiumGachaTicket;
			break;

		case ShopPaymentType.EventGachaTicket:
			normalItemId = (int)NormalItemId.EventGachaTicket;
			break;

		case ShopPaymentType.KaizingGachaTicket:
			normalItemId = (int)NormalItemId.KaizinGachaTicket;
			break;
		}

		return normalItemId;
	}

	/// <summary>
	/// The attribute lets Mono AOT builds call this static method back from native code through the
	/// EventHandlerWithString delegate type.
	/// </summary>
	[AOT.MonoPInvokeCallback(typeof(EventHandlerWithString))]
	public static void HandleBuyEcItemSucceed(string jsonInfo)
	{
		CvEventMgr.HandleDeactivateSceneConnectingPopUpUiEvent.Invoke(null);
		BuyEcItemIosReceiptData ecItemRetInfo = JsonFx.Json.JsonReader.Deserialize<BuyEcItemIosReceiptData>(jsonInfo);
		EcItemCvData ecItemCvData = FindEcItemCvDataWithIndex(ecItemRetInfo._index);

		ClCvEventMgr.ReqCheckPurchaseArgsIphone reqCheckPurchaseArgs = new ClCvEventMgr.ReqCheckPurchaseArgsIphone(ecItemRetInfo._receipt, ecItemCvData);
		ClCvEventMgr.SendReqCheckPurchaseEvent(reqCheckPurchaseArgs, (eventArgs =>
		{
			string msg = CapDbMgr.GetCap("billing_success");
			ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
		}));
	}

	[AOT.MonoPInvokeCallback(typeof(EventHandlerWithString))]
	public static void HandleBuyEcItemFailed(string error)
	{
		CvEventMgr.HandleDeactivateSceneConnectingPopUpUiEvent.Invoke(null);
		// A null or empty mapped message falls back to the default billing error caption.
		string msg = IosToUnity.OnPurchasesErrorCase(error);
		if (string.IsNullOrEmpty(msg))
		{
			msg = CapDbMgr.GetCap("billing_error_default");
		}
		ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
	}

	public static EcItemCvData FindEcItemCvDataWithIndex(int index)
	{
		EcItemCvData returnCvData = null;

		// The whole list is parsed from the settings string on every call. The first entry with a
		// matching _index wins, and null is returned when none matches.
		EcItemCvData[] ecItemCvDataList = JsonReader.Deserialize<EcItemCvData[]>(ClientViewConst._setting._empireBankDetail);

		foreach (EcItemCvData cvData in ecItemCvDataList)
		{
			if (cvData._index == index)
			{
				returnCvData = cvData;
				break;
			}
		}

		return returnCvData;
	}

	/// <summary>
	/// AdStoreアプリイベント計測、通常イベントを送信する（帝王アイテム消費）
	/// </summary>
	public static void SendAdStoreAppTrackingUseEcEvent()
	{
		AsatPlugin.Event (ClientViewConst._data.EventKeyUseEC, ClientViewConst._data.NumberOfEventTimes);
	}

	/// <summary>
	/// AdStoreアプリイベント計測、通常イベントを送信する（魔石消費）
	/// </summary>
	public static void SendAdStoreAppTrackingUseMoneyEvent()
	{
		AsatPlugin.Event (ClientViewConst._data.EventKeyUseMoney, ClientViewConst._data.NumberOfEventTimes);
	}
}
