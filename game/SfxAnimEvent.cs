using UnityEngine;

/// <summary>
/// Subclasses put their start-up work in OnStart, which runs from Start after the log line.
/// </summary>
public class SfxAnimEvent : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		Debug.Log( "SfxAnimEvent - Start" );
		OnStart();
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
	
	void OnDestroy ()
	{
		Debug.Log( "SfxAnimEvent gameObject has destroyed" );
	}
	
	///---------- comunity virtual function ------------
	
	protected virtual void OnStart(){}
}
