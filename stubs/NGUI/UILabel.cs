// Stand-in for NGUI's UILabel: a widget that holds a text with its font size, spacing, effect and
// gradient colours. Nothing is drawn; the printed size is measured with plain glyph widths (a
// wide character is fontSize wide, any other half of it) and lines wrap at the label's width.
using System.Text.RegularExpressions;
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField]
	string mText = "";
	[SerializeField]
	int mFontSize = 16;
	[SerializeField]
	Color mEffectColor = Color.black;
	[SerializeField]
	Color mGradientTop = Color.white;
	[SerializeField]
	Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
	[SerializeField]
	int mSpacingX = 0;
	[SerializeField]
	int mSpacingY = 0;

	public string text
	{
		get { return mText; }
		set
		{
			if (value == null) value = "";
			if (mText != value)
			{
				mText = value;
				MarkAsChanged();
			}
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			value = Mathf.Clamp(value, 0, 256);
			if (mFontSize != value)
			{
				mFontSize = value;
				MarkAsChanged();
			}
		}
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; MarkAsChanged(); }
	}

	public Color gradientTop
	{
		get { return mGradientTop; }
		set { mGradientTop = value; MarkAsChanged(); }
	}

	public Color gradientBottom
	{
		get { return mGradientBottom; }
		set { mGradientBottom = value; MarkAsChanged(); }
	}

	public int spacingX
	{
		get { return mSpacingX; }
		set { mSpacingX = value; MarkAsChanged(); }
	}

	/// The size in pixels that the text takes when printed within the label's width.
	public Vector2 printedSize { get { return Measure(mWidth); } }

	/// The printed size in units of the font size: y is the number of lines.
	public Vector2 relativeSize
	{
		get
		{
			if (mFontSize <= 0) return Vector2.zero;
			Vector2 size = printedSize;
			return new Vector2(size.x / mFontSize, size.y / (mFontSize + mSpacingY));
		}
	}

	/// Resizes the label to its text printed on unwrapped lines.
	public void AssumeNaturalSize()
	{
		Vector2 size = Measure(0);
		width = Mathf.CeilToInt(size.x);
		height = Mathf.CeilToInt(size.y);
	}

	static readonly Regex sSymbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|/?[bius]|/?sub|/?sup|/?c|/?url(?:=[^\]]*)?)\]");

	/// Measures the text without its colour and style codes; maxWidth 0 keeps every line whole.
	Vector2 Measure(int maxWidth)
	{
		string plain = sSymbols.Replace(mText ?? "", "");
		if (plain.Length == 0) return Vector2.zero;
		float lineHeight = mFontSize + mSpacingY;
		float widest = 0f;
		float x = 0f;
		int lines = 1;
		for (int i = 0; i < plain.Length; ++i)
		{
			char c = plain[i];
			if (c == '\r') continue;
			if (c == '\n')
			{
				widest = Mathf.Max(widest, x);
				x = 0f;
				++lines;
				continue;
			}
			float advance = GlyphWidth(c) + mSpacingX;
			if (maxWidth > 0 && x > 0f && x + advance > maxWidth)
			{
				widest = Mathf.Max(widest, x);
				x = 0f;
				++lines;
			}
			x += advance;
		}
		widest = Mathf.Max(widest, x);
		return new Vector2(widest, lines * lineHeight - mSpacingY);
	}

	float GlyphWidth(char c)
	{
		bool wide = c >= 0x1100 && !(c >= 0xFF61 && c <= 0xFFDC);
		return wide ? mFontSize : mFontSize * 0.5f;
	}
}
