/*
 * Carries the enhance scene controller to the extend-level UI, which reads the shared selection
 * through it.
 */
using UnityEngine;

public class KaizinCardExtendLvUiData : IUiData
{
    public KaizinCardExtendLvUiData(KaizinCardEnhanceSceneUiCtrl kaizinCardEnhanceSceneUiCtrl)
    {
        _kaizinCardEnhanceSceneUiCtrl = kaizinCardEnhanceSceneUiCtrl;
    }

    public KaizinCardEnhanceSceneUiCtrl _kaizinCardEnhanceSceneUiCtrl { get; private set; }
}
