using System;
using UnityEngine;

/// <summary>
/// Unit card detail panel: the unit's name, level and cost, its lock and belonging-team buttons,
/// and the three pages (brief, other, other 2) it switches between. Built like the ship's
/// (IconShipViewShipPanel).
/// </summary>
public partial class IconUnitViewBriefPanel
{
	public UILabel m_txt_unit_name;
	public UILabel m_txt_unit_lv;
	public UILabel m_txt_unit_lv_max;
	public UILabel m_txt_unit_vcost;
	public UILabel m_txt_force_max;
	public CardLockController m_btn_lock;
	public GameObject BelongingTeamsButton;
	public UIEventListener m_btn_back;
	public UIEventListener m_btn_crossomega;
	public UITexture TargetIconPilotFaiceTexture;
	public UISprite iconCutinAnimation;
	public UISprite m_spr_specific_icon;
	public UISprite m_spr_specific_icon_pvp;

	public GameObject m_page_brief;
	public GameObject m_page_other;
	public GameObject m_page_other2;
	public GameObject m_null_panel_normal;

	public Action OnClickedBelongingTeam;
	public Action OnClickedCrossOmega;

	private SSvUnit m_unit_data;
	private Action<bool> m_on_back;
	private Action<CardDetailModelData> m_on_pilot_custom_update;
	private Action<long> m_on_reconnect;

	/// <summary>
	/// Fills the panel from the unit. The lock button works only for the card's owner; back calls
	/// on_back with the close sound; disable_right_panel hides the right-hand panel.
	/// </summary>
	public void UpdatePanelnfo(SSvUnit unit_data, int max_lv, int[] drama_id, int[] drama_status, bool is_card_owner, Action<bool> on_back, bool disable_right_panel, bool is_sp_guest, bool is_ssr, UITexture icon_pilot_face, bool is_max_param_detail, Action<CardDetailModelData> on_pilot_custom_update, Action<long> on_reconnect, bool reload)
	{
		m_unit_data = unit_data;
		m_on_back = on_back;
		m_on_pilot_custom_update = on_pilot_custom_update;
		m_on_reconnect = on_reconnect;
		if (icon_pilot_face != null)
		{
			TargetIconPilotFaiceTexture = icon_pilot_face;
		}
		if (m_null_panel_normal != null)
		{
			m_null_panel_normal.SetActive(!disable_right_panel);
		}
		if (m_btn_back != null)
		{
			m_btn_back.onClick = (go) =>
			{
				if (m_on_back != null)
				{
					m_on_back(true);
				}
			};
		}
		if (m_btn_crossomega != null)
		{
			m_btn_crossomega.onClick = (go) =>
			{
				if (OnClickedCrossOmega != null)
				{
					OnClickedCrossOmega();
				}
			};
		}
		if (unit_data == null || unit_data.bid <= 0)
		{
			return;
		}
		SSvUnitBaseData baseData = DataContext.GetUnitBaseData(unit_data.bid);
		if (baseData == null)
		{
			return;
		}
		m_txt_unit_name.text = baseData.m_name;
		m_txt_unit_lv.text = unit_data.lv.ToString();
		m_txt_unit_lv_max.text = max_lv.ToString();
		m_txt_unit_vcost.text = DataContext.GetUnitVCostReflectedPilotRankBonus(unit_data.bid, unit_data.p_chip_bid, unit_data.chip != null ? (int)unit_data.chip.rank : 0).ToString();
		m_btn_lock.gameObject.SetActive(is_card_owner && !is_sp_guest);
		if (is_card_owner && !is_sp_guest)
		{
			m_btn_lock.Init(CardLockController.LOCK_TYPE.CARD, unit_data.uid, unit_data.is_lock, null);
		}
		BelongingTeamsButton.SetActive(is_card_owner && !is_sp_guest);
		UIEventListener teams = BelongingTeamsButton.GetComponent<UIEventListener>();
		if (teams != null)
		{
			teams.onClick = (go) =>
			{
				if (OnClickedBelongingTeam != null)
				{
					OnClickedBelongingTeam();
				}
			};
		}
	}

	/// <summary>
	/// The shown values are the unit's highest: the label says so and the values turn gold, as on
	/// the ship's panel.
	/// </summary>
	public void EnableMaxModeUI(int unitID)
	{
		m_txt_force_max.text = Localization.Get("CARD_DETAIL_FORCE_MAX_LABEL");
		Color color = new Color(1f, 0.9f, 0.1f, 1f);
		m_txt_unit_lv.color = color;
		m_txt_unit_lv_max.color = color;
	}

	public void GotoBriefMode()
	{
		ShowPage(m_page_brief);
	}

	public void GotoOtherMode()
	{
		ShowPage(m_page_other);
	}

	public void GotoOther2Mode()
	{
		ShowPage(m_page_other2);
	}

	private void ShowPage(GameObject page)
	{
		m_page_brief.SetActive(page == m_page_brief);
		m_page_other.SetActive(page == m_page_other);
		m_page_other2.SetActive(page == m_page_other2);
	}

	/// <summary>
	/// The unit's specific-ability icon of the arena (is_pvp) or of the story.
	/// </summary>
	public void SetSppecificIcon(bool is_pvp)
	{
		m_spr_specific_icon.gameObject.SetActive(!is_pvp);
		m_spr_specific_icon_pvp.gameObject.SetActive(is_pvp);
	}

	/// <summary>
	/// The tree's shop button: the tree and the card detail close and the shop opens.
	/// </summary>
	public void OnClickToShop()
	{
		PilotDesignated.AbilityDetail.Manager.Clear();
		PilotDesignated.TACTree.Manager.Clear();
		SceneManager.ReturnToScene(SceneManager.SceneList.Goods, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
	}
}
