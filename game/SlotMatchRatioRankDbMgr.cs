/*
 * Loads level-to-rank rows into a list in table order and turns a level into a rank string through
 * CapDbMgr.
 */
using System.Collections.Generic;


public class SlotMatchRatioRankDbMgr : DbMgr
{
	private static SlotMatchRatioRankDbMgr _instance = null;
	private List<SlotMatchRatioRankDbData> _slotMatchRatioRankDbList = new List<SlotMatchRatioRankDbData>();

	// コンストラクタ
	private SlotMatchRatioRankDbMgr() : base(DbId.SlotMatchRatioRankDb)
	{
	}

	// プロパティ
	public static SlotMatchRatioRankDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SlotMatchRatioRankDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}

			return _instance;
		}
	}

	//---------------------------------------
	// 初期化
	//---------------------------------------
	public void Init()
	{
		string dbPath = ResourcesPath.GetDbPath(this._dbId);

		// DBロード
		DbLoader<SlotMatchRatioRankDbData>.Load(dbPath, _slotMatchRatioRankDbList, false);
	}

	//----------------------------------
	// レべルに対する文字列の取得
	//----------------------------------
	public string GetSlotMatchRankStrWithLevel(int level)
	{
		string capId = string.Empty;
		// Picks the first row whose levelBlock is at or above the level, so rows must be in
		// ascending levelBlock order. With blocks 10, 20 and 30, a level of 15 takes the second
		// row.
		for (int i = 0; i < _slotMatchRatioRankDbList.Count; i++)
		{
			SlotMatchRatioRankDbData data = _slotMatchRatioRankDbList[i];

			if (level <= data.levelBlock)
			{
				capId = data.rankCapId;
				break;
			}
		}
		// When no row covers the level, capId is passed on while still empty.
		return CapDbMgr.GetCap(capId);
	}
}
