using UnityEngine;

/// <summary>
/// Shows a received push message for _displayTime seconds.
/// </summary>
public class PushMsgUiCtrl : UiCtrl
{
    public UILabel _msgLb;
    public float _displayTime = 3.0f;

    void Awake()
    {
        AwakeUi(UiId.PushMsgUi);
    }

    public void ActivateAndUpdateUi(string msg)
    {
        Activate();

        _msgLb.text = msg;

        Invoke("Deactivate", _displayTime);
    }
}
