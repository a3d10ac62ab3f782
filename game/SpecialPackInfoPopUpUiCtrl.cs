/*
 * Shows a popup describing a package product: its list of rewards, a title, a description, and a
 * price read from a separate item table. The description depends on whether the sale has a time
 * window and whether it has a purchase count. ActivateAndUpdateUi stores the popup data and calls
 * UpdateUi, which fills the reward rows and then calls UpdateDescUi. The two predicate methods
 * decide which description caption is used. The buy handler starts a store purchase by product
 * code, chosen by market type, and then closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialPackInfoPopUpUiCtrl : PopUpUiCtrl
{
    public UILabel _PriceBtLb;
    public UILabel _DescLb;
    public UILabel _TitleLb;
	
	public PrefabLoader _SpecialPackInfoContentsUiPL;
	
	/// <summary>
	/// Set on each activation, and every other method reads the product from it, so they must run
	/// only after ActivateAndUpdateUi.
	/// </summary>
	private SpecialPackInfoPopUpUiData _specialPackInfoPopUpUiData;
	/// <summary>
	/// Reused across activations and handed to the prefab loader, which fills it with the row
	/// objects.
	/// </summary>
	private List<GameObject> _specialPackInfoContentsUiList = new List<GameObject>();

	public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
	{
		base.ActivateAndUpdateUi (uiData, deactivateCb);
		_specialPackInfoPopUpUiData = uiData as SpecialPackInfoPopUpUiData;
		
		UpdateUi();
	}
	
	public void UpdateUi ()
	{
		// Copies the product's rewards into a new list so that the extra first entry below doesn't
		// change the product's own collection.
		List<Entity.RewardQuantity> rewards = new List<Entity.RewardQuantity>();
		rewards.AddRange (_specialPackInfoPopUpUiData._eCPackageProduct.rewards);
		
		// An extra leading entry is built from ecOrigQuantity and placed before the product's
		// rewards. Its reason is copied from the product's first reward, so the product needs at
		// least one reward or rewards[0] throws.
		Entity.RewardQuantity rewardQuantityEC = new Entity.RewardQuantity();
		rewardQuantityEC.type = 19;
		rewardQuantityEC.id = -1;
		rewardQuantityEC.cnt =_specialPackInfoPopUpUiData._eCPackageProduct.ecOrigQuantity;
		rewardQuantityEC.reason = rewards[0].reason;
		rewards.Insert (0, rewardQuantityEC);
		
		int rewardListLength = rewards.Count;
		// Requests one row per entry, counting the inserted one. With three product rewards, four
		// rows are requested, and row i shows rewards[i], with the extra entry at row 0.
		_SpecialPackInfoContentsUiPL.GetGoList(rewardListLength, _specialPackInfoContentsUiList, null);
		for (int i = 0; i < _specialPackInfoContentsUiList.Count; i++) {
			SpecialPackInfoContentsUiCtrl ctrl = _specialPackInfoContentsUiList[i].GetComponent<SpecialPackInfoContentsUiCtrl>();
			ctrl.Init();
			ctrl.ActivateAndUpdateUi(rewards[i]);
		}

        UpdateDescUi();

		string price = string.Empty;
        // The displayed price is looked up through the product code's index in the product-id
        // table, not read from the package product.
        int id = ProductIdDbMgr.Instance.GetIndex(_specialPackInfoPopUpUiData._eCPackageProduct.productCode);
        EcItemCvData eCItemCvData = CommonFunc.FindEcItemCvDataWithIndex(id);
        price = eCItemCvData._price;

        _PriceBtLb.text = CapDbMgr.GetCap("special_pack_price", price);
	}

    private void HandleClickBuyBtEvent()
    {
        // Only these two market types are handled; for any other, no purchase starts, but the
        // popup still closes. The connecting popup is raised only on the App Store path, after the
        // purchase call is made with the shared success and failure handlers.
        if (ClientConstDataMgr.Instance._marketType == MarketType.GooglePlay)
        {
            ClientCommonFunc.GoogleBuyItem(_specialPackInfoPopUpUiData._eCPackageProduct.productCode);
        }
        else if (ClientConstDataMgr.Instance._marketType == MarketType.AppStore)
        {
            UnityToIos.buyEcItemWithProductId(_specialPackInfoPopUpUiData._eCPackageProduct.productCode,
										      CommonFunc.HandleBuyEcItemSucceed,
											  CommonFunc.HandleBuyEcItemFailed);
		  
            CvEventMgr.HandleActivateSceneConnectingPopUpUiEvent(null);
        }

        Deactivate();
    }

	private void UpdateDescUi()
	{
        string title = _specialPackInfoPopUpUiData._eCPackageProduct.name;
        this._TitleLb.text = title;

        long beginTimeServerTimeStamp = _specialPackInfoPopUpUiData._eCPackageProduct.beginTime;
        long endTimeServerTimeStamp = _specialPackInfoPopUpUiData._eCPackageProduct.endTime;
        string remainCount = this._specialPackInfoPopUpUiData._eCPackageProduct.remain.ToString();
        string totalCount = this._specialPackInfoPopUpUiData._eCPackageProduct.total.ToString();
        // Both server timestamps are converted to date-times and then passed through the nation
        // date-time helper; only their year, month and day are formatted.
        System.DateTime beginStrikerDateTime = CommonFunc.ConvertServerTimeStampToDateTime(beginTimeServerTimeStamp);
        System.DateTime beginLocalDateTime = TimeMgr.GetNationDateTime(beginStrikerDateTime);
        System.DateTime endStrikerDateTime = CommonFunc.ConvertServerTimeStampToDateTime(endTimeServerTimeStamp);
        System.DateTime endLocalDateTime = TimeMgr.GetNationDateTime(endStrikerDateTime);

        string descBeginTime = CapDbMgr.GetCap("event_quest_calendar", beginLocalDateTime.Year, beginLocalDateTime.Month, beginLocalDateTime.Day);
        string descEndTime = CapDbMgr.GetCap("event_quest_calendar", endLocalDateTime.Year, endLocalDateTime.Month, endLocalDateTime.Day);
		
		bool isRestrictedInTime = IsSpacialPackRestrictedInTime();
		bool isLimitedInNumber = IsSpacialPackLimitedInNumber();
		
		// The four captions cover every combination: both limits, time only, count only, and
		// neither. The count forms pass total before remain.
		if(isRestrictedInTime && isLimitedInNumber)
		{
            this._DescLb.text = CapDbMgr.GetCap("special_pack_desc_num", descBeginTime, descEndTime, totalCount, remainCount);
		}
		else if(isRestrictedInTime && !isLimitedInNumber)
		{
            this._DescLb.text = CapDbMgr.GetCap("special_pack_desc", descBeginTime, descEndTime);
		}
		else if(!isRestrictedInTime && isLimitedInNumber)
		{
            this._DescLb.text = CapDbMgr.GetCap("special_pack_desc_only_buy_num", totalCount, remainCount);
		}
		else
		{
            this._DescLb.text = CapDbMgr.GetCap("special_pack_desc_unrestrictedly");
		}
	}
	
	private bool IsSpacialPackRestrictedInTime()
	{
		bool restricted = false;
		
		// Counts as time-restricted only when both begin and end are positive; a zero or negative
		// value on either side gives false.
		if(_specialPackInfoPopUpUiData._eCPackageProduct.beginTime > 0 && _specialPackInfoPopUpUiData._eCPackageProduct.endTime > 0)
		{
			restricted = true;
		}
		else
		{
			restricted = false;
		}
		
		return restricted;
	}
	
	private bool IsSpacialPackLimitedInNumber()
	{
		bool limited = false;
		
		// A remain of 0 or less counts as not limited, so remain 0 selects a caption without
		// purchase counts.
		if(_specialPackInfoPopUpUiData._eCPackageProduct.remain > 0)
		{
			limited = true;
		}
		else
		{
			limited = false;
		}
		
		return limited;
	}
	
	public void HandleClickCloseBtEvent()
	{
		Deactivate();
	}
}
