/*
 * Shows one card as a thumbnail with extra info (level, cost, equip or supporter markers, attack
 * and defense totals, stats and action buff). A nested KaizinCardThumbUiCtrl, taken from a prefab
 * slot in Init, draws the portrait, type and rarity and must exist before any update. UpdateUi
 * stores the card and fills the info. The info then rotates through views 0 to 2 through
 * UpdateUiByInfoRotation, which always hides every info element first. Several setters share one
 * portrait tint, so the order of calls decides the final colour.
 */
using UnityEngine;

public class KaizinCardInfoThumbUiCtrl : IndicatedThumbUiCtrl
{
	public PrefabSlot _KaizinCardThumbUiPs;
	private KaizinCardThumbUiCtrl _kaizinCardThumbUiCtrl;
	public LvUiCtrl _lvUiCtrl;
	public UnityEngine.GameObject _equippedUi;
	public UnityEngine.GameObject _lockedUi;
	public UnityEngine.GameObject _supportedUi;
	public CostUiCtrl _costUiCtrl;
	public UnityEngine.GameObject _statsUi;
	public UILabel _attackLb;
	public UILabel _defenseLb;
	public ActionBuffUiCtrl _ActionBuffUiCtrl;
	public UnityEngine.GameObject _ActionBuffUi;
	public UISprite _ActionBuffSp;

	/// <summary>
	/// The card currently shown. It is null until UpdateUi runs and again after Reset, and while it
	/// is null the rotation views show nothing.
	/// </summary>
	public KaizinCardDataCv _kaizinCardDataCv { get; private set;}

	/// <summary>
	/// Init must run before any update, because every other method uses the nested thumb controller
	/// found here.
	/// </summary>
	public override void Init (IUiInitData initData = null) 
	{
		base.Init (initData);

		_kaizinCardThumbUiCtrl = _KaizinCardThumbUiPs._go.GetComponent<KaizinCardThumbUiCtrl> ();
		_kaizinCardThumbUiCtrl.Init ();
	}

