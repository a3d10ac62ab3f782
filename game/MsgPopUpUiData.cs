/*
 * Holds the settings for a message pop-up: its text, buttons, how it closes, a close callback, an
 * extra z offset and whether Escape is ignored. The main constructor copies the caller's button
 * list into a list this object owns, so later changes to the caller's list do not reach the
 * pop-up. The two shorter constructors forward to it: one for a delay-closing pop-up with no
 * buttons, and one that builds up to two buttons from label and callback pairs.
 */
using System.Collections.Generic;

public class MsgPopUpUiData : PopUpUiData
{
    public string _msg;
    public MsgPopUpUiType _msgPopUpUiType;
    public CallbackType _cb;
    public float _additionalZ;
    public bool _disableEscapeKey;

    public List<BtData> _btInitDataList = new List<BtData>();

    public MsgPopUpUiData(UiId uiId, string msg, List<BtData> btInitDataList = null, MsgPopUpUiType msgPopUpUiType = MsgPopUpUiType.CloseByTouch, CallbackType cb = null, bool disableEscapeKey = false,
        float additionalZ = 0, bool isCloseAfterDelayTime = false)
        : base(uiId, isCloseAfterDelayTime)
    {
        _msg = msg;
        _btInitDataList.Clear();
        if (btInitDataList != null)
            _btInitDataList.AddRange(btInitDataList);
        _msgPopUpUiType = msgPopUpUiType;
        _cb = cb;
        _additionalZ = additionalZ;
        _disableEscapeKey = disableEscapeKey;
    }

    public MsgPopUpUiData(UiId uiId, string msg, bool isCloseAfterDelayTime, CallbackType cb = null)
        : this(uiId, msg, null, MsgPopUpUiType.CloseByTouch, cb, false, 0, isCloseAfterDelayTime)
    { }

    public MsgPopUpUiData(UiId uiId, string msg, string bt1, CallbackType bt1Cb, string bt2, CallbackType bt2Cb)
        : this(uiId, msg, null)
    {
        _btInitDataList.Clear();

        // Only labels that are neither null nor empty become buttons. Passing bt1 "ok" and a null
        // bt2 gives a one-button list, and two empty labels give no buttons at all.
        if (!string.IsNullOrEmpty(bt1))
            _btInitDataList.Add(new BtData(bt1, bt1Cb));
        if (!string.IsNullOrEmpty(bt2))
            _btInitDataList.Add(new BtData(bt2, bt2Cb));
    }
}
