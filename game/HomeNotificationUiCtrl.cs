/*
 * Drives the home screen's notification icons and keeps one count per icon in a dictionary keyed
 * by icon control. Init initializes each listed icon, links it back to this controller, seeds its
 * count at zero, requests the initial info and hooks message-data updates. Responses and events
 * write counts into the dictionary and usually refresh the badge at once. UpdateUi redraws every
 * icon from the stored counts, sets up the aide portrait effect and asks for the activity item
 * status. The ticket icon is refreshed after each message-data update.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomeNotificationUiCtrl : UiCtrl
{
	/// <summary>
	/// Each entry is initialized and used as a dictionary key in Init, so entries must be non-null
	/// then, and a control listed twice makes Dictionary.Add throw.
	/// </summary>
	public HomeNotificationIconUiCtrl[] _notificationIconList;
	public ActivityItemNotificationIconUiCtrl _activityItemUi;
	public Ticket_NotificationIconUiCtrl _TicketNotificationIconUiCtrl;

	private HomeNotificationUiInitData _initData;
	/// <summary>
	/// Last count received per icon; UpdateUi reads it back, so a count stored without a badge
	/// refresh still shows on the next UpdateUi.
	/// </summary>
	private Dictionary<HomeNotificationIconUiCtrl, int> _notifiCountInfoList;

	public override void Init(IUiInitData initData = null)
	{
		base.Init(initData);

		// Null when init data of another type is passed; the aide branch of UpdateUi, GetLeaderId
		// and UpdateGiftsCntEvent all read fields from it.
		_initData = initData as HomeNotificationUiInitData;
		_notifiCountInfoList = new Dictionary<HomeNotificationIconUiCtrl, int>();
		foreach (HomeNotificationIconUiCtrl homeNotificationCtrl in _notificationIconList) {
			homeNotificationCtrl.Init();
			homeNotificationCtrl._homeNotificationUiCtrl = this;
			_notifiCountInfoList.Add(homeNotificationCtrl, 0);
		}

		// 업데이트 정보 요청
		ClCvEventMgr.SendReqGetInfoEvent_HomeNotificationUi(
			new ClCvEventMgr.ReqGetInfoEvent_HomeNotificationUiEventArgs(),
			new EventHandlerWithArgs(HandleResGetInfoEvent_HomeNotificationUi));

		// Assignment replaces any handler held in this event slot rather than adding to it.
		CvEventMgr.HandleUpdateMsgDataEvent = new EventHandlerWithArgs(HandleUpdateMsgDataEvent);

		_TicketNotificationIconUiCtrl.Init();
	}
	
	protected override void InitEventHandler()
	{
		base.InitEventHandler();
		// Set here and cleared to null on uninit, so the slot holds one handler at a time.
		CvEventMgr.HandleUpdateHomeNotificationUnreadCount = 
			new EventHandlerWithArgs(HandleUpdateHomeNotificationUnreadCount);
	}
	
	protected override void UninitEventHandler()
	{
		base.UninitEventHandler();
		CvEventMgr.HandleUpdateHomeNotificationUnreadCount = null;
	}
	
	private void HandleUpdateHomeNotificationUnreadCount(System.EventArgs eventArgs)
	{
		CvEventMgr.UpdateHomeNotificationUnreadCountArgs recvData
			= eventArgs as CvEventMgr.UpdateHomeNotificationUnreadCountArgs;
		
		foreach (HomeNotificationIconUiCtrl homeNotificationCtrl in _notificationIconList) {
			// Exact type comparison: only icons whose runtime type is Raid_NotificationIconUiCtrl
			// match, not subclasses.
			if (homeNotificationCtrl.GetType()
				== typeof(Raid_NotificationIconUiCtrl)) {
				// The count is stored even when zero; the icon is shown and redrawn only if it has
				// a count and is inactive. E.g. count 2 on an inactive raid icon activates it with
				// badge 2, while on an active one the badge waits for UpdateUi.
				_notifiCountInfoList[homeNotificationCtrl] = recvData._unreadRaidCount;
				if (recvData._unreadRaidCount > 0 &&
				    homeNotificationCtrl.IsActive() == false) {
					NGUITools.SetActive(homeNotificationCtrl.gameObject, true);
					homeNotificationCtrl.UpdateUi(recvData._unreadRaidCount);
				}
			}
		}
	}
	
	public void UpdateUi()
	{
		foreach (HomeNotificationIconUiCtrl homeNotificationCtrl in _notificationIconList) {
			// The indexer throws for an icon that was not registered in Init.
			homeNotificationCtrl.UpdateUi(_notifiCountInfoList[homeNotificationCtrl]);

			// aide일 경우 portrait sfx로 표시
			if (homeNotificationCtrl.GetType() == typeof(Aide_NotificationIconUiCtrl)) {
				Aide_NotificationIconUiCtrl aideCtrl = homeNotificationCtrl as Aide_NotificationIconUiCtrl;
				// Hides the badge the previous call may have shown, so the aide count is not
				// displayed as a number.
				aideCtrl._countLb.enabled = false;
				aideCtrl._countBgSp.enabled = false;
				// The leader id from the init data leads to the leader's aide entry and then to
				// its portrait effect prefab name.
				LeaderDbData leaderDbData 
					= LeaderDbMgr.Instance.GetLeaderDbData(_initData._leaderDataCv._leaderId);
				AideDbData aideDbData = AideDbMgr.Instance.GetAideDataDb(leaderDbData.aideDbId);
				string portraitSfxPrefabName = SfxDbMgr.GetSfxPrefabName(aideDbData.portraitSfxId);
				var sfxUiCtrlResource = RbResources.Instance.Load(portraitSfxPrefabName, typeof(GameObject));
				GameObject loadedSfxUiCtrl = sfxUiCtrlResource as GameObject;
				// Instantiated at the origin with the prefab's own rotation, then parented under
				// the portrait effect holder and moved to its local origin.
				var sfxUi = Instantiate(sfxUiCtrlResource, new Vector3(0f, 0f, 0f), 
				                        loadedSfxUiCtrl.transform.localRotation) as GameObject;
				sfxUi.transform.parent = aideCtrl._aidePortraitSfx.transform;
				sfxUi.transform.localPosition = new Vector3(0f, 0f, 0f);
				continue;
			} else if (homeNotificationCtrl._type == HomeNotificationType.DailyQuest) {
				continue;
			}
		}

		// The callback shows the activity item UI with the returned status when active and hides
		// it otherwise.
		ClCvEventMgr.SendReqItemActivityStatusEvent(null, 
		                                            (eventArgs) => {
			ClCvEventMgr.ResItemActivityStatusEventArgs recvData
				= eventArgs as ClCvEventMgr.ResItemActivityStatusEventArgs;
			if (recvData._isActive) {
				NGUITools.SetActive(_activityItemUi.gameObject, true);
				_activityItemUi.UpdateUi(recvData._itemActivityStatus);
			} else {
				NGUITools.SetActive(_activityItemUi.gameObject, false);
			}
			return;
		});
	}

	public int GetLeaderId()
	{
		return _initData._leaderDataCv._leaderId;
	}

	/// <summary>
	/// Stores the free gacha count as the aide icon's count only; nothing is redrawn until
	/// UpdateUi, which then hides that icon's badge.
	/// </summary>
	private void HandleResGetInfoEvent_HomeNotificationUi(System.EventArgs eventArgs)
	{
		int freeGachaCount = 0;

		ClCvEventMgr.ResGetInfoEvent_HomeNotificationUiEventArgs recvData = eventArgs as ClCvEventMgr.ResGetInfoEvent_HomeNotificationUiEventArgs;
		freeGachaCount = recvData._freeGachaCount;

		foreach (HomeNotificationIconUiCtrl homeNotificationCtrl in _notificationIconList) {
			if (homeNotificationCtrl.GetType()
					== typeof(Aide_NotificationIconUiCtrl)) {
					_notifiCountInfoList[homeNotificationCtrl] = freeGachaCount;
			}
		}
	}

	// msgs.
	private void HandleUpdateMsgDataEvent(System.EventArgs eventArgs)
	{
		// Message, present and daily quest icons are updated from this event; null entries and
		// other types are skipped.
		CvEventMgr.UpdateMsgDataEventArgs recvData = eventArgs as CvEventMgr.UpdateMsgDataEventArgs;

		int msgCount = recvData._unreadMsgCount;
		foreach (HomeNotificationIconUiCtrl notificationIconCtrl in _notificationIconList) {
			if(notificationIconCtrl != null 
			   && notificationIconCtrl._type == HomeNotificationType.Message)
			{
				UpdateMsgCntEvent(notificationIconCtrl, msgCount);
			}
			else if(notificationIconCtrl != null
			        && notificationIconCtrl._type == HomeNotificationType.Present)
			{
				UpdateGiftsCntEvent(notificationIconCtrl, recvData._giftsCount, recvData._eventGiftsCount);
			}
			// quest.
			else if(notificationIconCtrl != null
			        && notificationIconCtrl._type == HomeNotificationType.DailyQuest)
			{
				// The badge sums the enabled sources: daily 2, event 1 and achieve 3 with both
				// features on gives 6; with only event quests on, 3.
				int dailyQuestRewardCnt= recvData._dailyQuestRewardCnt;
				bool bEventQuestValidated = ClCvCommonInterface.Instance._clCtrl.IsHaveEventQuest();
				if(bEventQuestValidated == true)
				{
					dailyQuestRewardCnt += recvData._eventQuestRewardCnt;
				}
				
				bool bAchieveQuestValidated = ClientConstDataMgr.Instance._isAchieveQuestContentsActive;
				if(bAchieveQuestValidated == true)
				{
					dailyQuestRewardCnt	+= recvData._achieveQuestRewardCnt;
				}

				ActivateNotificationIcon(notificationIconCtrl, dailyQuestRewardCnt);
			}
		} 
		
		// The ticket icon is refreshed after every message-data event, whatever the counts.
		UpdateTicketIcon();
	}

	private void UpdateMsgCntEvent(HomeNotificationIconUiCtrl iconUiCtrl, int msgCount)
	{
		// A zero count changes nothing, leaving the previous stored count and badge in place.
		if (msgCount > 0) {
			ActivateNotificationIcon(iconUiCtrl, msgCount);
			GetSceneEventUiCtrl().NotifyCommunityUpdate(msgCount, 0);
		}
	}

	private void UpdateGiftsCntEvent(HomeNotificationIconUiCtrl iconUiCtrl, int giftsCount, int eventGiftsCount)
	{
		if (giftsCount > 0) {
			ActivateNotificationIcon(iconUiCtrl, giftsCount);
			// During a scene event the badge is still updated, but the aide notice and community
			// notification are skipped.
			if (ClCvCommonInterface._sceneEvtUiCtrl.IsDoingSceneEvent(false) == true) {
				return;
			}
			// Event gifts also raise an aide notice through the home UI taken from the init data.
			if (eventGiftsCount > 0) {
				AideNoticeUiData	aideNoticeUiData	= new AideNoticeUiData(false, false, true, false);
				_initData._homeUiCtrl.ActivateAideNoticeMsg( aideNoticeUiData );
			}
			GetSceneEventUiCtrl().NotifyCommunityUpdate(0, giftsCount);
		}
	}

	private void UpdateTicketIcon()
	{
		_TicketNotificationIconUiCtrl.UpdateUi();
	}

	/// <summary>
	/// Updates only the first non-null icon of the given type and stores its count; with no icon of
	/// that type nothing changes.
	/// </summary>
	public void ActivateNotificationIcon(HomeNotificationType notificationType, int notiCount)
	{
		foreach (HomeNotificationIconUiCtrl homeNotificationCtrl in _notificationIconList) {
			if (homeNotificationCtrl != null && homeNotificationCtrl._type == notificationType) {
				_notifiCountInfoList[homeNotificationCtrl] = notiCount;
				homeNotificationCtrl.UpdateUi(notiCount);
				break;
			}
		}
	}

	private void ActivateNotificationIcon(HomeNotificationIconUiCtrl iconUiCtrl, int notiCount)
	{
		// Assigning through the indexer adds the icon as a key if it was missing.
		_notifiCountInfoList[iconUiCtrl] = notiCount;
		iconUiCtrl.UpdateUi(notiCount);
	}
}
