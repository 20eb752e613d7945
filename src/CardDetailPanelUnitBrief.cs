/*
 * Slides a panel in and out through its ObjectGroupTransformer. WindowOut starts the move toward
 * default positions and sets a flag. Update then polls each frame until an object reports being at
 * default, deactivates the panel and fires windowOutAction.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class CardDetailPanelUnitBrief : MonoBehaviour
{

	public ObjectGroupTransformer m_menuObjs;
	/// <summary>
	/// Set only by WindowOut when m_menuObjs exists; cleared by WindowIn or once the panel turns
	/// off.
	/// </summary>
	private bool is_to_be_turned_off = false;
	public Action windowOutAction;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{

	}

	protected virtual void Update()
	{
		if (is_to_be_turned_off)
		{
			CheckTurnOffState();
		}
	}

	protected virtual void OnDestroy()
	{

	}

	public void Init()
	{

	}

	public void CheckTurnOffState()
	{
		if (m_menuObjs != null && m_menuObjs.IsAnyObjInDefault_cb())
		{
			gameObject.SetActive(false);
			is_to_be_turned_off = false;
			if (windowOutAction != null)
			{
				// The callback is dropped after one call, so each close needs it assigned again.
				windowOutAction();
				windowOutAction = null;
			}
		}
	}

	public void WindowSetPosOut()
	{
		if (m_menuObjs != null)
		{
			m_menuObjs.SetAllPosToDefault_cb();
		}
	}

	public void WindowSetPosIn()
	{
		if (m_menuObjs != null)
		{
			m_menuObjs.SetAllPosToTarget_cb();
		}
	}

	public void WindowSetPosInEx(List<ObjectTransformer> targets)
	{
		if (m_menuObjs != null)
		{
			foreach(var o in m_menuObjs.m_objs)
			{
				// Listed objects are snapped to their target position, as in WindowSetPosIn, but
				// only for those members.
				if( targets.Contains(o) ){
					o.SetPosToTarget_cb();
				}
			}
		}
	}

	public void WindowIn()
	{
		// Clearing the flag first stops a pending WindowOut from deactivating the panel mid-open;
		// positions snap to default so the move starts from there.
		is_to_be_turned_off = false;
		WindowSetPosOut();
		gameObject.SetActive(true);
		if (m_menuObjs != null)
		{
			m_menuObjs.TransformAllToTarget_cb(false);
		}
	}

	public void WindowOut()
	{
		if (m_menuObjs != null)
		{
			m_menuObjs.TransformAllToDefault_cb(false);
			is_to_be_turned_off = true;
		}
	}
}
