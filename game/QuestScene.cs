/*
 * Handles the quest requests from the client view for daily, event and achievement quests, each as
 * a status fetch and a reward claim. InitHandler assigns the six handlers onto ClCvEventMgr. Each
 * handler builds a player-scoped URI, posts it, and in the Post callback deserializes
 * res.recvString with JsonFx's JsonReader before sending the matching response event. Reward
 * claims also apply the result's uc changes through _clientLogic first. Event quest responses
 * carry an extra start index taken from the all-clear flag.
 */
using UnityEngine;
using System;
using static Entity;
using JsonFx.Json;

/// <summary>
/// Maps the client-view quest requests to server POSTs under the player's id and sends the parsed
/// results back as response events.
/// </summary>
public class QuestScene : Scene
{		
	/// <summary>
	/// Only passes the client logic and this scene's id to the base; the quest handlers are wired
	/// later in InitHandler.
	/// </summary>
	public QuestScene(ClientLogic clientLogic)
		: base(clientLogic, SceneId.QuestScene)
	{
	}

	public override void Init()
	{
		base.Init();
	}
	
	/// <summary>
	/// These handlers only take effect after registration here. Before that, quest requests from
	/// the UI have nothing to answer them.
	/// </summary>
	public override void InitHandler()
	{
		// Runs the base registrations before the quest handlers are assigned.
		base.InitHandler();
		
		// Each assignment replaces whatever handler that slot held, so the last scene to assign a
		// slot answers those requests.
		ClCvEventMgr.HandleReqGetDailyQuestStatusEvent = HandleReqGetDailyQuestStatusEvent;
		ClCvEventMgr.HandleReqAcceptDailyQuestRewardEvent = HandleReqAcceptDailyQuestRewardEvent;
		
		ClCvEventMgr.HandleReqGetEventQuestStatusEvent = HandleReqGetEventQuestStatusEvent;
		ClCvEventMgr.HandleReqAcceptEventQuestRewardEvent = HandleReqAcceptEventQuestRewardEvent;
		
		ClCvEventMgr.HandleReqGetAchieveQuestStatusEvent = HandleReqGetAchieveQuestStatusEvent;
		ClCvEventMgr.HandleReqAcceptAchieveQuestRewardEvent = HandleReqAcceptAchieveQuestRewardEvent;		
	}
	
	void HandleReqGetDailyQuestStatusEvent(EventArgs eventArgs)
	{
		// The status request sends no body; the player id in the path is all that identifies it.
		ClientResource.Post(
			ClientResource.GetUri("/players/{0}/getDailyQuestStatus", 
			_clientLogic._accountClData._playerId),
			(Response res) =>
		{
			Entity.DailyQuestStatus[] dailyQuests =
				JsonReader.Deserialize<Entity.DailyQuestStatus[]>(res.recvString);
						
			ClCvEventMgr.SendResGetDailyQuestStatusEvent(
				new ClCvEventMgr.ResGetDailyQuestStatusEventArgs(dailyQuests));			
		});
	}
	
	void HandleReqAcceptDailyQuestRewardEvent(EventArgs eventArgs)
	{
		// The event must carry ReqAcceptDailyQuestRewardEventArgs; with any other type the cast
		// yields null and reading _questId throws.
		ClCvEventMgr.ReqAcceptDailyQuestRewardEventArgs args = eventArgs as ClCvEventMgr.ReqAcceptDailyQuestRewardEventArgs;
		
		Entity.DailyQuestRewardsParam reqData = new Entity.DailyQuestRewardsParam();
		// The id is forwarded unchanged, so the top reward's id 0 reaches the server as 0.
		reqData.questId = args._questId;
		
		ClientResource.Post(
			ClientResource.GetUri("/players/{0}/getDailyQuestRewards", 
			_clientLogic._accountClData._playerId), reqData,
			(Response res) =>
		{
			Entity.DailyQuestRewardsResult rewardsRes =
				JsonReader.Deserialize<Entity.DailyQuestRewardsResult>(res.recvString);
			
			// Applies the reward's changes to client state before the UI is told to refresh.
			_clientLogic.UpdateUnifiedChanged(rewardsRes.uc);
						
			ClCvEventMgr.SendResAcceptDailyQuestRewardEvent(
				new ClCvEventMgr.ResAcceptDailyQuestRewardEventArgs(rewardsRes.statuses));			
		});
	}
	
