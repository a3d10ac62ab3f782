/*
 * Ends maximum mode on activation: plays the end voice, stops the second ambient track that the
 * start popup began, and fires the end gimmick.
 */
using UnityEngine;

public class MaximumModeStopSfxPopUpUiCtrl : SfxPopUpUiCtrl
{
    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_MaximumModeStopSfxPopUp);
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

        ClientViewConst._soundMgrCtrl.SfxVoicePlay("maximum_mode_end");

        //最終曲停止
        ClientViewConst._soundMgrCtrl.StopAmientAudio2();

        GimmickManager.instance.DoAction(GimmickAction.MaximumModeEnd);
    }

    #endregion
}
