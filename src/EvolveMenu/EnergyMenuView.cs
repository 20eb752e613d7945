/*
 * Drives the energy combine page: the top menu bar, the scrolling list of role rows, and
 * refreshing counts after a combine. SetList hands row filling to the scroll panel, which calls
 * back with each row's index. It binds the row's grade-up buttons to pass that row's recipes to
 * the caller, and records each filled row. CountUP then updates the recorded rows by role.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace EvolveMenu
{
	public class EnergyMenuView : ObjectGroupTransformerBaseView
	{
		public delegate void GradeUpFuc(SSvCombineEnergyBaseData energyBase);

		[SerializeField] private NGUIScrollPanel ScrollPanel;
		[SerializeField] public Transform TopMenuParent;

		//コンテナリスト
		private List<EnergyContainerView> containerList;

		public void SetMenuBar(Action back, Action myPageBack)
		{
			MenuBarManager.CreateMenuBar(
				TopMenuParent
				,null
				,Localization.Get("UNIT_EVOLVE_ELEMENT_TITLE")
				,Localization.Get("TOP_BAR_SUB_MESSAGE_EVOLVE_ELEMENT")
				,()=>{
					// The back action runs before the button sound is played.
					back();
					SeManager.PlaySE(SECommonDef.BUTTON_OK);
				}
				,myPageBack
				,12
			);
		}
		public void Hide(Action onFinish)
		{
			MoveWindowOut(true, ()=>{
				if(onFinish != null)onFinish();
			});
		}

		public void SetList(List<EnergyMenuDataModel.CombineRole> combineRoleList, GradeUpFuc onGradeUP1, GradeUpFuc onGradeUP2)
		{
			containerList = new List<EnergyContainerView>();

			// The panel calls this for each item it shows, with next as the index into
			// combineRoleList. The handlers pass that row's GradeUP1 or GradeUP2, which may be
			// null when the row has no such recipe.
			ScrollPanel.ReplaceDelegate = (pref, next, go) => {
				EnergyContainerView con = go.GetComponent<EnergyContainerView>();
				con.Set(combineRoleList[next],
					delegate(GameObject goUp1) {
						Heaven.ToolLog.SetLogAction(LogActionDef.EVOLVE_CELL_SELECT_SYNTHESIS); SeManager.PlaySE(SECommonDef.BUTTON_OK); if(onGradeUP1 != null)onGradeUP1(combineRoleList[next].GradeUP1); 
					},
					delegate(GameObject goUp2) {
						Heaven.ToolLog.SetLogAction(LogActionDef.EVOLVE_CELL_SELECT_SYNTHESIS); SeManager.PlaySE(SECommonDef.BUTTON_OK); if(onGradeUP2 != null)onGradeUP2(combineRoleList[next].GradeUP2); 
					}
				);
				containerList.Add(con);
			};
			// Cleared before loading so the new item count is used, with one item per role row.
			ScrollPanel.ClearItem();
			ScrollPanel.StartLoad(combineRoleList.Count);
		}
		public void CountUP(List<EnergyMenuDataModel.CombineRole> combineRoleList)
		{
			foreach(var conView in containerList)
			{
				// Matched by Role because list positions and role values differ; rows with no
				// match are skipped.
				var role = combineRoleList.Find(t=> t.Role == conView.Role);
				if(role != null)
				{
					conView.CountUP(role);
				}
			}
		}

	}
}
