/*
 * Turns NGUI press and drag events into short-press and long-press callbacks. A press starts a
 * coroutine that, after 0.3 seconds, clears the short-press flag and fires onLongPress. Releasing
 * or dragging before then stops the coroutine. On release, onShortPress fires only if neither a
 * drag nor the timer has cleared the flag.
 */
using System.Collections;

using UnityEngine;

/// <summary>
/// LongPress を検知します。
/// </summary>
public class LongPressListener : MonoBehaviour
{
	private const float longPressTime = 0.3f;

	public delegate void LongPressDelegate(GameObject go);

	public delegate void ShortPressDelegate(GameObject go);

	public LongPressDelegate onLongPress;

	public ShortPressDelegate onShortPress;

	private bool isPressing;

	private bool isShortPress;

	private void Start()
	{
		UIEventListener listener = UIEventListener.Get(gameObject);
		listener.onPress += OnPressEvent;
		listener.onDrag += OnDragEvent;
	}

	private void OnPressEvent(GameObject go, bool isPress) // ※ iOS 上で OnClick 後 OnPress(false) が呼ばれない
	{
		if (isPress)
		{
			// isPressing is set as soon as the coroutine starts, so a repeated press while the
			// object is already held does not restart the timer.
			if (!isPressing)
			{
				isShortPress = true;
				StartCoroutine("DetectLongPress");
			}
		}
		else
		{
			isPressing = false;
			CancelLongPress();

			if (isShortPress && onShortPress != null)//短押し
			{
				onShortPress(gameObject);
			}
		}
	}

	private void OnDragEvent(GameObject go, Vector2 delta)
	{
		// ドラッグされたら ShortPress ではない
		isShortPress = false;
		CancelLongPress();
	}

	private IEnumerator DetectLongPress()
	{
		isPressing = true;

		yield return new WaitForSeconds(longPressTime);

		isShortPress = false;

		if (onLongPress != null)
		{
			onLongPress(this.gameObject);
		}
	}

	private void CancelLongPress()
	{
		StopCoroutine("DetectLongPress");
	}
}
