using UnityEngine;

using System.CodeDom;
using System.Collections.Generic;

// ライブラリ
using JsonFx.Json;

// Const
using static CommonDefine;

/// <summary>
/// 戦闘TMスロットパターン.
/// </summary>
public class BattleMissionTmSlotPatternProbDbRecord
{
	/// <summary>
	/// ID.
	/// </summary>
	public int	id;

	/// <summary>
	/// 自動制御フラグ(arrangement_change_for_attackでないとき).
	/// </summary>
	public int	auto;

	/// <summary>
	/// 0point.
	/// </summary>
	public int	pattern0;

	/// <summary>
	/// 1チャンスパターン積み込み.
	/// </summary>
	public int	pattern1;

	/// <summary>
	/// 2チャンスパターン積み込み.
	/// </summary>
	public int	pattern2;

	/// <summary>
	/// 3プレイパターン積み込み.
	/// </summary>
	public int	pattern3;

	/// <summary>
	/// 4プレイパターン積み込み.
	/// </summary>
	public int	pattern4;

	/// <summary>
	/// 5プレイパターン積み込み.
	/// </summary>
	public int	pattern5;

	/// <summary>
	/// 6プレイパターン積み込み.
	/// </summary>
	public int	pattern6;

	/// <summary>
	/// 7プレイパターン積み込み.
	/// </summary>
	public int	pattern7;

	/// <summary>
	/// 8プレイパターン積み込み.
	/// </summary>
	public int	pattern8;

	/// <summary>
	/// 9プレイパターン積み込み.
	/// </summary>
	public int	pattern9;

	/// <summary>
	/// 10プレイパターン積み込み.
	/// </summary>
	public int	pattern10;

	/// <summary>
	/// パターン設定値(自動攻撃制御のパターンA以外は不要).
	/// </summary>
	public float	value;

	/// <summary>
	/// その他攻撃確率(other_attack_valueの攻撃意識をNPCにつけます。他攻撃確率算出に使用){
	/// </summary>
	public float	otherAttackValue;

	/// <summary>
	/// 	てすと(自陣パターン適用時のダメージ修正パーセント表示).
	/// </summary>
	public string	userBuffDescCapId;

	/// <summary>
	/// 	てすと(自陣パターン適用時のダメージ修正パーセント表示).
	/// </summary>
	public string	opponentBuffDescCapId;
}

/// <summary>
/// 戦闘TMスロットパターン.
/// </summary>
public class BattleMissionTmSlotPatternProbDbData
{
	/// <summary>
	/// ID.
	/// </summary>
	public int	id;

	/// <summary>
	/// 自動制御フラグ(arrangement_change_for_attackでないとき).
	/// </summary>
	public bool	auto;

	/// <summary>
	/// 攻撃パターン詳細解析リスト.
	/// </summary>
	public List<int> _patternProbList = new List<int>();

	/// <summary>
	/// パターン設定値(自動攻撃制御のパターンA以外は不要).
	/// </summary>
	public float value;

	/// <summary>
	/// その他攻撃確率(other_attack_valueの攻撃意識をNPCにつけます。他攻撃確率算出に使用){
	/// </summary>
	public float	otherAttackValue;

	/// <summary>
	/// 	てすと(自陣パターン適用時のダメージ修正パーセント表示).
	/// </summary>
	public string	userBuffDescCapId;

