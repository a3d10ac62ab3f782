/*
 * Fills an older leader confirmation view. UpdateAndActivate activates it, stores the id, then
 * reads the leader, its initial costume and its kaizin type to set the name, costume illustration,
 * type sprite and description. The display fields are GameObjects, so each write fetches the
 * UILabel or UISprite component first. Cancel returns through the CharSelectSceneUiCtrl on
 * _charSelectSceneUi.
 */
using UnityEngine;

/// <summary>
/// キャラ確認シーンのUI.
/// </summary>
public class CharConfirmUiCtrlOld :UiCtrl
{
	public GameObject _charSelectSceneUi = null; // キャラ選択シーンのUI.
		public GameObject _leaderNameLb; // リーダー名ラベル.
		public GameObject _leaderKaizinTypeSp; // リーダー改心タイプ
		public UITexture _leaderImageTx; // リーダーイメージ.
		public GameObject _leaderDescLb; // リーダー情報のラベル.

	private long _leaderId; // リーダーID.

	#region member function

	public void UpdateAndActivate(long leaderId)
	{
		// 初期化.
		Activate();

		// リーダーID更新.
		_leaderId = leaderId;

		// データーベースデータ取得.
		LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(_leaderId);
		// The costume is looked up from the leader's initCostumeId together with the leader id;
		// its illustPath is what gets loaded into _leaderImageTx.
		CostumeDbData costumeDbData = CostumeDbMgr.Instance.GetCostumeDbData(leaderDbData.initCostumeId, leaderId);
		KaizinTypeDataDb kaizinTypeDataDb = KaizinTypeDbMgr.Instance.GetKaizinTypeDataDb(leaderDbData.kaizinTypeId);

		// ラベルに文字を付ける.
		_leaderNameLb.GetComponent<UILabel>().text = CapDbMgr.GetCap(leaderDbData.nameCapId);
		SpriteLoader.LoadSprite(_leaderImageTx, costumeDbData.illustPath);
		// Missing kaizin type data hides the sprite; otherwise the sprite takes imageSpName rather
		// than the charSelImageSpName used by the newer screens.
		if (kaizinTypeDataDb != null)
		{
			NGUITools.SetActive(_leaderKaizinTypeSp, true);
			_leaderKaizinTypeSp.GetComponent<UISprite>().spriteName = kaizinTypeDataDb.imageSpName;	
		}
		else
		{
			NGUITools.SetActive(_leaderKaizinTypeSp, false);
		}
		_leaderDescLb.GetComponent<UILabel>().text = CapDbMgr.GetCap(leaderDbData.descCapId);
	}

	/// <summary>
	/// 確定ボタンが押された時に発行するコールバック.
	/// </summary>
	public void HandleClickCharConfirmUiConfirmBt()
	{
	}

	/// <summary>
	/// もどる（キャンセル）ボタンが押された時に発行するコールバック.
	/// </summary>
	public void HandleClickCharCancelUiCancelBt()
	{
		_charSelectSceneUi.GetComponent<CharSelectSceneUiCtrl>().HandleClickCharConfirmUiCancelBt();
	}

	#endregion
}
