/*
 * Serves the card list view and equipping or unequipping cards. A list request is answered at once
 * with every card and the inventory size. Equip and unequip are handed to the card manager, whose
 * completion callback sends the equipped list and then the full list.
 */
using System.Collections.Generic;

public class KaizinLabScene : Scene
{
    public KaizinLabScene(ClientLogic clientLogic) : base(clientLogic, SceneId.KaizinLabScene)
    {
    }

    public override void Init()
    {
        base.Init();
    }

    public override void InitHandler()
    {
        base.InitHandler();

        ClCvEventMgr.HandleReqKaizinCardListEvent = new EventHandlerWithArgs(HandleReqKaizinCardListEvent);
        ClCvEventMgr.HandleEquipKaizinCardEvent = new EventHandlerWithArgs(HandleEquipKaizinCardEvent);
        ClCvEventMgr.HandleUnequipKaizinCardEvent = new EventHandlerWithArgs(HandleUnequipKaizinCardEvent);
    }
    
    private void HandleReqKaizinCardListEvent(System.EventArgs eventArgs)
    {
        SendUpdateKaizinCardListEvent();
    }

    private void HandleEquipKaizinCardEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.EquipKaizinCardEventArgs args = eventArgs as ClCvEventMgr.EquipKaizinCardEventArgs;

        int slotIndex = -1;
        // A direct equip from the inventory takes the manager's free slot; -1 means none, which
        // shows a popup and equips nothing. Otherwise the slot chosen in the view is used.
        if (args._directEquipFromInventory == true)
        {
            slotIndex = _clientLogic._kaizinCardMgr.GetAvailableEquipSlot();
            if (slotIndex == -1)
            {
                ClientViewFunc.ActivateErrorPopUpUi(ClientErrorCode.NotEnoughSlot);

                return;
            }
        }
        else
        {
            slotIndex = args._equipSlotIndex;
        }

        _clientLogic._kaizinCardMgr.EquipKaizinCard(args._kaizinCardNo, slotIndex, EquipOrUnEquipKaizinCardCb);
    }

    private void HandleUnequipKaizinCardEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.UnequipKaizinCardEventArgs args = eventArgs as ClCvEventMgr.UnequipKaizinCardEventArgs;

        _clientLogic._kaizinCardMgr.UnequipKaizinCard(args._kaizinCardNo, EquipOrUnEquipKaizinCardCb);
    }
    
    /// <summary>
    /// The equipped list is sent first and the full list second, both read after the change.
    /// </summary>
    private void EquipOrUnEquipKaizinCardCb()
    {
        SendUpdateEquipKaizinCardEvent();
        SendUpdateKaizinCardListEvent();
    }

    public void SendUpdateKaizinCardListEvent()
    {
        List<KaizinCardDataCv> kaizinCardDataCvList = new List<KaizinCardDataCv>();
        _clientLogic._kaizinCardMgr.GetKaizinCardList(kaizinCardDataCvList);
        // The count sent with the list is the inventory size _kaizinInvenSize.
        int maxLvKaizinCardCount = _clientLogic._kaizinInvenSize;

        ClCvEventMgr.SendResKaizinCardListEvent(new ClCvEventMgr.ResKaizinCardListEventArgs(kaizinCardDataCvList, maxLvKaizinCardCount));
    }

    private void SendUpdateEquipKaizinCardEvent()
    {
        List<KaizinCardDataCv> kaizinCardDataCvList = new List<KaizinCardDataCv>();
        _clientLogic._kaizinCardMgr.GetEquipKaizinCardDataCvList(kaizinCardDataCvList);

        ClCvEventMgr.SendUpdateEquipKaizinCardEvent(this, new ClCvEventMgr.ResEquipKaizinCardDataEventArgs(kaizinCardDataCvList));
    }
}
