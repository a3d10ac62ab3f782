/*
 * Loads the collection table once into a list and an id-keyed dictionary, so callers can fetch one
 * entry by id or copy the whole set in file order.
 */
using System.Collections.Generic;

/// <summary>
/// kaizin図鑑 カラム定義
/// </summary>
[System.Serializable]
public class CollectionDbData
{
	public int	 		id;
	public string		nameCapId;
	public string		descCapId;
	public int	 		kaizinCard1;
	public int	 		kaizinCard2;
	public int	 		kaizinCard3;
	public int	 		kaizinCard4;
	public int	 		kaizinCard5;
	public int	 		rewardId;
}


public class CollectionDbMgr : DbMgr
{
	private static CollectionDbMgr _instance;
	
	private	Dictionary<int, CollectionDbData>	_collectionDbDataDic = new Dictionary<int, CollectionDbData>();
	private List<CollectionDbData> 	_collectionDbDataList = new List<CollectionDbData>();
	
	private CollectionDbMgr() : base(DbId.CollectionDb) {}
	
	public static CollectionDbMgr Instance 
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CollectionDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}
	
	public void Init()
	{
		string path = ResourcesPath.GetDbPath(_dbId);
		DbLoader<CollectionDbData>.Load(path, _collectionDbDataList);
		// A repeated id throws ArgumentException from Dictionary.Add.
		foreach(CollectionDbData recode in _collectionDbDataList)
		{
			_collectionDbDataDic.Add(recode.id, recode);
		}
	}
	
	public CollectionDbData GetCollectionDbData(int id)
	{
		// An unknown id throws KeyNotFoundException.
		CollectionDbData collectionDbData = _collectionDbDataDic[id];
		
		return collectionDbData;
	}
	
	public void GetCollectionDbDataList(ref List<CollectionDbData> collectionDbDataList)
	{
		// Appends to the caller's list in load order without clearing it first.
		collectionDbDataList.AddRange(_collectionDbDataList);
	}
}
