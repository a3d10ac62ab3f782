/*
 * Shows an agit's thumbnail, name and description. Init must run before UpdateUi, because Init
 * fetches the thumbnail controller from the prefab slot and UpdateUi relies on it.
 */
using UnityEngine;

public class AgitFullUiCtrl : UiCtrl
{
    public PrefabSlot _AgitThumbUiPs;
    AgitThumbUiCtrl _agitThumbUiCtrl;
    public GameObject _nameLb;
    public GameObject _descLb;

    AgitDataCv _agitDataCv;

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        _agitThumbUiCtrl = _AgitThumbUiPs._go.GetComponent<AgitThumbUiCtrl>();
    }

    public void UpdateAndActivate(AgitDataCv agitDataCv)
    {
        Activate();
        UpdateUi(agitDataCv);
    }

    public override void Activate()
    {
        base.Activate();
    }

    public void UpdateUi(AgitDataCv agitDataCv)
    {
        _agitDataCv = agitDataCv;
        _agitThumbUiCtrl.UpdateUi(agitDataCv);

        // The name and description caption ids come from the database entry for the data's id, not
        // from the data object itself.
        var agitDbData = AgitDbMgr.Instance.GetAgitDataDb(_agitDataCv._id);

        _nameLb.GetComponent<UILabel>().text = CapDbMgr.GetCap(agitDbData.nameCapId);
        _descLb.GetComponent<UILabel>().text = CapDbMgr.GetCap(agitDbData.descCapId);
    }
}
