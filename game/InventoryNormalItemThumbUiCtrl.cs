/*
 * Shows one normal item in an inventory grid by wrapping an inner item thumbnail and adding count,
 * sell price, name and money icon widgets. Init must run first because it fetches the inner
 * control from the prefab slot. Clicks report the data that the inner control stored on its last
 * UpdateUi.
 */
using UnityEngine;

public class InventoryNormalItemThumbUiCtrl : UiCtrl
{
	public PrefabSlot _NormalItemThumbUiPs;
	
	NormalItemThumbUiCtrl _normalItemThumbUiCtrl;

	public UILabel _countLb;
    public UILabel _sellPriceLb;
    public UISprite _moneyIconsp;
    public UILabel _nameLb;

    public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		_normalItemThumbUiCtrl = _NormalItemThumbUiPs._go.GetComponent<NormalItemThumbUiCtrl>();
	}

	public void ActivateAndUpdateUi(NormalItemCvData normalItemCvData)
	{
		Activate();
		UpdateUi(normalItemCvData);
	}
	
	public void UpdateUi(NormalItemCvData normalItemCvData)
	{
		_normalItemThumbUiCtrl.UpdateUi(normalItemCvData);
		_countLb.text = normalItemCvData._count.ToString();

        // The sell price and name labels may be left unassigned, so each is filled only when
        // present.
        if (_sellPriceLb)
        {
            _sellPriceLb.text = normalItemCvData.GetSellPrice().ToString();
        }

        if (_nameLb)
        {
            // The name comes from the item's database entry, looked up by the id in the client
            // data.
            NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(normalItemCvData._id);
            _nameLb.text = CapDbMgr.GetCap(normalItemDbData.nameCapId);
        }
	}

    public void DeactivateInfoUi()
    {
        _countLb.gameObject.SetActive(false);
        _sellPriceLb.gameObject.SetActive(false);
        _moneyIconsp.gameObject.SetActive(false);
        _nameLb.gameObject.SetActive(false);
    }
	
	void OnClick()
	{
		CvEventMgr.SendClickNormalItemThumbUiEvent(new CvEventMgr.ClickNormalItemThumbUiEventArgs(_normalItemThumbUiCtrl._normalItemCvData));
	}
}
