using System.Collections;
using UnityEngine;

/// <summary>
/// The team confirmation scene (Prefabs/Scenes/team_confirmation): opens the helper selection
/// panel through UIManager, as the arena formation opens the same prefab (PvpFormationMain), so
/// the tutorial finds it under its registered name.
/// </summary>
public class TeamConfirmationMain : MonoBehaviour
{
	private const string Group = "team_confirmation";
	private const string PanelPath = "Assets/Design/MenuUI/MenuFlow/Map/TeamConfirmation/Prefab/panel_friend_selection.prefab";

	void Start()
	{
		StartCoroutine(OpenPanel());
	}

	IEnumerator OpenPanel()
	{
		while (!AssetBundleManager.IsDone)
		{
			yield return null;
		}
		UIManager.InstantiatePanel(PanelPath, Group);
	}

	void OnDestroy()
	{
		UIManager.ClearGroup(Group);
	}
}
