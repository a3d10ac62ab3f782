/*
 * Shows an agit thumbnail. UpdateUi stores the given data, looks up its database entry by id and
 * loads that entry's icon into the texture, tinted with the entry's colour. ActivateAndUpdateUi
 * activates the control first.
 */
using UnityEngine;

public class AgitThumbUiCtrl : UiCtrl
{
	public UITexture		_iconTx;

	public AgitDataCv		_agitDataCv { get; private set; }

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}

	public void ActivateAndUpdateUi(AgitDataCv agitDataCv)
	{
		Activate();
		UpdateUi(agitDataCv);
	}

	public void ActivateAndUpdateUi(int agitDbId)
	{
		// Builds the data from the id alone; the other two arguments are passed as false and 0.
		AgitDataCv agitDataCv = new AgitDataCv(agitDbId, false, 0);
		ActivateAndUpdateUi(agitDataCv);
	}
	
	public virtual void UpdateUi(AgitDataCv agitDataCv)
	{
		_agitDataCv				= agitDataCv;
		AgitDbData	agitDataDb	= AgitDbMgr.Instance.GetAgitDataDb(_agitDataCv._id);
		SpriteLoader.LoadSprite(_iconTx, agitDataDb.iconPath, new Color(agitDataDb.color._r, agitDataDb.color._g, agitDataDb.color._b));
	}
}
