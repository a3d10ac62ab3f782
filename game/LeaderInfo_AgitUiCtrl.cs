/*
 * Shows the leader's agit card with icon, name and description from the agit DB. It keeps the
 * given data so that a click can open the agit detail popup for it.
 */
using UnityEngine;

public class LeaderInfo_AgitUiCtrl :UiCtrl
{
	public UITexture _PortraitTx;

	public UILabel _agitNameLb;

	public UILabel _agitDescLb;

	private AgitDataCv _agitDataCv;

	public void ActivateAndUpdateUi(AgitDataCv agitDataCv)
	{
		Activate ();

		// Kept for OnClick; before the first ActivateAndUpdateUi it is unset and the popup
		// receives no data.
		_agitDataCv = agitDataCv;

		UpdateUi (agitDataCv);
	}

	public void UpdateUi(AgitDataCv agitDataCv)
	{
		AgitDbData agitDbData = AgitDbMgr.Instance.GetAgitDataDb (agitDataCv._id);

		SpriteLoader.LoadSprite(_PortraitTx, agitDbData.iconPath);

		_agitNameLb.text = CapDbMgr.GetCap (agitDbData.nameCapId);
		_agitDescLb.text = CapDbMgr.GetCap (agitDbData.descCapId);
	}

	public void OnClick()
	{
		PopUpUiData popUpUiData = new AgitDetailInfoUiData (UiId.PopUpUi_AgitDetailInfoUi, _agitDataCv);
		
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(popUpUiData));
	}


}
