/*
 * Serves the parts-card screen. List requests are answered from the parts card manager. Equip and
 * unequip requests go through that manager with one shared callback. When the manager calls back,
 * the top menu data is refreshed and the full parts card list is sent to the view again.
 */
using System.Collections.Generic;

public class PartsCardScene : Scene
{
    public PartsCardScene(ClientLogic clientLogic) : base(clientLogic, SceneId.PartsCardScene)
    {
    }

    public override void Init()
    {
        base.Init();
    }                // Scene生存直後の初期化処理

    public override void InitHandler()
    {
        base.InitHandler();

        ClCvEventMgr.HandleReqPartsCardListEvent = HandleReqPartsCardListEvent;
        ClCvEventMgr.HandleEquipPartsCardEvent = HandleEquipPartsCardEvent;
        ClCvEventMgr.HandleUnequipPartsCardEvent = HandleUnequipPartsCardEvent;
    }
    
    private void HandleReqPartsCardListEvent(System.EventArgs eventArgs)
    {
        SendUpdatePartsCardListEvent();
    }

    private void HandleEquipPartsCardEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.EquipPartsCardEventArgs args
            = eventArgs as ClCvEventMgr.EquipPartsCardEventArgs;
        
        // The manager calls EquipOrUnequipPartsCardCb when it finishes; this handler sends no
        // reply itself.
        _clientLogic._partsCardMgr.EquipPartsCard(args._partsCardNo, 
                                                  EquipOrUnequipPartsCardCb);
    }

    private void HandleUnequipPartsCardEvent(System.EventArgs eventArgs)
    {
        ClCvEventMgr.UnequipPartsCardEventArgs args
            = eventArgs as ClCvEventMgr.UnequipPartsCardEventArgs;
        
        _clientLogic._partsCardMgr.UnequipPartsCard(args._partsCardNo,
                                                    EquipOrUnequipPartsCardCb);
    }

    /// <summary>
    /// The Response argument is not read, and equip and unequip both end with the same top-menu
    /// refresh and list resend.
    /// </summary>
    private void EquipOrUnequipPartsCardCb(Response res)
    {
        _clientLogic.SendUpdateTopMenuDataCvEvent();
        SendUpdatePartsCardListEvent(); 
    }

    public void SendUpdatePartsCardListEvent()
    {
        List<PartsCardDataCv> partsCardDataCvList = new List<PartsCardDataCv>();
        _clientLogic._partsCardMgr.GetPartsCardList(partsCardDataCvList);
        ClCvEventMgr.SendResPartsCardListEvent(new ClCvEventMgr.ResPartsCardListEventArgs(partsCardDataCvList));
    }    
}
