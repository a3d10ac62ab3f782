/*
 * Handles the community screen's requests from the view. Each handler either answers at once from
 * client state, or posts to a per-player server path. When the response arrives, it deserializes
 * the JSON with JsonReader, updates ClientLogic's managers and player, and sends a matching
 * response event through ClCvEventMgr. The only state kept here is the message cache. It is
 * rebuilt by the unified message fetch, trimmed when the server reports removed messages, and its
 * count is reported with the friend list. Gift acceptance funnels the server's reported changes
 * through one routine that updates player values and item, costume and agit managers.
 */
#region Use

using System;
using System.Collections.Generic;
using JsonFx.Json;

#endregion

public class CommunityScene : Scene
{
	public CommunityScene(ClientLogic clientLogic) : base(clientLogic, SceneId.CommunityScene)
	{
		// nop
	}

	public override void Init()
	{
		base.Init();
	}

	/// <summary>
	/// Must run before the view raises any of these requests, because it connects each ClCvEventMgr
	/// slot to a method here. The befriend-request slot HandleReqRequireFriendEvent is bound to
	/// HandleReqRequestFriendEvent, whose name differs from the slot's.
	/// </summary>
	public override void InitHandler()
	{
		base.InitHandler();

		ClCvEventMgr.HandleReqLiveEventDataListEvent = HandleReqLiveEventDataListEvent;
		ClCvEventMgr.HandleReqItemActivityStatusEvent = HandleReqItemActivityStatusEvent;
		ClCvEventMgr.HandleReqAcceptAllGiftsEvent = HandleReqAcceptAllGiftsEvent;
		ClCvEventMgr.HandleReqAcceptGiftEvent = HandleReqAcceptGiftEvent;
		ClCvEventMgr.HandleReqGetGiftsEvent = HandleReqGetGiftsEvent;
		ClCvEventMgr.HandleReqAgitStatusEvent = HandleReqAgitStatusEvent;
		ClCvEventMgr.HandleReqMsgDataEvent = HandleReqMsgDataEvent;
		ClCvEventMgr.HandleReqMyFriendDataEvent = HandleReqMyFriendDataEvent;
		ClCvEventMgr.HandleReqFindFriendEvent = HandleReqFindFriendEvent;
		ClCvEventMgr.HandleReqFriendDataEvent = HandleReqFriendDataEvent;
		ClCvEventMgr.HandleReqRequireFriendEvent = HandleReqRequestFriendEvent;
		ClCvEventMgr.HandleReqDeleteFriendEvent = HandleReqDeleteFriendEvent;
		ClCvEventMgr.HandleSendCommentEvent = HandleSendCommentEvent;
		ClCvEventMgr.HandleDeleteMsgEvent = HandleDeleteMsgEvent;
		ClCvEventMgr.HandleReqAcceptReqFriendEvent = HandleReqAcceptReqFriendEvent;
		ClCvEventMgr.HandleReqCommentDataEvent = HandleReqCommentDataEvent;
		ClCvEventMgr.HandleReqDnaPvpLogEvent = HandleReqDnaPvpLogEvent;
		ClCvEventMgr.HandleDeleteAllMsgEvent = HandleDeleteAllMsgEvent;
	}

	private static OnRecvCallback _onHandleGetUnifiedGiftBoxWaiting;
	private static OnRecvCallback _onHandleReqAcceptGiftCallback;
	private static OnRecvCallback _onHandleAcceptAllGiftsCallback;

	#region Privates

	/// <summary>
	/// Messages shown in the message box. HandleGetUnifiedMsg rebuilds it from scratch, and
	/// DeleteMsg and the delete-all callback trim it. Its Count is sent as the message number in
	/// the friend list response.
	/// </summary>
	private List<MsgCvData> _msgCvDataList = new List<MsgCvData>();

	/// <summary>
	/// For each id in the server's removedMsgs, drops the first cached message with that id. Ids
	/// not in the cache are skipped, and a null removedMsgs leaves the cache untouched. Example:
	/// cache ids 5, 7, 9 with removedMsgs 7, 8 leaves 5, 9.
	/// </summary>
	private void DeleteMsg(Entity.UnifiedChanged uc)
	{
		if (uc.removedMsgs == null)
		{
			return;
		}
		
		foreach (long removedMsgId in uc.removedMsgs)
		{
			int index = this._msgCvDataList.FindIndex(delegate (MsgCvData msgCvData) { return msgCvData._msgId == removedMsgId; });
			if (index != -1)
			{
				this._msgCvDataList.RemoveAt(index);
			}
		}
	}
	#endregion

