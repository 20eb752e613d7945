using UnityEngine;

/// <summary>
/// Attaching this script to a panel will make it possible to center scroll view on one of its children,
/// as if each child was a page within a paginated scroll view. If the panel has a scroll bar,
/// it will be adjusted to reflect the currently centered object.
/// </summary>

public class FlexibleCenterOnChild : MonoBehaviour
{
	/// <summary>
	/// Spring strength passed to SpringPanel.Begin when snapping; higher values snap faster.
	/// </summary>
	[SerializeField] float strength = 8f;
	[SerializeField] Vector3 stopOffset = Vector3.zero;
	/// <summary>
	/// Minimum distance from the last centred child before a drag counts as moving on; values below
	/// 0.01 act as 0.01.
	/// </summary>
	[SerializeField] float limit = 0;

	UIScrollView dragPanel;
	GameObject centeredObject;

	public SpringPanel.OnFinished onFinished;
	public SpringPanel.OnUpdate onUpdate;

	/// <summary>
	/// Currently center object
	/// </summary>

	public GameObject CenteredObject { get { return centeredObject; } set { centeredObject = value; } }

	public float Strength { get { return strength; } set { strength = value; } }

	public Vector3 StopOffset { get { return stopOffset; } }

	/// <summary>
	/// Snaps to a child every time the component is enabled.
	/// </summary>
	void OnEnable() { Recenter(null); }

	/// <summary>
	/// コンテンツを「１つ前」にスクロールさせる
	/// </summary>
	public void MovePrev()
	{
		// 中央のコンテンツを取得して、１つ前のコンテンツを探してスナップさせる
		if( CenteredObject != null )
		{
			// 中央のコンテンツのIDを取得
			int contentId = int.Parse( CenteredObject.name );
			// 子からIDがひとつ前のコンテンツを探す
			for( int i = 0; i < transform.childCount; i++ )
			{
				Transform child = transform.GetChild( i );
				// Child names must parse as integers or int.Parse throws; ids that are one apart
				// mark neighbouring pages.
				if( int.Parse( child.gameObject.name ) == contentId - 1 )
				{
					// Does not stop at the first match, so if several children share an id the
					// last one found is centred.
					Recenter( child );
				}
			}
		}
	}

	/// <summary>
	/// コンテンツを「１つ先」にスクロールさせる
	/// </summary>
	public void MoveNext()
	{
		// 中央のコンテンツを取得して、１つ先のコンテンツを探してスナップさせる
		if (CenteredObject != null)
		{
			// 中央のコンテンツのIDを取得
			int contentId = int.Parse(CenteredObject.name);
			// 子からIDがひとつ先のコンテンツを探す
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				if (int.Parse(child.gameObject.name) == contentId + 1)
				{
					Recenter(child);
				}
			}
		}
	}

	public void Recenter( Transform closest = null )
	{
		if( dragPanel == null )
		{
			// The scroll view is looked up once and its drag callbacks are hooked up here; without
			// one the component disables itself.
			dragPanel = NGUITools.FindInParents<UIScrollView>(gameObject);

			if (dragPanel == null)
			{
				enabled = false;
				return;
			}

			// Automatically update the listeners
			dragPanel.onDragUpdate = delegate(Vector3 offset) {
				if (onUpdate != null) onUpdate(offset);
			};
			dragPanel.onDragFinished = OnDragFinished;

			NGUIScrollPanel scrollPanel = dragPanel.GetComponent<NGUIScrollPanel>();
			if( scrollPanel != null )
			{
				scrollPanel.OnDragFinished = OnDragFinished;
			}

			if (dragPanel.horizontalScrollBar != null)
				dragPanel.horizontalScrollBar.onDragFinished = OnDragFinished;

			if (dragPanel.verticalScrollBar != null)
				dragPanel.verticalScrollBar.onDragFinished = OnDragFinished;
		}

		if (dragPanel.panel == null)
			return;

		// If there is no interia involved, uncenter the object
		if (dragPanel.currentMomentum == Vector3.zero &&
			centeredObject != null && closest == null) closest = centeredObject.transform;

		// Center the object
		Vector2 co = dragPanel.panel.clipOffset;
		Transform pt = dragPanel.panel.cachedTransform;
		Vector3 cp = pt.localPosition;
		cp.x += co.x;
		cp.y += co.y;
		// cp becomes the world position of the panel's visible centre, found from its local
		// position plus its clip offset.
		cp = pt.parent.TransformPoint(cp);

		// Spring back into place
		Vector3 gotoLocalPosition = cp - dragPanel.currentMomentum * (dragPanel.momentumAmount * 0.1f);

		// Momentum is cleared so the scroll view does not keep drifting while the spring moves it.
		dragPanel.currentMomentum = Vector3.zero;

		if (closest == null)
		{
			Vector3 ccPositionOffset = Vector3.zero;
			
			//If there is last central object and we have reached speed to keep moving in the same direction
			var applyLastOffset = false;
			if (centeredObject != null)
			{
				var offsetDirection = gotoLocalPosition - centeredObject.transform.position;
				// If the panel has moved far enough from the last centred child, the search below
				// prefers a child in the direction of that movement.
				var needToApplyOffset = offsetDirection.magnitude > Mathf.Max(limit, 0.01f);
				if (needToApplyOffset)
				{
					ccPositionOffset = offsetDirection.normalized;
					applyLastOffset = true;
				}
			}

			//This two variable is for computing, closes angle between direction from temp to next page matches to the direction from
			//lastCentralPosition to the next page
			float closestDot = float.MaxValue;
			float closestAngle = float.MaxValue;

			Transform trans = transform;
			Transform closestForDot = null;
			Transform closestForAngle = null;
			
			for (int i = 0; i < trans.childCount; ++i)
			{
				Transform child = trans.GetChild(i);
				Vector3 direction = child.position - gotoLocalPosition;

				// Despite the name, this holds the squared distance, so the nearest child wins.
				float angleBetweenDirections = Vector3.SqrMagnitude(direction);
				if(angleBetweenDirections < closestAngle)
				{
					closestAngle = angleBetweenDirections;
					closestForAngle = child;
				}

				if (applyLastOffset)
				{
					float cDot = Vector3.Dot(ccPositionOffset, direction);
					
					// Only children ahead in the direction of movement count; among them, the one
					// with the smallest projection onto that direction wins.
					if(cDot > 0)
					{
						angleBetweenDirections = cDot*cDot;
						
						if (angleBetweenDirections < closestDot)
						{
							closestDot = angleBetweenDirections;
							closestForDot = child;
						}
					}
				}
			}

			// A child ahead in the direction of movement is preferred; otherwise the nearest child
			// overall is used.
			closest = closestForDot != null ? closestForDot : closestForAngle;
		}

		if (closest != null)
		{
			centeredObject = closest.gameObject;

			Vector3 offset = pt.InverseTransformPoint(closest.position) + stopOffset;
			Vector3 loc = pt.InverseTransformPoint(cp);
			Vector3 vector = offset - loc;

			// Constrain on drag
			if (dragPanel.movement == UIScrollView.Movement.Vertical)
			{
				vector.x = 0f;
			}
			if (dragPanel.movement == UIScrollView.Movement.Horizontal)
			{
				vector.y = 0f;
			}

			SpringPanel sp = SpringPanel.Begin(dragPanel.gameObject, pt.localPosition - vector, strength);
			sp.onFinished = onFinished;
			sp.onUpdate = onUpdate;
		}
		else
		{
			// With no children, nothing is centred.
			centeredObject = null;
		}
	}

	void OnDragFinished()
	{
		if (enabled) Recenter(null);
	}
}
