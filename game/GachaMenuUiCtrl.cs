using UnityEngine;
/// <summary>
/// Radio-style menu of draw types; a button whose draw type is disabled falls back to the previous
/// choice.
/// </summary>
public class GachaMenuUiCtrl : UiCtrl
{ // class start

	const int _kaizinTypeGachaBtIdx = 1;
	const int _eventGachaBtIdx		= 2;
	
	/// <summary>
	/// ガチャシーンのUI制御クラスへの参照
	/// </summary>
	public GachaSceneUiCtrl _gachaSceneUiCtrl;
	
	// メニューのチェックボタンオブジェクトのリスト
	public UICheckbox[] _menuCheckBoxList;
	
	/// <summary>
	/// The first selection plays no sound so the initial setup stays silent.
	/// </summary>
	public bool _isNotFirst = false;
	
	int _prevMenuBtIdx;
	
	// 通知のチェックボックスがチェックされていればクリックイベントを送信する
	private void OnActivate( bool check )
	{ // method start

		// Called for both checking and unchecking; only the checked box acts.
		if ( check )
		{ // if start

			for ( int i = 0 ; i < _menuCheckBoxList.Length ; i++ )
			{ // for start
				
				var checkBox = _menuCheckBoxList[ i ];
				if ( checkBox.isChecked )
				{ // if start
					
					var isKaizinTypeGachaEnabled = ClCvCommonInterface.Instance._clCtrl.KaizinTypeGachaEnabled();
					var isKaizinTypeGachaBt 	 = i == _kaizinTypeGachaBtIdx;
					var isEventGachaEnabled      = ClCvCommonInterface.Instance._clCtrl.EventGachaEnabled();
					var isEventGachaBt  		 = i == _eventGachaBtIdx;
					
					// When the kaizin type or event draw is off, the previous button is checked
					// again and a message is queued instead of switching.
					if ( ( !isKaizinTypeGachaEnabled && isKaizinTypeGachaBt ) || ( !isEventGachaEnabled && isEventGachaBt ) )
					{ // if start
				
						SetChecked( _prevMenuBtIdx );
						ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi( CapDbMgr.GetCap( "expired_promotion_code" ) );
						break;
					
					} // if end
					
					if ( _isNotFirst )
					{ // if start

						ClientViewConst._soundMgrCtrl.PlayEffectSound( "system_radiobutton" );
					
					} // if end
					else
					{ // else start

						_isNotFirst = true;

					} // else end	
					
					_gachaSceneUiCtrl.HandleClickMenuBtEvent( i );
					_prevMenuBtIdx = i;
					break;
					
				} // if end
				
			} // for end
	
		} // if end

	} // method end
	
	/// <summary>
	/// 指定のインデックスのチェックボタンをONにする
	/// </summary>
	/// <param name="index"></param>
	public void SetChecked( int index )
	{ // method start

		foreach ( var cb in _menuCheckBoxList )
		{ // foreach start

			cb.isChecked = false;

		} // foreach end

		// Index must be within _menuCheckBoxList; -1 throws.
		_menuCheckBoxList[ index ].isChecked = true;

	} // method end

} // class end
