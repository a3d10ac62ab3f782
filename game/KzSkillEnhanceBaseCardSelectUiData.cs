/// <summary>
/// Passes the owning scene controller to the base card selection screen; the field stays writable.
/// </summary>
public class KzSkillEnhanceBaseCardSelectUiData : IUiData
{
	public KaizinCardEnhanceSceneUiCtrl _ownedUiCtrl;
	public KzSkillEnhanceBaseCardSelectUiData(KaizinCardEnhanceSceneUiCtrl ownedUiCtrl)
	{
		_ownedUiCtrl = ownedUiCtrl;
	}
}
