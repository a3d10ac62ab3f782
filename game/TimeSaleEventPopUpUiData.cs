/*
 * Carries the time-sale products to the popup. The constructor copies them into a new list, so a
 * null argument gives an empty list and later changes to the caller's list don't reach the popup;
 * the product objects themselves are shared.
 */
using System.Collections.Generic;
using static Entity;

public class TimeSaleEventPopUpUiData : PopUpUiData
{
    public List<ECTimeSaleProduct> _ecTimeSaleProductList;
	
	public TimeSaleEventPopUpUiData(List<ECTimeSaleProduct> ecTimeSaleProductList)
	: base(UiId.PopUpUi_TimeSaleEventPopUpUi)
	{
		_ecTimeSaleProductList = new List<ECTimeSaleProduct>();
		if (ecTimeSaleProductList != null)
		{
			_ecTimeSaleProductList.AddRange (ecTimeSaleProductList);
		}
	}
}
