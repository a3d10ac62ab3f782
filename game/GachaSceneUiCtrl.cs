using System;
using UnityEngine;
public class GachaSceneUiCtrl : SceneUiCtrl
{ // class start

	private bool isItemListNull = false;
	
	// 子Ui
	public GachaMenuUiCtrl 	        _gachaMenuUiCtrl;
	
	private GachaSceneUiData _gachaSceneUiData;
	
	/// <summary>
	/// -1 until the info request completes; menu indexes 0 to 3 match HandleClickMenuBtEvent.
	/// </summary>
	int _currentMenuIndex = -1;

	void Awake()
	{ // method start
	
		AwakeUi( UiId.GachaSceneUi );
		
	} // method end
	
	public override void Init( IUiInitData initData = null )
	{ // method start

		base.Init( initData );
		
	} // method end
	
	protected override void InitEventHandler()
	{ // method start

		base.InitEventHandler();

	} // method end

	public override void Uninit()
	{ // method start
	
		base.Uninit();
		
	} // method end
	
	public override void Activate()
	{ // method start

		base.Activate();
		
		// 子Uiは初期化イベントの中でActivate()が呼ばれることがあり、 以降の処理ではDeactivate()
		// しない限りactiveが継続しているため、おかしな事が起きないように、ここで明示的に Deactivate
		// しておく
		foreach( var childUiCtrl in _uiCtrlDic.Values )
		{ // foreach start
		
			childUiCtrl.Deactivate();
			
		} // foreach end
		
	} // method end
	
	public override void ActivateAndUpdateAfterMove( IUiData uiData )
	{ // method start
	
		base.ActivateAndUpdateAfterMove( uiData );

		var initChildUiId = UiId.InvalidId;
		// Menu selection waits for the shop info response so the check state is set only once data
		// is ready.
		ClCvEventMgr.SendReqGetInfoEvent_ShopGachaUi( null,
			( EventArgs eventArgs ) =>
			{ // 初期化完了時

                
                // With no scene data the premium draw opens by default.
                if ( uiData != null )
                { // if start

                    _gachaSceneUiData = uiData as GachaSceneUiData;
                    initChildUiId = _gachaSceneUiData._initChildUiId;
                
                } // if end
                else
                { // else start

                    initChildUiId = UiId.Gacha_PremiumGachaUi;

                } // else
                
				// An id outside these four leaves _currentMenuIndex unchanged, -1 on first entry,
				// and SetChecked then throws.
				switch ( initChildUiId )
				{ // switch start
					
					case UiId.Gacha_PremiumGachaUi: _currentMenuIndex = 0; break;
					case UiId.Gacha_KaizinTypeGachaUi: _currentMenuIndex = 1; break;
					case UiId.Gacha_EventGachaUi: _currentMenuIndex = 2; break;
					case UiId.Gacha_ConspiracyGachaUi: _currentMenuIndex = 3;break;
				
				} // switch end
				
				// チェックボタンを設定
				_gachaMenuUiCtrl.SetChecked( _currentMenuIndex );
			} 

		);
	
	} // method end

	public override void Deactivate()
	{ // method start

		base.Deactivate();
		
	} // method end

	protected override void UpdateUiPerTick()
	{ // method start

		base.UpdateUiPerTick();
		
	} // method end

	public override void Reset()
	{ // method start

		base.Reset();
		
	} // method end
	
	
	/// <summary>
	/// 子Ui制御クラスの指定のUI制御クラスにUI制御を移譲する
	/// </summary>
	/// <param name="menuIndex"></param>
	public void HandleClickMenuBtEvent( int menuIndex )
	{ // method start
		
		var nextUiId = UiId.InvalidId;
		IUiData uiData = null;
		
		// Any other index leaves InvalidId, which is passed to MoveUi as is.
		switch ( menuIndex )
		{ // switch start
		
			// 消費物ガチャ
			case 0: nextUiId = UiId.Gacha_PremiumGachaUi; break;
			
			// 付喪神タイプガチャ
			case 1: nextUiId = UiId.Gacha_KaizinTypeGachaUi; break;
			
			// イベント報酬ガチャ
			case 2: nextUiId = UiId.Gacha_EventGachaUi; break;
			
			// 陰謀の渦
			case 3: nextUiId = UiId.Gacha_ConspiracyGachaUi; break;
		
		} // switch end
		

		MoveUi( nextUiId, uiData );
	
	} // method end

} // class end
