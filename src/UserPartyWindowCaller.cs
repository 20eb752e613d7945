using UnityEngine;

/// <summary>
/// Reaches the party window (UserPartyWindowPanel) that is open now, from screens that only may
/// have one: each query answers as if no window were open when there is none.
/// </summary>
public static class UserPartyWindowCaller
{
	/// <summary>
	/// Group name passed to UIManager.InstantiatePanel together with the prefab path (the group the
	/// window itself opens its pop-ups in).
	/// </summary>
	private const string m_group = "user_party_window";

	/// <summary>
	/// 部隊編成窓のパス
	/// </summary>
	private const string m_UserPartyWindowPath = "Assets/Design/MenuUI/MenuFlow/UserPartyWindow/Prefab/panel_user_party_window.prefab";

	/// <summary>
	/// 本体を取得する: with create_if_not_exist and no window open, opens one on the party
	/// party_id (-1: the party the server picks) and starts it (Init).
	/// </summary>
	public static UserPartyWindowPanel GetInstance(bool create_if_not_exist = false, int party_id = -1)
	{
		if (UserPartyWindowPanel.Instance == null && create_if_not_exist)
		{
			GameObject obj = UIManager.InstantiatePanel(m_UserPartyWindowPath, m_group);
			if (obj != null)
			{
				UserPartyWindowPanel panel = obj.GetComponent<UserPartyWindowPanel>();
				if (panel != null)
				{
					panel.SetPartyId(party_id);
					panel.Init();
				}
			}
		}
		return UserPartyWindowPanel.Instance;
	}

	public static bool IsInstanceExist()
	{
		return UserPartyWindowPanel.Instance != null;
	}

	public static bool IsInstanceNull()
	{
		return UserPartyWindowPanel.Instance == null;
	}

	/// <summary>
	/// Closes the open window; it goes away once its slide-out and any save request have ended.
	/// </summary>
	public static void ClearInstance()
	{
		if (UserPartyWindowPanel.Instance != null)
		{
			UserPartyWindowPanel.Instance.CloseWindowInstance();
		}
	}

	public static bool IsConnecting()
	{
		return UserPartyWindowPanel.Instance != null && UserPartyWindowPanel.Instance.IsConnecting;
	}

	public static bool IsApDecreasing()
	{
		return UserPartyWindowPanel.Instance != null && UserPartyWindowPanel.Instance.IsApDecreasing;
	}

	public static int GetUnitCount()
	{
		if (UserPartyWindowPanel.Instance != null)
		{
			return UserPartyWindowPanel.Instance.GetUnitCount();
		}
		return 0;
	}

	/// <summary>
	/// The stat ratio of the party shown now for its cost against the player's maximum cost (1 when
	/// the party is within it, or when no window or party is there).
	/// </summary>
	public static float GetCostOverRatio()
	{
		UserPartyWindowPanel panel = UserPartyWindowPanel.Instance;
		if (panel != null && panel.Data != null && panel.Data.IsCurrentPartyExist())
		{
			return StructDefExtentions.GetCostOverRatio(panel.Data.GetCurrentFocusPartyCost(), UserInfo.Inst.MaxCost);
		}
		return 1f;
	}
}
