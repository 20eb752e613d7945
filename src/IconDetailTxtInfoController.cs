/*
 * Slides a text info window, and optionally a linked object, between default and target positions
 * using two ObjectTransformers. The close button slides them out. Each move starts the transforms
 * and then installs a Procedure function that Update polls until neither transformer is moving.
 * That function runs onFinish once and then clears itself. Starting another move replaces any
 * pending check, so an earlier onFinish is dropped.
 */
using System;
using UnityEngine;

public class IconDetailTxtInfoController : MonoBehaviour
{
	protected Procedure m_Proc = new Procedure();

	public ObjectTransformer m_obj_trans_controller;

	public ObjectTransformer m_txt_window_trans_controller;

	public UIScrollView m_scroll;

	public UIEventListener m_close_btn;

	public System.Action m_on_info_close;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
		this.m_close_btn.onClick = delegate(GameObject go)
		{
			this.MoveTxtWindowOut(false, true, null);
		};
	}

	protected virtual void Update()
	{
		this.m_Proc.Execute();
	}

	protected virtual void OnDestroy()
	{
		this.m_Proc = null;
	}

	/// <summary>
	/// Starts the text window moving back to its default position, but only when the object
	/// controller's m_obj has an ObjectTransformer.
	/// </summary>
	public void ResetTxtWindowPos()
	{
		if (this.m_txt_window_trans_controller == null)
		{
			return;
		}
		ObjectTransformer component = this.m_obj_trans_controller.m_obj.GetComponent<ObjectTransformer>();
		if (component != null)
		{
			this.m_txt_window_trans_controller.TransformToDefault_cb(false);
		}
	}

	/// <summary>
	/// is_reset_pos first snaps the window to default so the slide starts there. With
	/// is_incluse_obj false, only the text window moves. The scroll view is reset before the move.
	/// </summary>
	public virtual void MoveTxtWindowIn(bool is_reset_pos = false, bool is_incluse_obj = true, System.Action onFinish = null)
	{
		if (this.m_txt_window_trans_controller == null)
		{
			return;
		}
		if (this.m_obj_trans_controller == null)
		{
			return;
		}
		this.m_scroll.ResetPosition();
		if (is_reset_pos)
		{
			this.m_txt_window_trans_controller.SetPosToDefault_cb();
			if (is_incluse_obj)
			{
				this.m_obj_trans_controller.SetPosToDefault_cb();
			}
		}
		this.m_txt_window_trans_controller.TransformToTarget_cb(false);
		if (is_incluse_obj)
		{
			this.m_obj_trans_controller.TransformToTarget_cb(false);
		}
		this.m_Proc.Func = delegate
		{
			if (!this.IsMoving())
			{
				if (onFinish != null)
				{
					onFinish();
				}
				this.m_Proc.Func = null;
			}
		};
	}

	/// <summary>
	/// Mirror of MoveTxtWindowIn. It snaps to target when resetting and slides toward default.
	/// </summary>
	public virtual void MoveTxtWindowOut(bool is_reset_pos = false, bool is_incluse_obj = true, System.Action onFinish = null)
	{
		if (this.m_txt_window_trans_controller == null)
		{
			return;
		}
		if (this.m_obj_trans_controller == null)
		{
			return;
		}
		if (is_reset_pos)
		{
			this.m_txt_window_trans_controller.SetPosToTarget_cb();
			if (is_incluse_obj)
			{
				this.m_obj_trans_controller.SetPosToTarget_cb();
			}
		}
		this.m_txt_window_trans_controller.TransformToDefault_cb(false);
		if (is_incluse_obj)
		{
			this.m_obj_trans_controller.TransformToDefault_cb(false);
		}
		// The close callback runs when the slide-out starts, not when it finishes.
		if (this.m_on_info_close != null)
		{
			this.m_on_info_close();
		}
		this.m_Proc.Func = delegate
		{
			if (!this.IsMoving())
			{
				if (onFinish != null)
				{
					onFinish();
				}
				this.m_Proc.Func = null;
			}
		};
	}

	/// <summary>
	/// True while either transformer is still moving. Both controllers must be assigned.
	/// </summary>
	public bool IsMoving()
	{
		return this.m_txt_window_trans_controller.IsTransforming() || this.m_obj_trans_controller.IsTransforming();
	}
}
