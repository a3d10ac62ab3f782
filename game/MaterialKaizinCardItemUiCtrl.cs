/*
 * One selectable card tile on a material selection grid. It shows the card through an inner
 * thumbnail, greys out cards that cannot serve as material, and toggles a checked state on click.
 * That state is finally set by the response to a request event. The selected-number badge and tint
 * are set from outside through UpdateSelectedNo and cleared by ResetSelectedNo.
 */
using UnityEngine;

public class MaterialKaizinCardItemUiCtrl : KaizinCardLongTouchUiCtrl
{
	public PrefabSlot _KaizinCardItemUi;
	public GameObject _unableSelectSp;
	public UILabel _unableSelectLb;
	public UILabel _selectedNoLb;
	public UISprite _selectedNoSp;

	bool _isChecked;
	int _selectedNo;

	MaterialKaizinCardItemUiData _materialKaizinCardItemUiData;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
		
		// Binds the inherited thumbnail controller to the slot's component; UpdateUi and the
		// rotation handler both need it.
		_kaizinCardItemUiCtrl = _KaizinCardItemUi._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
		_kaizinCardItemUiCtrl.Init();
	}

	public void ActivateAndUpdateUi(MaterialKaizinCardItemUiData materialKaizinCardItemUiData)
	{
		Activate();
		UpdateUi(materialKaizinCardItemUiData);
	}

	public override void Activate()
	{
		base.Activate();
		NGUITools.SetActive(_selectedNoLb.gameObject, false);
	}
	
	public void UpdateUi(MaterialKaizinCardItemUiData materialKaizinCardItemUiData)
	{
		_kaizinCardItemUiCtrl.UpdateUi(materialKaizinCardItemUiData._kaizinCardDataCv);
		// Clears any badge left over from the tile's previous card before the new state is shown.
		ResetSelectedNo();
		
		_materialKaizinCardItemUiData = materialKaizinCardItemUiData;
		
		bool isEquipped = _kaizinCardItemUiCtrl._kaizinCardDataCv._isEquipped;
		bool isBaseKaizinCard = materialKaizinCardItemUiData._isBaseKaizinCard;
		bool isBeingUsedDeck = _kaizinCardItemUiCtrl._kaizinCardDataCv._isLinkedByDeck;
		bool isLock = _kaizinCardItemUiCtrl._kaizinCardDataCv._isLock;
		SupporterType supporterType = _kaizinCardItemUiCtrl._kaizinCardDataCv._supporterType;
		KaizinCardLockType lockType = _kaizinCardItemUiCtrl._kaizinCardDataCv._lockType;
		
		// The tile cannot be selected if the card is equipped, is the base card, is used by a
		// deck, is locked, has a supporter type or has a lock type. OnClick checks the overlay
		// shown here.
		if( isEquipped == true
			|| isBaseKaizinCard == true
		    || isBeingUsedDeck == true
			|| isLock == true
		    || supporterType != SupporterType.None
		    || lockType != KaizinCardLockType.None) {
			NGUITools.SetActive(_unableSelectSp, true);
			NGUITools.SetActive(_unableSelectLb.gameObject, true);
		} else {
			NGUITools.SetActive(_unableSelectSp, false);
			NGUITools.SetActive(_unableSelectLb.gameObject, false);
		}
		
		_itemId = _kaizinCardItemUiCtrl._kaizinCardDataCv._id;
	}
	
	public void UpdateSelectedNo(int selectedNo)
	{
		_selectedNo = selectedNo;
		NGUITools.SetActive(_selectedNoLb.gameObject, true);
		NGUITools.SetActive(_selectedNoSp.gameObject, true);
		_selectedNoLb.text = _selectedNo.ToString();
		Color tintColor = ClientViewConst._setting._tintColor_Select;
		_kaizinCardItemUiCtrl.UpdateColor(tintColor);
	}
	
	public override void UpdateUiByInfoRotation(int currentInfoRotation)
	{
		_kaizinCardItemUiCtrl.UpdateUiByInfoRotation(currentInfoRotation);
	}
	
	public void ResetSelectedNo()
	{
		_selectedNo = 0;
		// Visuals are reset only while the badge sprite is showing, so a tile that was never
		// badged keeps its current tint.
		if( _selectedNoSp.gameObject.activeSelf ) {
			NGUITools.SetActive(_selectedNoLb.gameObject, false);
			NGUITools.SetActive(_selectedNoSp.gameObject, false);
			_kaizinCardItemUiCtrl.UpdateColor(Color.white);
		}
	}

	public override void Reset()
	{
		base.Reset();
		_isChecked = false;
	}

	protected override void OnClick()
	{
		// Toggles the state first and sends the tile index, card number and new state. The
		// response then sets the final state, so a rejected change is undone there. The sound
		// plays for every click that passes the overlay check.
		if(_unableSelectSp.activeInHierarchy == false ) {
			_isChecked = !_isChecked;

			CvEventMgr.SendReqSetCheckedMaterialEvent(new CvEventMgr.SetReqCheckedMaterialEventArgs(_materialKaizinCardItemUiData._index, _materialKaizinCardItemUiData._kaizinCardDataCv._no, _isChecked),
			                                          (eventArgs) => {
				CvEventMgr.SetResCheckedMaterialEventArgs setResCheckedMaterialEventArgs = eventArgs as CvEventMgr.SetResCheckedMaterialEventArgs;
				_isChecked = setResCheckedMaterialEventArgs._isChecked;
			});
			
			ClientViewConst._soundMgrCtrl.PlayEffectSound("base_select");
		}
	}

	#region get & set

	public bool isChecked {		
		get {
			return _isChecked;
		}
		set {
			_isChecked = value;
		}
	}
	
	public long GetKaizinCardNo()
	{
		return _materialKaizinCardItemUiData._kaizinCardDataCv._no;
	}

	#endregion
}
