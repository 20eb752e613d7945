using System;
using UnityEngine;

namespace UnitQuest
{
	/// <summary>
	/// Controller of the unit quest screen: Setup takes the view, the data, the back action, the
	/// unit to start on and the rewards just got. While BackKeyLock is set the back key does
	/// nothing.
	/// </summary>
	public class UnitQuestController : MonoBehaviour
	{
		private UnitQuestView view;

		private UnitQuestData datamodel;

		private Action backAction;

		private int startUnitBaseID;

		private Subsecne.RewardData[] rewards;

		public bool BackKeyLock { get; set; }

		public void Setup(UnitQuestView view, UnitQuestData datamodel, Action backAction, int startUnitBaseID, Subsecne.RewardData[] rewards)
		{
			this.view = view;
			this.datamodel = datamodel;
			this.backAction = backAction;
			this.startUnitBaseID = startUnitBaseID;
			this.rewards = rewards;
			BackKeyLock = false;

			// one cell a unit, named by its place in the list
			for (int i = 0; i < datamodel.Units.Count; i++)
			{
				GameObject go = NGUITools.AddChild(view.unitGrid.gameObject, view.unitCellPrefab);
				go.name = i.ToString("0000");
				UnitQuestUnitCell cell = go.GetComponent<UnitQuestUnitCell>() ?? go.AddComponent<UnitQuestUnitCell>();
				cell.Setup(datamodel.Units[i], OnTapUnit);
			}
			view.unitGrid.Reposition();
		}

		private void OnTapUnit(int unitBaseID)
		{
		}
	}
}