	public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		Activate ();
		UpdateUi (kaizinCardDataCv);
	}

	/// <summary>
	/// Also accepts null: the nested thumb still receives null, the stored card becomes null, and
	/// nothing past the null check runs, so the cost, level and markers keep their old state.
	/// </summary>
	public virtual void UpdateUi(KaizinCardDataCv kaizinCardDataCv)
	{
		_kaizinCardThumbUiCtrl.UpdateUi (kaizinCardDataCv);
		_kaizinCardDataCv = kaizinCardDataCv;

		if (_kaizinCardDataCv == null) { return; }

		_costUiCtrl.ActivateAndUpdateUi (_kaizinCardDataCv._cost);
		_lvUiCtrl.ActivateAndUpdateUi (_kaizinCardDataCv.GetLv ());

		// The equip marker wins over the supporter marker. Order matters: SetEquipUiVisible(false)
		// resets the portrait to white, and SetSupporterUiVisible(true) then tints it again.
		if (_equippedUi != null) {
			if (_kaizinCardDataCv._isEquipped || _kaizinCardDataCv._isLinkedByDeck)
			{
				SetEquipUiVisible(true);
				_supportedUi.SetActive(false);
			} else {
				SetEquipUiVisible(false);

				if (_kaizinCardDataCv._lockType == KaizinCardLockType.Supporter) {
					SetSupporterUiVisible(true);
				} else {
					_supportedUi.SetActive(false);
				}
			}
		}
		if (_attackLb != null) {
			// Totals include equipped parts, so a card with 120 attack and 30 from parts shows
			// 150.
			int attackPower = _kaizinCardDataCv.GetAttackPower () + _kaizinCardDataCv.GetEquipPartsAtk ();
			_attackLb.text = attackPower.ToString ();
		}
		if (_defenseLb != null) {
			int defencePower = _kaizinCardDataCv.GetGuts () + _kaizinCardDataCv.GetEquipPartsGuts ();
			_defenseLb.text = defencePower.ToString ();
		}

		// Resets the display to view 0. That view hides all info first and then shows level, cost
		// and the equip or supporter markers again.
		UpdateUiByInfoRotation (0);
		// The inherited item id follows the card's id. It is set only for a non-null card because
		// of the early return above.
		_itemId = kaizinCardDataCv._id;
	}

	public void SetEquipUiVisible(bool visible)
	{
		SetEquipUiVisible (visible, Color.white);
	}
	/// <summary>
	/// Showing the marker tints the portrait with the configured equip tint. The label colour is
	/// rebuilt from r, g and b only, so its alpha is always 1. Hiding the marker restores a white
	/// portrait.
	/// </summary>
	public void SetEquipUiVisible(bool visible, Color equipLabelColor)
	{
		if (visible) {
			Color targetColor = ClientViewConst._setting._tintColor_Equip;
			_kaizinCardThumbUiCtrl._portraitTx.color = new UnityEngine.Color(targetColor.r, targetColor.g, targetColor.b, targetColor.a);
			NGUITools.SetActive(_equippedUi, true);
			UILabel equipLb = _equippedUi.GetComponentInChildren<UILabel>();
			equipLb.color = new UnityEngine.Color(equipLabelColor.r, equipLabelColor.g, equipLabelColor.b);
		} else {
			_kaizinCardThumbUiCtrl._portraitTx.color = UnityEngine.Color.white;
			_equippedUi.SetActive(false);
		}
	}

	/// <summary>
	/// The lock marker reuses the equip tint, so a locked card and an equipped card look alike
	/// apart from their marker.
	/// </summary>
	public void SetLockUiVisible(bool visible)
	{
		if (visible) {
			Color targetColor = ClientViewConst._setting._tintColor_Equip;
			_kaizinCardThumbUiCtrl._portraitTx.color = new UnityEngine.Color(targetColor.r, targetColor.g, targetColor.b, targetColor.a);
			NGUITools.SetActive(_lockedUi, true);
		} else {
			_kaizinCardThumbUiCtrl._portraitTx.color = UnityEngine.Color.white;
			_lockedUi.SetActive(false);
		}
	}

	public void SetSupporterUiVisible(bool visible)
	{
		if (visible) {
			Color targetColor = ClientViewConst._setting._tintColor_Equip;
			_kaizinCardThumbUiCtrl._portraitTx.color = new UnityEngine.Color(targetColor.r, targetColor.g, targetColor.b, targetColor.a);
			NGUITools.SetActive(_supportedUi, true);
		} else {
			_kaizinCardThumbUiCtrl._portraitTx.color = UnityEngine.Color.white;
			_supportedUi.SetActive(false);
		}
	}

	/// <summary>
	/// Views: 0 shows level, cost and equip or supporter markers. 1 shows stats and the action buff
	/// panel for the card id. 2 shows level, the equip marker and the buff icon. Any other value
	/// leaves all info hidden.
	/// </summary>
	public void UpdateUiByInfoRotation(int curInfoRotation)
	{
		_kaizinCardThumbUiCtrl.UpdateUiByInfoRotation (curInfoRotation);

		DeactivateInfoUi ();

		if (_kaizinCardDataCv == null) { return; }

		switch (curInfoRotation) {
		case 0:
			{
				_lvUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv.GetLv());
				_costUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv._cost);

				if (_equippedUi != null) {
				if (_kaizinCardDataCv._isEquipped || _kaizinCardDataCv._isLinkedByDeck)
				{
					SetEquipUiVisible(true);
					_supportedUi.SetActive(false);
				} else {
					SetEquipUiVisible(false);

					if (_kaizinCardDataCv._lockType == KaizinCardLockType.Supporter) {
						SetSupporterUiVisible(true);
					} else {
						_supportedUi.SetActive(false);
					}
				}
				}
			}
			break;
		case 1:
			NGUITools.SetActive(_statsUi, true);
			_ActionBuffUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv._id);
			break;
		case 2:
			{
				_lvUiCtrl.ActivateAndUpdateUi(_kaizinCardDataCv.GetLv());

				bool visible = false;
				if (_kaizinCardDataCv._isEquipped || _kaizinCardDataCv._isLinkedByDeck)
				{
					visible = true;
				} else {
					visible = false;
				}
				NGUITools.SetActive(_equippedUi, visible);

				NGUITools.SetActive(_ActionBuffUi, true);
				// The buff sprite name comes from the card's database buffActionType. The
				// background name is filled in but not used here, and a null sprite name keeps the
				// previous sprite.
				KaizinCardDbData kaizinCardData = KaizinCardDbMgr.Instance.GetKaizinCardDbData (_kaizinCardDataCv._id);
				string buffBgSpName = null;
				string buffSpName = null;
				ClientViewFunc.GetBuffActionInfo (kaizinCardData.buffActionType, ref buffBgSpName, ref buffSpName);
				if (buffSpName != null) {
					_ActionBuffSp.spriteName = buffSpName;
				}
			}
			break;
		}
	}

	public void UpdateColor(UnityEngine.Color selectColor)
	{
		_kaizinCardThumbUiCtrl.UpdateColor (selectColor);
	}

	/// <summary>
	/// Hides every info element handled by the rotation views. Only _statsUi is optional here.
	/// </summary>
	public void DeactivateInfoUi()
	{
		_lvUiCtrl.Deactivate();
		_costUiCtrl.Deactivate();
		NGUITools.SetActive(_equippedUi, false);
		NGUITools.SetActive(_lockedUi, false);
		NGUITools.SetActive(_supportedUi, false);

		if (_statsUi != null) {
			NGUITools.SetActive(_statsUi, false);
		}

		_ActionBuffUiCtrl.Deactivate();
		NGUITools.SetActive(_ActionBuffUi, false);
	}

	/// <summary>
	/// Clearing the card makes later rotation calls hide everything and then return early.
	/// </summary>
	public override void Reset()
	{
		base.Reset ();
		_kaizinCardDataCv = null;
	}

}
