// Stand-in for Unity's UnityEngine.Object: base of every engine object. Gives the name, the
// "destroyed objects compare equal to null" rule (== / != / implicit bool), Instantiate (a deep
// clone of a whole hierarchy, see Engine.Clone) and Destroy (takes effect at the end of the frame).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the engine base object: components forward their name to their GameObject,
	/// operators read the destroyed flag, and cloning and destruction go to Engine.
	/// </summary>
	public class Object
	{
		private string m_Name;

		internal bool m_Destroyed;

		public Object()
		{
		}

		public string name
		{
			// A destroyed object still returns its name here, unlike Unity, which throws
			// MissingReferenceException.
			get
			{
				Component component = this as Component;
				if (component != null && component.m_GameObject != null)
				{
					return component.m_GameObject.name;
				}
				return m_Name;
			}
			set
			{
				Component component = this as Component;
				if (component != null && component.m_GameObject != null)
				{
					component.m_GameObject.name = value;
					return;
				}
				m_Name = value;
			}
		}

		// a MonoBehaviour made with `new` (never on a GameObject) has no engine object: null, as in Unity
		internal static bool IsAlive(Object o)
		{
			return (object)o != null && !o.m_Destroyed && !(o is MonoBehaviour && (object)((Component)o).m_GameObject == null);
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = !IsAlive(x);
			bool yNull = !IsAlive(y);
			if (xNull || yNull)
			{
				return xNull && yNull;
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return IsAlive(exists);
		}

		public override bool Equals(object other)
		{
			if (other == null)
			{
				return m_Destroyed;
			}
			Object o = other as Object;
			if ((object)o == null)
			{
				return false;
			}
			return this == o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return (name ?? string.Empty) + " (" + GetType().FullName + ")";
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original)
		{
			return Engine.Clone(original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone(original, null, true, position, rotation);
		}

		public static Object Instantiate(Object original, Transform parent)
		{
			return Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Clone(original, null, false, Vector3.zero, Quaternion.identity);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Engine.Clone(original, null, true, position, rotation);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Engine.Clone(original, parent, false, Vector3.zero, Quaternion.identity);
		}

		// ---- Destroy ----

		public static void Destroy(Object obj)
		{
			Engine.ScheduleDestroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			Engine.DestroyNow(obj);
		}

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			// The flag is ignored and the call matches DestroyImmediate(obj), while Unity refuses
			// to destroy an asset unless it is true.
			Engine.DestroyNow(obj);
		}

		// Older name of Destroy.
		public static void DestroyObject(Object obj)
		{
			Engine.ScheduleDestroy(obj, 0f);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null)
			{
				Component component = target as Component;
				if ((object)component != null)
				{
					go = component.m_GameObject;
				}
			}
			if ((object)go != null)
			{
				go.transform.root.gameObject.m_DontDestroyOnLoad = true;
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				if (go is T)
				{
					found.Add((T)(Object)go);
				}
				foreach (Component c in go.m_Components)
				{
					T t = c as T;
					if ((object)t != null && !c.m_Destroyed)
					{
						found.Add(t);
					}
				}
			}
			return found.ToArray();
		}
	}
}
