/*
 * Combo-continue cue of maximum mode. Activation sends the combo sfx event with the combo count,
 * plays a voice keyed by that count and fires the maximum-mode-begin gimmick. Update then closes
 * the popup on the first frame it is active.
 */
using UnityEngine;

public class MaximumModeContinueSfxPopUpUiCtrl : SfxPopUpUiCtrl
{
    private MaximumModeContinueSfxPopUpUiData _maximumUiData;

    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_MaximumModeContinueSfxPopUp);
    }


    /**
     * Updateメソッド
     */
    private void Update()
    {
        if (IsActive())
        {
            //これを呼ばないと、１フレームだけ表示、１フレームだけ非表示になる時間が発生する
            Deactivate();
        }
    }

    #endregion

    #region Public method

    /// <summary>
    /// 更新したUiを表示
    /// </summary>
    /// <param name="uiData"></param>
    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _maximumUiData = uiData as MaximumModeContinueSfxPopUpUiData;

        CvEventMgr.SendMaximumModeComboSfxEvent(new CvEventMgr.MaximumModeComboSfxEventArgs(_maximumUiData._comboCount));

        // The voice id is the count as decimal text; for example, combo 12 plays voice "12".
        ClientViewConst._soundMgrCtrl.SfxVoicePlay(_maximumUiData._comboCount.ToString());

        GimmickManager.instance.DoAction(GimmickAction.MaximumModeBegin);
    }

    public override void Deactivate()
    {
        base.Deactivate();
    }
    #endregion
}
