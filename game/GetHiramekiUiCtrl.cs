/*
 * Shows one hirameki marker: the icon is dimmed to alpha 0.3 when not acquired, and the "acquired"
 * caption label is shown only when acquired.
 */
using UnityEngine;

public class GetHiramekiUiCtrl : UiCtrl
{
	// Inspector.
	public UISprite	_getHiramekiSp;
	public UILabel	_acquiredLb;


	// 派生クラス用.
	private string	_lockMsg;			// ロックの理由.


	// 初期化.
	public void ActivateAndUpdateUi( bool acquired )
	{
		// 本UIを描画する.
		this.Activate();

		// 本UIの更新.
		this.UpdateUi( acquired );
	}


	// 本UIの更新.
	public void UpdateUi( bool acquired )
	{
		if( !acquired ) this._getHiramekiSp.alpha = 0.3f;
		this._acquiredLb.text = CapDbMgr.GetCap( "acquired" );
		NGUITools.SetActive( this._acquiredLb.gameObject, acquired );
	}
}
