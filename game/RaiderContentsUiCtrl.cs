/*
 * Fills one raider row with the leader thumbnail, name, level, damage and attack count, and tints
 * the reward card icons by the reward goals reached. Clicking the row opens that player's info
 * popup.
 */
using UnityEngine;
using System;

using Ent = Entity;

using Cl = ClCvCommonInterface;

public class RaiderContentsUiCtrl : UiCtrl
{
	public PrefabSlot	_LeaderThumbUiPs;
	LeaderThumbUiCtrl	_leaderThumbUiCtrl;

	public UILabel			_PlayerNameLb;
	public UILabel			_AccDamageLb;
	public UILabel			_AttackCountLb;
	public UILabel			_LvLb;
	public UISlicedSprite[]	_RewardKaizinCards;
	public Color[]			_RewardKaizinCardColors;
	public Color			_DeactivateColor;

	RaiderCvData _raiderCvData;

	public RaiderContentsUiCtrl() : base()
	{}

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);
	}

	/// <summary>
	/// The leader thumbnail controller is looked up only on the first call. The data is stored so
	/// OnClick can read the player id.
	/// </summary>
	public void ActivateAndUpdateUi(RaiderCvData raiderCvData)
	{
		_raiderCvData = raiderCvData;

		if(null == _leaderThumbUiCtrl){
			_leaderThumbUiCtrl = _LeaderThumbUiPs._go.GetComponent<LeaderThumbUiCtrl>();
		}

		Activate();
		UpdateUi(raiderCvData);
	}

	public void UpdateUi(RaiderCvData raiderCvData)
	{
		LeaderDbData leaderDbData = LeaderDbMgr.Instance.GetLeaderDbData(raiderCvData._leaderDbId);

		_leaderThumbUiCtrl.UpdateUi(leaderDbData.id, raiderCvData._costumeDbId, raiderCvData._agitDbId, raiderCvData._countryCode);

		_PlayerNameLb.text = raiderCvData._playerName;
		_LvLb.text = CapDbMgr.GetCap("lv", raiderCvData._lv);

		// Only the local player's row adds a percentage, e.g. 250 damage against 1000 max guts
		// gives 25.
		if(raiderCvData._playerId == Cl.Instance._clCtrl.GetPlayerId()){
			int per = (int)Math.Floor(((float)raiderCvData._accDamage / (float)raiderCvData._raidKaizinMaxGuts) * 100.0f);

			_AccDamageLb.text = CapDbMgr.GetCap("acc_damage_and_percent", raiderCvData._accDamage, per);
		}
		else{
			_AccDamageLb.text = CapDbMgr.GetCap("acc_damage", raiderCvData._accDamage);
		}

		_AttackCountLb.text = CapDbMgr.GetCap("attack_count", raiderCvData._attackCount);

		// The loop runs over the card sprites, so the reward goals and colour arrays are indexed
		// in step and must be at least as long. A goal of 0 greys out the card.
		for(int i=0; i<_RewardKaizinCards.Length; i++){
			var rewardKaizinCard = _RewardKaizinCards[i];
			if(raiderCvData._rewardGoals[i] == 0){
				rewardKaizinCard.color = _DeactivateColor;
			}
			else{
				rewardKaizinCard.color = _RewardKaizinCardColors[i];
			}
		}
	}

	public void OnClick()
	{
		ClientViewFunc.ActivateFriendInfoPopUpUiByMsg(_raiderCvData._playerId);
	}
}
