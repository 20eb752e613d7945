/*
 * Top screen of the evolve menu. It wires its three navigation buttons and the menu bar to
 * callbacks supplied by the caller, shows or hides a "new" marker, and slides itself out on Hide.
 * Each wrapped button callback plays the OK sound first, then forwards the clicked GameObject.
 */
using System;
using UnityEngine;

namespace EvolveMenu
{
	public class EvolveMenuViewTop : ObjectGroupTransformerBaseView
	{
		[SerializeField]
		public UIEventListener ButtonEvolve;

		[SerializeField]
		public UIEventListener ButtonElement;

		[SerializeField]
		public UIEventListener ButtonExchange;

		[SerializeField]
		public GameObject NewDisp;

		[SerializeField]
		public Transform TopMenuParent;

		[SerializeField]
		public Transform BottomMenuParent;

		public void SetMenuBar(Action back, Action myPageBack)
		{
			// The back callback is wrapped so the OK sound plays after it returns; myPageBack is
			// passed through unwrapped.
			MenuBarManager.CreateMenuBar(this.TopMenuParent, this.BottomMenuParent, Localization.Get("UNIT_EVOLVE_TITLE"), Localization.Get("TOP_BAR_SUB_MESSAGE_EVOLVE_TOP"), delegate
			{
				back();
				SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
			}, myPageBack, 9);
		}

		public void SetButton(UIEventListener.VoidDelegate goEvolve, UIEventListener.VoidDelegate goElement, UIEventListener.VoidDelegate goExchange)
		{
			this.ButtonEvolve.onClick = delegate(GameObject go)
			{
				SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
				goEvolve(go);
			};
			this.ButtonElement.onClick = delegate(GameObject go)
			{
				SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
				goElement(go);
			};
			this.ButtonExchange.onClick = delegate(GameObject go)
			{
				SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
				goExchange(go);
			};
		}

		public void SetNew(bool flag)
		{
			this.NewDisp.SetActive(flag);
		}

		public void Hide(Action onFinish)
		{
			// onFinish may be null; when given, it runs only after the move-out finishes.
			base.MoveWindowOut(true, delegate
			{
				if (onFinish != null)
				{
					onFinish();
				}
			});
		}
	}
}