	#region HandleAgitStatus
	/// <summary>
	/// Fetches the agit status and hands it to ClientLogic before notifying the view, so client
	/// state is already updated when the view's listener runs.
	/// </summary>
	public void HandleReqAgitStatusEvent(EventArgs args)
	{
		long playerId = this._clientLogic._accountClData._playerId;
		var uri = ClientResource.GetUri("/players/{0}/agitStatus/get", playerId);
		ClientResource.Post(uri
			, (Response res) =>
			{
				Entity.AgitStatus agitStatus = JsonReader.Deserialize<Entity.AgitStatus>(res.recvString);
				this._clientLogic.HandleAgitStatus(agitStatus);
				ClCvEventMgr.SendResAgitStatusEvent(new ClCvEventMgr.ResAgitStatusEventArgs(agitStatus));
			});
	}

	#endregion

	#region HandleGiftBox

	/// <summary>
	/// Only starts the fetch; the message cache is rebuilt in HandleGetUnifiedMsg once the response
	/// arrives.
	/// </summary>
	public void HandleReqMsgDataEvent(EventArgs args)
	{
		long playerId = this._clientLogic._accountClData._playerId;
		var uri = ClientResource.GetUri("/players/{0}/unifiedMsg/get", playerId);
		ClientResource.Post(uri, HandleGetUnifiedMsg);
	}
	
	/// <summary>
	/// Rebuilds the cache in a fixed order: befriend requests, then comments, then strike logs, so
	/// the view receives them grouped by kind in that order.
	/// </summary>
	private void HandleGetUnifiedMsg(Response res)
	{
		Entity.UnifiedMsg unifiedMsg = JsonReader.Deserialize<Entity.UnifiedMsg>(res.recvString);
		
		// Cleared first so that a repeated fetch replaces the previous contents instead of
		// appending duplicates.
		this._msgCvDataList.Clear();
		
		// befriend to FriendData
		foreach (Entity.BefriendMsg befrindMsg in unifiedMsg.befriendMsgs)
		{
			FriendCvData friend = new FriendCvData(MsgType.ReqFriend, befrindMsg);
			
			this._msgCvDataList.Add(friend);
		}
		
		// comment to CommentData
		foreach (Entity.CommentMsg commentMsg in unifiedMsg.commentMsgs)
		{
			CommentCvData commentBox = new CommentCvData(commentMsg);
			
			this._msgCvDataList.Add(commentBox);
		}
		
		// strikelog to BattleResult
		foreach (Entity.StrikeLogMsg strikeMsg in unifiedMsg.strikeLogMsgs)
		{
			// The strike log carries an item definition id and a piece number. These map to the
			// DNA set id, and then to the DNA code id that BattleResultCvData takes.
			DnaSetDbData dnaSetDbData = DnaSetDbMgr.Instance.GetDnaSetDbDataByItemDefId(strikeMsg.cardId);
			int dnaCodeDbId = DnaCodeDbMgr.Instance.GetDnaCodeDbId(dnaSetDbData.id, strikeMsg.pieceNo);
			// Only 1 means the trap was used; 0 or any other value gives false.
			bool trapUsed = strikeMsg.trapUsed == 1;

			BattleResultCvData result = new BattleResultCvData(strikeMsg.id, strikeMsg.time,
															   strikeMsg.oppyId, strikeMsg.oppyLv, strikeMsg.oppyKaizin, strikeMsg.oppyCostume, 
															   strikeMsg.oppyName, strikeMsg.type, dnaSetDbData.id, dnaCodeDbId, strikeMsg.rank,
															   strikeMsg.money, strikeMsg.honor, trapUsed, strikeMsg.oppyAgit, strikeMsg.oppyCountryCode);
			
			this._msgCvDataList.Add(result);

		}

		ClCvEventMgr.SendResMsgDataEvent(new ClCvEventMgr.ResMsgDataEventArgs(this._msgCvDataList));	
	}

