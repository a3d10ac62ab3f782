/*
 * Loads Unity assets either from Resources or from asset bundles held by a BundleCachingLoader,
 * behind a lazily created singleton. Init supplies the loader, and PostInit asks that loader to
 * preload bundles, so Init must come first. Load picks the source on each call. BundleResourceData
 * and ResourceTableBundle are serializable records of resource name, type, bundle file name and
 * version.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class RbResources
{
	// ====================================================================
	// Properties
	// ====================================================================
	
	public bool bundleLoaded
	{
		get
		{
			return _bundleLoaded;
		}
		
		set
		{
			_bundleLoaded = value;
		}
	}

	public bool useBundle
	{
		get
		{
			return _useBundle;
		}
	}

	private Dictionary<string, UIFont> _fontList;
	private Dictionary<string, Shader> _shaderList;

	public BundleCachingLoader _bundleCachingLoader;

	private bool _useBundle = false;

	private bool _bundleLoaded;

	// ====================================================================
	// Singletoon
	// ====================================================================
	private static RbResources instance = null;	

	public static RbResources Instance
	{
		get
		{
			if (instance == null) {
				instance = new RbResources();
			}

			return instance;
		}
	}

	public void Init(BundleCachingLoader bundleCachingLoader, bool useBundle)
	{
		_bundleCachingLoader = bundleCachingLoader;
		_useBundle = useBundle;
	}

	public void PostInit()
	{
		_bundleCachingLoader.PreloadBundles();
	}

	public UnityEngine.Object Load(string path, Type type, bool forcedNonBundle = false)
	{
		UnityEngine.Object obj = null;

		// Falls back to Resources when no loader is set, when GameOption's bundle flag is off (not
		// this class's _useBundle), or when the caller forces it.
		if((_bundleCachingLoader == null) || ((GameOption.Instance._useBundle ) == false) || forcedNonBundle)
		{
			if(type == null)
			{
				obj = Resources.Load(path);
			}
			else
			{
				obj = Resources.Load(path, type);
			}
		}
		else
		{
			// Bundles are looked up by the bare asset name, so "UI/Icon/btn" becomes "btn". Paths
			// without '/' are used as they are, even if they contain a backslash.
			if(path.Contains("/"))
			{
		  		char[] separator = { '\\', '/'};

		  		String[] splitString = path.Split (separator);
		  		path = splitString[splitString.Length - 1];
			}

			BundleCachingLoader.BundleInfo bundle = _bundleCachingLoader.GetBundleInfo(path);

			if(type == null)
			{
				obj = bundle.bundle.Load(path);
			}
			else
			{
				obj = bundle.bundle.Load(path, type);
			}
		}

		return obj;
	}

	public UnityEngine.Object LoadFromNonBundle(string path, Type type=null)
	{
		// Assets here always come from the NonBundle folder under Resources; for example, "Fx/hit"
		// loads "NonBundle/Fx/hit".
		path = "NonBundle/" + path;

		if(type == null)
		{
			return Resources.Load(path);
		}
		else
		{
			return Resources.Load(path, type);
		}
	}

	public void UnloadUnusedAssets()
	{
		// Bundles are unloaded through the loader first, then Resources.UnloadUnusedAssets frees
		// assets that are no longer referenced.
		RbResources.Instance._bundleCachingLoader.BundleUnload();
		Resources.UnloadUnusedAssets();
	}
}
	


[System.Serializable]
public class BundleResourceData
{
	public string _resourceName; // Asset name
	public string _resourceType; // Asset type
	
	public string _bundleFileName;
	public int _bundleVersion;

	public BundleResourceData(string resourceName, string resourceType, string bundleFileName, int bundleVersion)
	{
		_resourceName = resourceName;
		_resourceType = resourceType;
		_bundleFileName = bundleFileName;
		_bundleVersion = bundleVersion;
	}
}

public class ResourceTableBundle : MonoBehaviour
{
	public List<string> _bundleResourceKeys;
	public List<BundleResourceData> _bundleResourceTable;
	public List<BundleCachingLoader.BundleInfo> _bundleInfoList;
}
