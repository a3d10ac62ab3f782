/*
 * Tracks an extend-level base card and its materials. Reset clears the materials and required
 * count but keeps the base card, which only ResetBaseCard clears.
 */
using System.Collections.Generic;

public class ExtendLvSelectedCardData
{
	public KaizinCardDataCv _baseCardDataCv;
	public int _materialReqCount;
	public List<KaizinCardDataCv> _materialKaizinList = new List<KaizinCardDataCv>();

	public void Reset()
	{
		_materialKaizinList.Clear();
		_materialReqCount = 0;
	}
	
	public void ResetBaseCard()
	{
		_baseCardDataCv = null;
	}
}
