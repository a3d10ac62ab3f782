/*
 * Holds the flags that pick which message family AideNoticePopUpUiCtrl.UpdateUi shows. When
 * several are true, the earliest one in that method's order wins, and when none is true a re-login
 * line is shown.
 */
using UnityEngine;

public class AideNoticePopUpUiCtrlData : PopUpUiData
{
    public KaizinType _kaizinType { get; private set; }
    public bool _isStolenDnaCode { get; private set; }
    public bool _isFirstConnect { get; private set; }
    public bool _isExistEventReward { get; private set; }
    public bool _isNotice { get; private set; }

    public AideNoticePopUpUiCtrlData(UiId uiId, bool isStolenDnaCode, bool isFirstConnect, bool isExistEventReward, bool isNotice)
        : base(uiId, false)
    {
        _isStolenDnaCode = isStolenDnaCode;
        _isFirstConnect = isFirstConnect;
        _isExistEventReward = isExistEventReward;
        _isNotice = isNotice;
    }
}
