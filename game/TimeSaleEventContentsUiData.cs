/*
 * Init data for one time-sale row: the product to show and buy, and an optional callback the row
 * runs after a buy click.
 */
using static Entity;

public class TimeSaleEventContentsUiData :IUiInitData
{
	public ECTimeSaleProduct _ecTimeSaleProduct;
	public CallbackType _cb;
	
	public TimeSaleEventContentsUiData(ECTimeSaleProduct ecTimeSaleProduct, CallbackType cb = null)
	{
		this._ecTimeSaleProduct = ecTimeSaleProduct;
		this._cb = cb;
	}
}
