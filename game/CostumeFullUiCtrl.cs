/*
 * Shows a costume's thumbnail, name, offense, defense and description. Init must run before
 * UpdateUi, because Init fetches the thumbnail controller from the prefab slot and UpdateUi relies
 * on it.
 */
using UnityEngine;

public class CostumeFullUiCtrl : UiCtrl
{
    public PrefabSlot _costumeThumbUiPs;
    CostumeThumbUiCtrl _costumeThumbUiCtrl;
    public GameObject _nameLb;
    public GameObject _offensePowerLb;
    public GameObject _defensePowerLb;
    public GameObject _descLb;

    CostumeDataCv _costumeDataCv;

    public override void Init(IUiInitData initData = null)
    {
        base.Init(initData);
        _costumeThumbUiCtrl = _costumeThumbUiPs._go.GetComponent<CostumeThumbUiCtrl>();
    }

    public void UpdateAndActivate(CostumeDataCv costumeDataCv)
    {
        Activate();
        UpdateUi(costumeDataCv);
    }

    public override void Activate()
    {
        base.Activate();
    }

    public void UpdateUi(CostumeDataCv costumeDataCv)
    {
        _costumeDataCv = costumeDataCv;
        _costumeThumbUiCtrl.UpdateUi(costumeDataCv);

        // The database entry is looked up by both the costume id and the leader id held in the
        // data.
        var costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(_costumeDataCv._id, costumeDataCv._leaderId);
        // Power values come from the data object's own getters, not from the database entry.
        var offsetPower = costumeDataCv.GetOffensePower();
        var defensePower = costumeDataCv.GetDefensePower();

        // Each label is fetched with GetComponent on every update rather than cached.
        _nameLb.GetComponent<UILabel>().text = CapDbMgr.GetCap(costumeDbData.nameCapId);
        _offensePowerLb.GetComponent<UILabel>().text = offsetPower.ToString();
        _defensePowerLb.GetComponent<UILabel>().text = defensePower.ToString();
        _descLb.GetComponent<UILabel>().text = CapDbMgr.GetCap(costumeDbData.descCapId);
    }
}
