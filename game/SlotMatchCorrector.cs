/*
 * Nudges the reels of a three-reel slot machine so that what they show matches a match pattern
 * predicted in advance. Check is called once for each reel as it stops, and _checkStage counts
 * those calls. For a predicted two- or three-symbol match, each call confirms that the predicted
 * symbol (or, for two-symbol matches, a joker) lies in a scanned window of that reel, and records
 * its row in _reelSlotLinePosDict. On the third call, the rows recorded for the other two reels
 * decide which row the last reel must show, and CorrectReelSlot shifts that reel's cell index to
 * put the symbol there. A reel without the symbol stops all checking until Reset, which restores
 * stage zero and must run between spins.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlotMatchCorrector
{
    // 
    // Variables.
    //

    // Reference.
    List<ReelUiCtrl> _reelUiCtrlList;
    /// <summary>
    /// Supplies the machine type, which picks both the pattern database and the joker symbol id.
    /// </summary>
    SlotMachUiCtrl _smUiCtrl;

    // State.
    bool _continueCheck;
    /// <summary>
    /// Counts Check calls since the last Reset. Stages 0 and 1 only record rows, and stage 2 also
    /// corrects the reel; the count keeps rising past 2 until Reset.
    /// </summary>
    int _checkStage;

    // Data.
    Dictionary<int, SlotLinePos> _reelSlotLinePosDict;
    /// <summary>
    /// Set once a two-symbol check has accepted a joker, so later reels in the same cycle must show
    /// the real symbol; Reset clears it.
    /// </summary>
    bool _jokerExists;

    // 
    // Interface.
    //
    public SlotMatchCorrector(SlotMachUiCtrl smUiCtrl, GameObject[] reelObjList)
    {
        _smUiCtrl = smUiCtrl;

        // Keeps one ReelUiCtrl per reel object, in array order, so reel index i in Check refers to
        // reelObjList[i].
        _reelUiCtrlList = new List<ReelUiCtrl>();
        foreach (GameObject reelObj in reelObjList){
            _reelUiCtrlList.Add(reelObj.GetComponent<ReelUiCtrl>());
        }

        // Starts empty. Reset fills keys 0 to 2 with Invalid, and FindTargetPosAtCheckStageTwo
        // reads those keys directly, so Reset should run before the first stage-two check.
        _reelSlotLinePosDict = new Dictionary<int, SlotLinePos>();
    }
    public void Check(int slotPatternGroupId, int currentSlotPatternPredicted, int checkReelIndex)
    {
        // A predicted pattern id of -1 skips the call entirely, without advancing _checkStage.
        if(currentSlotPatternPredicted == -1){
            return;
        }

        // Only stage zero switches checking on. After a failed check, the Reset inside
        // CheckMatchPattern sets the stage to zero, but the increment at the end of this method
        // moves it to one, so later calls in the same cycle stay switched off.
        if(_checkStage == 0){
            // Start.
            _continueCheck = true;
        }

        if(_continueCheck){
            SlotPatternDataDb dataDb = null;
            // The pattern row comes from this machine type's database and supplies the symbol id
            // to look for and how many reels must show it.
            if(_smUiCtrl.GetSmType() == SlotMachType.ConquestMach){
                dataDb = CmSlotPatternDbMgr.Instance.GetSlotPatternDataDb(slotPatternGroupId, currentSlotPatternPredicted);
            } else if(_smUiCtrl.GetSmType() == SlotMachType.TacticsMach){
                dataDb = TacticsMachSlotPatternDbMgr.Instance.GetSlotPatternDataDb(slotPatternGroupId, currentSlotPatternPredicted);
            }
            int checkSlotId = dataDb.matchSlotId;
            int matchCount = dataDb.matchCount;

            // Other match counts are not checked or corrected, but the stage still advances.
            if(matchCount == 3 || 
               matchCount == 2){
                // Check Match Pattern.
                CheckMatchPattern(checkSlotId, checkReelIndex, matchCount);
            }
        }

        _checkStage++;
    }
    public void Reset()
    {
        _checkStage = 0;
        _continueCheck = false;

        // All three rows become Invalid, so a stage-two lookup finds no line until the earlier
        // reels record theirs.
        _reelSlotLinePosDict[0] = SlotLinePos.Invalid;
        _reelSlotLinePosDict[1] = SlotLinePos.Invalid;
        _reelSlotLinePosDict[2] = SlotLinePos.Invalid;

        _jokerExists = false;
    }



    // 
    // Internal.
    // 

    // Check Match Pattern.
    void CheckMatchPattern(int predictedPatternSlotId, int checkReelIndex, int matchCount)
    {
        if(!_continueCheck){
            return;
        }

        // Up Check Ck Info.
        SlotLinePos targetSlotLinePos = SlotLinePos.Invalid;
        // Only the third reel checked gets a target row; earlier stages just record where the
        // symbol sits.
        if(_checkStage == 2){
            targetSlotLinePos = FindTargetPosAtCheckStageTwo(checkReelIndex);
        }
        SlotLinePos currentSlotLinePos = SlotLinePos.Invalid;
        // Three-symbol matches need the predicted symbol itself, while two-symbol matches may
        // accept a joker instead. At stage two, the target row's integer value sets where the scan
        // window starts.
        bool isValid = 
            (matchCount == 3) ?
            ReelHasValidSlotId(predictedPatternSlotId, _reelUiCtrlList[checkReelIndex], 
                               (int)targetSlotLinePos, out currentSlotLinePos) :
            ReelHasValidSlotId_2Match(predictedPatternSlotId, _reelUiCtrlList[checkReelIndex], 
                                      (int)targetSlotLinePos, out currentSlotLinePos);
        
        // A reel without the symbol in its window ends correction for this spin; Reset also clears
        // the recorded rows and the joker flag.
        if(!isValid){
            // Stop Correct.
            _continueCheck = false;
            Reset();
            return;
        }

        _continueCheck = true;

        // Recorded so the third reel's target row can be derived from the other two.
        _reelSlotLinePosDict[checkReelIndex] = currentSlotLinePos;

        // correct.
        if(_checkStage == 2 &&
           targetSlotLinePos != SlotLinePos.Invalid){
            // An Invalid target means the other two rows form no recognised line, so the reel is
            // left as it stopped.
            CorrectReelSlot(checkReelIndex, targetSlotLinePos, currentSlotLinePos);
        }
    }


    /// <summary>
    /// Finds where the predicted symbol sits on the reel. Stages zero and one scan positions 0 to
    /// 2, and stage two scans the five positions from bottomPos to bottomPos + 4. When the symbol
    /// appears more than once, the last hit in scan order wins: hits at 0 and 2 give position 2.
    /// Returns false with Invalid when nothing matches.
    /// </summary>
    bool ReelHasValidSlotId(int predictedPatternSlotId, ReelUiCtrl reelUiCtrl, int bottomPos, 
                            out SlotLinePos slotLinePos)
    {
        SlotLinePos resultPos = SlotLinePos.Invalid;

        // Loop Start.
        int lineScanStartIndex = 0;
        int lineScanEndIndex = 2;
        if(_checkStage == 2){
            // Add Bottom Cell Num.
            lineScanEndIndex = 4;
            lineScanStartIndex += bottomPos;
            lineScanEndIndex   += bottomPos;
        }
        for(int i=lineScanStartIndex; i<=lineScanEndIndex; ++i){
            // OK.
            if(reelUiCtrl.GetMappedSlotId((SlotLinePos)i) == predictedPatternSlotId){
                resultPos = (SlotLinePos)i;
            }
        }

        if(resultPos != SlotLinePos.Invalid){
            slotLinePos = resultPos;
            return true;
        }

        slotLinePos = SlotLinePos.Invalid;
        return false;
    }
    /// <summary>
    /// Does the same scan as ReelHasValidSlotId. Then, unless a joker was already used this cycle,
    /// a joker anywhere in the window replaces the symbol hit and sets _jokerExists. So only the
    /// first reel showing a joker can count it, and a reel showing both yields the joker's row.
    /// </summary>
    bool ReelHasValidSlotId_2Match(int predictedPatternSlotId, ReelUiCtrl reelUiCtrl, int bottomPos, 
                            out SlotLinePos slotLinePos)
    {
        SlotLinePos resultPos = SlotLinePos.Invalid;

        // Joker symbol id per machine type; any other type keeps -1.
        int slotIdJoker = -1;
        if(_smUiCtrl.GetSmType() == SlotMachType.ConquestMach){
            slotIdJoker = 7;
       
        }
        else if(_smUiCtrl.GetSmType() == SlotMachType.TacticsMach){
            slotIdJoker = 6;
        }
        
        // Loop Start.
        int lineScanStartIndex = 0;
        int lineScanEndIndex = 2;
        if(_checkStage == 2){
            // Add Bottom Cell Num.
            lineScanEndIndex = 4;
            lineScanStartIndex += bottomPos;
            lineScanEndIndex   += bottomPos;
        }
        for(int i=lineScanStartIndex; i<=lineScanEndIndex; ++i){
            // OK.
            if(reelUiCtrl.GetMappedSlotId((SlotLinePos)i) == predictedPatternSlotId){
                resultPos = (SlotLinePos)i;
            }
        }

        if(!_jokerExists){
            for(int ii=lineScanStartIndex; ii<=lineScanEndIndex; ++ii){
                // OK.
                if(reelUiCtrl.GetMappedSlotId((SlotLinePos)ii) == slotIdJoker){
                    // As with symbol hits, the last joker in scan order wins.
                    resultPos = (SlotLinePos)ii;
                    _jokerExists = true;
                }
            }
        }
        
        if(resultPos != SlotLinePos.Invalid){
            slotLinePos = resultPos;
            return true;
        }

        slotLinePos = SlotLinePos.Invalid;
        return false;
    }

    /// <summary>
    /// Asks this machine's pattern database which pattern the stopped reels in slotListDict form,
    /// passing 3. When that pattern differs from the prediction and is a real match (not Invalid or
    /// NoMatchSlot, or for Tactics not InvalidPattern or IndivisualAction), it passes the last
    /// stopped reel to CorrectReelSlotOutOfBound with Lower.
    /// </summary>
    void CheckFinal(int slotPatternGroupId, int predictedPatterId, 
                    Dictionary<SlotMatchLineType, List<int>> slotListDict, int lastStoppedReelIndex)
    {
        SlotMatchLineType outValue = SlotMatchLineType.Invalid;
        int tmpPatternId = 0;
        if(_smUiCtrl.GetSmType() == SlotMachType.ConquestMach){
            tmpPatternId = 
                CmSlotPatternDbMgr.Instance.GetMatchedSlotPatternId(slotPatternGroupId, slotListDict, 
                                                                    out outValue, 3);
        }
        else if(_smUiCtrl.GetSmType() == SlotMachType.TacticsMach){
            tmpPatternId = 
                TacticsMachSlotPatternDbMgr.Instance.GetMatchedSlotPatternId(slotPatternGroupId, slotListDict, 
                                                                    out outValue, 3);
        }
        // Correct.
        if(predictedPatterId != tmpPatternId){
            if(_smUiCtrl.GetSmType() == SlotMachType.ConquestMach){
                CmSlotPattern cmSlotPattern = CmSlotPatternDbMgr.GetCmSlotPattern(tmpPatternId);
                if(cmSlotPattern != CmSlotPattern.Invalid &&
                    cmSlotPattern != CmSlotPattern.NoMatchSlot){
                    CorrectReelSlotOutOfBound(lastStoppedReelIndex, SlotLinePos.Lower);
                }
            }
            else if(_smUiCtrl.GetSmType() == SlotMachType.TacticsMach){
                TacticsMachSlotPattern tmSlotPattern = TacticsMachSlotPatternDbMgr.GetTmSlotPattern(tmpPatternId);
                if(tmSlotPattern != TacticsMachSlotPattern.InvalidPattern &&
                    tmSlotPattern != TacticsMachSlotPattern.IndivisualAction){
                    CorrectReelSlotOutOfBound(lastStoppedReelIndex, SlotLinePos.Lower);
                }
            }
        }
    }

    /// <summary>
    /// Turns a move from the reel's current row to the target row into a new 1-based cell index,
    /// and applies it through ReelUiCtrl.CorrectReel.
    /// </summary>
    void CorrectReelSlot(int currentCheckReelIndex, SlotLinePos targetSlotLinePos, SlotLinePos currentSlotLinePos)
    {
        // Reel Ctrl .
        ReelUiCtrl reelUiCtrl = _reelUiCtrlList[currentCheckReelIndex];
        UIReel uiReel = reelUiCtrl.gameObject.GetComponent<UIReel>();
        // The cell count equals the reel's sprite count and bounds the wrap-around at the end of
        // this method.
        int cellNum = uiReel.spriteNames.Count;
        // Converts to 1-based; a cell index of -1 becomes 0 and is then mapped to the last cell.
        int currentCellIndex = uiReel.GetCellIndex() + 1; // 1 - x
        if(currentCellIndex == 0){ // index Reset.
            currentCellIndex = cellNum;
        }

        // New Cell Index.
        int newCellIndex = currentCellIndex;

        // Nos Shift.
        bool isNotShift = false;

        // Correct NewCell Index.
        switch(currentSlotLinePos){
            // Moving the symbol down one row adds one to the cell index, so Upper to Center is +1
            // and Upper to Lower is +2.
            case SlotLinePos.Upper:
                if(targetSlotLinePos == SlotLinePos.Upper){
                    isNotShift = true;
                }
                else if(targetSlotLinePos == SlotLinePos.Center){
                    newCellIndex += 1;
                }
                else if(targetSlotLinePos == SlotLinePos.Lower){
                    newCellIndex += 2;
                }
                break;
            case SlotLinePos.Center:
                if(targetSlotLinePos == SlotLinePos.Upper){
                    // Moving up does not use a fixed offset; it takes the nearest cell holding the
                    // centre symbol, then steps back one for the Upper row.
                    int goalSlotId = reelUiCtrl.GetCenterMappedSlotId(false);

                    // Get Nearest New CellIndex.
                    newCellIndex = reelUiCtrl.GetNearestGoalIndex(goalSlotId, currentCellIndex, targetSlotLinePos);

                    // Fixed.
                    newCellIndex -= 1;
                }
                else if(targetSlotLinePos == SlotLinePos.Center){
                    isNotShift = true;
                }
                else if(targetSlotLinePos == SlotLinePos.Lower){
                    newCellIndex += 1;
                }
                break;
            case SlotLinePos.Lower:
                if(targetSlotLinePos == SlotLinePos.Upper){
                    int goalSlotId = reelUiCtrl.GetLowerMappedSlotId(false);

                    // Get Nearest New CellIndex.
                    newCellIndex = reelUiCtrl.GetNearestGoalIndex(goalSlotId, currentCellIndex, targetSlotLinePos);

                    // Fixed.
                    newCellIndex -= 1;
                }
                else if(targetSlotLinePos == SlotLinePos.Center){
                    // Lower to Center takes the nearest cell holding the lower symbol, with no
                    // further adjustment.
                    int goalSlotId = reelUiCtrl.GetLowerMappedSlotId(false);

                    // Get Nearest New CellIndex.
                    newCellIndex = reelUiCtrl.GetNearestGoalIndex(goalSlotId, currentCellIndex, targetSlotLinePos);
                }
                else if(targetSlotLinePos == SlotLinePos.Lower){
                    isNotShift = true;
                }
                break;
            // Extra rows above the window lie 1 to 4 cells further away than Upper, so their
            // shifts are larger by that much.
            case SlotLinePos.Upper_1:
                if(targetSlotLinePos == SlotLinePos.Upper){
                    newCellIndex += 1;
                }
                else if(targetSlotLinePos == SlotLinePos.Center){
                    newCellIndex += 2;
                }
                else if(targetSlotLinePos == SlotLinePos.Lower){
                    newCellIndex += 3;
                }
                break;
            case SlotLinePos.Upper_2:
                if(targetSlotLinePos == SlotLinePos.Upper){
                    newCellIndex += 2;
                }
                else if(targetSlotLinePos == SlotLinePos.Center){
                    newCellIndex += 3;
                }
                else if(targetSlotLinePos == SlotLinePos.Lower){
                    newCellIndex += 4;
                }
                break;
            case SlotLinePos.Upper_3:
            case SlotLinePos.Upper_4:
                // For these rows the shift is the enum difference between the current row and the
                // target row.
                newCellIndex += currentSlotLinePos - targetSlotLinePos;
                break;
            // Any other current row leaves the index unchanged, yet CorrectReel is still called
            // with it.
            default:
                break;
        }

        // Fixed.
        if(newCellIndex > cellNum){
            // Wraps past the last cell back to the start. With 20 cells, cell 20 moved from Upper
            // to Lower gives 22, which becomes 2.
            newCellIndex -= cellNum;
        }
        if(newCellIndex < 1){
            // Indexes below 1, which the minus-one steps can produce, wrap to the end.
            newCellIndex += cellNum;
        }

        // When the symbol is already on the target row, the reel is left untouched.
        if(!isNotShift){
            reelUiCtrl.CorrectReel(newCellIndex);
        }
    }
    void CorrectReelSlotOutOfBound(int currentCheckReelIndex, SlotLinePos currentSlotLinePos)
    {
    }

    /// <summary>
    /// Picks the row the third reel's symbol must land on to form a line with the two reels already
    /// recorded. Equal rows give a straight line, and the listed Upper/Center/Lower pairs give a
    /// diagonal: reel 0 at Upper and reel 1 at Center give Lower for reel 2. Any other pair, or a
    /// reel index outside 0 to 2, returns Invalid. The conditions are mutually exclusive, so their
    /// order does not matter.
    /// </summary>
    SlotLinePos FindTargetPosAtCheckStageTwo(int checkReelIndex)
    {
        SlotLinePos targetSlotLinePos = SlotLinePos.Invalid;
        if(checkReelIndex == 2){
            if(_reelSlotLinePosDict[0] == SlotLinePos.Upper &&
               _reelSlotLinePosDict[1] == SlotLinePos.Upper){
                targetSlotLinePos = SlotLinePos.Upper;
            }
            if(_reelSlotLinePosDict[0] == SlotLinePos.Upper &&
               _reelSlotLinePosDict[1] == SlotLinePos.Center){
                targetSlotLinePos = SlotLinePos.Lower;
            }
            if(_reelSlotLinePosDict[0] == SlotLinePos.Center &&
               _reelSlotLinePosDict[1] == SlotLinePos.Center){
                targetSlotLinePos = SlotLinePos.Center;
            }
            if(_reelSlotLinePosDict[0] == SlotLinePos.Lower &&
               _reelSlotLinePosDict[1] == SlotLinePos.Center){
                targetSlotLinePos = SlotLinePos.Upper;
            }
            if(_reelSlotLinePosDict[0] == SlotLinePos.Lower &&
               _reelSlotLinePosDict[1] == SlotLinePos.Lower){
                targetSlotLinePos = SlotLinePos.Lower;
            }
        }
        if(checkReelIndex == 1){
            if(_reelSlotLinePosDict[0] == SlotLinePos.Upper &&
               _reelSlotLinePosDict[2] == SlotLinePos.Upper){
                targetSlotLinePos = SlotLinePos.Upper;
            }
            if(_reelSlotLinePosDict[0] == SlotLinePos.Upper &&
               _reelSlotLinePosDict[2] == SlotLinePos.Lower){
                targetSlotLinePos = SlotLinePos.Center;
            }
            if(_reelSlotLinePosDict[0] == SlotLinePos.Center &&
               _reelSlotLinePosDict[2] == SlotLinePos.Center){
                targetSlotLinePos = SlotLinePos.Center;
            }
            if(_reelSlotLinePosDict[0] == SlotLinePos.Lower &&
               _reelSlotLinePosDict[2] == SlotLinePos.Upper){
                targetSlotLinePos = SlotLinePos.Center;
            }
            if(_reelSlotLinePosDict[0] == SlotLinePos.Lower &&
               _reelSlotLinePosDict[2] == SlotLinePos.Lower){
                targetSlotLinePos = SlotLinePos.Lower;
            }
        }
        if(checkReelIndex == 0){
            if(_reelSlotLinePosDict[1] == SlotLinePos.Upper &&
               _reelSlotLinePosDict[2] == SlotLinePos.Upper){
                targetSlotLinePos = SlotLinePos.Upper;
            }
            if(_reelSlotLinePosDict[1] == SlotLinePos.Center &&
               _reelSlotLinePosDict[2] == SlotLinePos.Lower){
                targetSlotLinePos = SlotLinePos.Upper;
            }
            if(_reelSlotLinePosDict[1] == SlotLinePos.Center &&
               _reelSlotLinePosDict[2] == SlotLinePos.Center){
                targetSlotLinePos = SlotLinePos.Center;
            }
            if(_reelSlotLinePosDict[1] == SlotLinePos.Center &&
               _reelSlotLinePosDict[2] == SlotLinePos.Upper){
                targetSlotLinePos = SlotLinePos.Lower;
            }
            if(_reelSlotLinePosDict[1] == SlotLinePos.Lower &&
               _reelSlotLinePosDict[2] == SlotLinePos.Lower){
                targetSlotLinePos = SlotLinePos.Lower;
            }
        }
        return targetSlotLinePos;
    }
}
