// Stand-in for the Unity player loop (the host's part of Unity that has no public API): keeps the
// scene's objects, calls the MonoBehaviour messages, runs coroutines and Invoke timers, applies
// Destroy at the end of the frame, clones objects for Instantiate and makes placeholders.
// The start and the tests drive it:
//   Engine.Step()          runs one frame (Time advances by Engine.FrameStep seconds, 1/30 s)
//   Engine.Run(seconds)    runs frames for that many seconds (unscaled: seconds / FrameStep frames)
//   Engine.Reset()         destroys every object (OnDisable/OnDestroy run), drops coroutines,
//                          timers and loaded resources and sets the clock to zero
//   Engine.Track(task)     for stand-ins doing real I/O on other threads (WWW, web requests):
//                          the next frame does not begin before the task has ended (at most
//                          Engine.TrackTimeout real seconds), so a reply is in one frame after
//                          its request and timeouts counted on the engine clock do not race
//                          the network
//   Engine.GuiControls()   the controls of the last OnGUI pass, one line each ("Button \"OK\"");
//   Engine.GuiTap(n)       a click on control n of the next pass; Engine.GuiType(n, text) types into it
//   Engine.Background(seconds, away)  the app leaving for that many seconds and coming back, as
//                          Unity's player tells the scripts: OnApplicationPause(true) and
//                          OnApplicationFocus(false) to every running script, the real clock
//                          moved on and `away` run (the host's own clocks), then
//                          OnApplicationFocus(true) and OnApplicationPause(false); no frame between
//   Engine.SceneLoader     optional callback run when a level is loaded (SceneManager.LoadScene,
//                          Application.LoadLevelAsync); by default a level is the prefab
//                          `scenes/<name>.prefab` of the resources folder if one exists, else empty.
// A frame: pending level loads; Start (before a script's first Update) and Update; Invoke timers;
// coroutines; LateUpdate; one OnGUI pass; coroutines waiting for the end of the frame; due Destroy calls.
// Messages are found by name on the game's classes at any access level.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		// seconds of engine time per frame
		public static float FrameStep = 1f / 30f;

		// deepest chain of placeholder children the engine makes when it fills a component's fields
		public static int PlaceholderMaxDepth = 6;

		// most placeholder children one fill may make (a fill makes children whose fields fill in turn)
		public static int PlaceholderBudget = 2000;

		private static int s_FillNesting;
		private static int s_FillMade;

		// longest real time, in seconds, that a frame waits for the tracked tasks
		public static float TrackTimeout = 30f;

		private static List<System.Threading.Tasks.Task> s_Tracked = new List<System.Threading.Tasks.Task>();

		// called to build a level by name; the bool is true for an additive load
		public static Action<string, bool> SceneLoader;

		// set by Application.Quit; the start ends the run when it sees it
		public static bool QuitRequested;

		private static List<GameObject> s_Objects = new List<GameObject>();
		private static List<Component> s_Scripts = new List<Component>();
		private static List<Coroutine> s_Coroutines = new List<Coroutine>();
		private static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		private static List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
		private static List<PendingLoad> s_Loads = new List<PendingLoad>();
		private static Dictionary<ValueTuple<Type, string, int>, MethodInfo> s_Messages = new Dictionary<ValueTuple<Type, string, int>, MethodInfo>();


		private const int WaitNextFrame = 0;
		private const int WaitSeconds = 1;
		private const int WaitEndOfFrame = 2;
		private const int WaitCoroutine = 3;
		private const int WaitCustom = 4;
		private const int WaitAsync = 5;
		private const int WaitReflect = 6;

		private sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public float time;
		}

		private sealed class DestroyEntry
		{
			public Object obj;
			public float time;
		}

		private sealed class PendingLoad
		{
			public string name;
			public bool additive;
			public AsyncOperation operation;
		}

		// ================= driving =================

		public static void Track(System.Threading.Tasks.Task task)
		{
			lock (s_Tracked)
			{
				s_Tracked.Add(task);
			}
		}

		private static void WaitTracked()
		{
			System.Threading.Tasks.Task[] tasks;
			lock (s_Tracked)
			{
				tasks = s_Tracked.ToArray();
				s_Tracked.Clear();
			}
			if (tasks.Length > 0)
			{
				try
				{
					System.Threading.Tasks.Task.WaitAll(tasks, TimeSpan.FromSeconds(TrackTimeout));
				}
				catch (AggregateException)
				{
					// a failed task is the stand-in's own business (its error shows through its API)
				}
			}
		}

		public static void Step()
		{
			WaitTracked();
			Time.Advance(FrameStep);
			int destroys = s_Destroys.Count;
			RunPendingLoads();
			// an object destroyed in its Awake while a level loads (a duplicate singleton of the
			// bootstrap) is gone before the start-up phase, as in Unity: its Start never runs
			foreach (DestroyEntry e in s_Destroys.GetRange(destroys, s_Destroys.Count - destroys))
			{
				if (e.time <= Time.time)
				{
					s_Destroys.Remove(e);
					DestroyNow(e.obj);
				}
			}

			// every pending Start, then Update (as Unity's player loop: the delayed start-up phase
			// runs before the scripts' Update); a script added later in the frame starts in the next,
			// so the scripts of this frame's phases are those there at its start
			int n = Phase();
			for (int i = 0; i < n; i++)
			{
				Component c = s_Phase[i];
				if (!c.m_Started && ScriptRuns(c))
				{
					c.m_Started = true;
					CallMessage(c, "Start");
				}
			}
			FrameMessage(n, 0);

			RunInvokes();
			RunCoroutines(false);

			FrameMessage(n, 1);
			GUI.s_Drawn.Clear();
			FrameMessage(n, 2);
			GUI.EndPass();

			RunCoroutines(true);
			RunDestroys();
		}

		// The scripts as the frame's phases begin, in one buffer that each frame fills again (a copy of
		// the list made for each phase of each frame kept the collector busy).
		private static Component[] s_Phase = new Component[0];

		private static int Phase()
		{
			int n = s_Scripts.Count;
			if (s_Phase.Length < n)
			{
				s_Phase = new Component[n * 2];
			}
			s_Scripts.CopyTo(s_Phase);
			return n;
		}

		// Update, LateUpdate or OnGUI (0, 1, 2) on each started script of the frame that has it.
		private static readonly string[] s_FrameMessages = { "Update", "LateUpdate", "OnGUI" };
		private static Dictionary<Type, MethodInfo[]> s_FrameMethods = new Dictionary<Type, MethodInfo[]>();

		private static void FrameMessage(int n, int message)
		{
			for (int i = 0; i < n; i++)
			{
				Component c = s_Phase[i];
				MethodInfo[] methods;
				if (!s_FrameMethods.TryGetValue(c.GetType(), out methods))
				{
					methods = Array.ConvertAll(s_FrameMessages, name => FindMethod(c.GetType(), name, 0));
					s_FrameMethods[c.GetType()] = methods;
				}
				if (c.m_Started && methods[message] != null && ScriptRuns(c))
				{
					Call(c, methods[message], null);
				}
			}
		}

		public static string[] GuiControls()
		{
			return GUI.s_Drawn.ToArray();
		}

		public static void GuiTap(int n)
		{
			GUI.s_Click = n;
		}

		public static void GuiType(int n, string text)
		{
			GUI.s_Typed[n] = text;
		}

		// Runs frames for that many seconds of unscaled time (Time.timeScale does not change the count).
		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameStep - 0.001);
			for (int i = 0; i < frames; i++)
			{
				Step();
			}
		}

		public static void Reset()
		{
			// as when the player quits: every object gets OnDisable/OnDestroy and then compares
			// equal to null
			foreach (GameObject go in SceneObjects())
			{
				if (go.m_Transform.m_Parent == null)
				{
					DestroyNow(go);
				}
			}
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
			}
			s_Objects.Clear();
			s_Scripts.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroys.Clear();
			s_Loads.Clear();
			lock (s_Tracked)
			{
				s_Tracked.Clear();
			}
			Resources.ClearCache();
			QuitRequested = false;
			Time.Reset();
		}

		public static void Background(float seconds, Action away)
		{
			SendToAll("OnApplicationPause", true);
			SendToAll("OnApplicationFocus", false);
			Time.Away(seconds);
			if (away != null)
			{
				away();
			}
			SendToAll("OnApplicationFocus", true);
			SendToAll("OnApplicationPause", false);
		}

		// A message with its value to every running script (active, enabled) that has it.
		private static void SendToAll(string name, object value)
		{
			foreach (Component c in s_Scripts.ToArray())
			{
				MethodInfo m = c is MonoBehaviour && ScriptRuns(c) ? FindMethod(c.GetType(), name, 1) : null;
				if (m != null)
				{
					Call(c, m, Arguments(m, value));
				}
			}
		}

		// ================= registry =================

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed)
				{
					yield return go;
				}
			}
		}

		private static bool ScriptRuns(Component c)
		{
			if (c.m_Destroyed || !c.m_Awoken)
			{
				return false;
			}
			Behaviour b = c as Behaviour;
			if (b != null && !b.m_Enabled)
			{
				return false;
			}
			return c.m_GameObject.activeInHierarchy;
		}

		// ================= messages =================

		private static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			ValueTuple<Type, string, int> key = new ValueTuple<Type, string, int>(type, name, argCount);
			MethodInfo found;
			if (s_Messages.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && (argCount < 0 ? m.GetParameters().Length <= 1 : m.GetParameters().Length == argCount))
					{
						found = m;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			s_Messages[key] = found;
			return found;
		}

		// Calls a parameterless message; an exception is logged, as Unity does, and the frame goes on.
		private static object CallMessage(Component c, string name)
		{
			MethodInfo m = FindMethod(c.GetType(), name, 0);
			if (m == null)
			{
				return null;
			}
			return Call(c, m, null);
		}

		private static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
			}
			return null;
		}

		// The argument list for a message taking no or one parameter.
		private static object[] Arguments(MethodInfo m, object value)
		{
			ParameterInfo[] parameters = m.GetParameters();
			if (parameters.Length == 0)
			{
				return null;
			}
			Type type = parameters[0].ParameterType;
			if (value == null && type.IsValueType)
			{
				value = Activator.CreateInstance(type);
			}
			return new object[] { value };
		}

		internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
		{
			bool received = false;
			// messages are not sent to inactive objects
			Component[] components = go.activeInHierarchy ? go.m_Components.ToArray() : new Component[0];
			foreach (Component c in components)
			{
				if (c.m_Destroyed || !(c is MonoBehaviour))
				{
					continue;
				}
				MethodInfo m = FindMethod(c.GetType(), methodName, -1);
				if (m == null)
				{
					continue;
				}
				received = true;
				Call(c, m, Arguments(m, value));
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		// ================= components and activation =================

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (!IsAlive(go))
			{
				return null;
			}
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
			{
				Debug.LogError("AddComponent: cannot add a component of type " + type);
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(type))
			{
				return ReplaceTransform(go, type);
			}
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				foreach (Type needed in new Type[] { require.m_Type0, require.m_Type1, require.m_Type2 })
				{
					if (needed != null && (object)go.FindLocal(needed) == null && !needed.IsAbstract)
					{
						AddComponent(go, needed);
					}
				}
			}
			Component c = NewComponent(type);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is BoxCollider)
			{
				((BoxCollider)c).FitMesh();
			}
			if (!go.m_IsAsset)
			{
				s_Scripts.Add(c);
			}
			if (go.m_IsPlaceholder)
			{
				if (s_FillNesting == 0)
				{
					s_FillMade = 0;
				}
				s_FillNesting++;
				try
				{
					FillPlaceholderFields(c);
				}
				finally
				{
					s_FillNesting--;
				}
			}
			if (go.activeInHierarchy)
			{
				AwakeAndEnable(c);
			}
			return c;
		}

		private static Component NewComponent(Type type)
		{
			try
			{
				return (Component)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				return (Component)RuntimeHelpers.GetUninitializedObject(type);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return (Component)RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		// A GameObject has one transform; adding a kind of Transform (RectTransform) replaces it.
		private static Component ReplaceTransform(GameObject go, Type type)
		{
			Transform old = go.m_Transform;
			if (type.IsInstanceOfType(old))
			{
				return old;
			}
			Transform t = (Transform)NewComponent(type);
			t.m_GameObject = go;
			t.m_Parent = old.m_Parent;
			t.m_Children = old.m_Children;
			t.m_LocalPosition = old.m_LocalPosition;
			t.m_LocalRotation = old.m_LocalRotation;
			t.m_LocalScale = old.m_LocalScale;
			if (t.m_Parent != null)
			{
				int index = t.m_Parent.m_Children.IndexOf(old);
				t.m_Parent.m_Children[index] = t;
			}
			foreach (Transform child in t.m_Children)
			{
				child.m_Parent = t;
			}
			go.m_Components[go.m_Components.IndexOf(old)] = t;
			go.m_Transform = t;
			old.m_Destroyed = true;
			return t;
		}

		private static void AwakeAndEnable(Component c)
		{
			if (c.m_Destroyed)
			{
				return;
			}
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				CallMessage(c, "Awake");
			}
			Behaviour b = c as Behaviour;
			if (!c.m_Destroyed && !c.m_EnableCalled && (b == null || b.m_Enabled) && c.m_GameObject.activeInHierarchy)
			{
				c.m_EnableCalled = true;
				CallMessage(c, "OnEnable");
			}
		}

		private static void Disable(Component c)
		{
			if (c.m_EnableCalled)
			{
				c.m_EnableCalled = false;
				CallMessage(c, "OnDisable");
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if ((object)b.m_GameObject == null || !b.m_GameObject.activeInHierarchy || b.m_Destroyed)
			{
				return;
			}
			if (b.m_Enabled)
			{
				AwakeAndEnable(b);
			}
			else
			{
				Disable(b);
			}
		}

		// The objects of a subtree that are active in the hierarchy, parents first.
		internal static List<GameObject> ActiveSubtree(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			if ((object)root != null && root.activeInHierarchy)
			{
				CollectActive(root.m_Transform, list);
			}
			return list;
		}

		private static void CollectActive(Transform t, List<GameObject> list)
		{
			if (!t.m_GameObject.m_ActiveSelf || t.m_GameObject.m_Destroyed)
			{
				return;
			}
			list.Add(t.m_GameObject);
			foreach (Transform child in t.m_Children)
			{
				CollectActive(child, list);
			}
		}

		// After a change of activeSelf or of parent: OnDisable (and the end of coroutines) for
		// objects that left the active hierarchy, Awake/OnEnable for those that joined it.
		internal static void ActivationChanged(GameObject root, List<GameObject> before)
		{
			List<GameObject> after = ActiveSubtree(root);
			HashSet<GameObject> afterSet = new HashSet<GameObject>(after, ReferenceEqualityComparer.Instance);
			HashSet<GameObject> beforeSet = new HashSet<GameObject>(before, ReferenceEqualityComparer.Instance);
			foreach (GameObject go in before)
			{
				if (afterSet.Contains(go))
				{
					continue;
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					Disable(c);
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
					{
						StopCoroutines(mb, co => true);
					}
				}
			}
			foreach (GameObject go in after)
			{
				if (beforeSet.Contains(go))
				{
					continue;
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!go.activeInHierarchy)
					{
						break;
					}
					AwakeAndEnable(c);
				}
			}
		}

		// ================= destroy =================

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (!IsAlive(obj))
			{
				return;
			}
			DestroyEntry e = new DestroyEntry();
			e.obj = obj;
			e.time = Time.time + delay;
			s_Destroys.Add(e);
		}

		private static void RunDestroys()
		{
			foreach (DestroyEntry e in s_Destroys.ToArray())
			{
				if (e.time <= Time.time + 0.00001f)
				{
					s_Destroys.Remove(e);
					DestroyNow(e.obj);
				}
			}
			s_Scripts.RemoveAll(c => c.m_Destroyed);
			s_Objects.RemoveAll(g => g.m_Destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!IsAlive(obj))
			{
				return;
			}
			GameObject go = obj as GameObject;
			if (go != null)
			{
				DestroyGameObject(go);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform && (object)c.m_GameObject != null && c.m_GameObject.m_Transform == c)
				{
					Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead.");
					return;
				}
				Disable(c);
				if (c.m_Awoken)
				{
					CallMessage(c, "OnDestroy");
				}
				EndComponent(c);
				if ((object)c.m_GameObject != null)
				{
					c.m_GameObject.m_Components.Remove(c);
					c.m_GameObject.m_DestroyedTypes.Add(c.GetType());
				}
				return;
			}
			obj.m_Destroyed = true;
		}

		private static void DestroyGameObject(GameObject go)
		{
			List<GameObject> all = new List<GameObject>();
			CollectAll(go.m_Transform, all);
			if (go.activeInHierarchy)
			{
				foreach (GameObject g in all)
				{
					foreach (Component c in g.m_Components.ToArray())
					{
						Disable(c);
					}
				}
			}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components.ToArray())
				{
					if (c.m_Awoken && !c.m_Destroyed)
					{
						CallMessage(c, "OnDestroy");
					}
				}
			}
			Transform parent = go.m_Transform.m_Parent;
			if (parent != null)
			{
				parent.m_Children.Remove(go.m_Transform);
			}
			foreach (GameObject g in all)
			{
				foreach (Component c in g.m_Components)
				{
					EndComponent(c);
				}
				g.m_Destroyed = true;
			}
		}

		private static void CollectAll(Transform t, List<GameObject> list)
		{
			list.Add(t.m_GameObject);
			foreach (Transform child in t.m_Children.ToArray())
			{
				CollectAll(child, list);
			}
		}

		private static void EndComponent(Component c)
		{
			c.m_Destroyed = true;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb, co => true);
				s_Invokes.RemoveAll(i => i.owner == (object)mb);
			}
		}

		private static bool IsAlive(Object o)
		{
			return Object.IsAlive(o);
		}

		// ================= levels =================

		internal static AsyncOperation LoadLevel(string name, bool additive)
		{
			PendingLoad load = new PendingLoad();
			load.name = name;
			load.additive = additive;
			load.operation = new AsyncOperation();
			s_Loads.Add(load);
			return load.operation;
		}

		private static void RunPendingLoads()
		{
			if (s_Loads.Count == 0)
			{
				return;
			}
			PendingLoad[] loads = s_Loads.ToArray();
			s_Loads.Clear();
			foreach (PendingLoad load in loads)
			{
				if (!load.additive)
				{
					foreach (GameObject go in SceneObjects())
					{
						if (go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad)
						{
							DestroyNow(go);
						}
					}
				}
				if (SceneLoader != null)
				{
					SceneLoader(load.name, load.additive);
				}
				else
				{
					Object level = Resources.LoadPrefabFile("scenes/" + load.name);
					if (level != null)
					{
						Object.Instantiate(level).name = load.name;
					}
				}
				load.operation.SetDone();
			}
		}

		// ================= Invoke =================

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			InvokeEntry e = new InvokeEntry();
			e.owner = owner;
			e.method = method;
			e.time = Time.time + delay;
			s_Invokes.Add(e);
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(e => e.owner == (object)owner && e.method == method);
		}

		private static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (!s_Invokes.Contains(e) || e.time > Time.time + 0.00001f)
				{
					continue;
				}
				s_Invokes.Remove(e);
				if (e.owner.m_Destroyed)
				{
					continue;
				}
				MethodInfo m = FindMethod(e.owner.GetType(), e.method, 0);
				if (m == null)
				{
					Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
					continue;
				}
				Call(e.owner, m, null);
			}
		}

		// ================= coroutines =================

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("StartCoroutine: routine is null");
				return null;
			}
			if ((object)owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Root = routine;
			co.m_MethodName = methodName;
			co.m_Stack.Push(routine);
			s_Coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string methodName, object value, bool hasValue)
		{
			MethodInfo m = FindMethod(owner.GetType(), methodName, hasValue ? 1 : 0);
			if (m == null && !hasValue)
			{
				m = FindMethod(owner.GetType(), methodName, 1);
			}
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator routine = Call(owner, m, Arguments(m, value)) as IEnumerator;
			if (routine == null)
			{
				return null;
			}
			return StartCoroutine(owner, routine, methodName);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Owner == (object)owner && which(co))
				{
					co.m_Done = true;
					s_Coroutines.Remove(co);
				}
			}
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done)
				{
					continue;
				}
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.activeInHierarchy)
				{
					Finish(co);
					continue;
				}
				if (endOfFrame != (co.m_WaitKind == WaitEndOfFrame))
				{
					continue;
				}
				if (Ready(co))
				{
					Advance(co);
				}
			}
		}

		private static bool Ready(Coroutine co)
		{
			switch (co.m_WaitKind)
			{
			case WaitNextFrame:
				return Time.frameCount > co.m_WaitFrame;
			case WaitSeconds:
				return Time.frameCount > co.m_WaitFrame && Time.time >= co.m_WaitTime - 0.00001f;
			case WaitEndOfFrame:
				return Time.frameCount >= co.m_WaitFrame && Time.inFrame;
			case WaitCoroutine:
				return ((Coroutine)co.m_WaitObject).m_Done;
			case WaitCustom:
				return !((CustomYieldInstruction)co.m_WaitObject).keepWaiting;
			case WaitAsync:
				return ((AsyncOperation)co.m_WaitObject).isDone;
			case WaitReflect:
				return ReflectDone(co.m_WaitObject);
			}
			return true;
		}

		private static bool ReflectDone(object o)
		{
			Type t = o.GetType();
			PropertyInfo isDone = t.GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
			if (isDone != null && isDone.PropertyType == typeof(bool))
			{
				return (bool)isDone.GetValue(o, null);
			}
			PropertyInfo keepWaiting = t.GetProperty("keepWaiting", BindingFlags.Instance | BindingFlags.Public);
			if (keepWaiting != null && keepWaiting.PropertyType == typeof(bool))
			{
				return !(bool)keepWaiting.GetValue(o, null);
			}
			return true;
		}

		private static bool HasWaitProperty(object o)
		{
			Type t = o.GetType();
			PropertyInfo p = t.GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public) ?? t.GetProperty("keepWaiting", BindingFlags.Instance | BindingFlags.Public);
			return p != null && p.PropertyType == typeof(bool);
		}

		// Runs the coroutine until it yields something to wait for, or ends.
		private static void Advance(Coroutine co)
		{
			while (!co.m_Done)
			{
				if (co.m_Stack.Count == 0)
				{
					Finish(co);
					return;
				}
				IEnumerator top = co.m_Stack.Peek();
				bool moved;
				try
				{
					moved = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(co);
					return;
				}
				if (co.m_Done)
				{
					return;
				}
				if (!moved)
				{
					co.m_Stack.Pop();
					continue;
				}
				object y = top.Current;
				co.m_WaitFrame = Time.frameCount;
				co.m_WaitObject = y;
				if (y == null)
				{
					co.m_WaitKind = WaitNextFrame;
				}
				else if (y is WaitForSeconds)
				{
					co.m_WaitKind = WaitSeconds;
					co.m_WaitTime = Time.time + ((WaitForSeconds)y).m_Seconds;
				}
				else if (y is WaitForEndOfFrame)
				{
					co.m_WaitKind = WaitEndOfFrame;
				}
				else if (y is Coroutine)
				{
					co.m_WaitKind = WaitCoroutine;
					if (((Coroutine)y).m_Done)
					{
						continue;
					}
				}
				else if (y is CustomYieldInstruction)
				{
					co.m_WaitKind = WaitCustom;
					if (!((CustomYieldInstruction)y).keepWaiting)
					{
						co.m_WaitKind = WaitNextFrame;
					}
				}
				else if (y is AsyncOperation)
				{
					co.m_WaitKind = WaitAsync;
				}
				else if (y is IEnumerator)
				{
					co.m_Stack.Push((IEnumerator)y);
					continue;
				}
				else if (HasWaitProperty(y))
				{
					co.m_WaitKind = WaitReflect;
				}
				else
				{
					co.m_WaitKind = WaitNextFrame;
				}
				return;
			}
		}

		private static void Finish(Coroutine co)
		{
			co.m_Done = true;
			s_Coroutines.Remove(co);
		}

		// ================= Instantiate =================

		internal static Object Clone(Object original, Transform parent, bool setPlace, Vector3 position, Quaternion rotation)
		{
			if (!IsAlive(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject srcGo = original as GameObject;
			Component srcComponent = original as Component;
			if ((object)srcGo == null && (object)srcComponent != null)
			{
				srcGo = srcComponent.m_GameObject;
			}
			if ((object)srcGo == null)
			{
				return CloneAsset(original);
			}

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(srcGo, map, pairs);
			root.name = srcGo.name + "(Clone)";
			foreach (KeyValuePair<Component, Component> pair in pairs)
			{
				CopyFields(pair.Key, pair.Value, map);
			}
			// the clone exists but sleeps until it is placed
			root.m_ActiveSelf = false;
			if (parent != null)
			{
				root.m_Transform.m_Parent = parent;
				parent.m_Children.Add(root.m_Transform);
			}
			if (setPlace)
			{
				root.m_Transform.position = position;
				root.m_Transform.rotation = rotation;
			}
			List<GameObject> before = ActiveSubtree(root);
			root.m_ActiveSelf = srcGo.m_ActiveSelf;
			ActivationChanged(root, before);
			return (Object)map[original];
		}

		private static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name, false);
			go.m_Tag = src.m_Tag;
			go.m_Layer = src.m_Layer;
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_IsPlaceholder = src.m_IsPlaceholder;
			go.m_PlaceholderDepth = src.m_PlaceholderDepth;
			map[src] = go;
			foreach (Component c in src.m_Components.ToArray())
			{
				if (c.m_Destroyed)
				{
					continue;
				}
				Component copy;
				if (c == src.m_Transform)
				{
					copy = c.GetType() == typeof(Transform) ? go.m_Transform : ReplaceTransform(go, c.GetType());
					Transform from = (Transform)c;
					Transform to = (Transform)copy;
					to.m_LocalPosition = from.m_LocalPosition;
					to.m_LocalRotation = from.m_LocalRotation;
					to.m_LocalScale = from.m_LocalScale;
				}
				else
				{
					copy = NewComponent(c.GetType());
					copy.m_GameObject = go;
					go.m_Components.Add(copy);
					s_Scripts.Add(copy);
				}
				Behaviour b = c as Behaviour;
				if (b != null)
				{
					((Behaviour)copy).m_Enabled = b.m_Enabled;
				}
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.m_Transform.m_Children.ToArray())
			{
				if (child.m_Destroyed)
				{
					continue;
				}
				GameObject childCopy = CloneTree(child.m_GameObject, map, pairs);
				childCopy.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.m_Children.Add(childCopy.m_Transform);
			}
			return go;
		}

		private static Object CloneAsset(Object original)
		{
			MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			Object copy = (Object)memberwise.Invoke(original, null);
			copy.m_Destroyed = false;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		private static bool IsCoreType(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(object);
		}

		// The fields that a prefab would keep: the serialized ones of the game's classes (public or
		// [SerializeField], not [NonSerialized]); every field of a stand-in's own classes.
		private static Dictionary<Type, List<FieldInfo>> s_KeptFields = new Dictionary<Type, List<FieldInfo>>();

		private static List<FieldInfo> KeptFields(Type type)
		{
			List<FieldInfo> list;
			if (s_KeptFields.TryGetValue(type, out list))
			{
				return list;
			}
			list = new List<FieldInfo>();
			s_KeptFields[type] = list;
			for (Type t = type; t != null && !IsCoreType(t); t = t.BaseType)
			{
				bool standIn = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					if (!standIn && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
					{
						continue;
					}
					list.Add(f);
				}
			}
			return list;
		}

		private static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in KeptFields(from.GetType()))
			{
				object value;
				if (CopyValue(f.GetValue(from), f.FieldType, map, 0, out value))
				{
					f.SetValue(to, value);
				}
			}
		}

		// Copies one serialized value: engine objects inside the cloned hierarchy become their
		// clones, arrays and lists are copied element by element, [Serializable] classes deeply.
		private static bool CopyValue(object value, Type declared, Dictionary<object, object> map, int depth, out object result)
		{
			result = value;
			if (value == null)
			{
				return !declared.IsValueType;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || (type.IsValueType && !IsGameStruct(type)))
			{
				return true;
			}
			if (value is Object)
			{
				object mapped;
				if (map.TryGetValue(value, out mapped))
				{
					result = mapped;
				}
				return true;
			}
			if (depth > 7 || value is Delegate)
			{
				return false;
			}
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				Array src = (Array)value;
				Array dst = Array.CreateInstance(type.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++)
				{
					object element;
					if (CopyValue(src.GetValue(i), type.GetElementType(), map, depth + 1, out element))
					{
						dst.SetValue(element, i);
					}
				}
				result = dst;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)value;
				IList dst = (IList)Activator.CreateInstance(type);
				Type elementType = type.GetGenericArguments()[0];
				foreach (object item in src)
				{
					object element;
					if (!CopyValue(item, elementType, map, depth + 1, out element))
					{
						element = elementType.IsValueType ? Activator.CreateInstance(elementType) : null;
					}
					dst.Add(element);
				}
				result = dst;
				return true;
			}
			if ((type.IsClass || IsGameStruct(type)) && type.IsSerializable && !(value is IDictionary))
			{
				object copy;
				try
				{
					copy = Activator.CreateInstance(type, true);
				}
				catch (MissingMethodException)
				{
					copy = RuntimeHelpers.GetUninitializedObject(type);
				}
				for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)))
						{
							continue;
						}
						object fieldValue;
						if (CopyValue(f.GetValue(value), f.FieldType, map, depth + 1, out fieldValue))
						{
							f.SetValue(copy, fieldValue);
						}
					}
				}
				result = copy;
				return true;
			}
			return false;
		}

		// ================= placeholders =================

		// A blank placeholder child of a placeholder object (or the existing child of that name).
		internal static GameObject PlaceholderChild(GameObject parent, string name)
		{
			foreach (Transform child in parent.m_Transform.m_Children)
			{
				if (child.name == name && !child.m_Destroyed)
				{
					return child.m_GameObject;
				}
			}
			return NewPlaceholderChild(parent, name);
		}

		internal static GameObject NewPlaceholderChild(GameObject parent, string name)
		{
			GameObject go = new GameObject(name, parent.m_IsAsset);
			s_FillMade++;
			go.m_IsPlaceholder = true;
			go.m_PlaceholderDepth = parent.m_PlaceholderDepth + 1;
			go.m_Layer = parent.m_Layer;
			go.m_Transform.m_Parent = parent.m_Transform;
			parent.m_Transform.m_Children.Add(go.m_Transform);
			return go;
		}

		// A new blank placeholder root object (Resources.Load of a path with no file, prefabs).
		internal static GameObject PlaceholderRoot(string name, bool asset)
		{
			GameObject go = new GameObject(name, asset);
			go.m_IsPlaceholder = true;
			return go;
		}

		// GetComponent on a placeholder: a concrete component type is added, other types give null.
		internal static Component PlaceholderComponent(GameObject go, Type type)
		{
			if (go.m_Destroyed || go.m_DestroyedTypes.Exists(destroyed => type.IsAssignableFrom(destroyed)) || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || type.ContainsGenericParameters)
			{
				return null;
			}
			return AddComponent(go, type);
		}

		// A [Serializable] struct declared by the game (not the engine's or the runtime's own).
		private static bool IsGameStruct(Type type)
		{
			return type.IsValueType && !type.IsPrimitive && !type.IsEnum && type.IsSerializable && type.Assembly != typeof(object).Assembly && type.Assembly != typeof(Object).Assembly;
		}

		// A new instance of a [Serializable] class of the game, its fields filled as a prefab's
		// (object fields: placeholder children of go). A class with no parameterless constructor is
		// made without one, as Unity's serializer does.
		internal static object PlaceholderSerializable(Type type, GameObject go)
		{
			object value = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			FillFields(value, go, true, 1);
			return value;
		}

		// Fills the null serialized fields (public or [SerializeField]) that the game's classes
		// declare on a component added to a placeholder, as a prefab would have them: a field of a
		// GameObject or component type gets a placeholder child named after the field carrying that
		// type; other engine objects a blank instance; strings "", arrays and lists empty ones.
		private static void FillPlaceholderFields(Component c)
		{
			GameObject go = c.m_GameObject;
			FillFields(c, go, go.m_PlaceholderDepth < PlaceholderMaxDepth && s_FillMade < PlaceholderBudget, 0);
		}

		// Fills the null serialized fields of a component, or of a [Serializable] class of the game's
		// held in one (Unity always makes those; their object fields become children of a child
		// named after the field holding them).
		private static void FillFields(object c, GameObject go, bool children, int nesting)
		{
			foreach (FieldInfo f in KeptFields(c.GetType()))
			{
				// only the game's own fields: a stand-in's fields are its own business
				if (f.DeclaringType.Assembly != typeof(Object).Assembly && IsGameStruct(f.FieldType) && nesting < 2)
				{
					// a [Serializable] struct of the game: Unity fills its fields as a class's
					object boxed = f.GetValue(c);
					FillFields(boxed, children ? PlaceholderChild(go, f.Name) : go, children, nesting + 1);
					f.SetValue(c, boxed);
					continue;
				}
				if (f.DeclaringType.Assembly == typeof(Object).Assembly || f.FieldType.IsValueType || f.GetValue(c) != null)
				{
					continue;
				}
				Type ft = f.FieldType;
				object value = null;
				try
				{
					if (ft.IsClass && ft.IsSerializable && !ft.IsAbstract && nesting < 2 && ft.Assembly != typeof(object).Assembly && ft.Assembly != typeof(Object).Assembly && !typeof(Object).IsAssignableFrom(ft) && !(ft.IsGenericType) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						value = Activator.CreateInstance(ft);
						FillFields(value, children ? PlaceholderChild(go, f.Name) : go, children, nesting + 1);
					}
					else if (ft == typeof(GameObject))
					{
						if (children)
						{
							value = PlaceholderChild(go, f.Name);
						}
					}
					else if (typeof(Transform).IsAssignableFrom(ft))
					{
						if (children)
						{
							value = PlaceholderChild(go, f.Name).GetComponent(ft);
						}
					}
					else if (typeof(Component).IsAssignableFrom(ft))
					{
						if (children && !ft.IsAbstract && !ft.IsInterface && !ft.ContainsGenericParameters)
						{
							GameObject child = PlaceholderChild(go, f.Name);
							value = child.FindLocal(ft) ?? AddComponent(child, ft);
						}
					}
					else if (typeof(Object).IsAssignableFrom(ft))
					{
						if (!ft.IsAbstract && ft.GetConstructor(Type.EmptyTypes) != null)
						{
							Object blank = (Object)Activator.CreateInstance(ft);
							blank.name = f.Name;
							value = blank;
						}
					}
					else if (ft == typeof(string))
					{
						value = string.Empty;
					}
					else if (ft.IsArray && ft.GetArrayRank() == 1)
					{
						value = Array.CreateInstance(ft.GetElementType(), 0);
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					{
						value = Activator.CreateInstance(ft);
					}
				}
				catch (Exception e)
				{
					Debug.LogWarning("placeholder field " + c.GetType().Name + "." + f.Name + ": " + e.Message);
					value = null;
				}
				if (value != null)
				{
					f.SetValue(c, value);
				}
			}
		}
	}
}
