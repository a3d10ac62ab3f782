/*
 * Shows the slot match effect pop-up. On activation it keeps the passed data, asks the prefab
 * loader for ACTIONBUFFCOUNT row objects, and initialises each row from the effect info at the
 * same index. The escape key and the close button both deactivate it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SlotMatchEffectInfoPopUpUiCtrl : PopUpUiCtrl
{
	//---------------------------------
	// 変数
	//---------------------------------
	// このクラスでのみ使われています
	private SlotMatchEffectInfoPopUpUiData		_slotMatchEffectInfoPopUpUiData;
	private List< GameObject >	_slotMatchEffectContentsUiList = new List<GameObject>();
	public PrefabLoader 		_SlotMatchEffectContentsUiPl;
	private int ACTIONBUFFCOUNT = 5;
	
	//---------------------------------
	// メソッド
	//---------------------------------
	
	// UIの表示
	public override void ActivateAndUpdateUi( PopUpUiData uiData, CallbackType deactivateCb )
	{
		base.ActivateAndUpdateUi( uiData, deactivateCb );
		
		// uiData must be a SlotMatchEffectInfoPopUpUiData, because the as-cast yields null for any
		// other type.
		_slotMatchEffectInfoPopUpUiData = uiData as SlotMatchEffectInfoPopUpUiData;
	
		UpdateUi();
	}
	
	//---------------------------------
	// UIの描画
	//---------------------------------
	private void UpdateUi()
	{		
		// SlotMatchEffectContentsUiListをつくる
		_SlotMatchEffectContentsUiPl.GetGoList( ACTIONBUFFCOUNT, _slotMatchEffectContentsUiList );
		// スロットマッチ効果Contents_UIの描画
		for( int i=0, icnt=_slotMatchEffectContentsUiList.Count; i<icnt; ++i )
		{
			// The row count comes from the loaded object list and the same index reads the data
			// list, so the data must hold at least as many entries as there are rows.
			SlotMatchEffectContentsUiCtrl ctrl = _slotMatchEffectContentsUiList[i].GetComponent<SlotMatchEffectContentsUiCtrl>();
			var contentsUiInitData = new SlotMatchEffectContentsUiInitData( _slotMatchEffectInfoPopUpUiData._actionTypeEffectInfoList[i] );
			ctrl.Init( contentsUiInitData );
			ctrl.UpdateUi();
		}
	}
	
	//---------------------------------------------------------------------
	// 入力毎に呼ばれる処理
	//--------------------------------------------------------------------- 
	
	// ESC キーを押したときのイベント処理
	protected override void HandleEscapeKeyEvent()
	{
		base.HandleEscapeKeyEvent();
				
		Deactivate();
	}
	
	// 閉じるボタンのイベント
	public void HandleClickCloseBtEvent()
	{
		Deactivate();
	}
}
