/*
 * Runs the slot machine UI's state machine. Initialize adds one state component per stage to this
 * GameObject, choosing Conquest or Tactics versions for the spin stages, hands each one the
 * manager and the machine UI, and then enters INIT. SetState keeps only one state component
 * enabled at a time, so that state's OnEnable does its entry work, and then tells SlotMachUiCtrl
 * about the change. The manager also holds the predicted slot pattern id and the ceiling counts
 * written by the INIT state.
 */
using UnityEngine;
using System.Collections.Generic;

public class SmUiStateManager : MonoBehaviour
{
    SlotMachUiCtrl _smUi;

    /// <summary>
    /// Written by SmUiState_Init when the info response callback runs.
    /// </summary>
    public int _currentSlotPatternPredicted;

    // Dictionary
    Dictionary<SmUiState_Index, SmUiState> _stateList;

    // Const.
    [SerializeField]
    public int _threeStealCeiling;
    public int _threeSearchCeiling;
    public int _twoDangerCeiling;

    // Current State.
    [SerializeField]
    SmUiState_Index _currentState;

    public void Initialize(SlotMachUiCtrl smUi)
    {
        _smUi = smUi;

        // create.
        _stateList = new Dictionary<SmUiState_Index, SmUiState>();
        _stateList[SmUiState_Index.INIT] = CreateStateObject(SmUiState_Index.INIT);
        _stateList[SmUiState_Index.SPIN_READY] = CreateStateObject(SmUiState_Index.SPIN_READY);
        _stateList[SmUiState_Index.SPINNING] = CreateStateObject(SmUiState_Index.SPINNING);
        _stateList[SmUiState_Index.ALL_REEL_STOPPED] = CreateStateObject(SmUiState_Index.ALL_REEL_STOPPED);
        _stateList[SmUiState_Index.END] = CreateStateObject(SmUiState_Index.END);

        // Initialize.
        foreach(KeyValuePair<SmUiState_Index, SmUiState> pair in _stateList){
            // Must come before SetState, because entering a state runs its OnEnable, which uses
            // the manager and the machine UI.
            pair.Value.Initialize(this, _smUi);
        }

        //  Start State.
        SetState(SmUiState_Index.INIT);
    }

    /// <summary>
    /// Disables the current state first, so on the first call the serialized or default value of
    /// _currentState must already be a key of _stateList. Re-entering the current state disables
    /// and then re-enables it, which runs its OnEnable again.
    /// </summary>
    public void SetState(SmUiState_Index stateIdx)
    {
        // Current State Disable.
        _stateList[_currentState].enabled = false;

        _currentState = stateIdx;

        // New State Enable.
        _stateList[_currentState].enabled = true;

        _smUi.HandleChangeState(stateIdx);
    }

    public SmUiState_Index GetCurrentState()
    {
        return _currentState;
    }

    /// <summary>
    /// SPIN_READY, SPINNING and ALL_REEL_STOPPED use Conquest or Tactics subclasses chosen by
    /// machine type; INIT and END are shared by both machines.
    /// </summary>
    SmUiState CreateStateObject(SmUiState_Index stateIndex)
    {
        SmUiState state = null;
        switch(stateIndex){
        case SmUiState_Index.INIT:
            state = gameObject.AddComponent<SmUiState_Init>();
            break;
        case SmUiState_Index.SPIN_READY:
            if(_smUi.GetSmType() == SlotMachType.ConquestMach){
                state = gameObject.AddComponent<CmUiState_Spin_Ready>();
            }
            if(_smUi.GetSmType() == SlotMachType.TacticsMach){
                state = gameObject.AddComponent<TmUiState_Spin_Ready>();
            }
            break;
        case SmUiState_Index.SPINNING:
            if(_smUi.GetSmType() == SlotMachType.ConquestMach){
                state = gameObject.AddComponent<CmUiState_Spinning>();
            }
            if(_smUi.GetSmType() == SlotMachType.TacticsMach){
                state = gameObject.AddComponent<TmUiState_Spinning>();
            }
            break;
        case SmUiState_Index.ALL_REEL_STOPPED:
            if(_smUi.GetSmType() == SlotMachType.ConquestMach){
                state = gameObject.AddComponent<CmUiState_All_Reel_Stopped>();
            }
            if(_smUi.GetSmType() == SlotMachType.TacticsMach){
                state = gameObject.AddComponent<TmUiState_All_Reel_Stopped>();
            }
            break;
        case SmUiState_Index.END:
            state = gameObject.AddComponent<SmUiState_End>();
            break;
        default:
            break;
        }
        return state;
    }

    public SmUiState GetCurStateObject()
    {
        return _stateList[_currentState];
    }

    public void HandleClickSpinBtEvent()
    {
        // Ignored while the spin button is disabled or the machine is outside SPIN_READY, so extra
        // taps during a spin don't re-enter SPINNING.
        if(!_smUi._spinBtCtrl.enabled || _currentState != SmUiState_Index.SPIN_READY){
            return;
        }

        // Ui State.
        SetState(SmUiState_Index.SPINNING);
    }

    public void HandleReelCorrectStopped(int reelIdx)
    {
        // Expects the current state's component to derive from SmUiState_Spinning; the as cast
        // gives null for any other state.
        SmUiState_Spinning smState_Spinning = _stateList[_currentState] as SmUiState_Spinning;
        smState_Spinning.HandleReelCorrectStopped(reelIdx);
    }

    public void UpdateCmCeilingCount(List<int> ceilingCountList)
    {
        // Needs at least four entries, and _twoDangerCeiling ends up holding the fourth.
        _threeStealCeiling = ceilingCountList[0];
        _threeSearchCeiling = ceilingCountList[1];
        _twoDangerCeiling = ceilingCountList[2];
        _twoDangerCeiling = ceilingCountList[3];
    }
}
