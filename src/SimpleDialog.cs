using System;
using UnityEngine;

/// <summary>
/// Dialog with a message and one OK button; Open makes it from a prefab, sets it and opens it.
/// </summary>
public class SimpleDialog : DialogBase
{
	[SerializeField]
	protected UIEventListener m_BtnOK;

	[SerializeField]
	protected UILabel m_LabelOK;

	public Action m_OkButtonDelegate;

	protected override void Awake()
	{
		base.Awake();
		if (m_BtnOK != null)
		{
			m_BtnOK.onClick += OnClickOK;
		}
	}

	private void OnClickOK(GameObject go)
	{
		OnButton(m_OkButtonDelegate);
	}

	/// <summary>
	/// Makes the dialog from the prefab at path on the panel type's layer, sets it and opens it.
	/// </summary>
	public static GameObject Open(string path, PanelType type, string message, Action openedDelegate = null, Action closedDelegate = null, Action closeButtonDelegate = null, Action okButtonDelegate = null, string okText = "", Option opt = Option.None)
	{
		GameObject go = UIManager.Instantiate(type, ResourceLoader.Load(path));
		if (go == null)
		{
			return null;
		}
		SimpleDialog dialog = go.GetComponent<SimpleDialog>();
		if (dialog != null)
		{
			dialog.Set(message, openedDelegate, closedDelegate, closeButtonDelegate, okButtonDelegate, okText, opt, null);
			dialog.Open();
		}
		return go;
	}

	/// <summary>
	/// Sets the message, the callbacks and the OK label; an empty okText keeps the prefab's label.
	/// </summary>
	protected void Set(string message, Action openedDelegate, Action closedDelegate, Action closeButtonDelegate, Action okButtonDelegate, string okText, Option opt, string layer)
	{
		Set(message, openedDelegate, closedDelegate, closeButtonDelegate, opt);
		m_OkButtonDelegate = okButtonDelegate;
		if (m_LabelOK != null && !string.IsNullOrEmpty(okText))
		{
			m_LabelOK.text = okText;
		}
	}
}
