/*
 * Converts a server ShopProductDef into client shop data. Each reward becomes an ItemCvData,
 * server timestamps become DateTimes through CommonFunc, and the integer set flag becomes a bool.
 */
using System;
using System.Collections.Generic;

using static Entity;


public class ShopItemCvData
{
	public int _id { get; private set; }
	public List<ItemCvData> _itemCvDataList { get; private set; }

	public string _name;
	public string _desc;

	public DateTime _beginDate;
	public DateTime _endDate;

	public int _type { get; private set; }
	public int _payType { get; private set; }
	public int _origPrice { get; private set; }
	public int _salePrice { get; private set; }
	public int _leftCnt { get; private set; }

	public string _iconSpName;

	public int _sortF { get; private set; }

	public bool _isSet { get; private set; }

	public ShopItemCvData(ShopProductDef shopProductDef)
	{
		_id = shopProductDef.id;
		_itemCvDataList = new List<ItemCvData>();
		// A null rewards list throws. Each RewardQuantity maps type, id and cnt to reward type,
		// item definition id and product count, and the current count stays zero.
		foreach (RewardQuantity rewardQuantity in shopProductDef.rewards)
		{
			_itemCvDataList.Add(
				new ItemCvData(rewardQuantity.type, rewardQuantity.id, rewardQuantity.cnt));
		}
		_name = shopProductDef.name;
		_desc = shopProductDef.desc;
		_type = shopProductDef.type;
		_payType = shopProductDef.payType;
		_origPrice = shopProductDef.origPrice;
		_salePrice = shopProductDef.salePrice;
		_beginDate = CommonFunc.ConvertServerTimeStampToDateTime(shopProductDef.beginDate);
		_endDate = CommonFunc.ConvertServerTimeStampToDateTime(shopProductDef.endDate);
		_leftCnt = shopProductDef.leftCnt;
		_iconSpName = shopProductDef.icon;
		_sortF = shopProductDef.sortF;

		// Only isSet equal to 1 counts as a set; 0 or any other value gives false.
		if(shopProductDef.isSet == 1){
			_isSet = true;
		}else{
			_isSet = false;
		}
	}
}
