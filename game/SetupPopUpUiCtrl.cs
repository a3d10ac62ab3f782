/*
 * Drives the settings pop-up. On activation it decides which controls apply to the current scene,
 * loads the saved language into a pending field, and refreshes the labels and checkboxes from
 * saved state. Button handlers apply volume, vibration and push changes at once, but a language
 * choice stays pending until the pop-up closes. Deactivate compares the pending language with the
 * current one and, if they differ, raises a confirmation pop-up: its confirm callback commits the
 * language and its cancel callback keeps the old one. A second panel can be swapped in for the
 * default one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static Entity;

public class SetupPopUpUiCtrl : PopUpUiCtrl
{
	//---------------------------------
	// 変数
	//---------------------------------
	// このクラスでのみ使われています
	private bool _isLoginScene = true;
	
	public UILabel _bgmVolumLb;
	public UILabel _seVolumLb;
	public UILabel _languageLb;
	public UILabel _vibrateHideLb;
	public GameObject PushControlUi;
	public UICheckbox VibrateCheckboxOn;
	public UICheckbox VibrateCheckboxOff;
	public UICheckbox PushCheckboxOn;
	public UICheckbox PushCheckboxOff;
	
	public GameObject _deafaultSetupUiCtrl;
	public GameObject _developerSetupUiCtrl;
	public GameObject _languageUi;
	public GameObject _CodeInputBt;

	// 一時保存する選択された言語
	private CommonDefine.LangType		_changeCountry;

	//---------------------------------
	// メソッド
	//---------------------------------
	
	//-------------------------
	// セットアップ
	//------------------------- 
	void Awake()
	{
		// UI の Awake 処理
		AwakeUi( UiId.PopUpUi_SetupPopUpUi );	
	}

	// UIの表示
	public override void ActivateAndUpdateUi( PopUpUiData uiData, CallbackType deactivateCb )
	{
		base.ActivateAndUpdateUi( uiData, deactivateCb );
		
		// SEを再生する
		ClientViewConst._soundMgrCtrl.OneShotPlay( "system_new_popup" );
		
		RootUiCtrl rootUiCtrl = GetRootUiCtrl();
		// In mission and battle scenes the language selector is greyed out and its colliders are
		// disabled, so the language cannot be changed there.
		if (rootUiCtrl._curSceneUiId == UiId.MissionUi || rootUiCtrl._curSceneUiId == UiId.BattleSceneUi) {
			this._languageUi.GetComponent<SetupPopUpUi_LanguageUiCtrl>().Deactivate();
		}
		
		if(rootUiCtrl._curSceneUiId == UiId.LogInSceneUi || rootUiCtrl._curSceneUiId == UiId.TitleSceneUi)
		{
			_isLoginScene = false;
		}
		else
		{
			_isLoginScene = true;
		}
		
		// 一時保存
		this._changeCountry = SaveMgr.LoadLanguage();
		
		// The pop-up always reopens on the default panel, even if the developer panel was showing
		// when it last closed.
		this._deafaultSetupUiCtrl.SetActive(true);
		
		this._developerSetupUiCtrl.SetActive(false);
		
		// 表示情報の更新
		UpdateUi();		
		
	}
	
	// UIの情報の更新
	public void UpdateUi()
	{
		this._seVolumLb.text = ClientViewConst._setupData.SeVolume.ToString();
		this._bgmVolumLb.text = ClientViewConst._soundMgrCtrl.BgmVolume.ToString();
		this._languageLb.text = ClientCommonFunc.GetSystemLangTypeStr(SaveMgr.LoadLanguage());
		this._vibrateHideLb.gameObject.SetActive(false);
		
		// Only one checkbox of each pair gets startsChecked set; a saved value of 1 means on, and
		// any other value means off.
		if (SaveMgr.LoadVibrateState() == 1) {
			VibrateCheckboxOn.startsChecked = true;
		} else {
			VibrateCheckboxOff.startsChecked = true;
		}
		
		// Besides setting the checkbox, this re-sends the saved push state to the Android side on
		// every refresh.
		if (SaveMgr.LoadPushState() == 1) {
			UnityToAndroid.setUserAcceptC2dm(true);
			PushCheckboxOn.startsChecked = true;
		} else {
			UnityToAndroid.setUserAcceptC2dm(false);
			PushCheckboxOff.startsChecked = true;
		}
		
		//プレインストールの場合はInviteしない
		if( ClCvCommonInterface.Instance._clCtrl.InviteOff() == true){
			NGUITools.SetActive( _CodeInputBt , false);
		}else{
			NGUITools.SetActive( _CodeInputBt , true);
		}
	}

	// UIの非表示
	public override void Deactivate()
	{
		base.Deactivate();		
		
		// Runs after base.Deactivate. A pending language that differs from the current one raises
		// a confirm/cancel pop-up instead of being applied silently.
		if( ClientViewConst._setupData._country != _changeCountry )
		{
			// ボタンデータ
			List< BtData > btDatas = new List< BtData >();
			btDatas.Add( new BtData( "confirm", HandleClickConfirmBtCb, activateButton:true ) );
			btDatas.Add( new BtData( "cancel", HandleClickCancelBtCb, activateButton:true ) );
			
			// 「言語の変更を行いますか？」
			string changeConfirmMsg = CapDbMgr.GetCap( "change_language" );			
			MsgPopUpUiData popupUiData = new MsgPopUpUiData( UiId.PopUpUi_Msg, 
				changeConfirmMsg, btDatas, MsgPopUpUiType.CloseByTouch );

			// 表示リクエストイベントへ変更
			var activateon_evt_args = new CvEventMgr.ActivatePopUpEventArgs( popupUiData );
			CvEventMgr.SendActivatePopUpEvent( activateon_evt_args );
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
	
	//Push通知ON
	public void HandleClickPushOnBt()
	{
		ClientViewConst._setupData.Push = 1;
		
		UnityToAndroid.setUserAcceptC2dm(true);
	}
	
	//Push通知OFF
	public void HandleClickPushOffBt()
	{
		ClientViewConst._setupData.Push = 0;
		
		UnityToAndroid.setUserAcceptC2dm(false);
	}
		
	//バイブレーションON
	public void HandleClickVibrateOnBt()
	{
		ClientViewConst._setupData.Vibrate = 1;
		
		Handheld.Vibrate();
	}
	
	//バイブレーションOFF
	public void HandleClickVibrateOffBt()
	{
		ClientViewConst._setupData.Vibrate = 0;
	}
	
	// BGMの音量増やす
	public void HandleClickBgmVolumeUpBt()
	{
		// BGM is restarted when volume rises from 0, because pressing the down button at 0 stops
		// it.
		if (ClientViewConst._soundMgrCtrl.BgmVolume == 0) {
			ClientViewConst._soundMgrCtrl.PlayBgm();
		}
		
		// Volume is kept in steps from 0 to 5 and mapped at 0.2 per step; for example, step 3
		// gives an audio volume of 0.6.
		if( ClientViewConst._soundMgrCtrl.BgmVolume < 5 )
		{
			++ClientViewConst._soundMgrCtrl.BgmVolume;
			_bgmVolumLb.text = ClientViewConst._soundMgrCtrl.BgmVolume.ToString();
			ClientViewConst._soundMgrCtrl._bgmAudio.audio.volume =ClientViewConst._soundMgrCtrl.BgmVolume * 0.2f;
		}
	}
	
	// BGMの音量減らす
	public void HandleClickBgmVolumeDownBt()
	{
		if( ClientViewConst._soundMgrCtrl.BgmVolume > 0 )
		{
			--ClientViewConst._soundMgrCtrl.BgmVolume;
			_bgmVolumLb.text = ClientViewConst._soundMgrCtrl.BgmVolume.ToString();
			ClientViewConst._soundMgrCtrl._bgmAudio.audio.volume = ClientViewConst._soundMgrCtrl.BgmVolume * 0.2f;
		}
		else if (ClientViewConst._soundMgrCtrl.BgmVolume == 0)
		{
			ClientViewConst._soundMgrCtrl.StopBgm();
		}
	}

	// SEの音量増やす
	public void HandleClickSeVolumeUpBt()
	{
		if( ClientViewConst._setupData.SeVolume < 5 )
		{
			++ClientViewConst._setupData.SeVolume;
			_seVolumLb.text = ClientViewConst._setupData.SeVolume.ToString();
			// SE volume uses the same 0.2-per-step scale through AudioListener.volume; for
			// example, step 4 gives 0.8.
			AudioListener.volume = ClientViewConst._setupData.SeVolume * 0.2f;
		} 
		else if (ClientViewConst._setupData.SeVolume == 0)
		{
			ClientViewConst._soundMgrCtrl.SeSoundStop();
		}
	}
	
	// SEの音量減らす
	public void HandleClickSeVolumeDownBt()
	{
		if( ClientViewConst._setupData.SeVolume > 0 )
		{
			ClientViewConst._setupData.SeVolume--;
			_seVolumLb.text = ClientViewConst._setupData.SeVolume.ToString();
			AudioListener.volume = ClientViewConst._setupData.SeVolume * 0.2f;			
		}
		else if (ClientViewConst._setupData.SeVolume == 0)
		{
			ClientViewConst._soundMgrCtrl.SeSoundStop();
		}
	}
	
	// 言語を進める
	public void HandleClickLanguageRightBt()
	{
		// Only Jpn and Eng are reachable: 0 becomes Jpn, Jpn becomes Eng, and any other value
		// becomes Jpn, so repeated presses alternate between the two.
		if( this._changeCountry == 0 )
		{
			this._changeCountry = CommonDefine.LangType.Jpn;
		}
		else if( this._changeCountry == CommonDefine.LangType.Jpn )
		{
			this._changeCountry = CommonDefine.LangType.Eng;
		}
		else
		{
			this._changeCountry = CommonDefine.LangType.Jpn;
		}
		
		_languageLb.text = ClientCommonFunc.GetSystemLangTypeStr(this._changeCountry);
	}
	
	// 言語を戻す
	public void HandleClickLanguageLeftBt()
	{
		// Gives the same result as the right button for every value, so both arrows simply
		// alternate between Jpn and Eng.
		if (this._changeCountry == CommonDefine.LangType.Jpn)
		{
			this._changeCountry = CommonDefine.LangType.Eng;
		}
		else if( this._changeCountry == 0 )
		{
			this._changeCountry = CommonDefine.LangType.Jpn;
		}
		else
		{
			this._changeCountry = CommonDefine.LangType.Jpn;
		}

		this._languageLb.text = ClientCommonFunc.GetSystemLangTypeStr(this._changeCountry);
	}
	
	// 言語切替の結果イベントの処理
	void HandleResChangeLangType( EventArgs eventArgs )
	{
		string msg = CapDbMgr.GetCap( "lang_change_success" );
		ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi( msg, null );
	}
	
	// 「はい」ボタンのコールバック
	void HandleClickConfirmBtCb()
	{
		// The pending language is committed to setup data, saved storage and the resource layer
		// before either of the events below is sent.
		ClientViewConst._setupData._country = _changeCountry;
		SaveMgr.SaveLanguage( ClientViewConst._setupData._country );
		ClientResource.SetLangType( (int)_changeCountry );
		
		// True here means the current scene is neither login nor title. In that case a language
		// change request is sent and its response shows a success message; otherwise only a
		// version check runs, which refreshes the stored URLs.
		if( _isLoginScene == true )
		{
			// 言語切替のリクエストイベント
			var req_evt_args = new  ClCvEventMgr.ReqChangeLangTypeEventArgs( (int)_changeCountry );
			ClCvEventMgr.SendReqChangeLangTypeEvent( req_evt_args, HandleResChangeLangType );
		}
		else
		{
			ClSvEventMgr.Instance.SendCheckVersion( new CheckVersionCb( (CheckVersionResult result) => {
				ClientViewConst._urlData._cafeUrl = result.cafeUrl;
				ClientViewConst._urlData._snsUrl  = result.snsUrl;
                ClientViewConst._urlData._fbInviteBanner = result.fbInviteBanner;
			} ) );
		}
		
		CvEventMgr.SendChangeLangTypeEvent( null );
	}

	// 「いいえ」ボタンのコールバック
	void HandleClickCancelBtCb()
	{
		// The pending language is simply dropped, because the next activation reloads the saved
		// language into it.
		SaveMgr.SaveLanguage(ClientViewConst._setupData._country);
	}
	
	// 設定変更ボタンのイベント
	public void HandleClickSetupChangBtEvent()
	{
		// Toggles between the default panel and the developer panel, then refreshes the labels.
		if( _deafaultSetupUiCtrl.activeInHierarchy == true ) {
			this._deafaultSetupUiCtrl.SetActive(false);
			this._developerSetupUiCtrl.GetComponent<DevelopSetupUiCtrl>().Activate();
		}
		else
		{
			this._deafaultSetupUiCtrl.SetActive(true);
			this._developerSetupUiCtrl.SetActive(false);		
		}
		
		// 表示情報の更新
		UpdateUi();
	}
	
	// GVプライベートポリシーボタン
	public void HandleClickGvPrivatePolicylBt() 
	{
		Application.OpenURL(ClientViewConst._urlData._gvPolicyUrl);
	}

	// お問い合わせボタン
	public void HandleClickContactBt() 
	{
		var data = new ContactPopUpUiData( UiId.PopUpUi_ContactPopUpUi );
		var popup_evt_args = new CvEventMgr.ActivatePopUpEventArgs( data );
		CvEventMgr.SendActivatePopUpEvent(popup_evt_args);
	}
	
	// コード入力ボタン
	public void HandleClickCodeInputBtEvent()
	{
		PopUpUiData uiData = new PreRegisterUiData();
	    var the_activate_evt_args = new CvEventMgr.ActivatePopUpEventArgs( uiData );
	    CvEventMgr.SendActivatePopUpEvent( the_activate_evt_args );
	}
}
