/*
 * Draws one daily quest row from a DailyQuestStatus passed straight to ActivateAndUpdateUi. It
 * remembers the owner and quest id so the accept tap can be sent by name to the owner's
 * HandleClickAcceptCb. Init must run first to bind the reward icon controllers.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyQuestContentsUiCtrl : UiCtrl {
	
	public UILabel		_descLb;
	public UILabel		_countLb;
	public GameObject	_acceptBt;
	public GameObject	_clearSp;
	
	public PrefabSlot[] _RewardIconsUiPsList;
	
	int		_questId;
	
	UiCtrl					_ownerUiCtrl;
	
	List<RewardIconsUiCtrl>	_rewardIconsUiCtrlList = new List<RewardIconsUiCtrl>();
	
	public override void Init(IUiInitData initData = null) {
		base.Init(initData);
		
		_rewardIconsUiCtrlList.Clear();
		
		for (int i = 0; i < _RewardIconsUiPsList.Length; ++i)
		{
			RewardIconsUiCtrl	rewardIconsUiCtrl = _RewardIconsUiPsList[i]._go.GetComponent<RewardIconsUiCtrl>();
			rewardIconsUiCtrl.Init();
			_rewardIconsUiCtrlList.Add(rewardIconsUiCtrl);
		}
	}
	
	public void ActivateAndUpdateUi(UiCtrl ownerUiCtrl, int questId, Entity.DailyQuestStatus dailyQuestStat) {
		Activate();
		
		_ownerUiCtrl = ownerUiCtrl;
		
		_questId = questId;
		
		_descLb.text = dailyQuestStat.caption;
		_countLb.text = CapDbMgr.GetCap("string_slash_string_no_space", dailyQuestStat.doneCnt, dailyQuestStat.goalCnt);
		
		for (int i = 0; i < _rewardIconsUiCtrlList.Count; ++i) {
			RewardIconsUiCtrl	rewardIconsUiCtrl = _rewardIconsUiCtrlList[i];
			
			// Reward slot i mirrors rewards[i], and a null entry hides the slot.
			Entity.RewardQuantity	rewardQuantity = dailyQuestStat.rewards[i];
			if (rewardQuantity == null) {
				rewardIconsUiCtrl.Deactivate();
			}
			else {
				rewardIconsUiCtrl.ActivateAndUpdateUi(rewardQuantity);
			}
		}
		
		if (_clearSp != null) {
			_clearSp.SetActive(false);
		}
		
		// Both markers are hidden first, so a reused row does not keep the previous quest's
		// markers. State 1 then shows accept and state 2 shows the clear sprite, which may be
		// unassigned.
		_acceptBt.SetActive(false);
		
		if (dailyQuestStat.state == 1) { 
			_acceptBt.SetActive(true);
		}
		else if (dailyQuestStat.state == 2) {
			if (_clearSp != null) {
				_clearSp.SetActive(true);
			}
		}
	}
	
	public void ClickAcceptBtCb() {
		_ownerUiCtrl.SendMessage("HandleClickAcceptCb", _questId);
	}
}
