/*
 * Turns raw card records into typed card data and serves it through a lazily filled cache.
 * KaizinCardDbMgr loads no cards at startup; the first lookup of an id rounds it down to a group
 * of ten, reads that group's data file, converts each KaizinCardRecord into a KaizinCardDbData and
 * stores it by id. The static stat helpers read a card, get its level from
 * LevelKaizinDbMgr.GetCurLv and add a per-level increment to the base value. Verify walks the id
 * list held by KaizinCardIdDbMgr.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// カードDB
/// </summary>
public class KaizinCardRecord
{
	/// <summary>
	/// Fields mirror the data file's fields as plain ints and strings; KaizinCardDbData converts
	/// them to enums and joined paths.
	/// </summary>
	public int id;
	public int groupId;
	public int itemCategory;
	public int kaizinType;		//KaizinType
	public int rarityType;
	public int maxRarityType;
	public int no;
	public string nameCapId;
	public int atkType;
	public string portraitSpPath;
	public string portraitSpName;
	public string illustSpPath;
	public string illustSpName;
	public string illustBattlePath;
	public string illustBattleName;
	public int initAtk;
	public int initGuts;
	public int atkIncAmt;
	public int gutsIncAmt;
	public int initCal;
	public int ablId;
	public int specialActionDbId;
	public int sellPrice;
	public int priceIncAmt;
	public string kaizinCategoryCapId;
	public string descCapId;
	public string bgCapId;
	public int quality;
	public int cost;
	public int levelKaizinDbId;
	public int buffActionType;
	public float buffRatio;
	public int maxExtLv;
	public int equipPartsDbId;
	public int skillDbId;
	public string nameSpPath;
	public string nameSpName;
	public int evolId;
}

/// <summary>
/// 怪神ちゃんDBデータ
/// </summary>
public class KaizinCardDbData
{
	/// <summary>
	/// 怪神ちゃんの番号
	/// </summary>
	public int id;
	/// <summary>
	/// 怪神ちゃんの図鑑番号
	/// </summary>
	public int groupId;
	public int itemCategory;
	/// <summary>
	/// 属性（超常・神秘・天使）
	/// </summary>
	public KaizinType kaizinType;
	/// <summary>
	/// レアリティ
	/// </summary>
	public int rarityType;
	
	/// <summary>
	/// max進化状態のレアリティ
	/// </summary>
	public int maxRarityType;
	/// <summary>
	/// 心衛館表示順
	/// </summary>
	public int no;
	/// <summary>
	/// 怪神ちゃん一覧名前用CapID
	/// </summary>
	public string nameCapId;
	/// <summary>
	/// 攻撃タイプ
	/// </summary>
	public CommonDefine.AttackType attackType;
	/// <summary>
	/// 怪神ちゃんポートレート画像PATH
	/// </summary>
	public string portraitPath;
	/// <summary>
	/// 怪神ちゃんフルポートレート画像PATH
	/// </summary>
	public string illustPath;
	/// <summary>
	/// 海千山千戦中用フルポートレート画像PATH
	/// </summary>
	public string illustBattlePath;
	/// <summary>
	/// 初期攻撃力
	/// </summary>
	public int initAtk;
	/// <summary>
	/// 初期ガッツ
	/// </summary>
	public int initGuts;
	/// <summary>
	/// 攻撃力増加量
	/// </summary>
	public int atkIncAmt;
	/// <summary>
	/// ガッツ増加量
	/// </summary>
	public int gutsIncAmt;
	/// <summary>
	/// 初期経験値
	/// </summary>
	public int initCal;
	/// <summary>
	/// 能力DbID
	/// </summary>
	public int ablId;
	/// <summary>
	/// 必殺DBID
	/// </summary>
	public int specialActionDbId;
	/// <summary>
	/// 売却価格
	/// </summary>
	public int sellPrice;
	/// <summary>
	/// 売却価格増加量
	/// </summary>
	public int priceIncAmt;
	/// <summary>
	/// 持ち主
	/// </summary>
	public string kaizinCategoryCapId;
	/// <summary>
	/// 説明テキスト
	/// </summary>
	public string descCapId;
	/// <summary>
	/// 持ち主表示用背景
	/// </summary>
	public string bgCapId;
	/// <summary>
	/// 品質設定
	/// </summary>
	public CommonDefine.KaizinQualityType quality;
	/// <summary>
	/// カードのコスト
	/// </summary>
	public int cost;
	/// <summary>
	/// 成長DBのid
	/// </summary>
	public int levelKaizinDbId;
	/// <summary>
	/// バフ効果のアクションのタイプ(カードのタイプによって異なる)
	/// </summary>
	public ActionType buffActionType;
	/// <summary>
	/// バフ効果の時の倍率
	/// </summary>
	public float buffRatio;
	/// <summary>
	/// 最大拡張スロット数
	/// </summary>
	public int maxExtLv;
	/// <summary>
	/// 装備パーツID
	/// </summary>
	public int equipPartsDbId;
	
	/// <summary>
	/// スキルID
	/// </summary>
	public int skillDbId;
	
	/// <summary>
	/// 怪神ちゃん名画像
	/// </summary>
	public string nameSpPath;
	
	/// <summary>
	/// 進化先ID
	/// </summary>
	public int evolutionId;

	/// <summary>
	/// kaizinType goes through KaizinTypeDbMgr.GetKaizinType, so -1 and 0 become None and unknown
	/// values InvalidType, while quality and buffActionType are plain enum casts that keep any
	/// integer, including ones with no named member.
	/// </summary>
	public KaizinCardDbData(KaizinCardRecord record)
	{
		id = record.id;
		groupId = record.groupId;
		itemCategory = record.itemCategory;
		kaizinType = KaizinTypeDbMgr.GetKaizinType(record.kaizinType);
		rarityType = record.rarityType;
		maxRarityType = record.maxRarityType;
		no = record.no;
		nameCapId = record.nameCapId;
		attackType = AttackTypeDbMgr.GetAttackType(record.atkType);
		
		// In bundle mode only asset names are kept; otherwise each path is the directory column
		// followed directly by the name column with no separator added, so a directory of Cards/
		// and a name of k01 give Cards/k01.
		if (RbResources.Instance.useBundle) {
			portraitPath = record.portraitSpName;
			illustPath = record.illustSpName;
			// The if that follows decides the final illustBattlePath: a null or empty battle name
			// leaves it null whatever the other columns hold.
			illustBattlePath = record.illustBattleName;
			if (string.IsNullOrEmpty(record.illustBattleName) == false) {
				illustBattlePath = record.illustBattleName;
			}
			else {
				illustBattlePath = null;
			}
			
			// The name image is optional, and a missing name yields null rather than an empty
			// string.
			if (string.IsNullOrEmpty(record.nameSpName) == false) {
				nameSpPath = record.nameSpName;
			}
			else {
				nameSpPath = null;
			}
		}
		else {
			// C# concatenation treats a null directory as empty, so a missing directory yields
			// just the name.
			portraitPath = record.portraitSpPath + record.portraitSpName;
			illustPath = record.illustSpPath + record.illustSpName;
			illustBattlePath = record.illustBattlePath + record.illustBattleName;
			if (string.IsNullOrEmpty(record.illustBattleName) == false) {
				illustBattlePath = record.illustBattlePath + record.illustBattleName;
			}
			else {
				illustBattlePath = null;
			}
			
			if (string.IsNullOrEmpty(record.nameSpName) == false) {
				nameSpPath = record.nameSpPath + record.nameSpName;
			}
			else {
				nameSpPath = null;
			}
		}

		initAtk = record.initAtk;
		initGuts = record.initGuts;
		atkIncAmt = record.atkIncAmt;
		gutsIncAmt = record.gutsIncAmt;
		initCal = record.initCal;
		ablId = record.ablId;
		specialActionDbId = record.specialActionDbId;
		sellPrice = record.sellPrice;
		priceIncAmt = record.priceIncAmt;
		kaizinCategoryCapId = record.kaizinCategoryCapId;
		descCapId = record.descCapId;
		bgCapId = record.bgCapId;
		quality = (CommonDefine.KaizinQualityType)record.quality;
		cost = record.cost;
		levelKaizinDbId = record.levelKaizinDbId;
		buffActionType = (ActionType)record.buffActionType;
		buffRatio = record.buffRatio;
		maxExtLv = record.maxExtLv;
		equipPartsDbId = record.equipPartsDbId;
		skillDbId = record.skillDbId;
		evolutionId = record.evolId;
	}
}

/// <summary>
/// カードDBリストManager
/// </summary>
public class KaizinCardDbMgr : DbMgr
{
	public const int MaxInitAtk = 500000;
	private static KaizinCardDbMgr _instance;
	
	/// <summary>
	/// Holds every card loaded so far, keyed by id; entries are only added, never removed, and only
	/// by LoadDataInternal.
	/// </summary>
	private Dictionary<int, KaizinCardDbData> _kaizinCardDbDataDic = new Dictionary<int, KaizinCardDbData>();
	
	private List<int> _kaizinCardDbIdList = new List<int>();
	
	/// <summary>
	/// 既に読み込んだDBのgroupID
	/// </summary>
	private HashSet<int> _loadedDbs = new HashSet<int>();

	private KaizinCardDbMgr() : base(DbId.KaizinCardDb)
	{
	}

	public static KaizinCardDbMgr Instance
	{
		get {
			if (_instance == null)
			{
				_instance = new KaizinCardDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Empty because cards load on demand, one group per first lookup, rather than when the
	/// instance is created.
	/// </summary>
	public void Init()
	{
	}

	/// <summary>
	/// DBのデータを読み込む
	/// </summary>
	/// <param name="kaizinCardId">読み込むDataのid</param>
	private void LoadData(int kaizinCardId)
	{
		// KaizinCardDbData.jsonには何がぶっこまれてもいいけど同じidがぶっこまれると読み込みエラーになって落ちるようになってる
		// 落ちても続行できるようにするなら、KaizinCardDbData.jsonに書いてあるidの重複をちゃんと確認するべし。

		int groupId = (kaizinCardId / 10) * 10;

		// The group is the id truncated to a multiple of ten, so ids 1230 through 1239 all map to
		// group 1230 and each group file is read at most once. Integer division truncates toward
		// zero, so ids -9 to 9 all land in group 0.
		if (IsLoadedData(groupId) == false) {
			LoadDataInternal(groupId);
		}
	}

	/// <summary>
	/// データ取得済みのグループか
	/// </summary>
	/// <param name="groupId">チェックしたい groupId</param>
	/// <returns>true : 取得済み，false : 未取得</returns>
	private bool IsLoadedData(int groupId)
	{
		if (_loadedDbs.Contains(groupId) == false) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// データ読み込み
	/// </summary>
	/// <param name="groupId">読み込むgroupId</param>
	private void LoadDataInternal(int groupId)
	{
		//kaizinCardDbIdを10区切りで2000ぐらいのDataで登録する
		string json = ResourcesPath.GetDbPath(_dbId);
		// The file path is the base db path with the group number appended directly, so group 1230
		// reads the base path followed by 1230.
		var jsonPath = string.Format("{0}{1}", json, groupId);
		
		// The group is marked before reading, so if the read or a later Add throws, the group is
		// never retried and its remaining ids stay missing from the cache.
		_loadedDbs.Add(groupId);
		
		//cardDataDbListを圧迫しないように別listを用意した
		List<KaizinCardRecord> loadingDbList = new List<KaizinCardRecord>();
		DbLoader<KaizinCardRecord>.Load(jsonPath, loadingDbList);
		foreach (KaizinCardRecord record in loadingDbList)
		{
			var kzcard = new KaizinCardDbData(record);
			
			// Records are stored under their own id even if it lies outside the group, and an id
			// already cached from any group makes Add throw.
			_kaizinCardDbDataDic.Add(kzcard.id, kzcard);
			_kaizinCardDbIdList.Add(kzcard.id);
		}
	}
	
	/// <summary>
	/// Idから怪神ちゃんのDataを引っ張ってくる
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public KaizinCardDbData GetKaizinCardDbData(int id)
	{
		// The load must come first because the dictionary only holds loaded groups; an id absent
		// from its group file throws KeyNotFoundException.
		LoadData(id);
		KaizinCardDbData kaizinCardDbData = _kaizinCardDbDataDic[id];
		return kaizinCardDbData;
	}

	/// <summary>
	/// 怪神ちゃんDBにidが存在するか
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public bool IsExistKaizinCardDataDb(int id)
	{
		// Checking existence still reads the whole group file on first use.
		LoadData(id);
		return _kaizinCardDbDataDic.ContainsKey(id);
	}
	
	
	/// <summary>
	/// DataからCardDataDbに変換する
	/// 繰り返し処理中には変換しない設計に見直ししたほうがいい可能性が高い
	/// </summary>
	/// <param name="id"></param>
	/// <returns></returns>
	public CardDataDb GetCardDataDb(int id)
	{
		// Each call builds a new CardDataDb from base values only: guts and attack are initGuts
		// and initAtk, not level-adjusted values.
		KaizinCardDbData kaizinCardDbData = Instance.GetKaizinCardDbData(id);
		
		CardDataDb cardDataDb = new CardDataDb
		{
			_kaizinType		= kaizinCardDbData.kaizinType,
			_maxGuts		= kaizinCardDbData.initGuts,
			_atkPower		= kaizinCardDbData.initAtk,
			_specialActionDbId	= kaizinCardDbData.specialActionDbId,
			_attackType = kaizinCardDbData.attackType,
		};

		return cardDataDb;
	}
	
	/// <summary>
	/// DBに登録されている値からレアリティタイプを取ってくる
	/// </summary>
	/// <param name="kaizinCardRarityInt"></param>
	/// <returns></returns>
	public static RarityType GetKaizinCardRarity(int kaizinCardRarityInt)
	{
		// The cast keeps any integer, so values without a RarityType member pass through
		// unchanged.
		RarityType rarityType = (RarityType)kaizinCardRarityInt;
		return rarityType;
	}
	
	/// <summary>
	/// 1回目から毎回加算されるガッツ量
	/// </summary>
	/// <param name="kaizinCardDbId">怪神カードId</param>
	/// <param name="extLv">キャラクターの為に何回拡張ボタンを押したか(0スタートの整数)</param>
	/// <param name="accCal">累積経験値</param>
	/// <returns></returns>
	public static int GetMaxGuts(int kaizinCardDbId, int extLv, int accCal)
	{
		KaizinCardDbData kaizinCardDbContent = Instance.GetKaizinCardDbData(kaizinCardDbId);
		int incGuts = 0;
		// Level comes from the card's growth table, expansion count and accumulated experience; at
		// level 1 or below the base is returned, otherwise gutsIncAmt is added once per level
		// above 1. For initGuts 100, gutsIncAmt 5 and level 4 the result is 100 + 5 × 3 = 115.
		int lv = LevelKaizinDbMgr.GetCurLv(kaizinCardDbContent.levelKaizinDbId, extLv, accCal);
		if (lv > 1) {
			incGuts = kaizinCardDbContent.gutsIncAmt * (lv - 1);
		}
		int maxGuts = kaizinCardDbContent.initGuts + incGuts;
		return maxGuts;
	}
	
	/// <summary>
	/// 1回目から毎回加算される攻撃力量
	/// </summary>
	/// <param name="kaizinCardDbId">怪神カードId</param>
	/// <param name="extLv">キャラクターの為に何回拡張ボタンを押したか(0スタートの整数)</param>
	/// <param name="accCal">累積経験値</param>
	/// <returns></returns>
	public static int GetAttackPower(int kaizinCardDbId, int extLv, int accCal)
	{
		KaizinCardDbData kaizinCardDbContent = Instance.GetKaizinCardDbData(kaizinCardDbId);
		int incAtk = 0;
		// Same scheme as GetMaxGuts: initAtk 200, atkIncAmt 10 and level 3 give 200 + 10 × 2 =
		// 220.
		int lv = LevelKaizinDbMgr.GetCurLv(kaizinCardDbContent.levelKaizinDbId, extLv, accCal);
		if (lv > 1) {
			incAtk = kaizinCardDbContent.atkIncAmt * (lv - 1);
		}
		
		int atk = kaizinCardDbContent.initAtk + incAtk;
		
		return atk;
	}

	/// <summary>
	/// レベルを上がった時の増分を考慮した、怪神ちゃんの売却価格を取得
	/// </summary>
	/// <param name="kaizinCardDbId"></param>
	/// <param name="extLv"></param>
	/// <param name="accCal"></param>
	/// <returns></returns>
	public static int GetSellPriceIncludeLv(int kaizinCardDbId, int extLv, int accCal)
	{
		KaizinCardDbData kaizinCardDbContent = Instance.GetKaizinCardDbData(kaizinCardDbId);
		int incPrice = 0;
		// The price grows the same way, sellPrice plus priceIncAmt per level above 1, so a
		// priceIncAmt of 0 keeps the base price at any level.
		int lv = LevelKaizinDbMgr.GetCurLv(kaizinCardDbContent.levelKaizinDbId, extLv, accCal);
		if (lv > 1) {
			incPrice = kaizinCardDbContent.priceIncAmt * (lv - 1);
		}
		
		int sellPrice = kaizinCardDbContent.sellPrice + incPrice;

		return sellPrice;
	}
	
	public override void Verify()
	{
		// Every id in the id list is looked up, which loads every group file and throws if an id
		// is missing from the card files.
		List<int> kaizinCardIdList = KaizinCardIdDbMgr.Instance.GetKaizinCardDbDataList();

		foreach (int dbId in kaizinCardIdList)
		{
			KaizinCardDbData data = GetKaizinCardDbData(dbId);
			// Portrait and illustration paths get a .png suffix and are checked on disk only when
			// set.
			if (string.IsNullOrEmpty(data.portraitPath) == false)
			{
				CheckExistInResourcesFolder(data.portraitPath + ".png", data.id);
			}
			if (string.IsNullOrEmpty(data.illustPath) == false)
			{
				CheckExistInResourcesFolder(data.illustPath + ".png", data.id);
			}

			if (CapDbMgr.Instance.IsExist(data.nameCapId) == false)
			{
			}
			if (CapDbMgr.Instance.IsExist(data.kaizinCategoryCapId) == false)
			{
			}
			if (CapDbMgr.Instance.IsExist(data.descCapId) == false)
			{
			}
			if (CapDbMgr.Instance.IsExist(data.bgCapId) == false)
			{
			}
			if (EquipPartsDbMgr.Instance.IsExistEquipPartsDataDb(data.equipPartsDbId) == false)
			{
			}
		}
	}
	
	private void CheckExistInResourcesFolder(string path, int dbId)
	{
		// The asset is expected under the project's Resources folder, and backslashes are turned
		// into forward slashes before File.Exists is asked.
		string dir = Application.dataPath + "/Resources/" + path;
		dir = dir.Replace("\\", "/");
		bool isExist = File.Exists(dir);
		if (isExist == false)
		{
			StringBuilder sb = new StringBuilder(1024);
			sb.AppendFormat("missing. Asset({0}) is not exist on dist. refered by Db : {1}, Id : {2}", dir, ResourcesPath.GetDbPath(_dbId), dbId);
		}
	}
}
