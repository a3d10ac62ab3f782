/*
 * Unity screen controller for a server transport flow, driven by a private four-step state. Each
 * entry through ActivateAndUpdateAfterMove resets the step to PreCheckStep and calls UpdateUi.
 * UpdateUi hides the shared panels, then shows the ones for the current step and fills the labels
 * from the stored account id, type and player name. The confirm handler copies typed values into
 * that stored state only during DuplicatedAndInputStep. The escape key returns to the home screen
 * when the root controller allows it.
 */
using UnityEngine;


public class ServerTransportSceneUiCtrl : SceneUiCtrl {

	////////////////////////////////////////////////////////////////////////////////////
	//                                                                                //
	//                         D E F I N I T I O N   A R E A                          //
	//                                                                                //
	////////////////////////////////////////////////////////////////////////////////////
	#region // 定義

	// Unity上で指定
	public GameObject _preCheckUi = null;
	public GameObject _myAccountInfoUi = null;
	public UILabel _curAccountTypeLb = null;
	public UILabel _curAccountIdLb = null;
	public UILabel _curPlayerNameLb = null;

	public UILabel _warningLb = null;

	public GameObject _newAccountIdUi = null;
	public UIInput _newAccountIn = null;

	public GameObject _newPlayerNameUi = null;
	public UIInput _newPlayerNameIn = null;

	public GameObject _completeUi = null;
	public GameObject _confirmBt= null;

	private string _accountId;
	private int _accountType = 0;
	private string _playerName;

	/// <summary>
	/// Selects which panels UpdateUi shows; reset to PreCheckStep on every activation.
	/// </summary>
	private ServerTransportStep _svTransportStep = ServerTransportStep.PreCheckStep;
	private enum ServerTransportStep {
		PreCheckStep,
		TransprotStep,
		DuplicatedAndInputStep,
		CompleteStep
	}

	#endregion // 定義


	////////////////////////////////////////////////////////////////////////////////////
	//                                                                                //
	//                            P U B L I C   A R E A                               //
	//                                                                                //
	////////////////////////////////////////////////////////////////////////////////////
	#region // パブリック

	// Awake
	void Awake() {
		AwakeUi( UiId.ServerTransportSceneUi );

	}

	// 初期化
	public override void Init( IUiInitData initData = null ) {
		base.Init( initData );
	}

	protected override void HandleEscapeKeyEvent() {
		base.HandleEscapeKeyEvent();

		// Moving is left to the root controller's check, so escape does nothing while that check
		// fails.
		if( GetRootUiCtrl().CanMoveUiByEscapeKey() ) {
			CvEventMgr.SendMoveUiEvent( this,
				new CvEventMgr.MoveUiEventArgs( UiId.HomeUi, null, null ) );
		}
	}

	// Ui始動
	public override void ActivateAndUpdateAfterMove( IUiData uiData ) {
		base.ActivateAndUpdateAfterMove( uiData );

		// Resetting here means each visit starts at the pre-check panels, whatever step the
		// previous visit reached.
		_svTransportStep = ServerTransportStep.PreCheckStep;

		UpdateUi();
	}

	/// <summary>
	/// _myAccountInfoUi and _completeUi are not part of the hide-all reset, so they change only in
	/// the steps that set them.
	/// </summary>
	private void UpdateUi() {

		// Uiの初期化
		NGUITools.SetActive( _preCheckUi, false );
		NGUITools.SetActive( _newAccountIdUi, false );
		NGUITools.SetActive( _newPlayerNameUi, false );
		NGUITools.SetActive( _confirmBt, false );
		NGUITools.SetActive( _warningLb.gameObject, false );

		if( _svTransportStep == ServerTransportStep.PreCheckStep ) {

			// Preチェックステップ
			NGUITools.SetActive( _warningLb.gameObject, true );
			NGUITools.SetActive( _preCheckUi, true );
			NGUITools.SetActive( _myAccountInfoUi, false );
			NGUITools.SetActive( _completeUi, false );
		}
		else if( _svTransportStep == ServerTransportStep.TransprotStep ) {

			// 移行ステップ
			NGUITools.SetActive( _myAccountInfoUi, true );
			NGUITools.SetActive( _confirmBt, true );

			_curAccountIdLb.text = _accountId;
			_curPlayerNameLb.text = _playerName;

			string accountTypeCapId = string.Empty;
			// Only types 1, 3 and 4 have a caption; any other value leaves the type label empty.
			switch( _accountType ) {
			case 1:
				accountTypeCapId = CapDbMgr.GetCap( "ralratia_account" );
				break;
			case 3:
				accountTypeCapId = CapDbMgr.GetCap( "facebook_account" );
				break;
			case 4:
				accountTypeCapId = CapDbMgr.GetCap( "kaizin_rumble_account" );
				break;
			}

			_curAccountTypeLb.text = accountTypeCapId;
		}
		else if( _svTransportStep == ServerTransportStep.DuplicatedAndInputStep ) {

			// 重複処理＆入力ステップ
			NGUITools.SetActive( _newPlayerNameUi, true );
			if( _accountType == 4 ) {	// Kaizinのときのみ表示
				NGUITools.SetActive( _newAccountIdUi, true );
			}
			NGUITools.SetActive( _confirmBt, true );
		}
		else if( _svTransportStep == ServerTransportStep.CompleteStep ) {

			// 完了ステップ
			NGUITools.SetActive( _myAccountInfoUi, true );
			NGUITools.SetActive( _completeUi, true );

			// 取得している現在のアカウント情報を表示
			_curAccountIdLb.text = _accountId;
			_curPlayerNameLb.text = _playerName;
		}
	}

	// Ui非始動
	public override void Deactivate() {
		base.Deactivate();
	}

	#endregion // パブリック



	////////////////////////////////////////////////////////////////////////////////////
	//                                                                                //
	//                              P R I V A T E   A R E A                           //
	//                                                                                //
	////////////////////////////////////////////////////////////////////////////////////
	#region // プライベート

	private void HandleClickCheckBt() {
	}

	public void HandleClickConfirmBt() {
		// 重複ステップのみ保存処理を入れておく
		if (_svTransportStep == ServerTransportStep.DuplicatedAndInputStep) {

			// The account code is lower-cased; empty fields keep the earlier account id and player
			// name, and the screen is not redrawn here.
			string newAccountCode = _newAccountIn.text;
			newAccountCode = newAccountCode.ToLower();
			if( newAccountCode.Length > 0 ) {
				_accountId = newAccountCode;
			}
			string newPlayerName = _newPlayerNameIn.text;
			if( newPlayerName.Length > 0 ) {
				_playerName = newPlayerName;
			}
		}
	}

	private void ProcServerMigrationError( int migrationError ) {

	}
	#endregion // プライベート

}
