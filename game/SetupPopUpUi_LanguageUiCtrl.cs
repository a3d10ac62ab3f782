/*
 * Greys out the language selector. The two arrow sprites become fully transparent, and every other
 * widget has its RGB halved with alpha forced to 1, so (1, 0.8, 0.6, 0.5) becomes (0.5, 0.4, 0.3,
 * 1). All box colliders, inactive ones included, are disabled so nothing can be clicked.
 */
using System;
using UnityEngine;

public class SetupPopUpUi_LanguageUiCtrl : UiCtrl 
{
	//---------------------------------
	// 変数
	//---------------------------------
	public UISprite		_leftButtonSp;
	public UISprite		_rightButtonSp;
	
	//---------------------------------
	// メソッド
	//---------------------------------

	// UIを押せなくする
	public override void Deactivate()
	{
		Color color;
		UIWidget[] widSps = gameObject.GetComponentsInChildren< UIWidget >( true );
		foreach( UIWidget _w in widSps )
		{
			if(_w.Equals(_leftButtonSp) || _w.Equals(_rightButtonSp))
			{
				_w.color = new Color(0f, 0f, 0f, 0f);
			}		
			else
			{		
				color      = _w.color;                                                     
				color.r   *= 0.5f;                                    
				color.g   *= 0.5f;                                    
				color.b   *= 0.5f;                                    
				_w.color   = new Color(color.r, color.g, color.b, 1f);
			}
		}
		
		Collider[] boxColW = gameObject.GetComponentsInChildren< BoxCollider >( true );
		foreach( Collider _w in boxColW )
		{
			_w.enabled = false;
		}
	}
}
