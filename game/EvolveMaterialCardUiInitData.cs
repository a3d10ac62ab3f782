/// <summary>
/// Carries the evolve controller and the enhance scene controller into EvolveMaterialUiCtrl.Init,
/// whose UpdateUi reads the selected base card through the scene controller.
/// </summary>
public class EvolveMaterialCardUiInitData : IUiInitData
{
	public KaizinCardEvolveUiCtrl	_kaizinCardEvolveUiCtrl;
	public KaizinCardEnhanceSceneUiCtrl _kaiziCardEnhanceSceneUiCtrl;

	public EvolveMaterialCardUiInitData(KaizinCardEvolveUiCtrl kaizinCardEvolveUiCtrl
										, KaizinCardEnhanceSceneUiCtrl kaiziCardEnhanceSceneUiCtrl)
	{
		_kaizinCardEvolveUiCtrl = kaizinCardEvolveUiCtrl;
		_kaiziCardEnhanceSceneUiCtrl = kaiziCardEnhanceSceneUiCtrl;
	}
}
