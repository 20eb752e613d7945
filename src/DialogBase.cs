using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the simple and confirm dialogs: Open pushes the dialog on the back stack and calls
/// m_OpenedDelegate on the next frame; Close runs OnClose, pops it, calls m_ClosedDelegate and
/// removes the dialog. The close button and the back key call m_CloseButtonDelegate and close,
/// unless the dialog is Locked; Locked leaves the other buttons working.
/// </summary>
public class DialogBase : MonoBehaviour
{
	public enum Option
	{
		None
	}

	[SerializeField]
	protected UILabel m_LabelMessage;

	[SerializeField]
	protected UIEventListener m_BtnClose;

	public Action m_OpenedDelegate;

	public Action m_ClosedDelegate;

	public Action m_CloseButtonDelegate;

	protected Option m_Option = Option.None;

	private bool isOpening;

	private bool isClosing;

	/// <summary>
	/// While locked, the close button and the back key do nothing.
	/// </summary>
	public bool Locked;

	protected virtual void Awake()
	{
		if (m_BtnClose != null)
		{
			m_BtnClose.onClick += OnClickClose;
		}
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnDestroy()
	{
		StaticManager.Pop(gameObject);
	}

	/// <summary>
	/// Sets the message, the callbacks and the option; an empty message keeps the prefab's text.
	/// </summary>
	protected void Set(string message, Action openedDelegate, Action closedDelegate, Action closeButtonDelegate, Option opt)
	{
		if (m_LabelMessage != null && !string.IsNullOrEmpty(message))
		{
			m_LabelMessage.text = message;
		}
		m_OpenedDelegate = openedDelegate;
		m_ClosedDelegate = closedDelegate;
		m_CloseButtonDelegate = closeButtonDelegate;
		m_Option = opt;
	}

	public void Open()
	{
		isClosing = false;
		isOpening = true;
		StaticManager.Push(gameObject);
		StopAllCoroutines();
		StartCoroutine(OpenRoutine());
	}

	private IEnumerator OpenRoutine()
	{
		yield return null;
		isOpening = false;
		if (m_OpenedDelegate != null)
		{
			m_OpenedDelegate();
		}
	}

	/// <summary>
	/// Closes the dialog once: OnClose, then m_ClosedDelegate, then the dialog is removed.
	/// </summary>
	public void Close()
	{
		if (isClosing)
		{
			return;
		}
		isClosing = true;
		isOpening = false;
		StopAllCoroutines();
		OnClose();
		StaticManager.Pop(gameObject);
		if (m_ClosedDelegate != null)
		{
			m_ClosedDelegate();
		}
		UIManager.RemoveUIObject(gameObject);
	}

	/// <summary>
	/// Called when closing starts.
	/// </summary>
	protected virtual void OnClose()
	{
	}

	/// <summary>
	/// Runs a button's callback and closes the dialog, unless it is opening or closing.
	/// </summary>
	protected void OnButton(Action buttonDelegate)
	{
		if (isOpening || isClosing)
		{
			return;
		}
		if (buttonDelegate != null)
		{
			buttonDelegate();
		}
		Close();
	}

	private void OnClickClose(GameObject go)
	{
		if (Locked)
		{
			return;
		}
		OnButton(m_CloseButtonDelegate);
	}

	private void SendMessageBack()
	{
		if (Locked)
		{
			return;
		}
		OnButton(m_CloseButtonDelegate);
	}
}
