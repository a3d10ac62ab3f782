/*
 * Auto control button. Enable and Disable switch the collider and grey out the On sprites.
 * ActivateAutoControlAni swaps the On and Off sprite pairs and holds the "AllOutAttackUi" effect
 * on the Off foreground while active.
 */
using UnityEngine;

public class StartAutoControlBtCtrl : UiCtrl
{
    #region publiv variables

    public UISprite _fgSpOn; //Active off..
    public UISprite _bgSpOn;

    public UISprite _fgSpOff; //Active on..
    public UISprite _bgSpOff;

    /// <summary>
    /// Holds the loaded effect while the active state is shown, and null otherwise.
    /// </summary>
    SfxContainer _sfx = null;

    #endregion

    #region public functions

    public StartAutoControlBtCtrl()
        : base() { }

    public void Enable()
    {
        this.gameObject.collider.enabled = true;
        // Only the On sprites are tinted; the Off sprites keep their colour.
        this._fgSpOn.color = Color.white;
        this._bgSpOn.color = Color.white;
    }

    public void Disable()
    {
        this.gameObject.collider.enabled = false;
        this._fgSpOn.color = Color.grey;
        this._bgSpOn.color = Color.grey;
    }

    public void ActivateAutoControlAni(bool isActive)
    {
        ActivateAutoControlSp(isActive);

        if (isActive)
        {
            // Repeated active calls keep the existing effect instead of loading another. Clearing
            // it on deactivate lets the next active call load it again.
            if (!_sfx)
            {
                _sfx = SfxManager.instance.LoadSfxBySfxId("AllOutAttackUi");
                _sfx.SetGameObjectSlot("allOutAttackUi", _fgSpOff.gameObject);
            }
        }
        else
        {
            if (_sfx)
            {
                SfxManager.instance.UnloadSfx(_sfx);
                _sfx = null;
            }
        }
    }
    #endregion

    #region private functions
    
    void ActivateAutoControlSp(bool isActive)
    {
        if (isActive)
        {
            NGUITools.SetActive(_fgSpOn.gameObject, false);
            NGUITools.SetActive(_bgSpOn.gameObject, false);
            NGUITools.SetActive(_fgSpOff.gameObject, true);
            NGUITools.SetActive(_bgSpOff.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(_fgSpOff.gameObject, false);
            NGUITools.SetActive(_bgSpOff.gameObject, false);
            NGUITools.SetActive(_fgSpOn.gameObject, true);
            NGUITools.SetActive(_bgSpOn.gameObject, true);
        }
    }

    #endregion

}
