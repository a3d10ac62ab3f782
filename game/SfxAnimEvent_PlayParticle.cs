/*
 * Spawns the assigned prefab as a particle effect under the camera given by SfxManager, places it
 * at this object's position, passes the timeout to an added SfxParticleNode, then destroys this
 * object, as each failure path also does.
 */
using UnityEngine;

public class SfxAnimEvent_PlayParticle : MonoBehaviour
{
	public Object		particle = null;
	public float		timeout = 0.0f;

	void Start ()
	{
		if(particle == null)
		{
			Debug.Log("SfxAnimEvent_PlayParticle - no particle");
			Destroy(gameObject);
			return;
		}
		
		GameObject go = Instantiate (particle) as GameObject;
		if(go == null)
		{
			Debug.Log("SfxAnimEvent_PlayParticle - failed to create");
			Destroy(gameObject);
			return;
		}
		
		if(go.GetComponent<ParticleSystem>() == null)
		{
			Debug.Log("SfxAnimEvent_PlayParticle - no particleSystem found");
			Destroy(gameObject);
			// The spawned copy lacks a ParticleSystem, so it is removed along with this object.
			Destroy(go);
			return;
		}
		
		Camera r = SfxManager.instance.FindCamera();
		Transform t = go.transform;
		t.parent = r.transform;
		// A world position set after reparenting puts the effect where this object is, not at the
		// camera.
		t.position = transform.position;
		
		SfxParticleNode node = go.AddComponent<SfxParticleNode>();
		node.m_timeout = timeout;
		
		Destroy(gameObject);
	}
	
	void OnDestroy()
	{
		Debug.Log("Playparticle OnDestroy");
	}
}
