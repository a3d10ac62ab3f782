/*
 * Resolves a string resource id to a resource path for the current language, picking the name
 * column from ClientViewConst._setupData._country. Records are loaded once into a dictionary keyed
 * by id.
 */
using System.Collections.Generic;

public class ResourcesDbData
{
	public string id;
	public string path;
	public string name; // 韓国
	public string nameJpn; // 日本
	public string nameEng; // 世界
	public string nameTcn; // 台湾
	public string nameScn; // 中国
	public string nameGer; // ドイツ
}

public class ResourcesDbMgr : DbMgr
{
	private static ResourcesDbMgr _instance;
	
	private Dictionary<string, ResourcesDbData>    _dbDic = new Dictionary<string, ResourcesDbData>();
	
	private ResourcesDbMgr() : base(DbId.ResourcesDb)
	{
	}

	public static ResourcesDbMgr Instance {
		get {
			if (_instance == null) {
				_instance = new ResourcesDbMgr();
				_instance.PreInit();
				_instance.Init();
				_instance.PostInit();
			}
			return _instance;
		}
	}

	public void Init()
	{
		var filePath = ResourcesPath.GetDbPath(_dbId);
		List<ResourcesDbData> recordList = new List<ResourcesDbData>();
		DbLoader<ResourcesDbData>.Load(filePath, recordList);

		foreach(var record in recordList) {
			_dbDic.Add(record.id, record);
		}
	}

	public static string GetPath(string id)
	{
		return Instance.GetResourcesPath(id);
	}
	
	public string GetResourcesPath(string id)
	{
		string resourcePath = string.Empty;
		// An unknown id throws KeyNotFoundException before the country is checked.
		var data = _dbDic[id];

		// With bundles, only the localized name is returned, with no directory.
		if (RbResources.Instance.useBundle) {
			if (ClientViewConst._setupData._country == CommonDefine.LangType.Kor) {
				resourcePath = data.name;
			}
			else if (ClientViewConst._setupData._country == CommonDefine.LangType.Jpn) {
				resourcePath = data.nameJpn;
			}
			else if (ClientViewConst._setupData._country == CommonDefine.LangType.Tcn) {
				resourcePath = data.nameTcn;
			}
			else if (ClientViewConst._setupData._country == CommonDefine.LangType.Scn) {
				resourcePath = data.nameScn;
			}
			else if (ClientViewConst._setupData._country == CommonDefine.LangType.Ger) {
				resourcePath = data.nameGer;
			}
			else {
				// Any country not matched above falls back to nameEng, in both branches.
				resourcePath = data.nameEng;
			}
		}
		else {
			// アセットバンドル未使用時
			if (ClientViewConst._setupData._country == CommonDefine.LangType.Kor) {
				// path and name are joined with no separator. For example, "ui/" and "title" give
				// "ui/title".
				resourcePath = string.Format("{0}{1}", data.path, data.name);
			}
			else if (ClientViewConst._setupData._country == CommonDefine.LangType.Jpn) {
				resourcePath = string.Format("{0}{1}", data.path, data.nameJpn);
			}
			else if (ClientViewConst._setupData._country == CommonDefine.LangType.Tcn) {
				resourcePath = string.Format("{0}{1}", data.path, data.nameTcn);
			}
			else if (ClientViewConst._setupData._country == CommonDefine.LangType.Scn) {
				resourcePath = string.Format("{0}{1}", data.path, data.nameScn);
			}
			else if (ClientViewConst._setupData._country == CommonDefine.LangType.Ger) {
				resourcePath = string.Format("{0}{1}", data.path, data.nameGer);
			}
			else {
				resourcePath = string.Format("{0}{1}", data.path, data.nameEng);
			}
		}

		return resourcePath;
	}
}
