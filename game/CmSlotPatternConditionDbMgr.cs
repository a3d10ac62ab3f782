using UnityEngine;

using System.CodeDom;
using System.Collections.Generic;

// ライブラリ
using JsonFx.Json;

// Const
using static CommonDefine;

/// <summary>
/// スロットパターン条件DB
/// </summary>
public class SlotPatternConditionDbData
{
	/// <summary>
	/// ID
	/// </summary>
	public int	id;

	/// <summary>
	/// スロットID 1
	/// </summary>
	public int	normalItemId1;

	/// <summary>
	/// スロットID 2
	/// </summary>
	public int	normalItemId2;

	/// <summary>
	/// スロットID 3
	/// </summary>
	public int	normalItemId3;

	/// <summary>
	/// スロットID 4
	/// </summary>
	public int	normalItemId4;
}

/// <summary>
/// COM用スロットパターン条件DB
/// </summary>
public class CmSlotPatternConditionDbMgr : DbMgr
{
	/// <summary>
	/// The _instance.
	/// </summary>
	private static CmSlotPatternConditionDbMgr _instance;

	List<SlotPatternConditionDbData> _dbDataList = new List<SlotPatternConditionDbData>();

	/// <summary>
	/// Initializes a new instance of the <see cref="CmSlotPatternConditionDbMgr"/> class.
	/// </summary>
	private CmSlotPatternConditionDbMgr() : base(DbId.CmSlotPatternConditionDb)
	{
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static CmSlotPatternConditionDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CmSlotPatternConditionDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}

			return _instance;
		}
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		string path = ResourcesPath.GetDbPath(_dbId);
		DbLoader<SlotPatternConditionDbData>.Load(path, _dbDataList);
	}

	/// <summary>
	/// GetDbId
	/// </summary>
	/// <returns>The db identifier.</returns>
	/// <param name="missionNormalItemList">Mission normal item list.</param>
	public int GetDbId(List<int> missionNormalItemList)
	{
		// All four ids must match, in order; the list must hold at least four entries, or indexing
		// throws.
		int index = _dbDataList.FindIndex(tempData =>
		                                  {
											if (tempData.normalItemId1 == missionNormalItemList[0])
											{
												if (tempData.normalItemId2 == missionNormalItemList[1])
												{
													if (tempData.normalItemId3 == missionNormalItemList[2])
													{
														if (tempData.normalItemId4 == missionNormalItemList[3])
														{
															return true;
														}
													}
												}
											}
											return false;
		                                  });

		// With no match the index is -1, and indexing with it throws ArgumentOutOfRangeException;
		// with duplicate matches, the first one in load order wins.
		return _dbDataList[index].id;
	}

	public void LoadEmpty() {
	}
}
