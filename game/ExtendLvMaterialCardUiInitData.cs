/// <summary>
/// Init data for ExtendLvMaterialUiCtrl, which reads the extend-level selected base card through
/// the enhance scene controller held here.
/// </summary>
public class ExtendLvMaterialCardUiInitData : IUiInitData
{
	public KaizinCardExtendLvUiCtrl	_kaizinCardExtendLvUiCtrl;
	public KaizinCardEnhanceSceneUiCtrl _kaiziCardEnhanceSceneUiCtrl;

	public ExtendLvMaterialCardUiInitData(KaizinCardExtendLvUiCtrl kaizinCardExtendLvUiCtrl
										, KaizinCardEnhanceSceneUiCtrl kaiziCardEnhanceSceneUiCtrl)
	{
		_kaizinCardExtendLvUiCtrl = kaizinCardExtendLvUiCtrl;
		_kaiziCardEnhanceSceneUiCtrl = kaiziCardEnhanceSceneUiCtrl;
	}
}
