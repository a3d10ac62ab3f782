/*
 * Looks up localized caption text by id and formats it with string.Format, choosing the language
 * column from the current setup country. Captions come from one of two sources: when
 * RbDebug.newDbSystem is on, a SQLite query against the CoreCapDb table on every call; otherwise a
 * dictionary filled once by Init from the table file. GetCaption tries the query first and then
 * the dictionary, and IsExist uses the same switch. The static GetCap creates and initializes the
 * singleton on first use.
 */
using UnityEngine;

using System.CodeDom;
using System.Collections.Generic;

// ライブラリ
using JsonFx.Json;

// Const
using static CommonDefine;

/// <summary>
/// コアキャプション.
/// </summary>
public class CoreCapDbMgr : DbMgr
{
	/// <summary>
	/// The _instance.
	/// </summary>
	private static CoreCapDbMgr	_instance;

	/// <summary>
	/// Dictionary.
	/// </summary>
	private Dictionary<string, CapDataDb> _capDic = new Dictionary<string, CapDataDb>();

	/// <summary>
	/// Initializes a new instance of the <see cref="CoreCapDbMgr"/> class.
	/// </summary>
	private CoreCapDbMgr() : base(DbId.CoreCapDb)
	{
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static CoreCapDbMgr Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new CoreCapDbMgr();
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

		// With the SQLite path active the dictionary is left empty and lookups go through queries
		// instead.
		if(RbDebug.newDbSystem) {
			return;
		}

		string path = ResourcesPath.GetDbPath(_dbId);

		List<CapDataDb> dbDataList = new List<CapDataDb>();
		DbLoader<CapDataDb>.Load(path, dbDataList, true);

		foreach (CapDataDb capData in dbDataList)
		{
			// Add throws if two rows share an id.
			_capDic.Add(capData.id, capData);
		}
	}

	private CapDataDb _GetDataFromQueryResult(SQLiteQuery q) {
		if(!q.Step()) return null;

		// Only id, KOR and JPN are read from the row; the other language fields keep the initial
		// values declared in CapDataDb.
		return new CapDataDb(){
			id = q.GetString("id"),
			KOR = q.GetString("KOR"),
			JPN = q.GetString("JPN"),
		};
	}

	/// <summary>
	/// SQLの文字列リテラル用にエスケープする.
	/// </summary>
	/// <returns>The escaped text.</returns>
	/// <param name="value">Value.</param>
	private static string EscapeSqlText(string value) {
		// Doubles each single quote so the id stays inside the quoted literal, e.g. it's becomes
		// it''s; null becomes an empty string.
		return (value ?? string.Empty).Replace("'", "''");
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
		string text = string.Empty;

		if(RbDebug.newDbSystem) {
			var q = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM CoreCapDb where id = '" + EscapeSqlText(id) + "'");

			var capDB = _GetDataFromQueryResult(q);
			// Released as soon as the one row has been read, before any early return.
			q.Release();
			if (capDB == null) {
				return text;
			}
			// Korean is the default when no setup data exists; a country not listed below falls to
			// English.
			string strFormat = capDB.KOR;
			if (ClientViewConst._setupData != null) {
				if (ClientViewConst._setupData._country == LangType.Kor) {
					strFormat = capDB.KOR;
				}
				else if (ClientViewConst._setupData._country == LangType.Jpn) {
					strFormat = capDB.JPN;
				}
				else if (ClientViewConst._setupData._country == LangType.Tcn) {
					strFormat = capDB.TCN;
				}
				else if (ClientViewConst._setupData._country == LangType.Scn) {
					strFormat = capDB.SCN;
				}
				else if (ClientViewConst._setupData._country == LangType.Ger) {
					strFormat = capDB.GER;
				}
				else {
					strFormat = capDB.ENG;
				}
			}

			// A format string with more placeholders than values throws FormatException, which is
			// swallowed so the dictionary lookup below runs next.
			try {
				return string.Format(strFormat, values);				
			}
			catch (System.FormatException)
			{
			}
		}

		if(_capDic.ContainsKey(id))
		{
			try
			{
				CapDataDb capDB;
				_capDic.TryGetValue(id, out capDB);

				string strFormat = capDB.KOR;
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
				
				// On FormatException text stays empty rather than becoming the unformatted string.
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
		if(RbDebug.newDbSystem) {
			var q = new SQLiteQuery(Db.kaizinDb, "SELECT * FROM CoreCapDb where id = '" + EscapeSqlText(id) + "'");
			var capDB = _GetDataFromQueryResult(q);
			q.Release();
			// True only when the query returned a row.
			return capDB != null;
		}

		return _capDic.ContainsKey(id);
	}
}
