/// <summary>
/// Shared client constants: screen size, sentinel values for invalid ids and indexes, divisors for
/// splitting stage numbers into world, area and stage, pseudo-stage numbers for missions, slot and
/// enemy limits, debuff state ids and assorted limits. Everything is a compile-time const, so
/// values are inlined at each use. The invalid markers do not share one value: DropItemLv, SlotId
/// and DbId use 0, while the rest use -1, so each check must use its matching constant.
/// </summary>
public class ClientCommonDefine
{
	#region 画像

	/// <summary>
	/// A 720 by 1280 layout, taller than it is wide.
	/// </summary>
	public const int ScreenWidth = 720;
	public const int ScreenHeight = 1280;
	public const int InvalidValue = -1;
	public const int InvalidIndex = -1;
	public const int InvalidNo = -1;
	public const int InvalidDropItemLv = 0;
	public const int InvalidInitGuts = -1;
	public const long InvalidPlayerId = -1;
	public const int InvalidSlotId = 0;
	public const int InvalidErrorCode = -1;

	public const int InvalidDbId = 0;

	// どのワールドか算出するための数.
	public const int WorldNoFigure = 1000000;

	// どのエリアか算出するための数.
	public const int AreaNoFigure = 100000;

	// どのステージか算出するための数.
	public const int StageNoFigure = 1000;

	// 秘密ミッション疑似ステージ
	public const int SecretMissionStageNo = 1;

	// デイリーミッション疑似ステージ
	public const int DailyMissionStageNo = 2;

	// 討伐ミッション疑似ステージ
	public const int BattleMissionStageNo = 3;

	// 奪還ミッション疑似ステージ
	public const int AssaultMissionStageNo = 4;

	public const int DnaCodeDbIdFigure = 100000000;

	/// <summary>
	/// Backslash separators make this a Windows-style path relative to the project root.
	/// </summary>
	public const string DbPath = "Assets\\Resources\\DB\\";

	public const int WorldNo = 1;
	public const int EventWorldNo = 9;
	/// <summary>
	/// By plain arithmetic, 9103000 / WorldNoFigure = 9, which is EventWorldNo. (9103000 %
	/// AreaNoFigure) / StageNoFigure = 3, which is BattleMissionStageNo. For 9104000 the same steps
	/// give 9 and 4, which is AssaultMissionStageNo.
	/// </summary>
	public const int BattleMissionStageDbId = 9103000;
	public const int AssaultMissionStageDbId = 9104000;
	public const int AreaClearedValue = 9999999;
	public const int SlotCountPerSlotList = 4;
	/// <summary>
	/// Three lists of four slots give 12 slots in all.
	/// </summary>
	public const int SlotListCount = 3;
	public const int NonLiveEventId = 0;

	public const int DefaultSlotGroupId = 0;//デフォルトのスロットによる挙動を示すグループID
	public const int InvalidSpeed = -1; // 無効な速度
	/// <summary>
	/// TopSpeed (-2) and InvalidSpeed (-1) are both negative sentinels, so code must compare
	/// against each by name rather than testing for a negative value.
	/// </summary>
	public const int TopSpeed = -2;
	public const int MaxEnemyCount = 3;
	public const int MaxBattleSlotCount = 3;
	public const int MaxMissionDropItemLv = 3;
	public const int DefaultStringLength = 1024; // 文字列長のデフォルト
	public const float MaxProb = 1.0f; // 確率の最大値

	// 方向
	public const int PlaceRightFront = 1; // 右前
	/// <summary>
	/// The sign of the value carries the direction: 1 is right front, -1 is left front and 0 means
	/// no change.
	/// </summary>
	public const int Equal = 0; // 変化なし
	public const int PlaceLeftFront = -1; // 左前

	public const int NotFoundErrorStatus = 404;

	// 色設定のデフォルトと最大値
	public const int MinColorValue = 0; // 最小値
	public const int MaxColorValue = 255; // 最大値

	public const int MaxPresentStoreDays = 30; // プレゼントの保管日数

	public const int MaxRaidFindConditionCount = 3;

	// 各マスターごとにトラップアイテムの割り振りが違っているのでそのIndex####################################
	public const int CmSlotId_Joker = 7;
	public const int TmSlotId_Joker = 6;
	public const int RmSlotId_Joker = 7;
	public const int TrapNormalItemDbId = 3; // 「心に深い傷」という何もない状態以外使われない、ものをDBのID
	#endregion
	
	#region デバフ
	public const int NormalStateDbId = 1; //通常状態
	public const int ParalysisStateDbId = 3; //麻痺しているときのデバフID
	public const int RevivalStateDbId = 4; //致命傷からの復活状態
	public const int InnerInjuryStateDbId = 6; //戦闘不能状態は「内部損傷」
	#endregion
	
	// #repmis 複数敵の３体目からちょうどサポートが動くため、フレンド人数はマジックナンバーになっている
	public const int FriendCountToSupportBattle = 2;
	public const int MaxMaximumModeCount = 6; // 極限モードレベルの最大値
	// ランキングの最大表示人数
	public const long MaxRankingBoardItemCount = 15;
	// CMパットのパターンも同じくチュートリアルでしか使われない
	public const int BeginnerCmSlotPatternGroupId = 99; //チュートリアル用
	public const int BeginnerCmSlotPatternId = 0;
	// 装備できる部品の数（CM＋IM）
	public const int MaxEquipPartsSlotCnt = 3;
	public const int MaxOneKaizinCardDamage = 9999999;
	
	/// <summary>
	/// 1000*60*60*24 = 86,400,000 is computed as int, which fits without overflow, and is then
	/// widened to long.
	/// </summary>
	public const long MillisecondPerDay = 1000 * 60 * 60 * 24;
	
	// カロリーデータのコスト
	public const int CalorieCardCost = 99;
	
	// エネルギー必要値　ノーマル
	public const int reqNormalMissionEnergyIndex = 0;
	// ボス
	public const int reqBossMissionEnergyIndex = 1;
	
	// デイリー
	public const int reqDailyMissionEnergyIndex = 2;

	/// <summary>
	/// 460 is the mobile country code for mainland China.
	/// </summary>
	public const int ChinaCarrierMcc = 460; // MCCコード　中華人民共和国

	// 国番号取得できなかった場合の国コード
	public const string InvalidCountryCode = "null";
}
