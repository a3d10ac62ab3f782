/// <summary>
/// Thumbnail for one candidate base card. Init must run before any update, because it binds the
/// inherited card item controller to the KaizinCardInfoThumbUiCtrl on the prefab slot. UpdateUi
/// shows the card and switches the unselectable sprite and label on when canExtendLv is false.
/// OnClick sends the click event with the displayed card only while that sprite is not active in
/// the hierarchy, so taps on unselectable cards do nothing.
/// </summary>
public class ExtendLvBaseCardThumbUiCtrl : KaizinCardLongTouchUiCtrl
{
	public PrefabSlot _KaizinCardItemUi;
	public UnityEngine.GameObject _unableSelectSp;
	public UILabel _unableSelectLb;

	public override void Init(IUiInitData initData=null)
	{
		base.Init(initData);

		_kaizinCardItemUiCtrl = _KaizinCardItemUi._go.GetComponent<KaizinCardInfoThumbUiCtrl>();
		_kaizinCardItemUiCtrl.Init();
	}

	public void ActivateAndUpdateUi(KaizinCardDataCv kaizinCardDataCv, bool canExtendLv)
	{
		Activate();

		UpdateUi(kaizinCardDataCv, canExtendLv);
	}

	public void UpdateUi(KaizinCardDataCv kaizinCardDataCv, bool canExtendLv)
	{
		_kaizinCardItemUiCtrl.UpdateUi(kaizinCardDataCv);

		if(canExtendLv == false)
		{
			_unableSelectSp.SetActive(true);
			_unableSelectLb.gameObject.SetActive(true);
		}
		else
		{
			_unableSelectSp.SetActive(false);
			_unableSelectLb.gameObject.SetActive(false);
		}
	}

	public override void UpdateUiByInfoRotation(int currentInfoRotation)
	{
		_kaizinCardItemUiCtrl.UpdateUiByInfoRotation(currentInfoRotation);
	}

	protected override void OnClick()
	{
		if(_unableSelectSp.activeInHierarchy == false)				//選択不可モードでない時のみ
		{
			CvEventMgr.SendClickEvolveBaseCardSelectEvent(new CvEventMgr.ClickEvolveBaseCardSelectEventArgs(_kaizinCardItemUiCtrl._kaizinCardDataCv));
		}
	}
}
