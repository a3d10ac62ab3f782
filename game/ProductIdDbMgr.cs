/*
 * Loads the table that maps an internal index to store product ids. It resolves in both directions
 * based on the current market type, Google Play or App Store. In newDbSystem mode, Init loads
 * nothing and the list stays empty.
 */
using System.Collections.Generic;

/**
 * @brief PRODUCTID情報
 */
public class ProductIdDbData
{
	public int					id;
	public string				android;
	public string				ios;
	public string				tstore;
	
	public ProductIdDbData(){

	}

	public ProductIdDbData(int _id, string _android, string _ios, string _tstore){
		id = _id;
		android = _android;
		ios = _ios;
		tstore = _tstore;
	}

}

public class ProductIdDbMgr : DbMgr
{
	////////////////////////////////////////////////////////////

	static ProductIdDbMgr _instance;

	/**
	 * @brief 生成
	 */
	ProductIdDbMgr() : base(DbId.ProductIdDb)
{
	}

	////////////////////////////////////////////////////////////
	
	List<ProductIdDbData>		_productIdDbDataList	= new List<ProductIdDbData>();

	public static ProductIdDbMgr Instance{
		get {
			if (_instance == null){
				_instance = new ProductIdDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}
	
	/**
	 * @brief プロダクトIDのDbを初期化する
	 */
	public void Init()
	{	
		if (RbDebug.newDbSystem) {
			return;
		}
		string path = ResourcesPath.GetDbPath(_dbId);
		DbLoader<ProductIdDbData>.Load(path, _productIdDbDataList);
		
	}

	/// <summary>
	/// Returns the live list, not a copy.
	/// </summary>
	public List<ProductIdDbData> GetProductIdData(){
		return _productIdDbDataList;
	}

	public string GetProductId(int index){
		foreach (ProductIdDbData data in _productIdDbDataList) {
			// The market type is checked for each row. The tstore column is never returned, and
			// any other market type finds nothing.
			if (ClientConstDataMgr.Instance._marketType == MarketType.GooglePlay) {
				if (data.id == index){
					return data.android;
				}
			} else if (ClientConstDataMgr.Instance._marketType == MarketType.AppStore) {
				if (data.id == index){
					return data.ios;
				}
			}
		}
		
		// Returned when nothing matches, including when the list is empty or the market is neither
		// Google Play nor App Store.
		return string.Empty;
	}


	public int GetIndex(string productId){
		foreach (ProductIdDbData data in _productIdDbDataList) {
			if (ClientConstDataMgr.Instance._marketType == MarketType.GooglePlay) {
				if (data.android == productId){
					return data.id;
				}
			} else if (ClientConstDataMgr.Instance._marketType == MarketType.AppStore) {
				if (data.ios == productId){
					return data.id;
				}
			}
		}

		// -1 signals that no row matches this product id for the current market.
		return -1;
	}
}
