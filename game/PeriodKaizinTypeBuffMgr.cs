/*
 * Works out the period buff on kaizin types from the united data the server sends. Update stores
 * that data, and IsPeriodKaizinTypeBuff reports whether the period has begun.
 * GetCurPeriodBuffKaizinType finds today's buffed type by alternating between table ids 1 and 2
 * every interval days since the begin time, and caches it per day.
 * GetCurPeriodKaizinTypeBuffCardCount counts deck cards of that type. GetPeriodBuffRemainTime
 * gives the time left until 23:59 on the current period's end day. An interval of 0 is treated as
 * 7.
 */
using UnityEngine;
using System;

public class PeriodKaizinTypeBuffMgr {

	private ClientLogic _clientLogic;
	private Entity.UnitedClass _unitedClass;
	private DateTime _dateTimeToCalCurKaizinType = DateTime.MinValue;
	private KaizinType _curPeriodBuffKaizinType  = KaizinType.InvalidType;

	public PeriodKaizinTypeBuffMgr( ClientLogic clientLogic ){
		_clientLogic = clientLogic;
	}

	/*=========================================================================*/
	// ユナイテッドデータ取得したときのアップデート処理
	/*=========================================================================*/
	public void Update( Entity.UnitedClass unitedClass ){
		_unitedClass = unitedClass;

		//interval補正（csvが空で送られてくるので、インターバル）
		if ( _unitedClass.isBegin && _unitedClass.interval <= 0 ) {
			_unitedClass.interval = 7;
		}
	}

	public bool IsPeriodKaizinTypeBuff(){
		bool ret = false;
		//開催状態分データが来なかった時のため
		if ( _unitedClass != null && _unitedClass.isBegin ) {
			ret = _unitedClass.isBegin;
		}
		return ret;
	}

	/*=========================================================================*/
	// 現在の期間ブースト対象カード枚数取得
	/*=========================================================================*/
	//デッキ内の、一致する総数を取得
	public int GetCurPeriodKaizinTypeBuffCardCount(){
		int ret = 0;
		// Gives 0 when no data has arrived or the period has not begun.
		if ( !IsPeriodKaizinTypeBuff( ) ) {
			return ret;
		}

		KaizinType tmpKaizinType = GetCurPeriodBuffKaizinType();
		DeckCvData deckCvData = _clientLogic._kaizinCardMgr.GetCurDeckCvData ();
		for ( int i=0; i<deckCvData._kaizinCardDataCvList.Count; ++i ) {
			KaizinCardDataCv cardData = deckCvData._kaizinCardDataCvList[i];
			KaizinCardDbData kaizinCardDbData = KaizinCardDbMgr.Instance.GetKaizinCardDbData ( cardData._id );
			//存在するか判定して取得
			if ( kaizinCardDbData.kaizinType == tmpKaizinType ) {
				ret++;
			}
		}

		return ret;
	}

	//テーブルIDは1,2で取得
	public KaizinType GetCurPeriodBuffKaizinType(){
		if ( !IsPeriodKaizinTypeBuff( ) ) {
			return KaizinType.InvalidType;
		}

		//一日に一回計算し直す
		DateTime dateTimeNow = TimeMgr.GetCurServerDateTime ();
		// The cache is keyed on the server day of year, so the table is looked up at most once per
		// day once a row is found.
		if ( _dateTimeToCalCurKaizinType == DateTime.MinValue || dateTimeNow.DayOfYear != _dateTimeToCalCurKaizinType.DayOfYear ) {

			//サーバ開始時刻を取得
			DateTime beginDate = CommonFunc.ConvertServerTimeStampToDateTime ( _unitedClass.beginTime );

			//開始日付と経過日数を取得する
			TimeSpan diff = dateTimeNow - beginDate;

			//サーバからはCSV通りの数値しかこないので、指定が0でも7に補正
			int interval = _unitedClass.interval;
			if ( _unitedClass.interval == 0 ) {
				interval = 7;
			}
			// Example: 10 days since begin with interval 7 gives 10/7 = 1.43, cut to 1, and 1 % 2
			// = 1, so table id 2; days 0 to 6 give table id 1.
			int periodType	  = (int)(diff.Days/(float)interval) % 2;

			//ブーストがかかってる側を取ってくる
			int table_id	  = periodType + 1;

			//現在の国選択を取得
			KaizinType selectedNationKaizin = ClCvCommonInterface.Instance._clCtrl.GetLeaderKaizinType();

			PerioKaizinTypeBuffDbData perioKaizinTypeBuffDbData =  PerioKaizinTypeBuffDbMgr.Instance.GetPerioKaizinTypeBuffDbData ( table_id, selectedNationKaizin );
			// With no matching row the cache time is not stored, so the next call retries and the
			// last cached type is returned.
			if ( perioKaizinTypeBuffDbData != null ) {
				//キャッシュ計算
				_dateTimeToCalCurKaizinType = dateTimeNow;
				_curPeriodBuffKaizinType = perioKaizinTypeBuffDbData._periodBuffKaizinType;
			}
		}

		return _curPeriodBuffKaizinType;
	}

	/// <summary>
	/// 現在の期間ブーストの残り時間取得
	/// 期間最終日の23:59までを残り時間とする
	/// </summary>
	public TimeSpan GetPeriodBuffRemainTime(){
		if ( !IsPeriodKaizinTypeBuff ( ) ) {
			// TimeSpan.MinValue stands for no active buff.
			return TimeSpan.MinValue;
		}

		//現在の日付取得
		DateTime curTime = TimeMgr.GetCurServerDateTime ();
		DateTime curNationTime = TimeMgr.GetNationDateTime ( curTime );

		//サーバ送られてくる
		DateTime beginTime = CommonFunc.ConvertServerTimeStampToDateTime ( _unitedClass.beginTime );
		DateTime beginNationTime = TimeMgr.GetNationDateTime ( beginTime );

		//差分計算
		TimeSpan diff = curNationTime - beginNationTime;
		//サーバからはCSV通りの数値しかこないので、指定が0でも7に補正
		int interval = _unitedClass.interval;
		if ( _unitedClass.interval == 0 ) {
			interval = 7;
		}
		// Example: 10 days after begin with interval 7 gives periodNum 1 and diffDay 14, so the
		// end is begin day plus 14 at 23:59 nation time.
		int periodNum = (int)Math.Truncate( diff.Days/(double)interval ); //何個目の期間か
		int diffDay = (int)(interval * (periodNum+1)); //何日経過後から終わる期間か
		DateTime periodShouldEndTime = beginNationTime.AddDays( diffDay ); //何日経過後から終わる期間か
		DateTime periodEndTime = new DateTime ( periodShouldEndTime.Year, periodShouldEndTime.Month, periodShouldEndTime.Day, 23, 59, 0 );
		TimeSpan remainTime = periodEndTime - curNationTime;
		return remainTime;
	}
}
