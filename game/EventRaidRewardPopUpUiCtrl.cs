/*
 * Fills a reward popup from the data given on activation. ActivateAndUpdateUi stores that data and
 * passes it to UpdateUi, which feeds each reward list that is present to its own list control. The
 * confirm button and the close button both just deactivate the popup.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Raid reward popup listing kaizin cards, parts cards and normal items.
/// </summary>
public class EventRaidRewardPopUpUiCtrl : PopUpUiCtrl
{
    public AcquiredKaizinCardListCtrl _acquiredKaizinCardListCtrl;
    public AcquiredPartsCardListCtrl _acquiredPartsCardListCtrl;
    public AcquiredNormalItemListCtrl _acquiredNormalItemListCtrl;

    EventRaidRewardPopUpUiData _uiData;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_EventRaidRewardPopUpUi);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _uiData = uiData as EventRaidRewardPopUpUiData;
        UpdateUi(_uiData);        
    }

    public void UpdateUi(EventRaidRewardPopUpUiData uiData)
    {
        // Null reward data or a null list leaves that list showing what it held before.
        if (uiData._raidRewardCvData != null)
        {
            if (uiData._raidRewardCvData._kaizinCardIdList != null)
            {
                _acquiredKaizinCardListCtrl.UpdateUi(uiData._raidRewardCvData._kaizinCardIdList);
            }
            if (uiData._raidRewardCvData._partsCardIdList != null)
            {
                _acquiredPartsCardListCtrl.UpdateUi(uiData._raidRewardCvData._partsCardIdList);
            }
            if (uiData._raidRewardCvData._normalItemList != null)
            {
                // A new list is built on each update, so ids from an earlier reward never carry
                // over.
                List<int> normalItemIdList = new List<int>();
                // Only item ids are passed on; stack amounts are not shown.
                foreach (Entity.ItemStackChanged itemStackChanged in uiData._raidRewardCvData._normalItemList)
                {
                    normalItemIdList.Add(itemStackChanged.itemId);
                }
                _acquiredNormalItemListCtrl.UpdateUi(normalItemIdList);
            }            
        }
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    public void HandleClickConfirmBtEvent()
    {
        Deactivate();
    }

    public void HandleClickCloseBt()
    {
        Deactivate();
    }

    /// <summary>
    /// Calls Init and Activate directly instead of ActivateAndUpdateUi, so no reward data is stored
    /// on this path.
    /// </summary>
    protected override void InitForTest()
    {
        Init();
        Activate();
    }
}
