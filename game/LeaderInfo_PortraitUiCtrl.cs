/*
 * Shows the leader's costume thumbnail through a CostumeThumbUiCtrl cached in Init, which must run
 * first. It keeps the costume data so a click opens the costume detail popup for it.
 */
using UnityEngine;

public class LeaderInfo_PortraitUiCtrl :UiCtrl
{
    public PrefabSlot _CostumeThumbeUiPs;

	private CostumeThumbUiCtrl _costumeThumbUiCtrl;
	
	private CostumeDataCv _costumeDataCv;
	
	public override void Init(IUiInitData initData = null)
	{
		base.Init (initData);
		
		_costumeThumbUiCtrl = _CostumeThumbeUiPs._go.GetComponent<CostumeThumbUiCtrl> ();
	}
	
	public void ActivateAndUpdateUi(CostumeDataCv costumeDataCv)
	{
		Activate ();
		_costumeDataCv = costumeDataCv;
		UpdateUi (_costumeDataCv);
	}
	
	public void UpdateUi(CostumeDataCv costumeDataCv)
	{
		_costumeThumbUiCtrl.UpdateUi (costumeDataCv);
	}
	
	public void OnClick()
	{
		PopUpUiData popUpUiData = new CostumeDetailInfoUiData(UiId.PopUpUi_CostumeDetailInfoUi, _costumeDataCv);

		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
	}
}
