/*
 * Runs the raid scene: a list of raid rooms, the player's ranking row and a collect-all-rewards
 * button. Raid data arrives as RaidSceneUiData in two ways. When the scene is entered, it comes
 * through MoveUi and ActivateAndUpdateAfterMove. After rewards are claimed,
 * HandleResGetRaidRewardEvent requests it again. Both paths end in UpdateUi, which sorts the rooms
 * in place, so the room entries and the room-id event see the sorted order. The button sends the
 * reward request only while rewards exist, and the response shows a popup and refreshes the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RaidSceneUiCtrl : SceneUiCtrl
{
    // Inspector向け.
    public PrefabLoader _raidContentsUiPl;
    public MyRaidRankingUiCtrl _MyRaidRankingUiCtrl;
    public UIImageButton _GetAllRewardBt;
        
    /// <summary>
    /// Holds the data last shown. HandleClickRaidRankingBt reads its live event status.
    /// </summary>
    RaidSceneUiData _raidSceneUiData = null;
    List<GameObject> _raidContentsUiList = new List<GameObject>();
    /// <summary>
    /// Copied from the data in UpdateUi and checked again when the reward button is clicked.
    /// </summary>
    bool _isExistReward;

    private void Awake()
    {
        AwakeUi(UiId.RaidSceneUi);
    }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        // The ranking row is initialised here, before UpdateUi first uses its thumbnail
        // controller.
        _MyRaidRankingUiCtrl.Init();
    }
    protected override void InitEventHandler()
    {
        base.InitEventHandler();

        // Receives the response to the request that HandleClickGetAllRewardBt sends.
        ClCvEventMgr.HandleResGetRaidRewardEvent = HandleResGetRaidRewardEvent;
    }

    /// <summary>
    /// 終了処理.
    /// </summary>
    public override void Uninit()
    {
        base.Uninit();
    }

    /// <summary>
    /// 表示更新/活性化.
    /// </summary>
    public override void ActivateAndUpdateAfterMove(IUiData uiData)
    {
        base.ActivateAndUpdateAfterMove(uiData);

        // Data.
        _raidSceneUiData = uiData as RaidSceneUiData;

        // Ui.
        UpdateUi(_raidSceneUiData);


        // オープンされているレイドのIdを登録し
        // コンテンツ条件を満たしていないものをはじく
        var conditionCompletedRaidRoomIdList = new List<long>();
        // Runs after UpdateUi, so the ids follow the sorted room order.
        foreach (var raidRoomSimpleCvData in _raidSceneUiData._raidRoomSimpleCvDataList)
        {
            conditionCompletedRaidRoomIdList.Add(raidRoomSimpleCvData._raidRoomId);
        }
        CvEventMgr.SendUpdateRaidRoomIdListEvent(new CvEventMgr.UpdateRaidRoomIdListEventArgs(conditionCompletedRaidRoomIdList));
    }

    /// <summary>
    /// 表示更新/活性化.
    /// </summary>
    public override void Activate()
    {
        base.Activate();
    }

    public void UpdateUi(RaidSceneUiData uidata)
    {
        //自分のランキング情報.
        _MyRaidRankingUiCtrl.UpdateUi(uidata._liveEventStatus.rankingStatus);

        // ソート.
        if (uidata._raidRoomSimpleCvDataList != null)
        {
            // Sorts the list held by the data in place, so _raidSceneUiData keeps the new order.
            uidata._raidRoomSimpleCvDataList.Sort(CompareByStateAndTime);
        }

        // 部屋表示UIの作成.
        _raidContentsUiPl.GetGoList(uidata._raidRoomSimpleCvDataList != null ? uidata._raidRoomSimpleCvDataList.Count : 0, _raidContentsUiList);

        // A null room list counts as zero rooms. Every entry is re-initialised with this scene on
        // each update, and any entry without a room is deactivated.
        for (int index = 0; index < _raidContentsUiList.Count; index++)
        {
            var raidContentsUiCtrl = _raidContentsUiList[index].GetComponent<RaidContentsUiCtrl>();
            raidContentsUiCtrl.Init(new RaidContentUiInitData(this));

            if (uidata._raidRoomSimpleCvDataList != null
                && index < uidata._raidRoomSimpleCvDataList.Count)
            {
                var raidRoomSimpleCvData = uidata._raidRoomSimpleCvDataList[index];
                raidContentsUiCtrl.ActivateAndUpdateUi(raidRoomSimpleCvData);
            }
            else
            {
                raidContentsUiCtrl.Deactivate();
            }
        }

        // レイド報酬の有無.
        _isExistReward = uidata._isExistReward;
        // The button is enabled exactly when the data reports rewards.
        if (_isExistReward)
        {
            _GetAllRewardBt.isEnabled = true;
        }
        else
        {
            _GetAllRewardBt.isEnabled = false;
        }
    }
    /// <summary>
    /// 非活性化.
    /// </summary>
    public override void Deactivate()
    {
        // Room entries are deactivated and both looping sounds stopped before the base
        // deactivation runs.
        for (int index = 0; index < _raidContentsUiList.Count; index++)
        {
            var raidContentsUiCtrl = _raidContentsUiList[index].GetComponent<RaidContentsUiCtrl>();
            raidContentsUiCtrl.Deactivate();
        }

        //アニメーションループ終了.
        ClientViewConst._soundMgrCtrl.StopLoopEffectSound();
        ClientViewConst._soundMgrCtrl.StopLoopEffectSound2();

        base.Deactivate();
    }

    /// <summary>
    /// ノードをリセットします.
    /// </summary>
    public override void Reset()
    {
        base.Reset();
    }
    
    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();

        // Escape leads to the home screen only when the root controller allows moving by escape
        // key.
        if (GetRootUiCtrl().CanMoveUiByEscapeKey())
        {
            CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null, null));
        }
    }

    /// <summary>
    /// 状態と開始時間で比較.
    /// Active＞Deagtive与条件未達成.
    /// </summary>
    private int CompareByStateAndTime(RaidRoomSimpleCvData left, RaidRoomSimpleCvData right)
    {
        int compareValue = 0;
        // If the states match, the later start sorts first: a left room that started after the
        // right one returns -1. If the states differ, an opened left room returns -1 and any other
        // left room returns 1.
        if (left._raidState == right._raidState)
        {
            if (left._startDateTime > right._startDateTime)
            {
                compareValue = -1;
            }
            else if (left._startDateTime < right._startDateTime)
            {
                compareValue = 1;
            }
            else
            {
                compareValue = 0;
            }
        }
        //開放中＞終了済み
        else if (left._raidState == RaidState.OpenedState)
        {
            compareValue = -1;
        }
        else
        {
            compareValue = 1;
        }

        return compareValue;
    }


    /// <summary>
    /// On an error code, the error popup is shown and no refresh follows.
    /// </summary>
    private void HandleResGetRaidRewardEvent(EventArgs eventArgs)
    {
        var e = eventArgs as ClCvEventMgr.ResGetRaidRewardEventArgs;

        // Error.
        if (e._errorCode != ClientErrorCode.None)
        {
            ClientViewFunc.ActivateErrorPopUpUi(e._errorCode);
            return;
        }

        var kaizinCardDataCvList = new List<KaizinCardDataCv>();
        // Each card id in the reward becomes card data for the reward popup, shown together with
        // the normal item list.
        foreach (var kaizinCardDbId in e._raidRewardCvData._kaizinCardIdList)
        {
            kaizinCardDataCvList.Add(new KaizinCardDataCv(kaizinCardDbId));
        }

        PopUpUiData popUpUiData = new RaidRewardPopUpUiData(kaizinCardDataCvList, e._raidRewardCvData._normalItemList);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData, null));
        CvEventMgr.SendUpdateTopMenuUiEvent(null);

        // The scene is rebuilt from freshly requested raid data, so the rooms and the reward flag
        // reflect the claim.
        ClCvEventMgr.SendReqRaidDataEvent(null, (System.EventArgs resEventArgs) =>
        {
            var single_e = resEventArgs as ClCvEventMgr.ResRaidDataEventArgs;
            var raidSceneUiData = new RaidSceneUiData(single_e._raidRoomSimpleCvDataList, single_e._isExistReward, single_e._liveEventStatus);
            _raidSceneUiData = raidSceneUiData;
            UpdateUi(_raidSceneUiData);
        });
    }

    public void HandleClickGetAllRewardBt()
    {
        // Without rewards, the click sends no request.
        if (!_isExistReward) return;
        ClCvEventMgr.SendReqGetAllRaidRewardEvent(null);
    }

    /// <summary>
    /// ランキングBtが押された.
    /// </summary>
    public void HandleClickRaidRankingBt()
    {
        // Uses the live event status from the data of the last update.
        RankingUiData rankingUiData = new RankingUiData(_raidSceneUiData._liveEventStatus.rewardsDescWebUri,
                                                        _raidSceneUiData._liveEventStatus.openState);
        CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.RaidRankingSceneUi, rankingUiData, null));
    }

    /// <summary>
    /// レイドUiへ移動.
    /// </summary>
    public static void MoveUi(object eventSender)
    {
        // Entering the scene always starts with a raid data request. The move event then carries
        // the RaidSceneUiData built from the response.
        ClCvEventMgr.SendReqRaidDataEvent(null, (System.EventArgs resEventArgs) =>
        {
            var e = resEventArgs as ClCvEventMgr.ResRaidDataEventArgs;
            var raidSceneUiData = new RaidSceneUiData(e._raidRoomSimpleCvDataList, e._isExistReward, e._liveEventStatus);
            CvEventMgr.SendMoveUiEvent(eventSender, new CvEventMgr.MoveUiEventArgs(UiId.RaidSceneUi, raidSceneUiData, null));
        });
    }
}
