/// <summary>
/// Normal-item thumbnail that, after the base update, sets its border sprite, when it has one, from
/// the rarity of the base card given by id.
/// </summary>
public class EvolveNormalItemThumbUiCtrl : NormalItemThumbUiCtrl
{
	public UISprite _borderSp;

	public void UpdateUi(NormalItemCvData normalItemCvData, int baseCardId)
	{
		UpdateUi(normalItemCvData);

		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData(baseCardId);
		if(_borderSp != null)
		{
			RarityDbData rarityDbData = RarityDbMgr.Instance.GetRarityDbData(kaizinCardDbData.rarityType);
			_borderSp.spriteName = rarityDbData.kaizinThumbBorderSpName;
		}
	}
}
