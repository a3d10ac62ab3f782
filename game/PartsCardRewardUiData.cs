/*
 * Carries the card data a parts-card reward pop-up shows, with an optional auto-close flag.
 */
using UnityEngine;

public class PartsCardRewardUiData : PopUpUiData
{
	public CardDataCv _partsCardDataCv;

	public PartsCardRewardUiData (UiId uiId, CardDataCv partsCardDataCv, bool isCloseAfterDelayTime = false) : base(uiId, isCloseAfterDelayTime) {
        _partsCardDataCv = partsCardDataCv;

    }
}
