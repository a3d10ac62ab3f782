/*
 * A card list item for the enhance screen; it adds only a getter for the card data its base class
 * holds.
 */
using UnityEngine;

public class KaizinCardEnhanceUi_KaizinCardItemUiCtrl : KaizinCardListItemUiCtrl
{
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}

	public KaizinCardDataCv GetKaizinCardDataCv()
	{
		return _kaizinCardDataCv;
	}
}
