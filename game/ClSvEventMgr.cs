/*
 * Defines read-only payloads for conquest events and a singleton that issues client requests to
 * the game server. Most Send methods build a request body, format a URI with the player id from
 * _clientLogic's account data, and post it through ClientResource with a reply callback. Where the
 * reply is parsed here, the JSON is deserialized and its change set is applied through
 * _clientLogic before the caller's callback runs. The other methods hand the caller's callback to
 * the post unchanged. Init has to run before any method that reads _clientLogic.
 */
using System;
using UnityEngine;

public class ConquestEventCvData
{
	/// <summary>
	/// This is the only constructor; the event type is fixed here, and the private setter keeps it
	/// from changing afterwards.
	/// </summary>
	public ConquestEventCvData(ConquestEventType conquestEventType)
	{
		_conquestEventType = conquestEventType;
	}

	public ConquestEventType _conquestEventType
	{
		get; 
		private set;
	}
}

// Encounter
// Encount(유저에게 메세지)
public class EncounterPlayerCvData : ConquestEventCvData
{
	/// <summary>
	/// The caller chooses the event type. Every field is copied once here and is read-only outside
	/// the class afterwards.
	/// </summary>
	public EncounterPlayerCvData(ConquestEventType conquestEventType, int costumeDbId, long playerId, string name, int lv, long rank, string greetingMsg, KaizinType kaizinType, string countryCode)
		: base(conquestEventType)
	{
		_costumeDbId = costumeDbId;
		_playerId = playerId;
		_name = name;
		_lv = lv;
		_rank = rank;
		_greetingMsg = greetingMsg;
		_kaizinType = kaizinType;
		_countryCode = countryCode;
	}

	public int _costumeDbId
	{
		get; 
		private set;
	}
	
	public long _playerId
	{
		get; 
		private set;
	}

	public string _name
	{
		get; 
		private set;
	}

	public int _lv
	{
		get; 
		private set;
	}
	
	public long _rank
	{
		get; 
		private set;
	}
	
	public string _greetingMsg
	{
		get; 
		private set;
	}

	public KaizinType _kaizinType
	{
		get; 
		private set;
	}

	public string _countryCode
	{
		get; 
		private set;
	}
}

// DNA코드 얻음.
public class DnaCodeGetCvData : ConquestEventCvData
{
	/// <summary>
	/// The event type is always DnaCodeGet, so callers pass only the code id.
	/// </summary>
	public DnaCodeGetCvData(int dnaCodeDbId)
		: base(ConquestEventType.DnaCodeGet)
	{
		_dnaCodeDbId = dnaCodeDbId;
	}
	
	public int _dnaCodeDbId
	{
		get; 
		private set;
	}
}

// Client <-> Svr Interface
// 명령형 클래스
public class ClSvEventMgr
{
	// ====================================================================
	// Singletoon
	// ====================================================================
	private static ClSvEventMgr _instance = null;
	
	/// <summary>
	/// The instance is built on first access; with the constructor private, this property is the
	/// only way to obtain one.
	/// </summary>
	public static ClSvEventMgr Instance 
	{		
		get
		{
			if (_instance == null) 
			{
				_instance = new  ClSvEventMgr();
			}
			return _instance;
		}
	}
	
	private ClSvEventMgr()
	{
	}
	
	// ====================================================================
	// Init
	// ====================================================================
	public ClientLogic _clientLogic;

	// ====================================================================
	// Init
	// ====================================================================
	public void Init(ClientLogic clientLogic) 
	{
		// Must run before any Send method that builds a URI from the player id, since that id is
		// read through this reference.
		_clientLogic = clientLogic;
	}
	
	// ====================================================================
	// Send Func.
	// ====================================================================

	// 버전 체크
	public void SendCheckVersion(CheckVersionCb checkVersionCb)
	{
		// No player id is needed here, so this call works before Init.
		Entity.CheckVersionParam param = ClientCommonFunc.GetCheckVersionParam();
		OnRecvCallback onRecvCb = delegate(Response res) {
			Entity.CheckVersionResult result = JsonFx.Json.JsonReader.Deserialize<Entity.CheckVersionResult>(res.recvString);
			
			// The maintenance popup appears only when the server is down and devGroup is 0; for
			// that reply checkVersionCb is never called.
			if (result.isServerDown == true && result.devGroup == 0)
			{
				ClientViewFunc.ActivateServerDownErrorPopUpUi(result.serverDownBeginTime, result.serverDownEndTime, true, "server_is_under_maintenance_time", result.serverDownUrl);
			}
			else
			{
				checkVersionCb(result);
			}
		};

		
		ClientResource.Post(ClientResource.GetUri("/version/check2"), param, onRecvCb);
	}

