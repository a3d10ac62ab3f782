// Stands in for the Unity engine's Resources: text assets from disk, prefabs built from view files, blank placeholders for art and sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, object> s_cache = new Dictionary<string, object>();
		static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
		static readonly string[] TextExt = { ".json", ".txt", ".bytes", ".csv", ".xml" };
		static readonly string[] ImageExt = { ".png", ".jpg", ".jpeg", ".tga", ".psd" };
		static readonly string[] SoundExt = { ".wav", ".mp3", ".ogg" };
		static readonly Type[] Art = { typeof(Texture), typeof(Material), typeof(Shader), typeof(Mesh), typeof(Font), typeof(AudioClip), typeof(AnimationClip) };
		static readonly Dictionary<string, JsonElement> NoValues = new Dictionary<string, JsonElement>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) { return LoadFrom(Application.dataPath + "/Resources", path, systemTypeInstance); }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		// path has no extension; a missing text asset or prefab is null, missing art and sound are blank placeholders
		internal static Object LoadFrom(string root, string path, Type type)
		{
			if (type == null) type = typeof(Object);
			string file = FindFile(root, path);
			string ext = file == null ? "" : Path.GetExtension(file).ToLowerInvariant();
			bool asPrefab = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
			bool prefabFile = (asPrefab || type == typeof(Object)) && ext == ".json" && IsViewFile(file);
			string seg = path.Substring(path.LastIndexOf('/') + 1);

			if (asPrefab || prefabFile)
			{
				if (!prefabFile) return null;
				GameObject go = Prefab(file, seg);
				return type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
			}
			if (type == typeof(TextAsset) || (type == typeof(Object) && Array.IndexOf(TextExt, ext) >= 0))
			{
				if (file == null) return null;
				return (Object)Cached(file + "|text", () => new TextAsset { _name = seg, _bytes = File.ReadAllBytes(file) });
			}
			if (type == typeof(Object))
			{
				if (Array.IndexOf(ImageExt, ext) >= 0) type = typeof(Texture2D);
				else if (Array.IndexOf(SoundExt, ext) >= 0) type = typeof(AudioClip);
				else return null;
			}
			if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return null;
			return (Object)Cached(root + "/" + path + "|" + type.FullName, () => Placeholder(type, seg, file));
		}

		static object Cached(string key, Func<object> make)
		{
			object o;
			if (!s_cache.TryGetValue(key, out o) || (o is Object && Object.IsNull((Object)o))) s_cache[key] = o = make();
			return o;
		}

		static Object Placeholder(Type type, string name, string file)
		{
			var o = (Object)Activator.CreateInstance(type, true);
			o._name = name;
			var tex = o as Texture;
			if (tex != null && file != null && Path.GetExtension(file).ToLowerInvariant() == ".png")
			{
				byte[] head = new byte[24];
				using (FileStream fs = File.OpenRead(file)) fs.Read(head, 0, 24);
				tex._width = (head[16] << 24) | (head[17] << 16) | (head[18] << 8) | head[19];
				tex._height = (head[20] << 24) | (head[21] << 16) | (head[22] << 8) | head[23];
			}
			if (o is Material) ((Material)o).shader = Shader.Find("Unlit/Transparent Colored");
			if (o is ScriptableObject || o is AnimationClip)
			{
				View view = file != null && Path.GetExtension(file) == ".json" ? ReadView(file) : null;
				FillValues(o, view == null ? NoValues : view.fields, 0);
			}
			return o;
		}

		// a file named after the last segment with any extension, names matched without case if need be
		static string FindFile(string root, string path)
		{
			string dir = root;
			string[] parts = path.Replace('\\', '/').Split('/');
			for (int i = 0; i < parts.Length - 1; i++)
			{
				string next = Path.Combine(dir, parts[i]);
				if (!Directory.Exists(next))
				{
					if (!Directory.Exists(dir)) return null;
					next = Array.Find(Directory.GetDirectories(dir), d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase));
					if (next == null) return null;
				}
				dir = next;
			}
			if (!Directory.Exists(dir)) return null;
			string last = parts[parts.Length - 1];
			string[] files = Directory.GetFiles(dir, last + ".*");
			if (files.Length == 0) files = Array.FindAll(Directory.GetFiles(dir), f => string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase));
			files = Array.FindAll(files, f => !f.EndsWith(".meta") && string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase));
			return files.Length > 0 ? files[0] : null;
		}

		// ---- view files ----
		// { "components": ["Type", ...], "fields": { "name": value, ... } }. A field value may be a primitive, a
		// prefab path, a count of blank children for an array/List, an inline view { "components", "fields" }
		// built as a child, or an array of paths / inline views for an array/List field. "./a/b" names an object
		// of the same prefab by the names of the children from its root (a field's child is named after the
		// field, an array's entries field_0, field_1...). Fields of other types take values as Unity deserializes
		// them: a ScriptableObject or [Serializable] object an object of its field values (a ScriptableObject
		// also the path of its file), an array or List of them or of art and sound a count or an array of values.

		static int s_inlineDepth;
		static readonly HashSet<GameObject> s_building = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
		static readonly Dictionary<JsonElement, GameObject> s_inline = new Dictionary<JsonElement, GameObject>();
		static List<Action> s_links;

		static bool IsViewFile(string file) { return ReadView(file) != null; }

		static View ReadView(string file)
		{
			return (View)Cached(file + "|view", () =>
			{
				try
				{
					using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }))
						return View.From(doc.RootElement, null);
				}
				catch (Exception) { return null; }
			});
		}

		class View
		{
			public List<string> components = new List<string>();
			public Dictionary<string, JsonElement> fields = new Dictionary<string, JsonElement>();

			// an inline view sees the fields around it too, its own ones first
			public static View From(JsonElement r, Dictionary<string, JsonElement> outer)
			{
				JsonElement e;
				if (r.ValueKind != JsonValueKind.Object || !r.TryGetProperty("components", out e)) return null;
				var v = new View();
				foreach (JsonElement c in e.EnumerateArray()) v.components.Add(c.GetString());
				if (outer != null) foreach (KeyValuePair<string, JsonElement> kv in outer) v.fields[kv.Key] = kv.Value;
				if (r.TryGetProperty("fields", out e))
					foreach (JsonProperty p in e.EnumerateObject()) v.fields[p.Name] = p.Value.Clone();
				return v;
			}
		}

		// the template: an asset, never awake; Instantiate makes the live copies
		static GameObject Prefab(string file, string name)
		{
			object o;
			if (s_cache.TryGetValue(file + "|prefab", out o)) return (GameObject)o;
			var root = new GameObject(name, true);
			s_cache[file + "|prefab"] = root;
			s_building.Add(root);
			List<Action> outer = s_links;
			s_links = new List<Action>();
			try
			{
				Build(root, ReadView(file), null, 1);
				foreach (Action link in s_links) link();
			}
			finally
			{
				s_building.Remove(root);
				s_links = outer;
				if (s_building.Count == 0) s_inline.Clear();
			}
			return root;
		}

		static void Build(GameObject go, View view, Type needed, int depth)
		{
			var added = new List<Component>();
			foreach (string typeName in view.components)
			{
				Type t = FindType(typeName);
				if (t == null) Debug.Write("View: no component type " + typeName, LogType.Error);
				else added.Add(go.AddComponent(t));
			}
			if (needed != null && go.GetComponent(needed) == null && !needed.IsAbstract) added.Add(go.AddComponent(needed));
			foreach (Component c in added) Fill(c, view.fields, depth);
		}

		internal static Type FindType(string name)
		{
			Type t;
			if (s_types.TryGetValue(name, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = a.GetTypes(); }
				catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type x in types)
					if (x != null && (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x)) t = x;
				if (t != null) break;
			}
			return s_types[name] = t;
		}

		// fill the serialized fields of a component the way a prefab would have them
		static void Fill(Component c, Dictionary<string, JsonElement> fields, int depth)
		{
			if (depth > 8) return;
			foreach (FieldInfo f in Serialization.Fields(c.GetType()))
			{
				JsonElement v;
				if (fields.TryGetValue(f.Name, out v) && (v.ValueKind == JsonValueKind.Null || Override(c, f, v, fields, depth))) continue;   // null: left unset
				Type t = f.FieldType, e = Serialization.ElementType(t);
				object cur = f.GetValue(c);
				if (Named(t))
				{
					// a field hidden from the inspector is never wired in the editor: it stays unset
					if (!Object.IsNull(cur as Object) || f.IsDefined(typeof(HideInInspector), false)) continue;
					Object made = Blank(c, t, f.Name, fields, depth, true);
					if (!ReferenceEquals(made, null)) f.SetValue(c, made);
				}
				else if (e != null && Named(e))
				{
					// an array sized in the code: each entry wired to a blank child
					IList list = cur as IList;
					for (int i = 0; list != null && t.IsArray && Fillable(e) && !f.IsDefined(typeof(HideInInspector), false) && i < list.Count; i++)
						if (Object.IsNull(list[i] as Object)) list[i] = Blank(c, e, f.Name + "_" + i, fields, depth, false);
					if (list == null) f.SetValue(c, Value(t, null, default(JsonElement), f.Name, depth));
				}
				else if (!(typeof(Object).IsAssignableFrom(t) && f.IsDefined(typeof(HideInInspector), false)))
					f.SetValue(c, Value(t, cur, default(JsonElement), f.Name, depth));
			}
		}

		// a value that is not an object of a view, as Unity deserializes it: given by v, else blank (empty strings,
		// arrays and lists, new serializable objects with their own fields filled, assets as Asset makes them)
		static object Value(Type t, object cur, JsonElement v, string name, int depth)
		{
			object p;
			if (Primitive(t, v, out p)) return p;
			if (depth > 8) return cur;
			Type e = Serialization.ElementType(t);
			if (e != null)
			{
				IList old = cur as IList;
				int n = v.ValueKind == JsonValueKind.Number ? v.GetInt32() : v.ValueKind == JsonValueKind.Array ? v.GetArrayLength() : old == null ? 0 : old.Count;
				IList list = t.IsArray ? Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < n; i++)
				{
					object item = Value(e, old != null && i < old.Count ? old[i] : null, v.ValueKind == JsonValueKind.Array ? v[i] : default(JsonElement), name + "_" + i, depth + 1);
					if (t.IsArray) list[i] = item;
					else list.Add(item);
				}
				return list;
			}
			if (t.IsValueType) return cur ?? Activator.CreateInstance(t);
			if (t == typeof(string)) return cur ?? "";
			if (Named(t)) return cur;
			if (typeof(Object).IsAssignableFrom(t)) return Object.IsNull(cur as Object) ? Asset(t, name, v) : cur;
			object o = cur;
			if (o == null)
			{
				try { o = Activator.CreateInstance(t, true); }
				catch (MissingMethodException) { return null; }
			}
			FillValues(o, Values(v), depth);
			return o;
		}

		static void FillValues(object o, Dictionary<string, JsonElement> values, int depth)
		{
			foreach (FieldInfo f in Serialization.Fields(o.GetType()))
			{
				JsonElement v;
				values.TryGetValue(f.Name, out v);
				f.SetValue(o, Value(f.FieldType, f.GetValue(o), v, f.Name, depth + 1));
			}
		}

		static Dictionary<string, JsonElement> Values(JsonElement v)
		{
			if (v.ValueKind != JsonValueKind.Object) return NoValues;
			var values = new Dictionary<string, JsonElement>();
			foreach (JsonProperty p in v.EnumerateObject()) values[p.Name] = p.Value;
			return values;
		}

		// an asset a field holds: a ScriptableObject or an animation clip made and filled as Unity deserializes it
		// (v its field values or the path of its file), blank art and sound; nothing else
		static Object Asset(Type t, string name, JsonElement v)
		{
			if (v.ValueKind == JsonValueKind.String) return Load(v.GetString(), t);
			bool made = typeof(ScriptableObject).IsAssignableFrom(t) || Array.Exists(Art, a => a.IsAssignableFrom(t));
			if (!made || t.IsAbstract) return null;
			Object o = Placeholder(t, name, null);
			if (o is ScriptableObject || o is AnimationClip) FillValues(o, Values(v), 0);
			return o;
		}

		// "./a/b": an object of the prefab being built, wired to the field once the prefab is done
		static bool Link(Component owner, Type t, JsonElement v, Action<Object> set)
		{
			string path = v.ValueKind == JsonValueKind.String ? v.GetString() : null;
			if (path == null || !path.StartsWith("./") || s_links == null) return false;
			Transform root = owner._go._transform;
			while (root._parent != null) root = root._parent;
			s_links.Add(() =>
			{
				Transform at = root;
				foreach (string part in path.Substring(2).Split('/'))
					at = at == null ? null : at._children.Find(x => x._go._name == part);
				if (at == null) Debug.Write("View: no object " + path, LogType.Error);
				else set(Pick(at._go, t));
			});
			return true;
		}

		static GameObject Child(Component owner, string name)
		{
			var go = new GameObject(name, true);
			go._transform._parent = owner._go._transform;
			owner._go._transform._children.Add(go._transform);
			return go;
		}

		static bool Fillable(Type t)
		{
			return t == typeof(GameObject) || t == typeof(Transform) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
				&& !(t.Assembly == Serialization.Engine && (t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Collider) || t == typeof(Renderer)));
		}

		// what a view may name explicitly: any object or component, base types included
		static bool Named(Type t) { return t == typeof(GameObject) || t == typeof(Transform) || typeof(Component).IsAssignableFrom(t); }

		static Object Pick(GameObject go, Type t) { return t == typeof(GameObject) ? go : t == typeof(Transform) ? go._transform : (Object)go.GetComponent(t); }

		static Object Blank(Component owner, Type t, string name, Dictionary<string, JsonElement> fields, int depth, bool reuse)
		{
			if (t == typeof(GameObject) || t == typeof(Transform)) return Pick(Child(owner, name), t);
			// a reference back to a component of the owner or its parents in the template is wired to it (of an abstract
			// type, as a screen's base class, to one of the parents)
			for (Transform a = Fillable(t) ? owner._go._transform : owner._go._transform._parent; reuse && a != null; a = a._parent)
			{
				Component found = a._go.GetComponent(t);
				if (found != null) return found;
			}
			if (!Fillable(t)) return null;
			Component comp = Child(owner, name).AddComponent(t);
			if (depth < 3 && t.Assembly != Serialization.Engine) Fill(comp, fields, depth + 1);
			return comp;
		}

		// one element of a view: a prefab path, an inline view, or (count entries) a blank child
		static Object Element(Component owner, Type t, string name, JsonElement v, Dictionary<string, JsonElement> fields, int depth)
		{
			if (!Named(t)) return null;
			if (v.ValueKind == JsonValueKind.Object)
			{
				// an outer view's object, seen again by a view inside it, is that object
				GameObject built;
				if (s_inline.TryGetValue(v, out built) && !Object.IsNull(Pick(built, t))) return Pick(built, t);
				View inline = View.From(v, fields);
				if (inline == null) return null;
				if (s_inlineDepth > 8) return null;
				GameObject go = Child(owner, name);
				s_inline[v] = go;
				s_inlineDepth++;
				try { Build(go, inline, t == typeof(GameObject) || t == typeof(Transform) ? null : t, 1); }
				finally { s_inlineDepth--; }
				return Pick(go, t);
			}
			if (v.ValueKind != JsonValueKind.String) return Blank(owner, t, name, fields, depth, false);
			GameObject tmpl = Load(v.GetString(), typeof(GameObject)) as GameObject;
			if (tmpl == null) return null;
			if (s_building.Contains(tmpl)) return Pick(tmpl, t);   // a reference back to a view being built
			GameObject copy = Cloner.CopyAsset(tmpl, owner._go._transform);
			copy._name = name;
			return Pick(copy, t);
		}

		// a "fields" entry for this field; false when it does not apply to the field's type
		static bool Override(Component c, FieldInfo f, JsonElement v, Dictionary<string, JsonElement> fields, int depth)
		{
			Type t = f.FieldType;
			if (Named(t) && Link(c, t, v, o => f.SetValue(c, o))) return true;
			if (v.ValueKind == JsonValueKind.String && t == typeof(GameObject))
			{
				f.SetValue(c, Load(v.GetString(), typeof(GameObject)));
				return true;
			}
			if (v.ValueKind == JsonValueKind.String && typeof(Component).IsAssignableFrom(t))
			{
				FieldInfo pf = t.GetField("prefab", BindingFlags.Public | BindingFlags.Instance);
				if (pf == null || pf.FieldType != typeof(GameObject))
				{
					f.SetValue(c, Element(c, t, f.Name, v, fields, depth));
					return true;
				}
				Component slot = f.GetValue(c) as Component;
				if (Object.IsNull(slot))
				{
					if (t.IsAbstract) return false;
					slot = Child(c, f.Name).AddComponent(t);
					Fill(slot, fields, depth + 1);
				}
				pf.SetValue(slot, Load(v.GetString(), typeof(GameObject)));
				f.SetValue(c, slot);
				return true;
			}
			if (v.ValueKind == JsonValueKind.Object && Named(t))
			{
				f.SetValue(c, Element(c, t, f.Name, v, fields, depth));
				return true;
			}
			Type e = Serialization.ElementType(t);
			if ((v.ValueKind == JsonValueKind.Number && e != null && Fillable(e)) || (v.ValueKind == JsonValueKind.Array && e != null && Named(e)))
			{
				int n = v.ValueKind == JsonValueKind.Number ? v.GetInt32() : v.GetArrayLength();
				IList list = t.IsArray ? Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < n; i++)
				{
					int k = i;
					object item = v.ValueKind == JsonValueKind.Number ? Blank(c, e, f.Name + "_" + i, fields, depth, false)
						: Link(c, e, v[i], o => list[k] = o) ? null : Element(c, e, f.Name + "_" + i, v[i], fields, depth);
					if (t.IsArray) list[i] = item;
					else list.Add(item);
				}
				f.SetValue(c, list);
				return true;
			}
			if (Named(t) || e != null && Named(e)) return false;
			f.SetValue(c, Value(t, f.GetValue(c), v, f.Name, depth));
			return true;
		}

		static bool Primitive(Type t, JsonElement v, out object value)
		{
			value = null;
			if (!(t.IsPrimitive || t.IsEnum || t == typeof(string))) return false;
			switch (v.ValueKind)
			{
				case JsonValueKind.String: value = v.GetString(); break;
				case JsonValueKind.Number: value = v.GetDouble(); break;
				case JsonValueKind.True: value = true; break;
				case JsonValueKind.False: value = false; break;
				default: return false;
			}
			try
			{
				if (t.IsEnum) value = value is string ? Enum.Parse(t, (string)value, true) : Enum.ToObject(t, Convert.ToInt64(value));
				else value = Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception) { value = null; return false; }
			return true;
		}
	}
}
