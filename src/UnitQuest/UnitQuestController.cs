using System;
using System.Collections.Generic;
using System.Linq;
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

		private ConnectBase connector = new ConnectBase();

		/// <summary>
		/// Asks for the unit's quest episodes and plays the drama of the first one that has one;
		/// the drama's end comes back here on that unit.
		/// </summary>
		private void OnTapUnit(int unitBaseID)
		{
			if (BackKeyLock)
			{
				return;
			}
			BackKeyLock = true;
			connector.Request(GameQuestUnitListRequest.Create(unitBaseID), (bool success, ServerWebResponse response) =>
			{
				GameQuestUnitListResponse res = response as GameQuestUnitListResponse;
				SSvDramaUnitBaseData[] dramas = (res == null) ? null : new SSvDramaUnitBaseData[][] { res.d1, res.d2, res.d3 }.FirstOrDefault(d => d != null && d.Length > 0);
				if (!success || dramas == null)
				{
					BackKeyLock = false;
					return;
				}
				SceneManager.ReturnToScene(SceneManager.SceneList.Drama, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
					new KeyValuePair<string, object>("next_scene", SceneManager.SceneList.UnitQuest),
					new KeyValuePair<string, object>("drama_scene_type", Drama.DramaSceneMain.DramaType.QUEST_DRAMA_ONLY),
					new KeyValuePair<string, object>("drama_list", dramas),
					new KeyValuePair<string, object>("start_unit_base", unitBaseID));
			});
		}
	}
}
