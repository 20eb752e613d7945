using UnityEngine;

/// <summary>
/// Attaching this script to a label or a widget will let you specify a translation key instead of an actual text value. Localization
/// class will load all labels and check the keys automatically, replacing their values with the localized ones. This is a very elegant
/// approach compared to having to do everything in code -- you just attach this script to a label, type in the key instead of the
/// actual text value, click Localize, and the label gets automatically populated with the localized value.
/// </summary>

[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Localize")]
public class UILocalize : MonoBehaviour
{
	public string key;

	bool mStarted = false;

	/// <summary>
	/// Force-localize the widget.
	/// </summary>

	public string value
	{
		set
		{
			// Null or empty values are ignored, leaving the widget unchanged.
			if (!string.IsNullOrEmpty(value))
			{
				UIWidget w = GetComponent<UIWidget>();

				UILabel lbl = w as UILabel;
				UISprite sp = w as UISprite;

				if (lbl != null)
				{
					// If this is an input field, also set the default text
					UIInput richtextinput = NGUITools.FindInParents<UIInput>(lbl.gameObject);

					// When the label belongs to the input, defaultText is set instead of text.
					if (richtextinput != null && richtextinput.label == lbl)
					{
						richtextinput.defaultText = value;
					}
					else lbl.text = value;
				}
				else if (sp != null)
				{
					sp.spriteName = value;
					// Resizes the widget to the new sprite's native size.
					sp.MakePixelPerfect();
				}
			}
		}
	}

	/// <summary>
	/// Localize the widget on enable, but only if it has been started already.
	/// </summary>

	void OnEnable ()
	{
		// OnEnable runs before Start, so this guard leaves the first localization to Start.
		if (mStarted) OnLocalize();
	}

	/// <summary>
	/// Localize the widget on start.
	/// </summary>

	void Start ()
	{
		mStarted = true;
		OnLocalize();
	}

	/// <summary>
	/// This function is called by the Localization manager via a broadcast SendMessage.
	/// </summary>

	void OnLocalize ()
	{
		// If no localization key has been specified, use the label's text as the key
		if (string.IsNullOrEmpty(key))
		{
			UILabel lbl = GetComponent<UILabel>();
			// The label text is stored as the key, so later calls reuse it after the text has been
			// replaced by the translation.
			if (lbl != null) key = lbl.text;
		}

		// If we still don't have a key, leave the value as-is
		if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
	}
}
