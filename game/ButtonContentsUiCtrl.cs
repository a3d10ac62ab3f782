/*
 * One button inside ButtonsPopUpUiCtrl. It shows a caption from its init data, and when clicked it
 * reports the index from its last update back to the owning pop-up. Init must run before UpdateUi.
 */
using UnityEngine;

public class ButtonContentsUiCtrl : UiCtrl
{
    public UILabel _nameLb;

    ButtonContentsUiInitData _initData;

    public int _index { get; private set; }

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        _initData = initData as ButtonContentsUiInitData;
    }

    public void ActivateAndUpdateUi(int index)
    {
        Activate();
        UpdateUi(index);
    }

    public void UpdateUi(int index)
    {
        _index = index;

        // _isCapId chooses between a caption lookup and literal text.
        if( _initData._uiData._isCapId == true )
        {
            _nameLb.text = CapDbMgr.GetCap(_initData._uiData._capIdOrCap);
        }
        else
        {
            _nameLb.text = _initData._uiData._capIdOrCap;
        }

    }

    public override void Reset()
    {
        base.Reset();
    }

    void OnClick()
    {
        _initData._ownerUiCtrl.BtClickCb(this._index);
    }
}
