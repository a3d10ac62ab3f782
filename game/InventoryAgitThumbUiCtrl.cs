/*
 * Inventory slot for an agit. It wraps an AgitThumbUiCtrl found on a prefab slot, shows the agit's
 * slot count and, when the agit is equipped, tints the icon and shows the equip caption. A click
 * plays a select sound and sends the inner thumbnail's current agit data in a click event.
 */
using UnityEngine;

public class InventoryAgitThumbUiCtrl : IndicatedThumbUiCtrl
{
	public PrefabSlot				_AgitThumbUiPs;

	private AgitThumbUiCtrl			_agitThumbUiCtrl;

	public UILabel					_unitSlotCountLb;
	public UILabel					_equipLb;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		
		// Init must run before UpdateUi or OnClick, both of which use this component.
		_agitThumbUiCtrl = _AgitThumbUiPs._go.GetComponent<AgitThumbUiCtrl>();
	}
  
	public void ActivateAndUpdateUi(AgitDataCv agitDataCv)
	{
		Activate();
		UpdateUi(agitDataCv);
	}

	public void UpdateUi(AgitDataCv agitDataCv)
	{
		_agitThumbUiCtrl.UpdateUi(agitDataCv);
		_unitSlotCountLb.text = agitDataCv.GetSlotCount().ToString();

		if (agitDataCv._isEquipped)
		{
			Color color = ClientViewConst._setting._tintColor_Equip;
			_agitThumbUiCtrl._iconTx.color = new Color(color.r, color.g, color.b, color.a);
			_equipLb.text = CapDbMgr.GetCap("inven_popup_bt_equip");
        }
        else
        {
            _agitThumbUiCtrl._iconTx.color = Color.white;
            _equipLb.text = string.Empty;
        }
  			
		// Stores the agit id in the inherited item id field.
		_itemId = agitDataCv._id;
	}
	
	public void DeactivateInfoUi()
	{
		_unitSlotCountLb.gameObject.SetActive(false);
	}
	
	void OnClick()
	{
		ClientViewConst._soundMgrCtrl.OneShotPlay("base_select");
		CvEventMgr.SendClickAgitThumbUiEvent(
			new CvEventMgr.ClickAgitThumbUiEventArgs(_agitThumbUiCtrl._agitDataCv));
	}
}
