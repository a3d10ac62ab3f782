/*
 * Loads a normal item's icon from its database entry and keeps the client data it was given, which
 * wrapping controls read back when clicked.
 */
using UnityEngine;

public class NormalItemThumbUiCtrl : UiCtrl
{
	public UITexture _portraitTx;

	public NormalItemCvData _normalItemCvData { get; private set; }
	
	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}

	public void ActivateAndUpdateUi(NormalItemCvData normalItemCvData)
	{
		Activate();
		UpdateUi(normalItemCvData);
	}
	
	public void ActivateAndUpdateUi(int normalItemDbId)
	{
		// Wraps a bare database id in a new NormalItemCvData so both overloads share one path.
		ActivateAndUpdateUi(new NormalItemCvData(normalItemDbId, 0));
	}
	
	public virtual void UpdateUi(NormalItemCvData normalItemCvData)
	{
		_normalItemCvData = normalItemCvData;
		
		NormalItemDbData normalItemDbData = NormalItemDbMgr.Instance.GetNormalItemDbData(_normalItemCvData._id);
        SpriteLoader.LoadSprite(_portraitTx, normalItemDbData.iconPath);
	}
}
