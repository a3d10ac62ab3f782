/*
 * Shows a parts card thumbnail with attack, defense and battle cost labels, plus an "unable to
 * select" marker. A card is unselectable when forced by the caller or when it is already equipped,
 * and a click sends a selection event only while that marker is hidden. The info rotation switches
 * between the marker view and the stats view.
 */
using UnityEngine;

public class PartsCardStatThumbUiCtrl : UiCtrl
{
	public PrefabSlot _PartsCardThumbUiPs;
	protected PartsCardThumbUiCtrl _partsCardThumbUiCtrl;

	public UILabel _attackLb;
	public UISprite _attackSp;
	public UILabel _defenseLb;
	public UISprite _defenseSp;
	public UILabel _bcLb;
	public UISprite _bcSp;

	public UnityEngine.GameObject _unableSelectSp;
	public UnityEngine.GameObject _unableSelectLb;

	private bool _forcedUnableSelect = false;

	/// <summary>
	/// Slot index given by the caller; this class only stores it.
	/// </summary>
	public int _slotIndex{ get; set; }

	public PartsCardDataCv _partsCardDataCv { get; private set;}

	public override void Init (IUiInitData initData = null) 
	{
		base.Init (initData);

		_partsCardThumbUiCtrl = _PartsCardThumbUiPs._go.GetComponent<PartsCardThumbUiCtrl> ();
		_partsCardThumbUiCtrl.Init ();
	}

	/// <summary>
	/// The fields are stored before Activate, because Activate hides the unable marker and UpdateUi
	/// then shows it again from the stored forced flag.
	/// </summary>
	public void ActivateAndUpdateUi(int slotIndex, PartsCardDataCv partsCardDataCv, bool forcedUnableSelect = false)
	{
		_partsCardDataCv = partsCardDataCv;
		_slotIndex = slotIndex;
		_forcedUnableSelect = forcedUnableSelect;

		Activate ();
	
		UpdateUi (_partsCardDataCv);
	}

	public override void Activate ()
	{
		base.Activate ();

		_unableSelectSp.SetActive (false);
		_unableSelectLb.SetActive (false);
	}

	public void UpdateUi(PartsCardDataCv partsCardDataCv)
	{
		_partsCardThumbUiCtrl.UpdateUi (partsCardDataCv);

		_attackLb.text = partsCardDataCv.GetOffensePower ().ToString ();
		_defenseLb.text = partsCardDataCv.GetDefensePower ().ToString ();
		_bcLb.text = partsCardDataCv.GetBc ().ToString ();

		// A forced flag overrides the equip state, so even an unequipped card shows as
		// unselectable.
		if (_forcedUnableSelect) {
			_unableSelectSp.SetActive (true);
			_unableSelectLb.SetActive (true);
		} else {
			_unableSelectSp.SetActive (partsCardDataCv._isEquipped);
			_unableSelectLb.SetActive (partsCardDataCv._isEquipped);
		}
	}

	/// <summary>
	/// View 0 restores the unable marker and hides stats. View 1 shows stats, and the marker keeps
	/// its current state because DeactivateInfoUi does not touch it. Other values hide the stats
	/// only.
	/// </summary>
	public void UpdateUiByInfoRotation(int curInfoRotation)
	{
		DeactivateInfoUi ();

		switch (curInfoRotation) {
		case 0:
			if (_forcedUnableSelect) {
				_unableSelectSp.SetActive (true);
				_unableSelectLb.SetActive (true);
			} else {
				_unableSelectSp.SetActive (_partsCardDataCv._isEquipped);
				_unableSelectLb.SetActive (_partsCardDataCv._isEquipped);
			}
			break;

		case 1:
			_attackLb.gameObject.SetActive (true);
			_attackSp.gameObject.SetActive (true);
			_defenseLb.gameObject.SetActive (true);
			_defenseSp.gameObject.SetActive (true);
			_bcLb.gameObject.SetActive (true);
			_bcSp.gameObject.SetActive (true);
			break;
		}
	}

	/// <summary>
	/// Hides only the stat labels and icons; the unable marker keeps its state.
	/// </summary>
	public void DeactivateInfoUi()
	{
		_attackLb.gameObject.SetActive (false);
		_attackSp.gameObject.SetActive (false);
		_defenseLb.gameObject.SetActive (false);
		_defenseSp.gameObject.SetActive (false);
		_bcLb.gameObject.SetActive (false);
		_bcSp.gameObject.SetActive (false);
	}

	public override void Reset()
	{
		base.Reset ();
	}

	#region Unity Standard Event

	void OnClick()
	{
		// The marker's visibility in the hierarchy decides whether a click is ignored, so hiding
		// it makes the card clickable again.
		if (_unableSelectSp.activeInHierarchy) {
			return;
		}

		CvEventMgr.SendClickPartsCardThumbUiEvent (new CvEventMgr.ClickPartsCardThumbUiEventArgs(_partsCardDataCv));
	}

	#endregion
}
