/*
 * Drives the mission result popup and the exit that follows it. ActivateAndUpdateUi keeps the
 * MissionRewardCalUiData in _uiData, starts the coin, money and exp counters winding, and fills
 * the card, DNA and clear reward lists. A click while the three counters still wind snaps them to
 * their final values. A later click opens a newbie tip, or closes this popup and queues a command
 * popup whose callback may announce an unlocked mission mode before ExitMission. ExitMission sends
 * the exit request, and HandleResExitMissionEvent then moves to the UI picked by a web event, or
 * else to mission or area select.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionAcquiredItemCalUiCtrl : PopUpUiCtrl
{
    public UILabel _acquiredCoinTitleLb;
    public SfxDigitBoard _acquiredCoinUi;
    public SfxDigitBoard _caledMoneyUi;

    public UILabel _rewardExpTitleLb;
    public SfxDigitBoard _rewardExpUi;

    public UILabel _acquiredKaizinCardTitleLb;
    public AcquiredKaizinCardListCtrl _acquiredKaizinCardListCtrl;

    public UILabel _acquiredPartsCardTitleLb;
    public AcquiredPartsCardListCtrl _acquiredPartsCardListCtrl;

    public AcquiredDnaCodeListCtrl _acquiredDnaCodeListCtrl;

    public ClearRewardCardListCtrl _clearRewardCardListCtrl;

    public SfxDigitBoard _clearMoneyUi;

    /// <summary>
    /// Set only in ActivateAndUpdateUi. OnClick, CommondUi_DeactivateCb and ExitMission all read
    /// it, so they rely on that call having run first.
    /// </summary>
    private MissionRewardCalUiData _uiData;

    // 順序として派生UiCtrlからbase.Init()実行なので、Init等を使用せずここで設定
    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_MissionAcquiredItemCal); // ここでUi_Idセット Awake使用理由などは、ClientViewCommonFunc.Ui_Id.csの該当メソッド参照

    }

    public override void Init()
    {
        base.Init();

        InitEventHandler();
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        // This is a plain assignment, not +=, so it replaces whatever handler CvEventMgr held
        // before, and the web event only reaches this popup once Init has run.
        CvEventMgr.HandleWebToMissionAcquiredItemCalUiEvent = HandleWebToMissionAcquiredItemCalUiEvent;
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        // The as cast yields null for any other PopUpUiData type, and UpdateUi reads its fields
        // right away.
        _uiData = uiData as MissionRewardCalUiData;
        UpdateUi(_uiData);
        CvEventMgr.SendChangeSlotMachineControlTypeEvent(new CvEventMgr.ChangeSlotMachineControlTypeEventArgs(SlotMachControlType.Manual));
        // Random.Range with int arguments excludes the upper bound, so the suffix is 1 or 2,
        // giving voice_missionresult1 or voice_missionresult2.
        ClientViewConst._soundMgrCtrl.PlayVoice("voice_missionresult" + Random.Range(1, 3));
    }

    public void UpdateUi(MissionRewardCalUiData uiData)
    {

        _acquiredCoinTitleLb.text = CapDbMgr.GetCap("acquired_coin_title");
        // SetNumber first puts the acquired coin amount on the board, and SetNumberWinding then
        // targets 0, so the coin counter winds from that amount toward zero, the same 0 that
        // OnClick snaps it to.
        _acquiredCoinUi.startFromZero = false; // 0固定からの開始ではない(開始値は現状の値)
        _acquiredCoinUi.SetNumber(uiData._missionAcquiredItemCvData._coin);
        _acquiredCoinUi.SetNumberWinding(0, ClientViewConst._setting._coinWindingTimeOut);


        _caledMoneyUi.SetNumberWinding(uiData._missionAcquiredItemCvData._money, ClientViewConst._setting._moneyWindingTimeOut);

        _rewardExpTitleLb.text = CapDbMgr.GetCap("exp_title");
        _rewardExpUi.SetNumberWinding(uiData._missionAcquiredItemCvData._exp, ClientViewConst._setting._expWindingTimeOut);


        _acquiredKaizinCardTitleLb.text = CapDbMgr.GetCap("acquired_kaizin_card_title");
        _acquiredKaizinCardListCtrl.UpdateUi(uiData._missionAcquiredItemCvData._kaizinCardDataList);


        _acquiredPartsCardTitleLb.text = CapDbMgr.GetCap("acquired_parts_card_title");
        _acquiredPartsCardListCtrl.UpdateUi(uiData._missionAcquiredItemCvData._partsCardIdList);


        _acquiredDnaCodeListCtrl.UpdateUi(uiData._missionAcquiredItemCvData._dnaCodeCountDic);

        // non null なら updateUI
        if (uiData._missionAcquiredItemCvData._clearItem != null)
        {
            _clearRewardCardListCtrl.UpdateUi(uiData._missionAcquiredItemCvData._clearItem);
        }


        // Uses the exp timeout. This board is not among the three that OnClick waits for or snaps,
        // so a click can move on while it still winds.
        _clearMoneyUi.SetNumberWinding(uiData._missionAcquiredItemCvData._clearMoney, ClientViewConst._setting._expWindingTimeOut);

    }

    public override void Deactivate()
    {
        base.Deactivate();
    }

    /// <summary>
    /// _targetMoveUi is written by HandleWebToMissionAcquiredItemCalUiEvent and read by
    /// HandleResExitMissionEvent to choose where to go after the exit.
    /// </summary>
    NewbieHelper _newbieHelper = new NewbieHelper();
    /// <summary>
    /// Set once the first mission clear tip has opened and never cleared in this class, so that tip
    /// appears at most once per instance. The battle tip has no such flag.
    /// </summary>
    bool _activatedNewbieHelperMsg;

    // レスポンスがきたら、優先Ui表示。なければMission Selectに戻る
    private void HandleResExitMissionEvent(System.EventArgs eventArgs)
    {
        // A target set by the web event wins over the response. The three kaizin enhance targets
        // open KaizinCardEnhanceSceneUi with 3, 2 or 1 as the second KaizinCardEnhanceSceneUiData
        // argument, Shop_ItemUi opens ShopSceneUi on the recommend view, and any other id is moved
        // to directly.
        if (_newbieHelper._targetMoveUi != UiId.InvalidId)
        {
            switch (_newbieHelper._targetMoveUi)
            {
                case UiId.KaizinCardEnhanceSceneUi_KaizinSkillEnhanceUi:
                    CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardEnhanceSceneUi, new KaizinCardEnhanceSceneUiData(null, 3), null));
                    break;

                case UiId.KaizinCardEnhanceSceneUi_KaizinCardExtendLvUi:
                    CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardEnhanceSceneUi, new KaizinCardEnhanceSceneUiData(null, 2), null));
                    break;

                case UiId.KaizinCardEnhanceSceneUi_KaizinCardEvolveUi:
                    CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.KaizinCardEnhanceSceneUi, new KaizinCardEnhanceSceneUiData(null, 1), null));
                    break;

                case UiId.Shop_ItemUi:
                    ShopSceneUiData shopSceneUiData = new ShopSceneUiData(UiId.Shop_ItemUi, new ShopItemUiData(ShopItemCategoryView.RecommandView));
                    CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.ShopSceneUi, shopSceneUiData));
                    break;

                default:
                    CvEventMgr.SendMoveUiEvent(null, new CvEventMgr.MoveUiEventArgs(_newbieHelper._targetMoveUi));
                    break;
            }
        }
        else
        {
            // With no web target, the route depends on the response type. ResExitMissionEventArgs
            // leads to MissionSelectUi at the stage of args._missionId, and anything else, null
            // included, leads to AreaSelectUi with stage -1.
            ClCvEventMgr.ResExitMissionEventArgs args = eventArgs as ClCvEventMgr.ResExitMissionEventArgs;
            if (args != null)//クリア時
            {
                int stageId = MissionDbMgr.GetStageDbId(args._missionId);
                CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.MissionSelectSceneUi, new MissionSelectSceneUiData(UiId.MissionSelectUi, stageId));
                CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
            }
            else//未クリア時はエリア選択画面に戻る
            {
                CvEventMgr.MoveUiEventArgs moveUiEventArgs = new CvEventMgr.MoveUiEventArgs(UiId.MissionSelectSceneUi, new MissionSelectSceneUiData(UiId.AreaSelectUi, -1));
                CvEventMgr.SendMoveUiEvent(this, moveUiEventArgs);
            }
        }
    }

    private void HandleWebToMissionAcquiredItemCalUiEvent(System.EventArgs eventArgs)
    {

        CvEventMgr.WebToMissionAcquiredItemCalUiEventArgs args = eventArgs as CvEventMgr.WebToMissionAcquiredItemCalUiEventArgs;

        // The target must be stored before ExitMission, because HandleResExitMissionEvent checks
        // it when the exit response arrives.
        _newbieHelper._targetMoveUi = args._targetMoveUiId;

        ExitMission();
    }


    /// <summary>
    /// Runs as the callback handed to the CommandUiData queued in OnClick. missionModeDbId ends up
    /// holding caption text rather than an id, and an empty value means no unlock message is shown.
    /// </summary>
    private void CommondUi_DeactivateCb(CommandUiArgs commandUiArgs)
    {
        string missionModeDbId = string.Empty;

        // 一度クリア済みなら何もしない ほか現状ではなんもしない
        if (!ClCvCommonInterface.Instance._clCtrl.IsMissionLvCleared(_uiData._missionDbId, _uiData._missionLv)
            && _uiData._missionLv < 2)
        {
            // Reached only when this level is not yet cleared and _missionLv is below 2. Level 0
            // gives next level 1 and the fever caption, and level 1 gives 2 and the final caption.
            int nextModeLv = _uiData._missionLv + 1;
            if (nextModeLv == 1)//通常モードの場合はfeverモードの文言を呼び出す
            {
                missionModeDbId = CapDbMgr.GetCap("fever_mission_mode");
            }
            else if ((nextModeLv) == 2)
            {
                missionModeDbId = CapDbMgr.GetCap("final_mission_mode");
            }
        }

        // When there is a caption, ExitMission waits until the message popup is closed by touch.
        // Otherwise the exit happens at once.
        if (missionModeDbId.Length > 0)
        {
            string missionModeMsg = CapDbMgr.GetCap("mission_mode_unlock", missionModeDbId);
            PopUpUiData uiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, missionModeMsg, null, MsgPopUpUiType.CloseByTouch, delegate ()
            {
                ExitMission();
            });

            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(uiData, null));
        }
        else
        {
            ExitMission();
        }
    }

    /// <summary>
    /// ミッション終了
    /// </summary>
    private void ExitMission()
    {
        ClCvEventMgr.SendReqExitMissionEvent(new ClCvEventMgr.ReqExitMissionEventArgs(true, _uiData._missionAcquiredItemCvData), HandleResExitMissionEvent);

    }

    private void OnClick()
    {
        // A click only moves on once all three counters have finished winding. Otherwise the else
        // branch ends the animation.
        if (_acquiredCoinUi.isEndWinding
            && _caledMoneyUi.isEndWinding
            && _rewardExpUi.isEndWinding)
        {
            if (IsPossibleToClick())
            {
                // Checked in order: the first mission clear tip (once), then the first battle
                // defeat tip, then closing. Both tip branches leave this popup active, so the next
                // click runs these checks again.
                if (_newbieHelper.IsSatisfyFirstMissionClear(_uiData._missionDbId) && _activatedNewbieHelperMsg == false)
                {
                    _activatedNewbieHelperMsg = true;
                    OpenNewVieHelperMsgPopUp("mission_tip_msg", _newbieHelper._missionTipWebPageUrlDbId);
                }
                else if (_newbieHelper.IsSatisfyFirstBattleDefeat())
                {
                    SaveMgr.SaveOpenBattleNewbieHelperKey();
                    OpenNewVieHelperMsgPopUp("battle_tip_msg", _newbieHelper._battleTipWebPageUrlDbId);
                }
                else
                {
                    // Deactivates this popup, then queues a CommandUiData whose callback,
                    // CommondUi_DeactivateCb, carries on toward ExitMission.
                    Deactivate();

                    CommandUiData uiData = new CommandUiData(CommondUi_DeactivateCb);
                    CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(uiData));
                    ClientViewConst._soundMgrCtrl.OneShotPlay("system_resulttouch");

                }
            }

        }
        //まだ数字がカウントダウンしていなければ、
        else
        {
            // Turns winding off and sets each board to the value UpdateUi wound it toward: 0 for
            // coins, and the money and exp totals for the others.
            _acquiredCoinUi.windingMode = false;
            _acquiredCoinUi.SetNumber(0);

            _caledMoneyUi.windingMode = false;
            _caledMoneyUi.SetNumber(_uiData._missionAcquiredItemCvData._money);

            _rewardExpUi.windingMode = false;
            _rewardExpUi.SetNumber(_uiData._missionAcquiredItemCvData._exp);

        }
    }


    /// <summary>
    /// Builds a yes/no message popup. Yes looks up the web page URL record by webPageUrlDbId when
    /// pressed and opens its url, and no carries a null action.
    /// </summary>
    private void OpenNewVieHelperMsgPopUp(string capDbId, int webPageUrlDbId)
    {
        PopUpUiData modeMsgUiData = null;
        List<BtData> btDataList;

        btDataList = new List<BtData>();
        btDataList.Add(new BtData("yes", delegate ()
        {
            WebPageUrlDb webPageUrlDb = WebPageUrlDbMgr.Instance.GetWebPageUrlDbData(webPageUrlDbId);

            // 遊び方のagreement施策ないのでfalse固定でいいのではないかと一旦そのような処理
            GameWebLauncher.Instance.OpenWeb(webPageUrlDb.url, false);
        }));
        btDataList.Add(new BtData("no", null));

        modeMsgUiData = new MsgPopUpUiData(UiId.PopUpUi_Msg, CapDbMgr.GetCap(capDbId), btDataList, MsgPopUpUiType.CloseByTouch,null);
        ClientViewFunc.ActivatePopUpEvent(modeMsgUiData);
    }


    /// <summary>
    /// Calls UpdateUi directly with dummy data, so this path leaves _uiData unset and sends no
    /// voice or slot control event.
    /// </summary>
    protected override void InitForTest()
    {
        Init();
        Activate();

        List<CardDataCv> kaizinCardDataList = new List<CardDataCv>();
        kaizinCardDataList.Add(new CardDataCv(new DropItemData(CardType.KaizinCard, 10000010)));
        kaizinCardDataList.Add(new CardDataCv(new DropItemData(CardType.KaizinCard, 10000010)));
        kaizinCardDataList.Add(new CardDataCv(new DropItemData(CardType.KaizinCard, 10000010)));
        kaizinCardDataList.Add(new CardDataCv(new DropItemData(CardType.KaizinCard, 10000010)));
        kaizinCardDataList.Add(new CardDataCv(new DropItemData(CardType.KaizinCard, 10000010)));
        kaizinCardDataList.Add(new CardDataCv(new DropItemData(CardType.KaizinCard, 10000010)));
        kaizinCardDataList.Add(new CardDataCv(new DropItemData(CardType.KaizinCard, 10000010)));
        kaizinCardDataList.Add(new CardDataCv(new DropItemData(CardType.KaizinCard, 10000010)));
        kaizinCardDataList.Add(new CardDataCv(new DropItemData(CardType.KaizinCard, 10000010)));
        kaizinCardDataList.Add(new CardDataCv(new DropItemData(CardType.KaizinCard, 10000010)));

        List<int> partsCardList = new List<int>();
        partsCardList.Add(20000001);
        partsCardList.Add(20000001);
        partsCardList.Add(20000001);
        partsCardList.Add(20000001);
        partsCardList.Add(20000001);
        partsCardList.Add(20000001);
        partsCardList.Add(20000001);
        partsCardList.Add(20000001);

        Dictionary<int, int> dDnaCodeCountDic = new Dictionary<int, int>();

        List<int> itemList = new List<int>();

        MissionAcquiredItemCvData _missionAcquiredItemCvData = new MissionAcquiredItemCvData(123456, 123456, 123456 /* ダミー */,kaizinCardDataList, partsCardList, dDnaCodeCountDic, 99, itemList);

        UpdateUi(new MissionRewardCalUiData(UiId.PopUpUi_MissionAcquiredItemCal, _missionAcquiredItemCvData, 1101001, 1));


    }
}



/// <summary>
/// Payload read by MissionAcquiredItemCalUiCtrl: the acquired items, plus the mission id and level
/// used for the cleared check and the mode unlock message.
/// </summary>
public class MissionRewardCalUiData : PopUpUiData
{
    public MissionAcquiredItemCvData _missionAcquiredItemCvData;
    public int _missionDbId;
    public int _missionLv;

    public MissionRewardCalUiData(UiId uiId, MissionAcquiredItemCvData missionAcquiredItemCvData, int missionDbId, int missionLv)
        : base(uiId)
    {
        _missionAcquiredItemCvData = missionAcquiredItemCvData;
        _missionDbId = missionDbId;
        _missionLv = missionLv;
    }
}
