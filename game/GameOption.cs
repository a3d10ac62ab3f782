/*
 * Holds build and run settings set in the inspector and exposes the last awakened instance through
 * a static property; the version strings are parsed into integers on each read.
 */
using UnityEngine;

public class GameOption : MonoBehaviour {
	public MarketType		_marketType;
	public ServerType		_serverType;
	public bool				_useBundle;
	
	public string			_mode;
	public string			_version;
	public string			_versionCodeStr;
	public string			_androidSdkPath;
	public string			_bundleIdentifier;
	public string			_keystorePass;
	public string			_revision;
	public string			_buildDate;
	public string			_outputPath;
	
	private static GameOption	_instance;
	
	void Awake()
	{
		// Each Awake overwrites the instance, so Instance is null before any Awake and points at
		// the last one awakened after.
		_instance = this;
	}
	
	public static GameOption	Instance
	{
		get
		{
			return _instance;
		}
	}

	//##########################################################
	//アプリバージョン
	public int	_versionExceptDot
	{ 
		get
		{
			int result = 0;
			// Dots are removed before parsing, e.g. "1.2.3" gives 123; text that still isn't an
			// integer gives 0.
			string str = _version.Replace(".", string.Empty);
			if (!int.TryParse(str, out result))
				result = 0;
			return result;
		}
	}
	
	//Androidバンドルコード
	public int	_versionCode
	{
		get
		{
			int result = 0;
			// A code string that isn't an integer gives 0.
			if (!int.TryParse(_versionCodeStr, out result))
				result = 0;
			return result;
		}
	}
}
