/*
 * Serves parts card data stored across several files, loading each file only when an id in it is
 * first requested. Init loads nothing. Every lookup first derives a file suffix from the id, loads
 * that file if its suffix is not yet in _loadedDbs, and then reads the shared dictionary. Static
 * helpers convert raw category and rarity ints, and Verify builds an icon file path for each card
 * loaded so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/**
 * @brief 武器カードのデータベースのレコード あくまで使い回しのDBなので注意
 */
public class PartsCardRecord
{
	public int			id;							//ID
	public int			partsCategory;
	public int			rarityType;					//レアリティ
	public string		nameCapId;					//名前Id
	public string		iconSpPath;					//アイコン
	public string		iconSpName;					//アイコン
	public int			offensePower;				//攻撃力
	public int			defensePower;				//防御力
	public int			tacticalPoint;				//戦術ポイント
	public int			optionId;					//オプションステータスid
	public int			costumeId;					//カイジンに装備させた時のコスチュームIDxx
	public int			sellPrice;					//販売価値
	public string		descCapId;					//説明文Id
	public int			trainingExp;				//トレーニングで得られる基礎経験値
	public int			trainingEnergy;				//トレーニングする時タダで使える値
	public int			reqDnaCodeId;				//レアリティ上げるに必要なDNAコードxx
}

public class PartsCardDataDb
{
	public int			id;							//ID
	public int			partsCategory;				//分類　(0,1,2)（定義はPartsCategoryDbMgr参考してください）
	public int			rarityType;					//レアリティ
	public string		nameCapId;					//名前Id
	public string		iconPath;					//アイコン
	public int			offensePower;				//攻撃力
	public int			defensePower;				//防御力
	public int			tacticalPoint;				//戦術ポイント
	public int			optionId;					//オプションステータスid
	public int			costumeId;					//カイジンに装備させた時のコスチュームID
	public int			sellPrice;					//販売価値
	public string		descCapId;					//説明文Id
	public int			trainingExp;				//トレーニングで得られる基礎経験値
	public int			trainingEnergy;				//トレーニングする時タダで使える値
	public int			reqDnaCodeId;				//レアリティ上げるに必要なDNAコード


	public PartsCardDataDb( PartsCardRecord record )
	{
		id = record.id;
		partsCategory = record.partsCategory;
		rarityType = record.rarityType;
		nameCapId = record.nameCapId;
		// With bundles, only the sprite name is used; otherwise, path and name are joined with no
		// separator.
		if (RbResources.Instance.useBundle) {
			iconPath = record.iconSpName ;
		} else {
			iconPath = record.iconSpPath + record.iconSpName ;
		}
		offensePower = record.offensePower;
		defensePower = record.defensePower;
		tacticalPoint = record.tacticalPoint;
		optionId = record.optionId;
		costumeId = record.costumeId ;
		sellPrice = record.sellPrice;
		descCapId = record.descCapId;
		trainingExp = record.trainingExp;
		trainingEnergy = record.trainingEnergy;
		reqDnaCodeId = record.reqDnaCodeId;
	}
	
}

public class PartsCardDbMgr : DbMgr
{
	////////////////////////////////////////////////////////////

	static PartsCardDbMgr _instance;

	/**
	 * @brief 生成
	 */
	PartsCardDbMgr() : base(DbId.PartsCardDb)
	{
	}

	////////////////////////////////////////////////////////////

	Dictionary<int, PartsCardDataDb> _partsCardDataDbDic = new Dictionary<int, PartsCardDataDb>();

	/////////////必要な情報だけロードするため/////////////////////

	HashSet<int> _loadedDbs = new HashSet<int>();
	////////////////////////////////////////////////////////////

	public static PartsCardDbMgr Instance{
		get {
			if (_instance == null) {
				_instance = new PartsCardDbMgr();
				_instance.PreInit();
				_instance.Init();			//データベースを初期化する
				_instance.PostInit();
			}
			return _instance;
		}
	}

	/**
	 * @brief 武器カードのデータベースを初期化
	 * 要求があったときに対応するDBだけをロード
	 */
	public void Init()
	{
	}

