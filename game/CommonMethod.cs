/*
 * Shared handlers for a mission or raid entry that fails for lack of energy, plus a lookup of the
 * saved login type's display caption. Both failure paths end in
 * ProcActivateNotEnoughNormalItemPopUp. It queues a "use a portion" popup when the player holds
 * portions and otherwise opens a "buy portions" popup.
 */
using System;
using static Entity;
using UnityEngine;

public static class CommonMethod
{
    public static void HandleEnterMissionFailed(System.EventArgs eventArgs, CallbackType useItemCb = null)
    {
        // eventArgs must be a ResEnterMissionEventArgs; anything else makes convEventArgs null and
        // the next line throws. Results other than NotEnoughEnergy do nothing here.
        var convEventArgs = eventArgs as ClCvEventMgr.ResEnterMissionEventArgs;
        if (convEventArgs._enterMissionType == EnterMissionResultType.NotEnoughEnergy)
        {
            // The content type comes from the mission id and goes to the popup together with the
            // portion count and the caller's use-item callback.
            Entity.ContentType contentType = ClientCommonFunc.GetContentTypeByMissionDbId(convEventArgs._missionId);
            ProcActivateNotEnoughNormalItemPopUp(convEventArgs._energyPortionCount, contentType, useItemCb);
        }
    }

    public static void ProcRaidFailedByNotEnoughEnergy (bool enoughEnergy, int itemCount, Entity.ContentType contentType)
    {
        if ( !enoughEnergy )
        {
            // This path passes Raid as the content type and no use-item callback.
            ProcActivateNotEnoughNormalItemPopUp( itemCount, Entity.ContentType.Raid, null);
        }
    }

    #region private
    private static void ProcActivateNotEnoughNormalItemPopUp(int itemCount, Entity.ContentType contentType, CallbackType useItemCb)
    {
        string energyCap = string.Empty;
        // itemCount is the number of portions held: above 0 the popup offers to use one, while 0
        // or less offers to buy, and that buy popup is sent with SendActivatePopUpEvent instead of
        // the queued event.
        if (itemCount > 0)
        {
            energyCap = CapDbMgr.GetCap("not_enough_energy_use_portion");

            PopUpUiData popUpUiData = new NotEnoughNormalItemPopUpUiData(
                    energyCap,
                    1,
                    itemCount,
                    contentType,
                    useItemCb,
                    null
             );

            CvEventMgr.SendActivateQueuedPopUpUiEvent(
                    new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData, null)
                );
        }
        else
        {
            energyCap = CapDbMgr.GetCap("not_enough_energy_buy_portion");

            PopUpUiData popUpUiData = new NotEnoughAndBuyItemPopUpUiData(
                energyCap,
                ItemUseType.Potion,
                null,
                false
            );

            CvEventMgr.SendActivatePopUpEvent(
                new CvEventMgr.ActivatePopUpEventArgs(popUpUiData)
            );
        }
    }
    #endregion
	
    /// <summary>
    /// ログインタイプを文字列にする(1:RalratiaID、3:Facebook、4:ゲスト)
    /// </summary>
    /// <returns></returns>
    public static string LoginTypeToString()
    {
        //ログインタイプを記載
        string loginType = string.Empty;
        //ログインタイプを取得
        int intLoginType = SaveMgr.LoadAccountType();
        // An account type with no matching case yields an empty string.
        switch (intLoginType)
        {
            case (int)Def.LoginType.RalratiaLogin:
                loginType = CapDbMgr.GetCap("ralratia_account");
                break;
            case (int)Def.LoginType.FacebookLogin:
                loginType = CapDbMgr.GetCap("facebook_account");
                break;
            case (int)Def.LoginType.GuestLogin:
                loginType = CapDbMgr.GetCap("kaizin_rumble_account");
                break;
            default:
                loginType = string.Empty;
                break;
        }
        return loginType;
    }
}
