// Stands in for the Unity engine's object model: Object (fake null), GameObject, Component, Behaviour, Transform, ScriptableObject, Instantiate cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		internal int _id = ++s_nextId;
		internal string _name = "";
		internal bool _destroyed;

		public Object() { }

		public virtual string name { get { return _name; } set { _name = value; } }

		// a destroyed object (or a component never attached with AddComponent) is "null"
		internal virtual bool Alive { get { return !_destroyed; } }
		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.Alive; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = IsNull(x), yn = IsNull(y);
			if (xn || yn) return xn && yn;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (!ReferenceEquals(other, null) && ReferenceEquals(o, null)) return false;
			return this == o;
		}

		public override int GetHashCode() { return _id; }
		public int GetInstanceID() { return _id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, false, Vector3.zero, Quaternion.identity); }

		public static void Destroy(Object obj) { StandInPlayer.QueueDestroy(obj); }
		public static void DestroyObject(Object obj) { StandInPlayer.QueueDestroy(obj); }
		public static void DestroyImmediate(Object obj) { StandInPlayer.DestroyNow(obj); }
		/// <summary>
		/// An empty body: Unity keeps the target across scene loads, and this stub never loads
		/// another scene, since LoadLevelAsync loads nothing.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}

		// active scene objects only; the array's element type is the requested type
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in StandInPlayer.s_objects)
			{
				if (!go.Alive || !go._live || !go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go._comps)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array arr = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
			return (Object[])arr;
		}

		internal Object CloneAsset()
		{
			// MemberwiseClone copies only the top level, so arrays, lists and other reference
			// fields stay shared with the original, unlike Unity, whose clone of an asset gets its
			// own copies of the serialized data.
			Object o = (Object)MemberwiseClone();
			o._id = ++s_nextId;
			o._name = name + "(Clone)";
			return o;
		}
	}

	public class ScriptableObject : Object
	{
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> _comps = new List<Component>();
		internal Transform _transform;
		internal bool _activeSelf = true;
		internal bool _live;     // in the running scene: lifecycle messages run
		internal bool _asset;    // a prefab template loaded by Resources: never live

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			_name = name;
			_transform = new Transform();
			Attach(_transform);
			_asset = asset;
			if (!asset) StandInPlayer.Register(this);
		}

		void Attach(Component c)
		{
			c._go = this;
			_comps.Add(c);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return _transform; } }
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy { get { return _activeSelf && (_transform._parent == null || _transform._parent._go.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			StandInPlayer.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform)) return _transform;
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (_live && activeInHierarchy && c is MonoBehaviour) StandInPlayer.Wake((MonoBehaviour)c);
			return c;
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component c in _comps)
				if (type.IsInstanceOfType(c) && c.Alive) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			var list = new List<T>();
			foreach (Component c in _comps)
				if (c is T && c.Alive) list.Add((T)c);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> list) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go._comps)
				if (c is T && c.Alive) list.Add((T)c);
			foreach (Transform t in go._transform._children.ToArray())
				Collect(t._go, includeInactive, list);
		}

		public void SendMessage(string methodName) { StandInPlayer.SendMessage(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { StandInPlayer.SendMessage(this, methodName, value, true); }
		public void BroadcastMessage(string methodName) { Broadcast(methodName, null, false); }
		public void BroadcastMessage(string methodName, object value) { Broadcast(methodName, value, true); }

		void Broadcast(string methodName, object value, bool hasArg)
		{
			foreach (GameObject go in StandInPlayer.Subtree(this, false))
				StandInPlayer.SendMessage(go, methodName, value, hasArg, false);
		}

		// active objects only; a name with '/' is a path from a root object
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in StandInPlayer.s_objects.ToArray())
			{
				if (!go.Alive || !go._live || !go.activeInHierarchy) continue;
				if (slash < 0) { if (go._name == first) return go; continue; }
				if (go._transform._parent != null || go._name != first) continue;
				Transform t = go._transform.Find(path.Substring(slash + 1));
				if (t != null && t._go.activeInHierarchy) return t._go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject _go;

		internal override bool Alive { get { return !_destroyed && !ReferenceEquals(_go, null); } }

		public override string name { get { return _go != null ? _go.name : _name; } set { if (_go != null) _go.name = value; else _name = value; } }
		public GameObject gameObject { get { return _go; } }
		public Transform transform { get { return _go != null ? _go._transform : null; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() where T : Component { return _go != null ? _go.GetComponent<T>() : null; }
		public T GetComponentInChildren<T>() where T : Component { return _go != null ? _go.GetComponentInChildren<T>() : null; }
		public T[] GetComponents<T>() where T : Component { return _go != null ? _go.GetComponents<T>() : new T[0]; }
		public T[] GetComponentsInChildren<T>() where T : Component { return _go != null ? _go.GetComponentsInChildren<T>(false) : new T[0]; }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return _go != null ? _go.GetComponentsInChildren<T>(includeInactive) : new T[0]; }
		public void SendMessage(string methodName) { _go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _go.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName) { _go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { _go.BroadcastMessage(methodName, value); }

		// engine state copied by Instantiate (game fields are copied by the serialization rules)
		internal virtual void CopyEngineState(Component src) { }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour) StandInPlayer.EnabledChanged((MonoBehaviour)this);
			}
		}

		internal override void CopyEngineState(Component src) { _enabled = ((Behaviour)src)._enabled; }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		internal Vector3 _lp;
		internal Quaternion _lr = Quaternion.identity;
		internal Vector3 _ls = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (ReferenceEquals(value, _parent)) return;
				for (Transform p = value; p != null; p = p._parent)
					if (ReferenceEquals(p, this)) return;
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				bool was = _go.activeInHierarchy;
				if (_parent != null) _parent._children.Remove(this);
				_parent = value;
				if (value != null) value._children.Add(this);
				position = pos;
				rotation = rot;
				_ls = value == null ? scale : Vector3.Div(scale, value.lossyScale);
				StandInPlayer.ActiveChanged(_go, was);
			}
		}

		internal Vector3 lossyScale { get { return _parent == null ? _ls : Vector3.Mul(_parent.lossyScale, _ls); } }

		public Vector3 localPosition { get { return _lp; } set { _lp = value; } }
		public Quaternion localRotation { get { return _lr; } set { _lr = value; } }
		public Vector3 localScale { get { return _ls; } set { _ls = value; } }

		public Vector3 position
		{
			get { return _parent == null ? _lp : _parent.TransformPoint(_lp); }
			set { _lp = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _lr : _parent.rotation * _lr; }
			set { _lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = _lp + _lr * Vector3.Mul(_ls, p);
			return _parent == null ? local : _parent.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = _parent == null ? p : _parent.InverseTransformPoint(p);
			return Vector3.Div(Quaternion.Inverse(_lr) * (q - _lp), _ls);
		}

		public void Rotate(Vector3 axis, float angle) { _lr = _lr * Quaternion.AngleAxis(angle, axis); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public bool IsChildOf(Transform parent)
		{
			for (Transform t = this; t != null; t = t._parent)
				if (ReferenceEquals(t, parent)) return true;
			return false;
		}

		// a '/' path of direct-child names
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t._children)
					if (c.Alive && c._go._name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }
	}

	// Instantiate: deep clone of a GameObject tree, serialized fields copied, references into the tree remapped
	static class Cloner
	{
		internal static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			Component srcComp = original as Component;
			if (srcComp != null) src = srcComp._go;
			if (src == null) return original.CloneAsset();

			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var made = new List<GameObject>();
			GameObject root = CopyTree(src, null, map, made);
			root._name = src._name + "(Clone)";
			if (place) { root._transform._lp = pos; root._transform._lr = rot; }
			StandInPlayer.Adopt(made);
			return srcComp != null ? map[srcComp] : root;
		}

		// a copy of a template inside another template (a nested prefab): stays an asset
		internal static GameObject CopyAsset(GameObject src, Transform parent)
		{
			return CopyTree(src, parent, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), new List<GameObject>());
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			GameObject root = Copy(src, parent, map, made);
			foreach (KeyValuePair<Object, Object> kv in map)
			{
				Component from = kv.Key as Component, to = kv.Value as Component;
				if (from == null || from is Transform) continue;
				to.CopyEngineState(from);
				Serialization.CopyFields(from, to, map);
			}
			return root;
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<GameObject> made)
		{
			var go = new GameObject(src._name, true);
			made.Add(go);
			go._activeSelf = src._activeSelf;
			Transform t = go._transform;
			t._lp = src._transform._lp; t._lr = src._transform._lr; t._ls = src._transform._ls;
			if (parent != null) { t._parent = parent; parent._children.Add(t); }
			map[src] = go;
			map[src._transform] = t;
			foreach (Component c in src._comps)
			{
				if (c is Transform || !c.Alive) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc._go = go;
				go._comps.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in src._transform._children)
				if (child.Alive) Copy(child._go, t, map, made);
			return go;
		}
	}

	// Unity's serialization rules, as far as Instantiate and the prefab loader need them
	static class Serialization
	{
		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
		internal static readonly Assembly Engine = typeof(Object).Assembly;

		// public or [SerializeField] instance fields of serializable type declared outside the engine; in the engine,
		// the [SerializeField] ones (the data Unity keeps for its own components and assets, e.g. an animation's clip)
		internal static FieldInfo[] Fields(Type type)
		{
			FieldInfo[] result;
			if (s_fields.TryGetValue(type, out result)) return result;
			var list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic && t.Assembly != Engine || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly && IsSerializable(f.FieldType))
						list.Add(f);
			return s_fields[type] = list.ToArray();
		}

		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			Type e = ElementType(t);
			if (e != null) return ElementType(e) == null && IsSerializable(e);
			if (t.Assembly == Engine) return t.IsValueType || t == typeof(AnimationCurve) || t == typeof(AnimationEvent);
			if (t.IsAbstract || t.IsInterface || t.IsGenericType || typeof(Delegate).IsAssignableFrom(t) || t == typeof(object) || t == typeof(decimal)) return false;
			return t.IsSerializable;
		}

		internal static Type ElementType(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
			return null;
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				f.SetValue(to, Copy(f.GetValue(from), map, 0));
		}

		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.Assembly == Engine && !t.IsArray) return v;
			if (depth > 7) return null;
			if (t.IsArray)
			{
				var a = (Array)v;
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return r;
			}
			if (v is IList)
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(Copy(e, map, depth + 1));
				return l;
			}
			object c = t.IsValueType ? v : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			foreach (FieldInfo f in Fields(t))
				f.SetValue(c, Copy(f.GetValue(v), map, depth + 1));
			return c;
		}
	}
}
