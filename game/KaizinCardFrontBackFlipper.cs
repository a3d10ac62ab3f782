/*
 * Turns a card between its front and back faces. It squeezes one face's x scale to zero and then
 * grows the other face's up to _cardScale, one step per tick. The show handlers only set a flag;
 * UpdateUiPerTick runs the animation and clears the flag at the end. ChangeDescLb swaps which
 * buttons show for each face, and in the inventory scene it also sets the supporter, training,
 * parts and sell buttons from the card.
 */
using UnityEngine;

public class KaizinCardFrontBackFlipper : UiCtrl{


	public KaizinCardFullUiCtrl _KaizinCardFullUiCtrl;
	public KaizinCardBackUiCtrl _KaizinCardBackUiCtrl;
	public GameObject _SupporterBt;
	public UILabel _SupporterBtLb;
	public GameObject _kaizinInfoBt;
	public GameObject _kaizinDetailInfoBt;
	public GameObject _trainingBt;
	public GameObject _equipPartsBt;
	public GameObject _cardBack;
	public GameObject _cardFront;
	public GameObject _sellBt;
	public GameObject _lockBt;
	private KaizinCardDataCv _kaizinCardDataCv;
	private bool _isCardSpin;
	private bool _isCardBackSpin;
	public float _speed = 20f;
	public float _cardScale=1.25f;
	private bool _firstFlip=true;
	public UiId _prevSceneUiId{get;set;}
	
	public void UpdateUi(KaizinCardDataCv kaizinCardDataCv,bool frontFirst=true) {
		this._kaizinCardDataCv = kaizinCardDataCv;
		// Outside the inventory scene, the supporter, training and parts buttons are hidden here
		// and stay hidden, since ChangeDescLb only turns them on in the inventory scene.
		if(_prevSceneUiId!=UiId.InventorySceneUi) {
			if(_SupporterBt!=null) {
				_SupporterBt.SetActive(false);
				
			}
			if(_trainingBt) {
				_trainingBt.SetActive(false);
			}
			if(_equipPartsBt) {
				_equipPartsBt.SetActive(false);
			}
		}
		KaizinCardDbData db = KaizinCardDbMgr.Instance.GetKaizinCardDbData(kaizinCardDataCv._id);

		KaizinTypeDataDb typeDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(db.kaizinType);

		if(typeDb!=null) {

			ChangeDescLb(false);		
			
		}
		
		// The other face is hidden before the show handler starts the flip.
		if(frontFirst) {
			_cardBack.SetActive(false);

			HandleClickShowFrontBtEvent();
		}else {
			_cardFront.SetActive(false);

			HandleClickShowBackBtEvent();
		}

	}
	protected override void UpdateUiPerTick() {
		base.UpdateUiPerTick();
		// _isCardSpin takes priority when both flags are set. With _speed 20 and a frame of about
		// 0.0167 s, each step is about 0.33, so a face at scale 1.25 closes in four ticks and the
		// other face opens in four more.
		if(_isCardSpin) {
			if(_cardFront.transform.localScale.x>0) {
				float deltaSpin = Time.deltaTime*_speed;
				_cardFront.transform.localScale -=new Vector3(deltaSpin,0.0f,0.0f);
			}else if(_cardFront.transform.localScale.x<=0) {
				if(_cardBack.transform.localScale.x <_cardScale) {
						float deltaSpin = Time.deltaTime*_speed;
					_cardFront.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
					_cardBack.transform.localScale +=new Vector3(deltaSpin,0.0f,0.0f);
				}else {
					_isCardSpin = false;
					_cardFront.transform.localScale = new Vector3(0.0f,_cardScale,1f);
					_cardBack.transform.localScale= new Vector3(_cardScale,_cardScale,1f);
				}
			}
		}else if(_isCardBackSpin) {
			if(_cardBack.transform.localScale.x>0) {

				float deltaSpin = Time.deltaTime*_speed;
				_cardBack.transform.localScale -=new Vector3(deltaSpin,0.0f,0.0f);
			}else if(_cardBack.transform.localScale.x<=0) {
				if(_cardFront.transform.localScale.x <_cardScale) {
					float deltaSpin = Time.deltaTime*_speed;
					_cardBack.transform.localScale = new Vector3(0.0f,0.0f,0.0f);
					_cardFront.transform.localScale +=new Vector3(deltaSpin,0.0f,0.0f);
				}else {
					_isCardBackSpin = false;
					_cardBack.transform.localScale = new Vector3(0.0f,_cardScale,1f);
					_cardFront.transform.localScale= new Vector3(_cardScale,_cardScale,1f);
					// Refreshes the front face once it is fully open.
					_KaizinCardFullUiCtrl.UpdateUi(-1);
				}
			}
			// Until the back has been shown once, its scale is held at zero width on every tick of
			// this branch.
			if(_firstFlip) {
				_cardBack.transform.localScale = new Vector3(0.0f,1f,1f);
			}
		}
	}
	
	public void HandleClickShowBackBtEvent(){
		if (!_isCardSpin){
			_cardBack.SetActive(true);
			_cardBack.transform.localScale.Scale(new Vector3(0.0f,1f,1f));
			ChangeDescLb(true);
			_isCardSpin = true;
			_firstFlip = false;
			_KaizinCardBackUiCtrl.UpdateUi();
		}
	}
	public void HandleClickShowFrontBtEvent(){
		if(!_isCardBackSpin) {
			_cardFront.SetActive(true);
			_cardFront.transform.localScale.Scale(new Vector3(0.0f,1f,1f));
			ChangeDescLb(false);
			_isCardBackSpin = true;
			_KaizinCardFullUiCtrl.UpdateUi(-1);
		}
	}
	/// <summary>
	/// isActiveSkillLb is true when called from the show-back handler and false from the show-front
	/// handler. In the inventory scene it needs _kaizinCardDataCv to be set already.
	/// </summary>
	public void ChangeDescLb(bool isActiveSkillLb) {
		_kaizinInfoBt.SetActive(isActiveSkillLb);
		_kaizinDetailInfoBt.SetActive(!isActiveSkillLb);

		if(_prevSceneUiId==UiId.InventorySceneUi) {
			if(_SupporterBt!=null) {
				_SupporterBt.SetActive(!isActiveSkillLb);
				
				string capId =null;
				if(_kaizinCardDataCv._lockType==KaizinCardLockType.Supporter) {
					capId= "unequip_supporter";
				}else {
					capId = "supporter";
				}
				_SupporterBtLb.text=CapDbMgr.GetCap(capId);
			}
			if(_trainingBt) {
				_trainingBt.SetActive(isActiveSkillLb);
			}
			if(_equipPartsBt) {
				_equipPartsBt.SetActive(isActiveSkillLb);
			}
			if(_sellBt){
				// A locked card never shows the sell button.
				if(_kaizinCardDataCv._isLock) {
					_sellBt.SetActive(false);
				}else{
					_sellBt.SetActive(!isActiveSkillLb);
				}
			}

		}

	}
}
