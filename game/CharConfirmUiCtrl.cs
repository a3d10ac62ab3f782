/*
 * Shows the confirmation screen for one chosen leader and collects the player name.
 * UpdateAndActivate stores the leader id, and UpdateUi then reads that leader, its kaizin type and
 * its aide from their database managers to fill labels, textures and a typewriter-animated aide
 * line. It may also hide the invite button. The confirm handler checks the name's length and a
 * word filter, and shows a popup on failure. Otherwise it passes the leader id and name to the
 * CharSelectSceneUiCtrl on _charSelectSceneUi, which sends the server request. Cancel also goes
 * back through that scene controller.
 */
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// キャラ確認シーンのUI.
/// </summary>
public class CharConfirmUiCtrl : UiCtrl
{
	public GameObject _charSelectSceneUi = null;							// キャラ選択シーンのUI.
	public GameObject _playerNameIn = null;							//	プレイヤー名入力.
	public UISprite _leaderBgSp = null;										// リーダー背景.
		public UITexture _leaderIllustTx; // リーダーイラストのテクスチャ.
		public UISprite _leaderKaizinTypeSp; // リーダー改心タイプ.
	public UILabel _leaderTypeLb = null;									// リーダータイプ.
	public UILabel _leaderNameLb = null;									// リーダー名.
	public UITexture _aidePortraitTx = null;								// 相棒ポートレート.
	public UILabel _aideDialogueLb = null;									// 相棒のセリフ.
	
	public GameObject _inviteBtGo = null;									// 招待ボタン

	/// <summary>
	/// Read only when the TypewriterEffect is first added in UpdateUi, so changing it later does
	/// not change the speed of an existing effect.
	/// </summary>
	public int _aideDlgCharPerSecond = 80;									// 相棒の台詞の先送り速度.
	
	/// <summary>
	/// Stays -1 until UpdateAndActivate sets it; UpdateUi looks up the leader by this id.
	/// </summary>
	private int _leaderId = -1;												// リーダーID.

	#region member function
	
	/// <summary>
	/// 開始.
	/// </summary>
	/// <param name="leaderId">リーダーID.</param>
	public void UpdateAndActivate(int leaderId)
	{
		// Set before UpdateUi runs, because every value UpdateUi shows comes from the leader with
		// this id.
		_leaderId = leaderId;
		
		Activate();
		UpdateUi();
	}
	
	/// <summary>
	/// UIを更新.
	/// </summary>
	public void UpdateUi()
	{
		LeaderDbData leaderData = LeaderDbMgr.Instance.GetLeaderDbData(_leaderId);
		KaizinTypeDataDb kaizinTypeDataDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(leaderData.kaizinTypeId);
		// A kaizin type id with no database entry hides the type sprite, so no stale sprite from a
		// previous leader stays visible.
		if (kaizinTypeDataDb != null)
		{
			NGUITools.SetActive(_leaderKaizinTypeSp.gameObject, true);
			_leaderKaizinTypeSp.spriteName = kaizinTypeDataDb.charSelImageSpName;
		}
		else
		{
			NGUITools.SetActive(_leaderKaizinTypeSp.gameObject, false);
		}
			
		_leaderNameLb.text = CapDbMgr.GetCap(leaderData.nameCapId);
		_leaderTypeLb.text = CapDbMgr.GetCap(leaderData.leaderTypeCapId);
		SpriteLoader.LoadSprite(_leaderIllustTx, leaderData.leaderIllustPath);

		AideDbData aideData = AideDbMgr.Instance.GetAideDataDb(leaderData.aideDbId);
		SpriteLoader.LoadSprite(_aidePortraitTx,aideData.portraitPath);
		_aideDialogueLb.text = CapDbMgr.GetCap(aideData.dialogueCapIdInCharSel);
		// The effect is added only once, so calling UpdateUi again for another leader reuses it
		// instead of stacking components on the label.
		if(_aideDialogueLb.GetComponent<TypewriterEffect>() == null)
		{
			TypewriterEffect typewriter = _aideDialogueLb.gameObject.AddComponent<TypewriterEffect>();
			typewriter.charsPerSecond = _aideDlgCharPerSecond;
		}

		//　招待機能OFFの場合
		if(ClCvCommonInterface.Instance._clCtrl.InviteOff())
		{
			//　招待ボタンを非表示
			NGUITools.SetActive(_inviteBtGo,false);
		}
		
		// Fills the input's shown label from a caption with the argument 10, the same maximum
		// length the confirm handler enforces.
		_playerNameIn.GetComponent<UIInput>().label.text = CapDbMgr.GetCap("input_new_player_name",10);
	}
	
	/// <summary>
	/// 確定ボタンが押下された時に呼ばれる関数.
	/// </summary>
	public void HandleClickCharConfirmUiConfirmBt()
	{
		// Only names of 1 to 10 characters, as counted by string.Length, pass the checks below.
		// For example, "" shows the enter-name popup and an 11-character name shows the
		// over-length popup, and both return without a request.
		string playerName = _playerNameIn.GetComponent<UIInput>().text;
		
		//短い
		if (playerName.Length == 0) 
		{
			var msg = CapDbMgr.GetCap("input_player_name");
			ClCvEventMgr.SendActivateMsgPopUpUiEvent(
				new ClCvEventMgr.ActivateMsgPopUpUiEventArgs(msg));
			return;
		} 
		//長さ超過 
		else if (playerName.Length > 10)
		{
			var msg = CapDbMgr.GetCap("over_max_player_name_length",10);
			ClCvEventMgr.SendActivateMsgPopUpUiEvent(
				new ClCvEventMgr.ActivateMsgPopUpUiEventArgs(msg));
			return;
		}
		else
		{
			//禁止ワード問題ない場合
			var isOk = true;
			//エラー取得
			bool hasError = CurseFilterDbMgr.Instance.CurseSearch(playerName, ClientConstDataMgr.Instance._curNationType, CurseFilterType.InvalidType);
			if (hasError)
			{
				// エラー
				isOk = true;
			}
			else
			{
				//エラー無し
				isOk = false;
			}
			if (isOk == false)
			{
				var msg = CapDbMgr.GetCap("cuss_filter_message");
				ClientViewFunc.ActivateQueuedSimpleMsgPopUpUi(msg);
				return;
			}
			// Reached only after both length checks and the filter branch; the scene controller
			// sends the select-character request with this leader and name.
			_charSelectSceneUi.GetComponent<CharSelectSceneUiCtrl>().HandleClickCharConfirmUiConfirmBt(_leaderId,playerName);
		}
	}
	
	/// <summary>
	/// もどる（キャンセル）ボタンが押された時に発行するコールバック.
	/// </summary>
	public void HandleClickCharCancelUiCancelBt()
	{
		// Delegates to the scene controller, which reactivates the selection UI and deactivates
		// this one.
		_charSelectSceneUi.GetComponent<CharSelectSceneUiCtrl>().HandleClickCharConfirmUiCancelBt();
	}
	
	#endregion
}
