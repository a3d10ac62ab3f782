/// <summary>
/// Ui data for the base card select screen; its scene controller is used for navigating back to the
/// extend-level screen.
/// </summary>
public class ExtendLvBaseCardSelectUiData : IUiData
{
	public KaizinCardEnhanceSceneUiCtrl			_kaizinCardEnhanceSceneUiCtrl;	//どのUiからからUiデータが渡されたかに依存する

	public ExtendLvBaseCardSelectUiData(KaizinCardEnhanceSceneUiCtrl kaizinCardEnhanceSceneUiCtrl)
	{
		_kaizinCardEnhanceSceneUiCtrl = kaizinCardEnhanceSceneUiCtrl;
	}
}
