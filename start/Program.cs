// The start: the host's part that Unity's player plays on a device, and no more.
//  - engine settings: the platform (Android, the build whose assets the game downloads), the
//    persistent data folder (GAME_DATA, else ./.gamedata), the resources folder (GAME_RESOURCES,
//    else the `resources` folder found upward, see Resources.cs), and the host map that sends the
//    game's fixed server host to the server stand-in (UNITY_HOST_MAP when set, else api.example ->
//    127.0.0.1:PORT, PORT being the first argument or GAME_SERVER_PORT, default 8080);
//  - the bootstrap scene: one root object per file resources/bootstrap/*.prefab, built whenever the
//    level "bootstrap" loads (at start and when the game calls SceneManager.LoadScene("bootstrap")),
//    with the two things of that scene the prefab text cannot hold: SceneManager's boot scene (the
//    scene named by GAME_BOOT_SCENE, a scene prefab name such as debug_dlsize, else the logo) and the
//    Init of the server access objects named server_<type>;
//  - the player loop and the touch screen and display, read from standard input, one command a line:
//      tap PATH          NGUI click on the active object at that hierarchy path (root/child/...; a
//                        name[N] is the N-th, from 0, of the active parts of that name) and the
//                        gesture library's finger down and up at its screen point, or, for gui/N,
//                        a click on control N of the OnGUI pass (as `show` lists it)
//      hold PATH N       a finger down on the active object at PATH (NGUI press and the gesture
//                        library's finger events), held for N seconds of frames
//      swipe X Y X2 Y2   one finger down at screen point X,Y, dragged in ten steps (a frame each)
//                        to X2,Y2 and lifted there (the gesture library's finger events)
//      drag PATH DX DY   a finger down on the active object at PATH, dragged by DX,DY screen pixels
//                        in ten steps (a frame each) and lifted: NGUI's press, drags and release
//                        (a scroll view's item moves its list, a slider's thumb its value; the
//                        release clicks nothing) and the gesture library's finger events
//      type PATH TEXT    sets the value of the UIInput at PATH and submits it (gui/N: types into
//                        text field N of the OnGUI pass)
//      show              prints the active hierarchy with each label's text, sprite and texture name,
//                        each widget's colour where it is not white and each orthographic camera's
//                        size (half its view's height: a pinch's zoom), then the OnGUI pass's
//                        controls (gui/N Kind "text")
//      wait N            runs N seconds of frames
//      back              the device's back key released in the next frame (Input.GetKeyUp(Escape)
//                        true for that one frame), and that frame
//      longpress X Y     one finger down at screen point X,Y, held still for the gesture library's
//                        long-press time, then its long press; the finger is lifted there (its
//                        release) before the next command other than show runs
//      pinch X Y X2 Y2 D the gesture library's pinch of two fingers at X,Y and X2,Y2 spread by D
//                        screen pixels (D below 0 closes them), and a frame
//      leave N           the app to the background for N seconds and back: OnApplicationPause(true)
//                        and OnApplicationFocus(false) to every active script, the clocks (the
//                        engine's real time, the game's server time over the device clock) moved
//                        on N seconds with no frame between, then OnApplicationFocus(true) and
//                        OnApplicationPause(false)
//    End of input or Application.Quit ends the run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	private const string GameHost = "api.example";

	// the finger of a long press, down until the next command other than show
	private static Vector2? s_LongPressed;

	public static int Main(string[] args)
	{
		string port = args.Length > 0 ? args[0] : (Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "8080");
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_HOST_MAP")))
		{
			Environment.SetEnvironmentVariable("UNITY_HOST_MAP", GameHost + "=127.0.0.1:" + port);
		}
		Application.platform = RuntimePlatform.Android;
		string data = Environment.GetEnvironmentVariable("GAME_DATA");
		Application.persistentDataPath = Path.GetFullPath(string.IsNullOrEmpty(data) ? ".gamedata" : data);
		if (Resources.Root == null)
		{
			Console.Error.WriteLine("start: no resources folder (set GAME_RESOURCES)");
			return 1;
		}

		Engine.SceneLoader = LoadLevel;
		UnityEngine.SceneManagement.SceneManager.LoadScene("bootstrap");
		Engine.Step();

		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			Command(line.Trim());
		}
		return 0;
	}

	// Builds a level (Engine.SceneLoader): the bootstrap scene, or the prefab scenes/<name> of the
	// resources folder.
	public static void LoadLevel(string name, bool additive)
	{
		if (name != "bootstrap")
		{
			if (File.Exists(Path.Combine(Resources.Root, "scenes", name + ".prefab")))
			{
				UnityEngine.Object.Instantiate(Resources.Load("scenes/" + name)).name = name;
			}
			return;
		}
		List<GameObject> roots = new List<GameObject>();
		string[] files = Directory.GetFiles(Path.Combine(Resources.Root, "bootstrap"), "*.prefab");
		Array.Sort(files, StringComparer.Ordinal);
		foreach (string file in files)
		{
			string objName = Path.GetFileNameWithoutExtension(file);
			GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("bootstrap/" + objName));
			go.name = objName;
			roots.Add(go);
		}
		foreach (GameObject go in roots)
		{
			// a duplicate singleton destroys its own object in Awake: only the live ones are set up
			if (go == null)
			{
				continue;
			}
			// GetComponents, not GetComponent: on a placeholder object GetComponent adds what it asks for
			foreach (SceneManager sceneManager in go.GetComponents<SceneManager>())
			{
				string boot = Environment.GetEnvironmentVariable("GAME_BOOT_SCENE");
				typeof(SceneManager).GetField("m_BootScene", BindingFlags.Instance | BindingFlags.NonPublic)
					.SetValue(sceneManager, new SceneManager.Scene(string.IsNullOrEmpty(boot) ? SceneManager.sceneDir[SceneManager.SceneList.Logo] : boot, SceneManager.Type.Object, false));
			}
			foreach (ServerWebRequestFunctions.SERVER_TYPE type in Enum.GetValues(typeof(ServerWebRequestFunctions.SERVER_TYPE)))
			{
				if (go.name != "server_" + type.ToString().ToLowerInvariant())
				{
					continue;
				}
				// the game's user agents of ServerDef; the request body goes out as plain form fields
				// (encryptParam stays false)
				ServerWebAccessControl.ConfigParam config = new ServerWebAccessControl.ConfigParam();
				config.stUserAgent = type == ServerWebRequestFunctions.SERVER_TYPE.CHAT ? ServerDef.userAgent_CHAT : ServerDef.userAgent_SIM;
				ServerWebAccessControl control = go.GetComponents<ServerWebAccessControl>()[0].Init(type, config);
				go.GetComponents<ServerWebAccessManager>()[0].Init(type, control, new ServerWebAccessManager.ConfigParam());
			}
		}
	}

	public static void Command(string line)
	{
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return;
		}
		string[] parts = line.Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		if (s_LongPressed != null && parts[0] != "show")
		{
			FingerGestures.RaiseFingerUp(0, s_LongPressed.Value);
			s_LongPressed = null;
		}
		switch (parts[0])
		{
		case "tap":
			if (parts.Length < 2)
			{
				break;
			}
			int control;
			if (GuiControl(parts[1], out control))
			{
				Engine.GuiTap(control);
				Console.WriteLine("tapped");
				return;
			}
			GameObject target = FindPath(line.Substring(4).Trim());
			// the finger on the screen (the gesture library sees it) is the touch that NGUI delivers
			Vector2 tapped = target != null ? ScreenPoint(target) : Vector2.zero;
			if (target == null || !UICamera.Press(target))
			{
				Console.WriteLine("tap: nothing at " + line.Substring(4).Trim());
				return;
			}
			FingerGestures.RaiseFingerDown(0, tapped);
			UICamera.Release(true);
			FingerGestures.RaiseFingerUp(0, tapped);
			Console.WriteLine("tapped");
			return;
		case "type":
			if (parts.Length < 2)
			{
				break;
			}
			int typedControl;
			if (GuiControl(parts[1], out typedControl))
			{
				Engine.GuiType(typedControl, parts.Length > 2 ? parts[2] : string.Empty);
				Console.WriteLine("typed");
				return;
			}
			GameObject field = FindPath(parts[1]);
			UIInput[] inputs = field != null ? field.GetComponents<UIInput>() : new UIInput[0];
			if (inputs.Length == 0)
			{
				Console.WriteLine("type: no input at " + parts[1]);
				return;
			}
			inputs[0].value = parts.Length > 2 ? parts[2] : string.Empty;
			inputs[0].Submit();
			Console.WriteLine("typed");
			return;
		case "hold":
			string[] held = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float holdFor;
			if (held.Length < 3 || !float.TryParse(held[held.Length - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out holdFor))
			{
				break;
			}
			string heldPath = line.Substring(5, line.LastIndexOf(' ') - 5).Trim();
			GameObject pressed = FindPath(heldPath);
			if (pressed == null)
			{
				Console.WriteLine("hold: nothing at " + heldPath);
				return;
			}
			// the finger is down on the screen (the gesture library sees it) while NGUI presses the object
			Vector2 point = ScreenPoint(pressed);
			FingerGestures.RaiseFingerDown(0, point);
			pressed.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			Engine.Run(holdFor);
			if (pressed != null && pressed.activeInHierarchy)
			{
				pressed.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			}
			FingerGestures.RaiseFingerUp(0, point);
			Console.WriteLine("held");
			return;
		case "swipe":
			string[] xy = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float[] at = new float[4];
			if (xy.Length < 5 || !Array.TrueForAll(new int[] { 0, 1, 2, 3 }, i => float.TryParse(xy[i + 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out at[i])))
			{
				break;
			}
			Vector2 from = new Vector2(at[0], at[1]);
			Vector2 to = new Vector2(at[2], at[3]);
			FingerGestures.RaiseFingerDown(0, from);
			for (int step = 1; step <= 10; step++)
			{
				Engine.Step();
				FingerGestures.RaiseFingerMove(0, from + (to - from) * (step / 10f));
			}
			FingerGestures.RaiseFingerUp(0, to);
			Console.WriteLine("swiped");
			return;
		case "drag":
			string[] moved = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float dx = 0f, dy = 0f;
			if (moved.Length < 4 || !float.TryParse(moved[moved.Length - 2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dx)
				|| !float.TryParse(moved[moved.Length - 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dy))
			{
				break;
			}
			string dragPath = string.Join(" ", moved, 1, moved.Length - 3);
			GameObject dragged = FindPath(dragPath);
			if (dragged == null || !UICamera.Press(dragged))
			{
				Console.WriteLine("drag: nothing at " + dragPath);
				return;
			}
			// the finger on the screen (the gesture library sees it) is the touch that NGUI delivers
			FingerGestures.RaiseFingerDown(0, UICamera.lastTouchPosition);
			for (int step = 0; step < 10; step++)
			{
				Engine.Step();
				UICamera.Drag(new Vector2(dx / 10f, dy / 10f));
				FingerGestures.RaiseFingerMove(0, UICamera.lastTouchPosition);
			}
			UICamera.Release(false);
			FingerGestures.RaiseFingerUp(0, UICamera.lastTouchPosition);
			Console.WriteLine("dragged");
			return;
		case "show":
			StringBuilder sb = new StringBuilder();
			foreach (Transform root in Roots())
			{
				Show(root, 0, sb);
			}
			string[] controls = Engine.GuiControls();
			for (int i = 0; i < controls.Length; i++)
			{
				sb.Append("gui/" + i + " " + controls[i] + "\n");
			}
			Console.Write(sb.ToString());
			Console.WriteLine(".");
			return;
		case "wait":
			float seconds;
			if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
			{
				break;
			}
			Engine.Run(seconds);
			Console.WriteLine("waited " + parts[1]);
			return;
		case "back":
			Input.ReleaseKey(KeyCode.Escape);
			Engine.Step();
			Console.WriteLine("back");
			return;
		case "leave":
			float away;
			if (parts.Length < 2 || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out away))
			{
				break;
			}
			// the device's clock moves on with the engine's real clock: the game's server time
			// (TimeManager: the server's time when set, plus the device clock's seconds since) too
			Engine.Background(away, () =>
			{
				FieldInfo setDate = typeof(TimeManager).GetField("m_ServerTimeSetDate", BindingFlags.Static | BindingFlags.NonPublic);
				setDate.SetValue(null, ((DateTime)setDate.GetValue(null)).AddSeconds(-away));
			});
			Console.WriteLine("back after " + parts[1]);
			return;
		case "longpress":
		case "pinch":
			string[] numbers = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float[] p = new float[parts[0] == "pinch" ? 5 : 2];
			bool given = numbers.Length == p.Length + 1;
			for (int i = 0; given && i < p.Length; i++)
			{
				given = float.TryParse(numbers[i + 1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out p[i]);
			}
			if (!given)
			{
				break;
			}
			if (parts[0] == "longpress")
			{
				// held still: no move between the finger's down and its long press
				s_LongPressed = new Vector2(p[0], p[1]);
				FingerGestures.RaiseFingerDown(0, s_LongPressed.Value);
				Engine.Run(FingerGestures.LongPressDuration);
				FingerGestures.RaiseLongPress(s_LongPressed.Value);
				Console.WriteLine("long-pressed");
				return;
			}
			FingerGestures.RaisePinchMove(new Vector2(p[0], p[1]), new Vector2(p[2], p[3]), p[4]);
			Engine.Step();
			Console.WriteLine("pinched");
			return;
		}
		Console.WriteLine("commands: tap PATH | hold PATH SECONDS | swipe X Y X2 Y2 | drag PATH DX DY | type PATH TEXT | show | wait SECONDS | back | longpress X Y | pinch X Y X2 Y2 D | leave SECONDS");
	}

	// The screen point of an object, as the first camera that draws its layer sees it.
	private static Vector2 ScreenPoint(GameObject go)
	{
		foreach (Camera c in UnityEngine.Object.FindObjectsOfType<Camera>())
		{
			if ((c.cullingMask & (1 << go.layer)) != 0)
			{
				Vector3 point = c.WorldToScreenPoint(go.transform.position);
				return new Vector2(point.x, point.y);
			}
		}
		return Vector2.zero;
	}

	// A control of the OnGUI pass, named gui/N by its number in the pass (as `show` lists them).
	private static bool GuiControl(string path, out int n)
	{
		n = -1;
		return path.StartsWith("gui/") && int.TryParse(path.Substring(4), out n);
	}

	private static List<Transform> Roots()
	{
		List<Transform> roots = new List<Transform>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			if (t.parent == null)
			{
				roots.Add(t);
			}
		}
		return roots;
	}

	// The active object at a path of names from a root (a name[N] the N-th active part of that name,
	// counting from 0, where parts share a name); reads the hierarchy only (Transform.Find would make
	// the children it names on placeholders).
	private static GameObject FindPath(string path)
	{
		List<Transform> level = Roots();
		Transform found = null;
		foreach (string part in path.Trim('/').Split('/'))
		{
			string name = part;
			int nth = 0;
			int open = part.LastIndexOf('[');
			if (open > 0 && part.EndsWith("]") && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out nth))
			{
				name = part.Substring(0, open);
			}
			else
			{
				nth = 0;
			}
			found = null;
			foreach (Transform t in level)
			{
				if (t.name == name && t.gameObject.activeInHierarchy && nth-- == 0)
				{
					found = t;
					break;
				}
			}
			if (found == null)
			{
				return null;
			}
			level = new List<Transform>();
			foreach (Transform child in found)
			{
				level.Add(child);
			}
		}
		return found != null ? found.gameObject : null;
	}

	private static void Show(Transform t, int depth, StringBuilder sb)
	{
		if (!t.gameObject.activeInHierarchy)
		{
			return;
		}
		sb.Append(' ', depth * 2).Append(t.name);
		foreach (UILabel label in t.gameObject.GetComponents<UILabel>())
		{
			sb.Append(" label=\"").Append(label.text).Append('"');
		}
		foreach (UISprite sprite in t.gameObject.GetComponents<UISprite>())
		{
			sb.Append(" sprite=").Append(sprite.spriteName);
		}
		foreach (UITexture texture in t.gameObject.GetComponents<UITexture>())
		{
			sb.Append(" texture=").Append(texture.mainTexture != null ? texture.mainTexture.name : string.Empty);
		}
		foreach (UIWidget widget in t.gameObject.GetComponents<UIWidget>())
		{
			if (widget.color != Color.white)
			{
				sb.Append(" color=").Append(widget.color.ToString());
			}
		}
		foreach (Camera camera in t.gameObject.GetComponents<Camera>())
		{
			if (camera.orthographic)
			{
				sb.Append(" size=").Append(camera.orthographicSize.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
		}
		sb.AppendLine();
		foreach (Transform child in t)
		{
			Show(child, depth + 1, sb);
		}
	}
}
