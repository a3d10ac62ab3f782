/*
 * Shows a "spot_point" effect at a fixed screen spot as a button guide, loading it on StartEffect
 * and unloading it on StopEffect; _isDoingEffect keeps a repeated start from loading a second
 * copy.
 */
using UnityEngine;

public class SlotSingleReelBtGuideUiCtrl
{
    public SfxContainer _sfxContainer;
    public bool _isDoingEffect;

    public void StartEffect()
    {
        if(_isDoingEffect == false){
            _isDoingEffect = true;

            // Viewport (0.5, 0.65) is horizontally centred and 65% up the screen, converted to
            // world space through the UI camera.
            Vector3 executeButtonPos = UICamera.mainCamera.ViewportToWorldPoint(new Vector3(0.5f, 0.65f, 0));
            // The event callback is empty; only the returned container is kept.
            _sfxContainer = SfxManager.instance.LoadSfxBySfxId("spot_point", 
                                                               delegate(SfxContainer cont, SfxEventType eventType, string slotName) {
                                                                });
            if(_sfxContainer != null){
                _sfxContainer.SetPosition(executeButtonPos.x, executeButtonPos.y);
            }
        }
    }
    public void StopEffect()
    {
        _isDoingEffect = false;

        if(_sfxContainer != null){
            SfxManager.instance.UnloadSfx(_sfxContainer);
        }
    }
}
