using UnityEngine;

/// <summary>
/// Icon tile for one code; the database entry must exist.
/// </summary>
public class AcquiredDnaCodeListItemUiCtrl : UiCtrl
{
	public UITexture _iconTx;

	public void ActivateAndUpdateUi (int itemId)
	{
		Activate ();
		
		DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData (itemId);
		SpriteLoader.LoadSprite (_iconTx, dnaCodeDbData.iconPath);
	}
}
