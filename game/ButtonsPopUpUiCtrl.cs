/*
 * Shows a message and a column of buttons built from the pop-up data. A click passes the button's
 * index to the data's callback and closes the pop-up. Buttons are created and initialised only on
 * the first activation and are reused afterwards, with the background height picked from a list by
 * button count.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonsPopUpUiCtrl : PopUpUiCtrl
{
    public UILabel _msgLb;

    public PrefabLoader _buttonContentsUiPl;
    public UISprite _popUpBgSp;
    public List<int> _popUpBgSpYList;

    ButtonsPopUpUiData _uiData;

    List<GameObject> _uiList = new List<GameObject>();
    List<ButtonContentsUiCtrl> _uiCtrlList = new List<ButtonContentsUiCtrl>();

    #region 生成・破棄・初期化関連
    void Awake()
    {
        AwakeUi(UiId.PopUpUi_ButtonsPopUpUi);
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);
        _uiData = uiData as ButtonsPopUpUiData;

        _msgLb.text = _uiData._msg;

        // Creation runs only while no buttons exist, so later activations reuse the first set of
        // buttons and their init data.
        if (_uiList.Count == 0)
        {
            // 生成
            int count = _uiData._uiDataList.Count;
            _buttonContentsUiPl.GetGoList(count, _uiList);

            // 初期化
            for (int i = 0; i < count; i++)
            {
                var go = _uiList[i];

                var contentsUiData = _uiData._uiDataList[i];
                var initData = new ButtonContentsUiInitData(this, contentsUiData);
                var uiCtrl = go.GetComponent<ButtonContentsUiCtrl>();
                uiCtrl.Init(initData);
                _uiCtrlList.Add(uiCtrl);
            }

            // There is one background height per pair of buttons. 3 buttons give 1 + 1 - 1 = index
            // 1, and 4 buttons give 2 + 0 - 1 = index 1.
            int popUpBgCount = count / 2;
            int remainder = count % 2;
            int popUpBgIndex = popUpBgCount + remainder - 1;
            _popUpBgSp.transform.localScale = new Vector3(_popUpBgSp.transform.localScale.x, _popUpBgSpYList[popUpBgIndex], _popUpBgSp.transform.localScale.z);
        }

        for (int i = 0; i < _uiCtrlList.Count; i++)
        {
            var uiCtrl = _uiCtrlList[i];
            uiCtrl.ActivateAndUpdateUi(i);
        }
    }
    #endregion
    public override void Deactivate()
    {
        base.Deactivate();
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        if (GameWebLauncher.Instance.isWebLoaded == false)
        {
            this.Deactivate();
        }
    }

    public void BtClickCb(int index)
    {
        // The callback runs before Deactivate, so it sees the pop-up while it is still active.
        if( _uiData != null && _uiData._cb != null )
        {
            _uiData._cb(index);
        }
        Deactivate();
    }
}
