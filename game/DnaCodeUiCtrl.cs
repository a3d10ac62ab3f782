/*
 * Looks up a DNA code's DB entry by id and loads its icon into the texture.
 */
using UnityEngine;

public class DnaCodeUiCtrl : UiCtrl
{
	public UITexture	 _dnaCodeTx;
	
	public void UpdateUi(int dnaCodeDbId)
	{
		DnaCodeDbData dnaCodeDbData = DnaCodeDbMgr.Instance.GetDnaCodeDbData(dnaCodeDbId);
		SpriteLoader.LoadSprite(_dnaCodeTx, dnaCodeDbData.iconPath);
	}
}
