// Stand-in for Unity's UnityEngine.Resources and TextAsset: content from the resources folder that
// ships beside src/. The folder is Resources.Root: settable; by default the environment variable
// GAME_RESOURCES, else the first folder named `resources` found walking up from the current
// directory or from the program's folder. Paths are matched without regard to case, like Unity's.
//
// Resources.Load(path) (or with typeof(Object)/typeof(GameObject)) gives, in this order:
//   resources/<path>.prefab                   a prefab, see below
//   resources/<path>.txt | .json | .bytes     a TextAsset holding that file (typeof(Object) only)
//   resources/<path>.mat                      a blank Material of that name (typeof(Object) only)
//   otherwise                                 a blank placeholder GameObject named after the
//                                             path's last part
// Load(path, typeof(TextAsset)) reads the text file (a blank TextAsset when there is none); other
// engine object types give a blank instance of that type named after the path's last part.
// A loaded prefab is an asset: it is not in the scene and runs nothing until it is instantiated.
//
// Prefab file format, one entry a line, blank lines and lines starting with # ignored:
//   tag: <Tag>                    the root object's tag (default Untagged)
//   layer: <number|name>          the root object's layer (default 0; a name: LayerMask.NameToLayer's)
//   position: <x> <y> <z>         the object's local position (default 0 0 0)
//   rotation: <x> <y> <z>         the object's local rotation in degrees (default 0 0 0)
//   component: <FullTypeName>     a component on the root object; the type is looked up by its
//                                 full name in every loaded assembly (and the ones they reference)
//   child: <name/name/...>        the placeholder child at that path under the root: the tag, layer
//                                 and component lines after it apply to that child ("." the root)
//   field: <field> <path>         the object field of that name on the object's components (a
//                                 stand-in's too) links the placeholder child at path under the
//                                 object ("." the object itself, ".." its parent), or its component of
//                                 the field's type, as a prefab's reference to one of its parts (the
//                                 placeholder child made for the field before is dropped; an array or
//                                 List field gets it added at its end); a.b names the field b in
//                                 the [Serializable] class field a, a.0.b in a list a's first one
//   asset: <field> <path>         the object field of that name on the object's components gets
//                                 the asset Load(path) gives (a prefab file of its own, or a
//                                 placeholder), as a prefab links another prefab
//   clip: <name> [<length> [<Method>@<time>[=<param>] ...]]   a clip of that name in the object's
//                                 Animation (blank, or of that length in seconds with those
//                                 animation events), as a prefab's animation lists its clips
//   unset: <field>                the object field of that name on the object's components stays
//                                 empty (no placeholder), as a scene leaves a field its code sets
//   event: <field> <Type> <Method> [<path>]   the list of event delegates of that name on the
//                                 object's components (a button's onClick) gets one calling Method
//                                 on the root's component of that type (with a path, on that of the
//                                 part at path under the object, "." the object itself), as a prefab
//                                 links a button to the method it calls
//   array: <field> <count>        the array (or List) field of that name on the object's components gets
//                                 count blank placeholder assets (GameObjects, or carrying the
//                                 element's component type), as a prefab's list of asset links;
//                                 for a [Serializable] class of the game, count instances whose
//                                 object fields are placeholders under the child <field>_<i>;
//                                 a.b names the array b in the [Serializable] class field a
//   array: <field> <count> children   the same with count placeholder children of the object
//                                 (field_0, field_1, ...), as a prefab's list of its own parts
//   value: <field> <value>        the number, flag, text, enum, vector ("x y z") or colour ("r g b a",
//                                 0 to 1) field of that name
//                                 on the object's components gets the value, as a prefab keeps its settings; a.0.b
//                                 names the field b of element 0 of the list or array a
//   solid:                        the object is no placeholder: Find and GetComponent on it make
//                                 nothing, as a grid whose rows only the code makes
//   inactive:                     the object is saved inactive (SetActive(false)), as a prefab keeps
//                                 a part off until its code shows it
// The root is named after the file and is a placeholder: everything under it comes from
// placeholders (see Engine: Find creates the children it names, GetComponent adds the component,
// null [SerializeField]/public fields get placeholder children).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		private static string s_Root;
		private static bool s_RootSearched;
		private static Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

		public static string Root
		{
			get
			{
				if (s_Root == null && !s_RootSearched)
				{
					s_RootSearched = true;
					s_Root = Environment.GetEnvironmentVariable("GAME_RESOURCES");
					if (string.IsNullOrEmpty(s_Root))
					{
						s_Root = SearchUp(Directory.GetCurrentDirectory()) ?? SearchUp(AppContext.BaseDirectory);
					}
				}
				return s_Root;
			}
			set
			{
				s_Root = value;
				s_RootSearched = true;
				s_Cache.Clear();
			}
		}

		private static string SearchUp(string dir)
		{
			for (DirectoryInfo d = string.IsNullOrEmpty(dir) ? null : new DirectoryInfo(dir); d != null; d = d.Parent)
			{
				string candidate = Path.Combine(d.FullName, "resources");
				if (Directory.Exists(candidate))
				{
					return candidate;
				}
			}
			return null;
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
			{
				return null;
			}
			Type type = systemTypeInstance ?? typeof(Object);
			string key = path.ToLowerInvariant() + "|" + type.FullName;
			Object cached;
			if (s_Cache.TryGetValue(key, out cached) && cached)
			{
				return cached;
			}
			Object asset = LoadUncached(path, type);
			if (asset != null)
			{
				s_Cache[key] = asset;
			}
			return asset;
		}

		private static Object LoadUncached(string path, Type type)
		{
			string name = LastPart(path);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				Object prefab = LoadPrefabFile(path);
				if (prefab == null && type == typeof(Object))
				{
					string text = FindFile(path, ".txt", ".json", ".bytes");
					if (text != null)
					{
						return NewTextAsset(name, text);
					}
					if (FindFile(path, ".mat") != null)
					{
						return Load(path, typeof(Material));
					}
				}
				GameObject go = (GameObject)prefab ?? Engine.PlaceholderRoot(name, true);
				if (typeof(Component).IsAssignableFrom(type))
				{
					return go.GetComponent(type);
				}
				return go;
			}
			if (type == typeof(TextAsset))
			{
				return NewTextAsset(name, FindFile(path, ".txt", ".json", ".bytes"));
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
			{
				try
				{
					Object blank = (Object)Activator.CreateInstance(type, true);
					blank.name = name;
					return blank;
				}
				catch (MissingMethodException)
				{
					return null;
				}
			}
			return null;
		}

		private static string LastPart(string path)
		{
			string trimmed = path.TrimEnd('/');
			int slash = trimmed.LastIndexOf('/');
			return slash < 0 ? trimmed : trimmed.Substring(slash + 1);
		}

		private static TextAsset NewTextAsset(string name, string file)
		{
			TextAsset asset = new TextAsset();
			asset.name = name;
			if (file != null)
			{
				asset.m_Bytes = File.ReadAllBytes(file);
				asset.m_Text = File.ReadAllText(file);
			}
			return asset;
		}

		// Builds the asset of resources/<path>.prefab; null when there is no such file.
		internal static Object LoadPrefabFile(string path)
		{
			string file = FindFile(path, ".prefab");
			if (file == null)
			{
				return null;
			}
			GameObject root = Engine.PlaceholderRoot(LastPart(path), true);
			GameObject go = root;
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				int colon = line.IndexOf(':');
				if (colon < 0)
				{
					Debug.LogWarning(file + ": unreadable line '" + line + "'");
					continue;
				}
				string field = line.Substring(0, colon).Trim();
				string value = line.Substring(colon + 1).Trim();
				switch (field)
				{
				case "tag":
					go.tag = value;
					break;
				case "layer":
					int layer;
					go.layer = int.TryParse(value, out layer) ? layer : LayerMask.NameToLayer(value);
					break;
				case "position":
					go.transform.localPosition = ParseVector(value);
					break;
				case "rotation":
					go.transform.localEulerAngles = ParseVector(value);
					break;
				case "child":
					go = root;
					foreach (string part in value.Split('/'))
					{
						go = part == "." ? go : Engine.PlaceholderChild(go, part);
					}
					break;
				case "component":
					Type type = FindType(value);
					if (type == null)
					{
						Debug.LogError(file + ": no component type " + value);
					}
					else
					{
						go.AddComponent(type);
					}
					break;
				case "asset":
					string[] asset = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					foreach (Component c in go.GetComponents<Component>())
					{
						FieldInfo info = c.GetType().GetField(asset[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
						if (info != null)
						{
							GameObject linked = (GameObject)Load(asset[1], typeof(GameObject));
							info.SetValue(c, info.FieldType == typeof(GameObject) ? (object)linked : linked.GetComponent(info.FieldType));
						}
					}
					break;
				case "clip":
					string[] parts = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					AnimationClip clip = new AnimationClip();
					clip.name = parts[0];
					clip.length = parts.Length > 1 ? float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) : 0f;
					for (int e = 2; e < parts.Length; e++)
					{
						// Method@time or Method@time=parameter
						string[] mark = parts[e].Split('@', '=');
						clip.m_Events.Add(new KeyValuePair<float, string[]>(float.Parse(mark[1], System.Globalization.CultureInfo.InvariantCulture), mark.Length > 2 ? new string[] { mark[0], mark[2] } : new string[] { mark[0] }));
					}
					go.GetComponent<Animation>().AddClip(clip, parts[0]);
					break;
				case "field":
					string[] link = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					SetField(go, link[0], link[1]);
					break;
				case "unset":
					UnsetField(go, value);
					break;
				case "event":
					string[] ev = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					GameObject holder = ev.Length > 3 ? go : root;
					foreach (string part in ev.Length > 3 ? ev[3].Split('/') : new string[0])
					{
						holder = part == "." ? holder : Engine.PlaceholderChild(holder, part);
					}
					AddEvent(go, ev[0], holder.GetComponent(FindType(ev[1])), ev[2]);
					break;
				case "array":
					string[] words = value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
					FillArray(go, words[0], int.Parse(words[1]), words.Length > 2 && words[2] == "children");
					break;
				case "value":
					string[] setting = value.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
					SetValue(go, setting[0], setting.Length > 1 ? setting[1] : string.Empty);
					break;
				case "solid":
					go.m_IsPlaceholder = false;
					break;
				case "inactive":
					go.SetActive(false);
					break;
				default:
					Debug.LogWarning(file + ": unknown entry '" + field + "'");
					break;
				}
			}
			return root;
		}

		// Sets the object field `field` of each component on go (a stand-in's too) to the placeholder
		// child at `path` under go, or to its component of the field's type.
		private static void SetField(GameObject go, string field, string path)
		{
			foreach (Component component in go.GetComponents<Component>())
			{
				// a dotted field names a field in a [Serializable] class field of the component
				object c = component;
				string[] names = field.Split('.');
				for (int p = 0; c != null && p < names.Length - 1; p++)
				{
					c = Member(c, names[p], go);
				}
				FieldInfo info = c != null ? c.GetType().GetField(names[names.Length - 1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
				if (info == null)
				{
					continue;
				}
				object old = info.GetValue(c);
				GameObject made = old is GameObject ? (GameObject)old : old is Component ? ((Component)old).gameObject : null;
				GameObject target = go;
				foreach (string part in path.Split('/'))
				{
					target = part == "." ? target : part == ".." ? target.transform.parent.gameObject : Engine.PlaceholderChild(target, part);
				}
				if (made != null && made.m_IsPlaceholder && made.name == names[names.Length - 1] && (names.Length == 1 ? made.transform.parent == go.transform : made.transform.IsChildOf(go.transform) && made != go) && !target.transform.IsChildOf(made.transform))
				{
					Object.DestroyImmediate(made, true);
				}
				bool list = info.FieldType.IsGenericType && info.FieldType.GetGenericTypeDefinition() == typeof(List<>);
				Type type = list ? info.FieldType.GetGenericArguments()[0] : info.FieldType.IsArray ? info.FieldType.GetElementType() : info.FieldType;
				object value = type == typeof(GameObject) ? (object)target : (target.GetComponent(type) ?? target.AddComponent(type));
				if (list || info.FieldType.IsArray)
				{
					// a list of parts: the part is added at its end
					System.Collections.IList before = (System.Collections.IList)info.GetValue(c);
					Array items = Array.CreateInstance(type, (before != null ? before.Count : 0) + 1);
					for (int i = 0; i < items.Length - 1; i++)
					{
						items.SetValue(before[i], i);
					}
					items.SetValue(value, items.Length - 1);
					value = list ? Activator.CreateInstance(info.FieldType, items) : items;
				}
				info.SetValue(c, value);
			}
		}

		// The field `name` of c, or (a number) the element of that index of the list c, as a.0.b
		// names the field b of a list a's first element.
		private static object Member(object c, string name, GameObject go)
		{
			int index;
			if (int.TryParse(name, out index))
			{
				System.Collections.IList items = c as System.Collections.IList;
				return items != null && index < items.Count ? items[index] : null;
			}
			FieldInfo holder = c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (holder != null && holder.GetValue(c) == null && holder.FieldType.IsSerializable && !holder.FieldType.IsArray && !typeof(Object).IsAssignableFrom(holder.FieldType) && holder.FieldType.GetConstructor(Type.EmptyTypes) != null)
			{
				// a [Serializable] class deeper than the placeholders go: Unity makes it all the same
				holder.SetValue(c, Engine.PlaceholderSerializable(holder.FieldType, Engine.PlaceholderChild(go, name)));
			}
			return holder != null ? holder.GetValue(c) : null;
		}

		// Leaves the object field `field` of the components on go empty, as a scene leaves a field
		// that its code sets itself (the placeholder child made for it is dropped).
		private static void UnsetField(GameObject go, string field)
		{
			foreach (Component c in go.GetComponents<Component>())
			{
				FieldInfo info = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (info == null)
				{
					continue;
				}
				object old = info.GetValue(c);
				GameObject made = old is GameObject ? (GameObject)old : old is Component ? ((Component)old).gameObject : null;
				if (made != null && made.m_IsPlaceholder && made.name == field && made.transform.parent == go.transform)
				{
					Object.DestroyImmediate(made, true);
				}
				info.SetValue(c, null);
			}
		}

		// Sets the plain field at `path` (field, or list.index.field ...) of each component on go that
		// has it to `text` read as the field's type.
		private static void SetValue(GameObject go, string path, string text)
		{
			string[] parts = path.Split('.');
			foreach (Component c in go.GetComponents<Component>())
			{
				object target = c;
				FieldInfo info = null;
				for (int i = 0; target != null; i++)
				{
					int index;
					if (int.TryParse(parts[i], out index))
					{
						target = ((System.Collections.IList)target)[index];
						continue;
					}
					info = target.GetType().GetField(parts[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					if (info == null || i == parts.Length - 1)
					{
						break;
					}
					target = info.GetValue(target);
				}
				if (target != null && info != null)
				{
					Type type = info.FieldType;
					info.SetValue(target, type.IsEnum ? Enum.Parse(type, text) : type == typeof(string) ? text : type == typeof(Vector3) ? ParseVector(text) : type == typeof(Color) ? ParseColor(text) : Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture));
				}
			}
		}

		private static Vector3 ParseVector(string text)
		{
			string[] xyz = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			return new Vector3(float.Parse(xyz[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xyz[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(xyz[2], System.Globalization.CultureInfo.InvariantCulture));
		}

		private static Color ParseColor(string text)
		{
			string[] rgba = text.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			return new Color(float.Parse(rgba[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(rgba[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(rgba[2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(rgba[3], System.Globalization.CultureInfo.InvariantCulture));
		}

		// Adds to the list field `field` (of event delegates) of each component on go one delegate
		// made with (target, method).
		private static void AddEvent(GameObject go, string field, Component target, string method)
		{
			foreach (Component c in go.GetComponents<Component>())
			{
				FieldInfo info = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (info == null || !info.FieldType.IsGenericType)
				{
					continue;
				}
				System.Collections.IList list = (System.Collections.IList)info.GetValue(c);
				if (list == null)
				{
					list = (System.Collections.IList)Activator.CreateInstance(info.FieldType);
					info.SetValue(c, list);
				}
				list.Add(Activator.CreateInstance(info.FieldType.GetGenericArguments()[0], target, method));
			}
		}

		// Sets the array field `field` of each component on go to count blank placeholder assets (or,
		// with children, to count placeholder children of go named field_0, field_1, ...).
		private static void FillArray(GameObject go, string field, int count, bool children)
		{
			foreach (Component component in go.GetComponents<Component>())
			{
				// a dotted field names an array in a [Serializable] class field of the component
				object c = component;
				string[] path = field.Split('.');
				for (int p = 0; c != null && p < path.Length - 1; p++)
				{
					c = Member(c, path[p], go);
				}
				FieldInfo info = c != null ? c.GetType().GetField(path[path.Length - 1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
				bool list = info != null && info.FieldType.IsGenericType && info.FieldType.GetGenericTypeDefinition() == typeof(List<>);
				if (info == null || !(info.FieldType.IsArray || list))
				{
					continue;
				}
				Type element = list ? info.FieldType.GetGenericArguments()[0] : info.FieldType.GetElementType();
				Array items = Array.CreateInstance(element, count);
				for (int i = 0; i < count; i++)
				{
					if (element != typeof(GameObject) && !typeof(Component).IsAssignableFrom(element))
					{
						// a [Serializable] class of the game: made in place, its object fields
						// under the child <field>_<i>
						items.SetValue(Engine.PlaceholderSerializable(element, Engine.PlaceholderChild(go, field + "_" + i)), i);
						continue;
					}
					GameObject item = children ? Engine.PlaceholderChild(go, field + "_" + i) : Engine.PlaceholderRoot(field + "_" + i, true);
					items.SetValue(element == typeof(GameObject) ? (object)item : item.GetComponent(element), i);
				}
				info.SetValue(c, list ? Activator.CreateInstance(info.FieldType, items) : items);
			}
		}

		internal static Type FindType(string fullName)
		{
			HashSet<string> seen = new HashSet<string>();
			List<Assembly> assemblies = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			for (int i = 0; i < assemblies.Count; i++)
			{
				Assembly assembly = assemblies[i];
				if (!seen.Add(assembly.FullName))
				{
					continue;
				}
				Type type = assembly.GetType(fullName, false);
				if (type != null)
				{
					return type;
				}
				if (i == assemblies.Count - 1)
				{
					// not among the loaded ones: try the assemblies they reference
					foreach (Assembly loaded in assemblies.ToArray())
					{
						foreach (AssemblyName reference in loaded.GetReferencedAssemblies())
						{
							if (seen.Contains(reference.FullName))
							{
								continue;
							}
							try
							{
								assemblies.Add(Assembly.Load(reference));
							}
							catch (Exception)
							{
								seen.Add(reference.FullName);
							}
						}
					}
				}
			}
			return null;
		}

		// The file resources/<path><ext> for the first extension that exists, matching names
		// without regard to case; null when there is none.
		private static string FindFile(string path, params string[] extensions)
		{
			string root = Root;
			if (root == null || !Directory.Exists(root))
			{
				return null;
			}
			string[] parts = path.Replace('\\', '/').Trim('/').Split('/');
			string dir = root;
			for (int i = 0; i < parts.Length - 1; i++)
			{
				dir = Match(Directory.GetDirectories(dir), parts[i]);
				if (dir == null)
				{
					return null;
				}
			}
			string[] files = Directory.GetFiles(dir);
			foreach (string ext in extensions)
			{
				string found = Match(files, parts[parts.Length - 1] + ext);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private static string Match(string[] entries, string name)
		{
			foreach (string entry in entries)
			{
				if (Path.GetFileName(entry) == name)
				{
					return entry;
				}
			}
			foreach (string entry in entries)
			{
				if (string.Equals(Path.GetFileName(entry), name, StringComparison.OrdinalIgnoreCase))
				{
					return entry;
				}
			}
			return null;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation(true);
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> entry in new List<KeyValuePair<string, Object>>(s_Cache))
			{
				if ((object)entry.Value == assetToUnload)
				{
					s_Cache.Remove(entry.Key);
				}
			}
		}

		internal static void ClearCache()
		{
			s_Cache.Clear();
		}
	}

	// Stand-in for Unity's UnityEngine.TextAsset: a text file of the resources folder.
	public class TextAsset : Object
	{
		internal string m_Text = string.Empty;
		internal byte[] m_Bytes = new byte[0];

		public string text
		{
			get { return m_Text; }
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}
	}
}
