using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the recycling scroll list (NGUIScrollPanel): it holds the list's settings and state,
/// runs the list's current step (m_Proc) each frame, and keeps the scroll bar and the start/end
/// signs in step with the scroll position. Items are children of the grid, named by their
/// zero-padded index; ReplaceDelegate fills an item when it is made or moved to another index.
/// </summary>
public abstract class NGUIScrollBase : MonoBehaviour
{
	/// <summary>
	/// Which ends of the scroll range the list stands at.
	/// </summary>
	[Flags]
	public enum ScrollEdge
	{
		None = 0,
		Start = 1,
		End = 2
	}

	[SerializeField]
	protected UIGrid m_Grid;

	[SerializeField]
	protected UIScrollBar m_ScrollBar;

	/// <summary>
	/// Item made for each index; when null, m_ItemPath is loaded instead.
	/// </summary>
	[SerializeField]
	protected GameObject m_ItemPrefab;

	[SerializeField]
	protected string m_ItemPath = string.Empty;

	/// <summary>
	/// With background loading, one item is made per frame instead of all at once.
	/// </summary>
	[SerializeField]
	protected bool m_BackgroundLoad;

	/// <summary>
	/// Spare items kept on each side of the visible ones.
	/// </summary>
	[SerializeField]
	protected int m_ScrollInAidItemNum = 1;

	/// <summary>
	/// Scroll step per item; 0 uses the grid's cell size.
	/// </summary>
	[SerializeField]
	protected float m_ScrollItemSize;

	/// <summary>
	/// Shown while the list can scroll back toward its start / on toward its end.
	/// </summary>
	[SerializeField]
	protected GameObject m_SignStart;

	[SerializeField]
	protected GameObject m_SignEnd;

	protected Transform m_ParentTransform;

	protected Procedure m_Proc = new Procedure();

	/// <summary>
	/// Called with the item's previous index, its new index and the item.
	/// </summary>
	protected Action<int, int, GameObject> m_ReplaceDelegate;

	/// <summary>
	/// Called once all the items of a load have been made.
	/// </summary>
	public Action onLoadedItem;

	protected bool m_Started;

	protected int m_ItemNum;

	protected int m_ScrollInItemNum;

	protected int m_ScrollInItemMax;

	protected int m_ScrollItemNum;

	protected bool m_ScrollForce;

	protected float m_ItemSize;

	protected float m_ItemSizeDelta;

	protected float m_InitialPosition;

	protected float m_PrevPosition;

	protected float m_Position;

	protected float m_ClipRange;

	protected float m_ClipRangeLimit;

	protected float m_ScrollStart;

	protected float m_ScrollEnd;

	protected float m_ScrollStartFirst;

	protected float m_ScrollStartLast;

	protected int m_StartIndex;

	protected int m_EndOfIndex;

	protected int m_LoadIndex;

	protected bool m_StartScrollbar;

	protected ScrollEdge m_Edge = ScrollEdge.None;

	public UIGrid Grid
	{
		get { return m_Grid; }
	}

	public UIScrollBar ScrollBar
	{
		get { return m_ScrollBar; }
	}

	public Transform ParentTransform
	{
		get { return m_ParentTransform; }
	}

	public GameObject ItemPrefab
	{
		get { return m_ItemPrefab; }
		set { m_ItemPrefab = value; }
	}

	public Action<int, int, GameObject> ReplaceDelegate
	{
		get { return m_ReplaceDelegate; }
		set { m_ReplaceDelegate = value; }
	}

	public float ScrollItemSize
	{
		get { return m_ScrollItemSize; }
		set { m_ScrollItemSize = value; }
	}

	public int ScrollInAidItemNum
	{
		get { return m_ScrollInAidItemNum; }
		set { m_ScrollInAidItemNum = value; }
	}

	public int ItemNum
	{
		get { return m_ItemNum; }
	}

	/// <summary>
	/// True when there are more items than the view shows, or scrolling was forced.
	/// </summary>
	public bool IsEnableScroll
	{
		get { return m_ScrollForce || m_ItemNum > m_ScrollInItemNum; }
	}

	public abstract bool IsScroll { get; set; }

	/// <summary>
	/// The items now made, in the order of the grid's children.
	/// </summary>
	public List<Transform> GetItems()
	{
		List<Transform> items = new List<Transform>();
		if (m_ParentTransform != null)
		{
			for (int i = 0; i < m_ParentTransform.childCount; i++)
			{
				items.Add(m_ParentTransform.GetChild(i));
			}
		}
		return items;
	}

	protected virtual void Awake()
	{
		m_ParentTransform = (m_Grid != null) ? m_Grid.transform : transform;
	}

	protected virtual void Start()
	{
		m_Started = true;
	}

	protected virtual void Update()
	{
		if (m_Proc != null)
		{
			m_Proc.Execute();
		}
		if (m_StartScrollbar)
		{
			UpdateScrollbar();
			UpdateScrollSign();
		}
	}

	protected virtual void OnDestroy()
	{
		m_Proc = null;
		m_ReplaceDelegate = null;
		onLoadedItem = null;
	}

	/// <summary>
	/// Called before and after the list moves the scroll bar itself, so that the move is not taken
	/// for the player's.
	/// </summary>
	protected virtual void PreScrollBarChange()
	{
	}

	protected virtual void PostScrollBarChange()
	{
	}

	protected void InitScrollbar()
	{
		m_StartScrollbar = true;
		UpdateScrollbar();
	}

	/// <summary>
	/// Sets the scroll bar to the list's position between the start and the end of its range.
	/// </summary>
	protected void UpdateScrollbar()
	{
		if (m_ScrollBar == null)
		{
			return;
		}
		float range = m_ScrollEnd - m_ScrollStart;
		float value = (range != 0f) ? Mathf.Clamp01((m_Position - m_ScrollStart) / range) : 0f;
		PreScrollBarChange();
		m_ScrollBar.value = value;
		PostScrollBarChange();
	}

	protected void InitScrollSign()
	{
		m_Edge = ScrollEdge.Start;
		if (m_ScrollEnd == m_ScrollStart)
		{
			m_Edge |= ScrollEdge.End;
		}
		UpdateScrollSign();
	}

	/// <summary>
	/// Shows each sign unless the list stands at its end of the range.
	/// </summary>
	protected void UpdateScrollSign()
	{
		if (m_SignStart != null)
		{
			m_SignStart.SetActive((m_Edge & ScrollEdge.Start) == 0);
		}
		if (m_SignEnd != null)
		{
			m_SignEnd.SetActive((m_Edge & ScrollEdge.End) == 0);
		}
	}
}
