/*
 * Wraps one NormalItemThumbUiCtrl taken from a prefab slot. Init must run before UpdateUi, because
 * it sets the controller used there.
 */
using UnityEngine;

public class NormalItemContentsUiCtrl : UiCtrl
{

    public PrefabSlot _NormalItemThumbUiPs;

    public NormalItemThumbUiCtrl _normalItemThumbUiCtrl { get; private set; }


    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);

        _normalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();
    }


    /// <summary>
    /// The kaizinCardDbId argument is passed straight through as the normal item id.
    /// </summary>
    public void ActivateAndUpdateUi(int kaizinCardDbId)
    {
        Activate();
        UpdateUi(kaizinCardDbId);
    }


    /// <summary>
    /// DropAreaUIカード
    /// </summary>
    public void UpdateUi(int normalItemDbId)
    {

        _normalItemThumbUiCtrl.UpdateUi(new NormalItemCvData(normalItemDbId, 0, 0));


    }

}
