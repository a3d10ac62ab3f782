/*
 * Decides where each slot reel should come to rest so that its visible symbols agree with a slot
 * pattern chosen elsewhere. DoReelCorrection is the entry point for one reel. It picks the pattern
 * source in a fixed priority: debug setting, maximum-mode prediction, ceiling event, auto or
 * reward-state prediction, and otherwise the checked prediction path. Every path that retargets
 * ends in a cell index handed to that reel's ReelUiCtrl.CorrectReel. The cell comes from a
 * per-machine mapping of pattern to symbol id, which ReelUiCtrl.GetNearestGoalIndex resolves from
 * the reel's current cell. _stoppedReelMatchedPosDict is shared across the stops of one spin, so
 * Initialize must run once and DoReset before each spin.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reel regular.
/// </summary>
public class ReelCorrector : MonoBehaviour {
    private SlotMachUiCtrl _smUi;       //!< Slot Machine Ui ( Main ).
    private SmUiStateManager _stateMgr; //!< State Manager.

    /// <summary>
    /// DoReelCorrection sets this to true before choosing a correction path; nothing in this class
    /// sets it back to false.
    /// </summary>
    public bool _isCorrectingReels;         //!< リール補正中かどうかフラグ.
    /// <summary>
    /// Written on the second reel stop. The third stop only runs the slot match check once more
    /// than _reelCorrectionDelay seconds have passed since this time.
    /// </summary>
    private float _secondReelStoppedTime;   //!< 真ん中のリールが止まった時間.

    /// <summary>
    /// Keys 0 to 2 are reel indexes. The indexer reads in DetermineRandomPatternByPrediction,
    /// ModifyTargetGoalIndexByPredictedPattern and both slot index methods throw
    /// KeyNotFoundException unless DoReset has added all three keys.
    /// </summary>
    private Dictionary<int, SlotLinePos> _stoppedReelMatchedPosDict = new Dictionary<int, SlotLinePos>();    //!< 止まったリールがもしヒットする場合の、図柄がそろう位置（上・中央・下のいずれか）.

    // ====================================================================================================
    /* move - public region */
    /// <summary>
    /// 初期化処理.
    /// </summary>
    /// <param name="smUi">SlotMachineのＵＩコントローラ.</param>
    /// <param name="stateMgr">スロットマシンの状態管理クラスのインスタンス.</param>
    public void Initialize(SlotMachUiCtrl smUi, SmUiStateManager stateMgr) {
        // Every correction path dereferences both references, so this must run before the first
        // DoReelCorrection call.
        _smUi = smUi;
        _stateMgr = stateMgr;            
    }

    /// <summary>
    /// 止まったリールがもしヒットする場合の、図柄がそろう位置（上・中央・下のいずれか）を初期化.
    /// </summary>
    public void DoReset() {
        // Clear comes first because Dictionary.Add throws on a key that already exists. Resetting
        // all three reels to Invalid is what lets DetermineRandomPatternByPrediction tell which
        // reel stopped first.
        _stoppedReelMatchedPosDict.Clear();
        _stoppedReelMatchedPosDict.Add(0, SlotLinePos.Invalid);
        _stoppedReelMatchedPosDict.Add(1, SlotLinePos.Invalid);
        _stoppedReelMatchedPosDict.Add(2, SlotLinePos.Invalid);
    }
    // ====================================================================================================

    // ====================================================================================================
    /// <summary>
    /// 引数のインデックスのリールに関するリール補正を行う.
    /// </summary>
    /// <param name="reelIndex">リールのインデックス.</param>
    public void DoReelCorrection(int reelIndex)
    {
        bool isCeilingEvent = false;

        // 天井演出が発生するかどうか取得.
        SmUiState curSmUiState = _stateMgr.GetCurStateObject();
        // The as-cast yields null unless the current state is a SmUiState_Spinning, so this method
        // expects to be called only while the machine is in that state.
        SmUiState_Spinning curStateObj = _stateMgr.GetCurStateObject() as SmUiState_Spinning;
        isCeilingEvent = curStateObj.IsCeilingEventOccurred();


        // With these defaults, machines other than ConquestMach never take the maximum-mode
        // branch, whatever the predicted id.
        bool isMaximumMode = false;
        int predictedSlotPatternId = 1;
        if (_smUi.GetSmType() == SlotMachType.ConquestMach)
        {
            var cmUi = _smUi as ConquestMachNewUiCtrl;
            isMaximumMode = cmUi._isMaximumMode;
            predictedSlotPatternId = _stateMgr._currentSlotPatternPredicted;
        }

        _isCorrectingReels = true;
        // Branches are tried in priority order: an enabled debug pattern overrides everything,
        // then maximum mode, then a ceiling event, then auto or reward-state play. Only manual
        // play outside the reward state reaches the checked path.
        if (IsCheatEnabled())
        {
            DoReelCorrectWithCheat(reelIndex);  // デバッグEditorに設定したスロットパターンを寄せて停止させる.
        }
        else if (isMaximumMode && predictedSlotPatternId != 0 && predictedSlotPatternId != -1)
        {
            // Reached only with isMaximumMode true, which needs a ConquestMach, and a predicted id
            // other than 0 and -1; those two ids fall through to the ceiling check. The Tm pattern
            // stays InvalidPattern because DoReelCorrectWithForcedPattern reads only cmPattern on
            // a ConquestMach.
            var cmSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(predictedSlotPatternId);
            var tmSlotPattern = TacticsMachSlotPattern.InvalidPattern;
            DoReelCorrectWithForcedPattern(reelIndex, cmSlotPattern, tmSlotPattern);   // 最強勇者GET!;戦国演武の種だ!の場合は演出で確定しているパターンに寄せて停止させる.
        } 
        else if (isCeilingEvent)
        {
            CmSlotPattern cmSlotPattern = CmSlotPattern.InvalidPattern;
            TacticsMachSlotPattern tmSlotPattern = TacticsMachSlotPattern.InvalidPattern;
            // GetCeilingEventSlotPattern fills only the Cm pattern. On a TacticsMach both stay
            // InvalidPattern, which maps to symbol id -1 in GetTmSlotIndexToForceMove.
            GetCeilingEventSlotPattern(out cmSlotPattern, out tmSlotPattern);

            DoReelCorrectWithForcedPattern(reelIndex, cmSlotPattern, tmSlotPattern);   // 天井演出が起動した場合は天井演出で確定しているパターンに寄せて停止させる.
        } else
        {
            bool isBefBattleReward = false;
            var tmUiCtrl = _smUi as TacticsMachUiCtrl;
            if (tmUiCtrl != null)
            {
                // The reward-state check applies only when the UI is a TacticsMachUiCtrl whose
                // battle controller is a BattleMissionSceneUiCtrl; every other combination leaves
                // isBefBattleReward false.
                var sceneUi = tmUiCtrl._battleUictrl as BattleMissionSceneUiCtrl;
                if (sceneUi != null)
                {
                    isBefBattleReward = (sceneUi._battleMissionState == BattleMissionState.Reward);
                }
            }

            if (_smUi._curControlType == SlotMachControlType.Auto || isBefBattleReward)   // オートモード中は必ず仮止めの図柄に寄せて停止させる.
            {
                var cmSlotPattern = CmSlotPattern.InvalidPattern;
                var tmSlotPattern = TacticsMachSlotPattern.InvalidPattern;

                // Only the pattern for the current machine type is looked up. The other stays
                // InvalidPattern and is ignored by DoReelCorrectWithForcedPattern.
                if (_smUi.GetSmType() == SlotMachType.ConquestMach)
                {
                    cmSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(_stateMgr._currentSlotPatternPredicted);
                }
                else if (_smUi.GetSmType() == SlotMachType.TacticsMach)
                {
                    tmSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern(_stateMgr._currentSlotPatternPredicted);
                }
                else
                {
                    //!< Nop.
                }
                // 止まったリールがオートで動いていた分、そのままストップすると早いので補正をかける.
                DoReelCorrectWithForcedPattern(reelIndex, cmSlotPattern, tmSlotPattern);    
            }
            else
            {
                DoReelCorrectWithCheck(reelIndex);              // 仮決めのスロットパターンに寄せて停止させる.
            }
        }
    }

    // ====================================================================================================
    /// <summary>
    /// 引数のインデックスのリールに対してリール補正を行う.
    /// リール補正チートをＯＮの時のみ機能するメソッド.
    /// </summary>
    /// <param name="reelIndex">リールのインデックス.</param>
    private void DoReelCorrectWithCheat(int reelIndex)
    {
        // リール補正チートをＯＮの時のみ機能するメソッド.
        ReelUiCtrl reelUiCtrl = _smUi._reelUiList[reelIndex].GetComponent<ReelUiCtrl>();
        // Stays -1 for machine types other than ConquestMach and TacticsMach, and that -1 is still
        // passed to CorrectReel.
        int cellIndex = -1;
        if (_smUi.GetSmType() == SlotMachType.ConquestMach)
        {
            cellIndex = GetCmSlotIndexToForceMove(reelIndex, RbDebug._setting._cmSlotPatternNew);
        }
        else if (_smUi.GetSmType() == SlotMachType.TacticsMach)
        {
            int id = -1;
            // Only IndivisualAction reads a per-reel id from the debug id list; every other
            // pattern passes -1.
            if (RbDebug._setting._tmSlotPattern == TacticsMachSlotPattern.IndivisualAction)
            {
                id = RbDebug._setting._tmSlotIdList[reelIndex];
            }
            cellIndex = GetTmSlotIndexToForceMove(reelIndex, RbDebug._setting._tmSlotPattern, id);
        }
        else
        {
            //!< Nop.
        }
        reelUiCtrl.CorrectReel(cellIndex);
    }

    /// <summary>
    /// 引数のインデックスのリールに対して、指定したスロットパターンに対してリール補正を行う.
    /// </summary>
    /// <param name="reelIndex">リールのインデックス.</param>
    private void DoReelCorrectWithForcedPattern(int reelIndex, CmSlotPattern cmPattern, TacticsMachSlotPattern tmPattern)
    {
        ReelUiCtrl reelUiCtrl = _smUi._reelUiList[reelIndex].GetComponent<ReelUiCtrl>();
        int cellIndex = -1;
        if (_smUi.GetSmType() == SlotMachType.ConquestMach)
        {
            cellIndex = GetCmSlotIndexToForceMove(reelIndex, cmPattern);
        }
        else if (_smUi.GetSmType() == SlotMachType.TacticsMach)
        {
            cellIndex = GetTmSlotIndexToForceMove(reelIndex, tmPattern, -1);
        }
        else
        {
            //!< Nop.
        }
        reelUiCtrl.CorrectReel(cellIndex);
    }


    /// <summary>
    /// 引数のインデックスのリールに対してリール補正を行う.
    /// </summary>
    /// <param name="reelIndex">リールのインデックス.</param>
    private void DoReelCorrectWithCheck(int reelIndex)
    {
        ReelUiCtrl reelUiCtrl = _smUi._reelUiList[reelIndex].GetComponent<ReelUiCtrl>();
        UIReel uiReel = _smUi._reelUiList[reelIndex].GetComponent<UIReel>();

        int NoMatchId = CmSlotPatternDbMgr.GetCmSlotPatternId(CmSlotPattern.NoMatchSlot);   // 外れ図柄.

        // 有効なスロットパターンの場合補正処理を継続.
        if (_stateMgr._currentSlotPatternPredicted != -1 && _stateMgr._currentSlotPatternPredicted != NoMatchId)
        {
            // 止まったリールと止まろうとしているリールとの数が満たした場合、
            if (_smUi._stopCount == 3 && Time.time - _secondReelStoppedTime > ClientViewConst._setting._smUiCommonSetting._reelCorrectionDelay)
            {
                // The third stop does no retargeting here. Once the delay after the second stop
                // has passed, matching is handed to the slot match corrector. Before that, the
                // third reel gets neither the check nor a new target, and only the stop call below
                // applies.
                _smUi._slotMatchCorrector.Check(_smUi._slotPatternGroupId, _stateMgr._currentSlotPatternPredicted, reelIndex);
            }


            // Only the first and second stops are steered onto the predicted pattern.
            if (_smUi._stopCount == 1 || _smUi._stopCount == 2)     // 1つ目、２つ目の場合.
            {
                if (_smUi._stopCount == 2)
                {
                    _secondReelStoppedTime = Time.time;
                }

                int cellIndex = -1;     // 停止するセルのインデックス.
                // Must run before the target lookup, because GetCmSlotIndexToForceMove,
                // GetTmSlotIndexToForceMove and ModifyTargetGoalIndexByPredictedPattern all read
                // this reel's row from _stoppedReelMatchedPosDict.
                DetermineRandomPatternByPrediction(reelIndex);
                if (_smUi.GetSmType() == SlotMachType.ConquestMach)
                {
                    var cmSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(_stateMgr._currentSlotPatternPredicted);
                    cellIndex = GetCmSlotIndexToForceMove(reelIndex, cmSlotPattern);
                    cellIndex = ModifyTargetGoalIndexByPredictedPattern(reelIndex, cellIndex);
                    int curCellIndex = (uiReel.GetCellIndex() + 1);    
                    reelUiCtrl.CorrectReel(cellIndex);
                }

                // 戦国のスロットパターンに対する停止位置調整.
                if (_smUi.GetSmType() == SlotMachType.TacticsMach)
                {
                    var tmSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern(_stateMgr._currentSlotPatternPredicted);
                    // IndivisualAction and InvalidPattern get no CorrectReel call here, so only
                    // the stop call below applies to them.
                    if (tmSlotPattern != TacticsMachSlotPattern.IndivisualAction &&
                        tmSlotPattern != TacticsMachSlotPattern.InvalidPattern)
                    {
                        cellIndex = GetTmSlotIndexToForceMove(reelIndex, tmSlotPattern, -1);
                        cellIndex = ModifyTargetGoalIndexByPredictedPattern(reelIndex, cellIndex);
                        reelUiCtrl.CorrectReel(cellIndex);
                    }
                }

            }

            // 止まるアニメーション速度が遅く無い場合すぐに停止させる.
            if (!reelUiCtrl.needReelCorrectionStop)
            {
                // A reel whose ReelUiCtrl reports needReelCorrectionStop is not stopped here;
                // otherwise it is stopped right after any retargeting above.
                reelUiCtrl.StopReelCorrect();
            }
        }
        else
        {
            // An unpredicted (-1) or no-match prediction stops the reel without moving it to any
            // target.
            reelUiCtrl.StopReelCorrect();
        }
    }

    /// <summary>
    /// Determines whether this instance is cheat enabled.
    /// </summary>
    /// <returns><c>true</c> if this instance is cheat enabled; otherwise, <c>false</c>.</returns>
    private bool IsCheatEnabled()
    {
        // Returns false for any machine type other than TacticsMach and ConquestMach. For both,
        // debug or dev mode must be on and a pattern must be selected; for ConquestMach,
        // NoMatchSlot also counts as not selected.
        bool result = false;
        if (_smUi.GetSmType() == SlotMachType.TacticsMach)
        {
            result = (RbDebug._setting._isDebug || RbDebug._setting._IsDevMode) &&
                    !(RbDebug._setting._tmSlotPattern == TacticsMachSlotPattern.InvalidPattern);
        }

        if (_smUi.GetSmType() == SlotMachType.ConquestMach)
        {
            result = (RbDebug._setting._isDebug || RbDebug._setting._IsDevMode) &&
                    RbDebug._setting._cmSlotPatternNew != CmSlotPattern.InvalidPattern &&
                    !(RbDebug._setting._cmSlotPatternNew == CmSlotPattern.NoMatchSlot);
        }

        return result;
    }

    /// <summary>
    /// 演出により天井演出に対するスロットパターンを取得する.
    /// </summary>
    /// <param name="cmPattern">Cm pattern.</param>
    /// <param name="tmPattern">Tm pattern.</param>
    private void GetCeilingEventSlotPattern(out CmSlotPattern cmPattern, out TacticsMachSlotPattern tmPattern)
    {
        cmPattern = CmSlotPattern.InvalidPattern;
        tmPattern = TacticsMachSlotPattern.InvalidPattern;
        if (_smUi.GetSmType() == SlotMachType.ConquestMach)
        {
            var curSmUiState = _stateMgr.GetCurStateObject();
            // On a ConquestMach this expects the current state object to be a CmUiState_Spinning.
            var curStateObj = _stateMgr.GetCurStateObject() as CmUiState_Spinning;
            var ceilingEventDict = curStateObj.GetCmCeilingActivateDict();
            // A null or empty dictionary means no ceiling pattern. Otherwise the keys are tested
            // in the order THREE_STEAL, THREE_SEARCH, THREE_DANGER, TWO_DANGER, and the first true
            // one wins. Each key up to that one must exist or the indexer throws. If none is true,
            // the pattern stays InvalidPattern.
            if (ceilingEventDict == null || ceilingEventDict.Count == 0)
            {
                cmPattern = CmSlotPattern.InvalidPattern;
            }
            else if (ceilingEventDict[CmCeilingType.THREE_STEAL])
            {
                cmPattern = CmSlotPattern.ThreeSteal;
            }
            else if (ceilingEventDict[CmCeilingType.THREE_SEARCH])
            {
                cmPattern = CmSlotPattern.ThreeSearch;
            }
            else if (ceilingEventDict[CmCeilingType.THREE_DANGER])
            {
                cmPattern = CmSlotPattern.ThreeDanger;
            }
            else if (ceilingEventDict[CmCeilingType.TWO_DANGER])
            {
                cmPattern = CmSlotPattern.TwoDanger;
            }
            else
            {
                cmPattern = CmSlotPattern.InvalidPattern;
            }
        }
    }

    /// <summary>
    /// 仮決めのスロットパターンを元にランダムのスロットパターンをどれにするか決める.
    /// </summary>
    /// <param name="reelIndex">リールインデックス.</param>
    private void DetermineRandomPatternByPrediction(int reelIndex)
    {

        // 図柄がそろう場所はfix.
        if (_smUi._stopCount == 1 && reelIndex == 0)
        {
            // The first stopped reel gets one of the SlotLinePos values numbered 0 to 2;
            // Random.Range with int arguments excludes its upper bound.
            _stoppedReelMatchedPosDict[0] = (SlotLinePos)UnityEngine.Random.Range(0, 3);
        }
        else if (_smUi._stopCount == 2 && _stoppedReelMatchedPosDict[0] != SlotLinePos.Invalid)
        {
            // On the second stop, the row of the reel that stopped first constrains this reel's
            // row. Because DoReset leaves the other entries Invalid, only the block keyed on the
            // first-stopped reel passes its Invalid test. A block whose own reel is the one now
            // stopping has no case for it and does nothing. One rand value is drawn per block and
            // shared by both of its branches.
            int rand = UnityEngine.Random.Range(0, 2);
            if (reelIndex == 1)
            {
                // With the left reel first on Upper, the middle reel becomes Upper or Center and
                // the right reel becomes Upper or Lower. For example, rand 1 with reelIndex 2
                // gives Lower.
                if (_stoppedReelMatchedPosDict[0] == SlotLinePos.Upper)
                {
                    _stoppedReelMatchedPosDict[1] = rand == 0 ? SlotLinePos.Upper : SlotLinePos.Center;
                }

                if (_stoppedReelMatchedPosDict[0] == SlotLinePos.Center)
                {
                    _stoppedReelMatchedPosDict[1] = SlotLinePos.Center;
                }

                if (_stoppedReelMatchedPosDict[0] == SlotLinePos.Lower)
                {
                    _stoppedReelMatchedPosDict[1] = (rand == 0) ? SlotLinePos.Center : SlotLinePos.Lower;
                }
            }

            if (reelIndex == 2)
            {
                if (_stoppedReelMatchedPosDict[0] == SlotLinePos.Upper)
                {
                    _stoppedReelMatchedPosDict[2] = rand == 0 ? SlotLinePos.Upper : SlotLinePos.Lower;
                }

                if (_stoppedReelMatchedPosDict[0] == SlotLinePos.Center)
                {
                    _stoppedReelMatchedPosDict[2] = SlotLinePos.Center;
                }

                if (_stoppedReelMatchedPosDict[0] == SlotLinePos.Lower)
                {
                    _stoppedReelMatchedPosDict[2] = rand == 0 ? SlotLinePos.Upper : SlotLinePos.Lower;
                }
            }
        }

        if (_smUi._stopCount == 1 && reelIndex == 1)
        {
            _stoppedReelMatchedPosDict[1] = (SlotLinePos)UnityEngine.Random.Range(0, 3);
        }
        else if (_smUi._stopCount == 2 && _stoppedReelMatchedPosDict[1] != SlotLinePos.Invalid)
        {
            // With the middle reel first, Upper and Lower are copied to the stopping reel, while
            // Center lets the outer reel take any of the three values.
            if (reelIndex == 0)
            {
                if (_stoppedReelMatchedPosDict[1] == SlotLinePos.Upper)
                {
                    _stoppedReelMatchedPosDict[0] = SlotLinePos.Upper;
                }

                if (_stoppedReelMatchedPosDict[1] == SlotLinePos.Center)
                {
                    _stoppedReelMatchedPosDict[0] = (SlotLinePos)UnityEngine.Random.Range(0, 3);
                }

                if (_stoppedReelMatchedPosDict[1] == SlotLinePos.Lower)
                {
                    _stoppedReelMatchedPosDict[0] = SlotLinePos.Lower; ;
                }
            }

            if (reelIndex == 2)
            {
                if (_stoppedReelMatchedPosDict[1] == SlotLinePos.Upper)
                {
                    _stoppedReelMatchedPosDict[2] = SlotLinePos.Upper;
                }

                if (_stoppedReelMatchedPosDict[1] == SlotLinePos.Center)
                {
                    _stoppedReelMatchedPosDict[2] = (SlotLinePos)UnityEngine.Random.Range(0, 3);
                }

                if (_stoppedReelMatchedPosDict[1] == SlotLinePos.Lower)
                {
                    _stoppedReelMatchedPosDict[2] = SlotLinePos.Lower; ;
                }
            }
        }

        if (_smUi._stopCount == 1 && reelIndex == 2)
        {
            _stoppedReelMatchedPosDict[2] = (SlotLinePos)UnityEngine.Random.Range(0, 3);
        }
        else if (_smUi._stopCount == 2 && _stoppedReelMatchedPosDict[2] != SlotLinePos.Invalid)
        {
            // With the right reel first, the rules mirror the left-reel case. The left reel
            // becomes Upper or Lower from an Upper or Lower right reel, the middle reel moves at
            // most one row toward Center, and Center stays Center.
            int rand = UnityEngine.Random.Range(0, 2);
            if (reelIndex == 0)
            {
                if (_stoppedReelMatchedPosDict[2] == SlotLinePos.Upper)
                {
                    _stoppedReelMatchedPosDict[0] = (rand == 0) ? SlotLinePos.Upper : SlotLinePos.Lower;
                }

                if (_stoppedReelMatchedPosDict[2] == SlotLinePos.Center)
                {
                    _stoppedReelMatchedPosDict[0] = SlotLinePos.Center;
                }

                if (_stoppedReelMatchedPosDict[2] == SlotLinePos.Lower)
                {
                    _stoppedReelMatchedPosDict[0] = (rand == 0) ? SlotLinePos.Upper : SlotLinePos.Lower;
                }
            }

            if (reelIndex == 1)
            {
                if (_stoppedReelMatchedPosDict[2] == SlotLinePos.Upper)
                {
                    _stoppedReelMatchedPosDict[1] = rand == 0 ? SlotLinePos.Upper : SlotLinePos.Center;
                }

                if (_stoppedReelMatchedPosDict[2] == SlotLinePos.Center)
                {
                    _stoppedReelMatchedPosDict[1] = SlotLinePos.Center;
                }

                if (_stoppedReelMatchedPosDict[2] == SlotLinePos.Lower)
                {
                    _stoppedReelMatchedPosDict[1] = rand == 0 ? SlotLinePos.Center : SlotLinePos.Lower;
                }
            }
        }
    }


    /// <summary>
    /// 図柄がそろう位置（上・中央・下）に応じて、当選予定図柄のセル位置を修正する.
    /// リールの範囲外になったセル位置は反対側の端に折り返す.
    /// </summary>
    /// <param name="reelIndex">リールインデックス.</param>
    private int ModifyTargetGoalIndexByPredictedPattern(int reelIndex, int targetGoalIndex)
    {
        int tmp = targetGoalIndex;

        // Shifts the 1-based target cell by one: Upper subtracts one, Lower adds one, and Center
        // or any other value leaves it unchanged.
        switch (_stoppedReelMatchedPosDict[reelIndex])
        {
            case SlotLinePos.Upper:
                tmp--;
                break;
            case SlotLinePos.Center:
                // NOP.
                break;
            case SlotLinePos.Lower:
                tmp++;
                break;
        }

        var uiReel = _smUi._reelUiList[reelIndex].GetComponent<UIReel>();
        // Wraps one step past either end of the 1-based range 1..Count. With 20 sprites, target 1
        // on Upper becomes 0 and then 20, and target 20 on Lower becomes 21 and then 1. Values
        // further out of range are returned unchanged.
        if (tmp == 0)
        {
            tmp = uiReel.spriteNames.Count;
        }
        else if(tmp > uiReel.spriteNames.Count)
        {
            tmp = 1;
        }

        return tmp;
    }

    /// <summary>
    /// 引数のインデックスのリールを強制停止させる目標のセル位置を取得する.
    /// </summary>
    /// <param name="reelIndex">リールのインデックス.</param>
    /// <param name="cmSlotPatternToForceMove">スロットパターン.</param>
    private int GetCmSlotIndexToForceMove(int reelIndex, CmSlotPattern cmSlotPatternToForceMove)
    {
        var uiReel = _smUi._reelUiList[reelIndex].GetComponent<UIReel>();
        var reelUiCtrl = _smUi._reelUiList[reelIndex].GetComponent<ReelUiCtrl>();

        int curCellIndex = (uiReel.GetCellIndex() + 1);     // GetCellIndex()は0始まり.

        // Stays -1 for any pattern without a case below, such as InvalidPattern, and -1 is still
        // passed to GetNearestGoalIndex.
        int targetSlotId = -1;
        switch (cmSlotPatternToForceMove)
        {
            case CmSlotPattern.NoMatchSlot:
                // NoMatchSlot uses a per-reel symbol id from the UI's no-match list rather than a
                // named symbol.
                targetSlotId = _smUi._noMatchSlotIdList[reelIndex];
                break;
            case CmSlotPattern.ThreeBurst:
                targetSlotId = CmSlotDbMgr.Instance.GetSlotId("burst");
                break;
            case CmSlotPattern.ThreeDanger:
                targetSlotId = CmSlotDbMgr.Instance.GetSlotId("danger");
                break;
            case CmSlotPattern.ThreeReplay:
                targetSlotId = CmSlotDbMgr.Instance.GetSlotId("replay");
                break;
            case CmSlotPattern.ThreeSearch:
                targetSlotId = CmSlotDbMgr.Instance.GetSlotId("search");
                break;
            case CmSlotPattern.ThreeSleep:
                targetSlotId = CmSlotDbMgr.Instance.GetSlotId("sleep");
                break;
            case CmSlotPattern.ThreeSteal:
                targetSlotId = CmSlotDbMgr.Instance.GetSlotId("treasure");
                break;
            case CmSlotPattern.TwoBurst:
                // Two-of-a-kind patterns put the named symbol on reels 0 and 1 and the chance
                // symbol on reel 2.
                targetSlotId = (reelIndex == 2) ? CmSlotDbMgr.Instance.GetSlotId("chance") : CmSlotDbMgr.Instance.GetSlotId("burst");
                break;
            case CmSlotPattern.TwoDanger:
                targetSlotId = (reelIndex == 2) ? CmSlotDbMgr.Instance.GetSlotId("chance") : CmSlotDbMgr.Instance.GetSlotId("danger");
                break;
            case CmSlotPattern.TwoSearch:
                targetSlotId = (reelIndex == 2) ? CmSlotDbMgr.Instance.GetSlotId("chance") : CmSlotDbMgr.Instance.GetSlotId("search");
                break;
            case CmSlotPattern.TwoSleep:
                targetSlotId = (reelIndex == 2) ? CmSlotDbMgr.Instance.GetSlotId("chance") : CmSlotDbMgr.Instance.GetSlotId("sleep");
                break;
            case CmSlotPattern.TwoSteal:
                targetSlotId = (reelIndex == 2) ? CmSlotDbMgr.Instance.GetSlotId("chance") : CmSlotDbMgr.Instance.GetSlotId("treasure");
                break;
            default:
                // NOP.
                break;
        }
        // The goal comes from GetNearestGoalIndex for the target symbol, starting at the reel's
        // current 1-based cell and using this reel's chosen row.
        int targetGoalIndex = reelUiCtrl.GetNearestGoalIndex(targetSlotId, curCellIndex, _stoppedReelMatchedPosDict[reelIndex]);

        return targetGoalIndex;
    }

    /// <summary>
    /// 引数のインデックスのリールを強制停止させる目標のセル位置を取得する.
    /// </summary>
    /// <param name="reelIndex">リールのインデックス.</param>
    /// <param name="tmSlotPatternToForceMove">スロットパターン.</param>
    /// <param name="slotId">Slot identifier.</param>
    private int GetTmSlotIndexToForceMove(int reelIndex, TacticsMachSlotPattern tmSlotPatternToForceMove, int slotId = -1)
    {
        var uiReel = _smUi._reelUiList[reelIndex].GetComponent<UIReel>();
        var reelUiCtrl = _smUi._reelUiList[reelIndex].GetComponent<ReelUiCtrl>();

        int curCellIndex = uiReel.GetCellIndex(); // Tweenがかかった瞬間に不要なセルを使用してしまうと思われるので、そこのセルも考慮して値を設定させた.
        // Converts to the same 1-based numbering as the Cm path, but maps a -1 from GetCellIndex
        // to the last cell. With 20 sprites, -1 becomes 20 and 4 becomes 5.
        curCellIndex = (curCellIndex == -1) ? uiReel.spriteNames.Count : curCellIndex + 1;

        int targetSlotId = -1;
        switch (tmSlotPatternToForceMove)
        {
            case TacticsMachSlotPattern.IndivisualAction:
                // IndivisualAction targets the reel's no-match symbol id; as in the Cm mapping,
                // the Two patterns below put the chance symbol on reel 2.
                targetSlotId = _smUi._noMatchSlotIdList[reelIndex];
                break;
            case TacticsMachSlotPattern.ThreeNormalAttack:
                targetSlotId = TmSlotDbMgr.Instance.GetSlotId("strike");
                break;
            case TacticsMachSlotPattern.ThreeProvoke:
                targetSlotId = TmSlotDbMgr.Instance.GetSlotId("provoke");
                break;
            case TacticsMachSlotPattern.ThreeSearch:
                targetSlotId = TmSlotDbMgr.Instance.GetSlotId("steal");
                break;
            case TacticsMachSlotPattern.ThreeSleep:
                targetSlotId = TmSlotDbMgr.Instance.GetSlotId("sleep");
                break;
            case TacticsMachSlotPattern.ThreeSpecialAttack:
                targetSlotId = TmSlotDbMgr.Instance.GetSlotId("special");
                break;
            case TacticsMachSlotPattern.TwoNormalAttack:
                targetSlotId = (reelIndex == 2) ? TmSlotDbMgr.Instance.GetSlotId("chance") : TmSlotDbMgr.Instance.GetSlotId("strike");
                break;
            case TacticsMachSlotPattern.TwoProvoke:
                targetSlotId = (reelIndex == 2) ? TmSlotDbMgr.Instance.GetSlotId("chance") : TmSlotDbMgr.Instance.GetSlotId("provoke");
                break;
            case TacticsMachSlotPattern.TwoSearch:
                targetSlotId = (reelIndex == 2) ? TmSlotDbMgr.Instance.GetSlotId("chance") : TmSlotDbMgr.Instance.GetSlotId("steal");
                break;
            case TacticsMachSlotPattern.TwoSpecialAttack:
                targetSlotId = (reelIndex == 2) ? TmSlotDbMgr.Instance.GetSlotId("chance") : TmSlotDbMgr.Instance.GetSlotId("special");
                break;
            case TacticsMachSlotPattern.TwoSleep:
                targetSlotId = (reelIndex == 2) ? TmSlotDbMgr.Instance.GetSlotId("chance") : TmSlotDbMgr.Instance.GetSlotId("sleep");
                break;
            default:
                // NOP.
                break;
        }
        int targetGoalIndex = reelUiCtrl.GetNearestGoalIndex(targetSlotId, curCellIndex, _stoppedReelMatchedPosDict[reelIndex]);
        return targetGoalIndex;
    }
    // ====================================================================================================
}
