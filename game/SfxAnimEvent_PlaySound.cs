using UnityEngine;

public class SfxAnimEvent_PlaySound : MonoBehaviour
{
	/// <summary>
	/// These fields are stored but never read here; playing a sound happens only in
	/// SfxContainer.AnimEvent_PlaySound.
	/// </summary>
	public Object		audioClip = null;
	public float		timeout = 0.0f;
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
