/*
 * Coordinates character creation between two child screens, the leader selection UI and the
 * confirmation UI, and keeps one active and the other hidden. Picking a leader stores its id in
 * the scene data and swaps to confirmation. Confirming sends a select-character request with the
 * account id, leader, name and invite code. On success the scene moves to the home UI. On a known
 * error it shows a popup whose button reloads this scene with _returnUi set and the same leader,
 * so UpdateUi reopens confirmation directly. The scene data received on each move is the state
 * these handlers share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// キャラ選択シーンのUI.
/// </summary>
public class CharSelectSceneUiCtrl : SceneUiCtrl
{
	public GameObject _charSelectUi = null; // キャラ選択UI.
	public GameObject _charConfirmUi = null; // キャラ確認UI.
	/// <summary>
	/// Copied from the scene data in ActivateAndUpdateAfterMove and sent with every
	/// select-character request.
	/// </summary>
	private string _accountId; //アカウントID
	private CharSelectSceneUiData _charSelectSceneUiData; // キャラ選択シーンのデータ.

	#region member funciton
	
	/// <summary>
	/// Sent with the request as it stands; it is 0 unless something assigns it first.
	/// </summary>
	[HideInInspector]
	public long _inviteCode;					// 招待コード


	
	private void Awake()
	{
		AwakeUi(UiId.CharSelectUi);
	}

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}
	
	/// <summary>
	/// シーン移動後の更新
	/// </summary>
	/// <param name="uiData">Ui data.</param>
	public override void ActivateAndUpdateAfterMove(IUiData uiData)
	{
		// The cast yields null for any other data type, and the next line reads it unchecked, so
		// callers must pass a CharSelectSceneUiData.
		_charSelectSceneUiData = uiData as CharSelectSceneUiData;
		
		//確認画面から戻ってきた場合はActivateしない
		if(_charSelectSceneUiData._returnUi == false)
		{
			// Base activation runs only on a fresh entry; a return after an error popup skips it
			// and only refreshes the child screens.
			base.ActivateAndUpdateAfterMove(uiData);
		}

		_accountId = _charSelectSceneUiData._accountId;

		UpdateUi();
	}
	
	/// <summary>
	/// 開始.
	/// </summary>
	public override void Activate()
	{
		base.Activate();
	}
	
	/// <summary>
	/// 終了.
	/// </summary>
	public override void Deactivate()
	{		
		base.Deactivate();

		RbResources.Instance.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// サウンド音量更新.
	/// </summary>
	void Update()
	{
		//BGM音量を調整
		var bgmVol = SaveMgr.LoadBgmVolume();
		// Recomputed every frame from the saved setting, so the BGM plays at a fifth of it (a
		// saved 0.5 gives 0.1). Any other write to this volume is overwritten on the next frame.
		ClientViewConst._soundMgrCtrl._bgmAudio.volume = bgmVol * 0.2f;	//コンフィグ志向結果の音量減衰に上書きで減衰率調整
	}

	/// <summary>
	/// UI更新.
	/// </summary>
	public void UpdateUi()
	{
		//データが保持されていてデータを表示して戻ってきている場合はキャラ選択Uiの表示
		if(_charSelectSceneUiData._returnUi && _charSelectSceneUiData._leaderId != -1)
		{
			// A return with a stored leader, for example _leaderId 3, skips selection and rebuilds
			// confirmation for leader 3; a fresh entry, or an id of -1, takes the else branch.
			_charSelectUi.GetComponent<CharSelectUiCtrl>().Deactivate();
			_charConfirmUi.GetComponent<CharConfirmUiCtrl>().UpdateAndActivate(_charSelectSceneUiData._leaderId);
		}
		else
		{
			_charSelectUi.GetComponent<CharSelectUiCtrl>().UpdateAndActivate();
			_charConfirmUi.GetComponent<CharConfirmUiCtrl>().Deactivate();
		}
	}
	
	/// <summary>
	/// サーバーからのレスポンスハンドル
	/// </summary>
	/// <param name="eventArgs">Event arguments.</param>
	private void HandleResSelectCharEvent (System.EventArgs eventArgs)
	{
		ClCvEventMgr.ResSelectCharEventArgs args = eventArgs as ClCvEventMgr.ResSelectCharEventArgs;
		// 0 moves to the home UI, codes 1, 2 and 3 each show their own message popup, and any
		// other code shows nothing.
		if(args._errorCode == 0)	//エラー無しの場合
		{
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.HomeUi, null, null));
		}
		else 
		{
			var msg = string.Empty;
			if(args._errorCode == 1)	//名前が既に存在している
			{
				msg = CreateCharErrorMsg(ClientErrorCode.NameAlreadyExists);
				MoveCarSelectSceneUi(msg);
			}
			else if(args._errorCode == 2)	//不正な招待コード
			{
				msg = CreateCharErrorMsg(ClientErrorCode.InvalidInviteCode);
				MoveCarSelectSceneUi(msg);
			}
			else if(args._errorCode == 3)	//不正なプレイヤー名
			{
				msg = CapDbMgr.GetCap("invalid_player_name_type");
				MoveCarSelectSceneUi(msg);
			}
		}
	}
		
	/// <summary>
	/// キャラ選択画面に再度遷移する
	/// </summary>
	private void MoveCarSelectSceneUi(string msg)
	{
		// Builds a one-button popup that closes by touch. Its "confirm" action moves back to this
		// scene with a copy of the account and reward data, returnUi set to true and the same
		// leader id.
		var btDataList = new List<BtData>();
		var btData = new BtData("confirm", () => 
		{ 
			//選択した時にキャラ確認画面に遷移する
			CvEventMgr.SendMoveUiEvent(this, new CvEventMgr.MoveUiEventArgs(UiId.CharSelectUi, new CharSelectSceneUiData(_charSelectSceneUiData._accountId, _charSelectSceneUiData._inviteeRewardList, true, _charSelectSceneUiData._leaderId), null));
		}, 
		true);

		btDataList.Add(btData);
		var initData = new MsgPopUpUiData(UiId.PopUpUi_Msg, msg, btDataList, MsgPopUpUiType.CloseByTouch);

		CvEventMgr.SendActivatePopUpEvent(
			new CvEventMgr.ActivatePopUpEventArgs(initData)
		);

	}
	
	/// <summary>
	/// エラーメッセージ生成
	/// </summary>
	/// <returns>The error message.</returns>
	/// <param name="errorCode">Error code.</param>
	private string CreateCharErrorMsg(ClientErrorCode errorCode)
	{
		// An error code with no entry in the client error dictionary leaves string.Empty as the
		// caption id.
		var errorString = string.Empty;
		//既に存在する名前の場合
		if(ErrorDefine._clientError._dic.ContainsKey(errorCode))
		{
			errorString = ErrorDefine._clientError._dic[errorCode];
		}
		var msg = CapDbMgr.GetCap(errorString);
		return msg;
	}
	
	/// <summary>
	/// 左右のキャラのどちらかを選択した際に呼ばれるコールバック.
	/// </summary>
	/// <param name="leaderId">選択したキャラのID.</param>
	public void HandleClickSelectCharBt(int leaderId)
	{
		// Stored so that a return after a failed request can reopen confirmation for the same
		// leader.
		_charSelectSceneUiData._leaderId = leaderId;
		// キャラ選択UIを非表示にする.
		_charSelectUi.GetComponent<CharSelectUiCtrl>().Deactivate();

		// キャラ確認UIを表示する.
		_charConfirmUi.GetComponent<CharConfirmUiCtrl>().UpdateAndActivate(leaderId);
	}
	
	/// <summary>
	/// 確定ボタンが押された次に呼ばれる関数
	/// </summary>
	/// <param name="leaderId">Leader identifier.</param>
	/// <param name="playerName">Player name.</param>
	public void HandleClickCharConfirmUiConfirmBt(int leaderId, string playerName)
	{
		// The response arrives later in HandleResSelectCharEvent; the region code is always the
		// fixed string "JPN".
		ClCvEventMgr.SendReqSelectCharEvent
		(
			HandleResSelectCharEvent,
			new ClCvEventMgr.ReqSelectCharEventArgs(_accountId, leaderId, playerName, _inviteCode, "JPN")
		);
	}
	
	/// <summary>
	/// もどる（キャンセル）ボタンが押された時に呼ばれる関数.
	/// </summary>
	public void HandleClickCharConfirmUiCancelBt()
	{
		//キャラ選択Uiを表示する.
		_charSelectUi.GetComponent<CharSelectUiCtrl>().UpdateAndActivate();
		// キャラ確認UIを非表示する.
		_charConfirmUi.GetComponent<CharConfirmUiCtrl>().Deactivate();
	}
	
	/// <summary>
	/// 招待経由報酬リストの取得　
	/// </summary>
	/// <returns>招待経由報酬リスト.</returns>
	public List<RewardInfo> GetInviteeRewardList()
	{
		// Returns the scene data's own list, so changes made by the caller affect the scene data.
		return _charSelectSceneUiData._inviteeRewardList;
	}


	#endregion
	
	#region for test

	protected override void InitForTest()
	{
		base.InitForTest();
		
		Init( null );
		ActivateAndUpdateAfterMove( null );
	}

	#endregion
}
