/*
 * Drives the battle slot machine built on SlotMachUiCtrl. On the final reel stop it turns the
 * result's slot pattern into a gimmick animation and highlights the matched line;
 * HandleDeactiveSlotEffectUiCtrl then waits and starts the battle turn in BattleUiCtrl. Init needs
 * TacticsMachUiInitData and builds dictionaries of match-effect tweens and level labels, keyed by
 * action type. CvEventMgr events open or close per-reel shutters and record the next slot pattern,
 * which decides which match icon pulses. In dev mode a popup list reads and writes the debug slot
 * pattern.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TacticsMachUiCtrl : SlotMachUiCtrl
{

    // 戦闘画面に当たるやつ
    public BattleUiCtrl _battleUictrl;

    /// <summary>
    /// Indexed by battle slot index, the same index used for _reelUiList in
    /// HandleActivateReelEvent.
    /// </summary>
    public GameObject[] _shutterSpList;

    public AudioClip[] _slotSoundList;

    // 以下，サイドランプ関係
    public GameObject _ReelSideLampLPivot;
    public GameObject _ReelSideLampRPivot;
    public UIWidget _ReelSideLampL;
    public UIWidget _ReelSideLampR;
    public UIWidget _ReelSideBackLampL;
    public UIWidget _ReelSideBackLampR;

    // 以下，黒い板
    public UIWidget[] _ReelBlackScreen;

    // 以下，スロットに微妙に奥行を与えるためのピボットたち
    public GameObject[] _ReelPivots0;
    public GameObject[] _ReelPivots1;
    public GameObject[] _ReelPivots2;

    public UIWidget _LeverUp;

    public UIWidget _LeverDown;

    /// <summary>
    /// Set by HandleSetNextTmSlotPatternEvent and read by both match-effect icon handlers to pick
    /// the action type. It must be set before those handlers run.
    /// </summary>
    private TacticsMachSlotPattern _nextTacticsMachSlotPattern;

    // 敵やスロットにあるマッチした時のエフェクトの初期化
    [SerializeField]
    public GameObject _ParentMatchEffect;
    /// <summary>
    /// Used as the duration of each icon's ping-pong color tween.
    /// </summary>
    [SerializeField]
    public float _MatchEffectIconSpLightRatio;
    /// <summary>
    /// Array order decides the action type: element 0 maps to ActionType 1, element 1 to ActionType
    /// 2, and so on.
    /// </summary>
    [SerializeField]
    private UISprite[] _MatchEffectIconSpArray;
    private Dictionary<ActionType, TweenColor> _MatchEffectIconSpDic;
    [SerializeField]
    private UILabel[] _MatchEffectLevelLbArray;
    private Dictionary<ActionType, UILabel> _MatchEffectLevelLbDic;

    // 以下，シードを設定する機能持たせるやつ
    public GameObject _SlotPatternSelectUi;

    /// <summary>
    /// Result data read on the final reel stop and in HandleDeactiveSlotEffectUiCtrl, so it must be
    /// set before the reels stop.
    /// </summary>
    public TacticsMachResultCvData _tacticsMachResultCvData;

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        // initData must be a TacticsMachUiInitData. Any other value, or null, leaves uiInitData
        // null, and the next line throws.
        TacticsMachUiInitData uiInitData = initData as TacticsMachUiInitData;
        _battleUictrl = uiInitData._battleUiCtrl;

        InitSlotIconSprites(0);
        this.InitMatchEffectIconSp();
        this.InitMatchEffectLevelLb();
    }

    private void InitMatchEffectIconSp()
    {
        _MatchEffectIconSpDic = new Dictionary<ActionType, TweenColor>();

        int sequence = _MatchEffectIconSpArray.Length;
        // Starting at 1 means five sprites map to ActionTypes 1–5, the same range that
        // HandleActivateSlotMatchEffectIcnEvent accepts.
        int actionTypeIndex = 1;
        for (int i = 0; i < sequence; ++i)
        {
            UISprite sprite = _MatchEffectIconSpArray[i];
            // A TweenColor is added to each sprite at runtime and left disabled, so nothing pulses
            // until Play is called.
            TweenColor tweenColor = sprite.gameObject.AddComponent<TweenColor>();
            tweenColor.style = UITweener.Style.PingPong;
            tweenColor.ignoreTimeScale = false;
            tweenColor.duration = _MatchEffectIconSpLightRatio;
            tweenColor.to = ClientViewConst._colorSetting._SlotMatchEffectIcnPassiveColor;
            tweenColor.enabled = false;
            _MatchEffectIconSpDic.Add((ActionType)(actionTypeIndex), tweenColor);

            ++actionTypeIndex;
        }
    }

    private void InitMatchEffectLevelLb()
    {
        _MatchEffectLevelLbDic = new Dictionary<ActionType, UILabel>();

        int sequence = _MatchEffectLevelLbArray.Length;
        int actionTypeIndex = 1;
        for (int i = 0; i < sequence; ++i)
        {
            _MatchEffectLevelLbDic.Add((ActionType)(actionTypeIndex), _MatchEffectLevelLbArray[i]);
            ++actionTypeIndex;
        }

        List<ActionTypeEffectInfo> actionTypeEffectInfoList = null;
        // The loop below reads actionTypeEffectInfoList straight after this send. The callback
        // must therefore run before the send returns; otherwise the list is still null.
        CvEventMgr.SendReqActionTypeEffectInfoListEvent(null, (eventArgs) =>
            {
                CvEventMgr.ResActionTypeInfoList resActionTypeInfoList = eventArgs as CvEventMgr.ResActionTypeInfoList;
                actionTypeEffectInfoList = resActionTypeInfoList._actionTypeEffectInfoList;
            }
        );

        foreach (ActionTypeEffectInfo actionTypeEffectInfo in actionTypeEffectInfoList)
        {
            // Every action type in the response needs a label entry, because the dictionary
            // indexer throws on a missing key.
            _MatchEffectLevelLbDic[actionTypeEffectInfo._actionType].text = actionTypeEffectInfo._level.ToString();
        }
    }

    protected override void SetSmType()
    {
        _smType = SlotMachType.TacticsMach;
    }

    protected override void InitEventHandler()
    {
        base.InitEventHandler();
        // Assignment, not +=, replaces any earlier handler, so only this instance receives reel
        // activation events.
        CvEventMgr.HandleActivateReelEvent = HandleActivateReelEvent;
    }

    protected override void UninitEventHandler()
    {
        base.UninitEventHandler();
    }

    public override void Activate()
    {
        base.Activate();
        // Every shutter opens on activation; HandleActivateReelEvent closes shutters reel by reel
        // later.
        foreach (var shutterSp in _shutterSpList)
        {
            NGUITools.SetActive(shutterSp,false);
        }
        ActivateDevModeUi();
    }

    protected override void OnReelVisuallyStopped(int stopCount, bool[] stoppedReel)
    {
        // The first two stops highlight partial matches; a stop count of 3 or more is treated as
        // the final stop.
        if (stopCount < 3)
        {
            // 一つ以上停止したリールのマッチする図柄のスロットのIDを返す。
            GimmickManager.instance.HighlightSlotOnMidStop(stopCount, stoppedReel);
        }
        else
        {
            TacticsMachSlotPattern tacticsMachSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern(_tacticsMachResultCvData._slotPatternId);

            GimmickAction gimmickActionType = GimmickAction.Default;
            // The Two and Three variants of each pattern share one gimmick. Any other pattern,
            // including no match, plays Draw.
            switch (tacticsMachSlotPattern)
            {
                case TacticsMachSlotPattern.TwoNormalAttack:
                case TacticsMachSlotPattern.ThreeNormalAttack:
                {
                    gimmickActionType = GimmickAction.ThreeMatchBar;
                    break;
                }
                
                case TacticsMachSlotPattern.TwoProvoke:
                case TacticsMachSlotPattern.ThreeProvoke:
                {
                    gimmickActionType = GimmickAction.ThreeMatchBell;
                    break;
                }
                
                case TacticsMachSlotPattern.TwoSearch:
                case TacticsMachSlotPattern.ThreeSearch:
                {
                    gimmickActionType = GimmickAction.ThreeMatchCherry;
                    break;
                }
                
                case TacticsMachSlotPattern.TwoSpecialAttack:
                case TacticsMachSlotPattern.ThreeSpecialAttack:
                {
                    gimmickActionType = GimmickAction.ThreeMatchSeven;
                    break;
                }
                
                case TacticsMachSlotPattern.TwoSleep:
                case TacticsMachSlotPattern.ThreeSleep:
                {
                    gimmickActionType = GimmickAction.ThreeMatchWatermelon;
                    break;
                }
                
                default:
                {
                    gimmickActionType = GimmickAction.Draw;
                    break;
                }
            }
            
            GimmickManager.instance.DoAction(gimmickActionType);

            // There are three highlight cases. Invalid means no match. A present dictionary means
            // two matched lines, and only the entry for _slotMatchLine is highlighted. Otherwise
            // the plain slot id list is used.
            if (_tacticsMachResultCvData._slotMatchLine == SlotMatchLineType.Invalid)
            {
                GimmickManager.instance.HighlightSlotOnFinalStop(SlotMatchLineType.Invalid, null);
            }
            // マッチしているのが2ラインの場合
            else if (_tacticsMachResultCvData._slotDataListDict != null)
            {
                foreach(KeyValuePair<SlotMatchLineType,List<SlotIdData>> kvp in _tacticsMachResultCvData._slotDataListDict)
                {
                    // If the dictionary has no entry for the match line, nothing is highlighted.
                    if (kvp.Key == _tacticsMachResultCvData._slotMatchLine)
                    {
                        GimmickManager.instance.HighlightSlotOnFinalStop(_tacticsMachResultCvData._slotMatchLine,kvp.Value);
                    }
                }
            }
            else
            {
                // 一列以上マッチした図柄　有効なスロットのIDを返す。
                GimmickManager.instance.HighlightSlotOnFinalStop(
                _tacticsMachResultCvData._slotMatchLine,
                _tacticsMachResultCvData._slotIdDataList
                );
            }

        }
    }

    public IEnumerator HandleDeactiveSlotEffectUiCtrl()
    {
        TacticsMachSlotPattern tacticsMachSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern(_tacticsMachResultCvData._slotPatternId);

        float delay = 0.0f;
        // The delay applies only when a matching pattern came up. A no-match or invalid pattern
        // waits zero seconds, which still resumes on a later frame.
        if (tacticsMachSlotPattern != TacticsMachSlotPattern.InvalidPattern && tacticsMachSlotPattern != TacticsMachSlotPattern.IndivisualAction)
        {
            delay = ClientViewConst._setting._cmNewUiSetting._slotMatchGimmickActionDelay;
        }

        yield return new WaitForSeconds(delay);

        // A null action list starts the turn with no actions, which is the no-match case.
        if (_tacticsMachResultCvData._actionCvDataList != null)
        {
            _battleUictrl.StartBattleTurn(_tacticsMachResultCvData._actionCvDataList);
        }
        else
        {
            // マッチ無しの時
            _battleUictrl.StartBattleTurn();
        }
    }

    /// <summary>
    /// Reads the match slot id from the slot pattern's DB record.
    /// </summary>
    protected virtual int GetMatchSlotId(int slotPatternId)
    {
        TacticsMachSlotPatternDbData tacticsMachSlotPatternDbData = TacticsMachSlotPatternDbMgr.Instance.GetTmSlotPatternDataDb(slotPatternId);
        return tacticsMachSlotPatternDbData.matchSlotId;
    }

    public void UpdateNoMatchRandomSlotIdList()
    {
        // Clearing first means the list holds only the ids from the DB call.
        _noMatchSlotIdList.Clear();
        TacticsMachSlotPatternDbMgr.Instance.GetNoMatchSlotIdList(_noMatchSlotIdList);
    }

    public override void HandleDeactivateEvent()
    {
        base.HandleDeactivateEvent();

        // After the base handling, reports to listeners that the slot machine is no longer active.
        CvEventMgr.SendSlotMachActivatedEvent(new CvEventMgr.SlotMachActivatedEventArgs(false));
    }

    // バトルスロットが非アクティブな時に対応したシャッターを利用する
    private void HandleActivateReelEvent(System.EventArgs eventArgs)
    {
        CvEventMgr.ActivateReelEventArgs activateReelEventArgs = eventArgs as CvEventMgr.ActivateReelEventArgs;
        // _battleSlotIndex must be valid for both _shutterSpList and _reelUiList.
        GameObject shutter = _shutterSpList[activateReelEventArgs._battleSlotIndex];
        // The shutter is shown first and hidden again if the reel is active. The net effect is
        // that an active reel is open and an inactive reel is closed with a sound.
        NGUITools.SetActive(shutter, true);
        ReelUiCtrl targetReelUiCtrl = _reelUiList[activateReelEventArgs._battleSlotIndex].GetComponent<ReelUiCtrl>();
        if (activateReelEventArgs._isActive)
        {
            NGUITools.SetActive(shutter, false);
        }
        else
        {
            // The close sound is bound to the shutter object under slot "1"; LoadSfxCb does
            // nothing with the events it gets.
            SfxContainer sfxContainer = SfxManager.instance.LoadSfxBySfxId(
                "close_slot_shutter", 0.0f, null, LoadSfxCb);
            sfxContainer.SetGameObjectSlot("1", shutter);
        }
        // Reel availability follows the event's active flag.
        targetReelUiCtrl._isAvailable = activateReelEventArgs._isActive;
    }

    public void LoadSfxCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {

    }

    /// <summary>
    /// The body is empty, so changing test mode has no effect in this subclass.
    /// </summary>
    protected override void ChangeReelCorrectionTestMode(bool testMode)
    {
    }

    public void SetNextSlotPatternIdPredicted(int slotPatternId)
    {
        // Stores the predicted pattern id in the shared state manager.
        _stateMgr._currentSlotPatternPredicted = slotPatternId;
    }

    // 以下，シードをセットするやつに関する処理

    private void ActivateDevModeUi()
    {
        // Hidden by default; only dev mode shows the pattern selector.
        _SlotPatternSelectUi.SetActive(false);

        if (RbDebug._setting._IsDevMode)
        {
            _SlotPatternSelectUi.SetActive(true);

            var list = _SlotPatternSelectUi.GetComponent<UIPopupList>();

            // These strings must match the popup options and the cases in OnSelectionChange.
            // Patterns not listed show "Random".
            switch (RbDebug._setting._tmSlotPattern)
            {
                case TacticsMachSlotPattern.InvalidPattern:
                    list.selection = "Random";
                    break;
                case TacticsMachSlotPattern.IndivisualAction:
                    list.selection = "NotMatch";
                    break;
                case TacticsMachSlotPattern.TwoNormalAttack:
                    list.selection = "TwoFriend";
                    break;
                case TacticsMachSlotPattern.ThreeNormalAttack:
                    list.selection = "ThreeFriend";
                    break;
                case TacticsMachSlotPattern.TwoSpecialAttack:
                    list.selection = "TwoSpecial";
                    break;
                case TacticsMachSlotPattern.ThreeSpecialAttack:
                    list.selection = "ThreeSpecial";
                    break;
                case TacticsMachSlotPattern.TwoSearch:
                    list.selection = "TwoCoin";
                    break;
                case TacticsMachSlotPattern.ThreeSearch:
                    list.selection = "ThreeCoin";
                    break;
                case TacticsMachSlotPattern.TwoProvoke:
                    list.selection = "TwoEvade";
                    break;
                case TacticsMachSlotPattern.ThreeProvoke:
                    list.selection = "ThreeEvade";
                    break;
                case TacticsMachSlotPattern.TwoSleep:
                    list.selection = "TwoSleep";
                    break;
                case TacticsMachSlotPattern.ThreeSleep:
                    list.selection = "ThreeSleep";
                    break;
                default:
                    list.selection = "Random";
                    break;
            }
        }
    }

    /// <summary>
    /// The reverse of the mapping in ActivateDevModeUi. Unknown strings fall back to
    /// InvalidPattern, and nothing changes outside dev mode.
    /// </summary>
    public void OnSelectionChange(string selectedSlotPattern)
    {
        if (RbDebug._setting._IsDevMode)
        {
            switch (selectedSlotPattern)
            {
                case "Random":
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.InvalidPattern;
                    break;
                case "NotMatch":
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.IndivisualAction;
                    break;
                case "TwoFriend":
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.TwoNormalAttack;
                    break;
                case "ThreeFriend":
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.ThreeNormalAttack;
                    break;
                case "TwoSpecial":
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.TwoSpecialAttack;
                    break;
                case "ThreeSpecial":
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.ThreeSpecialAttack;
                    break;
                case "TwoCoin":
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.TwoSearch;
                    break;
                case "ThreeCoin":
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.ThreeSearch;
                    break;
                case "TwoEvade":
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.TwoProvoke;
                    break;
                case "ThreeEvade":
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.ThreeProvoke;
                    break;
                case "TwoSleep":
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.TwoSleep;
                    break;
                case "ThreeSleep":
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.ThreeSleep;
                    break;
                default:
                    RbDebug._setting._tmSlotPattern = TacticsMachSlotPattern.InvalidPattern;
                    break;
            }
        }
    }

    protected override void HandleActivateSlotMatchEffectIcnEvent()
    {
        base.HandleActivateSlotMatchEffectIcnEvent();

        ActionType actionType = TacticsMachSlotPatternDbMgr.GetActionTypeTmSlotPattern(_nextTacticsMachSlotPattern);
        // Only action types 1–5 pulse. This requires at least five sprites in
        // _MatchEffectIconSpArray, or the dictionary lookup throws.
        if (0 < (int)actionType && (int)actionType < 6)
        {
            TweenColor tweenColor = _MatchEffectIconSpDic[actionType];
            // Play(true) runs the tween forward; with the PingPong style it keeps pulsing until
            // disabled.
            tweenColor.Play(true);
        }
    }

    public override void HandleDeactivateSlotMatchEffectIcnEvent()
    {
        base.HandleDeactivateSlotMatchEffectIcnEvent();

        ActionType actionType = TacticsMachSlotPatternDbMgr.GetActionTypeTmSlotPattern(_nextTacticsMachSlotPattern);
        // The ContainsKey guard skips types that have no sprite. Disabling the tween leaves its
        // last color, so the color is reset to white afterwards.
        if (_MatchEffectIconSpDic.ContainsKey(actionType))
        {
            TweenColor tweenColor = _MatchEffectIconSpDic[actionType];
            tweenColor.enabled = false;
            tweenColor.color = Color.white;
        }
    }

    public override void HandleSetNextTmSlotPatternEvent(TacticsMachSlotPattern tacticsMachSlotPattern)
    {
        base.HandleSetNextTmSlotPatternEvent(tacticsMachSlotPattern);

        // Stored after the base handling, ready for the next match-effect icon activation.
        _nextTacticsMachSlotPattern = tacticsMachSlotPattern;
    }

    public void DeactivateAllMatchEffectIcon()
    {
        // Hiding the parent removes all match icons and level labels at once.
        NGUITools.SetActive(_ParentMatchEffect, false);
    }
}

/// <summary>
/// Passes the BattleUiCtrl that TacticsMachUiCtrl.Init needs in order to start battle turns.
/// </summary>
public class TacticsMachUiInitData : IUiInitData
{
    public TacticsMachUiInitData(BattleUiCtrl battleUiCtrl)
    {
        _battleUiCtrl = battleUiCtrl;
    }
    public BattleUiCtrl _battleUiCtrl { get; private set; }
}