	/// <summary>
	/// 	てすと(自陣パターン適用時のダメージ修正パーセント表示).
	/// </summary>
	public string	opponentBuffDescCapId;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="BattleMissionTmSlotPatternProbDbData"/> class.
	/// </summary>
	/// <param name="record">Record.</param>
	public BattleMissionTmSlotPatternProbDbData(BattleMissionTmSlotPatternProbDbRecord record)
	{
		id = record.id;

		// intをboolに置き換え
		if (record.auto == 0) {
			auto = false;
		} else {
			auto = true;
		}

		// The order of the adds is the index contract: index n holds patternN, 0 through 10, 11
		// entries in all. The matching methods index this list directly, so reordering breaks
		// them.
		_patternProbList.Add(record.pattern0);
		_patternProbList.Add(record.pattern1);
		_patternProbList.Add(record.pattern2);
		_patternProbList.Add(record.pattern3);
		_patternProbList.Add(record.pattern4);
		_patternProbList.Add(record.pattern5);
		_patternProbList.Add(record.pattern6);
		_patternProbList.Add(record.pattern7);
		_patternProbList.Add(record.pattern8);
		_patternProbList.Add(record.pattern9);
		_patternProbList.Add(record.pattern10);

		value = record.value;
		// Clamped into the range 0 to 1; for example 1.5 becomes 1.0 and -0.2 becomes 0.0.
		if (record.otherAttackValue > 1.0f) {
			otherAttackValue = 1.0f;
		} else if (record.otherAttackValue < 0.0f) {
			otherAttackValue = 0.0f;
		} else {
			otherAttackValue = record.otherAttackValue;
		}

		userBuffDescCapId = record.userBuffDescCapId;
		opponentBuffDescCapId = record.opponentBuffDescCapId;
	}
}

/// <summary>
/// 戦闘TMスロットパターンDB.
/// </summary>
public class BattleMissionTmSlotPatternProbDbMgr : DbMgr
{
	/// <summary>
	/// The _instance.
	/// </summary>
	private static BattleMissionTmSlotPatternProbDbMgr _instance;

	/// <summary>
	/// スロットマッチパターンテーブルレコードリスト.
	/// </summary>
	private List<BattleMissionTmSlotPatternProbDbRecord> _bMslotPatternProbDbRecordList = new List<BattleMissionTmSlotPatternProbDbRecord>();

	/// <summary>
	/// Key:Value コントロール用 Manual 戦闘TMスロットパターン情報リスト.
	/// </summary>
	private Dictionary<int, BattleMissionTmSlotPatternProbDbData> _manualDbDic = new Dictionary<int, BattleMissionTmSlotPatternProbDbData>();

	/// <summary>
	/// Key:Value コントロール用 Auto  戦闘TMスロットパターン情報リスト.
	/// </summary>
	private Dictionary<int, BattleMissionTmSlotPatternProbDbData> _autoDbDic = new Dictionary<int, BattleMissionTmSlotPatternProbDbData>();

	/// <summary>
	/// Initializes a new instance of the <see cref="BattleMissionTmSlotPatternProbDbMgr.BattleMissionTmSlotPatternProbDbMgr"/> class.
	/// </summary>
	private BattleMissionTmSlotPatternProbDbMgr() : base(DbId.BattleMissionTmSlotPatternProbDb)
	{
		// 処理なし.
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	public static BattleMissionTmSlotPatternProbDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new BattleMissionTmSlotPatternProbDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}

