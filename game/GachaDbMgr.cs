/*
 * Loads weighted gacha entries from one data file when Instance is first read, then picks a card
 * id by weight. GetRandomGachaKaizinCardId turns each entry's prob into a running total, hands
 * those totals to ClientCommonFunc.GetRandomIndex, and uses the returned index into the same list
 * order.
 */
using System.Collections.Generic;


/// <summary>
/// GachaデータベースManager
/// </summary>
public class GachaDbMgr : DbMgr
{
	private static GachaDbMgr _instance;
	
	private List<GachaDataDb> _gachaDataDbList = new List<GachaDataDb>();
	
	private GachaDbMgr() : base(DbId.GachaDb)
	{
	}

	public static GachaDbMgr Instance
	{
		get {
			if (_instance == null)
			{
				_instance = new GachaDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public void Init()
	{
		string json = ResourcesPath.GetDbPath(_dbId);
		DbLoader<GachaDataDb>.Load(json, _gachaDataDbList);
	}
	
	public long GetRandomGachaKaizinCardId()
	{
		List<float> probList = new List<float>();
		float totalProb = 0;
		
		// Totals follow the file's order, so probs 0.5, 0.3 and 0.2 give 0.5, 0.8 and 1.0, and the
		// last total equals the sum of all weights.
		for(int i = 0, length = _gachaDataDbList.Count; i < length; ++i) {
			GachaDataDb db = _gachaDataDbList[i];
			totalProb += db.prob;
			probList.Add(totalProb);
		}
		int randomNum = ClientCommonFunc.GetRandomIndex(probList);
		GachaDataDb chosedDb = _gachaDataDbList[randomNum];
		return chosedDb.kaizinCardId;
	}
}
