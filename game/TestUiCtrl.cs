/*
 * Waits until bundle loading finishes when bundles are in use, then loads the Label_TestPrefab
 * resource through RbResources, instantiates it and parents the copy under this object.
 */
using UnityEngine;
using System.Collections;


public class TestUiCtrl : MonoBehaviour
{

	public BundleCachingLoader bundlerLoader;

	IEnumerator Start()
	{
        while (RbResources.Instance.useBundle && !RbResources.Instance.bundleLoaded) { yield return null; }

        string prefabName = "Label_TestPrefab";
        GameObject temp = RbResources.Instance.Load(prefabName, typeof(GameObject), false) as GameObject;
        GameObject instanceGo = Instantiate(temp) as GameObject;
        instanceGo.transform.parent = gameObject.transform;
    }
}
