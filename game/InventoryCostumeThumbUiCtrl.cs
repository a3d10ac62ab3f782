/*
 * One costume cell in the inventory grid. It wraps a CostumeThumbUiCtrl found in a prefab slot for
 * the portrait, and adds attack, defense and equip-status labels. UpdateUi fills the portrait and
 * both power values, adds a tint and a status caption for equipped costumes, and records the id in
 * _itemId. DeactivateInfoUi hides the attack and defense parts, so the owning screen can show them
 * per rotation category. A click plays a sound and sends the wrapped controller's data through
 * CvEventMgr.
 */
using UnityEngine;

public class InventoryCostumeThumbUiCtrl : IndicatedThumbUiCtrl
{
	public PrefabSlot	_costumeThumbUiPs	= null;
	private CostumeThumbUiCtrl	_costumeThumbUiCtrl	= null;

	public UILabel		_attackLb		= null;
	public UISprite		_attackSp		= null;

	public UILabel		_defenseLb		= null;
	public UISprite		_defenseSp		= null;

	public UILabel		_equipStatusLb	= null;

	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);

		// Must run before UpdateUi and OnClick, both of which use the controller found here.
		_costumeThumbUiCtrl = _costumeThumbUiPs._go.GetComponent<CostumeThumbUiCtrl>();
	}

	public void ActivateAndUpdateUi (CostumeDataCv costumeDataCv)
	{
		Activate();
		UpdateUi(costumeDataCv);
	}

	public void UpdateUi (CostumeDataCv costumeDataCv)
	{
		_costumeThumbUiCtrl.UpdateUi(costumeDataCv);

		_attackLb.text = costumeDataCv.GetOffensePower().ToString();
		_defenseLb.text = costumeDataCv.GetDefensePower().ToString();

		// 装備されているか
		if (costumeDataCv._isEquipped)
		{
			// 色合いを暗く
			Color tintColor = ClientViewConst._setting._tintColor_Equip;
			// Equipped costumes get the configured tint. The else branch resets the portrait to
			// white, so a reused cell does not keep the tint.
			_costumeThumbUiCtrl._portraitTx.color = new Color(tintColor.r, tintColor.g, tintColor.b, tintColor.a);

			_equipStatusLb.text = CapDbMgr.GetCap(CapDbKey.inven_popup_bt_equip);
		}
		else
		{
			// 色合いを元に戻す
			_costumeThumbUiCtrl._portraitTx.color = Color.white;

			_equipStatusLb.text = string.Empty;
		}

		// Stored in the inherited _itemId after the visuals are set.
		_itemId = costumeDataCv._id;
	}

	public void DeactivateInfoUi ()
	{
		_attackLb.gameObject.SetActive(false);
		_attackSp.gameObject.SetActive(false);

		_defenseLb.gameObject.SetActive(false);
		_defenseSp.gameObject.SetActive(false);
	}

	private void OnClick ()
	{
		// 効果音
		ClientViewConst._soundMgrCtrl.OneShotPlay(SoundNames.base_select);

		// Sends the data that UpdateUi last stored on the inner controller.
		CvEventMgr.SendClickCostumeThumbUiEvent(new CvEventMgr.ClickCostumeThumbUiEventArgs(_costumeThumbUiCtrl._costumeDataCv));
	}
}
