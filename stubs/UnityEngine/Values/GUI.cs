// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI, GUILayout, GUIUtility, GUIStyle, GUIStyleState,
// GUISkin, GUILayoutOption): there is no screen and no pointer, so nothing is drawn and nothing is
// ever clicked or typed: buttons answer false, fields and toggles give back the values passed in,
// scroll views keep their position. Styles keep the values set on them.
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

		public static void Label(Rect position, string text, GUIStyle style)
		{
		}

		public static bool Button(Rect position, string text)
		{
			return false;
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return false;
		}

		public static string TextField(Rect position, string text)
		{
			return text;
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			return text;
		}

		public static bool Toggle(Rect position, bool value, string text)
		{
			return value;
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

		public static void Label(string text, params GUILayoutOption[] options) { }

		public static bool Button(string text, params GUILayoutOption[] options) { return false; }

		public static string TextField(string text, params GUILayoutOption[] options) { return text; }

		public static string TextArea(string text, params GUILayoutOption[] options) { return text; }

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return value; }

		public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options) { return selected; }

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
