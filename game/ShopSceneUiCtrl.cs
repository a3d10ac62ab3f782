/*
 * Top scene controller for the shop, hosting the item tab and the EC tab. Activate requests the
 * Android EC item list and deactivates every child UI. ActivateAndUpdateAfterMove then picks the
 * starting tab from ShopSceneUiData, or the item tab when the data is null, and checks the
 * matching menu box. It also shows markers for item and EC shop events and fills the resources
 * bar, which the update-resources event refreshes later. Child data passed in with the scene goes
 * to the first tab opened and is then cleared.
 */
using System;
using UnityEngine;


public class ShopSceneUiCtrl : SceneUiCtrl
{
    GameObject m_GVListener;

    //----- 속성 -----//
    public ShopMenuUiCtrl _shopMenuUiCtrl;
    public GameObject _itemShopEventSp;
    public GameObject _ecShopEventSp;
    public UILabel _ecLb;
    public UILabel _moneyLb;


    //----- 필드 -----//
    int _currentMenuIndex = -1;
    private bool isItemListNull = false;
    ShopSceneUiData _shopSceneUiData;


    //----- 메서드 -----//
    void Awake()
    {
        AwakeUi(UiId.ShopSceneUi);
    }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        CvEventMgr.HandleUpdateResourcesBarUiEvent = HandleUpdateResourcesBarUi;
    }

    public override void Uninit()
    {
        base.Uninit();
    }

    public override void Activate()
    {
        base.Activate();

        // Requests the Android EC item list each time the scene activates.
        ClientCommonFunc.GetAndroidEmireBankItemList();
        m_GVListener = GameObject.Find("AndroidToUnity");

        foreach (UiCtrl uiCtrl in _uiCtrlDic.Values)
        {
            uiCtrl.Deactivate();
        }
    }

    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);

        UiId currentChildUiId = UiId.InvalidId;
        if (uiData != null) {
            _shopSceneUiData = uiData as ShopSceneUiData;
            currentChildUiId = _shopSceneUiData._initChildUiId;
        }
        else {
            currentChildUiId = UiId.Shop_ItemUi;
        }

        switch (currentChildUiId) {
            case UiId.Shop_ItemUi:
                _currentMenuIndex = 0;
                break;
            case UiId.Shop_EmpireBankUi:
                _currentMenuIndex = 1;
                break;
        }

        _shopMenuUiCtrl.SetChecked(_currentMenuIndex);

        // The same flag is reused for the EC shop event marker below.
        bool isShowItemShopEvent = false;
        if (ClCvCommonInterface.Instance._clCtrl.IsItemShopEvent())
        {
            isShowItemShopEvent = true;
        }

        _itemShopEventSp.SetActive(isShowItemShopEvent);

        isShowItemShopEvent = false;
        if (ClCvCommonInterface.Instance._clCtrl.IsEcShopEvent())
        {
            isShowItemShopEvent = true;
        }

        _ecShopEventSp.SetActive(isShowItemShopEvent);

        UpdateResourcesBar();
    }

    public void UpdateResourcesBar()
    {
        _ecLb.text = ClCvCommonInterface.Instance._clCtrl.GetEc().ToString();
        _moneyLb.text = ClCvCommonInterface.Instance._clCtrl.GetMoney().ToString();



    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    protected override void UpdateUiPerTick()
    {
        base.UpdateUiPerTick();
    }

    public override void Reset()
    {
        base.Reset();
    }

    private void HandleUpdateResourcesBarUi(EventArgs eventArgs)
    {
        UpdateResourcesBar();
    }

    public void HandleClickMenuBtEvent(int menuIndex)
    {
        UiId childUiId = UiId.InvalidId;
        IUiData childUiData = null;

        // Pending child data is handed over once and then cleared, so later tab switches open the
        // child with null data.
        switch (menuIndex) {
            case 0:
                childUiId = UiId.Shop_ItemUi;
                if (_shopSceneUiData != null) {
                    childUiData = _shopSceneUiData._childUiData;
                    _shopSceneUiData._childUiData = null;
                }
                break;
            case 1:
                childUiId = UiId.Shop_EmpireBankUi;
                if (_shopSceneUiData != null) {
                    childUiData = _shopSceneUiData._childUiData;
                    _shopSceneUiData._childUiData = null;
                }
                break;
        }

        MoveUi(childUiId, childUiData);
    }
}
