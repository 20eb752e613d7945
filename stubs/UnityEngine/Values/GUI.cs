// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI, GUILayout, GUIUtility, GUIStyle, GUIStyleState,
// GUISkin, GUILayoutOption): there is no screen, so nothing is drawn; the engine runs one OnGUI pass a
// frame and each control of the pass is kept in order (Engine.GuiControls, numbered from 0), so the
// host can show them and click a button or toggle (Engine.GuiTap) or type into a text field
// (Engine.GuiType) by that number: the next pass's control of that number answers the click (a
// button true, a toggle flipped, a selection grid's entry chosen) or gives the typed text; otherwise
// buttons answer false, fields and toggles give back the values passed in, scroll views keep their
// position. Styles keep the values set on them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum FontStyle
	{
		Bold = 1
	}

	public enum TextAnchor
	{
		MiddleCenter = 4
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		internal string name = string.Empty;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			normal = new GUIStyleState();
			normal.textColor = other.normal.textColor;
			normal.background = other.normal.background;
		}

		// A style named by a string is the current skin's style of that name.
		public static implicit operator GUIStyle(string str)
		{
			return GUI.skin.GetStyle(str);
		}
	}

	public sealed class GUISkin : Object
	{
		private readonly Dictionary<string, GUIStyle> m_Styles = new Dictionary<string, GUIStyle>();

		public GUIStyle label { get { return GetStyle("label"); } }

		// The skin's style of that name; a name not met before gets a plain style of its own.
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s;
			if (!m_Styles.TryGetValue(styleName, out s))
			{
				s = new GUIStyle();
				s.name = styleName;
				m_Styles[styleName] = s;
			}
			return s;
		}
	}

	public sealed class GUILayoutOption
	{
		internal readonly string m_Kind;
		internal readonly float m_Value;

		internal GUILayoutOption(string kind, float value)
		{
			m_Kind = kind;
			m_Value = value;
		}
	}

	public class GUI
	{
		private static GUISkin s_Skin;

		// Whether a control's value changed this pass: with no input none ever does, but callers may set it.
		public static bool changed;

		public static GUISkin skin
		{
			get
			{
				if ((object)s_Skin == null)
				{
					s_Skin = new GUISkin();
					s_Skin.name = "skin";
				}
				return s_Skin;
			}
			set { s_Skin = value; }
		}

		// the current pass's controls, and the host's click and typing waiting for the next pass
		internal static readonly List<string> s_Drawn = new List<string>();
		internal static int s_Click = -1;
		internal static readonly Dictionary<int, string> s_Typed = new Dictionary<int, string>();

		internal static void EndPass()
		{
			s_Click = -1;
			s_Typed.Clear();
		}

		internal static int Add(string kind, string text)
		{
			s_Drawn.Add(kind + " \"" + text + "\"");
			return s_Drawn.Count - 1;
		}

		internal static bool Clicked(string kind, string text)
		{
			if (Add(kind, text) != s_Click)
			{
				return false;
			}
			s_Click = -1;
			changed = true;
			return true;
		}

		internal static string Field(string text)
		{
			int n = Add("TextField", text);
			string typed;
			if (!s_Typed.TryGetValue(n, out typed))
			{
				return text;
			}
			s_Typed.Remove(n);
			s_Drawn[n] = "TextField \"" + typed + "\"";
			changed = true;
			return typed;
		}

		internal static int Grid(int selected, string[] texts)
		{
			for (int i = 0; i < texts.Length; i++)
			{
				if (Clicked(i == selected ? "Toggle(on)" : "Toggle", texts[i]))
				{
					selected = i;
				}
			}
			return selected;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Add("Label", text);
		}

		public static bool Button(Rect position, string text)
		{
			return Clicked("Button", text);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Clicked("Button", text);
		}

		public static string TextField(Rect position, string text)
		{
			return Field(text);
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			string typed = Field(text);
			return typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			return Clicked(value ? "Toggle(on)" : "Toggle", text) ? !value : value;
		}
	}

	public class GUIUtility
	{
		// The system clipboard: there is none to reach, so the text is kept in this process.
		public static string systemCopyBuffer = string.Empty;
	}

	public class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption("width", width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption("height", height); }

		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, GUIStyle style) { }
		public static void EndArea() { }

		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }

		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style) { return scrollPosition; }
		public static void EndScrollView() { }

		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Add("Label", text); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Clicked("Button", text); }

		public static string TextField(string text, params GUILayoutOption[] options) { return GUI.Field(text); }

		public static string TextArea(string text, params GUILayoutOption[] options) { return GUI.Field(text); }

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Clicked(value ? "Toggle(on)" : "Toggle", text) ? !value : value; }

		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options) { return GUI.Grid(selected, texts); }

		public class ScrollViewScope : IDisposable
		{
			public ScrollViewScope(Vector2 scrollPosition, params GUILayoutOption[] options)
			{
				this.scrollPosition = BeginScrollView(scrollPosition, options);
			}

			public ScrollViewScope(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options)
			{
				this.scrollPosition = BeginScrollView(scrollPosition, style);
			}

			public Vector2 scrollPosition { get; private set; }

			public void Dispose()
			{
				EndScrollView();
			}
		}
	}
}
