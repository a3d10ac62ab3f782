/*
 * Success popup shown after an invite code is accepted. It lists the invitee rewards from the
 * client controller; its confirm hides the invite button on the character confirm screen and
 * closes.
 */
using UnityEngine;


public class InviteCodeInputConfirmUiCtrl : PopUpUiCtrl
{
    public RewardIconListCtrl _rewardIconListCtrl;

    private InviteCodeInputConfirmUiData _uiData;

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_InviteCodeInputConfirmUi);
    }

    public override void Init()
    {
        base.Init();
    }

    public override void ActivateAndUpdateUi(PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi(uiData, deactivateCb);

        _uiData = uiData as InviteCodeInputConfirmUiData;
        UpdateUi(_uiData);
    }

    /// <summary>
    /// The argument is not read; the reward list always comes from the client controller.
    /// </summary>
    public void UpdateUi(InviteCodeInputConfirmUiData uiData)
    {
        _rewardIconListCtrl.UpdateUi(
            ClCvCommonInterface.Instance._clCtrl.GetInviteeRewardList());
    }

    public override void Reset()
    {
        base.Reset();
    }

    protected override void HandleEscapeKeyEvent()
    {
        base.HandleEscapeKeyEvent();
        Deactivate();
    }

    public void HandleClickConfirmBtEvent()
    {
        // Relies on _uiData from ActivateAndUpdateUi; the as cast yields null if the popup was
        // opened with another data type.
        _uiData._charSelectSceneUiCtrl._charConfirmUi.GetComponent<CharConfirmUiCtrl>()._inviteBtGo.SetActive(false);
        Deactivate();
    }

    public void OnInput()
    {
    }

    /// <summary>
    /// The override has an empty body, so a tap on the popup runs none of the base handling.
    /// </summary>
    protected override void OnClickPopUpUi()
    {
    }
}
