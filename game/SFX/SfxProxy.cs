/*
 * Lets one or more proxy components drive a shared UI target object, which they find through a
 * slot of the nearest enclosing SfxContainer. In play mode, connecting registers the proxy in the
 * static s_globalLinks table, keyed by target. The first connection records the target's original
 * local transform, widget colors and materials in an SfxProxyLinkInfo, and it swaps in material
 * copies that use the proxy shader. Each update combines those originals with the linked proxies'
 * own local position, scale, rotation and widget color, then writes the result back to the target.
 * When the last proxy disconnects, the original transform, colors and materials are restored and
 * the entry is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SFX;

namespace SFX {
	/// <summary>
	/// Backup of a widget's material and color, used to restore them after the shader swap;
	/// shaderChanged keeps a widget from being swapped twice.
	/// </summary>
	public class WidgetAttrib {
		public bool shaderChanged = false;
		public Material origMaterial = null;
		public Color origColor;
	}

	/// <summary>
	/// objInstId is the GameObject instance id recorded at connection time, which disconnect
	/// compares before restoring this child.
	/// </summary>
	public class ChildWidgetInfo : WidgetAttrib {
		public int objInstId;
	}

	/// <summary>
	/// Shared state for one target object, held in SfxProxy.s_globalLinks. refCount counts the
	/// connected proxies, and m_proxies keeps them in connection order, which decides the proxy
	/// whose color, alpha and rotation win.
	/// </summary>
	public class SfxProxyLinkInfo : WidgetAttrib {
		public int refCount;
		public int objInstId;
		public Vector3 origLocalPos;
		/// <summary>
		/// When the target has no widget of its own, this and origScaleForButtonWidget are
		/// overwritten for each child widget, so they hold the values of the last child found.
		/// </summary>
		public Vector3 origGlobalPos;
		public Quaternion origQuat;
		public Vector3 origScale;
		public Vector3 origScaleForButtonWidget;

		public Color prevColor;

		/// <summary>
		/// Set by the update once it writes color or alpha. On disconnect, full color is restored
		/// when targetColorModified is set, and only alpha otherwise.
		/// </summary>
		public bool targetColorModified;
		public bool targetAlphaModified;

		/// <summary>
		/// Keyed by widget component; filled on first connection with either the target's own
		/// widget or every child widget under it.
		/// </summary>
		public Dictionary<UIWidget, ChildWidgetInfo> mtrlBackupDic;

		public List<SfxProxy> m_proxies = new List<SfxProxy>();

		public SfxProxyLinkInfo() {
			origColor = Color.white;
		}

		public void AddProxy(SfxProxy x) {
			m_proxies.Add(x);
		}

		public void RemoveProxy(SfxProxy x) {
			m_proxies.Remove(x);
		}

		/// <summary>
		/// Exact float comparison of red, green and blue; alpha is ignored.
		/// </summary>
		bool isRGBEqual(Color c1, Color c2) {
			return c1.r == c2.r && c1.g == c2.g && c1.b == c2.b;
		}

		/// <summary>
		/// A proxy counts as RGB-animated once its m_widgetColor RGB leaves the (2,2,2) sentinel,
		/// and the flag then stays set. This returns the color of the first animated proxy whose
		/// RGB differs from origColor or from currColor. Example: origColor white, current white,
		/// proxy (0.5,1,1) returns (0.5,1,1). When no proxy qualifies, it returns false with white,
		/// and the caller leaves the color untouched.
		/// </summary>
		public bool CalcTargetColor(out Color retColor, Color currColor) {
			foreach (var x in m_proxies) {
				if (!x.m_hasColorRGBAnimation && !isRGBEqual(x.m_widgetColor, SfxProxy.INVALID_WIDGET_COLOR))
					x.m_hasColorRGBAnimation = true;

				if (!x.m_hasColorRGBAnimation)
					continue;

				if (x.m_widgetColor.r != origColor.r
				    || x.m_widgetColor.g != origColor.g
				    || x.m_widgetColor.b != origColor.b
				    || x.m_widgetColor.r != currColor.r
				    || x.m_widgetColor.g != currColor.g
				    || x.m_widgetColor.b != currColor.b) {

					retColor = x.m_widgetColor;
					return true;
				}
			}

			retColor = Color.white;
			return false;
		}

		/// <summary>
		/// Same rule as CalcTargetColor, applied to alpha alone against the sentinel alpha of 2;
		/// the fallback is 1.
		/// </summary>
		public bool CalcTargetAlpha(out float retAlpha, float currAlpha) {
			foreach (var x in m_proxies) {
				if (!x.m_hasAlphaRGBAnimation && x.m_widgetColor.a != SfxProxy.INVALID_WIDGET_COLOR.a)
					x.m_hasAlphaRGBAnimation = true;

				if (!x.m_hasAlphaRGBAnimation)
					continue;

				if (x.m_widgetColor.a != origColor.a
				    || x.m_widgetColor.a != currAlpha) {

					retAlpha = x.m_widgetColor.a;
					return true;
				}
			}

			retAlpha = 1.0f;
			return false;
		}

		/// <summary>
		/// Proxies act as additive offsets to the original local position. Example: origLocalPos
		/// (10,0,0) with proxies at (5,0,0) and (0,3,0) gives (15,3,0); with no proxies the result
		/// is origLocalPos.
		/// </summary>
		public Vector3 CalcTargetFinalPos() {
			var pos = new Vector3(origLocalPos.x, origLocalPos.y, origLocalPos.z);
			foreach (var x in m_proxies) {
				pos += x.transform.localPosition;
			}
			return pos;
		}

		/// <summary>
		/// Same additive sum as CalcTargetFinalPos, but it starts from origGlobalPos.
		/// </summary>
		public Vector3 CalcTargetFinalPosForGizmo() {
			var pos = new Vector3(origGlobalPos.x, origGlobalPos.y, origGlobalPos.z);
			foreach (var x in m_proxies) {
				pos += x.transform.localPosition;
			}
			return pos;
		}

		/// <summary>
		/// Per-axis product of the proxy scales alone, starting from one, without origScale.
		/// Example: proxies scaled (2,1,1) and (0.5,3,1) give (1,3,1).
		/// </summary>
		public Vector3 CalcScaleOffsetSum() {
			var scale = new Vector3(1, 1, 1);
			foreach (var x in m_proxies) {
				var otherScale = x.transform.localScale;
				scale.x *= otherScale.x;
				scale.y *= otherScale.y;
				scale.z *= otherScale.z;
			}
			return scale;
		}

		/// <summary>
		/// origScale multiplied per axis by every proxy's local scale.
		/// </summary>
		public Vector3 CalcTargetFinalScale() {
			var scale = new Vector3(origScale.x, origScale.y, origScale.z);
			foreach (var x in m_proxies) {
				scale.x *= x.transform.localScale.x;
				scale.y *= x.transform.localScale.y;
				scale.z *= x.transform.localScale.z;
			}
			return scale;
		}

		/// <summary>
		/// Like CalcTargetFinalScale, with origScaleForButtonWidget also folded into the starting
		/// value.
		/// </summary>
		public Vector3 CalcTargetFinalScaleForButtonGizmo() {
			var scale = new Vector3(origScaleForButtonWidget.x * origScale.x, origScaleForButtonWidget.y * origScale.y, origScaleForButtonWidget.z * origScale.z);
			foreach (var x in m_proxies) {
				scale.x *= x.transform.localScale.x;
				scale.y *= x.transform.localScale.y;
				scale.z *= x.transform.localScale.z;
			}
			return scale;
		}

		/// <summary>
		/// Rotations are not combined: the first connected proxy's local rotation replaces the
		/// original outright.
		/// </summary>
		public Quaternion CalcTargetFinalQuaternion() {
			if (m_proxies.Count > 0)
				return m_proxies[0].transform.localRotation;
			return origQuat;
		}
	}
}

/// <summary>
/// Update also runs in the editor, where it only re-resolves the target; connect, disconnect and
/// the static update all return early outside play mode.
/// </summary>
[ExecuteInEditMode]
public class SfxProxy : MonoBehaviour {
	public enum Flags {
		Reserved = 1 << 0,
	}

	public Shader m_shader;
	/// <summary>
	/// Counts Update calls; the first call, at zero, runs _MyStart.
	/// </summary>
	[System.NonSerialized] int m_loop;

	/// <summary>
	/// Static and shared by every proxy: it holds one entry per target GameObject while at least
	/// one proxy is connected to that target.
	/// </summary>
	public static Dictionary<GameObject, SfxProxyLinkInfo> s_globalLinks = new Dictionary<GameObject, SfxProxyLinkInfo>();
	GameObject m_target;
	/// <summary>
	/// True when m_target is a copy made by _CloneObject; OnDestroy and Refresh destroy that copy.
	/// </summary>
	bool m_targetIsClone;

	/// <summary>
	/// Sentinel outside the normal 0–1 color range, meaning "not animated". An animation writing a
	/// real value into m_widgetColor marks that channel as animated.
	/// </summary>
	public static Color INVALID_WIDGET_COLOR = new Color(2f, 2f, 2f, 2f);
	public Color m_widgetColor = INVALID_WIDGET_COLOR;
	[System.NonSerialized] public bool m_hasColorRGBAnimation;
	public bool m_hasAlphaRGBAnimation;

	/// <summary>
	/// -1 means no slot; target lookup and _MyStart then do nothing.
	/// </summary>
	public int m_variantGameObjectIndex = -1;
	public Flags m_flags;

	/// <summary>
	/// Makes _OnDisconnect act once per connection, so refCount is not decremented twice.
	/// </summary>
	bool m_connected;

	public GameObject GetTarget() {
		return m_target;
	}

	public void TryConnect() {
		if (TryFindTargetGameObject())
			_OnConnect();
	}

	List<GameObject> m_activeObjects;

	/// <summary>
	/// The target is swapped for a clone first when the slot has CloneTarget, so the link table is
	/// keyed by the clone. AddProxy runs before _OnFirstConnectionForTarget, so that method's
	/// immediate update already includes this proxy.
	/// </summary>
	void _OnConnect() {
		if (!Application.isPlaying)
			return;

		if (!m_target) {
			Debug.Log("SfxProxy.OnConnect - there's no target");
			return;
		}

		var owner = GetOwnerContainer();
		var slot = owner.GetGameObjectSlot(m_variantGameObjectIndex);
		if ((slot.flags & SfxGameObjectSlot.Flags.CloneTarget) != 0) {
			if (_CloneObject())
				m_targetIsClone = true;
		}

		m_connected = true;

		SfxProxyLinkInfo info;
		if (!s_globalLinks.TryGetValue(m_target, out info)) {
			info = new SfxProxyLinkInfo();
			info.refCount = (1);
			s_globalLinks.Add(m_target, (info));
		} else
			info.refCount++;

		info.AddProxy(this);

		if (info.refCount == 1)
			_OnFirstConnectionForTarget(info);
	}

	/// <summary>
	/// Records the originals from the target's current state before any offset is applied. If the
	/// target has its own UIWidget, only that widget is backed up; otherwise every child widget is.
	/// With m_shader set, each backed-up widget gets a material copy using that shader, and the
	/// original is kept for restore. It ends by applying the combined proxy state right away.
	/// </summary>
	void _OnFirstConnectionForTarget(SfxProxyLinkInfo info) {
		info.objInstId = m_target.GetInstanceID();
		info.origLocalPos = m_target.transform.localPosition;
		info.origQuat = m_target.transform.localRotation;
		info.origScale = m_target.transform.localScale;

		var widget = m_target.GetComponent<UIWidget>();
		UIWidget[] childWidgets = null;
		if (!widget)
			childWidgets = m_target.transform.GetComponentsInChildren<UIWidget>();

		info.mtrlBackupDic = new Dictionary<UIWidget, ChildWidgetInfo>();
		if (widget) {
			info.origColor = widget.color;
			info.prevColor = widget.color;

			var tmpInf = new ChildWidgetInfo();
			tmpInf.objInstId = widget.gameObject.GetInstanceID();
			if (m_shader) {
				tmpInf.shaderChanged = true;
				tmpInf.origMaterial = widget.material;

				var newMaterial = new Material(widget.material);
				newMaterial.shader = m_shader;
				widget.ChangeToCustomMaterial(newMaterial, true);
			}
			info.mtrlBackupDic.Add(widget, tmpInf);
		}
		else {
			info.origColor = Color.white;
			info.prevColor = Color.white;

			foreach (var child in childWidgets) {
				info.origGlobalPos = child.transform.position;
				info.origScaleForButtonWidget = child.transform.localScale;

				var tmpInf = new ChildWidgetInfo();
				tmpInf.objInstId = child.gameObject.GetInstanceID();

				if (m_shader && !tmpInf.shaderChanged) {
					tmpInf.shaderChanged = true;
					tmpInf.origMaterial = child.material;

					var newMaterial = new Material(child.material);
					newMaterial.shader = m_shader;
					child.ChangeToCustomMaterial(newMaterial, true);
				}

				tmpInf.origColor = child.color;

				info.mtrlBackupDic.Add(child, tmpInf);
			}
		}

		_StaticUpdateForGameObject(m_target, info);
	}

	/// <summary>
	/// Reverse of _OnConnect. This proxy is removed and refCount drops. The target keeps its
	/// modified state while other proxies remain; at zero, the transform, colors and materials are
	/// restored and the table entry is dropped.
	/// </summary>
	void _OnDisconnect() {
		if (!Application.isPlaying)
			return;

		if (!m_connected)
			return;

		m_connected = false;

		SfxProxyLinkInfo info;
		if (!s_globalLinks.TryGetValue(m_target, out info))
			return;

		info.RemoveProxy(this);
		info.refCount--;

		if (info.refCount == 0) {
			if (Application.isPlaying) {
				m_target.transform.localPosition = info.origLocalPos;
				m_target.transform.localRotation = info.origQuat;
				m_target.transform.localScale = info.origScale;

				var widget = m_target.GetComponent<UIWidget>();
				UIWidget[] childWidgets = null;
				if (!widget)
					childWidgets = m_target.transform.GetComponentsInChildren<UIWidget>();

				if (widget) {
					if (info.targetColorModified)
						widget.color = info.origColor;
					else if (info.targetAlphaModified) {
						widget.alpha = info.origColor.a;
					}

					ChildWidgetInfo mtrlBkup;
					if (info.mtrlBackupDic != null && info.mtrlBackupDic.TryGetValue(widget, out mtrlBkup) && mtrlBkup.origMaterial) {
						widget.material = mtrlBkup.origMaterial;
					}
				}
				else if (childWidgets != null && info.mtrlBackupDic != null) {
					foreach (var child in childWidgets) {
						ChildWidgetInfo mtrlBkup;
						if (info.mtrlBackupDic.TryGetValue(child, out mtrlBkup)) {
							// A child whose GameObject instance id differs from the one recorded
							// is left as it is.
							if (child.gameObject.GetInstanceID() != mtrlBkup.objInstId)
								continue;

							if (info.targetColorModified)
								child.color = mtrlBkup.origColor;
							else if (info.targetAlphaModified)
								child.alpha = mtrlBkup.origColor.a;

							if (mtrlBkup.shaderChanged) {
								mtrlBkup.shaderChanged = false;
								child.ChangeToCustomMaterial(mtrlBkup.origMaterial, false);
							}
						}
					}
				}
			}

			s_globalLinks.Remove(m_target);
		}
	}

	/// <summary>
	/// Resets any serialized color to the sentinel, so a channel counts as animated only after
	/// something writes to it.
	/// </summary>
	void Awake() {
		m_widgetColor = INVALID_WIDGET_COLOR;
	}

	void Start() {
	}

	/// <summary>
	/// Runs from the first Update; it connects only when a slot index is set and no target has been
	/// resolved yet.
	/// </summary>
	void _MyStart() {
		if (m_variantGameObjectIndex != -1 && m_target == null) {
			TryFindTargetGameObject();
			if (m_target)
				_OnConnect();
		}
	}

	void OnEnable() {
	}

	void OnDisable() {
		if (m_target)
			_OnDisconnect();
	}

	/// <summary>
	/// An edit-mode clone needs DestroyImmediate, because Unity does not allow Destroy outside play
	/// mode.
	/// </summary>
	void OnDestroy() {
		if (m_targetIsClone) {
			if (Application.isPlaying)
				Destroy(m_target);
			else
				DestroyImmediate(m_target);
		}
	}

	private void UpdateInEditMode() {
		Update();
	}

	/// <summary>
	/// Product of the proxy scales linked to go, or one when go has no entry.
	/// </summary>
	public static Vector3 GetModifiedScale(GameObject go) {
		SfxProxyLinkInfo info;
		if (s_globalLinks.TryGetValue(go, out info)) {
			return info.CalcScaleOffsetSum();
		}
		return Vector3.one;
	}

	/// <summary>
	/// Entries whose GameObject has been destroyed are skipped but left in the table.
	/// </summary>
	public static void StaticUpdateAllTargetObjects() {
		if (!Application.isPlaying)
			return;

		foreach (var pair in s_globalLinks) {
			var go = pair.Key;
			var info = pair.Value;

			if (!go)
				continue;

			_StaticUpdateForGameObject(go, info);
		}
	}

	/// <summary>
	/// RGB becomes origColor times the proxy color, and alpha becomes original alpha times the
	/// proxy alpha. Example: origColor (0.8,0.6,1,1) with a proxy at (0.5,0.5,0.5,0.5) gives
	/// (0.4,0.3,0.5) with alpha 0.5. UILabel widgets never get the shader swap.
	/// </summary>
	static void _StaticUpdateForGameObject(GameObject go, SfxProxyLinkInfo info) {
		go.transform.localScale = info.CalcTargetFinalScale();
		go.transform.localPosition = info.CalcTargetFinalPos();
		go.transform.localRotation = info.CalcTargetFinalQuaternion();

		var widget = go.GetComponent<UIWidget>();
		if (widget) {
			foreach (var proxy in info.m_proxies) {
				if (proxy.m_shader != null && widget.material && widget.material.shader != proxy.m_shader && widget.GetComponent<UILabel>() == null) {
					if (widget.material && widget.material.shader != proxy.m_shader) {
						var newMaterial = new Material(widget.material);
						newMaterial.shader = proxy.m_shader;
						widget.ChangeToCustomMaterial(newMaterial, true);
					}
				}
			}

			Color modifiedColor;
			if (info.CalcTargetColor(out modifiedColor, widget.color)) {
				var c = widget.color;
				c.r = info.origColor.r * modifiedColor.r;
				c.g = info.origColor.g * modifiedColor.g;
				c.b = info.origColor.b * modifiedColor.b;

				widget.color = c;
				info.targetColorModified = true;
			}

			float modifiedAlpha;
			if (info.CalcTargetAlpha(out modifiedAlpha, widget.alpha)) {
				widget.alpha = info.origColor.a * modifiedAlpha;
				info.targetAlphaModified = true;
			}
		}
		else {
			// Children not recorded at first connection are skipped, and each child's color is
			// scaled from its own recorded origColor.
			var childWidgets = go.transform.GetComponentsInChildren<UIWidget>();
			foreach (var child in childWidgets) {
				ChildWidgetInfo tmpInf;
				if (!info.mtrlBackupDic.TryGetValue(child, out tmpInf))
					continue;

				foreach (var proxy in info.m_proxies) {
					// shaderChanged limits each child to one swap, using the first proxy that has
					// a shader.
					if (proxy.m_shader != null && !tmpInf.shaderChanged && child.GetComponent<UILabel>() == null) {
						tmpInf.shaderChanged = true;
						tmpInf.origMaterial = child.material;

						var newMaterial = new Material(child.material);
						newMaterial.shader = proxy.m_shader;
						child.ChangeToCustomMaterial(newMaterial, true);
					}
				}

				Color modifiedColor;
				if (info.CalcTargetColor(out modifiedColor, child.color)) {
					var c = child.color;
					c.r = tmpInf.origColor.r * modifiedColor.r;
					c.g = tmpInf.origColor.g * modifiedColor.g;
					c.b = tmpInf.origColor.b * modifiedColor.b;

					child.color = c;
					info.targetColorModified = true;
				}

				float modifiedAlpha;
				if (info.CalcTargetAlpha(out modifiedAlpha, child.alpha)) {
					child.alpha = tmpInf.origColor.a * modifiedAlpha;
					info.targetAlphaModified = true;
				}
			}
		}
	}

	/// <summary>
	/// In the editor the target is looked up again every frame, so slot changes show up without
	/// connecting.
	/// </summary>
	void Update() {
		if (m_loop == 0)
			_MyStart();
		m_loop++;

		if (!Application.isPlaying)
			TryFindTargetGameObject();
	}

	// Can be null for editor.
	public SfxContainer GetOwnerContainer() {
		// Starts at the parent, so an SfxContainer on this object itself is not found; the nearest
		// container up the hierarchy wins.
		for (var current = transform.parent; current != null; current = current.parent) {
			var owner = current.GetComponent<SfxContainer>();
			if (owner)
				return owner;
		}
		return null;
	}

	/// <summary>
	/// m_target is cleared first, so a failed lookup leaves it null; the result is true only when
	/// the slot's gameObj exists.
	/// </summary>
	bool TryFindTargetGameObject() {
		m_target = null;

		if (m_variantGameObjectIndex == -1)
			return false;

		var owner = GetOwnerContainer();
		if (!owner)
			return false;

		m_target = owner.GetGameObjectSlot(m_variantGameObjectIndex).gameObj;
		if (m_target)
			return true;

		return false;
	}

	/// <summary>
	/// The previous clone is destroyed before reconnecting, and _OnConnect may make a new clone if
	/// the slot still asks for one.
	/// </summary>
	public void Refresh() {
		_OnDisconnect();
		if (m_targetIsClone) {
			if (m_target)
				Destroy(m_target);
			m_targetIsClone = false;
		}
		TryFindTargetGameObject();
		_OnConnect();
	}

	/// <summary>
	/// Duplicates the target under the same parent and copies its scale and world pose. If the
	/// clone has its own widget, its depth becomes the original depth plus index+1 (depth 10, index
	/// 2 → 13). Otherwise every child widget is raised by the highest child depth times the index
	/// (max 5, index 2, depth 3 → 13), so index 0 leaves children unchanged.
	/// </summary>
	bool _CloneObject() {
		var parent = m_target.transform.parent.gameObject;
		var resultObj = NGUITools.AddChild(parent, m_target);
		resultObj.transform.localScale = m_target.transform.localScale;

		resultObj.transform.position = m_target.transform.position;
		resultObj.transform.rotation = m_target.transform.rotation;

		var origWid = resultObj.GetComponent<UIWidget>();
		var targetWid = m_target.GetComponent<UIWidget>();
		if (origWid != null) {
			origWid.depth = targetWid.depth + (m_variantGameObjectIndex + 1);
			m_target = resultObj;
		} else {
			int maxDepth = 0;
			var childParticles = resultObj.GetComponentsInChildren<UIWidget>();

			foreach (var child in childParticles)
				maxDepth = Mathf.Max(maxDepth, child.depth);

			var particleChild = resultObj.GetComponentsInChildren<UIWidget>();
			foreach (var child in particleChild) {
				int beforeDepth = child.depth;
				child.depth = beforeDepth + maxDepth * m_variantGameObjectIndex;
			}
		}

		resultObj.name = resultObj.name + GetOwnerContainer().name + " Sfx Proxy(" + gameObject.name + ")";

		m_target = resultObj;
		return true;
	}
}
