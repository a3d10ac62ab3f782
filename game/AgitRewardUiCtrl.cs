/*
 * Shows the Agit reward popup. It passes the AgitDataCv from AgitRewardUiData to the
 * AgitFullUiCtrl on _agitFullUi, then loads the "show_parts_card" effect and binds its GET_01 slot
 * to that same object.
 */
using UnityEngine;

/// <summary>
/// アジト報酬UIを制御するクラスです。
/// </summary>
public class AgitRewardUiCtrl : PopUpUiCtrl
{
    #region Serialize変数
    public GameObject _agitFullUi;
    #endregion
    
    #region Public関数
    public AgitRewardUiCtrl() : base() {} 
    
    void Awake()
    {
        AwakeUi(UiId.PopUpUi_AgitReward);
    }

    /// <summary>
    /// ポップアップのオープン時に呼ばれるメソッドです。
    /// </summary>
    public override void ActivateAndUpdateUi (PopUpUiData uiData, CallbackType deactivateCb)
    {
        base.ActivateAndUpdateUi (uiData, deactivateCb);
        // uiData must be an AgitRewardUiData; any other type casts to null, and the next line
        // reads _agitDataCv from it.
        _uiData = uiData as AgitRewardUiData;
        // 表示の更新を行う
        _agitFullUi.GetComponent<AgitFullUiCtrl>().UpdateAndActivate(_uiData._agitDataCv);

        // SFXを再生する。
        _sfxContainer = SfxManager.instance.LoadSfxBySfxId("show_parts_card");
        _sfxContainer.SetGameObjectSlot("GET_01", _agitFullUi);
    }
    
    /// <summary>
    /// ポップアップを閉じる
    /// </summary>
    public override void Deactivate()
    {
        base.Deactivate();
    }
    /// <summary>
    /// SFXが終了したときのコールバック
    /// </summary>
    void SfxDestroyCb(SfxContainer cont, SfxEventType eventType, string slotName)
    {
        Deactivate();
    }
    #endregion

    #region Private変数
    private AgitRewardUiData _uiData;
    #endregion
}
