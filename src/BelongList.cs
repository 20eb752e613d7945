using System;
using UnityEngine;

/// <summary>
/// One kind of team in the unit's belonging-team window: a button per team the unit is in (made
/// from the given button object, labelled with the team's number), and a release-all button that
/// calls OnClickAllRelease.
/// </summary>
public class BelongList : MonoBehaviour
{
	public CardDetailManager.OrganizeType BelongType;

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private UIEventListener btnAllRelease;

	public Action OnClickAllRelease;

	private void Awake()
	{
		if (btnAllRelease != null)
		{
			btnAllRelease.onClick = (GameObject go) => {
				if (OnClickAllRelease != null)
				{
					OnClickAllRelease();
				}
			};
		}
	}

	/// <summary>
	/// Makes one button per team; without teams the release-all button is hidden.
	/// </summary>
	public void CreateButton(GameObject buttonObject, int[] teams)
	{
		bool hasTeam = teams != null && teams.Length > 0;
		if (btnAllRelease != null)
		{
			btnAllRelease.gameObject.SetActive(hasTeam);
		}
		if (!hasTeam || buttonObject == null)
		{
			return;
		}
		Transform parent = (grid != null) ? grid.transform : transform;
		foreach (int team in teams)
		{
			GameObject button = UIManager.InstantiateObj(buttonObject, parent);
			button.SetActive(true);
			UILabel label = button.GetComponentInChildren<UILabel>();
			if (label != null)
			{
				label.text = team.ToString();
			}
		}
		if (grid != null)
		{
			grid.Reposition();
		}
	}
}
