/*
 * A SimpleDialog variant that adds a title label. Each Open overload adds one argument, passing
 * null (or Option.None for the option) to the next overload. The chain ends at the nine-argument
 * form, which returns null. Set fills the title and passes everything else to an eight-argument
 * Set overload that takes no title.
 */
using UnityEngine;
using System;

public class SimpleTitleDialog : SimpleDialog
{
	//============================================================
	//============================================================
	//#serializedField
	//============================================================
	//============================================================
	[SerializeField]
	private UILabel m_LabelTitle;

	/// <summary>
	/// The lifecycle overrides only call the base implementations.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
	}

	// Use this for initialization
	protected override void Start ()
	{
		base.Start();
	}

	// Update is called once per frame
	protected override void Update ()
	{
		base.Update();
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy();
	}

	/// <summary>
	/// Shortest form: no callbacks, default OK text and no options.
	/// </summary>
	public static GameObject Open(
		string			title,
		string			message,
		string			layer
	)
	{
		return Open(title,message,layer,null);
	}

	public static GameObject Open(
		string			title,
		string			message,
		string			layer,
		Action			openedDelegate
	)
	{
		return Open(title,message,layer,openedDelegate,null);
	}

	/// <summary>
	/// Adds the closed callback; the close and OK button callbacks and the OK text stay null.
	/// </summary>
	public static GameObject Open(
		string			title,
		string			message,
		string			layer,
		Action			openedDelegate,
		Action			closedDelegate
	)
	{
		return Open(title,message,layer,openedDelegate,closedDelegate,null);
	}

	public static GameObject Open(
		string			title,
		string			message,
		string			layer,
		Action			openedDelegate,
		Action			closedDelegate,
		Action			closeButtonDelegate
	)
	{
		return Open(title,message,layer,openedDelegate,closedDelegate,closeButtonDelegate,null);
	}

	public static GameObject Open(
		string			title,
		string			message,
		string			layer,
		Action			openedDelegate,
		Action			closedDelegate,
		Action			closeButtonDelegate,
		Action			okButtonDelegate
	)
	{
		return Open(title,message,layer,openedDelegate,closedDelegate,closeButtonDelegate,okButtonDelegate,null);
	}

	public static GameObject Open(
		string			title,
		string			message,
		string			layer,
		Action			openedDelegate,
		Action			closedDelegate,
		Action			closeButtonDelegate,
		Action			okButtonDelegate,
		string			okText
	)
	{
		return Open(title,message,layer,openedDelegate,closedDelegate,closeButtonDelegate,okButtonDelegate,okText,Option.None);
	}

	public static GameObject Open(
		string			title,
		string			message,
		string			layer,
		Action			openedDelegate,
		Action			closedDelegate,
		Action			closeButtonDelegate,
		Action			okButtonDelegate,
		string			okText,
		Option			opt
	)
	{
		// Every shorter overload ends here and so also returns null.
		return null;
	}

	protected void Set(
		string			title,
		string			message,
		Action			openedDelegate,
		Action			closedDelegate,
		Action			closeButtonDelegate,
		Action			okButtonDelegate,
		string			okText,
		Option			opt,
		string			layer
	)
	{
		// Message, callbacks, OK text, option and layer are applied before the title is written.
		Set(message,openedDelegate,closedDelegate,closeButtonDelegate,okButtonDelegate,okText,opt,layer);
		if (title != null)
		{
			// A null title falls back to the localized OTHER_BUTTON_CONFIRMATION string, while an
			// empty string is used as given.
			m_LabelTitle.text = title;
		}
		else
		{
			m_LabelTitle.text = Localization.Get("OTHER_BUTTON_CONFIRMATION");
		}
	}
}
