/*
 * Base behaviour for the sell filter window. Awake wires cancel and confirm to close the window,
 * with confirm first running the virtual ConfirmAction, and closing clears the "sell_filter_win"
 * UI group.
 */
using System;
using UnityEngine;

public class SellExtractWinCommon : MonoBehaviour
{
	protected const string Group = "sell_filter_win";

	[SerializeField]
	protected WindowBase winBase;

	[SerializeField]
	protected UIEventListener confirmBtn;

	[SerializeField]
	protected UIEventListener cancelBtn;

	private void Awake()
	{
		this.winBase.ClosedDelegate = new Action<WindowBase>(this.WinClosed);
		this.cancelBtn.onClick = delegate(GameObject self)
		{
			this.winBase.Close(SECommonDef.NONE, true);
		};
		this.confirmBtn.onClick = delegate(GameObject self)
		{
			this.ConfirmAction();
			this.winBase.Close(SECommonDef.NONE, true);
		};
	}

	private void WinClosed(WindowBase winBase)
	{
		UIManager.ClearGroup("sell_filter_win");
	}

	protected virtual void ConfirmAction()
	{
	}

	/// <summary>
	/// Rewrites every matching UILocalize key under this transform; GetComponentsInChildren called
	/// without arguments skips inactive objects, so their keys stay unchanged.
	/// </summary>
	protected void ReplaceLocalization(string from, string to)
	{
		UILocalize[] componentsInChildren = base.transform.GetComponentsInChildren<UILocalize>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			if (componentsInChildren[i].key == from)
			{
				componentsInChildren[i].key = to;
			}
		}
	}
}
