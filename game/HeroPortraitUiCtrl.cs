/*
 * Draws one hero portrait slot of an area, loading the portrait for heroes[index] and showing that
 * hero's clear state.
 */
using UnityEngine;

public class HeroPortraitUiCtrl : UiCtrl
{
	public UITexture _heroPortraitTx;
	public UISprite _borderSp;
	public UISprite _clearedIconSp;

	
	public void UpdateUi(int areaDbId, int index, HeroClearState heroClearState)
	{
		// Hidden first so the cleared icon shows only for the Cleared state.
		NGUITools.SetActive(_clearedIconSp.gameObject, false);
		
		AreaDbData areaData = AreaDbMgr.Instance.GetAreaDbData(areaDbId);
		
		long enemyDbId = areaData.heroes[index];
		// -1 marks an empty slot, for which no portrait is loaded.
		if (enemyDbId != -1L) {
			EnemyDbData enemyDbData = EnemyDbMgr.Instance.GetEnemyDbData(enemyDbId);
			
			SpriteLoader.LoadSprite(_heroPortraitTx, enemyDbData.portraitPath, null);
		}
		
		// Found tints the border and the portrait with the locked colour; other states change
		// neither colour.
		if (heroClearState == HeroClearState.Found) {
			_borderSp.color = ClientViewConst._colorSetting._misionLockedCardIconColor;
			_heroPortraitTx.color = ClientViewConst._colorSetting._misionLockedCardIconColor;
		} else if (heroClearState == HeroClearState.Cleared) {
			NGUITools.SetActive(_clearedIconSp.gameObject, true);
		}
	}
}
