using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives a panel open or closed by changing one dimension of its UIWidget each frame; the step
/// runs from Update through a Procedure, so only one animation is live at a time and a new Open or
/// Close replaces the running one.
/// </summary>
public class NGUIWidgetScale : MonoBehaviour 
{
	// The minimum size of the area
	[SerializeField] private int minSize;
	// The maximum size of the area
	[SerializeField] private int maxSize;

	// The direction you want to open
	[SerializeField] ScaletType scaleType;

	// Instance of NGUIWidget
	UIWidget widget;

	// Current existence size
	float currentSize;

	// Current existence position
	Vector3 currentPosition;

	// The initial position
	Vector3 startPosition;

	// Process of executing in Update function
	Procedure pro = new Procedure();

	// The type presenting the direction to open
	public enum ScaletType
	{
		HEIGHT,		// It opens in a vertical direction(Up, Down)
		WIDTH,		// It opens in a horizontal direction(Left, Right)
	}

	// The type presented the origin as opening
	public enum OpenType
	{
		UP_OR_RIGHT,
		CENTER,
		DOWN_OR_LEFT,
	}

	/// <summary>
	/// The position cached here is the origin for every later offset, so the widget must be placed
	/// at its closed position before Start runs.
	/// </summary>
	void Start () 
	{
		// Initialize information
		widget = GetComponent<UIWidget>();

		// Cache the initial position
		startPosition = transform.localPosition;
		currentPosition = startPosition;
	}
	
	/// <summary>
	/// Advances whatever step Open or Close installed; when none is set, nothing moves.
	/// </summary>
	void Update ()
	{
		// Process
		pro.Execute();
	}

	/// <summary>
	/// Dropping the step keeps the closure from touching the widget or transform after the object
	/// is gone.
	/// </summary>
	void OnDestroy()
	{
		// Discard the process
		pro.Func = null;
	}


	// Open
	public void Open(OpenType openType = OpenType.CENTER, int openSpeed = 600, Action finished = null)
	{
		// Current value is set to minimum value
		if(scaleType == ScaletType.HEIGHT)
		{
			currentSize = Mathf.Max(minSize, widget.height);
		}
		else 
		{
			currentSize = Mathf.Max(minSize, widget.width);
		}
		// This overwrites the clamp above, so opening always starts from minSize whatever the
		// current size is.
		currentSize = minSize;

		// If the value match there is no point in doing
		if(maxSize == currentSize)
		{
			// With minSize equal to maxSize there is nothing to animate, and finished is never
			// called on this path.
			return;
		}

		// Process of enlarging size
		pro.Func = ()=>
		{
			// Size Clamp
			currentSize = Mathf.Max(minSize, currentSize);
			// Clamping before the end check means the last frame draws exactly maxSize; at speed
			// 600 and 0.02 s a frame, size grows 12 units per frame.
			currentSize = Mathf.Min(maxSize, currentSize);

			// Discard the process because is the maximum size reached
			if(currentSize >= maxSize)
			{
				// The step is cleared before finished runs, so finished may start another Open or
				// Close without it being wiped; this frame still applies the final size.
				pro.Func = null;

				// If there is finished processing
				if(finished != null)
				{
					finished();
				}
			}

			switch(scaleType)
			{
			// Vertical direction
			case ScaletType.HEIGHT:
				widget.SetDimensions(widget.width, (int)currentSize);

				// Height direction open origin setting
				if(openType == OpenType.CENTER)
				{
					// Moving up by half the growth keeps the centre fixed on the cached start.
					// Example: minSize 100, currentSize 300 gives an offset of +100.
					currentPosition.y = startPosition.y + ((currentSize - minSize) * 0.5f);
				}
				else if(openType == OpenType.DOWN_OR_LEFT)
				{
					currentPosition.y = startPosition.y - ((currentSize - minSize) * 0.5f);
				}

				// Apply location 
				transform.localPosition = currentPosition;
				break;

			// horizontal direction
			case ScaletType.WIDTH:
				// Width changes do not move the transform, so the widget's own pivot decides which
				// side grows.
				widget.SetDimensions((int)currentSize, widget.height);
				break;
			}

			// Volume of increase
			currentSize += Time.deltaTime * openSpeed;
		};
	}

	// close
	public void Close(OpenType closeType = OpenType.CENTER, int closeSpeed = 600, Action finished = null)
	{
		// The initial value is set to maximum value
		if(scaleType == ScaletType.HEIGHT)
		{
			// Closing starts from the current size capped at maxSize, so a half-open panel shrinks
			// from where it stands.
			currentSize = Mathf.Min(maxSize, widget.height);
		}
		else 
		{
			currentSize = Mathf.Min(maxSize, widget.width);
		}
		
		// If the value match there is no point in doing
		if(minSize == currentSize)
		{
			// Already at minSize, so nothing runs and finished is not called.
			return;
		}
		
		// Process of shrinking size
		pro.Func = ()=>
		{
			// Size Clamp
			currentSize = Mathf.Max(minSize, currentSize);
			currentSize = Mathf.Min(maxSize, currentSize);

			// Discard the process, and end it
			if(currentSize <= minSize)
			{
				// Cleared before finished so the callback can install a new step.
				pro.Func = null;

				// If there is the finished processing
				if(finished != null)
				{
					finished();
				}
			}

			// Change the size and position
			switch(scaleType)
			{
				// Vertical direction
			case ScaletType.HEIGHT:
				widget.SetDimensions(widget.width, (int)currentSize);

				// Height direction close origin setting
				if(closeType == OpenType.CENTER)
				{
					currentPosition.y = startPosition.y + ((currentSize - minSize) * 0.5f);
				}
				else if(closeType == OpenType.DOWN_OR_LEFT)
				{
					currentPosition.y = startPosition.y - ((currentSize - minSize) * 0.5f);
				}

				// Apply location
				transform.localPosition = currentPosition;
				break;
				
				// horizontal direction
			case ScaletType.WIDTH:
				// Width changes do not move the transform, so the widget's own pivot decides which
				// side shrinks.
				widget.SetDimensions((int)currentSize, widget.height);
				break;
			}
			
			// Volume of decrease
			currentSize -= Time.deltaTime * closeSpeed;
		};
	}
}
