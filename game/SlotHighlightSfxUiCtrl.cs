/*
 * Plays a highlight effect on each matched slot of a slot result, and closes itself once every
 * started effect has been destroyed. Activation highlights the matched slots and registers each
 * created effect container in _sfxDestructChecker; SfxDestroyCb then marks the containers off.
 * When all are marked, or when none were started, the pop-up calls the data's _sfxDestroyCb and
 * deactivates.
 */
using System.Collections.Generic;

public class SlotHighlightSfxUiCtrl : PopUpUiCtrl
{
    private SlotHighlightSfxUiData _uiData;
    private Dictionary<int, bool> _sfxDestructChecker = new Dictionary<int, bool>();	//キーは生成されたSfxContainerのID、値はdestroyされたかどうか

    #region 生成・破棄・初期化関連
    void Awake()
    {
        AwakeUi(UiId.PopUpUi_SlotHighlightSfx);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _uiData = uiData as SlotHighlightSfxUiData;

        HighlightSlot(_uiData._slotPatternGroupId, _uiData._reelUiList, _uiData._matchSlotId, _uiData._smResultDataCv);

        // No effect was started, so no destroy callback will arrive to close this pop-up.
        if (_sfxDestructChecker.Count == 0)
        {
            if (_uiData._sfxDestroyCb != null)
            {
                _uiData._sfxDestroyCb();
            }

            // Unity's object comparison treats a destroyed component as null, so Deactivate is
            // skipped once this object is gone.
            if (this != null)
            {
                Deactivate();
            }
        }
    }

    public void HighlightSlot(int slotPatternGroupId, List<UnityEngine.GameObject> reelUiList, long matchSlotId, SmResultDataCv smResultDataCv)
    {
        // With a per-line dictionary, only the entry for the matched line is highlighted;
        // otherwise the flat _slotIdDataList is used.
        if (smResultDataCv._slotDataListDict != null)
        {
            foreach(var val in smResultDataCv._slotDataListDict)
            {
                if (val.Key == smResultDataCv._slotMatchLine)
                {
                    HighlightSlotSubRoutine(slotPatternGroupId, smResultDataCv._smResultType, val.Value, reelUiList, smResultDataCv._slotPatternId, smResultDataCv._slotMatchLine);
                }
            }
        }
        else
        {
            HighlightSlotSubRoutine(slotPatternGroupId, smResultDataCv._smResultType, smResultDataCv._slotIdDataList, reelUiList, smResultDataCv._slotPatternId, smResultDataCv._slotMatchLine);
        }

    }

    void HighlightSlotSubRoutine(int slotPatternGroupId, SmResultType smResultType, List<SlotIdData> slotIdDataList, List<UnityEngine.GameObject> reelUiList, int slotPatternId, SlotMatchLineType slotMatchLine)
    {
        // The gimmick highlight runs on every call, even when the effect below is turned off.
        GimmickManager.instance.HighlightSlotOnFinalStop(slotMatchLine, slotIdDataList);

        bool isPlayHighlightSlotSfx = true;
        // For CmResult, the slot pattern record decides whether effects play; other result types
        // always play them.
        if (smResultType == SmResultType.CmResult)
        {
            CmSlotPatternDataDb cmSlotPatternDataDb = CmSlotPatternDbMgr.Instance.GetCmSlotPatternDataDb(slotPatternGroupId, slotPatternId);
            isPlayHighlightSlotSfx = cmSlotPatternDataDb.isPlayHighlightSlotSfx;
        }

        if (isPlayHighlightSlotSfx)
        {
            foreach (SlotIdData slotIdData in slotIdDataList)
            {
                int slotIndex = slotIdData._battleSlotIndex;
                // _battleSlotIndex picks the reel from reelUiList, so it must be within that list.
                UnityEngine.GameObject reelUi = reelUiList[slotIndex];

                // Every loaded container is tracked before the material check, so a container
                // without a material path must still be destroyed before the pop-up closes.
                SfxContainer sfxContainer = SfxManager.instance.LoadSfxBySfxId("highlight_slot", SfxDestroyCb);
                int sfxContainerId = sfxContainer.GetInstanceID();
                _sfxDestructChecker.Add(sfxContainerId, false);

                ReelUiCtrl reelUiCtrl = reelUi.GetComponent<ReelUiCtrl>();

                string slotIconMatPath = string.Empty;
                // Only slots with a non-empty material path get the material and a target on their
                // reel.
                if (slotIdData._slotIconMatPath != null && slotIdData._slotIconMatPath.Length > 0)
                {
                    slotIconMatPath = slotIdData._slotIconMatPath;
                    UnityEngine.Material result = RbResources.Instance.Load(slotIconMatPath, typeof(UnityEngine.Material), false) as UnityEngine.Material;
                    sfxContainer.SetResourceSlot("slot", result as UnityEngine.Material);
                    sfxContainer.SetTarget(reelUiCtrl.GetHighlightSlotSfxTarget(slotMatchLine), SfxAttachType.TargetGameObject);
                }
            }
        }
    }
    #endregion

    public override void Deactivate()
    {
        base.Deactivate();
    }

    void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        int sfxContainerId = cont.GetInstanceID();
        // The indexer sets the flag, and adds the key if it is missing.
        _sfxDestructChecker[sfxContainerId] = true;

        bool isAllSfxDestroy = true;
        foreach (bool val in _sfxDestructChecker.Values)
        {
            if (!val)
            {
                isAllSfxDestroy = false;
                break;
            }
        }

        if (isAllSfxDestroy)
        {
            // Clearing the tracker lets the next activation start from an empty set, so its own
            // count check works.
            _sfxDestructChecker.Clear();

            if (_uiData._sfxDestroyCb != null)
            {
                _uiData._sfxDestroyCb();
            }

            if (this != null)
            {
                Deactivate();
            }
        }
    }
}
