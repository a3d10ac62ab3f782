/*
 * Holds what a special pack home icon needs: the home controller to call back, a package product
 * index, and an optional icon texture path.
 */
using UnityEngine;

public class SpecialPackHomeIconBtInitData : IUiInitData
{
	public HomeUiCtrl 		_homeUiCtrl;
	public string			_iconTxPath;
	public int				_eCPackageProductInfoIndex = -1;
	
	//--------------------------
    // コンストラクタ
    //--------------------------	
	public SpecialPackHomeIconBtInitData( HomeUiCtrl homeUiCtrl, int eCPackageProductInfoIndex, string iconTxPath = null )
	{
		_homeUiCtrl = homeUiCtrl;
		_eCPackageProductInfoIndex = eCPackageProductInfoIndex;
		_iconTxPath = iconTxPath;
	}	
}
