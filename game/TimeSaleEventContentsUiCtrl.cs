/*
 * Fills one time-sale row from the product in its init data: quantity, original and sale prices,
 * name, discount caption and icon. It also sizes a sprite to the width of the original price
 * label. Init must be called with the data before UpdateUi or the buy handler, since both read it.
 * Buying starts a store purchase by product code, shows the connecting popup and then runs the
 * row's callback.
 */
using UnityEngine;
using static Entity;

public class TimeSaleEventContentsUiCtrl : UiCtrl
{
	public UILabel _EcQuantity;
	public UILabel _OriginalPriceLb;
	public UILabel _SalePriceLb;
	public UILabel _SaleProductNameLb;
	public UITexture _iconTx;
	public UILabel _SalePercentLb;
	public UISlicedSprite _SaleSlicedSp;
	
	private TimeSaleEventContentsUiData _timeSaleEventContentsUiInitData;
	
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		_timeSaleEventContentsUiInitData = initData as TimeSaleEventContentsUiData;
	}
	
	public void UpdateUi()
	{
        ECTimeSaleProduct eCTimeSaleProduct = _timeSaleEventContentsUiInitData._ecTimeSaleProduct;
		
		// A null product leaves the row's labels and icon as they were.
		if(eCTimeSaleProduct != null)
		{
			this._EcQuantity.text = CapDbMgr.GetCap("ecitem_ec_count", eCTimeSaleProduct.ecQuantity);
			this._OriginalPriceLb.text = eCTimeSaleProduct.origPrice;
			this._SalePriceLb.text = eCTimeSaleProduct.salePrice;
			this._SaleProductNameLb.text = eCTimeSaleProduct.name;
			this._SalePercentLb.text = CapDbMgr.GetCap("time_sale_item_sale_info", eCTimeSaleProduct.salePercent);
			
			string path = ResourcesDbMgr.GetPath(eCTimeSaleProduct.icon);
			SpriteLoader.LoadSprite(this._iconTx, path);

            SetSaleSlicedSp();
		}
	}

    private void SetSaleSlicedSp()
    {
        // The width is the label's relative width times the integer part of its x scale. A
        // relativeSize.x of 3.5 with a scale of 20.7 gives 3.5 × 20 = 70, which becomes the
        // sprite's x scale.
        Vector2 size = this._OriginalPriceLb.relativeSize;
        int scaleNum = (int)this._OriginalPriceLb.transform.localScale.x;
        float spaceWidth = (float)(size.x * scaleNum);

        Vector3 scale = new Vector3();
        scale = this._SaleSlicedSp.transform.localScale;
        scale.x = spaceWidth;
        this._SaleSlicedSp.transform.localScale = scale;
    }

    private void HandleClickBuyBtEvent()
    {
        if (ClientConstDataMgr.Instance._marketType == MarketType.GooglePlay)
        {
            ClientCommonFunc.GoogleBuyItem(_timeSaleEventContentsUiInitData._ecTimeSaleProduct.productCode);
        }
        else if (ClientConstDataMgr.Instance._marketType == MarketType.AppStore)
        {
            UnityToIos.buyEcItemWithProductId(_timeSaleEventContentsUiInitData._ecTimeSaleProduct.productCode,
										       CommonFunc.HandleBuyEcItemSucceed,
											   CommonFunc.HandleBuyEcItemFailed);
        }

        // The connecting popup is raised for every market type, including ones that make no
        // purchase call. The callback is invoked without a null check, so the row must be given
        // one; the time-sale popup passes its own Deactivate.
        CvEventMgr.HandleActivateSceneConnectingPopUpUiEvent(null);
        _timeSaleEventContentsUiInitData._cb();
    }
}
