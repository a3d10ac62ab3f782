/*
 * Drives one equipment slot that can hold a card. UpdateData stores the card or null. UpdateUi
 * then shows either the card's portrait, type icon and change button, or only the equip button for
 * an empty slot. Clicks from either child button come back here and go to the owner UI with this
 * slot's index.
 */
using UnityEngine;

public class EquipKaizinCardUiCtrl : UiCtrl {

	public GameObject _equipKaizinCardUiOwnerUi;
	public UITexture _portraitTx;
	public GameObject _typeIconSp;
	public GameObject _equipBt;
	public GameObject _changeBt;
	private KaizinCardDataCv _kaizinCardEquipDataCv;
	private int _equipSlotIndex=-1;


	/// <summary>
	/// Expects initData to be a PopUpItemInitData, since the slot index is read from it without a
	/// check.
	/// </summary>
	public override void Init(IUiInitData initData=null) {
		base.Init(initData);
		PopUpItemInitData popUpItemInitData = initData as PopUpItemInitData;
		_equipSlotIndex = popUpItemInitData._equipSlotIndex;
	}
	public void UpdateData(KaizinCardDataCv kaizinCardEquipDataCv) {
		this._kaizinCardEquipDataCv = kaizinCardEquipDataCv;
	}

	public void UpdateUi() {
		if(_kaizinCardEquipDataCv!=null) {
			KaizinCardDbData cardDb = KaizinCardDbMgr.Instance.GetKaizinCardDbData(_kaizinCardEquipDataCv._id);
			NGUITools.SetActive(_portraitTx.gameObject,true);
			SpriteLoader.LoadSprite(_portraitTx,cardDb.portraitPath);
			{
				var child = _typeIconSp.GetComponent<UiCtrl>();
				child.Activate();
			}
			KaizinTypeDataDb db =KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(cardDb.kaizinType);
			// With no type entry for the card, the icon is hidden even though its controller was
			// just activated.
			if(db!=null) {
				NGUITools.SetActive(_typeIconSp,true);
				_typeIconSp.GetComponent<UISprite>().spriteName = db.iconSpName;
			}else{
				NGUITools.SetActive(_typeIconSp,false);
			}

			{
				var child =  _equipBt.GetComponent<EquipKaizinCardUiEquipBtCtrl>();
				child.Deactivate();
			}
			{
				var child = _changeBt.GetComponent<EquipKaizinCardUiChangeBtCtrl>();
				child.Activate();
			}
		}else{
			NGUITools.SetActive(_portraitTx.gameObject,false);
			{
				
				var child = _typeIconSp.GetComponent<UiCtrl>();
				child.Deactivate();
			}
			{
				var child = _equipBt.GetComponent<EquipKaizinCardUiEquipBtCtrl>();
				child.Activate();
			}
			{
				var child = _changeBt.GetComponent<EquipKaizinCardUiChangeBtCtrl>();
				child.Deactivate();
			}
		}

	}

	public int GetEquipSlotIndex() {
		return _equipSlotIndex;
	}
	public void HandleClickChangeBt() {
		_equipKaizinCardUiOwnerUi.GetComponent<EquipKaizinCardUiOwnerUiCtrl>().HandleClickChangeBt(_equipSlotIndex);
	}
	/// <summary>
	/// Sends the same HandleClickChangeBt call to the owner as the change button does, with this
	/// slot's index.
	/// </summary>
	public void HandleClickEquipBt() {
		_equipKaizinCardUiOwnerUi.GetComponent<EquipKaizinCardUiOwnerUiCtrl>().HandleClickChangeBt(_equipSlotIndex);
	}
}
