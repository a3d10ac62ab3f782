using UnityEngine;

/// <summary>
/// The button that stops the next reel still spinning; it works only in STOP_REEL.
/// </summary>
public class StopSingleReelBtCtrl : UiCtrl
{
    public enum State
    {
        SPIN_REEL,
        STOP_REEL
    }

    public SlotMachUiCtrl _smUiCtrl;
    public UISprite _stopSingleReelBtSp;
    private State _state = State.SPIN_REEL;

    public void ChangeState(State state)
    {
        _state = state;

        if (_state == State.STOP_REEL)
        {
            _stopSingleReelBtSp.color = Color.white;
        }
        else
        {
            _stopSingleReelBtSp.color = Color.gray;
        }
    }

    private void OnClick()
    {
        if (_state == State.STOP_REEL)
        {
            _smUiCtrl.HandleClickStopSingleReelBtEvent();
        }
    }
}
