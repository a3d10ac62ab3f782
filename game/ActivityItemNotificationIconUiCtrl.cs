/*
 * Shows how many item activity stacks are in effect and opens a buff popup on click. UpdateUi
 * keeps the status object so OnClick can pass that same object to the queued popup.
 */
using UnityEngine;
using JsonFx.Json;

public class ActivityItemNotificationIconUiCtrl : UiCtrl
{
	public GameObject			 _countUi;
	public UILabel				 _countLb;
	
	private Entity.ItemActivityStatus	_itemActivityStatus;
	
	public void UpdateUi(Entity.ItemActivityStatus itemActivityStatus)
	{
		_itemActivityStatus = itemActivityStatus;
		
		// Counts stacks, not items: mission stacks with cnt {2, 0} and a battle stack with cnt {1}
		// give 2.
		int count = 0;
		foreach(Entity.ItemActivityStack itemDrinkMission in _itemActivityStatus.missionDrinks)
		{
			if(itemDrinkMission.cnt > 0)
			{
				count++;
			}
		}
		
		foreach(Entity.ItemActivityStack itemDrinkBattle in _itemActivityStatus.battleDrinks)
		{
			if(itemDrinkBattle.cnt > 0)
			{
				count++;
			}
		}
		
		_countLb.text = count.ToString();
	}
	
	// UI クリック反応ハンドラ
	private void OnClick()
	{
		PopUpUiData data = new NormalItemBuffPopUpUiData(_itemActivityStatus);
		CvEventMgr.SendActivateQueuedPopUpUiEvent(new CvEventMgr.ActivateQueuedPopUpUiEventArgs(data, null));
	}
}
