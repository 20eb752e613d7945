// Stand-in for Unity's UnityEngine.GameObject: a node of the scene hierarchy carrying components,
// with tag, layer, SetActive (runs OnEnable/OnDisable down the hierarchy; on a destroyed object it
// throws MissingReferenceException, as Unity does), the GetComponent family,
// SendMessage and the static Find/FindWithTag searches over the active hierarchy.
// A placeholder object (one made by Resources.Load or by the engine for content that was never
// written) answers GetComponent<T> for a concrete component type T by adding T (see Engine).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates a scene node that owns its component list and transform, registering itself with
	/// Engine unless it is an asset; activity checks walk the parent chain, and component lookups,
	/// messages and scene searches go through Engine.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_IsAsset;
		internal bool m_IsPlaceholder;
		// the component types destroyed on this object: a placeholder makes none of them again
		internal List<Type> m_DestroyedTypes = new List<Type>();
		internal int m_PlaceholderDepth;
		internal bool m_DontDestroyOnLoad;
		internal string m_Tag = "Untagged";
		internal int m_Layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			Init(name, false);
		}

		internal GameObject(string name, bool asset)
		{
			Init(name, asset);
		}

		private void Init(string name, bool asset)
		{
			this.name = name;
			m_IsAsset = asset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!asset)
			{
				Engine.Register(this);
			}
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public string tag
		{
			get { return m_Tag; }
			// Any string is stored here, unlike Unity, which throws a UnityException when the tag
			// is not defined in the tag manager.
			set { m_Tag = value; }
		}

		public int layer
		{
			get { return m_Layer; }
			// Any int is stored here, unlike Unity, which logs an error and keeps the old layer
			// for a value outside 0 to 31.
			set { m_Layer = value; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (m_IsAsset || m_Destroyed)
				{
					return false;
				}
				for (Transform t = m_Transform; (object)t != null && !t.m_Destroyed; t = t.m_Parent)
				{
					if (!t.m_GameObject.m_ActiveSelf)
					{
						return false;
					}
				}
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_Destroyed)
			{
				throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			}
			if (m_ActiveSelf == value)
			{
				return;
			}
			List<GameObject> before = Engine.ActiveSubtree(this);
			m_ActiveSelf = value;
			Engine.ActivationChanged(this, before);
		}

		// ---- components ----

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return Engine.AddComponent(this, componentType);
		}

		public T GetComponent<T>()
		{
			Component c = GetComponent(typeof(T));
			if ((object)c == null)
			{
				return default(T);
			}
			return (T)(object)c;
		}

		public Component GetComponent(Type type)
		{
			Component found = FindLocal(type);
			if ((object)found == null && m_IsPlaceholder)
			{
				found = Engine.PlaceholderComponent(this, type);
			}
			return found;
		}

		internal Component FindLocal(Type type)
		{
			foreach (Component c in m_Components)
			{
				if (!c.m_Destroyed && type.IsInstanceOfType(c))
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
			{
				if (!c.m_Destroyed && c is T)
				{
					list.Add((T)(object)c);
				}
			}
			return list.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentInChildren<T>(false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			Component c = FindInChildren(m_Transform, typeof(T), includeInactive);
			if ((object)c == null && m_IsPlaceholder)
			{
				// an inactive placeholder's own part of the type, added at an earlier call, else a new one
				c = FindLocal(typeof(T)) ?? Engine.PlaceholderComponent(this, typeof(T));
			}
			if ((object)c == null)
			{
				return default(T);
			}
			return (T)(object)c;
		}

		private static Component FindInChildren(Transform t, Type type, bool includeInactive)
		{
			if (!includeInactive && !t.m_GameObject.activeInHierarchy && !t.m_GameObject.m_IsAsset)
			{
				return null;
			}
			Component c = t.m_GameObject.FindLocal(type);
			if ((object)c != null)
			{
				return c;
			}
			foreach (Transform child in t.m_Children.ToArray())
			{
				c = FindInChildren(child, type, includeInactive);
				if ((object)c != null)
				{
					return c;
				}
			}
			return null;
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			CollectInChildren(m_Transform, list, includeInactive);
			return list.ToArray();
		}

		private static void CollectInChildren<T>(Transform t, List<T> list, bool includeInactive)
		{
			if (!includeInactive && !t.m_GameObject.activeInHierarchy && !t.m_GameObject.m_IsAsset)
			{
				return;
			}
			foreach (Component c in t.m_GameObject.m_Components)
			{
				if (!c.m_Destroyed && c is T)
				{
					list.Add((T)(object)c);
				}
			}
			foreach (Transform child in t.m_Children.ToArray())
			{
				CollectInChildren(child, list, includeInactive);
			}
		}

		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
			{
				if (!t.m_GameObject.activeInHierarchy && !t.m_GameObject.m_IsAsset)
				{
					continue;
				}
				Component c = t.m_GameObject.FindLocal(typeof(T));
				if ((object)c != null)
				{
					return (T)(object)c;
				}
			}
			return default(T);
		}

		// ---- messages ----

		public void SendMessage(string methodName)
		{
			Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Engine.SendMessage(this, methodName, value, true, options);
		}

		// ---- searches ----

		// Finds an active object by name, or by a path of names ("a/b/c"; a leading "/" means the
		// first name is a root object).
		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			bool fromRoot = name.StartsWith("/");
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			string rest = slash < 0 ? null : path.Substring(slash + 1);
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.name != first || !go.activeInHierarchy)
				{
					continue;
				}
				if (fromRoot && go.m_Transform.m_Parent != null)
				{
					continue;
				}
				if (rest == null)
				{
					return go;
				}
				Transform found = go.m_Transform.Find(rest);
				if (found != null && found.m_GameObject.activeInHierarchy)
				{
					return found.m_GameObject;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined finds nothing here and gives null, unlike Unity, which
			// throws a UnityException.
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.m_Tag == tag && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			// Here an undefined tag gives an empty array, where Unity throws.
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (go.m_Tag == tag && go.activeInHierarchy)
				{
					list.Add(go);
				}
			}
			return list.ToArray();
		}
	}
}