	//////////////////////////公開せず/////////////////////////////

	/// <summary>
	/// splitSuffixを取れば、そのIDが存在するDBをロードする
	/// <param name="id">Identifier.</param>
	/// </summary> 
	void LoadData(int id) 
	{
		// The suffix drops the hundred-thousands digit of the id. For example, 3104012 gives 4012
		// plus 3000000, which is 3004012, so ids that differ only in that digit share one file.
		int splitIndex = id % 100000;
		int splitTopSuffix = id / 1000000 * 1000000;
		
		splitTopSuffix = splitTopSuffix + splitIndex;
		
		if (!IsLoadedData(splitTopSuffix)) {
			LoadDataInternal(splitTopSuffix);
		}
	}

	bool IsLoadedData(int splitSuffix) {
		if (!_loadedDbs.Contains(splitSuffix)) {
			return false;
		}
		return true;
	}

	void LoadDataInternal(int splitSuffix) {
		
		string path = ResourcesPath.GetDbPath(_dbId);
		string dbPath = String.Format("{0}{1}", path, splitSuffix);
		// The suffix is recorded before the read, so a failed read is not retried.
		_loadedDbs.Add(splitSuffix);
		
		List<PartsCardRecord> partsCardRecordList = new List<PartsCardRecord>();
		DbLoader<PartsCardRecord>.Load(dbPath, partsCardRecordList);
		
		foreach (PartsCardRecord card in partsCardRecordList) {
			PartsCardDataDb partsCardDataDb = new PartsCardDataDb(card);
			// Card ids must be unique across files, because Add throws on a repeat.
			_partsCardDataDbDic.Add(partsCardDataDb.id, partsCardDataDb);
		}
	}
	
	/////////////////////////////////////////////////////////////

	/// <summary>
	/// 指定したパーツ情報データベースを返す
	/// </summary>
	/// <returns>The entitys.</returns>
	/// <param name="id">Identifier.</param>
	public PartsCardDataDb GetPartsCardDataDb(int id) 
	{
		LoadData(id);
		
		// Throws KeyNotFoundException if the loaded file does not contain the id.
		PartsCardDataDb pcdd = _partsCardDataDbDic[id];
		return pcdd;
	}

	/// <summary>
	/// 指定したIdに存パーツがあるかどうか
	/// </summary>
	/// <returns><c>true</c>, if exis partsdb was ised, <c>false</c> otherwise.</returns>
	public bool IsExistPartsCardDataDb(int id) {
		// Checking existence can itself trigger a file load.
		LoadData(id);
		
		return _partsCardDataDbDic.ContainsKey(id);
	}

	/// <summary>
	/// Maps 0 to 2 only, and everything else gives InvalidCat. Unlike
	/// PartsCategoryDbMgr.GetPartsCategory, 3 is not mapped to Class.
	/// </summary>
	public static PartsCategory GetPartsCategory(int partsCatInt)
	{
		PartsCategory partsCat = PartsCategory.InvalidCat;
		switch( partsCatInt )
		{
		case 0:	partsCat = PartsCategory.Weapon;		break;
		case 1:	partsCat = PartsCategory.Armor;			break;
		case 2:	partsCat = PartsCategory.Accessory;		break;
		}
		return partsCat;
	}

	public static RarityType GetPartsCardRarity(int partsCardRarityInt)
	{
		// An unchecked cast, so values with no named RarityType member pass through unchanged.
		RarityType partsCardRareity = (RarityType)partsCardRarityInt;
		return partsCardRareity;
	}
	
	public override void Verify()
	{
		base.Verify();

		// Only cards already loaded on demand are visited. Each icon path is resolved under
		// Application.dataPath/Resources with a .png extension, and backslashes are turned into
		// forward slashes.
		foreach (PartsCardDataDb pcdd in _partsCardDataDbDic.Values) {
			string path = pcdd.iconPath;
			string fullPath = UnityEngine.Application.dataPath + "/Resources/" + path + ".png";
			fullPath = fullPath.Replace("\\", "/");	//全部変換する
			bool isExist = System.IO.File.Exists (fullPath);
		}
	}

	public void LoadEmpty()
	{
	}
}
