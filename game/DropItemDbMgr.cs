/*
 * Picks a random drop from a weighted table. Rows loaded from JSON are grouped by their shared id,
 * and GetRandomDropItem draws one row of a group by its probability and turns it into a
 * DropItemData card.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropItemDbMgr : DbMgr {
	static DropItemDbMgr _instance = null;

	List<DropItemDataDb>	     _dropItemDataDbList = new List<DropItemDataDb>();
	Dictionary<long, DropItemDataDbList>	_dropItemDataDbListDic = new Dictionary<long, DropItemDataDbList>();

	private DropItemDbMgr()
		: base(DbId.DropItemDb)
	{
	}
	public static DropItemDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new DropItemDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}
    
	public void Init()
    {
        // db json -> instance
        string path = ResourcesPath.GetDbPath(_dbId);
        DbLoader<DropItemDataDb>.Load(path, _dropItemDataDbList);

		// Rows with the same id are appended, in file order, to one DropItemDataDbList, which
		// forms one table.
		foreach (DropItemDataDb data in _dropItemDataDbList)
		{
            if (_dropItemDataDbListDic.ContainsKey(data.id))	// 既にキーが登録されているか
			{
				DropItemDataDbList list = _dropItemDataDbListDic[data.id];
				list._list.Add(data);
                _dropItemDataDbListDic[data.id] = list;
			}
			else
			{
				DropItemDataDbList newList = new DropItemDataDbList();
				newList._list.Add(data);
                _dropItemDataDbListDic.Add(data.id, newList);
			}
		}
	}

    public DropItemData GetRandomDropItem(long id)
    {
        // The dictionary indexer throws KeyNotFoundException for an id that has no rows.
        DropItemDataDbList dataDbList = _dropItemDataDbListDic [id];

        // ランダムテーブル作成
        List<float> probList = new List<float>();

        float totalProb = 0.0f;
        // Stores running totals, so each row owns the span from the previous total to its own. For
        // example, probabilities 0.2, 0.5 and 0.3 give [0.2, 0.7, 1.0].
        for (int i = 0, probListCount = dataDbList._list.Count; i < probListCount; i++)
        {
            DropItemDataDb tmpDataDb = dataDbList._list [i]; 
            totalProb += tmpDataDb.probability;

            probList.Add(totalProb);
        }

        // 実際にランダムで取得したい項目を何にするか
        int idx = ClientCommonFunc.GetRandomIndex(probList);

        DropItemDataDb itemDataDb = dataDbList._list [idx];

        DropItemData dropItem;
        dropItem = new DropItemData();

		// Only PartsCard and KaizinCard map to a card type; any other itemType returns the
		// default-constructed DropItemData made above.
		switch (itemDataDb.itemType)
		{
			case "PartsCard" : 
				dropItem = new DropItemData (CardType.PartsCard, itemDataDb.itemId);
				break;
			case "KaizinCard" :
				dropItem = new DropItemData (CardType.KaizinCard, itemDataDb.itemId);
				break;
			default:
				break;
		}

        return dropItem;
    }
}
