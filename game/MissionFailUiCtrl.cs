/*
 * Shows the popup that appears after a mission fails and lets the player revive by spending
 * energy. Activation stores the popup data, requests the current energy and mission id through the
 * client event manager, and fills the labels from caption lookups and the client controller. The
 * revive button sends a resurrect request whose response closes the popup. On success it resets
 * the slot machine to spin-ready and sends a consume-energy event; when energy is short it queues
 * a potion popup or a plain message instead. Cancel closes the popup and sends the mission-fail
 * confirm event directly.
 */
using UnityEngine;
using static Entity;

/// <summary>
/// Failure popup offering a revive paid with energy, showing the energy needed and the energy held.
/// </summary>
public class MissionFailUiCtrl : PopUpUiCtrl
{
    public UILabel _consumeEcBtLb;
    public UILabel _consumeEcDescLb;
    public UILabel _requiredEcTitleLb;
    public UILabel _requiredEcLb;
    public UILabel _curEcTitleLb;
    public UILabel _curEcLb;
    public UILabel _confirmBtLb;
    public UILabel _confirmCautionLb;
    /// <summary>
    /// Written only by the info response callback in ActivateAndUpdateUi; _missionId feeds the
    /// required-energy lookup and the content type check.
    /// </summary>
    private int _curEnergy;
    private int _missionId;

    /// <summary>
    /// Result of an `as` cast, so it is null when the activation data is another PopUpUiData type;
    /// its mission level and mission UI controller are read later.
    /// </summary>
    MissionFailUiData _uiData;


    // 順序として派生UiCtrlからbase.Init()実行なので、Init等を使用せずここで設定
    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_MissionFail); // ここでUi_Idセット Awake使用理由などは、ClientViewCommonFunc.Ui_Id.csの該当メソッド参照
    }


    public override void Init(IUiInitData initData)
    {
        base.Init(initData);
    }


    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _uiData = uiData as MissionFailUiData;

        // The fields are set inside the callback, but UpdateUi below may read them before the
        // response arrives.
        ClCvEventMgr.SendReqGetInfoEvent_MissionFailUi((System.EventArgs eventArgs) =>
        {
            ClCvEventMgr.ResGetInfoEvent_MissionFailUiArgs args = eventArgs as ClCvEventMgr.ResGetInfoEvent_MissionFailUiArgs;

            _curEnergy = args._curEnergy;
            _missionId = args._missionId;
        });

        UpdateUi();
    }


    public void UpdateUi()
    {

        _consumeEcBtLb.text = CapDbMgr.GetCap("consume_akugo_bt");
        _consumeEcDescLb.text = CapDbMgr.GetCap("consume_akugo_desc");

        _requiredEcTitleLb.text = CapDbMgr.GetCap("required_akugo_title");
        // Combines the mission id from the server response with the mission level carried in the
        // popup data.
        int reqEnergy = ClCvCommonInterface.Instance._clCtrl.GetReqEnergy(_missionId, _uiData._missionLv);
        _requiredEcLb.text = reqEnergy.ToString();

        _curEcTitleLb.text = CapDbMgr.GetCap("cur_akugo_title");
        _curEcLb.text = _curEnergy.ToString();

        _confirmBtLb.text = CapDbMgr.GetCap("mission_fail_confirm_bt");
        _confirmCautionLb.text = CapDbMgr.GetCap("mission_fail_confirm_desc");

    }

    public override void Deactivate()
    {
        base.Deactivate();
    }


    // アクゴを使って復帰ボタン
    public void HandleClickRecoverFromEnergyBtEvent()
    {
        ClientViewConst._soundMgrCtrl.OneShotPlay("inventory_allheal");
        // Takes no request arguments; the reply is routed to HandleResResurrectFromEnergyEvent.
        ClCvEventMgr.SendReqResurrectFromEnergyEvent(null, HandleResResurrectFromEnergyEvent);
    }

    // アクゴ復帰処理の返答
    private void HandleResResurrectFromEnergyEvent(System.EventArgs eventArgs)
    {
        var args = eventArgs as ClCvEventMgr.ResResurrectFromEnergyEventArgs;
        // Closes the popup before any follow-up popup is queued.
        Deactivate();

        // アクゴ不足チェック
        if (args._notEnoughEnergy)
        {
            string msg = string.Empty;

            //アクゴ回復薬持ってるかどうかのチェック
            int portionCount = args._energyPotionCount;
            // With potions held, the player may use one and retry; otherwise only a message is
            // shown before moving on to confirm.
            if (portionCount > 0)
            {
                //きのみのコンテンツ判断
                Entity.ContentType contentType = ClientCommonFunc.GetContentTypeByMissionDbId(_missionId);
                msg = CapDbMgr.GetCap("not_enough_energy_use_portion");
                // The first delegate retries the revive; the second ends on the same confirm event
                // that cancel sends.
                PopUpUiData uiData = new NotEnoughNormalItemPopUpUiData(msg, 1, portionCount, contentType,
                    delegate ()
                    {
                        // Puts the slot machine back to spin-ready before the revive is asked for
                        // again.
                        _uiData._missionUiCtrl._cmUiCtrl.GetStateMgr().SetState(SmUiState_Index.SPIN_READY);

                        // The retry passes no response handler, so this popup does not process the
                        // outcome of the second attempt.
                        ClCvEventMgr.SendReqResurrectFromEnergyEvent(null, null);
                    },
                    delegate ()
                    {
                        CvEventMgr.SendClickMissionFailUiConfirmBtEvent(null);
                    }
                );
                CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(uiData));
            }
            else
            {
                msg = CapDbMgr.GetCap("not_enough_item");
                ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg, delegate ()
                {
                    CvEventMgr.SendClickMissionFailUiConfirmBtEvent(null);
                });
            }
        }
        else
        {
            // Success path: the slot machine returns to spin-ready before the energy consumption
            // is announced.
            _uiData._missionUiCtrl._cmUiCtrl.GetStateMgr().SetState(SmUiState_Index.SPIN_READY);
            CvEventMgr.SendConsumeEnergyEvent(null);
        }
    }


    public void HandleClickCancelBtEvent()
    {
        // The popup is closed before the confirm event, matching the order used in the revive
        // response.
        Deactivate();
        CvEventMgr.SendClickMissionFailUiConfirmBtEvent(null);
    }


    protected override void InitForTest()
    {
        // Test setup fills the labels directly and never sends the server info request.
        base.InitForTest();

        Init();
        Activate();

        UpdateUi();
    }
}
