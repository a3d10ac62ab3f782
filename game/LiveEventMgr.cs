/*
 * Caches the server's live event list, card options and two per-weekday mission open time tables,
 * and answers queries about them against the current server time. UpdateLiveEvent replaces the
 * event list and both tables together, recomputes the item collection points, and sends an init
 * event the first time either table goes from null to set. Card option and event period checks
 * compare DateTime ticks with strict bounds. Mission checks pick the day's list by weekday index
 * and compare the time of day in milliseconds. Lookups on _allEvents other than IsExistLiveEvent
 * need UpdateLiveEvent to have run first.
 */
using System.Collections.Generic;
using System;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// Caches live event, card option and mission open time data sent by the server; time checks use
/// the current server time.
/// </summary>
public class LiveEventMgr{
	/// <summary>
	/// Replaced wholesale by UpdateLiveEvent; lookups by number or type return the first match in
	/// list order.
	/// </summary>
	private List<Entity.LiveEventScrap> _allEvents;//GetLiveEvents()
	/// <summary>
	/// Null until UpdateCardOptions runs, and while null GetActiveCardOption returns null.
	/// </summary>
	private List<Entity.CardOption> _cardOptions;//GetLiveEvents()
	/// <summary>
	/// Both open time tables are indexed by day of week, each day holding ranges of milliseconds
	/// since local midnight.
	/// </summary>
	private List<List<Entity.MissionTimeRange>> _missionOpenTimes;//GetLiveEvents()

	/// <summary>
	/// Read only by the event battle mission checks; _missionOpenTimes serves the daily mission
	/// checks.
	/// </summary>
	private List<List<Entity.MissionTimeRange>> _hqMissionOpenTimes;//GetLiveEvents()

	/// <summary>
	/// Overwritten on every UpdateLiveEvent and is 0 when the caller passes no value.
	/// </summary>
	public int _collectionEventNo{//GetLiveEvents() 「これから始める...」とか表示するため、終わったイベントの報酬受け取り次第０扱いになる
		get;
		private set;
	}
	/// <summary>
	/// Kept only while the type 1 event matches _collectionEventNo; UpdateUnifiedChanged can
	/// overwrite it later.
	/// </summary>
	public int _collectionPoint{//アイテムコレクションPT
		get;
		private set;
	}

	public LiveEventMgr(){}

	//ゲーム開始時
	public void Init(){}

	/*==================================================================*/
	// ホーム画面でイベント表示出す時
	/*==================================================================*/
	public void UpdateLiveEvent( List<Entity.LiveEventScrap> allEvents, List<List<Entity.MissionTimeRange>> missionOpenTimes, List<List<Entity.MissionTimeRange>> hqMissionOpenTimes, int collectinEventNo=0, int collectionPoint=0 ){
		// Assigned first so that GetEventByEventType further down searches the new list.
		_allEvents			= allEvents;
		//開放時刻データが初めて設定されたかチェック
		bool isNeedUpdate = false;
		// Only a null to non-null change counts. A first call with tables sends the init event, a
		// second call with tables sends nothing, and passing null and then tables again sends it
		// again.
		if ( _missionOpenTimes==null && missionOpenTimes!=null ){
			isNeedUpdate = true;
		}
		_missionOpenTimes	= missionOpenTimes;

		if ( _hqMissionOpenTimes==null && hqMissionOpenTimes!=null ){
			isNeedUpdate = true;
		}
		_hqMissionOpenTimes	= hqMissionOpenTimes;
		//データが設定されたので初期化イベントを送る
		if ( isNeedUpdate ) {
			// Sent after both tables are assigned, so listeners read the new data.
			ClCvEventMgr.SendDailyMissionOpenTimesInitEvent();
		}
		//-------------------------------------------

		_collectionEventNo	= collectinEventNo;

		// Event type 1 is treated here as the item collection event; its points are kept only
		// while that event's number matches _collectionEventNo, otherwise they read 0.
		Entity.LiveEventScrap eventData = GetEventByEventType( 1 );
		//アイテムコレクションイベントが一致しないときは0になる
		if ( eventData!=null && eventData.eventNo == _collectionEventNo ) {
			//終わってない
			_collectionPoint = collectionPoint;
		} else {
			// With collectinEventNo 5, a type 1 event numbered 5 keeps collectionPoint; one
			// numbered 6, or no type 1 event at all, gives 0.
			_collectionPoint = 0;
		}
	}

	public void UpdateCardOptions( List<Entity.CardOption> cardOptions ){
		_cardOptions = cardOptions;
	}
	
	//イベントの報酬受け取った時とかにデータを更新する
	public void UpdateUnifiedChanged( Entity.EventPntChanged itemCollectionPnt ){
		//イベント期間中のみ回の値をとってくる
		if ( itemCollectionPnt != null ) {
			// A null argument leaves the points unchanged; no event number check is made here.
			_collectionPoint = itemCollectionPnt.now;
		}
	}

