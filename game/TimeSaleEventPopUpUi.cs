/*
 * Lists the current time-sale products, one row each, and shows a countdown to the sale's end that
 * refreshes every second. Activation stores the data, starts the repeating timer and builds the
 * rows. Each row gets this popup's Deactivate as its callback, so buying from any row closes the
 * popup. The cancel button asks for confirmation before closing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class TimeSaleEventPopUpUi : PopUpUiCtrl
{
	public PrefabLoader _TimeSaleContentsUiList;
	
	private TimeSaleEventPopUpUiData _timeSaleEventPopUpUiData;
	private List<GameObject> _timeSaleEventContentsUi = new List<GameObject>();
	
	public UILabel _RemainingTime;
	
	private void Awake()
	{
		AwakeUi (UiId.PopUpUi_TimeSaleEventPopUpUi);
	}
	
	public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
	{
		base.ActivateAndUpdateUi (uiData, deactivateCb);
		
		_timeSaleEventPopUpUiData = uiData as TimeSaleEventPopUpUiData;
		
		// The timer repeats with no initial delay, so the countdown label is filled at once and
		// then once per second.
		InvokeRepeating ("HandleTimeInterval", 0f, 1f);
		UpdateUi();
	}
	
	public void UpdateUi()
	{
		int lastCount = _timeSaleEventPopUpUiData._ecTimeSaleProductList.Count;
		// Rows are requested to match the product count and are initialized in list order.
		_TimeSaleContentsUiList.GetGoList(lastCount, _timeSaleEventContentsUi, null);
		for (int i = 0; i < lastCount; i++) 
		{
			// A new init data object is built on every update, tying row i to product i.
			TimeSaleEventContentsUiData timeSaleEventContentsUiData = new TimeSaleEventContentsUiData(_timeSaleEventPopUpUiData._ecTimeSaleProductList[i], Deactivate);
			GameObject go = _timeSaleEventContentsUi[i] as GameObject;
			TimeSaleEventContentsUiCtrl timeSaleEventContentsUiCtrl = go.GetComponent<TimeSaleEventContentsUiCtrl>();
			timeSaleEventContentsUiCtrl.Init(timeSaleEventContentsUiData);
			timeSaleEventContentsUiCtrl.UpdateUi();
		}
	}

	public override void Deactivate ()
	{
		base.Deactivate ();
	}
	
	private void HandleTimeInterval()
	{
		// The end time comes from the client controller, not from the popup data.
		long endTime = ClCvCommonInterface.Instance._clCtrl.GetEcTimeSaleEndTime();
		DateTime curTime = TimeMgr.GetCurServerDateTime();
		DateTime endTimeDate = CommonFunc.ConvertServerTimeStampToDateTime(endTime);
		
		TimeSpan timeSpan = TimeSpan.Zero;
		// Once the end has passed, the span stays zero, so the label shows zeros instead of
		// negative values. An end 1 day, 2 h, 3 min and 4 s away gives 1, 2, 3 and 4.
		if(endTimeDate > curTime)
		{
			timeSpan = endTimeDate.Subtract(curTime);
		}
		
		string remainTimeCapId = CapDbMgr.GetCap("remain_time_2");
		string remainTimeCap = CapDbMgr.GetCap("ranking_pvp_remain_time", timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
		string cap = CapDbMgr.GetCap("time_sale_remaining_time", remainTimeCapId, remainTimeCap);

		_RemainingTime.text = cap.ToString();
	}
	
	private void HandleClickCancelBtEvent()
	{
		List<BtData> btDataList = new List<BtData>();
		// Confirm closes this popup; cancel has no action, so only the message popup closes.
		btDataList.Add(new BtData("confirm", ()=>{Deactivate();}, true, false));
		btDataList.Add(new BtData("cancel", null, true, false));
		
		int termMin = ClCvCommonInterface.Instance._clCtrl.GetEcTimeSaleTermMin();
		string cancelDesc = CapDbMgr.GetCap("time_sale_item_cancel_desc");
		string openNextDesc = CapDbMgr.GetCap ("time_sale_popup_open_next_turn", termMin);
		
		// The cancel text and the next-turn text, which includes the term in minutes, are joined
		// with no separator.
		StringBuilder sb = new StringBuilder (1024);
		sb.Append (cancelDesc);
		sb.Append (openNextDesc);
		
		MsgPopUpUiData msgPopUpUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, 
		                                                   sb.ToString(), 
		                                                   btDataList, 
		                                                   MsgPopUpUiType.CloseByTouch, 
		                                                   null, false, 0f, false);
		CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(msgPopUpUiData));
	}
}	
