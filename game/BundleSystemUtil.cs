/*
 * Builds the path of a Bundles folder next to the application data folder.
 */
using System;
using UnityEngine;

public class BundleSystemUtil {
	
	
	public static string	GetLocalBundleFolderPath()
	{
		char[] delimiterChars = {'\\', '/'};
		string[] paths = Application.dataPath.Split(delimiterChars);
		string pathHead = string.Empty;
		// Drops the last segment and rejoins with '/', e.g. "C:\Proj\Assets" splits to [C:, Proj,
		// Assets] and gives "C:/Proj/Bundles".
		for (int i = 0; i < (paths.Length - 1); i++)
		{
			pathHead = pathHead + paths[i] + "/";
		}
		string localBundleFolderPath = pathHead + "Bundles";
		return localBundleFolderPath;
	}
}
