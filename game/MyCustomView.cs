using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs in edit mode too, so the object list stays visible in the editor outside play mode.
/// </summary>
[ExecuteInEditMode]
public class MyCustomView : MonoBehaviour
{
	public List<GameObject> m_objs = new List<GameObject>();
	// Use this for initialization
	void Start()
	{
	    
	}
	
	// Update is called once per frame
	void Update()
	{
	    
	}
}