	/// <summary>
	/// Fetches the gift boxes and wraps each one in a GiftCvData with the player's current leader
	/// id, keeping the server's order.
	/// </summary>
	public void HandleReqGetGiftsEvent(EventArgs args)
	{
		long playerId = this._clientLogic._accountClData._playerId;
		var uri = ClientResource.GetUri("/players/{0}/gifts/get", playerId);
		
		ClientResource.Post(uri, (Response res) =>
		{
			Entity.GiftBox[] unifiedGiftBoxes = JsonReader.Deserialize<Entity.GiftBox[]>(res.recvString);

			List<GiftCvData> giftBoxes = new List<GiftCvData>();
			
			foreach (Entity.GiftBox unifiedGiftBox in unifiedGiftBoxes)
			{
				GiftCvData giftCvData = new GiftCvData(unifiedGiftBox, this._clientLogic._player._leaderId);
				giftBoxes.Add(giftCvData);
			}

			ClCvEventMgr.SendResGetGiftsEvent(new ClCvEventMgr.ResGetGiftsEventArgs(giftBoxes));
		});
	}

	/// <summary>
	/// Accepts one gift, named by id in the path, with no request body. Client state is updated
	/// from the returned changes before the view learns which gifts were removed and which errors
	/// occurred. The card album is updated last, and only when the response includes it.
	/// </summary>
	public void HandleReqAcceptGiftEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ReqAcceptGiftEventArgs e = eventArgs as ClCvEventMgr.ReqAcceptGiftEventArgs;

		long playerId = this._clientLogic._accountClData._playerId;
		var uri = ClientResource.GetUri("/players/{0}/gifts/{1}/accept", playerId, e._giftId);
		
