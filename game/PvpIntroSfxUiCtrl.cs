/*
 * Plays the battle-start effect before a PvP fight and fills it with each side's leader
 * illustration, level, name and card thumbnails. ActivateAndUpdateUi loads the effect, updates
 * both FriendUiCtrl children and binds their objects into named slots. Slot names ending in 01
 * belong to the opponent and those ending in 02 to the player. When the effect reports Destroy,
 * the control deactivates and runs the callback given at activation.
 */
using System.Collections.Generic;

public class PvpIntroSfxUiCtrl : UiCtrl
{
	public FriendUiCtrl _OpponentUiCtrl;
	public FriendUiCtrl _MyPlayerUiCtrl;

	public UITexture _PvpIntroTx;

	/// <summary>
	/// Stored at activation and invoked by SfxEventCb right after Deactivate.
	/// </summary>
	private CallbackType _deactivateCb;

	public override void Init (IUiInitData initData = null)
	{
		base.Init (initData);

		_OpponentUiCtrl.Init (null);
		_MyPlayerUiCtrl.Init (null);
	}

	public void ActivateAndUpdateUi (PvpTargetDetailData detailData, int pvpBattleOpponentType,
		CallbackType deactivateCb)
	{
		_deactivateCb = deactivateCb;
		Activate ();

		SfxContainer sfxCont = SfxManager.instance.LoadSfxBySfxId ("battlestart", SfxEventCb);

		var opponentKaizinCardIdList = new List<int> ();
		// At most the first three opponent cards are taken; with fewer cards the list is simply
		// shorter.
		for (int i = 0; i < 3; i++) {
			if (i < detailData._kaizinCardList.Count) {
				int itemId = detailData._kaizinCardList [i].itemId;
				opponentKaizinCardIdList.Add (itemId);
			}
		}

		_OpponentUiCtrl.ActivateAndUpdateUi (
			detailData._kaizinType, detailData._costumeId, detailData._name,
			opponentKaizinCardIdList, detailData._lv, detailData._countryCode);

		sfxCont.SetGameObjectSlot ("leader01", _OpponentUiCtrl._FriendIllustTx.gameObject);
		sfxCont.SetGameObjectSlot ("level01", _OpponentUiCtrl._FriendLvUiCtrl.gameObject);
		sfxCont.SetGameObjectSlot ("name01", _OpponentUiCtrl._FriendNameUiCtrl.gameObject);

		// The opponent's thumbnails go to slots kaizin01 to kaizin03; the player's loop below uses
		// i + 4 for kaizin04 to kaizin06.
		for (int i = 0; i < 3; i++) {
			var slotName = string.Format ("kaizin0{0}", (i + 1));
			sfxCont.SetGameObjectSlot (slotName, _OpponentUiCtrl._KaizinCardThumbUiList [i]);
		}

		var playerLeaderBasicData = ClCvCommonInterface.Instance._clCtrl.GetLeaderDataCv ();
		var leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData (playerLeaderBasicData._leaderId);

		var playerKaizinCardIdList = new List<int> ();
		ClCvCommonInterface.Instance._clCtrl.GetLeaderKaizinCardDbIdList (ref playerKaizinCardIdList);

		int playerLv = LevelDbMgr.Instance.GetLv (playerLeaderBasicData._exp);
		_MyPlayerUiCtrl.ActivateAndUpdateUi (
			leaderDbData.kaizinType, playerLeaderBasicData._costumeId, playerLeaderBasicData._name, 
			playerKaizinCardIdList, playerLv, playerLeaderBasicData._countryCode);

		sfxCont.SetGameObjectSlot ("leader02", _MyPlayerUiCtrl._FriendIllustTx.gameObject);
		sfxCont.SetGameObjectSlot ("level02", _MyPlayerUiCtrl._FriendLvUiCtrl.gameObject);
		sfxCont.SetGameObjectSlot ("name02", _MyPlayerUiCtrl._FriendNameUiCtrl.gameObject);

		for (int i = 0; i < 3; i++) {
			var slotName = string.Format ("kaizin0{0}", (i + 4));
			sfxCont.SetGameObjectSlot (slotName, _MyPlayerUiCtrl._KaizinCardThumbUiList [i]);
		}

		// PvPイントロのUIの設定
		if (pvpBattleOpponentType == 1) {
			NGUITools.SetActive (_PvpIntroTx.gameObject, true);
			SpriteLoader.LoadSprite (_PvpIntroTx, ClientViewConst._data.PvpIntroIconPath);
		} else {
			NGUITools.SetActive (_PvpIntroTx.gameObject, false);
		}
	}

	private void SfxEventCb(SfxContainer cont, SfxEventType eventType, string slotName)
	{
		// Other event types are ignored.
		if (eventType == SfxEventType.Destroy) {
			Deactivate ();
			_deactivateCb ();
		}
	}
}
