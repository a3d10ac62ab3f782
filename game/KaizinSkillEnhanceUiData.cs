/// <summary>
/// Passes the owning card enhancement scene controller to the skill enhancement screen, fixed at
/// construction.
/// </summary>
public class KaizinSkillEnhanceUiData : IUiData
{
	public KaizinCardEnhanceSceneUiCtrl _ownedUiCtrl {get; private set;}
	public KaizinSkillEnhanceUiData(KaizinCardEnhanceSceneUiCtrl kaizinCardEnhanceSceneUiCtrl)
	{
		_ownedUiCtrl = kaizinCardEnhanceSceneUiCtrl;
	}
}
