using System;
using UnityEngine;

/// <summary>
/// Dialog with a message and OK and cancel buttons; Open makes it from a prefab, sets it and opens
/// it. Each button runs its callback and closes the dialog.
/// </summary>
public class ConfirmDialog : DialogBase
{
	/// <summary>
	/// Prefab of the plain confirm dialog, used by the Open overload that takes a group name.
	/// </summary>
	private const string DefaultPrefabPath = "Assets/Resources/Prefabs/System/confirm_dialog.prefab";

	[SerializeField]
	protected UIEventListener m_BtnOK;

	[SerializeField]
	protected UIEventListener m_BtnCancel;

	[SerializeField]
	protected UILabel m_LabelOK;

	[SerializeField]
	protected UILabel m_LabelCancel;

	public Action m_OkButtonDelegate;

	public Action m_CancelButtonDelegate;

	protected override void Awake()
	{
		base.Awake();
		if (m_BtnOK != null)
		{
			m_BtnOK.onClick += OnClickOK;
		}
		if (m_BtnCancel != null)
		{
			m_BtnCancel.onClick += OnClickCancel;
		}
	}

	private void OnClickOK(GameObject go)
	{
		OnButton(m_OkButtonDelegate);
	}

	private void OnClickCancel(GameObject go)
	{
		OnButton(m_CancelButtonDelegate);
	}

	/// <summary>
	/// Makes the dialog from the prefab at path on the panel type's layer, sets it and opens it.
	/// </summary>
	public static GameObject Open(string path, PanelType type, string message, Action openedDelegate = null, Action closedDelegate = null, Action closeButtonDelegate = null, Action okButtonDelegate = null, Action cancelButtonDelegate = null, string okText = "", string cancelText = "", Option opt = Option.None)
	{
		return Setup(UIManager.Instantiate(type, ResourceLoader.Load(path)), message, openedDelegate, closedDelegate, closeButtonDelegate, okButtonDelegate, cancelButtonDelegate, okText, cancelText, opt);
	}

	/// <summary>
	/// Makes the plain confirm dialog in the UI group named by layer, sets it and opens it.
	/// </summary>
	public static GameObject Open(string message, string layer, Action openedDelegate = null, Action closedDelegate = null, Action closeButtonDelegate = null, Action okButtonDelegate = null, Action cancelButtonDelegate = null, string okText = "", string cancelText = "", Option opt = Option.None)
	{
		return Setup(UIManager.InstantiateDialog(DefaultPrefabPath, layer), message, openedDelegate, closedDelegate, closeButtonDelegate, okButtonDelegate, cancelButtonDelegate, okText, cancelText, opt);
	}

	private static GameObject Setup(GameObject go, string message, Action openedDelegate, Action closedDelegate, Action closeButtonDelegate, Action okButtonDelegate, Action cancelButtonDelegate, string okText, string cancelText, Option opt)
	{
		if (go == null)
		{
			return null;
		}
		ConfirmDialog dialog = go.GetComponent<ConfirmDialog>();
		if (dialog != null)
		{
			dialog.Set(message, openedDelegate, closedDelegate, closeButtonDelegate, opt);
			dialog.m_OkButtonDelegate = okButtonDelegate;
			dialog.m_CancelButtonDelegate = cancelButtonDelegate;
			if (dialog.m_LabelOK != null && !string.IsNullOrEmpty(okText))
			{
				dialog.m_LabelOK.text = okText;
			}
			if (dialog.m_LabelCancel != null && !string.IsNullOrEmpty(cancelText))
			{
				dialog.m_LabelCancel.text = cancelText;
			}
			dialog.Open();
		}
		return go;
	}
}
