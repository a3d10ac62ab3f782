/// <summary>
/// Init data carrying the training controller that owns the material card view.
/// </summary>
public class MaterialPartsCardUiInitData : IUiInitData
{
	public KaizinCardTrainingUiCtrl _ownedUiCtrl;

	public MaterialPartsCardUiInitData(KaizinCardTrainingUiCtrl kaizinCardEnhanceUiCtrl)
	{
		_ownedUiCtrl = kaizinCardEnhanceUiCtrl;
	}
}
