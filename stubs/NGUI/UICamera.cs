// Stands in for NGUI's UICamera: delivers the touch messages (OnPress, OnDrag, OnClick) to the object the host taps; no ray casting.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		/// <summary>Drag in screen pixels since the press.</summary>
		public Vector2 totalDelta;
	}

	static readonly List<UICamera> mList = new List<UICamera>();

	/// <summary>The touch being delivered (kept after the release).</summary>
	public static MouseOrTouch currentTouch;

	/// <summary>The camera that saw the current touch.</summary>
	public static Camera currentCamera;

	/// <summary>The UI camera; input stops while it is disabled.</summary>
	public static Camera mainCamera
	{
		get
		{
			foreach (UICamera c in mList)
				if (c != null) return c.GetComponent<Camera>();
			return null;
		}
	}

	void Awake() { mList.Add(this); }

	void OnDestroy() { mList.Remove(this); }

	/// <summary>Host entry: a tap on go (OnPress(true), OnPress(false), OnClick). False when input is
	/// blocked or go cannot be touched (inactive, collider or button disabled).</summary>
	public static bool Tap(GameObject go)
	{
		if (!Press(go)) return false;
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		return true;
	}

	/// <summary>Host entry: press go, drag it by delta screen pixels, release it (no click).</summary>
	public static bool Drag(GameObject go, Vector2 delta)
	{
		if (!Press(go)) return false;
		currentTouch.totalDelta = delta;
		Notify(go, "OnDrag", delta);
		Notify(go, "OnPress", false);
		return true;
	}

	/// <summary>Host entry: types text into the UIInput on go ('\b' deletes, '\n' submits).</summary>
	public static bool Type(GameObject go, string text)
	{
		UIInput input = (go != null) ? go.GetComponent<UIInput>() : null;
		if (input == null || !CanTouch(go)) return false;
		input.Append(text);
		return true;
	}

	static bool CanTouch(GameObject go)
	{
		Camera cam = mainCamera;
		if (go == null || !go.activeInHierarchy || (cam != null && !cam.enabled)) return false;
		Collider col = go.GetComponent<Collider>();
		UIButton bt = go.GetComponent<UIButton>();
		UIImageButton ib = go.GetComponent<UIImageButton>();
		return (col == null || col.enabled) && (bt == null || bt.isEnabled) && (ib == null || ib.isEnabled);
	}

	static bool Press(GameObject go)
	{
		if (!CanTouch(go)) return false;
		currentCamera = mainCamera;
		currentTouch = new MouseOrTouch();
		currentTouch.pos = (currentCamera != null) ? (Vector2)currentCamera.WorldToScreenPoint(go.transform.position) : Vector2.zero;
		Notify(go, "OnPress", true);
		return true;
	}

	/// <summary>SendMessage to go when one of its components has the method (no receiver is no error).</summary>
	internal static void Notify(GameObject go, string message, object arg)
	{
		if (go == null) return;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			for (System.Type t = mb.GetType(); t != null; t = t.BaseType)
				if (t.GetMember(message, MemberTypes.Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Length > 0)
				{
					if (arg == null) go.SendMessage(message); else go.SendMessage(message, arg);
					return;
				}
	}
}
