/*
 * Carries the callback that CommandUiCtrl invokes after closing, plus the args passed to it, which
 * default to null.
 */
using UnityEngine;

public class CommandUiData : PopUpUiData
{
    #region Variable
    public CommandUiDeacivateCbType _deactivateCb;

    /**
     * コマンドテスト画面で、対象とするオブジェクト、ヘルス値
     */
    public CommandUiArgs _commandUiArgs;
    #endregion


    #region Constructor
    public CommandUiData(CommandUiDeacivateCbType deactivateCb, CommandUiArgs commandUiArgs = null)
        : base(UiId.PopUpUi_Command, false)
    {
        _deactivateCb = deactivateCb;

        _commandUiArgs = commandUiArgs;
    }
    #endregion
}