	/*==================================================================*/
	// ゲームをプレイ中
	/*==================================================================*/
	//atkMulを取得する
	public int GetLimitedPeriodAtkMul( int kaizinCardGroupId ){
		// 1 is the neutral multiplier used when no option is active.
		int retMul = 1;
		Entity.CardOption cardOption = GetActiveCardOption ( kaizinCardGroupId );
		if ( cardOption != null ) {
			retMul = cardOption.atkMul;
		}
		return retMul;
	}

	//attackMulがあるかチェックする
	public Entity.CardOption GetActiveCardOption( int kaizinCardGroupId ){
		if ( _cardOptions == null ) {
			return null;
		}

		// Only the first option with this itemId is checked, so a later duplicate is never
		// returned even when the first is out of period.
		int index = _cardOptions.FindIndex(
			delegate( Entity.CardOption data ){
				return data.itemId == kaizinCardGroupId;
			}
		);
		Entity.CardOption cardOption = null;

		if ( index != -1 ) {
			Entity.CardOption data = _cardOptions[index];
			long beginTime = CommonFunc.ConvertServerTimeStampToDateTime( data.beginDate ).Ticks;//開始時刻
			long endTime = CommonFunc.ConvertServerTimeStampToDateTime( data.endDate ).Ticks;//終了時刻

			//今の時刻を取る
			long curTime = TimeMgr.GetCurServerDateTime ().Ticks;
			// Strict bounds: a time exactly at beginDate or endDate counts as inactive.
			if ( curTime>beginTime && curTime<endTime ) {
				cardOption = data;
			}
		}

		return cardOption;
	}
	//ブーストイベント開催中かどうか
	public bool IsOpenEventBattleMission(){
		Entity.MissionTimeRange curActiveInfo = GetEventBattleMissionActiveInfo ();
		if ( curActiveInfo != null ) {
			return true;
		}
		return false;
	}
	//ブーストイベント開催中かどうか
	public Entity.MissionTimeRange GetEventBattleMissionActiveInfo(){
		
		if ( _hqMissionOpenTimes == null ) {
			return null;
		}
		
		// (int)key indexes the outer list, so the table must have an entry for that weekday value.
		DayOfWeek key = ClientCommonFunc.GetRbDayOfWeek();
		
		//今の曜日を取得------------------------------
		List<Entity.MissionTimeRange> missionOpenTimeList = _hqMissionOpenTimes [(int)key];
		DateTime curTime = TimeMgr.GetCurServerDateTime ();
		DateTime nationTime = TimeMgr.GetNationDateTime ( curTime );
		// Milliseconds are dropped: 10:30:15.900 becomes 37,815,000.
		TimeSpan t = new TimeSpan ( nationTime.Hour, nationTime.Minute, nationTime.Second);
		double curMSec = t.TotalMilliseconds;
		
		int index = missionOpenTimeList.FindIndex(
			delegate( Entity.MissionTimeRange data ){
				// Strict bounds, and the first matching range wins.
				return curMSec > data.begin && curMSec < data.end;
			}
		);
		
		Entity.MissionTimeRange retData = null;
		if ( index != -1 ) {
			retData = missionOpenTimeList[ index ];
		}
		
		return retData;
	}