	// 일반 아이템 사용
	public void SendUseNormalItemEvent(long normalItemUniqueId, Entity.ContentType entityContentType, OnRecvCallback recvCb)
	{
		// Param 처리.		
		Entity.UseItemParam useItemParam = new Entity.UseItemParam();
		// The unique id is narrowed to int, and cnt is fixed at 1, so each request uses a single
		// item.
		useItemParam.itemId = (int)normalItemUniqueId;
		useItemParam.contentType = (int)entityContentType;
		useItemParam.cnt = 1;
		
		ClientResource.Post(ClientResource.GetUri("/players/{0}/items/useItem", _clientLogic._accountClData._playerId), useItemParam, recvCb);
	}

	// 튜토리얼 보상 요청
	public void SendTutorialRewardEvent(int rewardId, CallbackType cb = null)
	{		
		// The reply carries the change set as a gacha result does; it is applied to local state, then
		// cb runs.
		OnRecvCallback onRecvCb = delegate(Response res) {
			Entity.PlayGachaResult result = JsonFx.Json.JsonReader.Deserialize<Entity.PlayGachaResult>(res.recvString);
			_clientLogic.UpdateUnifiedChanged(result.uc);

			if(cb != null)
			{
				cb.Invoke();
			}
		};
		ClientResource.Post(ClientResource.GetUri("/players/{0}/checkoutTutorial/{1}", _clientLogic._accountClData._playerId, rewardId), null, onRecvCb);
	}

	// 카드 도감 한줄 보상 요청
	public void SendGetCollectionRewardEvent(int collectionId, CallbackType cb = null)
	{
		OnRecvCallback onRecvCb = delegate(Response res) {
			// Unlike the tutorial reply, this body is the change set itself. It is applied before
			// the top menu refresh, so the refresh reads the updated state.
			Entity.UnifiedChanged changed = JsonFx.Json.JsonReader.Deserialize<Entity.UnifiedChanged>(res.recvString);
			_clientLogic.UpdateUnifiedChanged(changed);
			
			_clientLogic.SendUpdateTopMenuDataCvEvent();

			if(cb != null)
			{
				cb.Invoke();
			}
		};
		
		ClientResource.Post(ClientResource.GetUri("/players/{0}/cardAlbum/collections/{1}/getRewards", _clientLogic._accountClData._playerId, collectionId), null, onRecvCb);
	}

	// DNA PvP 를 마치기 요청 
	public void SendEndDnaPvpBattle(Entity.EndStrikeBattleParam strikeBattleEndParam, OnRecvCallback recvCb)
	{
		// The caller's recvCb receives the raw reply; nothing is applied here.
		ClientResource.Post(ClientResource.GetUri("/players/{0}/strikeBattle/end2", _clientLogic._accountClData._playerId), strikeBattleEndParam, recvCb);
	}

	// 랭킹 PvP 를 마치기 요청 
	public void SendEndRankingPvpBattle(Entity.EndRankingBattleParam rankingBattleEndParam, OnRecvCallback recvCb)
	{
		ClientResource.Post(ClientResource.GetUri("/players/{0}/rankingBattle/end", _clientLogic._accountClData._playerId), rankingBattleEndParam, recvCb);
	}

	// 프리 레지스터 코드 체크 요청 
	public void SendReqCheckPreRegisterCodeEvent(long code, CheckPreRegisterCodeCallbackType cb)
	{
		cb(true);
	}


	public void SendGetGachaHomeInfo(OnRecvCallback recvCb)
	{
		// Posted without a body; the reply goes straight to recvCb.
		ClientResource.Post(ClientResource.GetUri("/players/{0}/gacha/getGachaHomeInfo", _clientLogic._accountClData._playerId), recvCb);
	}
}
