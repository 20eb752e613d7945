// Stand-in for NGUI's UIProgressBar: keeps a value from 0 to 1, fills its foreground sprite (when
// that is a Filled sprite) by it, and runs onChange each time the value changes and once on Start.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public delegate void OnDragFinished();

	public Transform thumb;
	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public OnDragFinished onDragFinished;

	[SerializeField]
	protected float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue != v)
			{
				mValue = v;
				ForceUpdate();
				EventDelegate.Execute(onChange);
			}
		}
	}

	/// The alpha of the bar's widgets.
	public float alpha
	{
		get
		{
			if (foregroundWidget != null) return foregroundWidget.alpha;
			if (backgroundWidget != null) return backgroundWidget.alpha;
			return 1f;
		}
		set
		{
			if (foregroundWidget != null) foregroundWidget.alpha = value;
			if (backgroundWidget != null) backgroundWidget.alpha = value;
			if (thumb != null)
			{
				UIWidget w = thumb.GetComponent<UIWidget>();
				if (w != null) w.alpha = value;
			}
		}
	}

	protected virtual void Start()
	{
		ForceUpdate();
		EventDelegate.Execute(onChange);
	}

	protected virtual void ForceUpdate()
	{
		UISprite sprite = foregroundWidget as UISprite;
		if (sprite != null && sprite.type == UISprite.Type.Filled) sprite.fillAmount = mValue;
	}
}
