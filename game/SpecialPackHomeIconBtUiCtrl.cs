/*
 * Special pack icon on the home screen. Init must run first, because UpdateUi loads the icon from
 * the stored path and OnClick passes the stored index back to the home controller.
 */
using UnityEngine;

public class SpecialPackHomeIconBtUiCtrl : UiCtrl
{
	//---------------------------------
	// 変数
	//---------------------------------
	public UITexture		_iconTx;
	
	SpecialPackHomeIconBtInitData 		_initData;
	
	//---------------------------------
	// メソッド
	//---------------------------------
	public override void Init( IUiInitData initData = null )
    {
        base.Init( initData );

        _initData			= initData as SpecialPackHomeIconBtInitData;
    }
	
	public void UpdateUi()
	{
		SpriteLoader.LoadSprite( _iconTx, ResourcesDbMgr.GetPath( _initData._iconTxPath) );
	}
	
	public void OnClick()
	{
		_initData._homeUiCtrl.HandleClickSpecialPackBt( _initData._eCPackageProductInfoIndex );
	}
}
