using UnityEngine;

namespace UnitQuest
{
	/// <summary>
	/// View of the unit quest screen, made from its panel prefab in the given UI group.
	/// </summary>
	public class UnitQuestView : MonoBehaviour
	{
		private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/UnitQuest/Prefab/panel_unit_quest.prefab";

		/// <summary>The grid that holds one UnitQuestUnitCell a unit.</summary>
		public UIGrid unitGrid;

		/// <summary>The cell made for each unit.</summary>
		public GameObject unitCellPrefab;

		public static UnitQuestView CreateView(string groupName)
		{
			GameObject go = UIManager.InstantiatePanel(PrefabPath, groupName);
			if (go == null)
			{
				return null;
			}
			UnitQuestView view = go.GetComponent<UnitQuestView>();
			if (view == null)
			{
				view = go.AddComponent<UnitQuestView>();
			}
			return view;
		}
	}
}