	void HandleReqGetEventQuestStatusEvent(EventArgs eventArgs)
	{
		// The event endpoint is read into the same DailyQuestStatus array as the daily list, which
		// lets both screens share the paged list control.
		ClientResource.Post(
			ClientResource.GetUri("/players/{0}/getDailyQuestEventStatus", 
			_clientLogic._accountClData._playerId),
			(Response res) =>
		{			
			// The start index is computed when the response arrives, from the all-clear flag at
			// that moment.
			int startIndex = CheckEventQuestDataIndex();
			Entity.DailyQuestStatus[] dailyQuests =
				JsonReader.Deserialize<Entity.DailyQuestStatus[]>(res.recvString);
									
			ClCvEventMgr.SendResGetEventQuestStatusEvent(
				new ClCvEventMgr.ResGetEventQuestStatusEventArgs(
					dailyQuests,
					startIndex));			
		});
	}
	
	void HandleReqAcceptEventQuestRewardEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ReqAcceptEventQuestRewardEventArgs args = eventArgs as ClCvEventMgr.ReqAcceptEventQuestRewardEventArgs;
		
		Entity.DailyQuestRewardsParam reqData = new Entity.DailyQuestRewardsParam();
		reqData.questId = args._questId;
		
		ClientResource.Post(
			ClientResource.GetUri("/players/{0}/getDailyQuestEventRewards", 
			_clientLogic._accountClData._playerId), reqData,
			(Response res) =>
		{ 
			// Taken again for each claim, so the refreshed list uses the offset that matches the
			// flag when this response arrives.
			int startIndex = CheckEventQuestDataIndex();   

			Entity.DailyQuestRewardsResult rewardsRes =
				JsonReader.Deserialize<Entity.DailyQuestRewardsResult>(res.recvString);
			
			_clientLogic.UpdateUnifiedChanged(rewardsRes.uc);
						
			ClCvEventMgr.SendResAcceptEventQuestRewardEvent(
				new ClCvEventMgr.ResAcceptEventQuestRewardEventArgs(rewardsRes.statuses, startIndex));			
		});		
	}
	
	/// <summary>
	/// Returns 1 when the all-clear flag is 0, and 0 for any other value.
	/// </summary>
	int CheckEventQuestDataIndex()
	{
		// The -1 is overwritten on both branches and is never returned.
		int index = -1;
		// 0 : 진행
		// 1 : 보상확인 
		int clear = ClCvCommonInterface.Instance._clCtrl.GetEventQuestUseAllClear();
		// With the flag at 0, index 1 makes the first quest display as 1; with the flag at 1,
		// index 0 makes it display as 0.
		if(clear == 0)
		{
			index = 1;
		}
		else
		{
			index = 0;
		}
		
		return index;
	}
	
	void HandleReqGetAchieveQuestStatusEvent(EventArgs eventArgs)
	{		
		ClientResource.Post(
			ClientResource.GetUri("/players/{0}/getAchievementStatus", 
			_clientLogic._accountClData._playerId),
			(Response res) =>
		{
			// Achievements come back as AchievementStatus, a different type from the daily and
			// event statuses.
			Entity.AchievementStatus[] dailyQuests =
				JsonReader.Deserialize<Entity.AchievementStatus[]>(res.recvString);
						
			ClCvEventMgr.SendResGetAchieveQuestStatusEvent(
				new ClCvEventMgr.ResGetAchieveQuestStatusEventArgs(dailyQuests));			
		});
	}
	
	void HandleReqAcceptAchieveQuestRewardEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ReqAcceptAchieveQuestRewardEventArgs args = eventArgs as ClCvEventMgr.ReqAcceptAchieveQuestRewardEventArgs;
		
		Entity.AchievementRewardsParam reqData = new Entity.AchievementRewardsParam();
		// Achievement claims are keyed by achieveId rather than a quest id.
		reqData.achieveId = args._achieveId;
		
		ClientResource.Post(
			ClientResource.GetUri("/players/{0}/getAchievementRewards", 
			_clientLogic._accountClData._playerId), reqData,
			(Response res) =>
		{
			Entity.AchievementRewardsResult rewardsRes =
				JsonReader.Deserialize<Entity.AchievementRewardsResult>(res.recvString);
			
			// As with the other claims, client state is updated before the response event lets the
			// UI refresh.
			_clientLogic.UpdateUnifiedChanged(rewardsRes.uc);
						
			ClCvEventMgr.SendResAcceptAchieveQuestRewardEvent(
				new ClCvEventMgr.ResAcceptAchieveQuestRewardEventArgs(rewardsRes.statuses));			
		});
	}
}
