// Stands in for NGUI's NGUITools and NGUIMath: hierarchy helpers, one-shot sounds and rectangle/bounds maths.
using UnityEngine;

public static class NGUITools
{
	static AudioSource mSource;

	/// <summary>Activates go, and its whole subtree when none of its children is active; deactivates go alone.</summary>
	public static void SetActive(GameObject go, bool state)
	{
		if (go == null) return;
		if (!state) { go.SetActive(false); return; }
		go.SetActive(true);
		foreach (Transform child in go.transform)
			if (child.gameObject.activeSelf) return;
		foreach (Transform child in go.transform)
			SetActive(child.gameObject, true);
	}

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	/// <summary>Destroys obj; a GameObject leaves its parent at once.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	/// <summary>Instantiates prefab under parent at the parent's origin.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null) Attach(go.transform, parent.transform);
		return go;
	}

	/// <summary>Adds a child "Sprite" object with a UISprite drawn above go's other widgets.</summary>
	public static UISprite AddSprite(GameObject go, UIAtlas atlas, string spriteName)
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
			if (w.depth > depth) depth = w.depth;
		GameObject child = new GameObject("Sprite");
		Attach(child.transform, go.transform);
		UISprite sprite = child.AddComponent<UISprite>();
		sprite.depth = depth + 1;
		sprite.atlas = atlas;
		sprite.spriteName = spriteName;
		return sprite;
	}

	static void Attach(Transform t, Transform parent)
	{
		t.parent = parent;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
	}

	public static AudioSource PlaySound(AudioClip clip) { return PlaySound(clip, 1f); }

	/// <summary>Plays clip once on a shared source; null without a clip.</summary>
	public static AudioSource PlaySound(AudioClip clip, float volume)
	{
		if (clip == null) return null;
		if (mSource == null)
		{
			GameObject go = new GameObject("NGUITools.PlaySound");
			Object.DontDestroyOnLoad(go);
			mSource = go.AddComponent<AudioSource>();
		}
		mSource.PlayOneShot(clip, volume);
		return mSource;
	}
}

public static class NGUIMath
{
	/// <summary>Texture coordinates (origin bottom-left, 0..1) to pixels (origin top-left).</summary>
	public static Rect ConvertToPixels(Rect rect, int width, int height, bool round)
	{
		float xMin = rect.xMin * width, xMax = rect.xMax * width;
		float yMin = (1f - rect.yMax) * height, yMax = (1f - rect.yMin) * height;
		if (round)
		{
			xMin = Mathf.Round(xMin); xMax = Mathf.Round(xMax);
			yMin = Mathf.Round(yMin); yMax = Mathf.Round(yMax);
		}
		return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
	}

	/// <summary>Pixels (origin top-left) to texture coordinates (origin bottom-left, 0..1).</summary>
	public static Rect ConvertToTexCoords(Rect rect, int width, int height)
	{
		if (width == 0 || height == 0) return rect;
		return new Rect(rect.xMin / width, 1f - rect.yMax / height, rect.width / width, rect.height / height);
	}

	/// <summary>Bounds of the widgets under t, in t's local space.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform t)
	{
		UIWidget[] widgets = t.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
		Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
		Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
		foreach (UIWidget w in widgets)
		{
			Vector2 size = w.relativeSize, offset = w.pivotOffset;
			for (int corner = 0; corner < 4; ++corner)
			{
				Vector3 local = new Vector3((offset.x + corner % 2) * size.x, (offset.y - corner / 2) * size.y, 0f);
				Vector3 p = t.InverseTransformPoint(w.cachedTransform.TransformPoint(local));
				min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
				max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
			}
		}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}
