/*
 * Pop-up data for the slot highlight effect: the pattern group, reel objects, match slot id, slot
 * result, and a callback run when the effects end. The reel list is copied, so later changes to
 * the caller's list don't reach it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlotHighlightSfxUiData : PopUpUiData
{
    public int _slotPatternGroupId;
    public List<GameObject> _reelUiList = new List<GameObject>();
    public long _matchSlotId;
    public SmResultDataCv _smResultDataCv;
    public CallbackType _sfxDestroyCb;

    public SlotHighlightSfxUiData(UiId uiId, int slotPatternGroupId, List<GameObject> reelUiList, long matchSlotId, SmResultDataCv smResultDataCv, CallbackType sfxDestroyCb = null)
        : base(uiId, false)
    {
        _slotPatternGroupId = slotPatternGroupId;
        _reelUiList.AddRange(reelUiList);
        _matchSlotId = matchSlotId;
        _smResultDataCv = smResultDataCv;
        _sfxDestroyCb = sfxDestroyCb;
    }
}
