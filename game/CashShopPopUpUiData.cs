/*
 * Popup data that opens the cash shop popup with delayed close off.
 */
using UnityEngine;

public class CashShopPopUpUiData : PopUpUiData
{
    #region Constructor
    public CashShopPopUpUiData(CallbackType cb = null)
        : base(UiId.PopUpUi_CashShopPopUpUi, false)
    {
    }
    #endregion
}
