/*
 * Shows one friend entry: it resolves the leader thumbnail controller once, then fills the
 * thumbnail, level label and name from a FriendCvData.
 */
using UnityEngine;

public class FriendContentsUiCtrl : UiCtrl {
	public PrefabSlot _LeaderThumbUiPs = null;
	private LeaderThumbUiCtrl _leaderThumbUiCtrl = null;

	public UILabel _lvLb = null;
	public UILabel _leaderNameLb = null;

	protected FriendCvData _friendCvData = null;

	public override void Init(IUiInitData initData = null) {
		base.Init(initData);

		// Init can run more than once; the null check keeps the first lookup.
		if (_leaderThumbUiCtrl == null) {
			_leaderThumbUiCtrl = _LeaderThumbUiPs._go.GetComponent<LeaderThumbUiCtrl>();
		}
	}

	public virtual void ActivateAndUpdateUi(MsgCvData msgCvData) {
		Activate();
		
		// msgCvData must be a FriendCvData; otherwise the cast yields null and UpdateUi throws.
		_friendCvData = msgCvData as FriendCvData;
		
		UpdateUi(_friendCvData);
	}

	public override void Activate() {
		base.Activate();
	}

	public virtual void UpdateUi(FriendCvData friendCvData) {
		// The kaizin type selects the leader row, and that row's id goes to the thumbnail along
		// with costume, agit and country.
		LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(friendCvData._kaizinType);
		_leaderThumbUiCtrl.UpdateUi(leaderDbData.id, friendCvData._leaderCostumeDbId, friendCvData._agitId, friendCvData._countryCode);
		_lvLb.text = CapDbMgr.GetCap("lv", friendCvData._lv);
		_leaderNameLb.text = friendCvData._leaderName;
	}
}
