/*
 * Evolve screen view that passes unit and cost data to its two parameter panels and shows the
 * unit's 3D model through a render texture. The model comes from CardDetailModelController. Hide,
 * Close and _Destroy all remove the model, unless Hide is told not to.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using Heaven_Script = global::Heaven;

namespace EvolveMenu {
	public class EvolveMenuView : ObjectGroupTransformerBaseView
	{
		[SerializeField]
		public Transform TopMenuParent;

		[SerializeField]
		public EvolveMenuViewUnitParam UnitParam;
		[SerializeField]
		public EvolveMenuViewWinParam WinParam;

		protected override void _Destroy() 
		{
			Destroy3DModel ();
		}

		public void SetUnitParam(SSvUnitBaseData unitBase)
		{
			// The render texture is sized to the UITexture and shown only once the model has
			// loaded.
			CardDetailModelController.Create3DBase().Init(unitBase, () => {
				UnitParam.RobotRnederTex.mainTexture = CardDetailModelController.Inst.GetRenderTexture(UnitParam.RobotRnederTex.width, UnitParam.RobotRnederTex.height);
				UnitParam.RobotRnederTex.gameObject.SetActive(true);
			});

			UnitParam.Set(unitBase);
		}


		public void SetMenu(SSvCard card, SSvCombineEvolveBaseData combineBase, SSvCombineEvolveCostBaseData costBase,
		                    List<SSvInventory> energyList, int gold, ref bool grayOutExecBtn)
		{
			WinParam.Set(card, combineBase, costBase, energyList, gold, ref grayOutExecBtn);
		}

		public void SetButton(UIEventListener.VoidDelegate stop, UIEventListener.VoidDelegate exec, bool grayOutExec)
		{
			WinParam.SetButton (stop, exec, grayOutExec);
		}

		public void SetMenuBar(Action back, Action myPageBack)
		{
			MenuBarManager.CreateMenuBar(TopMenuParent, null,
			                             Localization.Get("UNIT_EVOLVE_TITLE"),
			                             Localization.Get("TOP_BAR_SUB_MESSAGE_EVOLVE"),
			                             () => {back();SeManager.PlaySE(SECommonDef.BUTTON_OK);},myPageBack,
			                             (int)Heaven.ToolLogDef.Action.GoBack);
		}

		public void Hide(Action onFinish, bool noDestroy3D = false)
		{
			this.MoveWindowOut(true, () => {

				// Passing true keeps the 3D model alive across the transition.
				if (!noDestroy3D) { 
					Destroy3DModel ();
				}
				if (onFinish != null)
				{
					onFinish();
				}
			});
		}
		
		public void Close()
		{
			Destroy3DModel ();
			this.WindowOut();
		}
		
		public void Destroy3DModel()
		{
            // Works with no model present, since the texture is still hidden and cleared.
            if(CardDetailModelController.Inst != null)
                CardDetailModelController.Inst.Destory3DBase();
            UnitParam.RobotRnederTex.gameObject.SetActive(false);
			UnitParam.RobotRnederTex.mainTexture = null;
		}
	}
}
