/// <summary>
/// Init data that holds a reference to the extend-level screen controller.
/// </summary>
public class ExtendLvBaseCardUiInitData : IUiInitData
{
	public KaizinCardExtendLvUiCtrl _kaizinCardExtendLvUiCtrl;
	
	public ExtendLvBaseCardUiInitData(KaizinCardExtendLvUiCtrl kaizinCardExtendLvUiCtrl)
	{
		_kaizinCardExtendLvUiCtrl = kaizinCardExtendLvUiCtrl;
	}
}
