/*
 * Moves a window's objects through an ObjectGroupTransformer and reports when the move ends. Each
 * MoveWindow method can first snap the objects to the start state, then begins moving them toward
 * target, target2 or default. It also sets pro.Func, which Update runs each frame until IsMoving
 * is false; pro.Func then clears itself and calls onFinish. All moves share pro.Func, so starting
 * a new move replaces the pending finish check, and the earlier onFinish never runs. WindowIn and
 * WindowOut snap without animating. OnDestroy clears pro.Func and calls the _Destroy hook for
 * subclasses.
 */
using UnityEngine;
using System;


public class ObjectGroupTransformerBaseView : MonoBehaviour
{
	[SerializeField]
	protected ObjectGroupTransformer trans_controller;

    protected Procedure pro = new Procedure();


	//--------------------------------------------------------------------------
	//	Accseccors
	/// <summary>
	/// オブジェクト移行関数をまとめたコントローラー
	/// </summary>
	public ObjectGroupTransformer TransController{get{return trans_controller;}}


	//--------------------------------------------------------------------------
	//	Updates
	protected virtual void Update()
	{
        pro.Execute();
	}

	protected virtual void OnDestroy()
	{
        pro.Func = null;
        _Destroy();
	}
	

	//--------------------------------------------------------------------------
	//	インターフェイス

	/// <summary>
	/// ウインドウを出現させる
	/// </summary>
	public virtual void MoveWindowIn(bool is_reset_pos = false, Action onFinish = null)
	{
        if (is_reset_pos)
        {
            trans_controller.SetAllPosToDefault_cb();
        }
        
		// transform を target にセットするのではなく,
		// 親コンポーネントから見たTargetの transform で差分取るようにしたほうが
		// 未開拡張に都合がよい
        trans_controller.TransformAllToTarget_cb();

        // The check runs only after the transform has started, so the first poll happens on a
        // later frame. When onFinish is null, the check simply clears itself.
        pro.Func = () =>
        {
            if (!IsMoving())
            {
                pro.Func = null;

                if (onFinish != null) onFinish();
            }
        };
	}

	/// <summary>
	/// ウインドウを消滅させる
	/// </summary>
	public virtual void MoveWindowOut(bool is_reset_pos = false, Action onFinish = null)
	{
        // With is_reset_pos true, the objects jump to their target positions first, so the move to
        // default always starts from fully shown.
        if (is_reset_pos)
        {
            trans_controller.SetAllPosToTarget_cb();
        }

        trans_controller.TransformAllToDefault_cb();

        pro.Func = () =>
        {
            if (!IsMoving())
            {
                pro.Func = null;

                if (onFinish != null) onFinish();
            }
        };
	}

	/// <summary>
	/// ウインドウを出現させる
	/// </summary>
	public virtual void MoveWindowInTarget2(bool is_reset_pos, Action onFinish = null)
	{
        if (is_reset_pos)
        {
            trans_controller.SetAllPosToDefault_cb();
        }

		// transform を target にセットするのではなく,
		// 親コンポーネントから見たTargetの transform で差分取るようにしたほうが
		// 未開拡張に都合がよい
        trans_controller.TransformAllToTarget2_cb();

        pro.Func = () =>
        {
            if (!IsMoving())
            {
                pro.Func = null;

                if (onFinish != null) onFinish();
            }
        };
	}

	/// <summary>
	/// ウインドウを消滅させる
	/// </summary>
	public virtual void MoveWindowOutTarget2(bool is_reset_pos, Action onFinish = null)
	{
        // Snaps the objects to target2 rather than target, matching where MoveWindowInTarget2
        // leaves them.
        if (is_reset_pos)
        {
            trans_controller.SetAllPosToTarget2_cb();
        }

        trans_controller.TransformAllToDefault_cb();

        pro.Func = () =>
        {
            if (!IsMoving())
            {
                pro.Func = null;

                if (onFinish != null) onFinish();
            }
        };
	}

	/// <summary>
	/// Snaps instantly with no polling, so it sets no onFinish and leaves any pending pro.Func in
	/// place.
	/// </summary>
	public void WindowOut()
	{
		trans_controller.SetAllPosToDefault_cb();
	}

	public void WindowIn()
	{
		trans_controller.SetAllPosToTarget_cb();
	}

	public bool IsMoving()
	{
		return trans_controller.IsAnyObjMoving_cb();
	}

    protected virtual void _Destroy() { }

}
