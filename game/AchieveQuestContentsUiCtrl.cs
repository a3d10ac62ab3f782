/*
 * Renders one achievement row. Init binds the reward icon controllers from the prefab slots and
 * keeps the init data. ActivateAndUpdateUi then fills the caption, the done/goal count, the reward
 * icons and the accept button from that data. A tap on accept is passed by name to the owner
 * controller with the achievement id, so Init with an AchieveQuestContentsUiInitData must run
 * before either of the other calls.
 */
using System.Collections.Generic;

public class AchieveQuestContentsUiCtrl : UiCtrl {
	
	public UILabel	_descLb;
	public UILabel	_countLb;
	public UnityEngine.GameObject	_acceptBt;
	
	public PrefabSlot[] _RewardIconsUiPsList;
	
	AchieveQuestContentsUiInitData	_initData;
	
	List<RewardIconsUiCtrl>			_rewardIconsUiCtrlList = new List<RewardIconsUiCtrl>();
	
	public override void Init(IUiInitData initData = null) {
		base.Init(initData);
		
		_initData = initData as AchieveQuestContentsUiInitData;
		
		_rewardIconsUiCtrlList.Clear();
		
		for (int i = 0; i < _RewardIconsUiPsList.Length; ++i)
		{
			RewardIconsUiCtrl	rewardIconsUiCtrl = _RewardIconsUiPsList[i]._go.GetComponent<RewardIconsUiCtrl>();
			rewardIconsUiCtrl.Init();
			_rewardIconsUiCtrlList.Add(rewardIconsUiCtrl);
		}
		
	}
	
	public void ActivateAndUpdateUi() {
		Activate();
		
		_descLb.text = _initData._achievementStatus.caption;
		_countLb.text = CapDbMgr.GetCap("string_slash_string_no_space", _initData._achievementStatus.doneCnt, _initData._achievementStatus.goalCnt);
		
		for (int i = 0; i < _rewardIconsUiCtrlList.Count; ++i) {
			RewardIconsUiCtrl	rewardIconsUiCtrl = _rewardIconsUiCtrlList[i];
			
			// Reward slot i shows rewards[i], and a null entry hides that slot.
			Entity.RewardQuantity	rewardQuantity = _initData._achievementStatus.rewards[i];
			if (rewardQuantity == null) {
				rewardIconsUiCtrl.Deactivate();
			}
			else {
				rewardIconsUiCtrl.ActivateAndUpdateUi(rewardQuantity);
			}
		}
		
		// State 1 shows the accept button and state 0 hides it; any other state leaves the button
		// as it was.
		if (_initData._achievementStatus.state == 1) {	
			_acceptBt.SetActive(true);
		}
		else if (_initData._achievementStatus.state == 0){
			_acceptBt.SetActive(false);
		}
	}
	
	public void ClickAcceptBtCb() {
		_initData._ownerUiCtrl.SendMessage("HandleClickAcceptCb", _initData._achievementStatus.id);
	}
}
