using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Frame of a pop-up window: Open plays the window's animation forward and calls OpenedDelegate
/// when it ends, Close plays it backward, calls CloseStart at its start and ClosedDelegate at its
/// end. The frame's close button and the back key close the window unless it is Locked, opening or
/// closing; the close button calls CloseButtonDelegate first. A window whose caller has neither
/// opened nor closed it by its first frame (one created for its first show) opens itself then.
/// </summary>
public class WindowBase : MonoBehaviour
{
	/// <summary>
	/// Animation of the window; m_AnimationName is the clip played forward to open and backward
	/// to close.
	/// </summary>
	[SerializeField]
	protected Animation m_Anim;

	[SerializeField]
	protected string m_AnimationName = string.Empty;

	/// <summary>
	/// The frame's close button.
	/// </summary>
	[SerializeField]
	protected UIEventListener m_BtnClose;

	/// <summary>
	/// Called once the opening animation has ended.
	/// </summary>
	public Action<WindowBase> OpenedDelegate;

	/// <summary>
	/// Called once the closing animation has ended.
	/// </summary>
	public Action<WindowBase> ClosedDelegate;

	/// <summary>
	/// Called with the button when the frame's close button is pressed, before the window closes.
	/// </summary>
	public Action<GameObject> CloseButtonDelegate;

	/// <summary>
	/// Called when closing starts, before the closing animation.
	/// </summary>
	public Action CloseStart;

	/// <summary>
	/// When false, Close skips the closing animation.
	/// </summary>
	public bool ShowCloseAnim = true;

	private bool isOpening;

	private bool isClosing;

	private bool locked;

	private bool shown;

	/// <summary>
	/// While locked, the close button and the back key do nothing.
	/// </summary>
	public bool Locked
	{
		get { return locked; }
		set { locked = value; }
	}

	public bool IsOpening
	{
		get { return isOpening; }
	}

	public bool IsClosing
	{
		get { return isClosing; }
	}

	protected virtual void Awake()
	{
		if (m_BtnClose != null)
		{
			m_BtnClose.onClick += OnClickCloseButton;
		}
	}

	protected virtual void Start()
	{
		if (!shown)
		{
			Open();
		}
	}

	protected virtual void Update()
	{
	}

	protected virtual void OnDestroy()
	{
		StaticManager.Pop(gameObject);
	}

	/// <summary>
	/// Opens the window, playing se (NONE plays nothing); without anim the window counts as opened
	/// on the next frame.
	/// </summary>
	public void Open(SECommonDef se = SECommonDef.NONE, bool anim = true)
	{
		shown = true;
		isClosing = false;
		isOpening = true;
		SeManager.PlaySE(se);
		StaticManager.Push(gameObject);
		StopAllCoroutines();
		StartCoroutine(OpenRoutine(anim));
	}

	/// <summary>
	/// Closes the window, playing se (NONE plays nothing); without anim the window counts as closed
	/// at once, with it on the next frame at the earliest. A window already closing is left alone.
	/// </summary>
	public void Close(SECommonDef se = SECommonDef.NONE, bool anim = true)
	{
		if (isClosing)
		{
			return;
		}
		shown = true;
		isOpening = false;
		isClosing = true;
		SeManager.PlaySE(se);
		StaticManager.Pop(gameObject);
		StopAllCoroutines();
		if (CloseStart != null)
		{
			CloseStart();
		}
		if (anim && ShowCloseAnim)
		{
			PlayAnimation(false);
			StartCoroutine(CloseRoutine());
		}
		else
		{
			FinishClose();
		}
	}

	private IEnumerator OpenRoutine(bool anim)
	{
		if (anim && PlayAnimation(true))
		{
			while (m_Anim != null && m_Anim.IsPlaying(m_AnimationName))
			{
				yield return null;
			}
		}
		else
		{
			yield return null;
		}
		isOpening = false;
		if (OpenedDelegate != null)
		{
			OpenedDelegate(this);
		}
	}

	// A closing animation ends on a later frame at the earliest (a window with no clip too), so a
	// ClosedDelegate set right after Close is the one called.
	private IEnumerator CloseRoutine()
	{
		do
		{
			yield return null;
		}
		while (m_Anim != null && m_Anim.IsPlaying(m_AnimationName));
		FinishClose();
	}

	private void FinishClose()
	{
		isClosing = false;
		if (ClosedDelegate != null)
		{
			ClosedDelegate(this);
		}
	}

	/// <summary>
	/// Plays the window's clip forward or backward; false when the window has no such clip.
	/// </summary>
	private bool PlayAnimation(bool forward)
	{
		if (m_Anim == null || string.IsNullOrEmpty(m_AnimationName))
		{
			return false;
		}
		AnimationState state = m_Anim[m_AnimationName];
		if (state == null)
		{
			return false;
		}
		state.speed = forward ? 1f : -1f;
		state.time = forward ? 0f : state.length;
		m_Anim.Play(m_AnimationName);
		return true;
	}

	private void OnClickCloseButton(GameObject go)
	{
		if (locked || isOpening || isClosing)
		{
			return;
		}
		if (CloseButtonDelegate != null)
		{
			CloseButtonDelegate(go);
		}
		Close(SECommonDef.WINDOW_CLOSE, true);
	}

	/// <summary>
	/// The back key (StaticManager.Back) acts as the close button.
	/// </summary>
	private void SendMessageBack()
	{
		OnClickCloseButton(m_BtnClose != null ? m_BtnClose.gameObject : gameObject);
	}
}
