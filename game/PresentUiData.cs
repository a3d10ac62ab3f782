/*
 * Wraps the gift list that the present page shows and edits in place.
 */
using System.Collections.Generic;

public class PresentUiData : IUiData
{
	public List<GiftCvData> _giftBoxList;
	public PresentUiData(List<GiftCvData> giftBoxList)
	{
		_giftBoxList = giftBoxList;
	}
}
