/*
 * Fills a popup's scroll list with gacha entries once its opening animation stops, and forwards
 * presses to caller callbacks. InitTicketWindow packs the setup into an action. The
 * ExecOnWindowAnimEnd coroutine runs that action after polling the Animation each frame, then sets
 * isClosePermission. Rows are bound lazily through the scroll panel's replace delegate, and a long
 * press opens an additive scene for the entry. The cancel callback runs from OnDestroy unless
 * ClearCancelAction removed it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GashaMenuTicketWindow : SimpleOKWindow
{
	[SerializeField]
	private NGUIScrollPanel m_scroll;

	[SerializeField]
	private Animation m_win_anim;

	private List<SSvGachaList> m_total_list;

	private Action<SSvGachaList> m_on_gasha_exec;

	private Action m_on_window_cancel;

	private Action on_anim_finish;

	protected override void Start()
	{
		Init();
	}

	protected override void Awake()
	{
	}

	protected override void Update()
	{
	}

	protected override void OnDestroy()
	{
		if (m_on_window_cancel != null)
		{
			m_on_window_cancel();
			m_on_window_cancel = null;
		}
	}

	public void InitTicketWindow(List<SSvGachaList> total_list, Action<SSvGachaList> on_gasha_exec, Action on_window_cancel, GashaMenuPanel.GashaGroupData groupData)
	{
		if (total_list != null)
		{
			on_anim_finish = delegate
			{
				// Sorts the caller's list in place; subtracting pri2 values puts lower values
				// first, e.g. 3 against 7 gives -4, so 3 comes first.
				total_list.Sort((SSvGachaList x, SSvGachaList y) => x.pri2 - y.pri2);
				m_total_list = total_list;
				m_on_gasha_exec = on_gasha_exec;
				m_on_window_cancel = on_window_cancel;
				m_scroll.ReplaceDelegate = delegate(int prev, int next, GameObject go)
				{
					if (m_total_list != null)
					{
						GashaMenuTicketItem component = go.GetComponent<GashaMenuTicketItem>();
						// Skips any row whose index falls past the end of the list.
						if (component != null && next < m_total_list.Count)
						{
							component.Init(m_total_list[next], OnTicketBtnPressed, groupData, OnTicketBtnLongPressed);
						}
					}
				};
				m_scroll.ClearItem();
				m_scroll.StartLoad(m_total_list.Count);
			};
			StartCoroutine("ExecOnWindowAnimEnd", on_anim_finish);
		}
		else
		{
			// A null list closes the window at once, without waiting for the animation.
			OnClosePressed(null);
		}
	}

	public void ClearCancelAction()
	{
		m_on_window_cancel = null;
	}

	private void OnTicketBtnPressed(SSvGachaList gasha_data)
	{
		if (m_on_gasha_exec != null)
		{
			m_on_gasha_exec(gasha_data);
		}
	}

	private void OnTicketBtnLongPressed(SSvGachaList gasha_data)
	{
		LimitItemMain.CreateAdditiveScene(gasha_data.g1_id, null);
	}

	private IEnumerator ExecOnWindowAnimEnd(Action function)
	{
		if (m_win_anim != null)
		{
			while (m_win_anim.isPlaying)
			{
				yield return null;
			}
		}
		if (function != null)
		{
			function();
		}
		isClosePermission = true;
	}
}
