/*
 * Loads three reel tables, for normal, target and raid modes, each from its own DB file in a
 * single Init. Each table is kept both as a list in file order and as a dictionary keyed by id.
 * The base class is given DbId.InvalidId, and Init names the three files itself instead of using
 * _dbId.
 */
using System.Collections.Generic;

/// <summary>
/// リール番号とスロットの紐付けを取得
/// ストップボタンのリールは視覚上と内部上の順序が違うので、
/// 視覚上の順序に従って、左、真中、右の順で格納している
/// （ストップボタンが一つの場合も同様）
/// </summary>
public class ReelDbData
{
	public int id;
	public int reel0;
	public int reel1;
	public int reel2;
}

public class ReelDbMgr : DbMgr
{
	private static ReelDbMgr _instance;
	
	// NormalModeのDBデータ	
	private List<ReelDbData>    _cmReelDbDataList = new List<ReelDbData>();
	private Dictionary<int, ReelDbData> _cmReelDbDataDic = new Dictionary<int, ReelDbData>();

	// TargetModeのDBデータ	
	private List<ReelDbData>    _tmReelDbDataList = new List<ReelDbData>();
	private Dictionary<int, ReelDbData> _tmReelDbDataDic = new Dictionary<int, ReelDbData>();
	
	// RaidModeのDBデータ	
	private List<ReelDbData>    _rmReelDbDataList = new List<ReelDbData>();
	private Dictionary<int, ReelDbData> _rmReelDbDataDic = new Dictionary<int, ReelDbData>();
	
	// コンストラクタ
	private ReelDbMgr() : base(DbId.InvalidId)
	{
	}

	public static ReelDbMgr Instance {
		get {
			if (_instance == null) {
				_instance = new ReelDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public void Init()
	{
		// 通常対戦
		string cmFilePath = ResourcesPath.GetDbPath(DbId.CmReelDb);
		// Load appends to the field list. Ids must be unique within each file, because Add throws
		// on a repeat.
		DbLoader<ReelDbData>.Load(cmFilePath, _cmReelDbDataList);
		foreach(var cmReelDbData in _cmReelDbDataList) {
			_cmReelDbDataDic.Add(cmReelDbData.id, cmReelDbData);
		}

		// ターゲットモード
		string tmFilePath = ResourcesPath.GetDbPath(DbId.TmReelDb);
		DbLoader<ReelDbData>.Load(tmFilePath, _tmReelDbDataList);
		foreach(var tmReelDbData in _tmReelDbDataList) {
			_tmReelDbDataDic.Add(tmReelDbData.id, tmReelDbData);
		}

		// レイドモード
		string rmFilePath = ResourcesPath.GetDbPath(DbId.RmReelDb);
		DbLoader<ReelDbData>.Load(rmFilePath, _rmReelDbDataList);
		foreach(var rmReelDbData in _rmReelDbDataList) {
			_rmReelDbDataDic.Add(rmReelDbData.id, rmReelDbData);
		}
	}
	
	public ReelDbData GetCmReelDbData(int id)
	{
		ReelDbData data = null;
		// The null set above is always replaced, and an unknown id throws KeyNotFoundException.
		data = _cmReelDbDataDic[id];
		return data;
	}
	
	public void GetCmReelDbDataList(List<ReelDbData> reelDbDataList)
	{
		// Appends to the list the caller passes in rather than replacing its contents, so pass an
		// empty list to get only these entries. The entries are the shared objects, not copies.
		foreach(var cmReelDbData in _cmReelDbDataList) {
			reelDbDataList.Add(cmReelDbData);
		}
	}

	public ReelDbData GetTmReelDbData(int id)
	{
		ReelDbData data = null;
		data = _tmReelDbDataDic[id];
		return data;
	}

	public void GetTmReelDbDataList(List<ReelDbData> reelDbDataList)
	{
		foreach(var tmReelDbData in _tmReelDbDataList) {
			reelDbDataList.Add(tmReelDbData);
		}
	}

	public void GetRmReelDbDataList(List<ReelDbData> reelDbDataList)
	{
		// Works the same way for the raid-mode table.
		foreach(var rmReelDbData in _rmReelDbDataList) {
			reelDbDataList.Add(rmReelDbData);
		}
	}
}
