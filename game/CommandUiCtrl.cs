/*
 * One-frame trigger popup: once active, Update closes it on the next frame and passes the data's
 * command args to the data's deactivate callback.
 */
using UnityEngine;

public class CommandUiCtrl : PopUpUiCtrl
{
    private CommandUiData _uiData;


    #region Unity callback method

    private void Awake()
    {
        AwakeUi(UiId.PopUpUi_Command);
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

            // _uiData is null when the popup was given data that is not CommandUiData, and then no
            // callback runs.
            if (_uiData != null)
            {
                _uiData._deactivateCb(_uiData._commandUiArgs);
            }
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

        _uiData = uiData as CommandUiData;
    }
    #endregion
}
