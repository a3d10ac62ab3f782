using UnityEngine;

/// <summary>
/// Empty behaviour, nothing to set up.
/// </summary>
public class test : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