	//デイリーミッション開催中かどうか
	public bool IsOpenDailyMission(){
		Entity.MissionTimeRange curActiveInfo = GetDailyMissionActiveInfo ();
		if ( curActiveInfo != null ) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same steps as GetEventBattleMissionActiveInfo but over the daily table.
	/// </summary>
	public Entity.MissionTimeRange GetDailyMissionActiveInfo(){
		
		if ( _missionOpenTimes == null ) {
			return null;
		}
		
		DayOfWeek key = ClientCommonFunc.GetRbDayOfWeek();
		
		//今の曜日を取得------------------------------
		List<Entity.MissionTimeRange> missionOpenTimeList = _missionOpenTimes [(int)key];
		DateTime curTime = TimeMgr.GetCurServerDateTime ();
		DateTime nationTime = TimeMgr.GetNationDateTime ( curTime );
		TimeSpan t = new TimeSpan ( nationTime.Hour, nationTime.Minute, nationTime.Second);
		double curMSec = t.TotalMilliseconds;
		
		int index = missionOpenTimeList.FindIndex(
			delegate( Entity.MissionTimeRange data ){
				return curMSec > data.begin && curMSec < data.end;
			}
		);

		Entity.MissionTimeRange retData = null;
		if ( index != -1 ) {
			retData = missionOpenTimeList[ index ];
		}
		
		return retData;
	}

	//次のデイリーミッション開催中を取得
	public Entity.MissionTimeRange GetNextDailyMissionActiveInfo(){
	
		if ( _missionOpenTimes == null ) {
			return null;
		}
		
		//開放情報が一つもない場合があるので
		if (_missionOpenTimes.Count == 0) {
			return null;
		}

		DayOfWeek key = ClientCommonFunc.GetRbDayOfWeek();

		//今の曜日を取得------------------------------
		List<Entity.MissionTimeRange> missionOpenTimeList = _missionOpenTimes [(int)key];
		DateTime curTime = TimeMgr.GetCurServerDateTime ();
		DateTime nationTime = TimeMgr.GetNationDateTime ( curTime );
		TimeSpan t = new TimeSpan ( nationTime.Hour, nationTime.Minute, nationTime.Second);
		double curMSec = t.TotalMilliseconds;
		
		//現在の開催中を取得する
		int index = missionOpenTimeList.FindLastIndex(
			delegate( Entity.MissionTimeRange data ){
				return curMSec > data.end;
			}
		);

		Entity.MissionTimeRange retData = null;
		int nextIndex = index + 1;
		// nextIndex is never below 0, so the else branch covers only the case where today's ranges
		// have all ended or today's list is empty.
		if ( nextIndex>-1 && nextIndex<missionOpenTimeList.Count ){
			retData = missionOpenTimeList[ nextIndex ];
		} else if ( nextIndex >= missionOpenTimeList.Count ) {
			//のこされている配列
			//null防止
			int key2 = (int)key+1;
			// Searches forward from tomorrow, wrapping from the last day to day 0, and stops at
			// the first day with ranges or after a full loop.
			while ( true ) {
				// Wraps from the last day back to day 0.
				if ( key2 >= _missionOpenTimes.Count ) {
					key2 = 0;
				}
				List<Entity.MissionTimeRange> tmsionOpenTimeList1 = _missionOpenTimes[key2];
				if ( tmsionOpenTimeList1 != null ) {
					if ( tmsionOpenTimeList1.Count > 0 ) {
						break;
					}
				}
				++key2;
				
				//ループを一周した時に検索処理を止める
				if ( key2 == (int)key+1 ) {
					break;
				}
			}

			// A loop that stopped at key+1 past the end needs wrapping again before indexing.
			if ( key2 >= _missionOpenTimes.Count ) {
				key2 = 0;
			}
			missionOpenTimeList = _missionOpenTimes [key2];
			if ( missionOpenTimeList != null ) {
				if ( missionOpenTimeList.Count>0 ) {
					// The earliest range of the first later day with ranges; if no day has any,
					// retData stays null.
					int retIndex = 0;
					retData = missionOpenTimeList[ retIndex ];
				}
			}
		}
		
		return retData;
	}

	/*==================================================================*/
	// 受け取り報酬ダイアログが開かれている時
	/*==================================================================*/
	public bool IsExistEvent( int liveEventType ) {
		bool exist = false;

		// As with card options, only the first event of this type is checked against its period,
		// with strict bounds.
		int index = _allEvents.FindIndex(
			delegate( Entity.LiveEventScrap data ){
				return data.eventType == liveEventType;
			}
		);
		if ( index != -1 ) {
			Entity.LiveEventScrap liveEventScrap = _allEvents[index];
			long beginTime = CommonFunc.ConvertServerTimeStampToDateTime(liveEventScrap.beginTime).Ticks;
			long endTime = CommonFunc.ConvertServerTimeStampToDateTime(liveEventScrap.endTime).Ticks;
			long curTime = TimeMgr.GetCurServerDateTime ().Ticks;
			if ( curTime>beginTime && curTime<endTime ) {
				exist = true;
			}
		}

		return exist;
	}
	
	//=====================================================
	public bool IsExistEventByNo( int eventNo ) {
		
		// Existence here ignores begin and end times, unlike IsExistEvent.
		Entity.LiveEventScrap liveEvent = GetEvent ( eventNo );
		
		if ( liveEvent != null ) {
			return true;
		}
		
		return false;
	}
	
	public Entity.LiveEventScrap GetEvent( int eventNo ) {
		
		int index = _allEvents.FindIndex(
			delegate( Entity.LiveEventScrap data ){
				return data.eventNo == eventNo;
			}
		);
		Entity.LiveEventScrap retData = null;
		if ( index != -1 ) {
			retData = _allEvents [index];
		}
		return retData;
	}
	
	//=====================================================
	public Entity.LiveEventScrap GetEventByEventType( int liveEventType ) {

		int index = _allEvents.FindIndex(
			delegate( Entity.LiveEventScrap data ){
				return data.eventType == liveEventType;
			}
		);
		Entity.LiveEventScrap retData = null;
		if ( index != -1 ) {
			retData = _allEvents [index];
		}
		return retData;
	}

	/*==================================================================*/
	// ぶん回し中にイベント終了したとき
	/*==================================================================*/
	public bool IsExistLiveEvent (){
		// Null-safe, unlike the other lookups on _allEvents.
		if ( _allEvents != null && _allEvents.Count > 0 ) {
			return true;
		}
		return false;
	}

	/*==================================================================*/
	// ミッションクリア後のサーバ連携したとき
	/*==================================================================*/
	public List<LiveEventCvData> GetLiveEventDataCvList (){
		// A new list is built on each call and is empty when there are no events.
		List<LiveEventCvData> liveEventCvDataList = new List<LiveEventCvData> ();
		if ( IsExistLiveEvent ( ) ) {
			foreach ( Entity.LiveEventScrap data in _allEvents ) {
				liveEventCvDataList.Add( new LiveEventCvData( data ) );
			}
		}

		return liveEventCvDataList;
	}
}
