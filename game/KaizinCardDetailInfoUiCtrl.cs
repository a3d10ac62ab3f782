/*
 * Shows a card's full front and its back in a popup, with a flipper component switching between
 * the two. Init wires both face controllers into the flipper. ActivateAndUpdateUi stores the popup
 * data and gives the flipper the scene to return to. UpdateUi then fills both faces, sets the
 * starting side, and fills or hides the action buttons. The supporter, training and
 * equipment-parts handlers move to other scenes for the shown card; the supporter path first
 * checks the card's lock and supporter slots.
 */
using System;

using UnityEngine;


public class KaizinCardDetailInfoUiCtrl : PopUpUiCtrl
{
    public KaizinCardFrontBackFlipper _flipper;
    public PrefabSlot _KaizinCardFullUiCtrlPs;
    public PrefabSlot _KaizinCardBackUiCtrlPs;
    private KaizinCardFullUiCtrl _KaizinCardFullUiCtrl;
    private KaizinCardBackUiCtrl _KaizinCardBackUiCtrl;

    public SimpleInfoBtCtrl[] _btCtrlList;

	public GameObject _SupporterBt;

    private KaizinCardDetailInfoUiData _data;	

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_KaizinCardDetailInfoUi);
    }

    public override void Init()
    {
        base.Init();

        // Both faces come from prefab slot instances and are handed to the flipper component on
        // this object, so Init must run before any update.
        _KaizinCardFullUiCtrl = _KaizinCardFullUiCtrlPs._go.GetComponent<KaizinCardFullUiCtrl>();
        _KaizinCardBackUiCtrl = _KaizinCardBackUiCtrlPs._go.GetComponent<KaizinCardBackUiCtrl>();
        GetComponent<KaizinCardFrontBackFlipper>()._KaizinCardFullUiCtrl = _KaizinCardFullUiCtrl;
        GetComponent<KaizinCardFrontBackFlipper>()._KaizinCardBackUiCtrl = _KaizinCardBackUiCtrl;
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _data = uiData as KaizinCardDetailInfoUiData;
        GetComponent<KaizinCardFrontBackFlipper>()._prevSceneUiId = _data._prevSceneUiId;

        Activate();
        UpdateUi();
    }

    public void UpdateUi()
    {
        // Both faces are filled on every update, whichever side is shown first.
        _KaizinCardFullUiCtrl.ActivateAndUpdateUi(_data._kaizinCardDataCv);
        _KaizinCardBackUiCtrl.ActivateAndUpdateUi(_data._kaizinCardDataCv);

        _flipper.UpdateUi(_data._kaizinCardDataCv, _data._isFrontFirst);

        // Buttons past the end of the list are hidden; with no list at all, every
        // button is hidden.
        if (_data._btDataList != null)
        {
            for(var idx = 0; idx < _btCtrlList.Length; ++idx)
            {
                var btCtrl = _btCtrlList[idx];
                if (idx < _data._btDataList.Count)
                {
                    var btData = _data._btDataList[idx];
                    // Every button gets the same callback, which only closes this popup. For
                    // example, 3 controls with 1 entry fill control 0 and hide controls 1 and 2.
                    btCtrl.UpdateUi(btData, new CallbackType(ClickSellBtCb));
                }
                else
                {
                    NGUITools.SetActive(btCtrl.gameObject, false);
                }
            }
        }
        else
        {
            for(int i=0; i<_btCtrlList.Length; ++i)
            {
                NGUITools.SetActive(_btCtrlList[i].gameObject, false);
            }
        }

		// The supporter button follows a client-wide flag rather than anything about the card.
		_SupporterBt.SetActive(ClientConstDataMgr.Instance._isSupporterContentsActive);
    }

    /// <summary>
    /// A tap on the popup runs the base popup click first, then frees unused assets if the opener
    /// asked for that.
    /// </summary>
    private void OnClick()
    {
        OnClickPopUpUi();

        if (_data._unloadUnusedAssets)
        {
            RbResources.Instance.UnloadUnusedAssets();
        }
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        Deactivate();

        if (_data._unloadUnusedAssets)
        {
            RbResources.Instance.UnloadUnusedAssets();
        }
    }

    private void ClickSellBtCb()
    {
        Deactivate();
    }

    public void HandleClickSupporterBt()
    {
        // An unlocked card goes straight to the supporter checks. A card locked as a supporter
        // first asks for confirmation, then switches to its base card. Any other lock type does
        // nothing.
        if(_data._kaizinCardDataCv._lockType == KaizinCardLockType.None)
        {
           EnterSupporterScene(_data._kaizinCardDataCv);
        }
        else if(_data._kaizinCardDataCv._lockType == KaizinCardLockType.Supporter)
        {
            string msg = CapDbMgr.GetCap("move_base_card_supporter_scene");
            MsgPopUpUiData popupUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg,
                msg,
                "confirm", new CallbackType(EnterBaseCardSupporterScene),
                "cancel", null);

            CvEventMgr.SendActivatePopUpEvent(new CvEventMgr.ActivatePopUpEventArgs(popupUiData));
        }

    }

    private void EnterBaseCardSupporterScene()
    {
        // 대표무장을 가져온다.
        KaizinCardDataCv cardDataCv = ClCvCommonInterface.Instance._clCtrl.GetSupporterBaseCard(_data._kaizinCardDataCv._no);        
        // If no base card is found, nothing happens.
        if(cardDataCv != null)  
        {
            EnterSupporterScene(cardDataCv);
        }
        else
        {
            // Card Empty    
        }

    }

    private void EnterSupporterScene(KaizinCardDataCv card)
    {
        var cardDataDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData(card._id);

        // Both checks end the path with a tap-to-close message. They also apply to a base card
        // reached through the supporter confirmation.
        if (cardDataDb.maxExtLv <= 0)
        {
            // supporter 슬롯이 없는 무장은 지원무장 신청 불가능.
            string msg = CapDbMgr.GetCap("no_supporter_slot_kaizin_card");
            ClientViewFunc.ActivateMsgPopUpUi(msg, MsgPopUpUiType.CloseByTouch, null);
            return;
        }

        if(card._lockType != KaizinCardLockType.None)
        {
            // use가 잠겨있는 무장은 지원무장 신청 불가능.
            string msg = CapDbMgr.GetCap("supporter_can_not_equip_supporter");
            ClientViewFunc.ActivateMsgPopUpUi(msg, MsgPopUpUiType.CloseByTouch, null);
            return;
        }

        // The card list is fetched from the server so that the supporter scene opens with the
        // current equip data alongside the chosen card.
        ClCvEventMgr.SendReqKaizinCardListEvent(
                new EventHandlerWithArgs((EventArgs eventArgs) => {
                    var e = eventArgs as ClCvEventMgr.ResKaizinCardListEventArgs;

                    // SupporterSceneUi 이동
                    SupporterSceneUiData popUpData = new SupporterSceneUiData(
                        card, e._kaizinCardEquipDataCvList);

                    CvEventMgr.MoveUiEventArgs moveUiEArgs = new CvEventMgr.MoveUiEventArgs(UiId.SupporterSceneUi, 
                        popUpData);
                    CvEventMgr.SendMoveUiEvent(this, moveUiEArgs);   
                }),
                null);
    }

    public void HandleClickTrainingBt()
    {
		// The training and equipment-parts handlers both move to their scenes carrying the card
		// shown here.
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardTrainingSceneUi,
			new KaizinCardTrainingSceneUiData(_data._kaizinCardDataCv)));
    }

    public void HandleClickEquipPartsBt()
    {
		CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardEquipPartsSceneUi,
			new KaizinCardEquipPartsSceneUiData(_data._kaizinCardDataCv)));
    }

    /// <summary>
    /// Test entry that runs Init itself and opens with a fixed sample card and no button list, so
    /// every action button is hidden.
    /// </summary>
    protected override void InitForTest()
    {
        base.InitForTest();

        Init();
        var data = new KaizinCardDetailInfoUiData(
            GetRootUiCtrl()._curSceneUiId, new KaizinCardDataCv(1, 11000003, false, null, 0, 0, 0, 0, false, SupporterType.None), null, false);

        ActivateAndUpdateUi(data, null);
    }
}
