/*
 * Shows a lock overlay with a reason text, and shows the secret sprite only for the secret ticket
 * message type. ActivateAndUpdateUi stores the text before drawing.
 */
using UnityEngine;

public class LockUiCtrl : UiCtrl
{
	// Inspector.
	public UILabel		_LockMsgLb;
	public UISprite		_secretSp;


	// 派生クラス用.
	private string		_lockMsg;			// ロックの理由.

	public enum LockMsgType
	{
		SecretTicketMsgType = 0,
		LeaderLvMsgType = 1,
		StageClearMsgType = 2,
	}

	// 初期化.
	public void ActivateAndUpdateUi( string lockMsg, LockMsgType msgType )
	{
		// ロック文言を更新する.
		this._lockMsg = lockMsg;

		// 本UIを描画する.
		this.Activate();

		// 本UIの更新.
		this.UpdateUi( this._lockMsg, msgType );
	}


	// 本UIの更新.
	public void UpdateUi( string lockMsg, LockMsgType msgType )
	{
		this._LockMsgLb.text = lockMsg;

		// EndParamには、UI貫通して触っちゃいけないやつには無いから
		// スプライトの有無で無しの時は処理しないようにする.
		if( this._secretSp != null )
		{
			// 色指定の描画.
			if( msgType == LockMsgType.SecretTicketMsgType )
			{
				NGUITools.SetActive( this._secretSp.gameObject, true );
			}
			else
			{
				NGUITools.SetActive( this._secretSp.gameObject, false );
			}
		}
	}
}
