/*
 * Converts a loaded MissionRecord into the mission entry the game reads and answers per-level
 * questions about it. The constructor copies the scalar fields, chooses the icon path by
 * RbResources.Instance.useBundle, and turns the record's string-keyed event tables into int
 * dictionaries. The getters take a mission level of 0, 1 or 2 for the normal, fever and final
 * modes and use it to index the per-level lists and dictionaries.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// ミッションテーブルデータクラス
/// </summary>
public class MissionDbData
{
	public int id;							// ID
	public int stageId;						// ステージID
	public int no;							// エリアごとのミッション番号
	public string nameCapId;				// ミッション名テロップID
	public MissionDifficulty difficulty;	// ミッション難易度
	public string iconPath;					// アイコンの相対パス
	public string imageName;				// ミッションアイコンの画像名
	public long missionBgId;				// ミッション背景DBのID

	public MissionType missionType;			// ミッションタイプ
	public int repeatCount;					// タッチ回数
	public int reqCoin;						// 消費コイン
	public int exchangeRate;				// 基準相場
	public int rewardExp;					// 経験値
	public long rewardMoney;				// クレ戦力

	public long eventId;					// イベントID

	public string descCapId;				// 説明テロップID

	public int rewardMission;				// 攻略配布量 

	public int dropSlotPatternDbId;			// スロット排出パターンDBのid
	public int rewardCsp;					// CSP配布量
	public int reqTickets;					// 封印枚数

	public int missionEventField;			// ミッションイベントのフィールドID

	public int unlockLevel;					// チャレンジモード解禁に必要なプレイヤーレベル	。０だったらチャレンジモードではない
	public int bossHeroEnemyId;				// ヒロインが倒したボスとアイドル画像に使う。０だったらチャレンジモードではない

	public int dailyMissionDataDbId;		// (非表示)デイリーミッション確率DBのID
	public int cmSlotPatternGrpId;			// CMスロットパターングループ
	public int cmSlotPatternProbGrpId;		// CMスロットパターン確率グループ
	public int dnaSetDbId;					// DNAセットテーブルのIDを指定する

	public string deckRankCapDbId;			// デッキのランクDBのID

	public int battleMissionInfoDbId;		// バトルミッション情報DB

	/// <summary>
	/// Keyed by mission level 0 to 2 and filled from the first three entries of the record's list.
	/// </summary>
	public Dictionary<int, int> conquestValueDic = new Dictionary<int, int>();			// ミッション制圧力(7以前)／最大獲得コイン(8以降)
	public List<int> calcExchangeRateList = new List<int>();							// (FEVER・FINAL)の基準相場
	public int requiredMissionDbId = -1;												// 前提ミッションID
	public Dictionary<int, int> _normalEnemyEventIdDic = new Dictionary<int, int>();	// 通常ミッションイベントID
	public Dictionary<int, int> _feverEnemyEventIdDic = new Dictionary<int, int>();		// フィーバーミッションイベントID
	public Dictionary<int, int> _finalEnemyEventIdDic = new Dictionary<int, int>();		// ファイナルミッションイベントID
	public Dictionary<int, int> recoveryEnergyEventIdDic = new Dictionary<int, int>();	// 行動回数回復ポイントイベントID	マス目番号は使わず、「ダメージ、回復」が決まるとダメージを与えた手前のマス番号に決まる
	public List<int> coinPerSpinList = new List<int>();									// 1回転あたりの払い出し数
	public List<int> cards = new List<int>();											// 山札に入っている制圧カードID
	public List<int> clearItem = new List<int>();										// ミッションクリア時の配布アイテム
	public List<int> modeAcquireRarity = new List<int>();								// 各遊技モードの獲得レア
	public List<int> clearMoneyList = new List<int>();									// クリア報酬個数	ミッション番号+1
	public List<int> enemyEventIdList = new List<int>();								// (非表示)バトルミッション敵イベントリスト

	public MissionDbData( MissionRecord record )
	{
		this.id				= record.id;
		this.stageId		= record.stageId;
		this.no				= record.no;
		this.nameCapId		= record.nameCapId;
		// The raw int difficulty is mapped to the enum through MissionDbMgr.GetMissionDifficulty.
		this.difficulty		= MissionDbMgr.GetMissionDifficulty( record.difficulty );

		if ( RbResources.Instance.useBundle ) {
			this.iconPath		= record.iconSpName;
		}
		else {
			this.iconPath		= record.iconSpPath + record.iconSpName;
		}

		this.imageName		= record.imageName;
		this.missionBgId	= record.missionBgId;
		this.missionType	= (MissionType)record.missionType;
		this.repeatCount	= record.repeat;
		// conquestValueList needs at least three entries, or the indexer throws
		// ArgumentOutOfRangeException; any entries past the third are ignored.
		this.conquestValueDic.Add( 0, record.conquestValueList[0] );
		this.conquestValueDic.Add( 1, record.conquestValueList[1] );
		this.conquestValueDic.Add( 2, record.conquestValueList[2] );
		this.reqCoin		= record.reqCoins;
		this.exchangeRate	= record.exchangeRate;
		// AddRange throws ArgumentNullException on a null list. The record must therefore supply
		// calcExchangeRateList, clearItem and modeAcquireRarity, while the lists guarded below may
		// be absent and then stay empty.
		this.calcExchangeRateList.AddRange( record.calcExchangeRateList );
		this.rewardExp		= record.rewardExp;
		this.rewardMoney	= record.rewardMoney;
		this.eventId		= record.eventId;
		this.descCapId		= record.descCapId;
		this.requiredMissionDbId = -1;

		this.rewardMission	= record.rewardMission;

		if ( record.coinPerSpinList != null ) {
			this.coinPerSpinList.AddRange( record.coinPerSpinList );
		}
		AddToDbDataDic( record.normalMissionEventId, this._normalEnemyEventIdDic );
		AddToDbDataDic( record.feverlMissionEventId, this._feverEnemyEventIdDic );
		AddToDbDataDic( record.finalMissionEventId, this._finalEnemyEventIdDic );

		// This uses the same conversion as AddToDbDataDic, applied to the recovery-point table.
		foreach ( KeyValuePair<string,object> _pair in record.recoveryEnergyEventId ) {
			int _keyVal = Convert.ToInt32( _pair.Key );
			int _valueVal = Convert.ToInt32( _pair.Value );
			this.recoveryEnergyEventIdDic.Add( _keyVal, _valueVal );
		}

		this.dropSlotPatternDbId = record.dropSlotPatternDbId;

		if ( record.cards != null ) {
			this.cards.AddRange( record.cards );
		}
		this.rewardCsp		= record.rewardCsp;
		this.reqTickets		= record.reqTickets;

		this.clearItem.AddRange( record.clearItem );
		this.modeAcquireRarity.AddRange( record.modeAcquireRarity );

		//下記３つは元々チャレンジモードフラグと同じ意味を持つ（マイグレーション調査時にsSlotとなっていた）
		this.missionEventField	= record.fileId;
		this.unlockLevel		= record.unlockLevel;
		this.bossHeroEnemyId	= record.bossHeroEnemyId;
		
		//op4リリース用
		if ( record.clearMoneyList != null ) {
			this.clearMoneyList.AddRange( record.clearMoneyList );
		}
		this.dailyMissionDataDbId	= record.dailyMissionDataDbId;
		this.cmSlotPatternGrpId		= record.cmSlotPatternGrpId;
		this.cmSlotPatternProbGrpId	= record.cmSlotPatternProbGrpId;
		this.dnaSetDbId				= record.dnaSetDbId;
		this.deckRankCapDbId		= record.deckRankCapDbId;
		if ( record.enemyEventIdList != null ) {
			this.enemyEventIdList.AddRange( record.enemyEventIdList );
		}
	
		this.battleMissionInfoDbId		= record.battleMissionInfoDbId;
	}

	// レコード情報をディクショナリに格納する
	private void AddToDbDataDic( Dictionary<string,object> recordDic, Dictionary<int,int> dbDataDic )
	{
		// Keys arrive as strings and values as objects, so both pass through Convert.ToInt32; for
		// example, key "3" with value 7 becomes 3 → 7. Keys that convert to the same int, such as
		// "3" and "03", make Add throw.
		foreach ( KeyValuePair<string,object> _pair in recordDic ) {
			int _keyVal   = Convert.ToInt32( _pair.Key );
			int _valueVal = Convert.ToInt32( _pair.Value );
			dbDataDic.Add( _keyVal, _valueVal );
		}
	}

	// カードＩＤを取得
	// ＋特殊スロット対応で、遊技状態とカードスロットのパターンからカードIDを取得する
	public int GetCardEventId( int missionLv, int cmSlotPatternId )
	{
		Dictionary<int, int> _enemyEventIdDic = null;
		// missionLv 0, 1 and 2 select the normal, fever and final tables. Any other value leaves
		// the table null, so the lookup below throws NullReferenceException. A pattern id missing
		// from the chosen table throws KeyNotFoundException.
		switch ( missionLv ) {
			case 0:
				_enemyEventIdDic = this._normalEnemyEventIdDic;
				break;
			case 1:
				_enemyEventIdDic = this._feverEnemyEventIdDic;
				break;
			case 2:
				_enemyEventIdDic = this._finalEnemyEventIdDic;
				break;
			default :
				break;
		}

		return _enemyEventIdDic[cmSlotPatternId];
	}

	// 敵データＩＤを取得
	public long GetEnemyEventId( int missionLv, int cmSlotPatternId )
	{
		Dictionary<int, int> _enemyEventIdDic = null;
		// This uses the same table choice as GetCardEventId; the stored int is widened to long on
		// return.
		switch ( missionLv ) {
			case 0:
				_enemyEventIdDic = this._normalEnemyEventIdDic;
				break;
			case 1:
				_enemyEventIdDic = this._feverEnemyEventIdDic;
				break;
			case 2:
				_enemyEventIdDic = this._finalEnemyEventIdDic;
				break;
			default :
				break;
		}

		return _enemyEventIdDic[cmSlotPatternId];
	}

	// 行動回数回復ポイントにダメージを与えた際のイベントＩＤを取得
	// ＋特殊スロット対応で、カードスロットのパターンからカードＩＤを取得する
	public int GetRecoveryEnergyEventId( int cmSlotPatternId )
	{
		// A pattern id that is not in the table throws KeyNotFoundException.
		return this.recoveryEnergyEventIdDic[cmSlotPatternId];
	}

	// 必要総額(お馴染みの消費コイン×基準相場で求まるアレ)
	public int GetRequiredMoney()
	{
		// A plain int product; for example, 30 coins at a rate of 20 gives 600.
		int _requiredMoney = reqCoin * exchangeRate;
		return _requiredMoney;
	}

	// 1回転あたりのコイン払い出し数

	public int GetCoinPerSpin( int missionLv )
	{
		// missionLv indexes the list directly, so the list needs an entry for each level used. A
		// record without coinPerSpinList leaves the list empty, and any call then throws.
		int _coinPerSpin = coinPerSpinList[missionLv];
		return _coinPerSpin;
	}

	// ミッションの制圧力(7以前)／最大獲得コイン(8以降)
	public int GetConquestValue( int missionLv )
	{
		int conquestValue = conquestValueDic[missionLv];

		//チュートリアルバトル中の初球は特殊に10だけ硬貨が出るようにしている。
		if ( ClCvCommonInterface._sceneEvtUiCtrl != null) {
			bool isDoingTutorial = ClCvCommonInterface._sceneEvtUiCtrl.IsDoingTutorial();
			if ( isDoingTutorial ) {
				switch ( this.id ) {
					case 1101001: conquestValue = 10;	break;
					case 1101002: conquestValue = 10;	break;
					case 1101003: conquestValue = 10;	break;
					case 1101004: conquestValue = 10;	break;
					
					default :
						break;
				}
			}
		}

		return conquestValue;
	}

	// 基準相場に乗算する補正値
	public int GetCalcExchangeRate( int missionLv )
	{
		// An index past the end of the list throws ArgumentOutOfRangeException.
		int _calcExchangeRate = calcExchangeRateList[missionLv];

		return _calcExchangeRate;
	}

	// バトルミッション用の敵イベントＩＤを引数にセットして、値を取得する
	public void GetEnemyEventIdListForBattleMission( out List<int> idList )
	{
		// The caller receives a new list, so changing it leaves the stored enemyEventIdList
		// untouched.
		idList = new List<int>();
		idList.AddRange( this.enemyEventIdList );
	}
}
