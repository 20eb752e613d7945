/*
 * Fills a ship and captain detail panel in one of two layouts: a normal view of an owned captain,
 * and a trader confirmation view for obtaining or enforcing a ship. Both update methods first
 * reset every label to placeholders through InitDefaultParam. They then resolve base data from
 * DataContext by id and write names, stats, skill text and the ship action. Trade mode stores the
 * requester callback and ship in fields that the yes-button closure reads at click time, and
 * enables yes only when every material need is covered and the level is below SHIP_MAXLV. Awake
 * picks PVP or normal panel mode from the current scene name, Update steps m_Proc each frame, and
 * OnDestroy drops it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IconShipViewShipPanel : IconTransformBase
{
	/// <summary>
	/// Arena cost label; every write to it is null-guarded, so the panel works without it.
	/// </summary>
	private UILabel vCost;

	/// <summary>
	/// Sub-panel refreshed by the normal update; arenaShipPanelTrade below is the one refreshed in
	/// trade mode.
	/// </summary>
	[SerializeField]
	private IconShipViewArenaShipPanel arenaShipPanel;

	[SerializeField]
	private IconShipViewArenaShipPanel arenaShipPanelTrade;

	/// <summary>
	/// Opens the ship action detail window; the button is shown only when the captain's f_skl_id
	/// has a finisher entry.
	/// </summary>
	[SerializeField]
	private UIEventListener btnDetailTrader;

	[SerializeField]
	private UILabel captainActionTrader;

	[SerializeField]
	private UIEventListener btnDetailNormal;

	[SerializeField]
	private UILabel captainActionNormal;

	public UISprite m_sprShipAction;

	public UISprite m_sprShipActionTrade;

	public UITexture m_tex_ship_rarity;

	public UILabel m_txt_ship_name_ship;

	public UILabel m_txt_ship_name_detail;

	public UILabel m_txt_ship_name_captain;

	public UILabel m_txt_ship_param_lv;

	public UILabel m_txt_ship_param_vs_lv;

	public UILabel m_txt_ship_param_lv_max;

	public UILabel m_txt_ship_info_lv_max;

	public UILabel m_txt_ship_param_hp;

	public UILabel m_txt_ship_param_recover;

	public UILabel m_txt_ship_param_atk;

	public UILabel m_txt_force_max;

	public UILabel m_txt_vsforce_max;

	public UILabel m_txt_ship_skill_name;

	public UILabel m_txt_ship_skill_detail;

	public UILabel m_txt_ship_cost;

	public UILabel m_txt_chara_from_title;

	public CardLockController m_btn_lock;

	/// <summary>
	/// Roots of the two layouts: normal shows only the first, trade shows only the second, and
	/// disable_right_panel hides both.
	/// </summary>
	public GameObject m_null_panel_normal;

	public GameObject m_null_panel_trade;

	public UIEventListener m_btn_yes_normal;

	public UIEventListener m_btn_no_normal;

	public UIEventListener m_btn_yes_pvp;

	public UIEventListener m_btn_no_pvp;

	public UILabel m_trade_txt_btn_yes_normal;

	public UILabel m_trade_txt_btn_yes_pvp;

	public TweenColor m_anim_ship_info_lv_max;

	/// <summary>
	/// Tweens rewound by OnChangePanel.
	/// </summary>
	public List<UITweener> animList;

	/// <summary>
	/// Objects shown only when previewing a new ship, toggled as a group by SetTradeObjectActive;
	/// the enforce list below is shown in the opposite case.
	/// </summary>
	public List<GameObject> m_obj_param_obtain_ship = new List<GameObject>();

	public List<GameObject> m_obj_param_enforce_ship = new List<GameObject>();

	public UILabel m_trade_txt_ship_param_lv;

	public UILabel m_trade_txt_ship_param_hp;

	public UILabel m_trade_txt_ship_param_recover;

	public UILabel m_trade_txt_ship_param_lv_max;

	public UILabel m_trade_txt_ship_param_atk;

	public UILabel m_trade_txt_ship_param_lv_before;

	public UILabel m_trade_txt_ship_param_lv_after;

	public UILabel m_trade_txt_ship_param_hp_before;

	public UILabel m_trade_txt_ship_param_hp_after;

	public UILabel m_trade_txt_ship_param_recover_before;

	public UILabel m_trade_txt_ship_param_recover_after;

	public UILabel m_trade_txt_ship_param_lv_max_enforce;

	public UILabel m_trade_txt_ship_name_ship;

	public UILabel m_trade_txt_ship_name_captain;

	public UILabel m_trade_txt_ship_skill_name;

	public UILabel m_trade_txt_ship_skill_detail;

	public UILabel m_trade_txt_RequireMat1_normal;

	public UILabel m_trade_txt_RequireMat2_normal;

	public UILabel m_trade_txt_RequireMat3_normal;

	public UILabel m_trade_txt_RequireMat4_normal;

	public UILabel m_trade_txt_RequireMat1_pvp;

	public UILabel m_trade_txt_RequireMat2_pvp;

	public UILabel m_trade_txt_RequireMat3_pvp;

	public UILabel m_trade_txt_RequireMat4_pvp;

	public UnitDetailPanelSwitchBtn m_pvp_panel_btn_script;

	public UnitDetailPanelSwitchBtn m_pvp_panel_btn_script_trader;

	public UILabel m_trade_txt_HelpText;

	public PilotVoiceController voiceController;

	/// <summary>
	/// Set only after the trade ship's base data resolves, and read by the yes handler at click
	/// time; while it is null, clicking yes does nothing.
	/// </summary>
	private Action<SSvTraderShip> m_trade_requester;

	private SSvTraderShip m_ship_info;

	/// <summary>
	/// Stepped once per frame by Update and released in OnDestroy.
	/// </summary>
	protected Procedure m_Proc = new Procedure();

	protected virtual void Awake()
	{
		m_txt_ship_info_lv_max.gameObject.SetActive(false);
		m_txt_ship_info_lv_max.gameObject.SetActive(false);
		// The scene name picks the panel mode and both switch buttons get the same mode; only the
		// first is null-checked, so the trader button must be assigned whenever the normal one is.
		if (m_pvp_panel_btn_script != null)
		{
			string sceneName = string.Empty;
			// With no current scene the name stays empty and falls through to NORMAL.
			if (SceneManager.CurrentScene != null)
			{
				sceneName = SceneManager.CurrentScene.name;
			}
			switch (sceneName)
			{
			case "pvp_menu":
			case "pvp_formation":
			case "multi_formation":
			case "multi_lobby":
				m_pvp_panel_btn_script.DrawPanelMode(UnitDetailPanelSwitchBtn.PANEL_TYPE.PVP);
				m_pvp_panel_btn_script_trader.DrawPanelMode(UnitDetailPanelSwitchBtn.PANEL_TYPE.PVP);
				break;
			default:
				m_pvp_panel_btn_script.DrawPanelMode(UnitDetailPanelSwitchBtn.PANEL_TYPE.NORMAL);
				m_pvp_panel_btn_script_trader.DrawPanelMode(UnitDetailPanelSwitchBtn.PANEL_TYPE.NORMAL);
				break;
			}
		}
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
		m_Proc.Execute();
	}

	protected virtual void OnDestroy()
	{
		m_Proc = null;
	}

	public void OnChangePanel()
	{
		// A tweenFactor of 0 puts each tween back at its starting state.
		foreach (UITweener animList in this.animList)
		{
			animList.tweenFactor = 0f;
		}
	}

	/// <summary>
	/// Shows an owned captain in the normal layout. Placeholders go in first, so a null ship_data,
	/// a bid of 0 or less, or a bid without base data leaves "-" values, and the lock button and
	/// voice are not touched.
	/// </summary>
	public void UpdatePanelnfo(SSvCaptain ship_data, bool is_card_owner, bool disable_right_panel = false)
	{
		m_null_panel_normal.SetActive(true);
		m_null_panel_trade.SetActive(false);
		InitDefaultParam();
		// The arena sub-panel is refreshed before the null check, so it also receives a null ship.
		if (arenaShipPanel != null)
		{
			arenaShipPanel.UpdatePanelnfo(ship_data, false);
		}
		if (ship_data == null)
		{
			return;
		}
		if (ship_data.bid <= 0)
		{
			return;
		}
		SSvCaptainBaseData captainBaseData = DataContext.GetCaptainBaseData(ship_data.bid);
		if (captainBaseData != null)
		{
			// The finisher lookup decides the action name, its attribute sprite and whether the
			// detail button is shown.
			bool hasFinisher = DataContext.skill_finisher_captain.ContainsKey(captainBaseData.f_skl_id);
			if (captainActionNormal != null && hasFinisher)
			{
				captainActionNormal.text = DataContext.skill_finisher_captain[captainBaseData.f_skl_id].name;
				if (m_sprShipAction != null)
				{
					string weaponAttrName = IconUnitViewBriefPanel.GetWeaponAttrName(DataContext.skill_finisher_captain[captainBaseData.f_skl_id].attr);
					// An empty attribute name hides the sprite.
					m_sprShipAction.gameObject.SetActive(weaponAttrName != string.Empty);
					m_sprShipAction.spriteName = weaponAttrName;
				}
			}
			if (vCost != null)
			{
				vCost.text = captainBaseData.cost_arena.ToString();
			}
			if (btnDetailNormal != null)
			{
				btnDetailNormal.gameObject.SetActive(hasFinisher);
				// The closure captures this captainBaseData and each update replaces the handler,
				// so the button opens the captain shown last.
				btnDetailNormal.onClick = delegate
				{
					CardDetailWindowShipAction.CreateWindow().NormalOpen(captainBaseData);
				};
			}
			TextureLoader.SetID(m_tex_ship_rarity, TextureUtil.Path.RARE_ICON, captainBaseData.rarity);
			m_txt_ship_name_ship.text = captainBaseData.ship_name;
			m_txt_ship_name_captain.text = captainBaseData.cap_name;
			m_txt_ship_name_detail.text = captainBaseData.nick_name;
			m_txt_ship_param_lv.text = ship_data.lv.ToString();
			m_txt_ship_param_lv_max.text = "/" + GameDef.SHIP_MAXLV.ToString();
			// The level-max info label is shown only below SHIP_MAXLV.
			m_txt_ship_info_lv_max.gameObject.SetActive(ship_data.lv < GameDef.SHIP_MAXLV);
			m_txt_ship_param_hp.text = ship_data.GetHP(-1).ToString();
			m_txt_ship_param_recover.text = ship_data.GetRec(-1).ToString();
			m_txt_ship_param_atk.text = ship_data.GetAtk(-1).ToString();
			// Level 10 switches the skill from skl_id to skl_id2: lv 9 shows skl_id, lv 10 shows
			// skl_id2. If the chosen id is 0 or does not resolve, the skill labels keep their
			// placeholders; the other skill is not used instead.
			if (ship_data.lv >= 10)
			{
				if (captainBaseData.skl_id2 > 0)
				{
					SSvSkillCaptainBaseData skillCaptainBaseData = DataContext.GetSkillCaptainBaseData(captainBaseData.skl_id2);
					if (skillCaptainBaseData != null)
					{
						m_txt_ship_skill_name.text = skillCaptainBaseData.name;
						m_txt_ship_skill_detail.text = skillCaptainBaseData.detail;
					}
				}
			}
			else if (captainBaseData.skl_id > 0)
			{
				SSvSkillCaptainBaseData skillCaptainBaseData = DataContext.GetSkillCaptainBaseData(captainBaseData.skl_id);
				if (skillCaptainBaseData != null)
				{
					m_txt_ship_skill_name.text = skillCaptainBaseData.name;
					m_txt_ship_skill_detail.text = skillCaptainBaseData.detail;
				}
			}
			m_txt_ship_cost.text = captainBaseData.cost.ToString();
			// A title of 0 clears the label; other ids are looked up directly.
			if (captainBaseData.title != 0)
			{
				m_txt_chara_from_title.text = DataContext.GetTitleBaseData(captainBaseData.title).title;
			}
			else
			{
				m_txt_chara_from_title.text = string.Empty;
			}
			// The lock button is set up only for the owner; otherwise it is not touched here.
			if (is_card_owner)
			{
				m_btn_lock.Init(CardLockController.LOCK_TYPE.CARD, ship_data.uid, ship_data.is_lock, null);
			}
			voiceController.InitCaptain(captainBaseData);
		}
		// Hides both layout roots after filling, so the labels hold data but are not shown.
		if (disable_right_panel)
		{
			m_null_panel_normal.SetActive(false);
			m_null_panel_trade.SetActive(false);
		}
	}

	/// <summary>
	/// Shows a trader ship either as a new ship (is_enforce false) or as a one-level enforcement
	/// (is_enforce true). It wires yes and no to request_ship_trade and BackDelegate and marks
	/// material costs the user cannot cover. isLvUp skips the rarity texture reload.
	/// </summary>
	public void UpdatePanelnfoTraderMode(TraderView traderView, SSvTraderShip shipInfo, bool is_enforce, Action<SSvTraderShip> request_ship_trade, Action BackDelegate, bool isLvUp = false)
	{
		m_null_panel_normal.SetActive(false);
		m_null_panel_trade.SetActive(true);
		InitDefaultParam();
		if (arenaShipPanelTrade != null)
		{
			arenaShipPanelTrade.UpdatePanelnfo(shipInfo);
		}
		// Cleared before the null check: if shipInfo is null, the yes handler left from an earlier
		// call finds no ship and does nothing.
		m_trade_requester = null;
		m_ship_info = null;
		if (shipInfo == null)
		{
			return;
		}
		// An id of 0 or less skips every label, but the buttons and material costs below are still
		// set, with the requester left null so yes has no effect.
		if (shipInfo.id > 0)
		{
			SSvCaptainBaseData ship_base = DataContext.GetCaptainBaseData(shipInfo.id);
			if (ship_base != null)
			{
				bool hasFinisher = DataContext.skill_finisher_captain.ContainsKey(ship_base.f_skl_id);
				if (vCost != null)
				{
					vCost.text = ship_base.cost_arena.ToString();
				}
				if (captainActionTrader != null && hasFinisher)
				{
					captainActionTrader.text = DataContext.skill_finisher_captain[ship_base.f_skl_id].name;
					if (m_sprShipActionTrade != null)
					{
						string weaponAttrName = IconUnitViewBriefPanel.GetWeaponAttrName(DataContext.skill_finisher_captain[ship_base.f_skl_id].attr);
						m_sprShipActionTrade.gameObject.SetActive(weaponAttrName != string.Empty);
						m_sprShipActionTrade.spriteName = weaponAttrName;
					}
				}
				if (btnDetailTrader != null)
				{
					btnDetailTrader.gameObject.SetActive(hasFinisher);
					btnDetailTrader.onClick = delegate
					{
						CardDetailWindowShipAction.CreateWindow().NormalOpen(ship_base);
					};
				}
				if (!isLvUp)
				{
					TextureLoader.SetID(m_tex_ship_rarity, TextureUtil.Path.RARE_ICON, ship_base.rarity);
				}
				m_trade_txt_ship_name_ship.text = ship_base.ship_name;
				m_trade_txt_ship_name_captain.text = ship_base.cap_name;
				UILabel lvMaxLabel = m_trade_txt_ship_param_lv_max;
				int lvMax = GameDef.SHIP_MAXLV;
				m_trade_txt_ship_param_lv_max_enforce.text = "/" + lvMax.ToString();
				lvMaxLabel.text = "/" + lvMax.ToString();
				// Attack uses the current shipInfo.lv in both modes, not the post-enforce level.
				m_trade_txt_ship_param_atk.text = ship_base.GetAtk(shipInfo.lv).ToString();
				m_txt_ship_info_lv_max.gameObject.SetActive(true);
				int confirmLv = shipInfo.lv;
				// Enforce previews one level up with linear growth, stat = base + per-level * (lv
				// - 1). For lv 3, hp 100 and hp_a 5: before is 100+5*2=110, after (lv 4) is
				// 100+5*3=115.
				if (is_enforce)
				{
					int lvBefore = confirmLv;
					int gainStepsBefore = confirmLv - 1;
					confirmLv++;
					int gainStepsAfter = confirmLv - 1;
					m_trade_txt_ship_param_lv_before.text = lvBefore.ToString();
					m_trade_txt_ship_param_hp_before.text = (ship_base.hp + ship_base.hp_a * gainStepsBefore).ToString();
					m_trade_txt_ship_param_recover_before.text = (ship_base.rec + ship_base.rec_a * gainStepsBefore).ToString();
					m_trade_txt_ship_param_lv_after.text = confirmLv.ToString();
					m_trade_txt_ship_param_hp_after.text = (ship_base.hp + ship_base.hp_a * gainStepsAfter).ToString();
					m_trade_txt_ship_param_recover_after.text = (ship_base.rec + ship_base.rec_a * gainStepsAfter).ToString();
					SetTradeObjectActive(false, true);
				}
				else
				{
					// A new ship is previewed at level 1 with its base hp and rec.
					m_trade_txt_ship_param_lv.text = "1";
					m_trade_txt_ship_param_hp.text = ship_base.hp.ToString();
					m_trade_txt_ship_param_recover.text = ship_base.rec.ToString();
					SetTradeObjectActive(true, false);
				}
				UILabel yesBtnNormalLabel = m_trade_txt_btn_yes_normal;
				// Chosen by shipInfo.lv, not by is_enforce: lv 0 or less gets the obtain wording,
				// anything else the enforce wording, and both yes buttons share it.
				string yesBtnLabel = ((shipInfo.lv <= 0) ? Localization.Get("TRADER_PANEL_PARTS_CONFIRM_BTN_YES") : Localization.Get("TRADER_PANEL_SHIP_CONFIRM_BTN_ENFORCE"));
				m_trade_txt_btn_yes_pvp.text = yesBtnLabel;
				yesBtnNormalLabel.text = yesBtnLabel;
				// confirmLv is the post-enforce level, so enforcing from 9 to 10 already shows
				// skl_id2. The green color tag is added only when enforcing, but the level-max
				// tween is enabled whenever skill 2 resolves.
				if (confirmLv >= 10)
				{
					if (ship_base.skl_id2 > 0)
					{
						SSvSkillCaptainBaseData skillCaptainBaseData = DataContext.GetSkillCaptainBaseData(ship_base.skl_id2);
						if (skillCaptainBaseData != null)
						{
							m_trade_txt_ship_skill_name.text = ((!is_enforce) ? skillCaptainBaseData.name : ("[00ff00]" + skillCaptainBaseData.name));
							m_trade_txt_ship_skill_detail.text = ((!is_enforce) ? skillCaptainBaseData.detail : ("[00ff00]" + skillCaptainBaseData.detail));
							m_anim_ship_info_lv_max.enabled = true;
						}
					}
				}
				else if (ship_base.skl_id > 0)
				{
					SSvSkillCaptainBaseData skillCaptainBaseData = DataContext.GetSkillCaptainBaseData(ship_base.skl_id);
					if (skillCaptainBaseData != null)
					{
						m_trade_txt_ship_skill_name.text = skillCaptainBaseData.name;
						m_trade_txt_ship_skill_detail.text = skillCaptainBaseData.detail;
					}
				}
				m_txt_ship_cost.text = ship_base.cost.ToString();
				// Stored only after every lookup above succeeded, so yes can act only on a fully
				// shown ship.
				m_trade_requester = request_ship_trade;
				m_ship_info = shipInfo;
				voiceController.InitCaptain(ship_base);
			}
		}
		// Becomes true when any material need exceeds the user's stock; it keeps yes disabled and
		// selects the help text.
		bool is_active = false;
		// Logs a change action for lv 0 and a reinforcement action otherwise, then disables the
		// yes and no buttons before calling the requester.
		m_btn_yes_normal.onClick = delegate
		{
			if (m_trade_requester != null && m_ship_info != null)
			{
				Heaven.ToolLog.SetLogAction((m_ship_info != null && m_ship_info.lv == 0) ? LogActionDef.MTRADER_SHIP_CHANGE_EXEC : LogActionDef.MTRADER_SHIP_REINFORCEMENT_EXEC);
				SetYesBtnActive(false);
				SetNoBtnActive(false);
				m_trade_requester(m_ship_info);
			}
		};
		// The PVP buttons share the normal buttons' handlers.
		m_btn_yes_pvp.onClick = m_btn_yes_normal.onClick;
		// Does nothing without BackDelegate; otherwise it logs the cancel, asks traderView to
		// update its material countdown and goes back.
		m_btn_no_normal.onClick = delegate
		{
			if (BackDelegate != null)
			{
				Heaven.ToolLog.SetLogAction((m_ship_info != null && m_ship_info.lv == 0) ? LogActionDef.MTRADER_SHIP_CHANGE_CANCEL : LogActionDef.MTRADER_SHIP_REINFORCEMENT_CANCEL);
				traderView.UpdateMaterialCountDown();
				BackDelegate();
			}
		};
		m_btn_no_pvp.onClick = m_btn_no_normal.onClick;
		// Each of the four materials is compared with the matching UserInfo stock; a shortage
		// wraps the count in a red NGUI color tag closed by [-]. With ma 50 and MaterialAlpha 30,
		// the label shows 50 in red. The pvp labels repeat the same checks.
		m_trade_txt_RequireMat1_normal.text = shipInfo.ma.ToString();
		if (shipInfo.ma > UserInfo.Inst.MaterialAlpha)
		{
			is_active = true;
			m_trade_txt_RequireMat1_normal.text = "[FF0000]" + m_trade_txt_RequireMat1_normal.text + "[-]";
		}
		m_trade_txt_RequireMat2_normal.text = shipInfo.mb.ToString();
		if (shipInfo.mb > UserInfo.Inst.MaterialBeta)
		{
			is_active = true;
			m_trade_txt_RequireMat2_normal.text = "[FF0000]" + m_trade_txt_RequireMat2_normal.text + "[-]";
		}
		m_trade_txt_RequireMat3_normal.text = shipInfo.mc.ToString();
		if (shipInfo.mc > UserInfo.Inst.MaterialGamma)
		{
			is_active = true;
			m_trade_txt_RequireMat3_normal.text = "[FF0000]" + m_trade_txt_RequireMat3_normal.text + "[-]";
		}
		m_trade_txt_RequireMat4_normal.text = shipInfo.md.ToString();
		if (shipInfo.md > UserInfo.Inst.MaterialDelta)
		{
			is_active = true;
			m_trade_txt_RequireMat4_normal.text = "[FF0000]" + m_trade_txt_RequireMat4_normal.text + "[-]";
		}
		m_trade_txt_RequireMat1_pvp.text = shipInfo.ma.ToString();
		if (shipInfo.ma > UserInfo.Inst.MaterialAlpha)
		{
			is_active = true;
			m_trade_txt_RequireMat1_pvp.text = "[FF0000]" + m_trade_txt_RequireMat1_pvp.text + "[-]";
		}
		m_trade_txt_RequireMat2_pvp.text = shipInfo.mb.ToString();
		if (shipInfo.mb > UserInfo.Inst.MaterialBeta)
		{
			is_active = true;
			m_trade_txt_RequireMat2_pvp.text = "[FF0000]" + m_trade_txt_RequireMat2_pvp.text + "[-]";
		}
		m_trade_txt_RequireMat3_pvp.text = shipInfo.mc.ToString();
		if (shipInfo.mc > UserInfo.Inst.MaterialGamma)
		{
			is_active = true;
			m_trade_txt_RequireMat3_pvp.text = "[FF0000]" + m_trade_txt_RequireMat3_pvp.text + "[-]";
		}
		m_trade_txt_RequireMat4_pvp.text = shipInfo.md.ToString();
		if (shipInfo.md > UserInfo.Inst.MaterialDelta)
		{
			is_active = true;
			m_trade_txt_RequireMat4_pvp.text = "[FF0000]" + m_trade_txt_RequireMat4_pvp.text + "[-]";
		}
		// Yes needs no shortage and a level below SHIP_MAXLV; no is always enabled.
		SetYesBtnActive(!is_active && shipInfo.lv < GameDef.SHIP_MAXLV);
		SetNoBtnActive(true);
		// The level-max message wins over the shortage message; with neither, the help text is
		// empty.
		if (shipInfo.lv >= GameDef.SHIP_MAXLV)
		{
			m_trade_txt_HelpText.text = Localization.Get("TRADER_PANEL_SHIP_CONFIRM_TXT_SHIP_ALREADY_LV_MAX");
		}
		else if (is_active)
		{
			m_trade_txt_HelpText.text = Localization.Get("TRADER_PANEL_PARTS_CONFIRM_TXT_HELP_INSUFFICIENT_MATERIAL");
		}
		else
		{
			m_trade_txt_HelpText.text = string.Empty;
		}
	}

	/// <summary>
	/// Switches both force labels to the max text and tints the level, vs level, hp and recover
	/// labels with one fixed color.
	/// </summary>
	public void EnableMaxModeUI(int capID)
	{
		m_txt_force_max.text = Localization.Get("CARD_DETAIL_FORCE_MAX_LABEL");
		m_txt_vsforce_max.text = m_txt_force_max.text;
		Color color = new Color(1f, 0.9f, 0.1f, 1f);
		m_txt_ship_param_vs_lv.color = color;
		m_txt_ship_param_lv.color = color;
		m_txt_ship_param_hp.color = color;
		m_txt_ship_param_recover.color = color;
	}

	/// <summary>
	/// Toggles each button through its NGUIWidgetSwitch rather than its GameObject; null buttons
	/// and buttons without that component are skipped.
	/// </summary>
	public void SetYesBtnActive(bool is_active)
	{
		UIEventListener[] yesBtns = new UIEventListener[2] { m_btn_yes_normal, m_btn_yes_pvp };
		foreach (UIEventListener btn in yesBtns)
		{
			if (!(btn != null))
			{
				continue;
			}
			NGUIWidgetSwitch widgetSwitch = btn.GetComponent<NGUIWidgetSwitch>();
			if (widgetSwitch != null)
			{
				widgetSwitch.SetActive(is_active, false);
			}
		}
	}

	public void SetNoBtnActive(bool is_active)
	{
		UIEventListener[] noBtns = new UIEventListener[2] { m_btn_no_normal, m_btn_no_pvp };
		foreach (UIEventListener btn in noBtns)
		{
			if (!(btn != null))
			{
				continue;
			}
			NGUIWidgetSwitch widgetSwitch = btn.GetComponent<NGUIWidgetSwitch>();
			if (widgetSwitch != null)
			{
				widgetSwitch.SetActive(is_active, false);
			}
		}
	}

	/// <summary>
	/// Null lists and null entries are skipped.
	/// </summary>
	private void SetTradeObjectActive(bool is_obtain_obj_active, bool is_enforce_obj_active)
	{
		if (m_obj_param_obtain_ship != null)
		{
			foreach (GameObject item in m_obj_param_obtain_ship)
			{
				if (item != null)
				{
					item.SetActive(is_obtain_obj_active);
				}
			}
		}
		if (m_obj_param_enforce_ship != null)
		{
			foreach (GameObject item in m_obj_param_enforce_ship)
			{
				if (item != null)
				{
					item.SetActive(is_enforce_obj_active);
				}
			}
		}
	}

	/// <summary>
	/// Resets both layouts: text labels become "-" and skill names empty, action labels show the
	/// none text, attribute sprites are hidden, and detail buttons get empty handlers so an old
	/// closure cannot open a previous captain. The rarity texture, m_txt_ship_cost, the title, the
	/// trade attack and the before/after labels are not reset here.
	/// </summary>
	private void InitDefaultParam()
	{
		m_txt_ship_name_ship.text = "-";
		m_txt_ship_name_detail.text = "-";
		m_txt_ship_name_captain.text = "-";
		m_txt_ship_param_lv.text = "-";
		m_txt_ship_param_lv_max.text = "-";
		m_txt_ship_param_hp.text = "-";
		m_txt_ship_param_recover.text = "-";
		m_txt_ship_skill_name.text = string.Empty;
		m_txt_ship_skill_detail.text = "-";
		m_trade_txt_ship_name_ship.text = "-";
		m_trade_txt_ship_name_captain.text = "-";
		m_trade_txt_ship_param_lv.text = "-";
		m_trade_txt_ship_param_lv_max.text = (m_trade_txt_ship_param_lv_max_enforce.text = "-");
		m_trade_txt_ship_param_hp.text = "-";
		m_trade_txt_ship_param_recover.text = "-";
		m_trade_txt_ship_skill_name.text = string.Empty;
		m_trade_txt_ship_skill_detail.text = "-";
		m_trade_txt_RequireMat1_normal.text = "-";
		m_trade_txt_RequireMat2_normal.text = "-";
		m_trade_txt_RequireMat3_normal.text = "-";
		m_trade_txt_RequireMat4_normal.text = "-";
		m_trade_txt_RequireMat1_pvp.text = "-";
		m_trade_txt_RequireMat2_pvp.text = "-";
		m_trade_txt_RequireMat3_pvp.text = "-";
		m_trade_txt_RequireMat4_pvp.text = "-";
		if (captainActionNormal != null)
		{
			captainActionNormal.text = Localization.Get("CARD_DETAIL_SHIP_ACTION_NONE");
		}
		if (m_sprShipAction != null)
		{
			m_sprShipAction.gameObject.SetActive(false);
		}
		if (btnDetailNormal != null)
		{
			btnDetailNormal.onClick = delegate
			{
			};
		}
		if (captainActionTrader != null)
		{
			captainActionTrader.text = Localization.Get("CARD_DETAIL_SHIP_ACTION_NONE");
		}
		if (m_sprShipActionTrade != null)
		{
			m_sprShipActionTrade.gameObject.SetActive(false);
		}
		if (btnDetailTrader != null)
		{
			btnDetailTrader.onClick = delegate
			{
			};
		}
		if (vCost != null)
		{
			vCost.text = string.Empty;
		}
	}
}
