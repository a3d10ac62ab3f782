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
			if (o is ScriptableObject && file != null && Path.GetExtension(file) == ".json")
			{
				Dictionary<string, JsonElement> fields = ReadView(file).fields;
				foreach (FieldInfo f in Serialization.Fields(type))
				{
					JsonElement v;
					if (fields.TryGetValue(f.Name, out v)) SetPrimitive(o, f, v);
				}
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
		// built as a child, or an array of paths / inline views for an array/List field.

		static int s_inlineDepth;
		static readonly HashSet<GameObject> s_building = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);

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
			try { Build(root, ReadView(file), null, 1); }
			finally { s_building.Remove(root); }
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
				Type t = f.FieldType;
				object cur = f.GetValue(c);
				if (typeof(Object).IsAssignableFrom(t))
				{
					// a field hidden from the inspector is never wired in the editor: it stays unset
					if (!Object.IsNull(cur as Object) || f.IsDefined(typeof(HideInInspector), false)) continue;
					Object made = Blank(c, t, f.Name, fields, depth, true);
					if (!ReferenceEquals(made, null)) f.SetValue(c, made);
				}
				else if (cur == null) Unset(c, f);
			}
		}

		// as Unity deserializes a field the data leaves out: empty strings, arrays and lists, new serializable objects
		static void Unset(object o, FieldInfo f)
		{
			Type t = f.FieldType;
			if (t == typeof(string)) f.SetValue(o, "");
			else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
			else if (!t.IsValueType && !typeof(Object).IsAssignableFrom(t)) { try { f.SetValue(o, Activator.CreateInstance(t, true)); } catch (MissingMethodException) { } }
		}

		// a value that is no object of the scene: a plain [Serializable] object { field: value }, a list of them,
		// an asset by its Resources path, or a primitive
		static bool Plain(Type t, JsonElement v, out object value)
		{
			value = null;
			Type e = Serialization.ElementType(t);
			if (Primitive(t, v, out value)) return true;
			if (v.ValueKind == JsonValueKind.String && typeof(Object).IsAssignableFrom(t) && !Named(t)) value = Load(v.GetString(), t);
			else if (v.ValueKind == JsonValueKind.Array && e != null && !Named(e))
			{
				IList list = t.IsArray ? (IList)Array.CreateInstance(e, v.GetArrayLength()) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < v.GetArrayLength(); i++)
				{
					object item;
					if (!Plain(e, v[i], out item)) return false;
					if (t.IsArray) list[i] = item;
					else list.Add(item);
				}
				value = list;
			}
			else if (v.ValueKind == JsonValueKind.Object && e == null && !typeof(Object).IsAssignableFrom(t) && Serialization.IsSerializable(t) && !t.IsPrimitive && !t.IsEnum && t != typeof(string))
			{
				value = Activator.CreateInstance(t, true);
				foreach (FieldInfo f in Serialization.Fields(t))
				{
					JsonElement x;
					object item;
					if (!v.TryGetProperty(f.Name, out x)) { if (f.GetValue(value) == null) Unset(value, f); }
					else if (Plain(f.FieldType, x, out item)) f.SetValue(value, item);
				}
			}
			else return false;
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
			if (!Fillable(t)) return null;
			if (t == typeof(GameObject) || t == typeof(Transform)) return Pick(Child(owner, name), t);
			// a reference back to a component of the owner or its parents in the template is wired to it
			for (Transform a = owner._go._transform; reuse && a != null; a = a._parent)
			{
				Component found = a._go.GetComponent(t);
				if (found != null) return found;
			}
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
				View inline = View.From(v, fields);
				if (inline == null) return null;
				if (s_inlineDepth > 8) return null;
				GameObject go = Child(owner, name);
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
			object plain;
			if (Plain(t, v, out plain))
			{
				f.SetValue(c, plain);
				return true;
			}
			Type e = Serialization.ElementType(t);
			if ((v.ValueKind == JsonValueKind.Number || v.ValueKind == JsonValueKind.Array) && e != null && Fillable(e))
			{
				int n = v.ValueKind == JsonValueKind.Number ? v.GetInt32() : v.GetArrayLength();
				IList list = t.IsArray ? (IList)Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(t);
				for (int i = 0; i < n; i++)
				{
					object item = v.ValueKind == JsonValueKind.Number ? Blank(c, e, f.Name + "_" + i, fields, depth, false) : Element(c, e, f.Name + "_" + i, v[i], fields, depth);
					if (t.IsArray) list[i] = item;
					else list.Add(item);
				}
				f.SetValue(c, list);
				return true;
			}
			return SetPrimitive(c, f, v);
		}

		static bool SetPrimitive(object target, FieldInfo f, JsonElement v)
		{
			object value;
			if (!Primitive(f.FieldType, v, out value)) return false;
			f.SetValue(target, value);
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
			catch (Exception) { return false; }
			return true;
		}
	}
}
