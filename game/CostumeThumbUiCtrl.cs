/*
 * Shows a costume portrait. UpdateUi keeps the given CostumeDataCv, looks up its database entry by
 * id and leader id, and loads that entry's icon into _portraitTx.
 */
using UnityEngine;

public class CostumeThumbUiCtrl : UiCtrl
{
	public UITexture 	_portraitTx	= null;

	public CostumeDataCv	_costumeDataCv	{ private set; get; }

	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);
	}

	public void ActivateAndUpdateUi (CostumeDataCv costumeDataCv)
	{
		Activate();
		UpdateUi(costumeDataCv);
	}
	
	public void ActivateAndUpdateUi (int costumeDbId, long leaderDbId)
	{
		// Builds a CostumeDataCv from the two ids with fixed remaining arguments, then takes the
		// same path.
		ActivateAndUpdateUi(new CostumeDataCv(costumeDbId, false, 0, leaderDbId));
	}

	public virtual void UpdateUi (CostumeDataCv costumeDataCv)
	{
		_costumeDataCv = costumeDataCv;
		CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(_costumeDataCv._id, costumeDataCv._leaderId);
		SpriteLoader.LoadSprite(_portraitTx, costumeDbData.iconPath, null);
	}
}