		ClientResource.Post(uri, null, (Response res) =>
		{
			Entity.UnifiedChanged uc = JsonReader.Deserialize<Entity.UnifiedChanged>(res.recvString);
			this.UpdateUnifiedChangedByAcceptedGift(uc);

			ClCvEventMgr.SendResAcceptGiftEvent(new ClCvEventMgr.ResAcceptGiftEventArgs(uc.removedGifts, uc.errors));
			if (uc.cardAlbum != null)
			{
				this._clientLogic._cardAlbumMgr.UpdateUnifiedChanged(uc.cardAlbum);
			}
		});
	}

	/// <summary>
	/// Follows the single-gift flow for every gift at once, except that card album changes in the
	/// response are not applied here.
	/// </summary>
	public void HandleReqAcceptAllGiftsEvent(EventArgs eventArgs)
	{
		long playerId = this._clientLogic._accountClData._playerId;
		var uri = ClientResource.GetUri("/players/{0}/gifts/acceptAll", playerId);
		
		ClientResource.Post(uri, null, (Response res) =>
		{
			Entity.UnifiedChanged uc = JsonReader.Deserialize<Entity.UnifiedChanged>(res.recvString);
			this.UpdateUnifiedChangedByAcceptedGift(uc);

			ClCvEventMgr.SendResAcceptAllGiftsEvent(new ClCvEventMgr.ResAcceptAllGiftsEventArgs(uc.removedGifts, uc.errors));
		});
	}

	/// <summary>
	/// Applies the changes the server reports after gift acceptance, skipping each part that is
	/// null. Money and exp take the server's now value directly. Only a change in money, exp or
	/// empire point sets the flag, and the top menu is then refreshed once at the end.
	/// </summary>
	private void UpdateUnifiedChangedByAcceptedGift(Entity.UnifiedChanged unifiedChanged)
	{
		bool needTopMenuUpdate = false;

		if (unifiedChanged.money != null && this._clientLogic._player._money != unifiedChanged.money.now)
		{
			this._clientLogic._player._money = unifiedChanged.money.now;
			needTopMenuUpdate = true;
		}

		if (unifiedChanged.exp != null && this._clientLogic._player._exp != unifiedChanged.exp.now)
		{
			this._clientLogic._player._exp = unifiedChanged.exp.now;
			needTopMenuUpdate = true;
		}

		Entity.IntChanged ec = unifiedChanged.ec;
		// The check compares against now, but the update goes through EarnEmpirePoint with the
		// delta rather than assigning now. Example: a stored 100 with ec.now 130 and delta 30
		// calls EarnEmpirePoint(30).
		if (ec != null && this._clientLogic._player._empirePoint != ec.now)
		{
			this._clientLogic._player.EarnEmpirePoint(ec.delta);
			needTopMenuUpdate = true;
		}

		// Called without a null check, passing the three ticket values as received.
		this._clientLogic._player.UpdateGachaTicket(unifiedChanged.gachaTicket, unifiedChanged.racialGachaTicket, unifiedChanged.eventGachaTicket);

		// A conspiracy point change is stored but does not trigger the top menu refresh.
		if (unifiedChanged.conspiracyPnt != null)
		{
			if (this._clientLogic._player._conspiracyPoint != unifiedChanged.conspiracyPnt.now)
			{
				this._clientLogic._player._conspiracyPoint = unifiedChanged.conspiracyPnt.now;
			}
		}

		if (unifiedChanged.costumes != null)
		{
			this._clientLogic._player._costumeMgr.UpdateUnifedChanged(unifiedChanged.costumes, unifiedChanged.costumeExp);
		}

		if (unifiedChanged.agits != null)
		{
			foreach (int agitId in unifiedChanged.agits)
			{
				this._clientLogic._agitMgr.AddAgit(agitId);	
			}
		}

		if (unifiedChanged.createdItems != null)
		{
			if (unifiedChanged.createdItems.kaizinCards != null)
			{
				foreach (Entity.KaizinCard kaizinCard in unifiedChanged.createdItems.kaizinCards)
				{
					this._clientLogic._kaizinCardMgr.AddKaizinCard(kaizinCard);
				}
			}

			if (unifiedChanged.createdItems.partsCards != null)
			{
				foreach (Entity.PartsCard partsCard in unifiedChanged.createdItems.partsCards)
				{
					this._clientLogic._partsCardMgr.AddPartsCard(partsCard);
				}
			}
		}

		if (unifiedChanged.normalItemStacks != null)
		{
			this._clientLogic._normalItemMgr.UpdateNormalItems(unifiedChanged.normalItemStacks, null);
		}

		if (needTopMenuUpdate)
		{
			this._clientLogic.SendUpdateTopMenuDataCvEvent();
		}
	}
	#endregion
	
	#region HandleLiveEvent
	/// <summary>
	/// Answered from the live event manager without any server request.
	/// </summary>
	public void HandleReqLiveEventDataListEvent(EventArgs eventArgs)
	{
		List<LiveEventCvData> eventList = this._clientLogic._liveEventMgr.GetLiveEventDataCvList();
		
		ClCvEventMgr.SendResLiveEventDataListEvent(new ClCvEventMgr.ResLiveEventDataListEvent(eventList));
	}
	#endregion

	#region PossessItem

	/// <summary>
	/// Answered from the normal item manager: whether any buff item is active, plus the per-item
	/// activity status.
	/// </summary>
	public void HandleReqItemActivityStatusEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.SendResItemActivityStatusEvent(new ClCvEventMgr.ResItemActivityStatusEventArgs(
			this._clientLogic._normalItemMgr.IsActiveBuffItems(), this._clientLogic._normalItemMgr.GetItemActivityStatus()));
	}
	#endregion

	#region HandleCommunity
	
	/// <summary>
	/// Fetches the friend list and converts each entry for the view. The raw entries also go to the
	/// friend manager through UpdateRef, so the manager holds the same entries the view shows.
	/// </summary>
	public void HandleReqMyFriendDataEvent(EventArgs eventArgs)
	{
		long playerId = this._clientLogic._accountClData._playerId;
		var uri = ClientResource.GetUri("/players/{0}/friends/get", playerId);
		
		ClientResource.Post(uri, (Response res) =>
		{
			Entity.FriendInfo[] myFriends = JsonReader.Deserialize<Entity.FriendInfo[]>(res.recvString);
			
			List<MsgCvData> friendDataList = new List<MsgCvData>();
			List<Entity.FriendInfo> frindDataListRef = new List<Entity.FriendInfo>();
			foreach (Entity.FriendInfo friendInfo in myFriends)
			{
				FriendCvData friend = new FriendCvData(MsgType.MyFriend, friendInfo);
				
				friendDataList.Add(friend);
				
				frindDataListRef.Add(friendInfo);
			}
			
			this._clientLogic._friendMgr.UpdateRef(frindDataListRef);
			
			// The number of cached messages, which is zero if the message list was never fetched;
			// it is sent with the friend list.
			int msgNum = this._msgCvDataList.Count;
			ClCvEventMgr.SendResMyFriendDataEvent(new ClCvEventMgr.ResMyFriendDataEventArgs(msgNum, friendDataList));
		});
	}
	
	/// <summary>
	/// Builds the search parameters from the request. Search by name sends the name with player id
	/// -1, and search by code sends the id with an empty name. Any other type sends both of these
	/// defaults along with the count, kaizin type and language.
	/// </summary>
	public void HandleReqFindFriendEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ReqFindFriendEventArgs reqFindFriendData = eventArgs as ClCvEventMgr.ReqFindFriendEventArgs;

		string playerName = string.Empty;
		long playerId = -1;
		switch (reqFindFriendData._directFindFriendType)
		{
			case DirectFindFriendType.ByName:
				playerName = reqFindFriendData._playerNameToFind;
				break;
			case DirectFindFriendType.ByCode:
				playerId = reqFindFriendData._playerIdToFind;
				break;
			default :
				break;
		}
		
		Entity.FindFriendsParam param = new Entity.FindFriendsParam();
		param.count = reqFindFriendData._findCount;
		param.playerName = playerName;
		param.playerId = playerId;
		// The kaizin type enum is sent as its integer value.
		param.kaizinType = (int)reqFindFriendData._kaizinType;
		param.langType = reqFindFriendData._langType;
		
		long myPlayerId = this._clientLogic._accountClData._playerId;
		var uri = ClientResource.GetUri("/players/{0}/friends/find", myPlayerId);
		ClientResource.Post(uri, param, (Response res) =>
		{
			Entity.FriendInfo[] friends = JsonReader.Deserialize<Entity.FriendInfo[]>(res.recvString);
			
			List<MsgCvData> friendDataList = new List<MsgCvData>();
			foreach (Entity.FriendInfo friendInfo in friends)
			{
				FriendCvData friend = new FriendCvData(MsgType.FindFriend, friendInfo);
				
				friendDataList.Add(friend);
			}
			
			ClCvEventMgr.SendResFindFriendEvent(new ClCvEventMgr.ResFindFriendEventArgs(friendDataList));
		});
	}

	/// <summary>
	/// Loads another player's detail. isAlreadyFriend is read from the local friend manager when
	/// the response arrives, not from the server's reply.
	/// </summary>
	public void HandleReqFriendDataEvent(EventArgs eventArgs)
	{
		var reqFriendDataEvent = eventArgs as ClCvEventMgr.ReqFriendDataEventArgs;

		var uri = ClientResource.GetUri("/players/{0}/friends/{1}/detail", this._clientLogic._accountClData._playerId, reqFriendDataEvent._playerId);
		ClientResource.Post(uri, (Response res) =>
		{
			var friendDetail = JsonReader.Deserialize<Entity.FriendDetailInfo>(res.recvString);

			bool isAlreadyFriend = this._clientLogic._friendMgr.IsMyFriend(reqFriendDataEvent._playerId);
			
			ClCvEventMgr.SendResFriendDataEvent(new ClCvEventMgr.ResFriendDataEventArgs(friendDetail, isAlreadyFriend));
		});
	}

	/// <summary>
	/// Sends a befriend message to the given player; only the error code from the result reaches
	/// the view.
	/// </summary>
	public void HandleReqRequestFriendEvent(EventArgs eventArgs)
	{
		var args = eventArgs as ClCvEventMgr.ReqRequireFriendEventArgs;

		Entity.SendBefriendMsgParam param = new Entity.SendBefriendMsgParam();
		param.recipientId = args._playerId;

		var uri = ClientResource.GetUri("/players/{0}/msgs/sendBefriendMsg", this._clientLogic._accountClData._playerId);
		ClientResource.Post(uri, param, (Response res) =>
		{
			Entity.SendBefriendMsgResult result = JsonReader.Deserialize<Entity.SendBefriendMsgResult>(res.recvString);
			
			ClCvEventMgr.SendResRequestFriendEvent(new ClCvEventMgr.ResRequestFriendEventArgs(result.error));
		});
	}

	/// <summary>
	/// Deletes a friend named by id in the path. The returned energy and maximum energy replace the
	/// player's values and the top menu is refreshed. The friend is then removed locally by the id
	/// the server returns, and the response event carries no arguments.
	/// </summary>
	public void HandleReqDeleteFriendEvent(EventArgs eventArgs)
	{
		var deleteFriendEvent = eventArgs as ClCvEventMgr.ReqDeleteFriendEventArgs;

		var uri = ClientResource.GetUri("/players/{0}/friends/{1}/delete", this._clientLogic._accountClData._playerId, deleteFriendEvent._friendPlayerId);
		ClientResource.Post(uri, null, (Response res) =>
		{
			Entity.DeleteFriendResult result = JsonReader.Deserialize<Entity.DeleteFriendResult>(res.recvString);

			this._clientLogic._player._curEnergy = result.energy.now;
			this._clientLogic._player._maxEnergy = result.maxEnergy.now;
			this._clientLogic.SendUpdateTopMenuDataCvEvent();
			this._clientLogic._friendMgr.RemoveFriend(result.playerId);
			ClCvEventMgr.SendResDeleteFriendEvent(null);
		});
	}
	
	/// <summary>
	/// Sends a comment to another player, with delMsgId set from the id of the message being
	/// replied to. Messages the server reports as removed are dropped from the cache before the
	/// view is notified.
	/// </summary>
	public void HandleSendCommentEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.SendCommentEventArgs args = eventArgs as ClCvEventMgr.SendCommentEventArgs;
		
		Entity.SendCommentMsgParam param = new Entity.SendCommentMsgParam();
		param.recipientId = args._receiverPlayerId;
		param.comment = args._comment;
		param.delMsgId = args._repliedMsgId;
		
		var uri = ClientResource.GetUri("/players/{0}/msgs/sendCommentMsg", this._clientLogic._accountClData._playerId);
		ClientResource.Post(uri, param, (Response res) =>
		{
			Entity.UnifiedChanged uc = JsonReader.Deserialize<Entity.UnifiedChanged>(res.recvString);

			// Any error ends the callback without a response event. Only the first code is
			// checked, and only a full conspiracy point shows an error pop-up.
			if (uc.errors != null)
			{
				if (uc.errors[0] == ErrorDefine.CONSPIRACY_POINT_FULL._code)
				{
					ClientViewFunc.ActivateErrorPopUpUi(ErrorDefine.CONSPIRACY_POINT_FULL);
					return;
				}
				return;
			}
			
			// Stays 0 when the response carries no conspiracy point change. Otherwise the new
			// total is stored, the top menu is refreshed and the delta is passed to the view.
			int deltaCsp = 0;
			if (uc.conspiracyPnt != null)
			{
				this._clientLogic._player._conspiracyPoint = uc.conspiracyPnt.now;
				this._clientLogic.SendUpdateTopMenuDataCvEvent();
				deltaCsp = uc.conspiracyPnt.delta;
			}

			//発信したメッセージは削除
			this.DeleteMsg(uc);

			ClCvEventMgr.SendResCommentEvent(new ClCvEventMgr.ResCommentEventArgs(deltaCsp, uc.removedMsgs));

		});
		
		
	}

	/// <summary>
	/// Deletes several messages in one request; a null id list sends nothing.
	/// </summary>
	public void HandleDeleteAllMsgEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ReqDeleteAllMsgEventArgs reqMsgIds = eventArgs as ClCvEventMgr.ReqDeleteAllMsgEventArgs;

		if (reqMsgIds._msgIdList == null)
		{
			return;
		}
		
		Entity.DeleteMsgsParam param = new Entity.DeleteMsgsParam();
		param.msgIds = new List<long>();
		param.msgIds.AddRange(reqMsgIds._msgIdList);
		var uri = ClientResource.GetUri("/players/{0}/msgs/delete", this._clientLogic._accountClData._playerId);
		ClientResource.Post(uri, param, (Response res) =>
		{
			Entity.UnifiedChanged uc = JsonReader.Deserialize<Entity.UnifiedChanged>(res.recvString);
			// Same error handling as the comment send: any error aborts, and only a full
			// conspiracy point shows a pop-up.
			if (uc.errors != null)
			{
				if (uc.errors[0] == ErrorDefine.CONSPIRACY_POINT_FULL._code)
				{
					ClientViewFunc.ActivateErrorPopUpUi(ErrorDefine.CONSPIRACY_POINT_FULL);
					return;
				}
				return;
			}
			
			
			// Removes matching cached messages the same way DeleteMsg does. The response event is
			// sent only when removedMsgs is present.
			if (uc.removedMsgs != null)
			{
				foreach (long removedMsgId in uc.removedMsgs)
				{
					int index = this._msgCvDataList.FindIndex(delegate (MsgCvData msgCvData) { return msgCvData._msgId == removedMsgId; });
					if (index != -1)
					{
						this._msgCvDataList.RemoveAt(index);
					}
				}
				ClCvEventMgr.SendResDeleteAllMsgEvent(null);
			}
			
		});
	}

	/// <summary>
	/// Deletes a single message by id with no error check. DeleteMsg trims the cache and the
	/// response event is sent every time.
	/// </summary>
	public void HandleDeleteMsgEvent(EventArgs eventArgs)
	{
		ClCvEventMgr.ReqDeleteMsgEventArgs reqMsgData = eventArgs as ClCvEventMgr.ReqDeleteMsgEventArgs;
		
		Entity.DeleteMsgsParam param = new Entity.DeleteMsgsParam();
		param.msgIds = new List<long>();
		param.msgIds.Add(reqMsgData._msgId);
		var uri = ClientResource.GetUri("/players/{0}/msgs/delete", this._clientLogic._accountClData._playerId);
		ClientResource.Post(uri, param, (Response res) =>
		{
			Entity.UnifiedChanged uc = JsonReader.Deserialize<Entity.UnifiedChanged>(res.recvString);
			this.DeleteMsg(uc);
			ClCvEventMgr.SendResDeleteMsgEvent(null);
		});	
	}

	/// <summary>
	/// Accepts a befriend message named by message id. Only error 0 counts as success: the new max
	/// energy is stored, the top menu is refreshed and the new friend is added locally. The error
	/// code reaches the view in every case.
	/// </summary>
	public void HandleReqAcceptReqFriendEvent(EventArgs eventArgs)
	{
		var args = eventArgs as ClCvEventMgr.ReqAcceptReqFriendEventArgs;

		var uri = ClientResource.GetUri("/players/{0}/msgs/{1}/accept", this._clientLogic._accountClData._playerId, args._msgId);
		ClientResource.Post(uri, null, (Response res) =>
		{
			Entity.AcceptBefriendMsgResult result = JsonReader.Deserialize<Entity.AcceptBefriendMsgResult>(res.recvString);

			if (result.error == 0)
			{
				this._clientLogic._player._maxEnergy = result.createFriendResult.maxEnergy.now;
				this._clientLogic.SendUpdateTopMenuDataCvEvent();
				this._clientLogic._friendMgr.AddFriendInfo(result.createFriendResult.friendInfo);
			}

			ClCvEventMgr.SendResAcceptReqFriendEvent(new ClCvEventMgr.ResAcceptReqFriendEventArgs(result.error));
		});
	}

	/// <summary>
	/// Answered locally. The reset time is _cspResetTime milliseconds added to DateTime's default
	/// value, marked as UTC, and sent along with the player's greeting message.
	/// </summary>
	public void HandleReqCommentDataEvent(EventArgs eventArgs)
	{
        bool isCspFull = false;	// !!CspInfo不採用!!
		//CspInfoをゲームの仕様で取得できないようにしたため、常にfalseになるように変更をした。

		DateTime sendTime = new DateTime();
		sendTime = sendTime.AddMilliseconds(this._clientLogic._cspResetTime);
		DateTime dateTime = DateTime.SpecifyKind(sendTime, DateTimeKind.Utc);

        ClCvEventMgr.SendResCommentDataEvent(new ClCvEventMgr.ResCommentDataEventArgs(isCspFull, dateTime, this._clientLogic._player._greetingMsg));
	}

	/// <summary>
	/// Uses the same unified message endpoint as the message box but keeps only the strike logs,
	/// reduced to id, type and time. It leaves the cached message list untouched.
	/// </summary>
	public void HandleReqDnaPvpLogEvent(EventArgs eventArgs)
	{
		long playerId = this._clientLogic._accountClData._playerId;
		var uri = ClientResource.GetUri("/players/{0}/unifiedMsg/get", playerId);
		
		ClientResource.Post(uri, (Response res) =>
		{
			Entity.UnifiedMsg unifiedMsg = JsonReader.Deserialize<Entity.UnifiedMsg>(res.recvString);

			List<AideDnaBattleResultCvData> aideDnaLog = new List<AideDnaBattleResultCvData>();

			foreach (Entity.StrikeLogMsg strikeMsg in unifiedMsg.strikeLogMsgs)
			{
				AideDnaBattleResultCvData aideDnaBattleResultCvData = new AideDnaBattleResultCvData(strikeMsg.id, strikeMsg.type, strikeMsg.time);

				aideDnaLog.Add(aideDnaBattleResultCvData);
			}

			ClCvEventMgr.SendResDnaPvpLogEvent(new ClCvEventMgr.ResDnaPvpLogEventArgs(aideDnaLog));
		});
	}
	
	#endregion
}
