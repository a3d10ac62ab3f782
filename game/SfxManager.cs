/*
 * Loads, places and removes effect containers, and keeps the screen-fader layers cleared when
 * nothing drives them. An effect id becomes a resource path through SfxDbMgr, and the path becomes
 * a prefab through RbResources. The prefab overload of LoadSfx does the real work: it instantiates
 * the prefab under the shared root object, then sets the callback, the target and an optional
 * timeout, and calls Initialize. One instance is shared through the static field, which Awake sets
 * or the instance property finds or creates on demand. Objects passed to RegisterSfx go into
 * m_sfxes, which the bulk unload methods copy before destroying.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The SFX Manager class
/// </summary>
[ExecuteInEditMode]
public class SfxManager : MonoBehaviour
{
    /// <summary>
    /// Shared instance; Awake overwrites it, so the manager awakened last is the one returned.
    /// </summary>
    static SfxManager s_instance = null;

	/// <summary>
	/// Cached effect root, filled by GetSfxRootObject and reused while the object still exists.
	/// </summary>
	GameObject m_sfxRoot = null;
	[NonSerialized]
	Camera m_camera = null;

	public static float s_timeDeltaInEditMode = 0f;

	// Game object slot indices of an effect, as RaidEnemyUiCtrl fills 0 to 2.
	public const int CHARACTER = 0, CHAR_TITLE = 1, POP_TEXT = 2;

	public static SfxEventCallback eventCallback;
	public static SfxAnimEventCallback animEventCallback;

	/// <summary>
	/// Filled through RegisterEditingSfx and only handed out by GetEditingSfxes; the unload methods
	/// never touch it.
	/// </summary>
	List<GameObject> m_editingSfxes = new List<GameObject>();
	List<GameObject> m_sfxes = new List<GameObject>();

	void Awake()
	{
		s_instance = this;
	}

	void Start()
	{
		SfxUtil.Log("SfxManager.Start!");

		// Remove previous fader objects

		for (int iii = 0; iii < 3; ++iii)
		{
			// Looks up one leftover fader object per layer index 0 to 2, named like
			// _ScreenFader(Layer1)_, and removes any that exist.
			GameObject go = GameObject.Find(string.Format("_ScreenFader(Layer{0})_", iii));
			if (go)
			{
				// Destroy is deferred to frame end in play mode; edit mode needs DestroyImmediate.
				if (Application.isPlaying)
				{
					Destroy(go);
				}
				else
				{
					DestroyImmediate(go);
				}
			}
		}
	}

	/// <summary>
	/// Lets edit-mode code run the same per-frame work, since Update itself is private.
	/// </summary>
	public void UpdateInEditMode()
	{
		Update ();
	}

	void Update()
	{
		// Counts active fader controllers per layer; only ScreenFader0 and ScreenFader1 are
		// counted, and controllers on other layers are ignored.
		int main0 = 0;
		int main1 = 0;
		foreach (SfxFaderController faderController in SfxFaderController.s_activeFaderControllers)
		{
			if (faderController.m_layer == SfxLayerType.ScreenFader0)
			{
				++main0;
			}
			else if (faderController.m_layer == SfxLayerType.ScreenFader1)
			{
				++main1;
			}
		}

		// A layer with no fader controllers fades back to clear over 0.3 seconds.
		if (main0 == 0)
		{
			SfxScreenFader.GetInstance(SfxLayerType.ScreenFader0).StartFade(Color.clear, 0f, 0.3f);
		}

		if (main1 == 0)
		{
			SfxScreenFader.GetInstance(SfxLayerType.ScreenFader1).StartFade(Color.clear, 0f, 0.3f);
		}

		// Runs every frame after the fade checks, in play mode or when called through
		// UpdateInEditMode.
		SfxProxy.StaticUpdateAllTargetObjects();
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static SfxManager instance
	{
		get
		{
			// Lazily finds or creates the manager, preferring the UIRoot object, then any camera;
			// throws if neither exists.
			if (s_instance) { return s_instance; }

			// Search existing instance.
			
			s_instance = FindObjectOfType(typeof(SfxManager)) as SfxManager;

			if (s_instance) { return s_instance; }

			UIRoot root = FindObjectOfType(typeof(UIRoot)) as UIRoot;
			if (root)
			{
				s_instance = root.gameObject.AddComponent<SfxManager>();
			}
			else
			{
				Camera cam = FindObjectOfType(typeof(Camera)) as Camera;
				if (cam)
				{
					s_instance = cam.gameObject.AddComponent<SfxManager>();
				}
			}

			if (s_instance) { return s_instance; }

			throw new Exception("'SfxManager failed to find 'UIRoot' ore 'Camera' object.");
		}
	}

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	public SfxContainer LoadSfxBySfxId(string sfxId)
	{
		// Resolves the id to a resource path, then loads it the same way as LoadSfx(string).
		string respath = SfxDbMgr.GetSfxPrefabName (sfxId);

		SfxContainer sfxCont = LoadSfx (respath);

		if (ClientViewConst._setupData._sfxOn)
		{
		}

		return sfxCont;
	}
	public SfxContainer LoadSfx(string resPath)
	{
		return LoadSfx(resPath, 0, null, SfxAttachType.None, null);
	}

	public SfxContainer LoadSfxBySfxId(string sfxId, SfxEventCallback cb)
	{
		string respath = SfxDbMgr.GetSfxPrefabName (sfxId);

		return LoadSfx(respath, cb);
	}
	public SfxContainer LoadSfx(string resPath, SfxEventCallback cb)
	{
		return LoadSfx(resPath, 0, null, SfxAttachType.None, cb);
	}

	public SfxContainer LoadSfxBySfxId(string sfxId, float timeout, GameObject target, SfxEventCallback cb = null)
	{
		string respath = SfxDbMgr.GetSfxPrefabName (sfxId);

		// A missing target gives attach type None, so the effect is not tied to any object.
		SfxAttachType attachType = (target)? SfxAttachType.FollowTargetGameObject: SfxAttachType.None;

		return LoadSfx(respath, timeout, target, attachType, cb);
	}
	public SfxContainer LoadSfx(string resPath, float timeout, GameObject target, SfxEventCallback cb)
	{
		SfxAttachType attachType = (target)? SfxAttachType.FollowTargetGameObject: SfxAttachType.None;
		
		return LoadSfx(resPath, timeout, target, attachType, cb);
	}
	public SfxContainer LoadSfx(string resPath, float timeout, GameObject target, SfxAttachType targetAttachType, SfxEventCallback cb)
	{
		// When the path loads nothing, or loads something that is not an SfxContainer, this logs
		// the path and returns null.
		SfxContainer prefab = RbResources.Instance.Load(resPath, typeof(SfxContainer), true) as SfxContainer;

		SfxUtil.Log("LoadSfx(): " + resPath);

		if (prefab == null)
		{
			SfxUtil.Log("LoadSfx() - failed with: " + resPath);
			return null;
		}

		return LoadSfx(prefab, timeout, target, targetAttachType, cb);
	}
	public SfxContainer LoadSfx(SfxContainer prefab)
	{
		return LoadSfx(prefab, 0, null, SfxAttachType.None, null);
	}
	public SfxContainer LoadSfx(SfxContainer prefab, SfxEventCallback cb)
	{
		return LoadSfx(prefab, 0, null, SfxAttachType.None, cb);
	}

	public SfxContainer LoadSfx(SfxContainer prefab, float timeout, GameObject target, SfxEventCallback cb)
	{
		SfxAttachType attachType = (target)? SfxAttachType.FollowTargetGameObject: SfxAttachType.None;

		return LoadSfx(prefab, timeout, target, attachType, cb);
	}

	public SfxContainer LoadSfx(SfxContainer prefab, float timeout, GameObject target, SfxAttachType targetAttachType, SfxEventCallback cb)
	{
		// When effects are turned off, a dummy container is returned so callers always get an
		// object holding their callback.
		if (ClientViewConst._setupData._sfxOn)
		{

		// With effects on, a null prefab, a missing root or a failed Instantiate each make this
		// return null, so callers must check the result.
		if (prefab == null)
		{
			return null;
		}

		GameObject sfxRoot = GetSfxRootObject();
		if (sfxRoot == null)
		{
			SfxUtil.Log("LoadSfx() - threre isn't the SfxRootObj: " + prefab.name);
			return null;
		}

		SfxContainer cont = GameObject.Instantiate(prefab) as SfxContainer;
		if (cont == null)
		{
			SfxUtil.Log("LoadSfx() - cannot instantiate: " + prefab.name);
			return null;
		}

		// Keeps the prefab name, since Instantiate adds a "(Clone)" suffix to the copy's name.
		cont.m_name = prefab.name;
		// Marks the instance as user-created, which UnloadAllInfiniteSfxes requires before
		// destroying it.
		cont.createdByUser = true;

        cont.eventCallback = cb;

		// Parented under the effect root so all effects follow the camera.
		cont.transform.parent = sfxRoot.transform;

		// The target is set before Initialize runs; a timeout of zero or less leaves the
		// container's own timeout unchanged.
		cont.SetTarget(target, targetAttachType);
		if (timeout > 0)
		{
			cont.SetTimeout(timeout);
		}

		// Must
		cont.Initialize();

		return cont;

		}
		else
		{
			// The dummy is neither parented under the root nor initialized; only the callback is
			// set on it.
			prefab = RbResources.Instance.Load("SFXs/Dummy/Dummy", typeof(SfxContainer), false) as SfxContainer;
			SfxContainer cont = GameObject.Instantiate(prefab) as SfxContainer;
	        cont.eventCallback = cb;
			return cont;
		}
	}

	public void UnloadSfx(SfxContainer sfx)
	{
		// Does nothing when effects are off or the setup data is missing.
		if (sfx && ClientViewConst._setupData && ClientViewConst._setupData._sfxOn)
		{
			// Destroyed at end of frame so the current frame can finish using it.
			StartCoroutine(DestroyAfterFrame(sfx.gameObject));
		}
	}

	/// <summary>
	/// Unloads the popup sfx immediately.
	/// </summary>
	/// <param name="sfx">Sfx.</param>
	public void UnloadPopUpSfx(SfxContainer sfx)
	{
		if (sfx && ClientViewConst._setupData && ClientViewConst._setupData._sfxOn)
		{
			// Skips the end-of-frame coroutine that UnloadSfx uses.
			Destroy(sfx.gameObject);
		}
	}

	public void UnloadAllInfiniteSfxes(float safeTime)
	{
		// Iterates a copy because destroying effects may unregister them from m_sfxes.
		List<GameObject> list = new List<GameObject>(m_sfxes);
		foreach (GameObject sfxObj in list)
		{
			if (!sfxObj) { continue; }
			
			SfxContainer node = sfxObj.GetComponent<SfxContainer>();
			
			// Destroys an effect only if it was made through LoadSfx, never ends on its own and
			// has run longer than safeTime; for example, with safeTime 2, an effect that has run
			// for 1.5 seconds is kept.
			if (node.createdByUser &&
				node.IsInfiniteSfx() &&
				node.GetLocalTime() > safeTime)
			{
				Destroy(sfxObj);
			}
		}
	}

	public void UnloadAllSfxes()
	{
		// Destroys every registered object, however it was created and whether or not effects are
		// on.
		List<GameObject> list = new List<GameObject>(m_sfxes);
		foreach (GameObject sfxObj in list)
		{
			if (!sfxObj) { continue; }
			
			Destroy(sfxObj);
		}
	}

	public GameObject GetSfxRootObject()
	{
		if (m_sfxRoot)
		{
			return m_sfxRoot;
		}

		// A root found by name is reused even if it is not under a camera.
		m_sfxRoot = GameObject.Find("_SFX_ROOT_");

		// The root is created under the first camera found at local origin.
		if (m_sfxRoot == null)
		{
			Camera cam = FindObjectOfType(typeof(Camera)) as Camera;
			if (cam == null)
			{
				SfxUtil.Log("GetSfxRootObject() - cannot find camera");
				return null;
			}
			
			m_sfxRoot = new GameObject("_SFX_ROOT_");
			m_sfxRoot.transform.parent = cam.transform;
			m_sfxRoot.transform.localPosition = Vector3.zero;
		}
		
		return m_sfxRoot;
	}

	public List<GameObject> GetEditingSfxes()
	{
		return m_editingSfxes;
	}

	public List<GameObject> GetSfxes()
	{
		return m_sfxes;
	}

	public void RegisterEditingSfx(SfxContainer sfx)
	{
		m_editingSfxes.Add(sfx.gameObject);
	}

	public void UnregisterEditingSfx(SfxContainer sfx)
	{
		m_editingSfxes.Remove(sfx.gameObject);
	}

	public void RegisterSfx(SfxContainer sfx)
	{
		m_sfxes.Add(sfx.gameObject);
	}

	public void UnregisterSfx(SfxContainer sfx)
	{
		m_sfxes.Remove(sfx.gameObject);
	}

	public Camera FindCamera()
	{
		// Caches the first camera found; a destroyed camera tests false, which starts a new
		// search.
		if (!m_camera)
		{
			m_camera = FindObjectOfType(typeof(Camera)) as Camera;
		}
		return m_camera;
	}

	public IEnumerator DestroyAfterFrame(GameObject go)
	{
		// Waits until the current frame has finished rendering before destroying the object.
		yield return new WaitForEndOfFrame();
		GameObject.Destroy(go);
	}
}
