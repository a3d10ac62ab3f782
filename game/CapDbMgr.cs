using UnityEngine;

using System.CodeDom;
using System.Collections.Generic;

// ライブラリ
using JsonFx.Json;

// Const
using static CommonDefine;

/// <summary>
/// キャプション.
/// </summary>
public class CapDbMgr : DbMgr
{
	/// <summary>
	/// The _instance.
	/// </summary>
	private static CapDbMgr	_instance;

	/// <summary>
	/// スクリプトに書くテキスト用Dictionary.
	/// </summary>
	private Dictionary<string, CapDataDb> _capDic = new Dictionary<string, CapDataDb>();

	/// <summary>
	/// カードテキスト用Dictionary.
	/// </summary>
	private Dictionary<string, CapDataDb> _capCardDic = new Dictionary<string, CapDataDb>();

	/// <summary>
	/// 読み込み済みのデータを保持する.
	/// </summary>
	private HashSet<LangType> _loadedDbs = new HashSet<LangType>();

	/// <summary>
	/// Initializes a new instance of the <see cref="CapDbMgr"/> class.
	/// </summary>
	private CapDbMgr() : base(DbId.CapDb)
	{
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static CapDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CapDbMgr();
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
	}

	/// <summary>
	/// Loads the data.
	/// </summary>
	/// <param name="langType">Language type.</param>
	private void LoadData(LangType langType)
	{
		// Each language is loaded at most once; _loadedDbs records which ones are done.
		if (IsLoadedData(langType) == false)
		{
			LoadDataInternal(langType);
		}
	}

	/// <summary>
	/// Determines whether this instance is loaded data.
	/// </summary>
	/// <returns>The is loaded data.</returns>
	/// <param name="langType">Language type.</param>
	private bool IsLoadedData(LangType langType)
	{
		if (_loadedDbs.Contains(langType) == false)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// Loads the data internal.
	/// </summary>
	/// <param name="langType">Language type.</param>
	private void LoadDataInternal(LangType langType)
	{
		// Both the script caption table and the card caption table are filled for the same
		// language.
		LoadDataInternalByDbId(_dbId, langType, ref _capDic);
		LoadDataInternalByDbId(DbId.CapCardDb, langType, ref _capCardDic);
	}

	/// <summary>
	/// Loads the data internal.
	/// </summary>
	/// <param name="dbId">Db identifier.</param>
	/// <param name="langType">Language type.</param>
	/// <param name="capDic">Cap dic.</param>
	private void LoadDataInternalByDbId(DbId dbId, LangType langType, ref Dictionary<string, CapDataDb> capDic)
	{
		string path = ResourcesPath.GetDbPath(dbId);

		string newPath = "";
		// The file suffix comes from langType. Any language not
		// listed here falls back to Eng.
		if (langType == LangType.Kor)
		{
			newPath = string.Format("{0}Kor", path);
		}
		else if (langType == LangType.Jpn)
		{
			newPath = string.Format("{0}Jpn", path);
		}
		else if (langType == LangType.Tcn)
		{
			newPath = string.Format("{0}Tcn", path);
		}
		else if (langType == LangType.Scn)
		{
			newPath = string.Format("{0}Scn", path);
		}
		else if (langType == LangType.Ger)
		{
			newPath = string.Format("{0}Ger", path);
		}
		else
		{
			newPath = string.Format("{0}Eng", path);
		}

		// The language is marked as loaded before the read, so a read that fails is not tried
		// again.
		_loadedDbs.Add(langType);

		List<CapDataDb> dbDataList = new List<CapDataDb>();
		DbLoader<CapDataDb>.Load(newPath, dbDataList);

		foreach (CapDataDb capData in dbDataList)
		{
			// A repeated id merges into the existing entry through Update instead of replacing it.
			if (capDic.ContainsKey(capData.id) == false)
			{
				capDic.Add(capData.id, capData);
			}
			else
			{
				CapDataDb selectData = capDic[capData.id];
				selectData.Update(capData);
			}
		}
	}

	/// <summary>
	/// Get the specified id and values.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="values">Values.</param>
	public static string GetCap(string id, params object[] values)
	{
		return Instance.GetCaption(id, values);
	}

	/// <summary>
	/// Get the specified id and values.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="values">Values.</param>
	public string GetCaption(string id, params object[] values)
	{
		// Loads the current country's tables lazily on the first caption request.
		LoadData(ClientViewConst._setupData._country);

		string text = string.Empty;

		CapDataDb capDB = null;
		// The script table is checked first, so an id present in both tables resolves to the
		// script caption.
		if(_capDic.ContainsKey(id))
		{
			_capDic.TryGetValue(id, out capDB);
		}
		else if (_capCardDic.ContainsKey(id))
		{
			_capCardDic.TryGetValue(id, out capDB);
		}

		if (capDB != null)
		{
			// A FormatException leaves text as the empty string, so a bad format string returns ""
			// rather than throwing.
			try
			{
				// ENG is used when setup data is null; the country itself was already read above,
				// in LoadData.
				string strFormat = capDB.ENG;
				if (ClientViewConst._setupData != null)
				{
					if (ClientViewConst._setupData._country == LangType.Kor)
					{
						strFormat = capDB.KOR;
					}
					else if (ClientViewConst._setupData._country == LangType.Jpn)
					{
						strFormat = capDB.JPN;
					}
					else if (ClientViewConst._setupData._country == LangType.Tcn)
					{
						strFormat = capDB.TCN;
					}
					else if (ClientViewConst._setupData._country == LangType.Scn)
					{
						strFormat = capDB.SCN;
					}
					else if (ClientViewConst._setupData._country == LangType.Ger)
					{
						strFormat = capDB.GER;
					}
					else
					{
						strFormat = capDB.ENG;
					}
				}
				
				// If the chosen language field is null, string.Format throws
				// ArgumentNullException, which this catch does not handle.
				text = string.Format(strFormat, values);
			}
			catch (System.FormatException)
			{
			}
		}

		return text;
	}

	/// <summary>
	/// Get the specified id and values.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="values">Values.</param>
	public static string GetCapEng(string id, params object[] values)
	{
		return Instance.GetCaptionEnglish(id, values);
	}

	/// <summary>
	/// Get the specified id and values.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="values">Values.</param>
	public string GetCaptionEnglish(string id, params object[] values)
	{
		// Loads the Eng tables and marks Eng as loaded.
		LoadData(LangType.Eng);

		string text = string.Empty;
		// Only the script table is searched; card captions are not found by this method.
		if (_capDic.ContainsKey(id))
		{
			try
			{
				CapDataDb capDB;
				_capDic.TryGetValue(id, out capDB);

				string strFormat = capDB.ENG;

				text = string.Format(strFormat, values);
			}
			catch (System.FormatException)
			{
			}
		}

		return text;
	}

	/// <summary>
	/// 指定したIDの文章は存在するか.
	/// </summary>
	/// <returns><c>true</c>, if exists was ised, <c>false</c> otherwise.</returns>
	/// <param name="id">Identifier.</param>
	public bool IsExist(string id)
	{
		// Only the script table is checked; an id that exists only as a card caption returns
		// false.
		LoadData(ClientViewConst._setupData._country);
		return _capDic.ContainsKey(id);
	}
}
