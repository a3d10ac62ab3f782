/*
 * A read-mostly facade over one ClientLogic instance held in _clientLogic. Each getter reaches
 * into ClientLogic's player record, world data, managers (cards, DNA codes, items, live events,
 * gacha, battle mission entry, period buffs) or one of its scenes, and returns the value
 * unchanged. Most guard against a null _clientLogic and return a fixed fallback such as 0, false,
 * -1, null, an empty string or an Invalid enum value. The rest read it directly, so the owner must
 * assign the field before calling them. GetTutorialStrikeTargetDataCv alone goes to the server and
 * answers through a callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using static Entity;
using JsonFx.Json;
using System.Security.Cryptography;

public class ClientLogicCtrl
{
    /// <summary>
    /// The constructor leaves this null and no method of the class assigns it, so the owner sets
    /// it. Guarded getters report their fallback until then; unguarded ones need it set.
    /// </summary>
    public ClientLogic _clientLogic;

    public ClientLogicCtrl()
	{
	}
	
	/// <summary>
	/// Returns false when no ClientLogic is attached, so a missing client reads as no room in the
	/// inventory.
	/// </summary>
	public bool CanAddKaizinCardToInventory()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._kaizinCardMgr.CanAddKaizinCardToInventory();
		}
		return false;
	}

	public bool CanAddPartsCardToInventory()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._partsCardMgr.CanAddPartsCardToInventory();
		}
		return false;
	}

	/// <summary>
	/// Posts to "/battlePlayers/{0}" with 1 formatted in, giving "/battlePlayers/1". It does not
	/// touch _clientLogic. cb is invoked from the response delegate passed to Post, after the reply
	/// has been turned into a StrikeTargetDataCv.
	/// </summary>
	public void GetTutorialStrikeTargetDataCv( GetStrikeTargetDataCvCb cb )
	{
		ClientResource.Post( ClientResource.GetUri( "/battlePlayers/{0}", new object[] {
			1, 
		} ), delegate( Response res ) {
			// JsonFx maps the raw reply text onto a BattlePlayer.
			BattlePlayer player = JsonReader.Deserialize<BattlePlayer>( res.recvString );
			List<int> kaizinCardList = new List<int>();
			// Null slots in kaizinCards are skipped, so only present cards contribute their
			// itemId. For example, cards with itemIds 5, null and 9 give the list [5, 9].
			foreach( Entity.KaizinCard kaizinCard in player.kaizinCards )
			{
				if( kaizinCard != null )
				{
					kaizinCardList.Add( kaizinCard.itemId );
				}
			}
			// The player fields and the filtered item id list go into the constructor in this
			// order.
			cb( new StrikeTargetDataCv( 
				player.playerId, player.name, player.lv, player.kaizinType, 
				player.costumeId, player.agitId, kaizinCardList, player.countryCode ) );
		} );
	}

	/// <summary>
	/// While no ClientLogic is attached, the id is silently dropped.
	/// </summary>
	public void SetActivateDnaSetDbId( int dnaSetId )
	{
		if( this._clientLogic != null )
		{
			this._clientLogic._dnaCodeMgr.SetAactivatedDnaSetDbId( dnaSetId );
		}
	}

	/// <summary>
	/// -1 is the fallback when no ClientLogic is attached.
	/// </summary>
	public int GetActivateDnaSetDbId()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._dnaCodeMgr.GetActivatedDnaSetDbId();
		}
		return -1;
	}

	/// <summary>
	/// Counts the entries of the DNA set dictionary. It reads _clientLogic without a null check, so
	/// a client must be attached.
	/// </summary>
	public int GetDnaSetCount()
	{
		Dictionary<int, DnaSetClData> dnaSetClDataDic = this._clientLogic._dnaCodeMgr.GetDnaSetClDataDic();
		return dnaSetClDataDic.Count;
	}

	public int GetDnaCodeCount( int dnaCodeId )
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._dnaCodeMgr.GetDnaCodeCount( dnaCodeId );
		}
		return 0;
	}

	public int GetHiramekiPoint()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._player._hiramekiPnt;
		}
		return 0;
	}

	/// <summary>
	/// Derives the area and stage ids from the mission id through MissionDbMgr, then looks up the
	/// server mission data with all three ids. With a client attached, a mission absent from the
	/// world data counts as locked. With no client the result stays false.
	/// </summary>
	public bool LockedMission( int missionDbId )
	{
		bool locked = false;
		if( this._clientLogic != null )
		{
			int areaDbId = MissionDbMgr.GetAreaDbId( missionDbId );
			int stageDbId = MissionDbMgr.GetStageDbId( missionDbId );
			MissionData missionData = this._clientLogic._worldData.GetMissionSvData( areaDbId, stageDbId, missionDbId );
			if( missionData != null )
			{
				locked = missionData._svData.locked;
			}
			else
			{
				// A mission missing from the server data is treated as locked rather than open.
				locked = true;
			}
		}
		return locked;
	}

	/// <summary>
	/// The cost multiplier comes straight from ClientLogic; it is 0 when no client is attached.
	/// </summary>
	public int GetCardExtLvCostMul()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._cardExtLvCostMul;
		}
		return 0;
	}
	
	public int GetCardSkillUpCostMul()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._cardSkillUpCostMul;
		}
		return 0;
	}

	/// <summary>
	/// Stays InvalidType when there is no client or _leaderId is -1. Otherwise the kaizin type is
	/// read from the leader DB entry for that id.
	/// </summary>
	public KaizinType GetLeaderKaizinType()
	{
		KaizinType kaizinType = KaizinType.InvalidType;
		if( this._clientLogic != null && this._clientLogic._player._leaderId != -1 )
		{
			kaizinType = LeaderDbMgr.Instance.GetLeaderDbData( this._clientLogic._player._leaderId ).kaizinType;
		}
		return kaizinType;
	}

	/// <summary>
	/// The energy and cost getters below all copy one player field and fall back to 0 with no
	/// client. An empty value and a missing client therefore look alike.
	/// </summary>
	public int GetBattleCost()
	{
		int battleCost = 0;
		if( this._clientLogic != null )
		{
			battleCost = this._clientLogic._player._battleCost;
		}
		return battleCost;
	}
	
	public int GetCurEnergy()
	{
		int curEnergy = 0;
		if( this._clientLogic != null )
		{
			curEnergy = this._clientLogic._player._curEnergy;
		}
		
		return curEnergy;
	}

	public int GetMaxEnergy()
	{
		int maxEnergy = 0;
		if( this._clientLogic != null )
		{
			maxEnergy = this._clientLogic._player._maxEnergy;
		}
		return maxEnergy;
	}

	public int GetCurBattleEnergy()
	{
		int curBattleEnergy = 0;
		if( this._clientLogic != null )
		{
			curBattleEnergy = this._clientLogic._player._curBattleEnergy;
		}
		return curBattleEnergy;
	}

	public int GetExtraBattleEnergy()
	{
		int extraBattleEnergy = 0;
		if( this._clientLogic != null )
		{
			extraBattleEnergy = this._clientLogic._player._extraBattleEnergy;
		}
		return extraBattleEnergy;
	}

	/// <summary>
	/// Counts are keyed by the item's unique id; 0 when no client is attached.
	/// </summary>
	public int GetCurNormalItemCount( long normalItemUniqueId )
	{
		int itemCount = 0;
		if( this._clientLogic != null )
		{
			itemCount = this._clientLogic._normalItemMgr.GetItemCount( normalItemUniqueId );
		}
		return itemCount;
	}

	public bool IsActiveBuffItem( long normalItemId )
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._normalItemMgr.IsActiveBuffItem( normalItemId );
		}
		return false;
	}
	
	public int GetTotalLeaderDeckCost()
	{
		int totalCost = 0;
		if( this._clientLogic != null )
		{
			totalCost = this._clientLogic._kaizinCardMgr.GetTotalLeaderDeckCost();
		}
		return totalCost;
	}
	
	public bool IsExceededDeckCost()
	{
		bool isExceededDeckCost = false;
		if( this._clientLogic != null )
		{
			isExceededDeckCost = this._clientLogic._kaizinCardMgr.IsExceededDeckCost();
		}
		return isExceededDeckCost;
	}
	
	public bool IsExceededKaizinCardCount()
	{
		bool isExceededKaizinCardCount = false;
		if( this._clientLogic != null )
		{
			isExceededKaizinCardCount = this._clientLogic._kaizinCardMgr.IsExceededKaizinCardCount();
		}
		return isExceededKaizinCardCount;
	}

	/// <summary>
	/// The caller's list is handed to the card manager by ref. With no client it is left exactly as
	/// passed in.
	/// </summary>
	public void GetLeaderKaizinCardDbIdList( ref List<int> kaizinCardDbIdList )
	{
		if( this._clientLogic != null )
		{
			this._clientLogic._kaizinCardMgr.GetLeaderKaizinCardDbIdList( ref kaizinCardDbIdList );
		}
	}

	public int GetKaizinCardCount()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._kaizinCardMgr.GetKaizinCardCount();
		}
		return 0;
	}

	/// <summary>
	/// The maximum comes from ClientLogic's _kaizinInvenSize, not from the card manager.
	/// </summary>
	public int GetMaxKaizinCardCount()
	{
		int maxKaizinCardCount = 0;
		if( this._clientLogic != null )
		{
			maxKaizinCardCount = this._clientLogic._kaizinInvenSize;
		}
		return maxKaizinCardCount;
	}

	public LeaderDataCv GetLeaderDataCv()
	{
		LeaderDataCv leaderDataCv = null;
		if( this._clientLogic != null )
		{
			leaderDataCv = this._clientLogic._player.GetLeaderDataCv();
		}
		return leaderDataCv;
	}

	/// <summary>
	/// Ticket count for the given gacha id; 0 with no client.
	/// </summary>
	public int GetGachaTicket( int gachaId )
	{
		int ticket = 0;
		if( this._clientLogic != null )
		{
			ticket = this._clientLogic._player.GetGachaTicket( gachaId );
		}
		return ticket;
	}

	/// <summary>
	/// Reads _clientLogic directly, so it needs an attached client. The same holds for the other
	/// single-line getters below that skip the null check.
	/// </summary>
	public int GetEventGachaEventNo()
	{
		return this._clientLogic._player._eventGachaEventNo;
	}

	public int GetConspiracyPoint()
	{
		int conspiracyPoint = 0;
		if( this._clientLogic != null )
		{
			conspiracyPoint = this._clientLogic._player._conspiracyPoint;
		}
		return conspiracyPoint;
	}

	/// <summary>
	/// Delegates the maximum to ClientLogic itself; no null guard.
	/// </summary>
	public int GetMaxConspiracyPoint()
	{
		return this._clientLogic.GetMaxConspiracyPoint();
	}

	public AttendCalendar GetAttendCalendar()
	{
		AttendCalendar attendCalendar = null;
		if( this._clientLogic != null )
		{
			attendCalendar = this._clientLogic._attendCalendar;
		}
		return attendCalendar;
	}

	public int GetPlayerAttendType()
	{
		return this._clientLogic._playerAttendType;
	}

	public RewardQuantity GetTomorrowReward()
	{
		return this._clientLogic._tomorrowReward;
	}

	public int GetPlayerLevel()
	{
		int level = 0;
		if( this._clientLogic != null )
		{
			level = this._clientLogic._player.GetCurLv();
		}
		return level;
	}

	public string GetPlayerName()
	{
		// An empty string is the fallback name when no client is attached.
		string name = string.Empty;
		if( this._clientLogic != null )
		{
			name = this._clientLogic._player._name;
		}
		return name;
	}

	public long GetPlayerId()
	{
		long playerId = 0;
		if( this._clientLogic != null )
		{
			// The id comes from the account data, not from the player record the other player
			// getters use.
			playerId = this._clientLogic._accountClData._playerId;
		}
		return playerId;
	}

	public long GetMoney()
	{
		return this._clientLogic._player._money;
	}

	public int GetEc()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._player._empirePoint;
		}
		return 0;
	}

	public bool InviteOff()
	{
		bool inviteOff = false;
		if( this._clientLogic != null )
		{
			inviteOff = this._clientLogic._inviteOff;
		}
		return inviteOff;
	}

	public bool IsBeginner()
	{
		bool isBeginner = false;
		if( this._clientLogic != null )
		{
			isBeginner = this._clientLogic._player.IsBeginner();
		}
		return isBeginner;
	}

	public int GetBeginnerLv()
	{
		int beginnerLv = 0;
		if( this._clientLogic != null )
		{
			beginnerLv = this._clientLogic._beginnerLv;
		}
		return beginnerLv;
	}

	public bool CanUseAutoControl()
	{
		bool canUseAutoControl = false;
		if( this._clientLogic != null )
		{
			canUseAutoControl = this._clientLogic._player.CanUseAutoControl();
		}
		return canUseAutoControl;
	}

	public int GetAutoControlLv()
	{
		int autoControlLv = 0;
		if( this._clientLogic != null )
		{
			autoControlLv = this._clientLogic._autoControlLv;
		}
		return autoControlLv;
	}

	public int GetEquipedItemBc()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._partsCardMgr.GetEquipedItemBc();
		}
		return 0;
	}

	public int GetCurFriendCount()
	{
		int curFriendCount = 0;
		if( this._clientLogic != null )
		{
			curFriendCount = this._clientLogic._friendMgr._curFriendCount;
		}
		return curFriendCount;
	}

	public bool IsExistEvent( int liveEventType )
	{
		bool isExistEvent = false;
		if( this._clientLogic != null )
		{
			isExistEvent = this._clientLogic._liveEventMgr.IsExistEvent( liveEventType );
		}
		return isExistEvent;
	}

	public bool IsExistEventByNo( int eventNo )
	{
		bool isExistEvent = false;
		if( this._clientLogic != null )
		{
			isExistEvent = this._clientLogic._liveEventMgr.IsExistEventByNo( eventNo );
		}
		return isExistEvent;
	}

	/// <summary>
	/// Returns -1 when there is no client or no live event of that type. Otherwise it returns the
	/// event's resId.
	/// </summary>
	public int GetLiveEventAssetId( int liveEventType )
	{
		int assetId = -1;
		if( this._clientLogic != null )
		{
			LiveEventScrap liveEvent = this._clientLogic._liveEventMgr.GetEventByEventType( liveEventType );
			if( liveEvent != null )
			{
				assetId = liveEvent.resId;
			}
		}
		return assetId;
	}

	public int GetDailyQuestRewardCnt()
	{
		return this._clientLogic._dailyQuestRewardCnt;
	}

	public List<ECPackageProduct> GetEcPackageProducts()
	{
		return this._clientLogic._eCPackageProduct;
	}

	/// <summary>
	/// True only when the event quest content flag is on and the reward count is above -1. Flag on
	/// with count 0 gives true; count -1 gives false. When the flag is off, _clientLogic is not
	/// read at all.
	/// </summary>
	public bool IsHaveEventQuest()
	{
		bool isHaveEventQuest = false;
		if( ClientConstDataMgr.Instance._isEventQuestContentsActive )
		{
			isHaveEventQuest = this._clientLogic._eventQuestRewardCnt > -1;
		}
		return isHaveEventQuest;
	}

	public int GetEventQuestRewardCnt()
	{
		return this._clientLogic._eventQuestRewardCnt;
	}

	/// <summary>
	/// Same rule as IsHaveEventQuest, using the achieve quest flag and _achieveQuestRewardCnt.
	/// </summary>
	public bool IsHaveAchieveQuest()
	{
		bool isHaveAchieveQuest = false;
		if( ClientConstDataMgr.Instance._isAchieveQuestContentsActive )
		{
			isHaveAchieveQuest = this._clientLogic._achieveQuestRewardCnt > -1;
		}
		return isHaveAchieveQuest;
	}

	public int GetAchieveQuestRewardCnt()
	{
		return this._clientLogic._achieveQuestRewardCnt;
	}

	public bool IsOpenEventBattleMission()
	{		
		if( this._clientLogic != null )
		{
			return this._clientLogic._liveEventMgr.IsOpenEventBattleMission();
		}
		return false;
	}

	public MissionTimeRange GetEventBattleMissionActiveInfo()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._liveEventMgr.GetEventBattleMissionActiveInfo();
		}
		return null;
	}

	public bool IsOpenDailyMission()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._liveEventMgr.IsOpenDailyMission();
		}
		return false;
	}

	public MissionTimeRange GetDailyMissionActiveInfo()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._liveEventMgr.GetDailyMissionActiveInfo();
		}
		return null;
	}

	public MissionTimeRange GetNextDailyMissionActiveInfo()
	{
		if( this._clientLogic != null )
		{
			return this._clientLogic._liveEventMgr.GetNextDailyMissionActiveInfo();
		}
		return null;
	}

	/// <summary>
	/// Uses the same area and stage derivation as LockedMission, but without a client check. It
	/// returns false when the mission has no server data.
	/// </summary>
	public bool IsMissionLvCleared( int missionDbId, int missionLv )
	{
		int areaDbId = MissionDbMgr.GetAreaDbId( missionDbId );
		int stageDbId = MissionDbMgr.GetStageDbId( missionDbId );

		MissionData missionData = 
				this._clientLogic._worldData.GetMissionSvData( areaDbId, stageDbId, missionDbId );
		if( missionData != null )
		{
			return missionData.IsMissionLvCleared( missionLv );
		}
		return false;
	}

	public AreaData GetAreaData( int areaDbId )
	{
		AreaData areaData = null;
		if( this._clientLogic != null )
		{
			WorldData worldData = this._clientLogic._worldData;
			areaData = worldData.GetAreaData( areaDbId );
		}
		return areaData;
	}

	// サーバからもらったステージＤＢＩＤのリストを返す
	public List<int> GetSvStageIdList( int areaDbId )
	{
		// The keys are copied into a new list, so the caller can change it without touching
		// _stageDataDic. The order follows the dictionary's enumeration. The list is empty when
		// GetAreaData gives null, either with no client or with an unknown area.
		List<int> stageIdList = new List<int>();
		AreaData areaData = this.GetAreaData( areaDbId );
		if( areaData != null )
		{
			foreach( int svStageId in areaData._stageDataDic.Keys )
			{
				stageIdList.Add( svStageId );
			}
		}
		return stageIdList;
	}

	/// <summary>
	/// The area id is taken from the stage id through MissionDbMgr.GetAreaDbId. The stage is then
	/// looked up within that area. The result is null if there is no client, the area is missing or
	/// the stage is missing.
	/// </summary>
	public StageData GetStageData( int stageDbId )
	{
		StageData stageData = null;
		if( this._clientLogic != null )
		{
			WorldData worldData = this._clientLogic._worldData;
			int areaDbId = MissionDbMgr.GetAreaDbId( stageDbId );
			AreaData areaData = worldData.GetAreaData( areaDbId );
			if( areaData != null )
			{
				stageData = areaData.GetStageData( stageDbId );
			}
		}
		return stageData;
	}

	/// <summary>
	/// Uses the one-argument GetMissionSvData overload, which takes only the mission id.
	/// </summary>
	public MissionData GetMissionData( int missionDbId )
	{
		MissionData missionData = null;
		if( this._clientLogic != null )
		{
			WorldData worldData = this._clientLogic._worldData;
			missionData = worldData.GetMissionSvData( missionDbId );
		}
		return missionData;
	}

	/// <summary>
	/// Neither the client nor the area is null-checked, so the mission's area must exist in the
	/// world data.
	/// </summary>
	public bool IsMissionCleared( int missionDbId )
	{
		int areaDbId = MissionDbMgr.GetAreaDbId( missionDbId );
		AreaData areaData = this._clientLogic._worldData.GetAreaData( areaDbId );
		bool isCleared = areaData.IsMissionCleared( missionDbId );
		return isCleared;
	}

	/// <summary>
	/// The area id comes from StageDbMgr here; the area must exist in the world data.
	/// </summary>
	public bool IsStageCleared( int stageId )
	{
		int areaDbId = StageDbMgr.GetAreaDbId( stageId );
		AreaData areaData = this._clientLogic._worldData.GetAreaData( areaDbId );
		bool isCleared = areaData.IsStageCleared( stageId );
		return isCleared;
	}

	/// <summary>
	/// False when there is no client or the area is unknown. Otherwise the area decides.
	/// </summary>
	public bool IsAreaCleared( int areaId )
	{
		bool isCleared = false;
		if( this._clientLogic != null )
		{
			WorldData worldData = this._clientLogic._worldData;
			AreaData areaData = worldData.GetAreaData( areaId );
			if( areaData != null )
			{
				isCleared = areaData.IsCleared();
			}
		}
		return isCleared;
	}

	/// <summary>
	/// Fetches the scene by SceneId and casts it with as. The MissionScene must exist for the call
	/// to succeed.
	/// </summary>
	public int GetCurrentMissionId()
	{
		MissionScene missionScene = 
			this._clientLogic.GetScene( SceneId.MissionScene ) as MissionScene;
		return missionScene.GetMissionId();
	}

	/// <summary>
	/// Reads _missionId straight from the boss battle scene, which must exist.
	/// </summary>
	public int GetCurrentMissionIdInBossBattle()
	{
		BossBattleScene bossBattleScene = this._clientLogic.GetScene( SceneId.BossBattleScene ) as BossBattleScene;
		int missionId = bossBattleScene._missionId;
		return missionId;
	}

	public int GetCurrentMissionIdInAcdBattle()
	{
		AcdBattleScene acdBattleScene = this._clientLogic.GetScene( SceneId.AcdBattleScene ) as AcdBattleScene;
		int missionId = acdBattleScene._missionId;
		return missionId;
	}

	/// <summary>
	/// The out level starts at -1 and stays there unless an opponent card's enemy race maps to
	/// UniversalCop. The first such card decides: for races [other, UniversalCop lv 3, UniversalCop
	/// lv 5] the result is true with level 3. Only a raid scene entered from MissionScene is
	/// examined.
	/// </summary>
	public bool IsUniversalCopBattle( out int universalCopLv )
	{
		universalCopLv = -1;
		bool isUniversalCopBattle = false;
		RaidBattleScene raidBattleScene = 
			this._clientLogic.GetScene( SceneId.RaidBattleScene ) as RaidBattleScene;
		if( raidBattleScene != null && raidBattleScene.GetPrevSceneId() == SceneId.MissionScene )
		{
			// ミッションバトルの場合だけ
			BattleKaizinCardDeck deck = raidBattleScene.GetKaizinCardDeck( ActorType.Opponent );
			// Pulls the opponent deck's card list through an out parameter before scanning it.
			BattleKaizinCardDeckData deckData = deck.GetBattleKaizinCardDeckData();
			List<BattleKaizinCardCvData> battleCardCvDataList = null;
			deckData.GetBattleKaizinCardCvDataList( out battleCardCvDataList );
			foreach( BattleKaizinCardCvData cv in battleCardCvDataList )
			{
				EnemyDbData enemyDb = 
					EnemyDbMgr.Instance.GetEnemyDbData( cv._battlekaizinCardData._id );	// セカンドＤＢＩＤ指定だから注意
				RaceType raceType = EnemyDbMgr.GetRaceType( enemyDb.race );
				if( raceType == RaceType.UniversalCop )
				{
					isUniversalCopBattle = true;
					// The card's _lv is cast to int for the out value, and the scan stops at this
					// first match.
					universalCopLv = (int)cv._battlekaizinCardData._lv;
					break;
				}
			}
		}
		return isUniversalCopBattle;
	}

	/// <summary>
	/// Starts as InvalidResultType. It takes the scene's result only when the current Acd mission
	/// id is not -1 and the AcdBattleScene is found.
	/// </summary>
	public BattleResultType GetAcdBattleResultType()
	{
		BattleResultType bt = BattleResultType.InvalidResultType;
			
		int missionId = this.GetCurrentMissionIdInAcdBattle();
		if( missionId != -1 )
		{
			AcdBattleScene scene = this._clientLogic.GetScene( SceneId.AcdBattleScene ) as AcdBattleScene;
			if( scene != null )
			{
				bt = scene.GetBattleResultType();
			}
		}		
		return bt;
	}

	public bool IsStageType( int stageType )
	{
		// 通常コンテンツだけ副作用的なチェック
		MissionSelectUiCtrl missionSelectUiCtrl = 
			ClCvCommonInterface._rootUiCtrl._uiSlot.GetComponentInChildren<MissionSelectUiCtrl>();
		// Searches the root UI slot's children for a MissionSelectUiCtrl. The answer is true only
		// when one exists and its stage type equals the argument. _clientLogic is not consulted.
		if( null != missionSelectUiCtrl && stageType == missionSelectUiCtrl.GetStageType() )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Required energy comes from the MissionScene for the mission and level; 0 with no client.
	/// </summary>
	public int GetReqEnergy( int missionDbId, int missionLv )
	{
		int reqEnergy = 0;
		if( this._clientLogic != null )
		{
			MissionScene missionScene = 
				this._clientLogic.GetScene( SceneId.MissionScene ) as MissionScene;
			reqEnergy = missionScene.GetReqEnergy( missionDbId, missionLv );
		}
		return reqEnergy;
	}

	public bool IsClearedSceneEvent( string sceneEventKey )
	{
		return this._clientLogic.IsClearedSceneEvent( sceneEventKey );
	}

	/// <summary>
	/// Passes the event, key and callback through unchanged; no client check.
	/// </summary>
	public void ClearSceneEvent( RbSceneEvent sceneEvent, string sceneEventKey, ClearSceneEventCallbackType cb )
	{
		// クライアントインスタンスのメソッド呼び出し
		this._clientLogic.ClearSceneEvent( sceneEvent, sceneEventKey, cb );
	}

	public bool IsItemShopEvent()
	{
		return this._clientLogic._itemShopEvent;
	}

	public bool IsEcShopEvent()
	{
		return this._clientLogic._ecShopEvent;
	}

	public int GetRaidCount()
	{
		return this._clientLogic._raidCount;
	}

	public int GetGiftCount()
	{
		return this._clientLogic._giftCount;
	}

	public int GetEventGiftCount()
	{
		return this._clientLogic._eventGiftCount;
	}
	
	public Dictionary<int, DnaSetClData> GetDnaSetClDataDic()
	{
		return this._clientLogic._dnaCodeMgr.GetDnaSetClDataDic();
	}

	public DnaSetCvData GetRecentDnaSetCvData()
	{
		DnaSetCvData dnaSetCvData = null;
		if( this._clientLogic != null )
		{
			dnaSetCvData = this._clientLogic._dnaCodeMgr.GetRecentDnaSetCvData();
		}
		return dnaSetCvData;
	}

	public int GetInvitedFriendCount()
	{
		return this._clientLogic.GetInvitedFriendCount();
	}

	public string GetWebBaseUrl()
	{
		return this._clientLogic.GetWebBaseUrl();
	}

	public string GetEventWebUrl()
	{
		return this._clientLogic.GetEventWebUrl();
	}

	/// <summary>
	/// Fills the caller's ShopGachaSaleInfo in place, converting the server timestamp to a
	/// DateTime. If either object is null, nothing is written.
	/// </summary>
	public void GetGachaSaleEventInfo( int gachaId, ShopGachaSaleInfo gachaSaleInfo )
	{
		GachaSaleInfo saleInfo = this._clientLogic._gachaHomeInfoMgr.GetGachaSaleInfo( gachaId );
		if( gachaSaleInfo != null && saleInfo != null )
		{
			gachaSaleInfo.endDate = CommonFunc.ConvertServerTimeStampToDateTime( saleInfo.endDate );
			gachaSaleInfo.salePrice = saleInfo.salePrice;
			gachaSaleInfo.firstSalePrice = saleInfo.firstSalePrice;
		}
	}

	/// <summary>
	/// Same fill as GetGachaSaleEventInfo, but it reads the sale fields whose names end in 11.
	/// </summary>
	public void GetSerialGachaSaleEventInfo( int gachaId, ShopGachaSaleInfo gachaSaleInfo )
	{
		GachaSaleInfo saleInfo = this._clientLogic._gachaHomeInfoMgr.GetGachaSaleInfo( gachaId );
		if( gachaSaleInfo != null && saleInfo != null )
		{
			gachaSaleInfo.endDate = CommonFunc.ConvertServerTimeStampToDateTime( saleInfo.endDate11 );
			gachaSaleInfo.salePrice = saleInfo.salePrice11;
			gachaSaleInfo.firstSalePrice = saleInfo.firstSalePrice11;
		}
	}

	public List<GachaBoxStat> GetBoxGachaEventInfo( int gachaId )
	{
		return this._clientLogic._gachaHomeInfoMgr.GetBoxGachaEventInfo( gachaId );
	}

	public GachaBoxInfo GetGachaBoxInfo( int gachaId )
	{
		return this._clientLogic._gachaHomeInfoMgr.GetGachaBoxInfo( gachaId );
	}

	public bool IsBoxGachaReset( int gachaId )
	{
		return this._clientLogic._gachaHomeInfoMgr.IsBoxGachaReset( gachaId );
	}

	public bool KaizinTypeGachaEnabled()
	{
		return this._clientLogic._gachaHomeInfoMgr.IsContentsKaizinTypeGacha;
	}

	public bool EventGachaEnabled()
	{
		return this._clientLogic._gachaHomeInfoMgr.IsContentsEventGacha;
	}

	public List<RewardInfo> GetInviteeRewardList()
	{
		return this._clientLogic._inviteeRewards;
	}

	/// <summary>
	/// Looks up the card's DB entry, then asks the live event manager for an active card option for
	/// that card's group. The result is the option's atkMul, or 0 when no option is active.
	/// </summary>
	public int GetCardMultiplyValue( int cardId )
	{
		int cardMultiplyValue = 0;	// 倍率／攻撃倍率／
		KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData( cardId );
		CardOption cardOption = this._clientLogic._liveEventMgr.GetActiveCardOption( kaizinCardDbData.groupId );
		if( cardOption != null )
		{
			cardMultiplyValue = cardOption.atkMul;	// 倍率
		}
		return cardMultiplyValue;
	}

	/// <summary>
	/// Reads the ceiling count for the given type from the MissionScene's slot machine ceiling
	/// system.
	/// </summary>
	public int GetCmCeilingCount( CmCeilingType cmCeilingType )
	{
		MissionScene missionScene = this._clientLogic.GetScene( SceneId.MissionScene ) as MissionScene;
		return missionScene._slotMachCelingSystem.GetCmCeilingCount( cmCeilingType );
	}

	/// <summary>
	/// InvalidType when there is no client. Otherwise the value comes from the InGameScene field.
	/// </summary>
	public SlotMachControlType GetSlotMachControlType()
	{
		SlotMachControlType slotMachControlType = SlotMachControlType.InvalidType;
		if( this._clientLogic != null )
		{
			InGameScene inGameScene = this._clientLogic.GetScene( SceneId.InGameScene ) as InGameScene;
			slotMachControlType = inGameScene._slotMachControlType;
		}
		return slotMachControlType;
	}

	public int GetTotalOffensePower()
	{
		int totalOffensePower = 0;
		if( this._clientLogic != null )
		{
			totalOffensePower = this._clientLogic._player.GetTotalOffensePower();
		}
		return totalOffensePower;
	}

	public int GetTotalDefensePower()
	{
		int totalDefensePower = 0;
		if( this._clientLogic != null )
		{
			totalDefensePower = this._clientLogic._player.GetTotalDefensePower();
		}
		return totalDefensePower;
	}

	/// <summary>
	/// The sync values are dropped when no client is attached.
	/// </summary>
	public void UpdateTimeSyncValues( TimeSyncValues timeSyncValues )
	{
		if( this._clientLogic != null )
		{
			this._clientLogic.UpdateTimeSyncValues( timeSyncValues );
		}
	}

	/// <summary>
	/// Because the round index starts at 0, the third attempt reports 2 while GetMaxRoundCount
	/// reports the total. The fallback is 0 with no client.
	/// </summary>
	public int GetCurRoundIndex()
	{
		int curRoundIndex = 0;
		if( this._clientLogic != null )
		{
			BattleMissionScene scene = this._clientLogic.GetScene( SceneId.BattleMissionScene ) as BattleMissionScene;
			curRoundIndex = scene._curRoundIndex;	// 現在の挑戦回数(0始まり)
		}
		return curRoundIndex;
	}

	public int GetMaxRoundCount()
	{
		int maxRoundCount = 0;
		if( this._clientLogic != null )
		{
			BattleMissionScene scene = this._clientLogic.GetScene( SceneId.BattleMissionScene ) as BattleMissionScene;
			maxRoundCount = scene._maxRoundCount;	// 全体の挑戦回数
		}
		return maxRoundCount;
	}

	/// <summary>
	/// Both counts are written by the battle mission entry manager through ref; no client check.
	/// </summary>
	public void GetBattleMissionEnterCountInfo( ref int curEnteredCount, ref int maxEnterableCount )
	{
		this._clientLogic._battleMissionEnterMgr.GetBattleMissionEnterCountInfo( 
			ref curEnteredCount, ref maxEnterableCount );
	}
	
	public int GetBattleMissionContinueEc()
	{
		int battleMissionContinueEc = 0;
		if( this._clientLogic != null )
		{
			battleMissionContinueEc = this._clientLogic._battleMissionEnterMgr._continueEc;
		}
		return battleMissionContinueEc;
	}

	public int GetBattleMissionRewardAgainEc()
	{
		int battleMissionRewardAgainEc = 0;
		if( this._clientLogic != null )
		{
			battleMissionRewardAgainEc = this._clientLogic._battleMissionEnterMgr._rewardAgainEc;
		}
		return battleMissionRewardAgainEc;
	}

	/// <summary>
	/// The out list is always a new, non-null list, empty with no client or no scene. AddRange
	/// copies the scene's entries, so later changes to either list don't affect the other.
	/// </summary>
	public void GetBattleMissionRewardList( 
		out List<Entity.RewardQuantity> battleMissionRewardList )
	{
		battleMissionRewardList = new List<Entity.RewardQuantity>();
		if( this._clientLogic != null )
		{
			BattleMissionScene scene = this._clientLogic.GetScene( SceneId.BattleMissionScene ) as BattleMissionScene;
			if( scene != null )
			{
				battleMissionRewardList.AddRange( scene._battleMissionRewardList );
			}
		}
	}

	/// <summary>
	/// False unless the BattleMissionScene is present and its _isRewardAgain flag is set.
	/// </summary>
	public bool IsRewardAgain()
	{
		bool isRewardAgain = false;
		if( this._clientLogic != null )
		{
			BattleMissionScene scene = this._clientLogic.GetScene( SceneId.BattleMissionScene ) as BattleMissionScene;
			if( scene != null )
			{
				isRewardAgain = scene._isRewardAgain;
			}
		}
		return isRewardAgain;
	}

	/// <summary>
	/// InvalidPattern unless the BattleMissionScene is present.
	/// </summary>
	public TacticsMachSlotPattern GetBattleMissionRewardTmSlotPattern()
	{
		TacticsMachSlotPattern slotPattern = TacticsMachSlotPattern.InvalidPattern;
		if( this._clientLogic != null )
		{
			BattleMissionScene scene = this._clientLogic.GetScene( SceneId.BattleMissionScene ) as BattleMissionScene;
			if( scene != null )
			{
				slotPattern = scene._rewardTmSlotPattern;
			}
		}
		return slotPattern;
	}

	/// <summary>
	/// The period buff queries that follow fall back to false, 0 or InvalidType when no client is
	/// attached.
	/// </summary>
	public bool IsPeriodKaizinTypeBuff()
	{
		bool isPeriodKaizinTypeBuff = false;
		if( this._clientLogic != null )
		{
			isPeriodKaizinTypeBuff = this._clientLogic._periodKaizinTypeBuffMgr.IsPeriodKaizinTypeBuff();
		}
		return isPeriodKaizinTypeBuff;
	}

	public int GetCurPeriodKaizinTypeBuffCardCount()
	{
		int curPeriodKaizinTypeBuffCardCount = 0;
		if( this._clientLogic != null )
		{
			curPeriodKaizinTypeBuffCardCount = 
				this._clientLogic._periodKaizinTypeBuffMgr.GetCurPeriodKaizinTypeBuffCardCount();
		}
		return curPeriodKaizinTypeBuffCardCount;
	}
	
	public KaizinType GetCurPeriodBuffKaizinType()
	{
		KaizinType curPeriodKaizinType = KaizinType.InvalidType;
		if( this._clientLogic != null )
		{
			curPeriodKaizinType = this._clientLogic._periodKaizinTypeBuffMgr.GetCurPeriodBuffKaizinType();
		}
		return curPeriodKaizinType;
	}

	/// <summary>
	/// Unlike its neighbours, this reads the remaining buff time without a client check.
	/// </summary>
	public System.TimeSpan GetGetPeriodBuffRemainTime()
	{
		System.TimeSpan timeSpan = this._clientLogic._periodKaizinTypeBuffMgr.GetPeriodBuffRemainTime();
		return timeSpan;
	}
	
	/// <summary>
	/// The supporter prices are delegated to ClientLogic; 0 when no client is attached.
	/// </summary>
	public int GetSupporterSetReqMoney()
	{
		int supporterSetReqMoney = 0;
		if( this._clientLogic != null )
		{
			supporterSetReqMoney = this._clientLogic.GetSupporterSetReqMoney();
		}
		return supporterSetReqMoney;
	}

	public int GetSupporterTypeChangeReqMoney()
	{
		int supporterTypeChangeReqMoney = 0;
		if( this._clientLogic != null )
		{
			supporterTypeChangeReqMoney = this._clientLogic.GetSupporterTypeChangeReqMoney();
		}
		return supporterTypeChangeReqMoney;
	}
	
	/// <summary>
	/// Returns the supporter base card for the given card number, or null with no client.
	/// </summary>
	public KaizinCardDataCv GetSupporterBaseCard( long kaizinCardNo )
	{
		KaizinCardDataCv kaizinCardDataCv = null;
		if( this._clientLogic != null )
		{
			kaizinCardDataCv = this._clientLogic._kaizinCardMgr.GetSupporterBaseCard( kaizinCardNo );
		}
		return kaizinCardDataCv;
	}

	/// <summary>
	/// The sale and quest times are returned as raw long values, with 0 when no client is attached.
	/// </summary>
	public long GetEcTimeSaleEndTime()
	{
		long endTime = 0;
		if( this._clientLogic != null )
		{
			endTime = this._clientLogic.GetEcTimeSaleEndTime();
		}
		return endTime;
	}

	public int GetEcTimeSaleTermMin()
	{
		int termMin = 0;
		if( this._clientLogic != null )
		{
			termMin = this._clientLogic.GetEcTimeSaleTermMin();
		}
		return termMin;
	}
	
	public long GetEventQuestBeginTime()
	{
		long beginTime = 0;
		if( this._clientLogic != null )
		{
			beginTime = this._clientLogic.GetEventQuestBeginTime();
		}
		return beginTime;
	}

	public long GetEventQuestEndTime()
	{
		long endTime = 0;
		if( this._clientLogic != null )
		{
			endTime = this._clientLogic.GetEventQuestEndTime();
		}
		return endTime;
	}

	// sv値の1(true):使用する
	//       0(false):使用しない
	public int GetEventQuestUseAllClear()
	{
		// The fallback 0 matches the server's "not used" value, so a missing client reads as
		// all-clear disabled.
		int useAllClear = 0;
		if( this._clientLogic != null )
		{
			useAllClear = this._clientLogic.GetEventQuestUseAllClear();
		}
		return useAllClear;
	}

	/// <summary>
	/// Read from ClientLogic's develop data; the fallback is 0.0f with no client.
	/// </summary>
	public float GetThirdReelSpeedMultiple()
	{
		float reelSpeedMultiple = 0.0f;
		if( this._clientLogic != null )
		{
			reelSpeedMultiple = this._clientLogic._developData.thirdReelSpeedMultiple;
		}
		return reelSpeedMultiple;
	}
}
