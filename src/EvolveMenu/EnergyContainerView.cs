/*
 * Fills one list row with an energy line: a title, icons and held counts for the low, middle and
 * high grades, and two grade-up buttons. Set binds the data and handlers when the row is shown.
 * CountUP later animates the counts to refreshed values. The role is kept so the menu can match
 * rows to refreshed data.
 */
using UnityEngine;
using System.Collections.Generic;
namespace EvolveMenu
{
	public class EnergyContainerView : MonoBehaviour
	{

		//----UIオブジェクト----
		[SerializeField] public UILabel TitleLabel;

		[SerializeField] public UIEventListener GradeUP1;
		[SerializeField] public UIEventListener GradeUP2;

		/// <summary>
		/// Indexed 0 to 2 by Set and CountUP (low, middle, high), so each list needs at least three
		/// entries.
		/// </summary>
		[SerializeField] public List<UITexture> EnergyTexList;
		[SerializeField] public List<UICountdownLabel> EnergyNumList;

		//----プロパティ----
		public int Role{ get; private set; }


		//----メソッド----
		public void Set(EnergyMenuDataModel.CombineRole param, UIEventListener.VoidDelegate onGradeUp1, UIEventListener.VoidDelegate onGradeUp2)
		{
			// Stored so EnergyMenuView.CountUP can find this row's refreshed data by role value
			// instead of by list position.
			Role = param.Role;
			TitleLabel.text = param.Title;

			TextureLoader.SetID(EnergyTexList[0], TextureUtil.Path.ITEM_ICON, param.LowID, null, false);
			TextureLoader.SetID(EnergyTexList[1], TextureUtil.Path.ITEM_ICON, param.MidID, null, false);
			TextureLoader.SetID(EnergyTexList[2], TextureUtil.Path.ITEM_ICON, param.HighID, null, false);

			EnergyNumList[0].SetValue(param.LowNum);
			EnergyNumList[1].SetValue(param.MidNum);
			EnergyNumList[2].SetValue(param.HighNum);

			// Assigning onClick replaces any handler left from an earlier use of this row.
			GradeUP1.onClick = delegate(GameObject go) {
				SeManager.PlaySE(SECommonDef.BUTTON_OK);
				if(onGradeUp1 != null)onGradeUp1(go);
			};
			GradeUP2.onClick = delegate(GameObject go) {
				SeManager.PlaySE(SECommonDef.BUTTON_OK);
				if(onGradeUp2 != null)onGradeUp2(go);
			};

		}
		public void CountUP(EnergyMenuDataModel.CombineRole param)
		{
			// Unlike SetValue in Set, this counts toward the new values with a sound, for the
			// display after a combine.
			EnergyNumList[0].SetCounter(param.LowNum, null, SECommonDef.MEMORY_COUNT);
			EnergyNumList[1].SetCounter(param.MidNum, null, SECommonDef.MEMORY_COUNT);
			EnergyNumList[2].SetCounter(param.HighNum, null, SECommonDef.MEMORY_COUNT);

		}


	}
}
