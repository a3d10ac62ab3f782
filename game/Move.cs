using UnityEngine;
using System.Collections;

public class Move : MonoBehaviour {
	
	
	// Use this for initialization
	IEnumerator Start () {
		AsyncOperation async = Application.LoadLevelAsync(1);
		Debug.Log ("Loading progress : " + async.progress);
		// Resumes only after level 1 has finished loading.
		yield return async;
		Debug.Log ("Loading isDone : ");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
