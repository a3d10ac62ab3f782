/*
 * Shows one parts card in an inventory grid. It wraps an inner card thumbnail and adds attack,
 * defense and bc stats, an equip marker and a selection number, and the info rotation index
 * decides which of these are visible. Outside sell mode a click reports the card. In sell mode a
 * click toggles a check flag and sends it with the slot index, and the send's callback clears the
 * flag. In sell mode, equipped cards show an unable marker that also blocks clicks. Init must run
 * before the update methods because it fetches and initialises the inner control.
 */
using System;
using UnityEngine;

public class InventoryPartsCardThumbUiCtrl : UiCtrl
{
	public PrefabSlot _PartsCardThumbUiPs;

	PartsCardThumbUiCtrl _partsCardThumbUiCtrl;

	public UILabel _attackLb;
	public UISprite _attackSp;
	public UILabel _defenseLb;
	public UISprite _defenseSp;
	public UILabel _bcLb;
	public UISprite _bcSp;

	public GameObject _equipUi;

    /// <summary>
    /// Reported with sell checks so the receiver knows which slot changed.
    /// </summary>
    public int _slotIndex { get; set; }

    bool _isSellMode = false;
    public PartsCardDataCv _partsCardDataCv { get; private set; }

	public UILabel _selectedNoLb;
	public UISprite _selectedNoSp;
	int _selectedNo;

	bool _isChecked = false;

    public GameObject _unableSelectSp;
    public GameObject _unableSelectLb;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		_partsCardThumbUiCtrl = _PartsCardThumbUiPs._go.GetComponent<PartsCardThumbUiCtrl>();
		_partsCardThumbUiCtrl.Init();
    }

    public void ActivateAndUpdateUi(PartsCardDataCv partsCardDataCv)
    {
        // Kept here for later info rotation, reset and click events.
        _partsCardDataCv = partsCardDataCv;

        Activate();
        UpdateUi(_partsCardDataCv);
    }

	public override void Activate()
	{
		base.Activate();
		// Each activation starts with no selection number and no unable marker. SetSellMode and
		// UpdateSelectedNo turn them on again.
		NGUITools.SetActive(_selectedNoLb.gameObject, false);
		NGUITools.SetActive(_selectedNoSp.gameObject, false);
        NGUITools.SetActive(_unableSelectSp, false);
        NGUITools.SetActive(_unableSelectLb, false);
	}
	
	public void UpdateUi(PartsCardDataCv partsCardDataCv)
	{
		_partsCardThumbUiCtrl.UpdateUi(partsCardDataCv);
		
		_attackLb.text = partsCardDataCv.GetOffensePower().ToString();
        _defenseLb.text = partsCardDataCv.GetDefensePower().ToString();
        _bcLb.text = partsCardDataCv.GetBc().ToString();

        if (partsCardDataCv._isEquipped)
        {
            Color tintColor = ClientViewConst._setting._tintColor_Equip;
			// Equipped cards keep this tint until UpdateUi runs again, and ResetSelectedNo leaves
			// it in place.
			_partsCardThumbUiCtrl._iconTx.color = new Color(tintColor.r, tintColor.g, tintColor.b, tintColor.a);
            _equipUi.SetActive(true);
        }
        else
        {
            _partsCardThumbUiCtrl._iconTx.color = Color.white;
            _equipUi.SetActive(false);
        }
	}

	public void UpdateUiByInfoRotation(int curInfoRotation)
	{
		DeactivateInfoUi();
		
		switch (curInfoRotation)
        {
		case 0:
			// Index 0 shows only the equip marker, and only for equipped cards. Index 1 shows the
			// three stats with their icons.
			NGUITools.SetActive(_equipUi, _partsCardDataCv._isEquipped);
			break;

		case 1:
                _attackLb.gameObject.SetActive(true);
                _attackSp.gameObject.SetActive(true);
                _defenseLb.gameObject.SetActive(true);
                _defenseSp.gameObject.SetActive(true);
                _bcLb.gameObject.SetActive(true);
                _bcSp.gameObject.SetActive(true);
                break;
        }
	}
	
	public void DeactivateInfoUi()
	{
		_attackLb.gameObject.SetActive(false);
		_attackSp.gameObject.SetActive(false);
		_defenseLb.gameObject.SetActive(false);
		_defenseSp.gameObject.SetActive(false);
		_bcLb.gameObject.SetActive(false);
		_bcSp.gameObject.SetActive(false);
        NGUITools.SetActive(_equipUi, false);
	}
	
	public void ResetSelectedNo()
	{
		_selectedNo = 0;
		
		NGUITools.SetActive(_selectedNoLb.gameObject, false);
		NGUITools.SetActive(_selectedNoSp.gameObject, false);

        // Equipped cards keep their equip tint instead of going back to white.
        if (_partsCardThumbUiCtrl != null && !_partsCardDataCv._isEquipped)
        {
		    _partsCardThumbUiCtrl.UpdateColor(Color.white);
        }
	}

	public override void Reset()
	{
		base.Reset();
		ResetSelectedNo();
		_isChecked = false;
	}

	public void SetSellMode(bool isSellMode)
	{
		_isSellMode = isSellMode;

        // The equipped flag is read from the inner thumbnail's data, not from _partsCardDataCv.
        if (isSellMode && _partsCardThumbUiCtrl._partsCardDataCv._isEquipped)
        {
            NGUITools.SetActive(_unableSelectSp, true);
            NGUITools.SetActive(_unableSelectLb, true);
        }
        else
        {
            NGUITools.SetActive(_unableSelectSp, false);
            NGUITools.SetActive(_unableSelectLb, false);
        }
	}

	public void UpdateSelectedNo(int selectedNo)
	{
		_selectedNo = selectedNo;

		NGUITools.SetActive(_selectedNoLb.gameObject, true);
		NGUITools.SetActive(_selectedNoSp.gameObject, true);

		_selectedNoLb.text = _selectedNo.ToString();
        Color tintColor = ClientViewConst._setting._tintColor_Select;
		// The selection tint replaces any equip tint.
		_partsCardThumbUiCtrl.UpdateColor(tintColor);
	}

	public bool isChecked
	{
		get { return _isChecked; }
		set { _isChecked = value; }
	}

	void OnClick()
	{
        // The unable marker also acts as the click lock, so equipped cards in sell mode cannot be
        // checked and play no sound.
        if (_unableSelectSp.activeInHierarchy) 
        {
            return;
        }
        
		if (!_isSellMode)
		{
		    CvEventMgr.SendClickPartsCardThumbUiEvent(new CvEventMgr.ClickPartsCardThumbUiEventArgs(_partsCardDataCv));
		}
		else
		{
			// The flag flips before the event is sent, so the event carries the new state.
			_isChecked = !_isChecked;
			CvEventMgr.SendSetCheckedSellPartsEvent(new CvEventMgr.SetCheckedSellPartsEventArgs(_slotIndex, _isChecked), (EventArgs args) => {
				_isChecked = false; // 실패 처리
			});
        }

        // Plays on every click that passes the lock, in either mode.
        ClientViewConst._soundMgrCtrl.OneShotPlay("base_select");
	}
}
