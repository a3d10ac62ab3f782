/*
 * Slot-machine UI controller for this machine mode, adding maximum-mode tracking, per-level slider
 * colours, result handling and a developer pattern selector to its base class. After each spin,
 * HandleSmResultDataCv waits briefly when a pattern matched. It then either enters battle or runs
 * the pattern, result, mission, card reward and maximum-mode checks before queuing the popup
 * command, and it always stores the predicted next pattern. Maximum-mode state is a current flag
 * and count plus a previous flag and count. InitMaximumMode seeds them,
 * CheckAndActivateMaximumMode compares them, and StopMaximumMode resets them. Maximum-mode cues
 * are queued as popup data or sent to CmMaximumModeSfxUiCtrl, which Init wires to this controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ConquestMachNewUiSetting
{
    /// <summary>
    /// This is the delay in seconds before result actions run when a pattern matched. It is
    /// serialized, so the 1.5 default can be changed in the inspector.
    /// </summary>
    public float _slotMatchGimmickActionDelay = 1.5f;

    public ConquestMachNewUiSetting()
    {
    }
}

public class ConquestMachNewUiCtrl : ConquestMach_BaseUiCtrl
{
    // ミッションスキップボタン
    public MissionSkipBtCtrl _missionSkipBt;

    //スロット演出音用
    public List<AudioClip> _effectSoundList = new List<AudioClip>();
    public GameObject _effectAudioPlayer;

    //最大演出音用
    public CmMaximumModeSfxUiCtrl _maximumModeSfxUiCtrl;

    public GameObject _SideEffectGoL;
    private SfxContainer _SideEffectSfxContainerL;
    public GameObject _SideEffectGoR;
    private SfxContainer _SideEffectSfxContainerR;

    /// <summary>
    /// These hold the state before the latest result; CheckAndActivateMaximumMode compares them
    /// with the current pair.
    /// </summary>
    public bool _prevMaximumMode;
    public int _prevMaximumComboCount;

    public bool _isMaximumMode;
    public int _maximumComboCount;

    public bool _isLvCleared;

    public GameObject _SlotPatternSelectUi;

    private long _savedProbId;

    public ConquestMachNewUiCtrl()
    {
    }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        // スロットアイコンを初期化
        // 引数0→CMON
        InitSlotIconSprites(0);

        // This gives the maximum-mode sound controller this controller and the mission UI, which
        // its methods need.
        _maximumModeSfxUiCtrl.Initialize(_missionUiCtrl, this);
    }

    protected override void InitEventHandler() {

        base.InitEventHandler();

        // Assigning with = replaces any handler already set on this event instead of adding to it.
        CvEventMgr.HandleEffectSoundPlayEvent = HandleEffectSoundPlayEvent;
    }

    public override void Activate()
    {
        base.Activate();

        ActivateDevModeUi();
    }

    /// <summary>
    /// The previous count is the current count minus one, clamped at 0: a count of 4 gives 3, and a
    /// count of 0 gives 0. A count of 0 plays the start effect, a higher count plays the continue
    /// effect, and no sound plays when the mode is off.
    /// </summary>
    public void InitMaximumMode(bool isMaximumMode, int maximumModeComboCount)
    {
        _prevMaximumMode = false;
        _prevMaximumComboCount = maximumModeComboCount - 1;

        if(_prevMaximumComboCount < 0)
        {
            _prevMaximumComboCount = 0;
        }

        _isMaximumMode = isMaximumMode;
        _maximumComboCount = maximumModeComboCount;

        if(_isMaximumMode)
        {
            if(_maximumComboCount == 0)
            {
                _maximumModeSfxUiCtrl.StartMaximumModeSfx();
            }
            else
            {
                _maximumModeSfxUiCtrl.ContinueMaximumModeComboSfx(_maximumComboCount);
            }
        }
     }

    public override void UpdateUi(MissionDataCv missionDataCv)
    {
        base.UpdateUi(missionDataCv);

        // ミッションスライダーの色を更新
        Color color = new Color();

        // Levels 0, 1 and 2 choose the normal, fever and final colours. Any other level keeps new
        // Color(), whose components are all zero.
        switch (missionDataCv._missionLv)
        {
            case 0:
                color = ClientViewConst._colorSetting._normalModeSliderColor;
                break;

            case 1:
                color = ClientViewConst._colorSetting._feverModeSliderColor;
                break;

            case 2:
                color = ClientViewConst._colorSetting._finalModeSliderColor;
                break;

            default:
                break;
        }

        _missionProgressSlAni.GetComponent<SlotSliderAniCtrl>().ChangeForegroundColor(color);

        //ミッションを全てクリアしていたらボスバトル中に鳴っていた
        //BGMを停止する
        if (_missionDataCv.IsCleared())
        {
            _missionUiCtrl.StopBgSfx();
        }
    }

    /// <summary>
    /// This coroutine does nothing when no result is stored.
    /// </summary>
    public IEnumerator HandleSmResultDataCv()
    {
        if (_smResultDataCv != null)
        {
            // With reel-correction debug on, the whole effect chain is skipped, but the predicted
            // pattern below is still stored.
            if (!RbDebug._setting._enableReelCorrectionDebug)
            {

                CheckAndActivateSlotHighlghtSfx();

                // ギミックが置かれたタイミングと当選レインが落ちるタイミングが
                // 少しずれているために、それを遅延させて揃えている
                CmSlotPattern next = CmSlotPatternDbMgr.GetCmSlotPattern(_smResultDataCv._slotPatternId);

                float actionDelayTime = 0.0f;

                // A pattern value of 0 or NoMatchSlot gets no delay.
                if ((int)next != 0 &&
                    next != CmSlotPattern.NoMatchSlot)
                {
                    actionDelayTime = ClientViewConst._setting._cmNewUiSetting._slotMatchGimmickActionDelay;
                }

                yield return new WaitForSeconds(actionDelayTime);

                // This assumes the stored result is a CmResultDataCv, because its event type is
                // read directly.
                CmResultDataCv cmResultData = _smResultDataCv as CmResultDataCv;
                if (cmResultData._missionEventType == MissionEventType.AcdBattle)
                {
                    // The battle path skips every check below and the popup command.
                    EnterAcdBattle();
                }
                else
                {
                    // 前提:回転中にスキップ中でなかったらマニュアルのSfx再生
                    if (_curControlType == SlotMachControlType.Manual)
                    {
                        // NOTE:CMにおける手動停止ではパターン情報がないために-1．情報が得られた場合はパターン情報を引数に取る．
                        CheckAndActivateCmPatternSfx(-1);
                    }

                    CheckAndActivateCmResultSfx();
                    CheckAndActivateMissionEvent(_isLvCleared);

                    // The card reward is skipped only when a running combo has just fallen to 0.
                    // For example, previous 2 and current 0 skips it, while previous 0 and current
                    // 0 shows it.
                    if (!(_prevMaximumComboCount > 0 && _maximumComboCount == 0))
                    {
                        CheckAndActivateCardRewardSfx();
                    }

                    if (_isMaximumMode)
                    {
                        // The old background loop stops before CheckAndActivateMaximumMode queues
                        // the next start or continue effect.
                        _missionUiCtrl.StopBgSfx();
                    }

                    //ミッションが先にクリアされていた場合は、最大演出を処理しない
                    if (_missionDataCv.IsCleared() == false)
                    {
                        CheckAndActivateMaximumMode();
                    }

                    ActivatePopupUiCommand();
                }
            }
            //以下CMON用に追加

            RbDebug.DumpLog("[CM]matched pattern: " + CmSlotPatternDbMgr.GetCmSlotPattern(_smResultDataCv._slotPatternId).ToString(), false, false);

            // This runs on the debug path too, so the prediction is always kept in step.
            _stateMgr._currentSlotPatternPredicted = _smResultDataCv._nextSlotPatternIdPredicted;

            RbDebug.DumpLog("[CM]predicted pattern: " + CmSlotPatternDbMgr.GetCmSlotPattern(_stateMgr._currentSlotPatternPredicted).ToString(), false, false);

            // 次のパターンIDを取得
            int nextSlotPatternId = _smResultDataCv._nextSlotPatternIdPredicted;
            // noスロ用の演出タイミングを作る
            //変更後のパターンを取得
            var nextSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(nextSlotPatternId);
            //変更後のパターンがノーマッチだったら
            if (nextSlotPattern == CmSlotPattern.NoMatchSlot)
            {
                //ノーマッチ専用のランダムスロットリストを更新する
                UpdateNoMatchRandomSlotIdList(_missionDataCv._missionId);
            }
        }
    }

    protected override void CommondUi_DeactivateCb(CommandUiArgs commandUiArgs)
    {
        base.CommondUi_DeactivateCb(commandUiArgs);

        // スロット演出終了を通知
        var sceneEventUiCtrl = GetSceneEventUiCtrl();
        if (sceneEventUiCtrl != null)
        {
            sceneEventUiCtrl.NotifyAllSlotListStoppedAfterEffect();
        }
    }

    /// <summary>
    /// The first block queues a start or continue effect for any active mode. The second block acts
    /// only on a change to inactive, so a steady state adds nothing.
    /// </summary>
    private void CheckAndActivateMaximumMode()
    {
        if(_isMaximumMode)
        {
            StartMaximumMode();
        }

        if(_prevMaximumMode != _isMaximumMode)
        {
            if(!_isMaximumMode)
            {
                if (_smResultDataCv != null)
                {
                    // 現在のパターンを取得
                    var nowSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(_smResultDataCv._slotPatternId);

                    // With a previous count of 0, the mode ends without a stop effect or reward,
                    // and StopMaximumMode is not called.
                    if (_prevMaximumComboCount >= 1)
                    {
                        // 音声は先に終了しておく
                        // 理由は、乱入の場合は音声がここで終わってほしいのと
                        // 停止後の音声が戦闘中のキャラクターのセリフ音声と重なるのを防ぐため

                        // しかしエフェクトは乱入キャラに任せる。
                        //maximum_mode_endは乱入の場合は次のチェインで再生されてしまう。
                        MaximumModeStopSfxPopUpUiData stopData = new MaximumModeStopSfxPopUpUiData();
                        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(stopData));

                        // For the two danger patterns, only the stop effect is queued. The reward
                        // and the state reset do not run here.
                        if ( nowSlotPattern != CmSlotPattern.TwoDanger &&
                             nowSlotPattern!= CmSlotPattern.ThreeDanger)
                        {
                            ActivateMaximumBonusRewardPopUpUi(_prevMaximumComboCount);
                            StopMaximumMode();
                        }
                    }
                }
                else
                {
                    // With no result data, the reward and reset run without queuing the stop
                    // effect.
                    ActivateMaximumBonusRewardPopUpUi(_prevMaximumComboCount);
                    StopMaximumMode();
                }
            }
        }
    }

    private void ActivateMaximumBonusRewardPopUpUi(int maximumComboCount)
    {
        string capText = CapDbMgr.GetCap("maximumBonus_reward", new object[] { maximumComboCount });

        var autoMode = false;
        // The popup is created in auto mode only when control is Auto.
        if (_curControlType == SlotMachControlType.Auto)
        {
            autoMode = true;
        }
        PopUpUiData popUpMsgwindowData = new MsgPopUpUiData(UiId.PopUpUi_Msg, capText, autoMode, null);
        CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpMsgwindowData));
    }

    protected override void ChangeReelCorrectionTestMode(bool testMode)
    {
        // リール補正のデバッグ機能のときは
        // リールの表示範囲を広げる
        if (testMode)
        {
            foreach (GameObject reel in _reelUiList)
            {
                // The widened size applies only in test mode; leaving test mode restores 96.
                reel.GetComponent<UIReel>().extraVertSize = 1200f;
            }

            // リール補正テストのログを出力する
            RbDebug._logSetting.AddLogCat(LogCat.ReelCorrectionTest);

        }
        else 
        {
            // ログを吐くようにしていたのを元に戻す
            RbDebug._logSetting.RemoveLogCat(LogCat.ReelCorrectionTest);

            foreach (GameObject reel in _reelUiList)
            {
                reel.GetComponent<UIReel>().extraVertSize = 96.0f;
            }
        }
    }

    private void StartMaximumMode()
    {
        // A count of 0 queues the start effect and notifies the scene controller. Any higher count
        // queues the continue effect with that count.
        if(_maximumComboCount == 0)
        {
            MaximumModeStartSfxPopUpUiData data = new MaximumModeStartSfxPopUpUiData();
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data));

            GetSceneEventUiCtrl().Notify_MaximumModeEvent();
        }
        else
        {
            MaximumModeContinueSfxPopUpUiData data = new MaximumModeContinueSfxPopUpUiData(_maximumComboCount);
            CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data));

            // 6で最大演出終わり
            if (_maximumComboCount == 6)
            {
                // 演出終了
                MaximumModeStopSfxPopUpUiData stopData = new MaximumModeStopSfxPopUpUiData();
                // At 6 the code queues continue data, stop data and a reward for 6, then resets
                // the state, in that order.
                CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(stopData));

                // 報酬
                ActivateMaximumBonusRewardPopUpUi(_maximumComboCount);

                // モードストップ
                StopMaximumMode();
            }
        }
    }

    private IEnumerator CompleteMaximumMode()
    {
        // After 2 seconds, 6 is passed as the final count with StopMaximumMode as the callback.
        // The state therefore resets only when the end effect's load callback runs.
        yield return new WaitForSeconds(2.0f);
 
        _maximumModeSfxUiCtrl.StopMaximumModeSfx(
            6,
            StopMaximumMode
        );
    }

    private void StopMaximumMode()
    {
        // Both the current and previous state are cleared, so the next InitMaximumMode or check
        // starts fresh. The acquired card count is then refreshed.
        _isMaximumMode = false;
        _maximumComboCount = 0;

        // MaximumModeComboStartで再生していた
        // コンボドラムのループSfxを停止する
        _missionUiCtrl.StopBgSfx();

        _prevMaximumMode = false;
        _prevMaximumComboCount = 0;

        _missionUiCtrl.UpdateAcquiredCardCount();
    }

    public void EffectSoundPlay(int effect)
    {
        // The index must be within _effectSoundList, or the List indexer throws
        // ArgumentOutOfRangeException.
        _effectAudioPlayer.audio.clip = _effectSoundList[effect];
        _effectAudioPlayer.audio.Play();
    }

    /// <summary>
    /// 演出SE再生
    /// </summary>
    private void HandleEffectSoundPlayEvent(EventArgs eventArgs)
    {
        // パラメータ取得
        CvEventMgr.EffectSoundPlayEventArgs effectSoundPlayEventArgs
            = eventArgs as CvEventMgr.EffectSoundPlayEventArgs;

        // The index comes from the event arguments, which the as cast expects to be
        // EffectSoundPlayEventArgs.
        EffectSoundPlay(effectSoundPlayEventArgs._effectSoundListIndex);
    }


    private void ActivateDevModeUi()
    {
        // Both controls are hidden first and shown again only in dev mode.
        _missionSkipBt.gameObject.SetActive(false);
        _SlotPatternSelectUi.SetActive(false);

        if (RbDebug._setting._IsDevMode)
        {
            _missionSkipBt.gameObject.SetActive(true);
            _SlotPatternSelectUi.SetActive(true);

            UIPopupList SlotPatternSelectUiPopupList = _SlotPatternSelectUi.GetComponent<UIPopupList>();

            // This maps the current debug pattern to its popup label, the reverse of
            // OnSelectionChange. The label strings must match in both switches, and an unknown
            // pattern shows as "Random".
            switch (RbDebug._setting._cmSlotPatternNew)
            {
                case CmSlotPattern.InvalidPattern:
                    SlotPatternSelectUiPopupList.selection = "Random";
                    break;
                case CmSlotPattern.NoMatchSlot:
                    SlotPatternSelectUiPopupList.selection = "NotMatch";
                    break;
                case CmSlotPattern.TwoBurst:
                    SlotPatternSelectUiPopupList.selection = "TwoConquest";
                    break;
                case CmSlotPattern.ThreeBurst:
                    SlotPatternSelectUiPopupList.selection = "ThreeConquest";
                    break;
                case CmSlotPattern.TwoSteal:
                    SlotPatternSelectUiPopupList.selection = "TwoParts";
                    break;
                case CmSlotPattern.ThreeSteal:
                    SlotPatternSelectUiPopupList.selection = "ThreeParts";
                    break;
                case CmSlotPattern.TwoSearch:
                    SlotPatternSelectUiPopupList.selection = "TwoKaizin";
                    break;
                case CmSlotPattern.ThreeSearch:
                    SlotPatternSelectUiPopupList.selection = "ThreeKaizin";
                    break;
                case CmSlotPattern.TwoDanger:
                    SlotPatternSelectUiPopupList.selection = "Battle";
                    break;
                case CmSlotPattern.ThreeDanger:
                    SlotPatternSelectUiPopupList.selection = "Raid";
                    break;
                case CmSlotPattern.TwoSleep:
                    SlotPatternSelectUiPopupList.selection = "TwoSleep";
                    break;
                case CmSlotPattern.ThreeSleep:
                    SlotPatternSelectUiPopupList.selection = "ThreeSleep";
                    break;
                case CmSlotPattern.ThreeReplay:
                    SlotPatternSelectUiPopupList.selection = "Replay";
                    break;
                default:
                    SlotPatternSelectUiPopupList.selection = "Random";
                    break;
            }
        }
    }

    public void OnSelectionChange(string selectedSlotPattern)
    {
        // Selections are ignored outside dev mode. An unknown label sets InvalidPattern, which
        // ActivateDevModeUi displays as "Random".
        if (RbDebug._setting._IsDevMode)
        {
            switch (selectedSlotPattern)
            {
                case "Random":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.InvalidPattern;
                    break;
                case "NotMatch":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.NoMatchSlot;
                    break;
                case "TwoConquest":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.TwoBurst;
                    break;
                case "ThreeConquest":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.ThreeBurst;
                    break;
                case "TwoParts":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.TwoSteal;
                    break;
                case "ThreeParts":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.ThreeSteal;
                    break;
                case "TwoKaizin":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.TwoSearch;
                    break;
                case "ThreeKaizin":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.ThreeSearch;
                    break;
                case "Battle":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.TwoDanger;
                    break;
                case "Raid":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.ThreeDanger;
                    break;
                case "TwoSleep":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.TwoSleep;
                    break;
                case "ThreeSleep":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.ThreeSleep;
                    break;
                case "Replay":
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.ThreeReplay;
                    break;
                default:
                    RbDebug._setting._cmSlotPatternNew = CmSlotPattern.InvalidPattern;
                    break;
            }
        }
    }

    public void UpdateNoMatchRandomSlotIdList(int missionDbId)
    {
        // Clearing first means only the ids the database adds remain in the list.
        _noMatchSlotIdList.Clear();

        CmSlotPatternDbMgr.Instance.GetNoMatchSlotIdList(
            _noMatchSlotIdList
        );
    }
}
