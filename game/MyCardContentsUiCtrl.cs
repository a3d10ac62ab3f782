/*
 * Shows the MyCard bank entry with a fixed coin icon, and on its buy button queues a shop
 * confirmation pop-up. Confirming plays a sound and opens the MyCard purchase URL; the result is
 * not handled here but by the bank tab's MyCard check on activation and on return to the
 * foreground.
 */
using UnityEngine;
using System.Collections.Generic;
using static Entity;

/// <summary>
/// Bank entry for the MyCard market, where buying happens on an external web page.
/// </summary>
public class MyCardContentsUiCtrl : UiCtrl {

    //----- 속성 -----//
    public UILabel _nameLb;
    public UITexture _iconTx;

    //----- 메서드 -----//

    void Awake()
    {

    }

    public override void Init(IUiInitData initData = null)
    {

        base.Init(initData);
        
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();
      
    }

    public void UpdateUi()
    {
        // The icon key is fixed, so UpdateUi needs no item data and can be called again at any
        // time.
        SpriteLoader.LoadSprite(_iconTx, ResourcesDbMgr.GetPath("icn_Item_coin_sMyCard"));

    }

    public void HandleClickBuyMyCardBt()
    {
        List<BtData> btDataList = new List<BtData>();
        btDataList.Add(new BtData("confirm", HandleClickConfirmBtCb));
        btDataList.Add(new BtData("cancel", HandleClickCancelBtCb));

        string message = CapDbMgr.GetCap("mycard_move_web_page");

        string capId = "popup_ec_warring_detail_android";
        string detail = CapDbMgr.GetCap(capId);

        // Uses the same detail and cancel captions as the Google Play rows, only the main message
        // differs.
        PopUpUiData popUpUiData = new ShopMsgPopUpUiData(UiId.PopUpUi_ShopMsg, message, detail, CapDbMgr.GetCap("cancel_shop_buy_ec"), btDataList);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
        
    }

    /// <summary>
    /// Runs only through the confirm button added in HandleClickBuyMyCardBt.
    /// </summary>
    public void HandleClickConfirmBtCb()
    {
        ClientViewConst._soundMgrCtrl.PlayEffectSound(ClientViewConst.ITEM_MONEY);

        // The page only opens on the MyCard market; on any other market confirming just plays the
        // sound.
        if (ClientConstDataMgr.Instance._marketType == MarketType.MyCard)
        {
            Application.OpenURL(ClientViewConst._urlData._buyMyCardUrl);
        }

    }

    void HandleClickCancelBtCb()
    {
        ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(CapDbMgr.GetCap("cancel_shop_buy_ec"));
    }
}
