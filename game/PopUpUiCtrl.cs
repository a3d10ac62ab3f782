/*
 * Base for pop-ups that close on touch after a delay. Activation stores the pop-up's id,
 * auto-close flag and close callback, and hides the close hint; each tick while active then counts
 * time until clicks are allowed. Closing unloads any effect container, runs the stored callback
 * once and destroys the pop-up's game object.
 */
using UnityEngine;

public class PopUpUiCtrl : UiCtrl
{
    public bool _usePopUpTouch = true;

    public float _closeDelayTime;
    float _elapsedTime;
    public UILabel _closeAfterTouchLb;

    bool _isPossibleToClick;

    bool _isCloseAfterDelayTime;

    CallbackType _deactivateCb;

    protected SfxContainer _sfxContainer;

    public virtual void Init ()
    {
        
    }

    protected override void UpdateUiPerTick ()
    {
        base.UpdateUiPerTick();

        if(IsActive()) {
            CheckPossibleToClick();
        }

        if(_isCloseAfterDelayTime && _isPossibleToClick) {
            ClosePopUpUi();
        }
    }

    void CheckPossibleToClick ()
    {
        // Counts frame time up to _closeDelayTime, e.g. 1.5 s takes about 90 frames at 60 fps,
        // then allows clicks and shows the hint. With _usePopUpTouch off the flag never turns
        // true, so neither a click nor the auto-close path closes the pop-up.
        if(_usePopUpTouch && !_isPossibleToClick) {
            _elapsedTime += Time.deltaTime;
            if(_elapsedTime >= _closeDelayTime) {
                _elapsedTime = 0.0f;
                _isPossibleToClick = true;

                if(_closeAfterTouchLb != null) {
                    NGUITools.SetActive(_closeAfterTouchLb.gameObject, true);
                }
            }
        }
    }

    public virtual void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
    {
        _uiId = uiData._uiId;
        _isCloseAfterDelayTime = uiData._isCloseAfterDelayTime;

        Activate();

        if(_closeAfterTouchLb != null) {
            NGUITools.SetActive(_closeAfterTouchLb.gameObject, false);
        }

        _deactivateCb = deactivateCb;
    }

    public override void Deactivate ()
    {
        // The callback is cleared before the base call so it fires only once even if Deactivate
        // runs again.
        if(_deactivateCb != null) {
            _deactivateCb();
            _deactivateCb = null;
        }

        base.Deactivate();

        // パーティクルが長辺に引き延ばされてしまったため、やむを得ず使っていなくてもDestroyする
        if(gameObject != null) {
            SfxManager.instance.UnloadSfx(_sfxContainer);
            Object.Destroy(gameObject);
        }
    }

    public override void Reset ()
    {
        base.Reset ();

        _elapsedTime = 0.0f;
        _isPossibleToClick = false;
    }

    protected bool IsPossibleToClick ()
    {
        bool ret = false;

        if(_usePopUpTouch) {
            ret = _isPossibleToClick;
        }

        return ret;
    }

    void OnClick()
    {
        OnClickPopUpUi();
    }

    protected virtual void OnClickPopUpUi()
    {
        if(!IsPossibleToClick()) {
            return;
        }

        ClosePopUpUi();
    }

    void ClosePopUpUi ()
    {
        if(_sfxContainer != null) {
            SfxManager.instance.UnloadPopUpSfx(_sfxContainer);
            _sfxContainer = null;
        }

        Deactivate();
    }

    public virtual void HandleCloseBtEvent ()
    {
        Deactivate();
    }
}
