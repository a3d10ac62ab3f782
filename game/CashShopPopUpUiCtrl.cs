/*
 * Cash shop popup that loads its item list in two requests. Activation first sends the Android
 * shop init request. Only on a successful reply does it request the EC item list, whose response
 * handler passes the items and products to UpdateUi. UpdateUi caches the items and fills one row
 * per item from the prefab loader, or shows a no-items message instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CashShopPopUpUiCtrl : PopUpUiCtrl
{
    public PrefabLoader _ecItemContentsUiPl;

    private List<GameObject> _ecItemContentsUiList = new List<GameObject>();

    private List<EcItemCvData> _ecItemCvDataList = new List<EcItemCvData>();

    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_CashShopPopUpUi);
    }

    #endregion

    #region Public Method

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        // CvEventMgr.SendReqAndroidShopInitEventを呼んでからReqEcItemListEventを呼ばないと、
        // PluginManager.InitShopSetting(v_data._productIdDic);にてより正確にproductIdを
        // 取得できないのでReqEcItemListEventを呼ぶ前にSendReqAndroidShopInitEventを呼ばなければならない。
        
        CvEventMgr.SendReqAndroidShopInitEvent(null, (System.EventArgs eventArgs) =>
        {
            CvEventMgr.ResAndroidShopInitEventArgs CastEventArgs
                = eventArgs as CvEventMgr.ResAndroidShopInitEventArgs;
            
            // If init fails, no item list is requested and no item rows are updated.
            if (CastEventArgs._isSuccess)
            {
                ClCvEventMgr.SendReqEcItemListEvent(new EventHandlerWithArgs(HandleResEcItemListEvent), null);
            }
        });
        
    }

    public void UpdateUi(List<EcItemCvData> ecItemCvDataList, List<Entity.EcProduct> ecProductList)
    {
        // An empty list shows the shop_ecitem_not caption as a touch-to-close message and returns
        // early, so the previously cached items and rows stay as they were.
        if (ecItemCvDataList.Count > 0)
        {
            _ecItemCvDataList.Clear();
            _ecItemCvDataList.AddRange(ecItemCvDataList);
        }
        else
        {
            ClientViewFunc.ActivateMsgPopUpUi(CapDbMgr.GetCap("shop_ecitem_not"), MsgPopUpUiType.CloseByTouch, null);
            return;
        }
        
        _ecItemContentsUiPl.GetGoList(_ecItemCvDataList.Count, _ecItemContentsUiList);
        {
            for (int i = 0; i < _ecItemContentsUiList.Count; i++)
            {
                EcItemContentsUiCtrl ecItemContentsUiCtrl = _ecItemContentsUiList[i].GetComponent<EcItemContentsUiCtrl>();

                // Rows beyond the item count are deactivated. For example, 3 items and 5 rows fill
                // rows 0 to 2, each given the full product list, and hide rows 3 and 4.
                if (i < _ecItemCvDataList.Count)
                {
                    EcItemCvData ecItemCvData = _ecItemCvDataList[i];
                    ecItemContentsUiCtrl.ActivateAndUpdateUi(ecItemCvData, ecProductList);
                }
                else
                {
                    ecItemContentsUiCtrl.Deactivate();
                }
            }
        }
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    #endregion

    #region Button event method

    public void HandleClickBackBt()
    {
        Deactivate();
    }

    #endregion

    #region Event handler method

    protected void HandleResEcItemListEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.ResEcItemListEventArgs args = eventArgs as ClCvEventMgr.ResEcItemListEventArgs;

        UpdateUi(args._ecItemCvDataList, args._ecProductList);        
    }
    #endregion
}
