using System;
using System.Collections.Generic;

/// <summary>
/// ミッションテーブルマスタデータ
/// </summary>
[Serializable] public class MissionRecord
{
	public int id;						// ID
	public int stageId;					// ステージID
	public int no;						// エリアごとのミッション番号
	public string nameCapId;			// ミッション名テロップID
	public int difficulty;				// ミッション難易度
	public string iconSpPath;			// アイコン相対パス
	public string iconSpName;			// アイコン名
	public string imageName;			// ミッションアイコンの画像名
	public long missionBgId;			// ミッション背景DBのID
	public int missionType;				// ミッションタイプ
	public int repeat;					// タッチ回数
	/// <summary>
	/// MissionDbData reads the first three entries without a length check.
	/// </summary>
	public List<int> conquestValueList;	// 制圧力(7以前)／最大獲得コイン(8以降)
	public int reqCoins;				// 消費コイン
	public int exchangeRate;			// 基準相場
	public List<int> calcExchangeRateList;	// (4.0追加要素)
	public int rewardExp;				// 経験値
	public long rewardMoney;			// クレ戦力
	public long eventId;				// 波乗りイベントではない通常のバトル用

	public string descCapId;			// 説明テロップID

	//BigInt対応
	public Dictionary<string,object> normalMissionEventId;	// 通常ミッションイベントID
	public Dictionary<string,object> feverlMissionEventId;	// フィーバーミッションイベントID
	public Dictionary<string,object> finalMissionEventId;	// ファイナルミッションイベントID
	public Dictionary<string,object> recoveryEnergyEventId;	// 行動回数回復ポイントイベントID	マス目番号は使わず、「ダメージ、回復」が決まるとダメージを与えた手前のマス番号に決まる

	public int dropSlotPatternDbId;		// スロット排出パターンDBのid
	public List<int> coinPerSpinList;	// 1回転あたりの払い出し数
	public List<int> cards;				// 山札に入っている制圧カードID
	public int rewardCsp;				// CSP配布量
	public int rewardMission;			// 攻略配布量
	public int reqTickets;				// 封印枚数
	public List<int> clearItem;			// ミッションクリア時の配布アイテム
	public List<int> modeAcquireRarity;	// 各遊技モードの獲得レア

	//下記３つは元々チャレンジモードフラグと同じ意味を持つ（マイグレーション調査時にsSlotとなっていた）
	public int fileId;					// サーバからダウンロードするイラストファイルのID。０だったらダウンロードファイルを使わない
	public int unlockLevel;				// 解禁に必要なプレイヤーレベル	。０だったらチャレンジモードではない
	public int bossHeroEnemyId;			// ヒロインが倒したボスとアイドル画像に使う。０だったらチャレンジモードではない
	
	//op4リリース用
	public List<int> clearMoneyList;		// クリア報酬個数	ミッション番号+1
	public int dailyMissionDataDbId;		// (非表示)デイリーミッション確率DBのID
	public int cmSlotPatternGrpId;		// (非表示)CMスロットパターングループのID (3.2)
	public int cmSlotPatternProbGrpId;	// (非表示)CMスロットパターン確率グループのID (3.2)
	public int dnaSetDbId;				// DNAセットテーブルのIDを指定する
	public string deckRankCapDbId;		// デッキのランクDBのID
	public List<int> enemyEventIdList;	// 敵イベントIDリスト

	public int battleMissionInfoDbId;	// バトルミッション情報DB
}
