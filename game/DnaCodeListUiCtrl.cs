/*
 * Shows the DNA codes of one DNA set in a row of Inspector-assigned slots. Init collects a
 * controller from each slot. ActivateAndUpdateUi stores the player's DNA data and reads the saved
 * active set id, and UpdateUi then fills each slot with that set's code counts. When a set entry
 * is clicked, the handler switches to the set id carried by the event. An update-DNA-code event
 * re-requests the DNA data and redraws the same set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DnaCodeListUiCtrl : UiCtrl
{
    // Inspector向け.
    public PrefabSlot[] _DnaCodeContentsUiPsList;

    /// <summary>
    /// Latest DNA data. It is replaced whenever the response to the update-DNA-code request
    /// arrives.
    /// </summary>
    private DnaCvData _dnaCvData;
    /// <summary>
    /// Set whose codes are shown. -1 means no set, and then every slot is deactivated.
    /// </summary>
    private int _dnaSetDbId;

    // コンポーネント.
    private List<DnaCodeContentsUiCtrl> _DnaCodeContentsUiCtrlList = new List<DnaCodeContentsUiCtrl>();

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        // Slots keep the Inspector array order, and UpdateUi pairs slot i with the i-th code id of
        // the set.
        for (int index = 0; index < _DnaCodeContentsUiPsList.Length; index++)
        {
            var DnaCodeContentsUiPs = _DnaCodeContentsUiPsList[index];
            var dnaCodeContentsUiCtrl = DnaCodeContentsUiPs._go.GetComponent<DnaCodeContentsUiCtrl>();
            _DnaCodeContentsUiCtrlList.Add(dnaCodeContentsUiCtrl);
        }
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        CvEventMgr.HandleClickDnaSetEvent += HandleClickDnaSetEvent;
        CvEventMgr.HandleUpdateDnaCodeEvent = HandleUpdateDnaCodeEvent;
    }

    /// <summary>
    /// 終了処理.
    /// </summary>
    public override void Uninit()
    {
        base.Uninit();
    }

    protected override void UninitEventHandler()
    {
        base.UninitEventHandler();

        CvEventMgr.HandleClickDnaSetEvent -= HandleClickDnaSetEvent;
    }

    public void ActivateAndUpdateUi(DnaCvData dnaCvData)
    {
        _dnaCvData = dnaCvData;
        // This is the saved active set, the value DnaSetListUiCtrl writes whenever a set is
        // selected there.
        _dnaSetDbId = ClCvCommonInterface.Instance._clCtrl.GetActivateDnaSetDbId();
        Activate();
        UpdateUi(_dnaCvData, _dnaSetDbId);
    }

    public void UpdateUi(DnaCvData dnaCvData, int dnaSetDbId)
    {
        DnaSetDbData dnaSetDbData = null;
        // With -1 the lookup is skipped and dnaSetDbData stays null, so the loop below deactivates
        // all slots.
        if (dnaSetDbId != -1)
        {
            dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbData(dnaSetDbId);
        }

        for (int index = 0; index < _DnaCodeContentsUiCtrlList.Count; index++)
        {
            var dnaCodeContentsUiCtrl = _DnaCodeContentsUiCtrlList[index];
            // Slots past the set's code list are hidden. For example, a set with 3 code ids and 5
            // slots shows slots 0 to 2 and deactivates slots 3 and 4.
            if (dnaSetDbData != null && index < dnaSetDbData.dnaCodeDbIdList.Count)
            {
                int dnaCodeDbId = dnaSetDbData.dnaCodeDbIdList[index];
                int dnaCodeCount = 0;
                int trapCount = 0;
                DnaCodeCvData data = dnaCvData.GetDnaCodeCvData(dnaSetDbId, dnaCodeDbId);
                // A code the player has no record for is still shown, with both counts left at 0.
                if (data != null)
                {
                    dnaCodeCount = data._dnaCodeCount;
                    trapCount = data._trapCount;
                }
                
                DnaCodeCvData dnaCodeCvData = new DnaCodeCvData()
                {
                    _dnaSetDbId = dnaSetDbId,
                    _dnaCodeDbId = dnaCodeDbId,
                    _dnaCodeCount = dnaCodeCount,
                    _trapCount = trapCount
                };

                dnaCodeContentsUiCtrl.ActivateAndUpdateUi(dnaCodeCvData);
            }
            else
            {
                dnaCodeContentsUiCtrl.Deactivate();
            }
        }
    }

    //---------------------------------------------------------------------
    // Eventハンドラ.
    //---------------------------------------------------------------------
    private void HandleClickDnaSetEvent(object eventSender, EventArgs eventArgs)
    {
        var e = eventArgs as CvEventMgr.ClickDnaSetEventArgs;
        // The set id comes from the event, not from the saved value, so this redraw does not
        // depend on whether DnaSetListUiCtrl has already handled the same click.
        _dnaSetDbId = e._dnaSetDbId;
        UpdateUi(_dnaCvData, _dnaSetDbId);
    }

    private void HandleUpdateDnaCodeEvent(EventArgs eventArgs)
    {
        // The redraw waits for the response. It uses whatever _dnaSetDbId holds when the response
        // arrives.
        ClCvEventMgr.SendReqDnaSetEvent(null, (System.EventArgs resEventArgs) => 
        {
            var e = resEventArgs as ClCvEventMgr.ResDnaSetEventArgs;
            _dnaCvData = e._dnaCvData;

            UpdateUi(_dnaCvData, _dnaSetDbId);
        });
    }
}
