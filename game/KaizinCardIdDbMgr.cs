/*
 * Reads the complete list of card ids from one data file when Instance is first used, so callers
 * can visit every card without loading all card data; KaizinCardDbMgr.Verify iterates this list.
 */
using System.Collections.Generic;


/// <summary>
/// カードDBリストManager
/// </summary>
public class KaizinCardIdDbMgr : DbMgr
{
	private static KaizinCardIdDbMgr _instance;
	
	private List<int> _kaizinCardDbIdList = new List<int>();

	private KaizinCardIdDbMgr() : base(DbId.KaizinCardIdDb)
	{
	}

	public static KaizinCardIdDbMgr Instance
	{
		get {
			if (_instance == null)
			{
				_instance = new KaizinCardIdDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public void Init()
	{
		//kaizinCardDbIdを全部ぶっこんで最初にすべてのカードdbのリストに対応できるようにする。
		string json = ResourcesPath.GetDbPath(_dbId);

		List<KaizinCardIdRecord> records = new List<KaizinCardIdRecord>();
		DbLoader<KaizinCardIdRecord>.Load(json, records);
		foreach (KaizinCardIdRecord cardData in records)
		{
			_kaizinCardDbIdList.Add(cardData.id);
		}
	}

	/// <summary>
	/// カードDBデータのIDリスト用意
	/// </summary>
	/// <returns></returns>
	public List<int> GetKaizinCardDbDataList()
	{
		// The internal list itself is returned, so a caller that changes it changes what every
		// later caller sees.
		return _kaizinCardDbIdList;
	}
}
