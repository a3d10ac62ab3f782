/*
 * Draws a leader thumbnail. It shows the leader's type icon, the costume portrait and an icon
 * looked up by the agit id, all from lookup tables.
 */
using UnityEngine;

public class LeaderThumbUiCtrl : UiCtrl
{
	public UISprite _KaizinTypeIconSp;
	public UITexture _LeaderTx;
	public UITexture _AgitTx;

	public void UpdateUi(int leaderDbId, int costumeDbId, int agitDbId, string countryCode = null)
	{
		LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData (leaderDbId);
		KaizinTypeDataDb kaizinTypeDataDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb (leaderDbData.kaizinTypeId);
		_KaizinTypeIconSp.spriteName = kaizinTypeDataDb.iconSpName;

		// The costume is looked up with both the costume id and the leader id.
		CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData (costumeDbId, leaderDbId);
		SpriteLoader.LoadSprite (_LeaderTx, costumeDbData.portraitPath);

		AgitDbData agitDbData = AgitDbMgr.Instance.GetAgitDataDb (agitDbId);
		SpriteLoader.LoadSprite (_AgitTx, agitDbData.iconPath);
	}
}