			return _instance;
		}
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init()
	{
		// DbMgrPathからDBを取得.
		// マスターデータ格納先のパス
		string path = ResourcesPath.GetDbPath(_dbId);
		
		// DBのJsonデータの読込
		DbLoader<BattleMissionTmSlotPatternProbDbRecord>.Load(path, _bMslotPatternProbDbRecordList);

		// Each record goes into exactly one dictionary, chosen by its auto flag, so the same id
		// may appear once in each without a clash.
		foreach (BattleMissionTmSlotPatternProbDbRecord record in _bMslotPatternProbDbRecordList)
		{
			BattleMissionTmSlotPatternProbDbData data = new BattleMissionTmSlotPatternProbDbData(record);
			Dictionary<int, BattleMissionTmSlotPatternProbDbData> dbDic = null;
			if (data.auto)
			{
				dbDic = _autoDbDic;
			}
			else
			{
				dbDic = _manualDbDic;
			}

			// A duplicate id within the same auto or manual group throws here.
			dbDic.Add(data.id, data);
		}
	}

	/// <summary>
	/// 指定した戦闘TMスロットパターンデータを取得する.
	/// </summary>
	/// <returns>The battle mission tm slot pattern prob data.</returns>
	/// <param name="id">Identifier.</param>
	/// <param name="isAutoControl">If set to <c>true</c> is auto control.</param>
	public BattleMissionTmSlotPatternProbDbData GetBattleMissionSlotPatternProbDbData(int id, bool isAutoControl = false)
	{
		Dictionary<int, BattleMissionTmSlotPatternProbDbData> dbDic = null;
		if (isAutoControl)
		{
			dbDic = _autoDbDic;
		}
		else
		{
			dbDic = _manualDbDic;
		}
		// Only the dictionary chosen by isAutoControl is searched; an id stored only in the other
		// one throws KeyNotFoundException.
		BattleMissionTmSlotPatternProbDbData bmSlotPatternDbData = dbDic[id];
		return bmSlotPatternDbData;
	}

	/// <summary>
	/// 攻撃したTmSlotPatternと、異変のTMSlotPatternが一致しているか検証.
	/// </summary>
	/// <param name="tacticsMachSlotPattern">Tactics mach slot pattern.</param>
	/// <param name="bmSlotPatternDbData">Bm slot pattern db data.</param>
	public bool IsMachTacticsPatternAndBattleMissionDb(TacticsMachSlotPattern tacticsMachSlotPattern, BattleMissionTmSlotPatternProbDbData bmSlotPatternDbData)
	{
		bool isMach = false;

		List<int> patternList = new List<int>();
		patternList.AddRange(bmSlotPatternDbData._patternProbList);

		// TacticsMachSlotPatternはPrize～10Longが1~10に正順のためずらして利用.
		int ptternNum = (int)tacticsMachSlotPattern - 1;

		// The loop starts at 1, so index 0 (pattern0) can never match, and neither can a shifted
		// value outside 1 to 10.
		for (int i = 1; i < patternList.Count; i++) {
			// A match needs the shifted value to equal this index and the probability stored there
			// to be positive; a zero entry means not matched.
			if (ptternNum == i && patternList[i] > 0) {
				isMach = true;
				break;
			}
		}

		return isMach;
	}

	/// <summary>
	/// 攻撃したActionTypeと、異変のSearch攻撃が一致しているか検証.
	/// </summary>
	/// <param name="actionType">Action type.</param>
	/// <param name="bmSlotPatternDbData">Bm slot pattern db data.</param>
	public bool IsMachActionType(ActionType actionType, BattleMissionTmSlotPatternProbDbData bmSlotPatternDbData)
	{
		bool isMach = false;

		// Any action type without a case keeps 0, so it is checked against pattern0, the same as
		// Attack.
		int ptternNum = 0;

		List<int> patternList = new List<int>();
		patternList.AddRange(bmSlotPatternDbData._patternProbList);

		// Action types map to fixed indexes: Attack 0, Support 1, Special 3, Search 5, Evade 7,
		// CounterAttack 8 and Recovery 9.
		switch (actionType) {
		case ActionType.Attack:
			ptternNum = 0;
			break;
		case ActionType.Special:
			ptternNum = 3;
			break;
		case ActionType.Search:
			ptternNum = 5;
			break;
		case ActionType.Recovery:
			ptternNum = 9;
			break;
		case ActionType.Support:
			ptternNum = 1;
			break;
		case ActionType.Evade:
			ptternNum = 7;
			break;
		case ActionType.CounterAttack:
			ptternNum = 8;
			break;
		default:
			break;
		}

		// Searchの時取得できるパターンを使ってアクションのパターンを引き出して等しいか調べる

		if (patternList[ptternNum] > 0) {
			// Matched only when the probability at the mapped index is greater than zero.
			isMach = true;
		}

		return isMach;
	}
}
