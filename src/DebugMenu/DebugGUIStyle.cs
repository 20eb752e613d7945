using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DebugMenu
{
	/// <summary>
	/// デバッグメニュー用のGUI部品
	/// Immediate-mode (OnGUI) controls shared by the debug menus, each laid out with GUILayout at the
	/// given size. The selectors work on a Dictionary&lt;int, string&gt; of key to caption, and
	/// take and give a position in the dictionary's order rather than a key (see GetDictionaryKey).
	/// </summary>
	public static class DebugGUIStyle
	{
		/// <summary>
		/// Box backgrounds by color name.
		/// </summary>
		static readonly Dictionary<string, Color> boxColors = new Dictionary<string, Color>()
		{
			{ "blue",  new Color(0.2f, 0.3f, 0.6f, 1f) },
			{ "gray",  new Color(0.4f, 0.4f, 0.4f, 1f) },
			{ "green", new Color(0.2f, 0.5f, 0.3f, 1f) },
			{ "pink",  new Color(0.7f, 0.4f, 0.5f, 1f) },
			{ "red",   new Color(0.7f, 0.2f, 0.2f, 1f) },
		};

		static readonly Dictionary<string, GUIStyle> boxStyles = new Dictionary<string, GUIStyle>();

		/// <summary>
		/// A box style filled with the named color ("blue", "gray", "green", "pink", "red"); any
		/// other name gives gray. Each name's style is made once and kept.
		/// </summary>
		public static GUIStyle BoxStyle(string color)
		{
			GUIStyle style;
			if (boxStyles.TryGetValue(color, out style))
			{
				return style;
			}
			Color fill;
			if (!boxColors.TryGetValue(color, out fill))
			{
				fill = boxColors["gray"];
			}
			Texture2D background = new Texture2D(1, 1);
			background.SetPixel(0, 0, fill);
			background.Apply();
			style = new GUIStyle(GUI.skin.GetStyle("box"));
			style.normal.background = background;
			style.normal.textColor = Color.white;
			boxStyles[color] = style;
			return style;
		}

		public static bool Button(string text, float width, float height)
		{
			return GUILayout.Button(text, GUILayout.Width(width), GUILayout.Height(height));
		}

		/// <summary>
		/// A button for long captions (names in lists).
		/// </summary>
		public static bool ButtonLeft(string text, float width, float height)
		{
			return GUILayout.Button(text, GUILayout.Width(width), GUILayout.Height(height));
		}

		public static bool ButtonSmall(string text, float width, float height)
		{
			return GUILayout.Button(text, GUILayout.Width(width), GUILayout.Height(height));
		}

		/// <summary>
		/// A caption and, beside it, a button showing the current value; true when it is pressed.
		/// </summary>
		public static bool ButtonLabel(string label, string value, float width, float height)
		{
			GUILayout.Label(label, GUILayout.Width(width), GUILayout.Height(height));
			return GUILayout.Button(value, GUILayout.Width(width), GUILayout.Height(height));
		}

		/// <summary>
		/// A caption and an ON/OFF button that flips flag when pressed.
		/// </summary>
		public static void ButtonLabel(string label, ref bool flag, float width)
		{
			GUILayout.Label(label, GUILayout.Width(width));
			if (GUILayout.Button(flag ? "ON" : "OFF", GUILayout.Width(width)))
			{
				flag = !flag;
			}
		}

		public static void Label(string text, float width)
		{
			GUILayout.Label(text, GUILayout.Width(width));
		}

		/// <summary>
		/// A heading line.
		/// </summary>
		public static void LabelLarge(string text, float width)
		{
			GUILayout.Label(text, GUILayout.Width(width));
		}

		/// <summary>
		/// A label as wide as its text.
		/// </summary>
		public static void LabelFit(string text)
		{
			GUILayout.Label(text);
		}

		/// <summary>
		/// A caption and a text field; gives the field's text.
		/// </summary>
		public static string TextFieldLabel(string label, string text, float width, float height)
		{
			GUILayout.Label(label, GUILayout.Width(width), GUILayout.Height(height));
			return GUILayout.TextField(text, GUILayout.Width(width), GUILayout.Height(height));
		}

		public static bool Toggle(bool value, string text)
		{
			return GUILayout.Toggle(value, text);
		}

		public static int SelectionGrid(int selected, string[] texts, int xCount)
		{
			return GUILayout.SelectionGrid(selected, texts, xCount, GUI.skin.GetStyle("button"));
		}

		/// <summary>
		/// The key at the given position in the dictionary's order.
		/// </summary>
		public static int GetDictionaryKey(Dictionary<int, string> dic, int index)
		{
			return dic.Keys.ElementAt(index);
		}

		/// <summary>
		/// A caption, then "&lt;", the caption of the selected entry and "&gt;"; the arrows step
		/// through the entries, wrapping at either end. Gives the new position.
		/// </summary>
		public static int SelectLR(string label, int index, Dictionary<int, string> dic, float width)
		{
			bool isPress;
			return SelectLRPush(label, index, dic, out isPress, width);
		}

		/// <summary>
		/// SelectLR whose middle caption is a button too: isPress tells whether it was pressed.
		/// </summary>
		public static int SelectLRPush(string label, int index, Dictionary<int, string> dic, out bool isPress, float width)
		{
			int count = dic.Count;
			GUILayout.Label(label);
			if (GUILayout.Button("<", GUILayout.Width(40f)) && count > 0)
			{
				index = (index + count - 1) % count;
			}
			string caption = (0 <= index && index < count) ? dic.Values.ElementAt(index) : string.Empty;
			isPress = GUILayout.Button(caption, GUILayout.Width(width));
			if (GUILayout.Button(">", GUILayout.Width(40f)) && count > 0)
			{
				index = (index + 1) % count;
			}
			return index;
		}

		/// <summary>
		/// A caption and one toggle per entry, xCount to a row; flags[i] is the i-th entry's check.
		/// Gives the flags.
		/// </summary>
		public static bool[] SelecMulitList(string label, bool[] flags, Dictionary<int, string> items, float width, int xCount = 5)
		{
			GUILayout.Label(label);
			GUILayout.BeginVertical();
			int i = 0;
			foreach (string caption in items.Values)
			{
				if (i >= flags.Length)
				{
					break;
				}
				if (i % xCount == 0)
				{
					if (i > 0)
					{
						GUILayout.EndHorizontal();
					}
					GUILayout.BeginHorizontal();
				}
				flags[i] = GUILayout.Toggle(flags[i], caption, GUILayout.Width(width));
				i++;
			}
			if (i > 0)
			{
				GUILayout.EndHorizontal();
			}
			GUILayout.EndVertical();
			return flags;
		}
	}
}
