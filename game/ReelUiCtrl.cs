/*
 * Drives one slot reel: it spins a UIReel toward a goal cell, stops it on a timer or a player
 * click, plays stop sounds and effects, and maps the reel's visible cells to slot ids. UpdatePos,
 * fed a time delta, stops the spin once the elapsed time reaches the reel's total spin time, and
 * StopAniAfterTime can shorten what remains. Each phase change goes through the ReelUiStateManager
 * built in Init, and entering some of its states hands control back to the slot machine for stop
 * counting, reel correction and correction-finished notices. Reels read each other's _isPlayingAni
 * and cell index through the slot machine's reel list to choose a stop sound.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReelUiCtrl : UiCtrl
{

    public bool _isAvailable = true;
    /// <summary>
    /// True from StartAni until StopAni; other reels read it to tell which reels have already
    /// stopped.
    /// </summary>
    public bool _isPlayingAni = false;
    public bool _isCorrectingReelStopped = false;

    //! index
    private int _index = -1;

    //! stop reel sounds
    public AudioClip[] _stopSoundList;
    //! reel light
    public ReelLightUiCtrl _reelLightUiCtrl;

    //! animation play time
    private bool _isClicked = false;
    /// <summary>
    /// Spin length captured from the UIReel in StartAni; _elpasedTime counts up toward it in
    /// UpdatePos.
    /// </summary>
    private float _aniPlayTime = 0f;
    private float _elpasedTime = 0f;

    //! state
    private SlotMachUiCtrl _smUiCtrl;


    //! landed  mapped slot info on each goalIndex
    public int[] _mappedSlotIdInfo;

    //! highlight slot sfx targets
    public GameObject[] _highlightSlotSfxTargets;

    /// <summary>
    /// Blocks repeated clicks: set in Click and cleared in Init, unlike _isClicked, which StartAni
    /// resets.
    /// </summary>
    public bool _clicked = false;

    /// <summary>
    /// Set by CorrectReel and read by StopAni to choose between stopping at the goal cell and a
    /// normal stop.
    /// </summary>
    public bool needReelCorrectionStop = false;

    public ReelUiStateManager _stateMgr { get; private set; }

    //
    // Methods
    //
    public override void Init (IUiInitData initData = null)
    {
        // Init must run before any spin or click, because those use _smUiCtrl, _index and
        // _stateMgr set here.
        base.Init (initData);

        ReelUiInitData data = initData as ReelUiInitData;
        _smUiCtrl = data._smUiCtrl;
        _index = data._index;
        _clicked = false;

        // The state manager lives on its own child object; its Initialize adds one component per
        // state and enters INIT.
        GameObject go = new GameObject ("ReelUiStateManager");

        go.transform.parent = this.transform;
        this._stateMgr = go.AddComponent<ReelUiStateManager> ();
        _stateMgr.Initialize (this, _smUiCtrl);
    }
    
    /// <summary>
    /// Advances the spin clock only while spinning; reaching the total time triggers a
    /// non-immediate stop, which also resets the clock.
    /// </summary>
    public void UpdatePos (float deltaTime)
    {
        
        if (_isPlayingAni) {
            _elpasedTime += deltaTime;
            if (_elpasedTime >= _aniPlayTime) {
                StopAni (false);
            }
                    
        }
           
    }
    
    public override void Activate ()
    {
        base.Activate ();
        //set random
        int maxSlotCount = CmSlotDbMgr.Instance.GetMaxSlotCount ();
        // Gives the idle reel a random starting cell, passing 1 and maxSlotCount + 1 as bounds.
        int randomIndex = ClientCommonFunc.GetRandomInt (1, maxSlotCount + 1);
        gameObject.GetComponent<UIReel> ().ResetCellIndex (randomIndex);
    }
    
    public override void Reset ()
    {
        base.Reset ();
        _elpasedTime = 0f;
    }
    
    public void StartAni (long randomSlotId, float reelSpeed, int reelBlurAmount)
    {
        // Total time is read before StartSpin, so it reflects the UIReel's settings at the moment
        // the spin begins.
        _aniPlayTime = (gameObject.GetComponent<UIReel> ().GetTotalTime ());

        if (_reelLightUiCtrl) {
            _reelLightUiCtrl.LightOn ();
        }
        // Slot ids are 1-based and cells 0-based: slot 7 makes goal cell 6.
        gameObject.GetComponent<UIReel> ().goalCellIndex = (int)randomSlotId - 1;
        gameObject.GetComponent<UIReel> ().StartSpin (reelSpeed, reelBlurAmount);

        //playing state
        _isPlayingAni = true;
        _isClicked = false;

        // Enters SPINNING last, after the reel is already spinning and the flags are set.
        _stateMgr.SetState (ReelUiState_Index.SPINNING);
    }
    
    private void StopAni (bool isImmediately)
    {
        UIReel reel = GetComponent<UIReel> ();

        if (_reelLightUiCtrl) {
            _reelLightUiCtrl.LightOff ();
        }
           
        _elpasedTime = 0f;
        _isPlayingAni = false;
        // Cleared before the state change so that only a CorrectReel call made while SPIN_STOPPED
        // is entered counts for this stop.
        needReelCorrectionStop = false;
        // Enabling the SPIN_STOPPED state runs its OnEnable at once, which outside LegendarySmType
        // counts the stop and starts reel correction for this reel, all before the UIReel is told
        // to stop.
        _stateMgr.SetState (ReelUiState_Index.SPIN_STOPPED);   

        // If that correction called CorrectReel, the flag is set again and the reel stops at the
        // corrected goal cell; otherwise it stops normally or at once as requested.
        if (needReelCorrectionStop) {
            needReelCorrectionStop = false;
            reel.StopSpinAtGoal ();
        } else {
            reel.StopSpin (isImmediately);
        }
           
        _PlayReelStopSound ();

        // The wait lasts until the reel's extra spin ends, so the follow-up sound matches the
        // visible stop.
        float extraSpinWaitTime = reel.GetExtraSpinLeftTime (false);
        StartCoroutine (_OnAfterExtraSpin (extraSpinWaitTime));
    }

    private IEnumerator _OnAfterExtraSpin (float wait)
    {
        yield return new WaitForSeconds (wait);
        // Only reels with index 0 or 1 play this extra sound.
        if (_index < 2) {
            ClientViewConst._soundMgrCtrl.OneShotPlay ("slot_slotstop2");
        }
    }

    //
    // reel stop sound
    //
    public void GetAlreadyStoppedReelSlotId (List<int> slotIdList, int exceptionIndex)
    {
        // Appends, without clearing, the slot numbers of every other reel that is not spinning;
        // this reel is skipped by exceptionIndex.
        for (int i = 0; i < _smUiCtrl._reelUiList.Length; i++) {
            if (exceptionIndex != i) {
                GameObject reelObject = _smUiCtrl._reelUiList [i];
                if (!reelObject.GetComponent<ReelUiCtrl> ()._isPlayingAni) {
                    int reelNumber = reelObject.GetComponent<ReelUiCtrl> ().GetSlotNumber ();
                    slotIdList.Add (reelNumber);
                }//if if(_isPlayingAni)
            }
        }
    }
    
    private void _PlayReelStopSound ()
    {
        System.Collections.Generic.List<int> stoppedReelSlotNumberList = new System.Collections.Generic.List<int> ();
        GetAlreadyStoppedReelSlotId (stoppedReelSlotNumberList, _index);


        // Counts how many stopped reels show the same slot number as this one, e.g. two matches
        // select _stopSoundList[2].
        int curPlayingReelSlotNumber = GetSlotNumber ();
        int sameReelSlotNumberAlreadyStopped = 0;
        foreach (int stoppedReelSlotNumber in stoppedReelSlotNumberList) {
            if (stoppedReelSlotNumber == curPlayingReelSlotNumber) {
                sameReelSlotNumberAlreadyStopped++;
            }
        }

        AudioClip audioClip = null;
        switch (sameReelSlotNumberAlreadyStopped) {
        case 0:
            audioClip = _stopSoundList [0];
            break;
        case 1:
            audioClip = _stopSoundList [1];
            break;
        case 2:
            audioClip = _stopSoundList [2];
            break;
        // Three or more matches leave the clip null.
        default:
            break;
        }//switch

        gameObject.audio.clip = audioClip;
        gameObject.audio.Play ();
    }
    
    private IEnumerator _OnAfterExtraSpinAndShake (float wait)
    {
        yield return new WaitForSeconds (wait);
    }
    
    public void StopAniAfterTime (float time)
    {
        // Caps the remaining spin at time seconds: with play time 5, elapsed 1 and time 2, 4
        // seconds remain, so elapsed moves to 3; a larger time changes nothing.
        float timeLeft = _aniPlayTime - _elpasedTime;
        if (timeLeft > time) {
            _elpasedTime += timeLeft - time;
        }
    }
    
    //
    // reel correction
    //
    public void InitForReelCorrection ()
    {
        UIReel reel = gameObject.GetComponent<UIReel> ();
        _elpasedTime = 0f;
        reel.stageToggleTime = 500f;
        reel.reelStopCallback = null;
        // Clears the stop callback, so a stop before CorrectReel runs sends no correction-stopped
        // notice.
        _isCorrectingReelStopped = false;
    }
    
    public void CorrectReel (long targetSlotId)
    {
        UIReel reel = gameObject.GetComponent<UIReel> ();
        // The correction runs for the configured correction duration instead of the value set in
        // InitForReelCorrection.
        reel.stageToggleTime = ClientViewConst._setting._reelCorrectionDuration;
        _stateMgr.SetState (ReelUiState_Index.CORRECTING);
        // When the UIReel reports its stop, entering CORRECTING_STOPPED tells the slot machine's
        // state manager that this reel is corrected.
        reel.reelStopCallback = () => {
			
            _stateMgr.SetState(ReelUiState_Index.CORRECTING_STOPPED);
			
        };
        gameObject.GetComponent<UIReel> ().goalCellIndex = (int)targetSlotId - 1;
        // Makes the next StopAni stop at this goal cell instead of a normal stop.
        needReelCorrectionStop = true;
    }
    
    public void StopReelCorrect ()
    {
        // Sends the correction-finished notice at once, without waiting for the reel stop
        // callback.
        _stateMgr.SetState (ReelUiState_Index.CORRECTING_STOPPED);
    }
    
    //
    // get
    //
    public float GetAniPlayTime ()
    {
        return _aniPlayTime;
    }
    
    public bool IsClicked ()
    {
        return _isClicked;
    }

    //! play stop reel effect
    private void PlayReelStopEffect (GameObject targetGo)
    {
        SfxContainer pSfx = SfxManager.instance.LoadSfxBySfxId ("buttoneffect", (cont, eventType, slotName) => {
            // no operation
        });
        if (pSfx != null) {
            // With a target the effect follows that object; without one it is placed at the
            // current touch, converted from screen to world position.
            if (targetGo != null) {
                pSfx.SetTarget (targetGo, SfxAttachType.TargetGameObject);
            } else {
                Vector3 playPos = new Vector3 (UICamera.currentTouch.pos.x, UICamera.currentTouch.pos.y, 0.0f);
                Vector3 worldPos = UICamera.currentCamera.ScreenToWorldPoint (playPos);
                pSfx.SetPosition (worldPos.x, worldPos.y);
            }
        }
    }
    
    public void Click (GameObject stopReelEffectTargetGo = null)
    {
        //check click enable
        bool isClickable = false;
        // A reel with no stop button controller counts as not clickable.
        StopReelBtCtrl stopCtrl = _smUiCtrl._stopReelBtListCtrl.GetStopReelBtCtrl (_index);
        if (stopCtrl != null) {
            isClickable = stopCtrl.IsClickable ();
        }
        if (_clicked || !isClickable) {
            return;
        }

        // play stop reel effect
        PlayReelStopEffect (stopReelEffectTargetGo);

        _clicked = true;
        SlotMachType eType = _smUiCtrl.GetSmType ();
        // ConquestMach in Normal mode uses the normal stop; Maximum, NewNormal and TacticsMach
        // stop immediately. Other types and modes do not stop the reel but still record the click
        // and notify the slot machine.
        if (eType == SlotMachType.ConquestMach) {
            SmModeType eSmMode = _smUiCtrl.GetSmModeType ();
            if (eSmMode == SmModeType.Normal) {//__SM_TYPE__Origianl__
                StopAni (false);
            } else if (eSmMode == SmModeType.Maximum || eSmMode == SmModeType.NewNormal) {//__SM_TYPE__NEW__
                StopAni (true);
            } else {
            }
        } else if (eType == SlotMachType.TacticsMach) {
            StopAni (true);
        } else {
        }
        // Recorded whether or not the reel was stopped, then the slot machine handles the click
        // for this reel index.
        _isClicked = true;

        _smUiCtrl.HandleClickReelBtEvent (_index);
    }
    
    //! get slot number
    public int GetSlotNumber ()
    {
        UIReel reel = gameObject.GetComponent<UIReel> ();
        int curGoalStarterIndex = reel.GetCellIndex ();
        // The UIReel's cell index is 0-based, so cell 0 gives slot number 1.
        int reelSlotNumber = curGoalStarterIndex + 1;
        return reelSlotNumber;
    }
    
    //! get mapped slotId
    private int GetMappedSlotId (int slotId)
    {
        // slotId is a 1-based goal index: goal index k reads _mappedSlotIdInfo[k - 1].
        return _mappedSlotIdInfo [slotId - 1];
    }
    
    //! get mapped slot id on line center
    public int GetCenterMappedSlotId (bool useNewGoalIndexing = false)
    {
        UIReel reel = gameObject.GetComponent<UIReel> ();
        int curGoalStarterIndex = reel.GetCellIndex ();
        int curGoalIndex = curGoalStarterIndex + 1;
        int reelSize = reel.spriteNames.Count;
        
        // A negative cell index (center 0 or less) wraps to the last goal index.
        if (curGoalIndex < 1) {
            curGoalIndex = reelSize;
        }
        
        return GetMappedSlotId (curGoalIndex);
    }
    
    //! get mapped slot id on upper line
    public int GetUpperMappedSlotId (bool useNewGoalIndexing = false)
    {
        UIReel reel = gameObject.GetComponent<UIReel> ();
        int curGoalStarterIndex = reel.GetCellIndex ();
        int curGoalIndex = curGoalStarterIndex + 1;
        int reelSize = reel.spriteNames.Count;
        
        
        curGoalIndex += 1;
        // Wraps past the end: with 10 cells and cell 9, center 10 gives upper 11, which becomes 1.
        if (curGoalIndex > reelSize) {
            curGoalIndex = 1;
        }
        
        return GetMappedSlotId (curGoalIndex);
    }

    //! get mapped slot id on lower line
    public int GetLowerMappedSlotId (bool useNewGoalIndexing = false)
    {
        UIReel reel = gameObject.GetComponent<UIReel> ();
        int curGoalStarterIndex = reel.GetCellIndex ();
        int curGoalIndex = curGoalStarterIndex + 1;
        int reelSize = reel.spriteNames.Count;
        
        
        curGoalIndex -= 1;
        // Wraps below the start: with 10 cells and cell 0, center 1 gives lower 0, which becomes
        // 10.
        if (curGoalIndex < 1) {
            curGoalIndex = reelSize;
        }
        
        return GetMappedSlotId (curGoalIndex);
    }

    //! get mapped slot id for d_ac, d_dc
    public int GetMappedSlotId (SlotLinePos slotLinePos)
    {
        UIReel reel = gameObject.GetComponent<UIReel> ();
        int curGoalStarterIndex = reel.GetCellIndex ();
        int curGoalIndex = curGoalStarterIndex + 1;
        int reelSize = reel.spriteNames.Count;

        // Offsets from center are Lower -1, Upper +1, Upper_1 +2 ... Upper_4 +5. Each side wraps only
        // once: with size 10, center 9 and Upper_2, 12 becomes 2.
        switch (slotLinePos) {
        case SlotLinePos.Lower:
            curGoalIndex += -1;
            break;
        case SlotLinePos.Center:
            break;
        case SlotLinePos.Upper:
            curGoalIndex += 1;
            break;
        case SlotLinePos.Upper_1:
            curGoalIndex += 2;
            break;
        case SlotLinePos.Upper_2:
            curGoalIndex += 3;
            break;
        case SlotLinePos.Upper_3:
            curGoalIndex += 4;
            break;
        case SlotLinePos.Upper_4:
            curGoalIndex += 5;
            break;
        }

        if (curGoalIndex > reelSize) {
            curGoalIndex -= reelSize;
        } 
        if (curGoalIndex < 1) {
            curGoalIndex += reelSize;
        }

        return GetMappedSlotId (curGoalIndex);
    }
    
    //! get highlight slot sfx target
    public GameObject GetHighlightSlotSfxTarget (SlotMatchLineType slotMatchLine)
    {
        // Targets are ordered upper, center, lower; diagonals depend on reel position, so
        // ascending lines use lower on reel 0 and upper on reel 2, descending lines the reverse,
        // and reel 1 uses center for both.
        int targetIdx = -1;
        if (slotMatchLine == SlotMatchLineType.Upper) {
            targetIdx = 0;
        } else if (slotMatchLine == SlotMatchLineType.Center) {
            targetIdx = 1;
        } else if (slotMatchLine == SlotMatchLineType.Lower) {
            targetIdx = 2;
        } else {
            if (_index == 0) {
                if (slotMatchLine == SlotMatchLineType.DiagonalAsc) {
                    targetIdx = 2;
                }
                if (slotMatchLine == SlotMatchLineType.DiagonalDsc) {
                    targetIdx = 0;
                }
            }
            if (_index == 1) {
                if (slotMatchLine == SlotMatchLineType.DiagonalAsc) {
                    targetIdx = 1;
                }
                if (slotMatchLine == SlotMatchLineType.DiagonalDsc) {
                    targetIdx = 1;
                }
            }
            if (_index == 2) {
                if (slotMatchLine == SlotMatchLineType.DiagonalAsc) {
                    targetIdx = 0;
                }
                if (slotMatchLine == SlotMatchLineType.DiagonalDsc) {
                    targetIdx = 2;
                }
            }
        }//else
        return _highlightSlotSfxTargets [targetIdx];
    }
    
    //! get nearest goalIndex
    public int GetNearestGoalIndex (int slotId, int curGoalIndex, SlotLinePos targetSlotLinePos)
    {
        int resultGoalIndex = -1;
        // Searches forward from the current 1-based goal index for the first cell mapped to
        // slotId, returning its 1-based index.
        for (int i = curGoalIndex - 1; i < _mappedSlotIdInfo.Length; i++) {
            if (_mappedSlotIdInfo [i] == slotId) {
                // For the Upper line a match at the current index itself is skipped, so the search
                // moves to a later cell.
                if (curGoalIndex == (i + 1) && targetSlotLinePos == SlotLinePos.Upper) {
                    continue;
                }
                resultGoalIndex = i + 1;
                break;
            }
        }//for i
        
        // With nothing found ahead, the search restarts from the first cell: mapping [3,5,3,7],
        // slotId 3, current 3, Upper skips index 3, finds nothing after, then returns 1.
        if (resultGoalIndex == -1) {
            for (int i = 0; i < _mappedSlotIdInfo.Length; i++) {
                if (_mappedSlotIdInfo [i] == slotId) {
                    resultGoalIndex = i + 1;
                    break;
                }
            }//for i
        }//if resultGoalIndex == -1
        
        if (resultGoalIndex == -1) {
            Debug.Log (string.Empty);
        }
        
        return resultGoalIndex;
    }

    public int GetIndex ()
    {
        return _index;
    }

    /// <summary>
    /// Calls Click with no target, so the stop effect appears at the touch position.
    /// </summary>
    void OnPress ()
    {
        Click ();
    }
}
