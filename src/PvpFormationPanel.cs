#if !BATTLE_ONLY_CLIENT && !UNITY_EDITOR
#define RECORD_ACTION_LOG
#endif
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ServerDataDefine;


public class PvpFormationPanel : ObjectGroupTransformerBaseView
{
    [SerializeField] protected Transform m_topMenuParent;
    [SerializeField] protected Transform m_bottomMenuParent;

    [SerializeField]
    protected GameObject m_ComboObj;
    [SerializeField]
    UILabel m_ComboCount;

    GameObject m_CenterObjTarget;
    [SerializeField] GameObject m_CenterObj;
    [SerializeField] GameObject m_CenterObjSeiha;
    [SerializeField] Transform m_TransCenterSpCell = null;
    [SerializeField] PvpCaptainSkillManager captainSkillManager;

    #region sprite_parameters
    const string m_sprname_topline_red = "pvp_setting_top_line_red";
    const string m_sprname_topline_blue = "pvp_setting_top_line_blue";
    const string m_sprname_bottomline_red = "pvp_setting_under_line_red";
    const string m_sprname_bottomline_blue = "pvp_setting_under_line_blue";
    const string m_sprname_line_red = "pvp_setting_line_red";
    const string m_sprname_line_blue = "pvp_setting_line_blue";

    const string m_sprname_title_atk_l = "pvp_setting_font_def_red";
    const string m_sprname_title_atk_r = "pvp_setting_font_atk_blue";
    const string m_sprname_title_def_l = "pvp_setting_font_atk_red";
    const string m_sprname_title_def_r = "pvp_setting_font_def_blue";

    public const string m_sprname_r_slot_base_atk = "pvp_setting_empty_plate_base_blue";
    public const string m_sprname_r_slot_base = "pvp_setting_enemy_plate_base_blue";
    public const string m_sprname_r_slot_base_def = "pvp_setting_empty_plate_base_blue";
    public const string m_sprname_l_slot_base_atk = "pvp_setting_enemy_plate_base_red2";
    public const string m_sprname_l_slot_base_def = "pvp_setting_enemy_plate_base_red";
    public const string m_sprname_support_base = "pvp_setting_support_plate_off";
    public const string m_sprname_support_plus = "pvp_setting_support_plate_on";

    public const string m_sprname_decide_atk = "pvp_setting_btn_c_0";
    public const string m_sprname_decide_def = "pvp_setting_btn_c_1";
    public const string m_sprname_decide_seiha = "pvp_setting_btn_c_2";
    #endregion

    #region btn_control_members
    protected UIEventListener m_btn_battle;
    [SerializeField] UIEventListener m_btn_battle_arena;
    [SerializeField] protected UIEventListener m_btn_battle_seiha;

    [SerializeField] UISprite m_spr_left_top_line;
    [SerializeField] UISprite m_spr_left_bottom_line;
    [SerializeField] List<UISprite> m_spr_lines_l = new List<UISprite>();
    [SerializeField] UISprite m_title_left;
    [SerializeField] PvpFormationPanelLeaderSkillColumn m_leader_skill_left;
    [SerializeField] UISprite m_spr_right_top_line;
    [SerializeField] UISprite m_spr_right_bottom_line;
    [SerializeField] List<UISprite> m_spr_lines_r = new List<UISprite>();
    [SerializeField] UISprite m_title_right;
    [SerializeField] PvpFormationPanelLeaderSkillColumn m_leader_skill_right;

    [SerializeField] GameObject seihaInfo;
    [SerializeField]
    protected UILabel txtWaveCount;
    [SerializeField]
    UILabel txtUseAp;
    [SerializeField]
    UILabel txtStage;
    [SerializeField]
    UILabel txtLandform;
    [SerializeField]
    UILabel txtBackground;
    [SerializeField]
    UILabel txtQuestGroup;
    [SerializeField]
    UILabel txtQuestName;
    [SerializeField]
    UILabel txtQuestLandform;
    [SerializeField]
    UILabel txtQuestBackground;

    [SerializeField] GameObject infoSeiha;
    [SerializeField] GameObject infoQuest;

    [SerializeField] ApCounter apCounter;

    [SerializeField] Animation m_anim_leader_sel;
    [SerializeField] UIEventListener m_btn_leader_sel;
    [SerializeField] UIEventListener m_btn_leader_decide;
    [SerializeField] UIEventListener m_btn_chg_info;
    [SerializeField] protected UIEventListener m_btn_panel_chg;
    [SerializeField] Transform m_card_sel_win_parent;
    [SerializeField] protected EpCounter m_ep_counter;
    [SerializeField] GameObject m_timer;

    // 隊フォーメーション.
    [SerializeField]
    GameObject rootTeamSelect;
    [SerializeField]
    UIEventListener btn_team_select;
    [SerializeField]
    GameObject rootTeamSelectClosed;
    [SerializeField]
    GameObject rootTeamSelectOpened;
    [SerializeField]
    UILabel textSelectedTeam;
    [SerializeField]
    UIEventListener btnSaveFormation;
    [SerializeField]
    GameObject rootBtnSaveFormationOn;
    [SerializeField]
    GameObject rootBtnSaveFormationOff;

    // 防衛ログフォーメーション.
    [SerializeField]
    UIEventListener btnLogDetail;
    [SerializeField]
    UIEventListener btnCounterAttack;
    [SerializeField]
    GameObject nullTurn;
    [SerializeField]
    GameObject objDefSuccess;
    [SerializeField]
    GameObject objDefFailure;
    [SerializeField]
    GameObject nullNameR;
    [SerializeField]
    GameObject nullNameL;
    [SerializeField]
    GameObject nulllENPoint;
    [SerializeField]
    GameObject nulllCost;
    [SerializeField]
    GameObject nulllCostEnemy;
    [SerializeField]
    UILabel txtNameR;
    [SerializeField]
    UILabel txtNameL;
    [SerializeField]
    UILabel txtRateR;
    [SerializeField]
    UILabel txtRateL;
    [SerializeField]
    UILabel txtTurn;
    [SerializeField]
    UILabel txtENPoint;
    [SerializeField]
    UILabel txtCost;
    [SerializeField]
    UILabel txtCostEnemy;
    [SerializeField]
    SprColorChange[] sprColChange;
    [SerializeField]
    public GameObject[] objRookieOff;
    #endregion

    #region private_fields

    [SerializeField]
    protected List<PvpFormationCardIcon> m_formation_left = new List<PvpFormationCardIcon>();
    [SerializeField]
    public List<PvpFormationCardIcon> m_formation_right = new List<PvpFormationCardIcon>();

    // 隊フォーメーション.
    protected int selectedTeamIndex = -1;
    Vector3 defPosTeamSelectOpeaned;
    int[] team_cost = new int[10];

    private int m_scene_mode = (int)SCENE_MODE.ALLY_SELECT_MODE;
    private PvPPartyConnector m_UpdateConnector = new PvPPartyConnector();
    private Procedure m_ConnectProc = new Procedure();
    private SSvArenaParty[] m_party_ally_cache_list = new SSvArenaParty[10];
    private int m_user_id = -1;
    private string m_enemy_name = string.Empty;
    private System.Action sendMessageBack;
    private bool isReqGotoBattle = false;

    [SerializeField] UIEventListener m_decideBtnListener;
    [SerializeField] GameObject[] m_disableFromLauncherObjList;

    #endregion

    #region enums

    public enum PVP_FORMATION_MANIPULATE_STATUS
    {
        PVP_MANIPULATE_STATUS_UNIT_SEL = 0,
        PVP_MANIPULATE_STATUS_SUPPORT_SEL = 1,
        PVP_MANIPULATE_STATUS_LEADER_SEL = 2,
        PVP_MANIPULATE_STATUS_LOG_DETAIL = 3,
    }

    #endregion

    public void SetCenterObjActive(bool is_active) {
		if (m_CenterObjTarget != null) {
			m_CenterObjTarget.SetActive (is_active);
		
		}
	}

    #region private_valiable
    private int cost_limit = 0;
	private int help_posi = 0;
    private bool is_from_launcher = false;
    private PvpFormationCardIcon last_touched = null;
    private PvpFormationCardIcon record_leader = null;
    private PvpFormationCardIcon leader_select_record_leader = null;
    private Action<bool> leader_save_hook_delegate = null;
    private PVP_FORMATION_MANIPULATE_STATUS m_manipulate_status = PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_UNIT_SEL;
    private SSvArenaParty m_party_ally_cache = null;
    private PVPLogDetailDialog.Data m_log_data = null;
    private bool m_is_rival = false;
    private SSvArenaRensyoBonusBaseData m_rensyo_bns = null;
    private bool m_is_revenge = false;
    private int m_enemy_type = 0;
    private long m_log_id = 0;
    private PvpFormationMain.BATTLE_TYPE m_battle_type = PvpFormationMain.BATTLE_TYPE.ARENA_PLAYER;
    private PvPUnitListWindow m_card_window = null;
    public PvpFormationCardIcon m_window_caller = null;
    bool is_vs_seiha = false;

    int normal_ap = 0;
    int campaign_ap = 0;
    long campaign_end_time = 0;
    bool is_guild_pvp = false;
    bool is_multi = false;
    bool is_vs_quest = false;
    bool is_vs_rookie = false;
    bool show_enemy_vcost = false;
    bool isForceGuardianCheck = false;

    UnitDetailPvpStatus pvpStatus = null;
    IconShipViewArenaShipPanel pvpShipStatus = null;
    UnitDetailPvpStatus.TAB pvpStatusCurrent = UnitDetailPvpStatus.TAB.DETAILS;
    PvpFormationCardIcon nowSelected = null;
    private System.Action m_finish_action = null;

    #endregion

    public int GuardianPosi
    {
        get
        {
            if(m_formation_right != null && m_formation_right.Count > 0)
            {
                //ガーディアンのスロットは最後のスロット
                return (m_formation_right.Count - 1);
            }
            return -1;
        }
    }
    public int ShipPosi
    {
        get
        {
            if (m_formation_right != null && m_formation_right.Count > 0)
            {
                //艦長のスロットは最後から2番目のスロット
                return (m_formation_right.Count - 2);
            }
            return -1;
        }
    }
	public int SceneMode {
		get { return m_scene_mode; }
	}

	public PVP_FORMATION_MANIPULATE_STATUS ManipulateStatus
    {
        get { return this.m_manipulate_status; }
    }

	public void SetPanelChangeBtnStatus(bool status) {
		NGUIWidgetSwitch swt = m_btn_panel_chg.GetComponent<NGUIWidgetSwitch>();
		if (swt != null)
			swt.SetActive (status, false);
	}

	public string SeihaStage
	{
		set
		{
			if (txtStage) txtStage.text = value;
		}
	}
	public string SeihaLandform
	{
		set
		{
			if (txtLandform) txtLandform.text = value;
		}
	}
	public string SeihaBackground
	{
		set
		{
			if (txtBackground) txtBackground.text = value;
		}
	}
	public void SetQuestInfo(SSvQuestBaseData basedata)
	{
		if (infoSeiha) infoSeiha.SetActive(false);
        if (infoQuest) infoQuest.SetActive(true);
        if (txtQuestGroup)
        {
            SSvQuestStoryBaseData storyBasedata = DataContext.GetQuestStoryBaseData(basedata.story_id);
            if(storyBasedata != null)
            {
                txtQuestGroup.text = storyBasedata.name;
            }
        }
        if (txtQuestName) txtQuestName.text = basedata.name;

        SSvStageBaseData stageBasedata = DataContext.GetStageBaseData(basedata.stage_id);
		if (stageBasedata == null) return;

		if (txtQuestLandform) txtQuestLandform.text = DataContext.GetFieldTypeName(stageBasedata.type);
		if (txtQuestBackground) txtQuestBackground.text = stageBasedata.name;

		if (m_timer != null) m_timer.SetActive(basedata.time_limit > 0);
	}

    public bool IsChangedFormation()
    {
        return IsFormationChanged();
    }

	// リフレッシュボタンがわりのメソッド.
	public void RedrawCurrentTeam()
	{
		DrawTargetTeamInfo (selectedTeamIndex, (int idx) => {}, null);
	}

    private bool IsFormationChanged()
    {
        if (m_scene_mode == (int)SCENE_MODE.LOG_DEFENSE_MODE)
        {
            return false;
        }
        if (m_party_ally_cache != null && m_formation_right != null)
        {
            System.Func<SSvCard, long, bool> isSameCard = delegate(SSvCard card, long uniq_id)
            {
                if (card == null)
                {
                    return (uniq_id == 0);
                }
                else
                {
                    return ((card.uniq_id == uniq_id) && (uniq_id > 0));
                }
            };

            int param_cnt = GetArenaUnitMax();
            if (m_party_ally_cache.unit != null)
            {
                if (param_cnt > m_party_ally_cache.unit.Length)
                {
                    param_cnt = m_party_ally_cache.unit.Length;
                }
                
                int unit_no_helper = 0;
                for (int i = 0; i < param_cnt; ++i)
                {
                    SSvUnit unit = m_party_ally_cache.unit[i];
                    if(unit != null && unit.posi < m_formation_right.Count)
                    {
                        PvpFormationCardIcon current = m_formation_right[unit.posi];
                        if (current.m_is_help_card)
                        {
                            continue;
                        }
                        else if(isSameCard(current.m_main_card, unit.uid) == false)
                        {
                            return true;
                        }
                        else if((unit.uid == m_party_ally_cache.leader) != current.IsLeader)
                        {
                            return true;
                        }
                        ++unit_no_helper;
                    }
                }
                if(GetAllyUnitCount(false) != unit_no_helper)
                {
                    return true;
                }
            }

            if ((m_party_ally_cache.gunit == null) != (m_formation_right[GuardianPosi].m_main_card == null))
            {
                return true;
            }
            else if(m_party_ally_cache.gunit != null && 
                isSameCard(m_formation_right[GuardianPosi].m_main_card, m_party_ally_cache.gunit.uid) == false)
            {
                return true;
            }

            if ((m_party_ally_cache.captain == null) != (m_formation_right[ShipPosi].m_main_card == null))
            {
                return true;
            }
            else if (m_party_ally_cache.captain != null &&
                isSameCard(m_formation_right[ShipPosi].m_main_card, m_party_ally_cache.captain.uid) == false)
            {
                return true;
            }
        }
        return false;
    }

    public void OpenExitDialog(System.Action nextAction)
    {
        System.Action execNextAction = delegate ()
        {
            if (nextAction != null)
            {
                nextAction();
            }
        };

        if(this.IsFormationChanged())
        {
            CommonDialog.ShowYesNo(
                Localization.Get("PVP_FORMATION_EXIT_POP_WINDOW_FORMATION_CHANGED_TITLE"),
                Localization.Get("PVP_FORMATION_EXIT_POP_WINDOW_FORMATION_CHANGED_TXT_MSG"),
                ButtonColor.Green,
                Localization.Get("PVP_FORMATION_EXIT_POP_WINDOW_FORMATION_CHANGED_BTN_OK"), 
                delegate ()
                {
                    execNextAction();
                    CommonDialog.ClosePeekDialog();
                },
                ButtonColor.Red,
                Localization.Get("PVP_FORMATION_EXIT_POP_WINDOW_FORMATION_CHANGED_BTN_CANCEL"),
                null
                );
        }
        else
        {
            execNextAction();
        }
    }

    public void SetAllyInfo(SSvArenaParty[] res_party, int selectIndex, Action<int> selectedPartyIndexDelegate)
    {
        for(int i = 0; i < 10; ++i)
        {
            m_party_ally_cache_list[i] = Array.Find(res_party, a => a.pt_no == i);
            if(m_party_ally_cache_list[i] == null)
            {
                m_party_ally_cache_list[i] = new SSvArenaParty() {
                    pt_no = i,
                };
            }
            SetTeamCost(m_party_ally_cache_list[i].unit, i);
        }

        if(res_party.Length <= selectIndex)
        {
            selectIndex = 0;
        }
        DrawTargetTeamInfo (selectIndex, selectedPartyIndexDelegate, delegate (PvpFormationCardIcon leader_icon)
        {
            record_leader = leader_icon;
        });
    }

    void DrawTargetTeamInfo (int index, Action<int> selectedPartyIndexDelegate, Action<PvpFormationCardIcon> record_leader_calllback)
	{
        if(m_party_ally_cache_list.Length <= index)
        {
            return;
        }

        selectedTeamIndex = index;
        if (m_scene_mode == (int)SCENE_MODE.ENEMY_SELECT_MODE) {
			selectedPartyIndexDelegate (selectedTeamIndex);
		}

        m_party_ally_cache = m_party_ally_cache_list[selectedTeamIndex];

        ResetIconSlot (m_formation_right);
		SetIconInfo (m_formation_right, m_party_ally_cache, false, (m_scene_mode != (int)SCENE_MODE.ENEMY_SELECT_MODE), record_leader_calllback);

		UpdateIconStatus (false);
        UpdateTeamSaveButton();

        textSelectedTeam.text = string.Format(Localization.Get("PVP_FORMATION_TEAMSELECT_TEAMNUM"), selectedTeamIndex + 1);

        if (rootTeamSelectOpened != null)
        {
            for (int i = 0; i < 10; ++i)
            {
                Transform tr = rootTeamSelectOpened.transform.Find(string.Format("null_btn_team/spr_btn_team{0}/spr_btn_team_active", i + 1));
                if (tr)
                {
                    tr.gameObject.SetActive(i == selectedTeamIndex);
                    tr.parent.GetComponent<BoxCollider>().enabled = i != selectedTeamIndex;
                }
                this.UpdateCostOverInfo(i);
            }
        }
    }

    private void SetTeamCost(SSvUnit[] unit_list, int i)
    {
        this.team_cost[i] = GetTeamUnitTotalCost(unit_list);
        this.UpdateCostOverInfo(i);
    }

    private void UpdateCostOverInfo(int i)
    {
        Transform tr = rootTeamSelectOpened.transform.Find(string.Format("null_btn_team/spr_btn_team{0}/spr_mark_costover", i + 1));
        if(tr)
        {
            tr.gameObject.SetActive((this.cost_limit > 0) && (this.team_cost[i] > this.cost_limit));
        }
    }

    void SetIconInfo (List<PvpFormationCardIcon> icon_list, SSvArenaParty res_party, bool is_enemy, bool is_enable_guardian, Action<PvpFormationCardIcon> record_leader_callback)
	{
		if (icon_list != null && res_party != null) {
			foreach (PvpFormationCardIcon icon in icon_list) {
                icon.m_is_help_card = false;
                icon.m_user_id = -1;
            }

			int param_cnt = GetArenaUnitMax ();
			if (res_party.unit != null) {
				if (param_cnt > res_party.unit.Length) {
					param_cnt = res_party.unit.Length;
				}
                List<int> helperPosiList = new List<int>() { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
                for (int i = 0; i < param_cnt; ++i) {
					SSvUnit unit = res_party.unit [i];
					if (unit != null) {
						int unitPosi = unit.posi;
						if (unitPosi < icon_list.Count) {
                            if(helperPosiList.Contains(unitPosi))
                            {
                                helperPosiList.Remove(unitPosi);
                            }
							SSvCard unitCard = DataContext.ForceConvertToCard (unit);
							icon_list [unitPosi].m_main_card = unitCard;
							icon_list [unitPosi].m_main_pilot = unit.chip != null ? unit.chip : UserInfo.Inst.GetPilotChipBySSvCard (unitCard);
                            if (is_enemy) {
								icon_list [unitPosi].m_enemy_unit = unit;
							}
							if (unit.uid == res_party.leader) {
								icon_list [unitPosi].IsLeader = true;

                                if (record_leader_callback != null)
                                {
                                    record_leader_callback(icon_list[unitPosi]);
                                }
                            }
                        }
					}
				}

                if (PvpFormationMain.Instance != null)
                {
                    SSvUnit helperUnit = PvpFormationMain.Instance.HelpUnit;
                    if (helperUnit != null)
                    {
                        PvpFormationCardIcon icon = icon_list[helperPosiList[0]];
                        icon.m_main_card = DataContext.ForceConvertToCard(helperUnit);
                        icon.m_main_pilot = helperUnit.chip;
                        icon.m_is_help_card = true;
                        icon.m_user_id = PvpFormationMain.Instance.HelpUserId;
                        icon.SetHelperMark();

                        if (icon.m_main_pilot != null)
                        {
                            icon.isDesignated = icon.m_main_pilot.personalize_id == icon.m_main_card.bid ? true : false;
                        }
					}
                }
			}

			// ガーディアン欄はガーディアンのスロット枠を利用.
			if (is_enable_guardian) {
				icon_list [icon_list.Count-1].m_main_card = DataContext.ForceConvertToCard(res_party.gunit);
				icon_list [icon_list.Count-1].m_main_pilot = res_party.gunit != null ? res_party.gunit.chip : null;
				icon_list [icon_list.Count-1].m_enemy_unit = res_party.gunit;
			}

            // 艦長欄は艦長のスロット枠を利用.
            icon_list[ShipPosi].m_main_card = DataContext.ForceConvertToCard(res_party.captain);
            icon_list[ShipPosi].m_main_pilot = null;

            SetShipInfo(icon_list, is_enemy);

            bool isViewableV = !is_enemy || this.show_enemy_vcost;

            if (m_manipulate_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_LOG_DETAIL) {
				int item_count = m_log_data.item.Count;
				if (item_count > 0) {
					PVPLogDetailDialog.Item item = m_log_data.item [item_count - 1];
					System.Collections.Generic.List<int> dead_list = is_enemy ? item.tgt_dead : item.own_dead;
					for (int i = 0; i < icon_list.Count; ++i) {
                        icon_list[i].UpdateIconDraw(true, 0, dead_list.Contains(i), false, isViewableV);
                    }
				}
			} else {
				for (int i = 0; i < icon_list.Count; ++i) {
                    int tgt_user_id = icon_list[i].m_is_help_card ? PvpFormationMain.Instance.HelpUserId : -1;
                    icon_list[i].UpdateIconDraw(is_anim: true, user_id: tgt_user_id, show_enemy_vcost: isViewableV);
				}
			}
		}
	}

    protected virtual void SetShipInfo(List<PvpFormationCardIcon> icon_list, bool is_enemy)
    {
        var ship_icon = icon_list[ShipPosi];
        if (ship_icon == null) return;

        var skill_list = new List<SSvSkillCaptainArenaBaseData>();
        try
        {
            if (ship_icon.m_main_card == null)
            {
                return;
            }
            var captain = DataContext.GetCaptainBaseData(ship_icon.m_main_card.bid, false);
            if (captain == null)
            {
                return;
            }
            skill_list = DataContext.GetSkillCaptainArenaBaseDataList(
                DataContext.GetSkillCaptainArenaId(ship_icon.m_main_card.lv, captain)
            );
        }
        finally
        {
            var convMap = DataContext.ConvCaptainSkilMap(skill_list, 9);
            foreach (var item in convMap)
            {
                // 移動するスキル情報を保存.
                icon_list[item.Key].SetCaptainSkill(captainSkillManager, item.Value);
            }
            icon_list[GuardianPosi].SetCaptainSkill(captainSkillManager, new List<SSvSkillCaptainArenaBaseData>());
        }
    }

	public void SetEnemyInfo(SSvArenaSeihaEnemyTeam[] arena_seiha_enemy_wave)
	{
		if(arena_seiha_enemy_wave != null && arena_seiha_enemy_wave.Length > 0)
		{
            var rival = new SSvArenaRivalParty();
			var team = arena_seiha_enemy_wave [arena_seiha_enemy_wave.Length - 1];
			rival.leader = team.leader;
			rival.posi = team.posi;
			rival.unit = team.unit_list;
			rival.gunit = team.gunit;
			rival.img = team.img;
			bool is_boss_win = (team.win_cond == 2);
			if (team.win_cond != 2) {
				rival.leader = 0; // not exist leader.
				rival.posi = -1; // not exist leader.
			}

            // boss
            if(rival.posi == 8)
            {
                var boss = Array.Find(rival.unit, a => a.posi == 8);
                if(boss != null)
                {
                    // ボスに隊長判定が出るので出ないように修正
                    var dummy = Array.Find(rival.unit, a => a.posi == 4);
                    var raid = (team.raid_boss_list == null) ? null : Array.Find(team.raid_boss_list, a => a.raid_boss_id == boss.bid);
                    if(dummy == null && raid != null)
                    {
                        boss.posi = 4;
                        rival.posi = 4;
                    }
                }
            }

            SetEnemyInfo(rival, true, is_boss_win);

			if (txtWaveCount) txtWaveCount.text = arena_seiha_enemy_wave.Length.ToString();
		}
	}

	public void SetEnemyInfo(SSvArenaParty res_party)
	{
		SetIconInfo (m_formation_left, res_party, true, (m_scene_mode == (int)SCENE_MODE.ENEMY_SELECT_MODE), null);
	}

	public void SetEnemyInfo(SSvArenaRivalParty res_party, bool is_enable_gurdian = false, bool is_leader_to_boss = false)
	{
		if (m_formation_left != null && res_party != null) {
			int param_cnt = GetArenaUnitMax ();
			if (res_party.unit != null) {
				if (param_cnt > res_party.unit.Length) {
					param_cnt = res_party.unit.Length;
				}
				for (int i = 0; i < param_cnt; ++i) {
					if (res_party.unit [i] != null && res_party.unit [i].posi < m_formation_left.Count) {
						m_formation_left [res_party.unit [i].posi].m_main_card = DataContext.ForceConvertToCard (res_party.unit [i]);
						m_formation_left [res_party.unit [i].posi].m_main_pilot = res_party.unit [i].chip;
						m_formation_left [res_party.unit [i].posi].m_enemy_unit = res_party.unit [i];
						if (res_party.unit [i].posi == res_party.posi) {
							m_formation_left [res_party.unit [i].posi].IsBoss = true && is_leader_to_boss;
							m_formation_left [res_party.unit [i].posi].IsLeader = true && !is_leader_to_boss;
						}
					}
				}
			}

			// ガーディアン欄はガーディアンのスロット枠を利用.
			if (is_enable_gurdian) {
				m_formation_left [m_formation_left.Count-1].m_main_card = DataContext.ForceConvertToCard(res_party.gunit);
				m_formation_left [m_formation_left.Count-1].m_enemy_unit = res_party.gunit;
            } else {
				m_formation_left [m_formation_left.Count-1].m_main_card = null;
				m_formation_left [m_formation_left.Count-1].m_main_pilot = null;
				m_formation_left [m_formation_left.Count-1].m_enemy_unit = null;
			}

			for (int i = 0; i < m_formation_left.Count; ++i) {
				m_formation_left [i].UpdateIconDraw (is_anim: true, show_enemy_vcost: this.show_enemy_vcost);
				m_formation_left [i].DisableColliderIfEmpty ();
			}
		}
	}

	void ResetIconSlot (List<PvpFormationCardIcon> icon_list, bool close_card_sel_window = true)
	{
		if (icon_list != null) {
			if (icon_list.Count > 0) {
				icon_list [0].ClearLeaderMark ();
				icon_list [0].ClearHelperMark ();

				if (close_card_sel_window) {
					CloseCardSelectWindow ();
				} else {
					ClearFocusMark ();
				}
			}

			for (int i = 0; i < icon_list.Count; ++i) {
				if (icon_list [i] != null) {
					icon_list [i].m_main_card = null;
					icon_list [i].m_main_pilot = null;
					icon_list [i].m_sub_card = null;
					icon_list [i].m_enemy_ship = null;
					icon_list [i].m_enemy_unit = null;
					icon_list [i].m_enemy_support = null;
					icon_list [i].IconStatus = PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_WAIT_SELECT;
					icon_list [i].UpdateIconDraw (is_anim: false);
				}
			}
		}
	}

    #region 艦フォーメーション.
    public bool IsRival
    {
        get { return m_is_rival; }
    }
    #endregion

    public bool IsWindowOpening
    {
        get
        {
            if (m_card_window != null)
            {
                return !m_card_window.ClosingFlag;
            }
            return false;
        }
    }

	#region MonobehaviorPrototype

	protected virtual void Awake()
    {
        this.UpdateAllyIconMemo();
        if (captainSkillManager != null)
        {
            var go = Instantiate(captainSkillManager.gameObject);
            go.SetParent(transform);
            captainSkillManager = go.GetComponent<PvpCaptainSkillManager>();
        }
        // 隊フォーメーション.
        rootTeamSelectOpened.SetActive (true);
        defPosTeamSelectOpeaned = rootTeamSelectOpened.transform.localPosition;
        rootTeamSelectOpened.transform.localPosition = new Vector3 (0, 10000, 0);
	}

	private void Start () 
	{
	}
	
	protected override void Update () 
	{
        this.pro.Execute();

        m_ConnectProc.Execute();
	}

    protected override void OnDestroy()
    {
        if (m_card_window != null)
        {
            m_card_window.ForceClose();
        }
        if (m_ConnectProc != null) {
			m_ConnectProc.Func = null;
		}
		if (m_UpdateConnector != null && m_UpdateConnector.IsConnecting) {
			m_UpdateConnector.Abort ();
		}
        
        if(pvpStatus != null)
        {
            UIManager.RemoveUIObject(pvpStatus.gameObject);
            pvpStatus = null;
        }
        if(pvpShipStatus != null)
        {
            UIManager.RemoveUIObject(pvpShipStatus.gameObject);
            pvpShipStatus = null;
        }
        this.pro.Func = null;

        this._Destroy();
    }

    #endregion

    #region Initialize
    public void Init( 
        int scene_type, bool is_rival, bool is_revenge,int user_id, int enemy_type, string enemy_name, long log_id,
        System.Action close_action, System.Action return_mypage, System.Action<int> teamIndexDelegate, bool error = false, string overRideTitle = null
        )
    {
        this.Init(scene_type, is_rival, is_revenge, false, false, user_id, 0, enemy_type, enemy_name, log_id, close_action, return_mypage, teamIndexDelegate, error, null);
    }

    public void Init(
		int scene_type, bool is_rival, bool is_revenge, bool is_rookie, bool from_launcher, int user_id, int cost, 
        int enemy_type, string enemy_name, long log_id, 
        System.Action close_action, System.Action return_mypage, System.Action<int> teamIndexDelegate, bool error = false, string overRideTitle = null)
    {

        this.m_is_rival = is_rival;
        this.m_is_revenge = is_revenge;

        this.m_user_id = user_id;
        this.m_log_id = log_id;
        this.m_enemy_name = enemy_name;
        this.m_enemy_type = enemy_type;
		this.is_vs_rookie = is_rookie;
        this.is_from_launcher = from_launcher;
		this.cost_limit = cost;

        this.sendMessageBack = close_action;

        this.m_manipulate_status = (scene_type == (int)SCENE_MODE.LOG_DEFENSE_MODE) ?
            PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_LOG_DETAIL : PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_UNIT_SEL;
        m_CenterObj.SetActive(false);
        m_CenterObjSeiha.SetActive(false);

        if (m_ep_counter != null)
        {
			m_ep_counter.gameObject.SetActive(scene_type == (int)SCENE_MODE.ENEMY_SELECT_MODE);

            if (SceneManager.CurrentScene.args != null && scene_type == (int)SCENE_MODE.ENEMY_SELECT_MODE)
            {
                object work = null;
                m_battle_type = PvpFormationMain.BATTLE_TYPE.ARENA_PLAYER;
                if (SceneManager.CurrentScene.args.TryGetValue("battle_type", out work)) {
                    m_battle_type = (PvpFormationMain.BATTLE_TYPE)work;
				}
				this.is_vs_seiha = (m_battle_type == PvpFormationMain.BATTLE_TYPE.SEIHA_VS);
				this.is_vs_quest = (m_battle_type == PvpFormationMain.BATTLE_TYPE.QUEST_VS);
                this.is_guild_pvp = (m_battle_type == PvpFormationMain.BATTLE_TYPE.GUILD_PLAYER);
                this.is_multi = (m_battle_type == PvpFormationMain.BATTLE_TYPE.MULTI);
                this.show_enemy_vcost = (
                    (m_battle_type == PvpFormationMain.BATTLE_TYPE.ARENA_PLAYER)
                    || (m_battle_type == PvpFormationMain.BATTLE_TYPE.ARENA_REVENGE)
                    || (m_battle_type == PvpFormationMain.BATTLE_TYPE.GUILD_PLAYER)
                    );
                if (this.is_vs_seiha || this.is_vs_quest)
				{
					// 世界解放戦EP非表示.
					m_ep_counter.gameObject.SetActive(false);
                    m_ComboObj.SetActive(false);

                    work = null;
                    if (SceneManager.CurrentScene.args.TryGetValue("default_ap", out work)) {
                        normal_ap = (int)work;
                    }
                    if (SceneManager.CurrentScene.args.TryGetValue("campaign_ap", out work)) {
						campaign_ap = (int)work;
					}
					if (SceneManager.CurrentScene.args.TryGetValue("campaign_end_time", out work)) {
						campaign_end_time = (long)work;
					}
					 
					txtUseAp.text = (campaign_ap >= 0 && campaign_end_time > 0) ? string.Format ("[ffff00]{0}[-]", campaign_ap) : normal_ap.ToString();
                }
				else if (this.is_guild_pvp)
				{
					// ギルドプレイ乱入EP非表示.
					m_ep_counter.gameObject.SetActive(false);
                    m_ComboObj.SetActive(false);
                }
				else
				{
                    int ep = 0;
                    int ep_max = 0;
                    long nxt_ep_time = 0;
                    long max_ep_time = 0;
                    long send_time = 0;
                    work = null;
                    if (SceneManager.CurrentScene.args.TryGetValue("ep", out work)) {
                        ep = (int)work;
                    }
                    work = null;
                    if (SceneManager.CurrentScene.args.TryGetValue("ep_max", out work)) {
                        ep_max = (int)work;
                    }
                    work = null;
                    if (SceneManager.CurrentScene.args.TryGetValue("nxt_ep_time", out work)) {
                        nxt_ep_time = (long)work;
                    }
                    work = null;
                    if (SceneManager.CurrentScene.args.TryGetValue("max_ep_time", out work)) {
                        max_ep_time = (long)work;
                    }
                    work = null;
                    if (SceneManager.CurrentScene.args.TryGetValue("send_time", out work)) {
                        send_time = (long)work;
                    }
                    // EP経過時間による算出.
                    int rec_time = 0;
                    int left_recover = ep_max - ep - 1;
                    long left_time = max_ep_time - nxt_ep_time;
                    long passed_time = TimeManager.CurrentTime - send_time;//格納したときから今までにどれだけたったか
                    if (left_time > 0L)
                    {
                        max_ep_time -= passed_time;
                        nxt_ep_time -= passed_time;

                        if (left_recover > 0)
                        {
                            rec_time = (int)(left_time) / left_recover;

                            if (max_ep_time < 0L)
                            {
                                ep = ep_max;
                                max_ep_time = 0L;
                                nxt_ep_time = 0L;
                            }
                            else if ((nxt_ep_time < 0L) && (rec_time > 0))
                            {
                                int ep_recover = (int)(-nxt_ep_time) / rec_time + 1;
                                ep += ep_recover;
                                nxt_ep_time += ep_recover * rec_time;

                                if (ep >= ep_max)
                                {
                                    ep = ep_max;
                                    max_ep_time = 0L;
                                    nxt_ep_time = 0L;
                                }
                            }
                        }
                        else if (left_recover == 0)
                        {
                            if (max_ep_time < 0L)
                            {
                                ep = ep_max;
                                max_ep_time = 0L;
                                nxt_ep_time = 0L;
                            }
                        }
                    }

					m_ep_counter.InitEpInfo (ep, ep_max, (int)nxt_ep_time, (int)max_ep_time);
				}
			}
		}

        InitSceneMode(
            scene_type: scene_type,
            close_action: close_action,
            return_mypage: return_mypage,
            overRideTitle: overRideTitle
            );

        if (m_btn_panel_chg != null) {
			m_btn_panel_chg.onClick = ChgPanel;
		}
		m_btn_chg_info.gameObject.SetActive (false);

        m_btn_leader_sel.onClick = LeaderSelectOnClickDelegate;
        m_btn_leader_decide.onClick = LeaderDecideOnClickDelegate;

        VisualSettting();

		m_btn_battle.onClick = BattleBtnOnClickDelegate;

		// 攻撃防衛ログウィンドウの場合の処理.
		if (m_manipulate_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_LOG_DETAIL)
		{
            if (is_revenge || is_rookie)
            {
                btnCounterAttack.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);

            }
            else
            {
            btnCounterAttack.onClick = OnClickRevenge;
            }
			if (error)
				btnLogDetail.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
			else
				btnLogDetail.onClick = OpenLogDetailDialog;
		}

        // 隊フォーメーション.
        if (rootTeamSelect)
        {
            rootTeamSelect.SetActive(scene_type == (int)SCENE_MODE.ENEMY_SELECT_MODE);
        }
        if (btn_team_select != null)
        {
            btn_team_select.onClick = (GameObject go) => 
            {
                bool t = rootTeamSelectClosed.activeSelf;
                this.ShowSelectedTeamPanel(t);
            };
        }
        if (rootTeamSelectOpened != null)
        {
            for (int i = 0; i < 10; ++i)
            {
                Transform tr = rootTeamSelectOpened.transform.Find(string.Format("null_btn_team/spr_btn_team{0}", i + 1));
                if (tr)
                {
                    int idx = i;
                    UIEventListener listener = tr.GetComponent<UIEventListener>();
                    listener.onClick = (GameObject go) =>
                    {
                        ChgPanel(0);
                        if (idx != selectedTeamIndex)
                        {
                            if (this.IsFormationChanged())
                            {
                                this.OpenExitDialog(delegate ()
                                {
                                    ShowSelectedTeamPanel(false);
                                    DrawTargetTeamInfo(idx, teamIndexDelegate, delegate (PvpFormationCardIcon leader_icon)
                                    {
                                        record_leader = leader_icon;
                                    });
                                });
                            }
                            else
                            {
                                ShowSelectedTeamPanel(false);
                                DrawTargetTeamInfo(idx, teamIndexDelegate, delegate (PvpFormationCardIcon leader_icon)
                                {
                                    record_leader = leader_icon;
                                });
                            }
                        }
                    };
                }
            }
        }
        if (rootBtnSaveFormationOff)
        {
            rootBtnSaveFormationOff.SetActive(true);
        }
        if (rootBtnSaveFormationOn)
        {
            rootBtnSaveFormationOn.SetActive(true);
        }
        if (btnSaveFormation)
        {
            btnSaveFormation.onClick = delegate (GameObject go)
            {
                if(this.CheckPartyFormation(true))
                {
                    return;
                }

                RequestPartySet(UpdatePartyCache);
            };
        }

        if (PvpFormationMain.Instance != null && PvpFormationMain.Instance.IsFromLauncher
            && PvpFormationMain.Instance.SceneType != (int)PvpFormationMain.SceneTypeDef.SCENE_TYPE_DEF &&
            PvpFormationMain.Instance.SceneType != (int)PvpFormationMain.SceneTypeDef.SCENE_TYPE_GUILD_DEF)
        {
            for (int i = 0; i < m_disableFromLauncherObjList.Length; ++i)
            {
                m_disableFromLauncherObjList[i].SetActive(false);
            }

            m_decideBtnListener.onClick = this.OnClickDecideFromLauncher;
            m_decideBtnListener.gameObject.SetActive(true);
        }

        if(is_rookie)
        {
            for (int i = 0; i < objRookieOff.Length; ++i)
            {
                GameObject go = objRookieOff[i];
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
        }
        
        this.PostInit();
    }

    protected virtual void PostInit()
    {
        PvpFormationCardIcon.LeaderCntClear();
        if (this.is_multi)
        {
            m_btn_panel_chg.gameObject.SetActive(false);
        }
    }

    protected void ChgPanel(GameObject target)
    {
        this.ChgPanel();
    }

    protected void ChgPanel(int? idx = null)
    {
        CloseCardSelectWindow();
        System.Action<PvpFormationCardIcon> next = (PvpFormationCardIcon target) => target.NextPanel();
        if (idx.HasValue)
        {
            next = (PvpFormationCardIcon target) => target.ChgPanel(idx.Value);
        }
        foreach (var list in new List<PvpFormationCardIcon>[]{
            this.m_formation_left,
            this.m_formation_right
        })
        {
            foreach (var item in list)
            {
                if (item == null)
                {
                    continue;
                }
                next(item);
            }
        }
    }

    bool CheckPartyFormation(bool only_save)
    {
        if (m_formation_right != null && m_formation_right.Count > 0 && m_formation_right[m_formation_right.Count - 1] != null) {
			bool is_official = ((this.is_vs_quest && !only_save));
			int tgt_cnt = (is_official) ? this.GetVsQuestUnitMax() : this.GetArenaUnitMax();
			if (GetAllyUnitCount(is_official) > tgt_cnt) {
				CommonDialog.ShowOKDialog(Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_CAPACITY_OVER_TITLE"),
					Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_CAPACITY_OVER_TXT_MSG").Replace("[num]", tgt_cnt.ToString()),
					Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_CAPACITY_OVER_BTN_OK"), null,
					delegate () {
						CommonDialog.ClosePeekDialog ();
					}, null);

				return true;
			} else if (!m_formation_right [m_formation_right.Count - 1].LeaderMark) {
				CommonDialog.ShowOKDialog (Localization.Get ("PVP_FORMATION_DEF_POP_WINDOW_LEADER_NEEDED_TITLE"),
					Localization.Get ("PVP_FORMATION_DEF_POP_WINDOW_LEADER_NEEDED_TXT_MSG"),
					Localization.Get ("PVP_FORMATION_DEF_POP_WINDOW_LEADER_NEEDED_BTN_OK"), null,
					delegate () {
						CommonDialog.ClosePeekDialog ();
					}, null);

				return true;
			} else if (IsCostOver(0)) {
				
				string title_str = "PVP_FORMATION_ATK_POP_WINDOW_COST_OVER_TITLE";
				string msg_str = "PVP_FORMATION_ATK_POP_WINDOW_COST_OVER_TXT_MSG";
				string btn_str = "PVP_FORMATION_ATK_POP_WINDOW_COST_OVER_BTN_OK";
				if (m_scene_mode == (int)SCENE_MODE.ALLY_SELECT_MODE) {
					title_str = "PVP_FORMATION_DEF_POP_WINDOW_COST_OVER_TITLE";
					msg_str = "PVP_FORMATION_DEF_POP_WINDOW_COST_OVER_TXT_MSG";
					btn_str = "PVP_FORMATION_DEF_POP_WINDOW_COST_OVER_BTN_OK";
					only_save = false;
					is_from_launcher = false;
				}
				if (only_save || is_from_launcher) {
					title_str = "PVP_FORMATION_SAVE_POP_WINDOW_COST_OVER_TITLE";
					msg_str = "PVP_FORMATION_SAVE_POP_WINDOW_COST_OVER_TXT_MSG";
					btn_str = "PVP_FORMATION_SAVE_POP_WINDOW_COST_OVER_BTN_OK";
				}
				CommonDialog.ShowOKDialog(Localization.Get(title_str), Localization.Get(msg_str), Localization.Get(btn_str), null,
					delegate () {
						if (only_save) {
							this.RequestPartySet(UpdatePartyCache);
						} else if (is_from_launcher) {
							this.RequestPartySet(RequestPartySetDelegate);
						}
						CommonDialog.ClosePeekDialog();
					}, null);

				return true;

            }

            System.Func<bool> checkShip = delegate () {
                if (!this.is_multi && m_formation_right[ShipPosi].m_main_card == null)
                {
                    string title = Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_SHIP_NEEDED_TITLE");
                    string msg = Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_SHIP_NEEDED_TXT_MSG");
                    string btnNO = Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_SHIP_NEEDED_BTN_CANCEL");
                    CommonDialog.ShowYesNo(
                        title,
                        msg,
                        ButtonColor.Red, btnNO, null,
                        ButtonColor.Blue, Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_SHIP_NEEDED_BTN_OK"),

                        delegate ()
                        {
                            if (only_save)
                            {
                                this.RequestPartySet(UpdatePartyCache);
                            }
                            else
                            {
                                RequestPartySet(RequestPartySetDelegate);
                            }
                            CommonDialog.ClosePeekDialog();
                        },

                        delegate ()
                        {
                            CommonDialog.ClosePeekDialog();
                        }
                    );
                    return true;
                }
                return false;
            };

            if (m_formation_right[m_formation_right.Count - 1].m_main_card == null)
            {
                if(m_scene_mode == (int)SCENE_MODE.ALLY_SELECT_MODE 
                    || m_scene_mode == (int)SCENE_MODE.LOG_GUILD_DEFENSE_MODE)
                {
                    string title = Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_GUARDIAN_NEEDED_TITLE");
                    string msg = Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_GUARDIAN_NEEDED_TXT_MSG");
                    string btnNO = Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_GUARDIAN_NEEDED_BTN_CANCEL");
                    CommonDialog.ShowYesNo(
                        title,
                        msg,
                        ButtonColor.Red, btnNO,
                        delegate ()
                        {
                            isForceGuardianCheck = false;
                            CommonDialog.ClosePeekDialog();
                        },
                        ButtonColor.Blue, Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_GUARDIAN_NEEDED_BTN_OK"),
                        delegate()
                        {
                            isForceGuardianCheck = true;
                            CommonDialog.ClosePeekDialog();
                        },
                        delegate(){
                            if(isForceGuardianCheck && !checkShip())
                            {
                                RequestPartySet(RequestPartySetDelegate);
                            }
                        }
                    ).GetComponent<CommonDialog>();
                    return true;
                }
            }
            if (checkShip())
            {
                return true;
            }
        }
		return false;
	}

	public void UpdatePartyCache(bool succecc)
	{
        var unit_list = new SSvUnit[GetAllyUnitCount(true)];
        SSvCaptain captain = null;
        int i = 0;
        for (int j = 0; j < m_formation_right.Count - 1; ++j)
        {
		    var icon = m_formation_right[j];
		    if(icon.IsShip)
            {
                captain = DataContext.ForceConvertToCaptain(icon.m_main_card, 0);
            }
            else if (icon != null && icon.m_main_card != null && !icon.m_is_help_card)
            {
			    var unit_cache = (m_party_ally_cache.unit == null) ? null : Array.Find(m_party_ally_cache.unit, a => a.uid == icon.m_main_card.uniq_id);
			    if(unit_cache != null)
                {
                    unit_list[i] = unit_cache;
                    unit_list[i].posi = (byte)j;
                }
                else
                {
                    unit_list[i] = CloneUnitFromCard(icon.m_main_card);
                    unit_list[i].posi = (byte)j;
                    unit_list[i].chip = UserInfo.Inst.PilotChipList.Find(t => t.u_id == icon.m_main_card.p_chip_uid);
                }
			    if (icon.IsLeader)
                {
				    m_party_ally_cache.leader = icon.m_main_card.uniq_id;
			    }
                ++i;
            }
        }
        m_party_ally_cache.unit = unit_list;
		m_party_ally_cache.captain = captain;

        this.SetTeamCost(unit_list, this.selectedTeamIndex);
        this.UpdateTeamSaveButton();
    }

	void OnClickDecideFromLauncher(GameObject go_)
	{
		BattleBtnOnClick (go_);
	}

	public int GetAllyUnitCount(bool help = true)
	{
		help = false; // heavenと仕様を合わせてヘルパーカウントを行わない.
		int cnt = 0;
		if (m_formation_right != null) {
			for(int i=0; i<m_formation_right.Count-1; ++i)
            {
				PvpFormationCardIcon icon = m_formation_right[i];
				if (icon != null && icon.m_main_card != null)
                {
					if(help || (icon.m_is_help_card == false))
                    {
                        if (icon.m_main_card.type == GameDef.CARD_TYPE_UNIT)
                        {
                            cnt++;
                        }
                    }
				}
			}
		}
		return cnt;
	}

    private bool IsCostOver(int cost = 0)
    {
        return ((this.cost_limit > 0) && (this.GetFormationUnitTotalCost(this.m_formation_right) + cost > this.cost_limit));
    }

    private int GetFormationUnitTotalCost(List<PvpFormationCardIcon> formation)
    {
        var cost = 0;

        if (formation != null)
        {
            for (int i = 0; i < formation.Count - 1; ++i)
            {
                var icon = formation[i];
                if (icon != null && icon.m_is_help_card == false)
                {
                    var card = icon.m_main_card;
                    if (card != null)
                    {
                        cost += DataContext.GetUnitVCostReflectedPilotRankBonus(card.bid, icon.m_main_pilot);
                    }
                }
            }
        }

        return cost;
    }

    private int GetTeamUnitTotalCost(SSvUnit[] unit_list)
    {
        var cost = 0;

        if(unit_list != null)
        {
            for (int i = 0; i < unit_list.Length; ++i)
            {
                var unit = unit_list[i];
                cost += DataContext.GetUnitVCostReflectedPilotRankBonus(unit.bid, unit.chip);
            }
        }

        return cost;
    }

	public void VoteLeaderIfNotExist()
	{
		if (m_formation_right != null && m_formation_right.Count > 0) {
			var icon_leader = m_formation_right [0];
			if (icon_leader != null && !icon_leader.IsLeaderExist) {
				int choice_index_priority = -1;
				int choice_index = -1;
				for (int i = 0; i < m_formation_right.Count - 1; ++i) {
					PvpFormationCardIcon icon = m_formation_right [i];
					if (icon != null && icon.m_main_card != null && !icon.m_is_help_card) {
						if (choice_index > -1) {
							if (icon.m_main_card.total2 > m_formation_right [choice_index].m_main_card.total2) {
								choice_index = i;
							}
						} else {
							choice_index = i;
						}

						if (icon.m_main_card.p_chip_bid > 0) {
							SSvPilotChipBaseData pilot_data = DataContext.GetPilotChipBaseData (icon.m_main_card.p_chip_bid);
							if (pilot_data != null && pilot_data.l_skill_id > 0) {
								if (choice_index_priority > -1) {
									if (icon.m_main_card.total2 > m_formation_right [choice_index_priority].m_main_card.total2) {
										choice_index_priority = i;
									}	
								} else {
									choice_index_priority = i;
								}
							}
						}
					}
				}

				if (choice_index_priority > -1) {
					m_formation_right [choice_index_priority].IsLeader = true;
				} else if (choice_index > -1) {
					m_formation_right [choice_index].IsLeader = true;
				}
			}
		}
	}

	public void ExecManipulateStatusChange(PVP_FORMATION_MANIPULATE_STATUS tgt_status)
	{
		switch (m_manipulate_status)
		{
			case PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_UNIT_SEL:
				if (tgt_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_SUPPORT_SEL)
				{
					m_manipulate_status = PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_SUPPORT_SEL;
					m_btn_battle.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
					m_btn_leader_sel.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                    btn_team_select.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                    btnSaveFormation.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                    UpdateIconStatus (true);
				}
				else if (tgt_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_LEADER_SEL)
				{
					ClearFocusMark();
					CloseCardSelectWindow();
					m_btn_leader_sel.gameObject.SetActive(false);//次でここに帰ってくることはないのでOFF
					m_manipulate_status = PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_LEADER_SEL;
					m_btn_battle.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
					m_btn_chg_info.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                    btn_team_select.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                    btnSaveFormation.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                    UpdateIconStatus (false);
					m_btn_leader_decide.gameObject.SetActive(true);
				}
				break;

			case PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_SUPPORT_SEL:
				if (tgt_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_UNIT_SEL)
				{
					m_manipulate_status = PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_UNIT_SEL;
					m_btn_battle.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
					m_btn_leader_sel.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                    btn_team_select.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                    btnSaveFormation.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                    UpdateIconStatus (true);
				}
				break;

			case PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_LEADER_SEL:
				if (tgt_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_UNIT_SEL)
				{
					m_btn_leader_decide.gameObject.SetActive(false);

					m_manipulate_status = PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_UNIT_SEL;
					m_btn_battle.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);//ONのみ
					m_btn_chg_info.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                    btn_team_select.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                    btnSaveFormation.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                    UpdateIconStatus (false);
					m_btn_leader_sel.gameObject.SetActive(true);//上でOFFにしているので
				}
				break;
		}

		//カード選択画面の状態をこの変更にそろえて変更する。
		this.UpdateCardWindowTabType ();
	}




    private void UpdateCardWindowTabType ()
    {
        if (m_card_window != null)
        {
            switch (m_manipulate_status)
            {
                case PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_LEADER_SEL:
                    break;

                case PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_UNIT_SEL:
                    m_card_window.ChangeCurrentTabType(PvPUnitListView.TabType.Unit);
                    if (!m_card_window.ClosingFlag && m_window_caller == null)  RefocusUnit();
                    break;

                case PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_SUPPORT_SEL:
                    m_card_window.ChangeCurrentTabType(PvPUnitListView.TabType.Support);
                    if (!m_card_window.ClosingFlag && (m_window_caller == null || m_window_caller.m_main_card == null)) RefocusSupport();
                    break;
            }

            this.UpdateWindowIconDraw ();
        }
        else if (m_manipulate_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_SUPPORT_SEL
            && m_window_caller != null && m_window_caller.m_main_card == null)
        {
            ClearFocusMark();
        }
    }

    public void UpdateWindowIconDraw()
    {
        if (m_card_window != null && m_window_caller != null)
        {
            var caller_card_uid = (long)0;
            var icon_show = m_window_caller.GetIconShowing();
            if (icon_show != null) {
                caller_card_uid = icon_show.CardUID;
            }
            m_card_window.UpdateIconStatus(caller_card_uid);
        }
    }

    private long GetCallerUid()
    {
        if(m_window_caller != null)
        {
            IconBaseManager show = m_window_caller.GetIconShowing();
            if (show != null) {
                return show.CardUID;
            }
        }
        return 0;
    }

    private int GetCallerBid()
    {
        if(m_window_caller != null)
        {
            IconBaseManager show = m_window_caller.GetIconShowing();
            if (show != null) {
                return show.CardBID;
            }
        }
        return 0;
    }

    public void OnUnitSelectTabChange (PvPUnitListView.TabType tgt_tab)
    {
        switch (tgt_tab)
        {
            case PvPUnitListView.TabType.Unit:
                this.ExecManipulateStatusChange (PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_UNIT_SEL);
                break;

            case PvPUnitListView.TabType.Support:
                this.ExecManipulateStatusChange (PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_SUPPORT_SEL);
                break;
        }
    }

    public void UpdateIconStatus(bool is_anim = false)
	{
        var ally_row = m_scene_mode == (int)SCENE_MODE.ALLY_SELECT_MODE || m_scene_mode == (int)SCENE_MODE.LOG_DEFENSE_MODE || m_scene_mode == (int)SCENE_MODE.LOG_GUILD_DEFENSE_MODE ? m_formation_right.Count : m_formation_right.Count - 1;
		var enemy_row = m_scene_mode == (int)SCENE_MODE.ENEMY_SELECT_MODE ? m_formation_left.Count : m_formation_left.Count - 1;

        if (m_manipulate_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_SUPPORT_SEL)
        {
            if (m_formation_right != null)
            {
                for (int i = 0; i < ally_row; ++i)
                {
                    if (m_formation_right[i] != null)
                    {
                        if (m_formation_right[i].m_main_card == null)
                        {
                            m_formation_right[i].IconStatus = PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_EMPTY;
                            m_formation_right[i].m_onBtnClick = null;
                        }
                        else if (m_formation_right[i].m_sub_card == null)
                        {
                            m_formation_right[i].IconStatus = PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_WAIT_SELECT;
                            m_formation_right[i].m_onBtnClick = OnSelectSlotCard;
                        }
                        else if (m_formation_right[i].m_sub_card != null)
                        {
                            m_formation_right[i].IconStatus = PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_OCCUPIED;
                            m_formation_right[i].m_onBtnClick = OnSelectSlotCard;
                        }
                        m_formation_right[i].UpdateIconDraw(is_anim, -1, true);
                    }
                }
                if (m_formation_left != null)
                {
                    for (int i = 0; i < enemy_row; ++i)
                    {
                        if (m_formation_left[i] != null)
                        {
                            if (m_formation_left[i].m_sub_card != null)
                            {
                                m_formation_left[i].IconStatus = PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_EMPTY;
                                m_formation_left[i].m_onBtnClick = null;
                            }
                            m_formation_left[i].UpdateIconDraw(is_anim, m_user_id, this.show_enemy_vcost);
                        }
                    }
                }
            }
        }
        else if (m_manipulate_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_UNIT_SEL)
        {
			if (m_formation_right != null) {
				int param_max = GetArenaUnitMax ();
				bool is_capacity_over = (GetAllyUnitCount () >= param_max);
				for (int i = 0; i < ally_row; ++i) {
					if (m_formation_right [i] != null) {
						if (m_formation_right [i].m_main_card != null) {
							m_formation_right [i].IconStatus = PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_OCCUPIED;
							m_formation_right [i].m_onBtnClick = OnSelectSlotCard;
							m_formation_right [i].m_main_pilot = UserInfo.Inst.GetPilotChipBySSvCard(m_formation_right[i].m_main_card);
                        } else {
							if (is_capacity_over && !IsGuardianIndex(i) && !IsShipIndex(i)) {
                                m_formation_right[i].IconStatus = PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_EMPTY;
                                m_formation_right[i].m_onBtnClick = OnSelectSlotCard;
                            } else {
								m_formation_right [i].IconStatus = PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_WAIT_SELECT;
								m_formation_right [i].m_onBtnClick = OnSelectSlotCard;
							}
						}
						m_formation_right [i].UpdateIconDraw (is_anim, -1, true);
                        m_formation_right[i].SetGuardianMode(false, IsShipIndex(i));
                        if (m_formation_right[i].m_is_help_card) {
							m_formation_right [i].m_onBtnClick = delegate(PvpFormationCardIcon icon) {
                                CommonDialog.ShowOKDialog(Localization.Get("PVP_FORMATION_ATK_POP_WINDOW_HELP_UNIT_TITLE"),
                                    Localization.Get("PVP_FORMATION_ATK_POP_WINDOW_HELP_UNIT_TXT_MSG"),
                                    Localization.Get("PVP_FORMATION_ATK_POP_WINDOW_HELP_UNIT_BTN_OK"), null, null
                                );
                            };
						}
					}
				}
                if (m_formation_right.Count - 1 > -1 && m_formation_right[m_formation_right.Count - 1] != null)
                {
                    m_formation_right[m_formation_right.Count - 1].SetGuardianMode(true, false);
                }
			}
            if (m_formation_left != null)
            {
                for (int i = 0; i < enemy_row; ++i)
                {
                    if (m_formation_left[i] != null)
                    {
                        if (m_formation_left[i].m_main_card != null)
                        {
                            m_formation_left[i].IconStatus = PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_EMPTY;
                            m_formation_left[i].m_onBtnClick = OnSelectEnemySlot;
                        }
                        m_formation_left[i].UpdateIconDraw(is_anim, m_user_id, this.show_enemy_vcost);
                        m_formation_left[i].SetGuardianMode(false, IsShipIndex(i));
                    }
                }
                if (m_formation_left.Count - 1 > -1 && m_formation_left[m_formation_left.Count - 1] != null)
                {
                    m_formation_left[m_formation_left.Count - 1].SetGuardianMode(true, false);
                }
            }
        }
        else if (m_manipulate_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_LEADER_SEL)
        {
            if (m_formation_right != null)
            {
                for (int i = 0; i < m_formation_right.Count; ++i)
                {
                    if (m_formation_right[i] != null)
                    {
                        if (m_formation_right[i].m_main_card != null)
                        {
                            if(m_formation_right[i].m_is_help_card)
                            {
                                m_formation_right[i].UpdateIconDrawUnselectable();
                            }
                            m_formation_right[i].m_onBtnClick = delegate (PvpFormationCardIcon icon) {
                                if(icon != null)
                                {
                                    //この隊リーダー判定に使用されるボスちゃんと助っ人君を除外
                                    int dex = ObjectParameterMemorizer.GetMemo(icon.gameObject);
                                    if (dex != (m_formation_right.Count - 1) && icon.m_is_help_card == false)
                                    {
                                        icon.IsLeader = true;

                                        leader_select_record_leader = icon;

                                        SeManager.PlaySE(SECommonDef.BUTTON_OK);
                                    }
                                }
                            };
                        }
                        else
                        {
                            m_formation_right[i].m_onBtnClick = null;
                        }

                        //艤装ガーディアンへのリーダ取りを禁止
                        if (i == ShipPosi || i == GuardianPosi)
                        {
                            m_formation_right[i].SetCollider(false);
                        }
                    }
                }
            }

            if (m_formation_left != null)
            {
                for (int i = 0; i < m_formation_left.Count - 1; ++i)
                {
                    if (m_formation_left[i] != null)
                    {
                        m_formation_left[i].m_onBtnClick = null;
                    }
                }
                if (m_formation_left.Count > 0 && m_formation_left[m_formation_left.Count - 1] != null)
                {
                    m_formation_left[m_formation_left.Count - 1].m_onBtnClick = null;
                }
            }
        }
        else if (m_manipulate_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_LOG_DETAIL)
        {
            if (m_formation_left != null)
            {
                for (int i = 0; i < enemy_row; ++i)
                {
                    if (m_formation_left[i] != null && m_formation_left[i].m_main_card != null)
                    {
                        m_formation_left[i].m_onBtnClick = OnSelectEnemySlot;
                    }
                }
            }
        }

        string cost_type_str = (cost_limit > 0) ? "PVP_FORMATION_COST_FORMAT_LIMIT" : "PVP_FORMATION_COST_FORMAT_NO_LIMIT";
        var separator = Localization.Get(cost_type_str);
        if (txtCost != null)
        {
            txtCost.text = GetCostString(this.GetFormationUnitTotalCost(m_formation_right), this.cost_limit) + string.Format(separator, cost_limit);
            txtCost.transform.parent.gameObject.SetActive(!this.is_multi);
        }

        if (txtCostEnemy != null)
        {
			txtCostEnemy.text = GetCostString(this.GetFormationUnitTotalCost(m_formation_left), this.cost_limit) + string.Format(separator, cost_limit);
			txtCostEnemy.transform.parent.gameObject.SetActive(!is_from_launcher && m_scene_mode != (int)SCENE_MODE.ALLY_SELECT_MODE
                    && m_scene_mode != (int)SCENE_MODE.LOG_GUILD_DEFENSE_MODE
                    && !m_is_rival && !this.is_vs_seiha && !this.is_vs_quest);
        }
		this.UpdateTeamSaveButton();
	}

    private string GetCostString(int cost, int limit)
    {
        string cost_over_str = (limit <= 0 || cost < limit) ?
            "PVP_FORMATION_COST_FORMAT_UNDER" : (cost == limit) ? "PVP_FORMATION_COST_FORMAT_EVEN" : "PVP_FORMATION_COST_FORMAT_OVER";
        var format = Localization.Get(cost_over_str);
        return string.Format(format, cost);
    }

	public void SetSceneMode(int tgt_mode)
	{
        switch (tgt_mode)
		{
			case (int)SCENE_MODE.ENEMY_SELECT_MODE:
				for (int i = 0; i < m_spr_lines_l.Count; ++i) {
					if (m_spr_lines_l [i] != null) {
						m_spr_lines_l [i].spriteName = m_sprname_line_red;
					}
				}
				m_spr_left_top_line.spriteName = m_sprname_topline_red;
				m_spr_left_bottom_line.spriteName = m_sprname_bottomline_red;
				for (int i = 0; i < m_spr_lines_r.Count; ++i) {
					if (m_spr_lines_r [i] != null) {
						m_spr_lines_r [i].spriteName = m_sprname_line_blue;
					}
				}
				m_spr_right_top_line.spriteName = m_sprname_topline_blue;
				m_spr_right_bottom_line.spriteName = m_sprname_bottomline_blue;
				if (m_formation_left != null) {
					for (int i = 0; i < m_formation_left.Count; ++i) {
						if (m_formation_left [i] != null) {
							m_formation_left [i].SetParentPanel (this, false);
							m_formation_left[i].SetIconType(PvpFormationCardIcon.PVP_FORMATION_ICON_TYPE.PVP_ENEMY);
                            m_formation_left[i].SetColorMode((int)COLOR_MODE.RED);
                        }
                    }
                }
                if (m_formation_right != null)
                {
                    for (int i = 0; i < m_formation_right.Count; ++i)
                    {
                        if (m_formation_right[i] != null)
                        {
                            m_formation_right[i].SetParentPanel(this, true);
							m_formation_right[i].SetIconType(PvpFormationCardIcon.PVP_FORMATION_ICON_TYPE.PVP_ALLY);
                            m_formation_right[i].SetColorMode((int)COLOR_MODE.BLUE);

                            if (i == m_formation_right.Count - 1) {
								m_formation_right [i].gameObject.SetActive (false);
							}
						}
					}
				}
				m_title_left.spriteName = m_sprname_title_atk_l;
				m_title_right.spriteName = m_sprname_title_atk_r;
				m_btn_battle.GetComponent<UISprite> ().spriteName = m_sprname_decide_atk;
				m_leader_skill_left.SetColorMode(PvpFormationPanelLeaderSkillColumn.PVP_FORMATION_LEADER_FRAME_COLOR.RED);
				m_leader_skill_right.SetColorMode(PvpFormationPanelLeaderSkillColumn.PVP_FORMATION_LEADER_FRAME_COLOR.BLUE);

                int wins = 0;
                long timeLimit = 0;
                if (SceneManager.CurrentScene.args != null && m_ep_counter != null)
                {
                    object work;
                    if (SceneManager.CurrentScene.args.TryGetValue("wins", out work)) {
                        wins = (int)work;
                    }
                    work = null;
                    if (SceneManager.CurrentScene.args.TryGetValue("bonus_until", out work)) {
                        timeLimit = (long)work;
                    }
                }

                m_rensyo_bns = DataContext.GetArenaRensyoBonusBaseData(wins);

                m_ComboObj.GetComponent<UISprite>().spriteName = "combo_bonus_txt_off";
                if (wins > 0 && TimeManager.CurrentTime < timeLimit)
                {
                    m_ComboObj.GetComponent<UISprite>().spriteName = "combo_bonus_txt_on";
                    m_ComboCount.text = wins.ToString();

                    LimitTimeCounter timeCnt = m_ComboObj.GetComponent<LimitTimeCounter>();
                    if (timeCnt != null)
                    {
                        timeCnt.SetTimeDisplayFormat(Localization.Get("PVP_FORMATION_STREAKWIN_FORMAT_MORE_THAN_A_DAY"), Localization.Get("PVP_FORMATION_STREAKWIN_FORMAT_MORE_THAN_AN_HOUR"), Localization.Get("PVP_FORMATION_STREAKWIN_FORMAT_LESS_THAN_AN_HOUR"));

                        timeCnt.SetTimeFormatter(string.Empty, "00", "00", "00");
                        timeCnt.SetTimeByDeadend(timeLimit * 1000, () =>
                        {
                            if (m_ComboCount != null)
                            {
                                m_ComboCount.text = string.Empty;
                            }
                            if (m_ComboObj != null)
                            {
                                m_ComboObj.GetComponent<UISprite>().spriteName = "combo_bonus_txt_off";
                            }
                        });
                    }
                }
                m_ComboObj.SetActive(!this.m_is_rival && !this.m_is_revenge
                                     && !this.is_vs_seiha
                                     && !this.is_guild_pvp && !this.is_vs_quest);

                break;

			case (int)SCENE_MODE.ALLY_SELECT_MODE:
				for (int i = 0; i < m_spr_lines_l.Count; ++i) {
					if (m_spr_lines_l [i] != null) {
						m_spr_lines_l [i].spriteName = m_sprname_line_blue;
					}
				}
				for (int i = 0; i < m_spr_lines_r.Count; ++i) {
					if (m_spr_lines_r [i] != null) {
						m_spr_lines_r [i].spriteName = m_sprname_line_blue;
					}
				}
				m_spr_left_top_line.spriteName = m_sprname_topline_blue;
				m_spr_right_top_line.spriteName = m_sprname_topline_blue;
				m_spr_left_bottom_line.spriteName = m_sprname_bottomline_blue;
				m_spr_right_bottom_line.spriteName = m_sprname_bottomline_blue;
				if (m_formation_left != null) {
					for (int i = 0; i < m_formation_left.Count; ++i) {
						if (m_formation_left [i] != null) {
							m_formation_left [i].SetParentPanel (this, false);
							m_formation_left[i].SetIconType(PvpFormationCardIcon.PVP_FORMATION_ICON_TYPE.PVP_ENEMY);
                            m_formation_left[i].SetColorMode((int)COLOR_MODE.BLUE);

                            if (i == m_formation_left.Count - 1) {
								m_formation_left [i].gameObject.SetActive (false);
							}
                            if (IsShipIndex(i)) {
								m_formation_left [i].gameObject.SetActive (false);
							}
						}
					}
				}
				if (m_formation_right != null) {
					for (int i = 0; i < m_formation_right.Count; ++i) {
						if (m_formation_right [i] != null) {
							m_formation_right [i].SetParentPanel (this, true);
							m_formation_right[i].SetIconType(PvpFormationCardIcon.PVP_FORMATION_ICON_TYPE.PVP_ALLY);
                            m_formation_right[i].SetColorMode((int)COLOR_MODE.RED);
                        }
					}
				}
				m_title_left.spriteName = m_sprname_title_def_l;
				m_title_right.spriteName = m_sprname_title_def_r;
				m_btn_battle.GetComponent<UISprite> ().spriteName = m_sprname_decide_def;
				m_leader_skill_left.SetColorMode(PvpFormationPanelLeaderSkillColumn.PVP_FORMATION_LEADER_FRAME_COLOR.RED);
				m_leader_skill_right.SetColorMode(PvpFormationPanelLeaderSkillColumn.PVP_FORMATION_LEADER_FRAME_COLOR.BLUE);
				m_leader_skill_left.SetLeaderSkillText (Localization.Get("PVP_FORMATION_TXT_UNKNOWN_LEADER_SKILL"));

                m_ComboObj.SetActive(false);

                break;

			case (int)SCENE_MODE.LOG_DEFENSE_MODE:
				for (int i = 0; i < m_spr_lines_l.Count; ++i) {
					if (m_spr_lines_l [i] != null) {
						m_spr_lines_l [i].spriteName = m_sprname_line_red;
					}
				}
				m_spr_left_top_line.spriteName = m_sprname_topline_red;
				m_spr_left_bottom_line.spriteName = m_sprname_bottomline_red;
				for (int i = 0; i < m_spr_lines_r.Count; ++i) {
					if (m_spr_lines_r [i] != null) {
						m_spr_lines_r [i].spriteName = m_sprname_line_blue;
					}
				}
				m_spr_right_top_line.spriteName = m_sprname_topline_blue;
				m_spr_right_bottom_line.spriteName = m_sprname_bottomline_blue;
				if (m_formation_left != null) {
					for (int i = 0; i < m_formation_left.Count; ++i) {
						if (m_formation_left [i] != null) {
							m_formation_left [i].SetParentPanel (this, false);
							m_formation_left[i].SetIconType(PvpFormationCardIcon.PVP_FORMATION_ICON_TYPE.PVP_ENEMY);
							m_formation_left[i].SetColorMode(tgt_mode);
                            m_formation_left[i].SetGuardianMode(IsGuardianIndex(i), IsShipIndex(i));
                        }
                    }
                }
                if (m_formation_right != null)
                {
                    for (int i = 0; i < m_formation_right.Count; ++i)
                    {
                        if (m_formation_right[i] != null)
                        {
                            m_formation_right[i].SetParentPanel(this, false);
							m_formation_right[i].SetIconType(PvpFormationCardIcon.PVP_FORMATION_ICON_TYPE.PVP_ALLY);
                            m_formation_right[i].SetColorMode(tgt_mode);
                            m_formation_right[i].SetLogMode();
                        }
                    }
                }
				m_title_left.spriteName = m_sprname_title_atk_l;
				m_title_right.spriteName = m_sprname_title_atk_r;
                m_btn_battle.gameObject.SetActive(false);
                m_leader_skill_left.SetColorMode(PvpFormationPanelLeaderSkillColumn.PVP_FORMATION_LEADER_FRAME_COLOR.RED);
				m_leader_skill_right.SetColorMode(PvpFormationPanelLeaderSkillColumn.PVP_FORMATION_LEADER_FRAME_COLOR.BLUE);

                m_ComboObj.SetActive(false);

                break;

			case (int)SCENE_MODE.LOG_GUILD_DEFENSE_MODE:
				for (int i = 0; i < m_spr_lines_l.Count; ++i) {
					if (m_spr_lines_l [i] != null) {
						m_spr_lines_l [i].spriteName = m_sprname_line_blue;
					}
				}
				for (int i = 0; i < m_spr_lines_r.Count; ++i) {
					if (m_spr_lines_r [i] != null) {
						m_spr_lines_r [i].spriteName = m_sprname_line_blue;
					}
				}
				m_spr_left_top_line.spriteName = m_sprname_topline_blue;
				m_spr_right_top_line.spriteName = m_sprname_topline_blue;
				m_spr_left_bottom_line.spriteName = m_sprname_bottomline_blue;
				m_spr_right_bottom_line.spriteName = m_sprname_bottomline_blue;
				if (m_formation_left != null) {
					for (int i = 0; i < m_formation_left.Count; ++i) {
						if (m_formation_left [i] != null) {
							m_formation_left [i].SetParentPanel (this, false);
							m_formation_left[i].SetIconType(PvpFormationCardIcon.PVP_FORMATION_ICON_TYPE.PVP_ENEMY);
                            m_formation_left[i].SetColorMode((int)COLOR_MODE.BLUE);

                            if (i == m_formation_left.Count - 1) {
								m_formation_left [i].gameObject.SetActive (false);
							}
						}
					}
				}
				if (m_formation_right != null) {
					for (int i = 0; i < m_formation_right.Count; ++i) {
						if (m_formation_right [i] != null) {
							m_formation_right [i].SetParentPanel (this, true);
							m_formation_right[i].SetIconType(PvpFormationCardIcon.PVP_FORMATION_ICON_TYPE.PVP_ALLY);
							m_formation_right[i].SetColorMode(tgt_mode);
						}
					}
				}
				m_title_left.spriteName = m_sprname_title_def_l;
				m_title_right.spriteName = m_sprname_title_def_r;
				m_btn_battle.GetComponent<UISprite> ().spriteName = m_sprname_decide_def;
				m_leader_skill_left.SetColorMode(PvpFormationPanelLeaderSkillColumn.PVP_FORMATION_LEADER_FRAME_COLOR.RED);
				m_leader_skill_right.SetColorMode(PvpFormationPanelLeaderSkillColumn.PVP_FORMATION_LEADER_FRAME_COLOR.BLUE);
				m_leader_skill_left.SetLeaderSkillText (Localization.Get("PVP_FORMATION_TXT_UNKNOWN_LEADER_SKILL"));

                m_ComboObj.SetActive(false);

                break;
		}
        this.SetShipIcon();
		m_scene_mode = tgt_mode;
	}

    protected virtual void SetShipIcon()
    {
        if (this.is_multi)
        {
            m_formation_right[ShipPosi].gameObject.SetActive(false);
        }
        else
        {
            //艤装のシーン表示
            RepositionShip();
        }
    }

    protected void RepositionShip()
    {
        var GuardianPosi = this.GuardianPosi;
        var ShipPosi = this.ShipPosi;

        if (m_TransCenterSpCell == null) return;

        if (m_formation_right == null || m_formation_right.Count <= GuardianPosi || m_formation_right[GuardianPosi].gameObject.activeSelf) return;

        var transformer = m_formation_right[ShipPosi].gameObject.GetComponent<ObjectTransformer>();
        if (transformer == null) return;
        transformer.m_trans_default = m_TransCenterSpCell;
        transformer.m_trans_target = m_TransCenterSpCell;
    }

    private void SetActiveSwitch(MonoBehaviour target, bool setActive)
    {
        if(target != null)
        {
            var widgetSwitch = target.gameObject.GetComponent<NGUIWidgetSwitch>();
            if(widgetSwitch == null)
            {
                target.gameObject.SetActive(setActive);
            }
            else
            {
                widgetSwitch.SetActive(setActive, false);
            }
        }
    }

	public void OnSelectEnemySlot(PvpFormationCardIcon icon_touched)
	{
		if (nowSelected != icon_touched && icon_touched != null)
        {
			if(icon_touched.IsShip) {
                if(pvpShipStatus == null)
                {
                    pvpShipStatus = UIManager.InstantiatePanel("Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_ship_detail_pvp_status.prefab").GetComponent<IconShipViewArenaShipPanel>();
                    pvpShipStatus.UpdatePanelnfo(DataContext.ForceConvertToCaptain(icon_touched.m_main_card));
                    pvpShipStatus.InitPVPFormation();
                }

                pvpShipStatus.OpenPVPFormation(() =>
                {
                    UIManager.RemoveUIObject(pvpShipStatus.gameObject);
                    pvpShipStatus = null;
                    m_btn_leader_sel.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                    m_btn_battle.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                    this.SetActiveSwitch(this.btn_team_select, true);
                });

                m_btn_leader_sel.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                m_btn_battle.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                this.SetActiveSwitch(this.btn_team_select, false);

                if (btn_team_select != null)
                {
                    btn_team_select.onClick = (GameObject go) =>
                    {
                        bool t = rootTeamSelectClosed.activeSelf;
                        this.ShowSelectedTeamPanel(t);
                    };
                }

                if (pvpStatus != null)
                {
                    pvpStatusCurrent = pvpStatus.CurrentTab;
                    pvpStatus.Close(() => {
                        UIManager.RemoveUIObject (pvpStatus.gameObject);
                        pvpStatus = null;
                    });
                    SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);
                }

                nowSelected = null;
			} else {
                if (pvpStatus == null)
                {
                    pvpStatus = UIManager.InstantiatePanel("Assets/Design/MenuUI/Card/Prefab/UnitCardDetail/panel_unit_detail_pvp_status.prefab").GetComponent<UnitDetailPvpStatus>();
                    pvpStatus.CurrentTab = pvpStatusCurrent;
                    pvpStatus.ShowTabParts(!is_vs_seiha);
                    pvpStatus.onClickClose = () =>
                    {
                        if (nowSelected != null)
                        {
                            this.OnSelectEnemySlot(null);
                        }
                    };
                    pvpStatus.Open();
                    SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
                    m_btn_leader_sel.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                    m_btn_battle.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
                    this.SetActiveSwitch(this.btn_team_select, false);
                }
                else
                {
                    SeManager.PlaySE(SECommonDef.BUTTON_OK);
                    pvpStatus.Open();
                }
                
                var unit = icon_touched.m_enemy_unit;
                pvpStatus.PvpStatus.UpdatePanelnfo(unit, unit.lv, false, false, null, null, null, false, null);

                if (pvpShipStatus != null)
                {
                    pvpShipStatus.ClosePVPFormation(() =>
                    {
                        UIManager.RemoveUIObject(pvpShipStatus.gameObject);
                        pvpShipStatus = null;
                    });
                }
            }
            
            nowSelected = icon_touched;
        }
		else
        {
            if (pvpStatus != null)
            {
                pvpStatusCurrent = pvpStatus.CurrentTab;
                pvpStatus.Close(() => {
                        UIManager.RemoveUIObject (pvpStatus.gameObject);
                        pvpStatus = null;

                        m_btn_leader_sel.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                        m_btn_battle.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
                        this.SetActiveSwitch(this.btn_team_select, true);
                });
                SeManager.PlaySE(SECommonDef.WINDOW_CLOSE);

            }
            if (pvpShipStatus != null)
            {
                pvpShipStatus.ClosePVPFormation(null);
            }
            nowSelected = null;
		}
	}

	public void OnSelectSlotCard(PvpFormationCardIcon icon_touched)
	{
		if (icon_touched != null)
		{
			last_touched = icon_touched;

			PvPUnitListView.TabType target_tab = PvPUnitListView.TabType.Unit;
			if (m_manipulate_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_SUPPORT_SEL)
				target_tab = PvPUnitListView.TabType.Support;
			if(icon_touched.IsShip) target_tab = PvPUnitListView.TabType.Ship;

			if (m_card_window == null && m_window_caller == null)
			{
				// 1回目のタップでcaller保持かつwindow-open.
				if (icon_touched.IconStatus != PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_WAIT_SELECT
					&& icon_touched.IconStatus != PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_EMPTY)
				{
					m_window_caller = icon_touched;
					m_window_caller.SetFocusLight(true);

                    int caller_cost = 0;
                    if (m_window_caller != null)
                    {
                        IconBaseManager show = m_window_caller.GetIconShowing();
                        if (show != null)
                        {
                            caller_cost = show.Vcost;
                        }
                    }

                    m_card_window = PvPUnitListWindow.Open(
						GetCallerUid(), m_formation_right, m_card_sel_win_parent, target_tab,
                        delegate(int cost)
                        {
                            return !last_touched.m_is_guardian && !last_touched.IsShip ? this.IsCostOver(cost - caller_cost) : false;
                        },
						OnUnitSelectTabChange,
						() => {
							// モーダルで暗くなっているので一瞬押せない状態になる.
							ClearFocusMark();
							if (m_manipulate_status != PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_LEADER_SEL) m_btn_battle.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
						},
						null,
						() => { this.UpdateWindowIconDraw(); },
                        this.is_vs_quest
                    );
                    m_btn_battle.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);

					m_card_window.SelectedAction = OnSelectWindowCard;
					SeManager.PlaySE (SECommonDef.BUTTON_OK);
				}
				else
				{
					int param_max = GetArenaUnitMax ();
					if (GetAllyUnitCount(false) < param_max) {
						m_window_caller = icon_touched;
						m_window_caller.SetFocusLight(true);
						UpdateCardWindowTabType ();
						SeManager.PlaySE (SECommonDef.BUTTON_OK);
					}
				}
			}
			else
			{
				// 既にWindow開いている場合はwindowが開いたままに操作する.
				if (m_card_window != null)
				{
					if (m_card_window.ClosingFlag || !m_card_window.TabFocusing.Equals(target_tab))
					{
						// 閉じようとしている場合はやらなくてよい。ボタンが飛んでしまう.
						return;
					}
				}

				if (m_window_caller != null)
				{
					// 2回目のタップの処理.
					int caller_posi = ObjectParameterMemorizer.GetMemo(m_window_caller.gameObject);
					int now_posi = ObjectParameterMemorizer.GetMemo(icon_touched.gameObject);

                    if (caller_posi > -1 && now_posi > -1)
                    {
                        // スイッチ対象が自分だった場合何もしない.
                        if (caller_posi != now_posi)
                        {
                            if (m_manipulate_status == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_SUPPORT_SEL)
                            {
                                if (icon_touched.m_main_card != null)
                                {
                                    if (m_window_caller.m_main_card != null)
                                    {
                                        if (m_window_caller.m_sub_card != null || icon_touched.m_sub_card != null)
                                        {
                                            // 1回目のタップ先か2回目のタップ先のウィンドウ内容のいずれかが空でない場合は入れ替える.
                                            SwitchIcon_AllySupport(caller_posi, now_posi);
                                            CloseCardSelectWindow();
                                        }
                                        else
                                        {
                                            //部分空の場合はすり替える.
                                            m_window_caller = icon_touched;
                                            m_window_caller.SetFocusLight(true);
                                            SeManager.PlaySE(SECommonDef.BUTTON_OK);
                                        }
                                    }
                                    else
                                    {
                                        //部分空の場合はすり替える.
                                        m_window_caller = icon_touched;
                                        m_window_caller.SetFocusLight(true);
                                        SeManager.PlaySE(SECommonDef.BUTTON_OK);
                                    }

                                }
                                else
                                {
                                    ClearFocusMark();
                                    SeManager.PlaySE(SECommonDef.BUTTON_OK);
                                }
                            }
                            else
                            {
                                // 1回目のタップ先かウィンドウ内容のいずれかが空でない場合は入れ替える.
                                if (m_window_caller.m_main_card != null || icon_touched.m_main_card != null)
                                {
                                    SwitchIcon_AllyUnit(caller_posi, now_posi);
                                    CloseCardSelectWindow();
                                }
                                else
                                {
                                    //部分空の場合はすり替える.
                                    m_window_caller = icon_touched;
                                    m_window_caller.SetFocusLight(true);
                                    SeManager.PlaySE(SECommonDef.BUTTON_OK);
                                }
                            }
                        }
                        else
                        {
                            CloseCardSelectWindow();
                            SeManager.PlaySE(SECommonDef.BUTTON_OK);
                        }
                    }
				}
				else
				{
					m_window_caller = icon_touched;
					m_window_caller.SetFocusLight(true);
					SeManager.PlaySE (SECommonDef.BUTTON_OK);
				}

				//見えているタブを更新する。念の為毎回更新.
				this.UpdateCardWindowTabType ();
			}
		}
	}

	public void OnSelectWindowCard(SSvCard card_selected)
	{
		if (m_window_caller != null)
		{
			int caller_posi = ObjectParameterMemorizer.GetMemo(m_window_caller.gameObject);
			if (m_window_caller.IconStatus == PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_WAIT_SELECT
				|| m_window_caller.IconStatus == PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_OCCUPIED)
			{
				if (card_selected.type == GameDef.CARD_TYPE_UNIT) {
					int overlap_idx = -1;
					if (m_formation_right != null) {
						for (int i = 0; i < m_formation_right.Count; ++i) {
							if (m_formation_right [i] != null && m_formation_right [i].m_main_card != null && m_formation_right [i].m_main_card.uniq_id == card_selected.uniq_id) {
								overlap_idx = i;
								break;
							}
						}
					}

					// 同じユニットを選択している場合は外す.
					if (overlap_idx > -1) {
						if (overlap_idx == caller_posi) {
							if (m_window_caller.IsLeader) {
								m_window_caller.ClearLeaderMark ();
							}
							m_window_caller.m_main_card = null;
							m_window_caller.m_main_pilot = null;
							m_window_caller.m_sub_card = null;

							UpdateIconStatus (true);
							VoteLeaderIfNotExist ();
						} else {
							// 選択したカードが対象外の配置スロットに存在する場合、
							// スイッチする.
							SwitchIcon_AllyUnit(overlap_idx, caller_posi);
						}
					} else {
						m_window_caller.m_main_card = card_selected;
						m_window_caller.m_main_pilot = UserInfo.Inst.GetPilotChipBySSvCard(card_selected);
						if (m_window_caller.IsLeader) {
							m_window_caller.ClearLeaderMark ();
							m_window_caller.IsLeader = true;
						}
						UpdateIconStatus (true);
						if (!m_window_caller.IsLeaderExist && caller_posi != GuardianPosi)
						{
							m_window_caller.IsLeader = true;
						}
					}
					CloseCardSelectWindow();
				} else if(card_selected.type == GameDef.CARD_TYPE_CAPTAIN) {
					if (m_window_caller.m_main_card != null && m_window_caller.m_main_card.uniq_id == card_selected.uniq_id) {
						card_selected = null;
					}
					m_window_caller.m_main_card = card_selected;
					m_window_caller.m_main_pilot = null;
                    SetShipInfo(m_formation_right, false);
                    UpdateIconStatus (true);
					CloseCardSelectWindow();
				}
			}
			else if (m_window_caller.IconStatus == PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_WAIT_SELECT
				|| m_window_caller.IconStatus == PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_OCCUPIED)
			{
				if (card_selected.type == GameDef.CARD_TYPE_SUPPORT) {
					int overlap_idx = -1;
					if (m_formation_right != null) {
						for (int i = 0; i < m_formation_right.Count; ++i) {
							if (m_formation_right [i] != null && m_formation_right [i].m_sub_card != null && m_formation_right [i].m_sub_card.uniq_id == card_selected.uniq_id) {
								overlap_idx = i;
								break;
							}
						}
					}

					// 同じユニットを選択している場合は外す.
					if (overlap_idx > -1) {
						if (overlap_idx == caller_posi) {
							m_window_caller.m_sub_card = null;
							UpdateIconStatus (true);
						} else {
							// 選択したカードが対象外の配置スロットに存在する場合、
							// スイッチする.
							SwitchIcon_AllySupport(overlap_idx, caller_posi);
						}
					} else {
						m_window_caller.m_sub_card = card_selected;
						UpdateIconStatus (true);
					}
					CloseCardSelectWindow();
				}
			}
		}
	}

	public void RemoveUnit(long unitUid)
    {
        var leaderRevert = this.RevertLeaderMark();

        leaderRevert = leaderRevert && this.record_leader.m_main_card != null && unitUid == this.record_leader.m_main_card.uniq_id;

        var removable = true;
        for (int i = 0; i < this.m_party_ally_cache_list.Length; ++i)
        {
            var party = this.m_party_ally_cache_list[i];
            var unit_list = new List<SSvUnit>();
            SSvUnit leader = null;

            if (party != null && party.unit != null && party.unit.Length > 0)
            {
                for (var j = 0; j < party.unit.Length; ++j)
                {
                    if (party.pt_no == this.selectedTeamIndex && party.leader == unitUid)
                    {
                        removable = false;
                    }
                    if (party.leader == party.unit[j].uid)
                    {
                        leader = party.unit[j];
                        continue;
                    }
                    if (unitUid != party.unit[j].uid)
                    {
                        unit_list.Add(party.unit[j]);
                    }
                }
                if(leader != null)
                {
                    unit_list.Insert(0, leader);
                }
                this.m_party_ally_cache_list[i].unit = unit_list.ToArray();
            }
        }

        foreach(var icon in this.m_formation_right)
        {
            if (icon.m_main_card != null && icon.m_main_card.uniq_id == unitUid)
            {
                this.m_window_caller = icon;
            }
        }

        if (this.m_window_caller != null)
        {
            if (removable || leaderRevert)
            {
                if (this.m_window_caller.IsLeader)
                {
                    this.m_window_caller.ClearLeaderMark();
                }
                this.m_window_caller.m_main_card = null;
                this.m_window_caller.m_main_pilot = null;
                this.m_window_caller.m_sub_card = null;
                this.m_window_caller.IconStatus = PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_WAIT_SELECT;
                this.m_window_caller.UpdateIconDraw(is_anim: false);
            }
        }

        this.m_party_ally_cache = this.m_party_ally_cache_list[this.selectedTeamIndex];
        this.UpdateIconStatus(true);
        this.VoteLeaderIfNotExist();
        this.UpdateTeamSaveButton();
    }

    public void CloseCardSelectWindow()
	{
		ClearFocusMark ();
		if (m_card_window != null) {
			m_card_window.CloseWindow ();
		}
	}

	public void ClearFocusMark()
	{
		if (m_formation_right != null && m_formation_right.Count > 0) {
			m_formation_right[m_formation_right.Count-1].ClearFocusLight();
		}
		m_window_caller = null;
	}

	public void SwitchIcon_AllyUnit(int posi1, int posi2)
	{
		if (posi1 > -1 && posi1 < m_formation_right.Count && posi2 > -1 && posi2 < m_formation_right.Count) {
			if (m_formation_right [posi1] != null && m_formation_right [posi2] != null) {
				m_formation_right [posi1].SwitchIconPos (m_formation_right [posi2]);
			}
		}
	}

	public void SwitchIcon_AllySupport(int posi1, int posi2)
	{
		if (posi1 > -1 && posi1 < m_formation_right.Count && posi2 > -1 && posi2 < m_formation_right.Count) {
			if (m_formation_right [posi1] != null && m_formation_right [posi2] != null) {
				m_formation_right [posi1].SwitchIconSupport (m_formation_right [posi2]);
			}
		}
	}

    public void CloseWindowInstance()
    {
        MoveWindowOut();
    }
    public void RefocusUnit()
    {
        ClearFocusMark();
        var target = m_scene_mode == (int)SCENE_MODE.ALLY_SELECT_MODE || m_scene_mode == (int)SCENE_MODE.LOG_GUILD_DEFENSE_MODE ? m_formation_right.Count : m_formation_right.Count - 1;
        for (int i = 0; i < target; ++i)
        {
            if (m_formation_right[i] == null) {
				continue;
            }
            // ユニットタブ時に選択してたカード(ウィンドウを閉じた後に戻すとこ用.
            if (m_formation_right[i].IconStatus == PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_OCCUPIED || m_formation_right[i].IconStatus == PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_UNIT_MODE_WAIT_SELECT)
            {
                m_window_caller = m_formation_right[i];
                m_window_caller.SetFocusLight(true);
                break;
            }
        }
    }

    public void RefocusSupport()
    {
        ClearFocusMark();
        var target = m_scene_mode == (int)SCENE_MODE.ALLY_SELECT_MODE || m_scene_mode == (int)SCENE_MODE.LOG_GUILD_DEFENSE_MODE ? m_formation_right.Count : m_formation_right.Count - 1;
        for (int i = 0; i < target; ++i)
        {
            if (m_formation_right[i] == null) {
				continue;
            }
            // サポートタブにしていて、まだサポートカードを追加してない時に選択する
            if (m_formation_right[i].m_main_card != null)
            {
                m_window_caller = m_formation_right[i];
                m_window_caller.SetFocusLight(true);
                break;
            }
        }
    }

    public void UpdateAllyIconMemo()
    {
        if (m_formation_right != null)
        {
            GameObject work = null;
            for (int i = 0; i < m_formation_right.Count; ++i)
            {
                if (m_formation_right[i] != null)
                {
                    work = m_formation_right[i].gameObject;
                    ObjectParameterMemorizer.SetMemo(ref work, i);
                    m_formation_right[i].SetGuardianMode(IsGuardianIndex(i), IsShipIndex(i));
                }
            }
        }
    }

    private bool IsGuardianIndex(int index)
    {
        return index == GuardianPosi;
    }

    private bool IsShipIndex(int index)
    {
        return index == ShipPosi;
    }

    public void SetIconsOutsideWindow()
	{
		for (int i = 0; i < m_formation_left.Count; ++i) {
			m_formation_left [i].SetPosToOutsideWindow ();
		}
		for (int i = 0; i < m_formation_right.Count; ++i) {
			m_formation_right [i].SetPosToOutsideWindow ();
		}
	}

	public void MoveIconsToDefaultPos()
	{
		for (int i = 0; i < m_formation_left.Count; ++i) {
			m_formation_left [i].MovePosToDefault ();
		}
		for (int i = 0; i < m_formation_right.Count; ++i) {
			m_formation_right [i].MovePosToDefault ();
		}
	}

	public bool IsIconAnimMoving()
	{
		if (m_formation_right.Count > 0 && m_formation_right [0].IsIconMoving ()) {
			return true;
		}
		if (m_formation_left.Count > 0 && m_formation_left [0].IsIconMoving ()) {
			return true;
		}
		return false;
	}

	public PvpFormationCardIcon FindNearestIcon(Vector3 from_pos, int org_icon_posi)
	{
		if (m_formation_right != null)
        {
			int tmp_distance = 16000000;
			int nearest_distance = 16000000;
            int org_distance = 16000000;
            int index = -1;
            var row_cnt = m_scene_mode == (int)SCENE_MODE.ALLY_SELECT_MODE || m_scene_mode == (int)SCENE_MODE.LOG_GUILD_DEFENSE_MODE ? m_formation_right.Count : m_formation_right.Count - 1;
            for (int i = 0; i < row_cnt; ++i)
            {
				if (i == org_icon_posi) {
					org_distance = m_formation_right [i].CalcDistance (from_pos);
				} else {
					if (m_formation_right [i] != null && m_formation_right [i].IconStatus != PvpFormationCardIcon.PVP_FORMATION_ICON_STATUS.PVP_ICON_SUPPORT_MODE_EMPTY) {
						tmp_distance = m_formation_right [i].CalcDistance (from_pos);
						if (tmp_distance < nearest_distance) {
							nearest_distance = tmp_distance;
							index = i;
						}
					}
				}
            }
            //見つかった最も近いunit_iconが初期位置より近いか確認
            if (index > -1 && nearest_distance < org_distance && nearest_distance < 40000)
            {
                var dst = m_formation_right[index];
                if(this.ManipulateStatus == PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_LEADER_SEL && dst.m_is_guardian)
                {
                    return null;
                }
                else
                {
                    return dst;
                }
            }
        }
		return null;
	}
	#endregion

	public void ReloadIconPilotPartsDraw(SSvUnit unit_changed, long uid_unit_been_robbed)
	{
		if (m_card_window != null) {
			m_card_window.UpdateUnitCacheInfo(unit_changed, uid_unit_been_robbed);
		}

		if (m_party_ally_cache_list != null) {
			for (int i = 0; i < m_party_ally_cache_list.Length; ++i) {
				if (m_party_ally_cache_list [i] != null) {
					if (m_party_ally_cache_list [i].unit != null) {
						for (int j = 0; j < m_party_ally_cache_list [i].unit.Length; ++j) {
							if (m_party_ally_cache_list [i].unit [j] != null) {
								if (m_party_ally_cache_list [i].unit [j].uid == unit_changed.uid) {
									m_party_ally_cache_list [i].unit [j].p_chip_bid = unit_changed.p_chip_bid;
									m_party_ally_cache_list [i].unit [j].p_chip_uid = unit_changed.p_chip_uid;
								} else if (m_party_ally_cache_list [i].unit [j].uid == uid_unit_been_robbed) {
									m_party_ally_cache_list [i].unit [j].p_chip_bid = 0;
									m_party_ally_cache_list [i].unit [j].p_chip_uid = 0;
								}
							}
						}
					}
					if (m_party_ally_cache_list [i].gunit != null) {
						if (m_party_ally_cache_list [i].gunit.uid == unit_changed.uid) {
							m_party_ally_cache_list [i].gunit.p_chip_bid = unit_changed.p_chip_bid;
							m_party_ally_cache_list [i].gunit.p_chip_uid = unit_changed.p_chip_uid;
						} else if (m_party_ally_cache_list [i].gunit.uid == uid_unit_been_robbed) {
							m_party_ally_cache_list [i].gunit.p_chip_bid = 0;
							m_party_ally_cache_list [i].gunit.p_chip_uid = 0;
						}
					}
				}
			}
			if (selectedTeamIndex > -1 && selectedTeamIndex < m_party_ally_cache_list.Length) {
				m_party_ally_cache = m_party_ally_cache_list [selectedTeamIndex];
			}
		}

		if (m_formation_right != null) {
			for (int i = 0; i < m_formation_right.Count; ++i) {
				if (m_formation_right [i] != null) {
					if (m_formation_right [i].m_main_card != null) {
						if(m_formation_right[i].m_main_card.uniq_id == unit_changed.uid
							|| m_formation_right[i].m_main_card.uniq_id == uid_unit_been_robbed)
                        {
							m_formation_right [i].m_main_card = UserInfo.Inst.CardList.Find (t => t.uniq_id == m_formation_right [i].m_main_card.uniq_id);
                            m_formation_right[i].m_main_pilot = UserInfo.Inst.GetPilotChipBySSvCard(m_formation_right[i].m_main_card);
                        }
					}
                    if (m_formation_right[i].m_sub_card != null)
                    {
                    m_formation_right [i].m_sub_card = UserInfo.Inst.CardList.Find (t => t.uniq_id == m_formation_right [i].m_sub_card.uniq_id);
                    }
					m_formation_right [i].UpdateIconDraw (false, -1, true);
				}
			}
		}
	}

	public void CreateDetailLogData(GameArenaDetailLogResponse resp)
	{
		m_log_data = new PVPLogDetailDialog.Data(resp, m_user_id);

		SSvArenaDetailLogInfo own_data = m_log_data.own_info;
		txtNameR.text = own_data.name;
        string add3 = own_data.win_pt_add == 0 ? "" : (own_data.win_pt_add >= 0 ? "+" + own_data.win_pt_add.ToString() : own_data.win_pt_add.ToString());
        txtRateR.text = string.Format(Localization.Get("PVP_LOG_RATE_FORMAT"), own_data.win_pt, add3);

		SSvArenaDetailLogInfo tgt_data = m_log_data.tgt_info;
		txtNameL.text = tgt_data.name;
        string add4 = tgt_data.win_pt_add == 0 ? "" : (tgt_data.win_pt_add >= 0 ? "+" + tgt_data.win_pt_add.ToString() : tgt_data.win_pt_add.ToString());
        txtRateL.text = string.Format(Localization.Get("PVP_LOG_RATE_FORMAT"), tgt_data.win_pt, add4);
		if (own_data.win_pt_add == 0 && own_data.win_pt == 0) {
			txtRateR.gameObject.SetActive (false);
		}
		if (tgt_data.win_pt_add == 0 && tgt_data.win_pt == 0) {
			txtRateL.gameObject.SetActive (false);
		}

		// 勝敗.
		objDefSuccess.SetActive(resp.rslt == 1); // 成功
		objDefFailure.SetActive(resp.rslt == 2); // 失敗
        // TURN.
        var log = m_log_data.item;
        txtTurn.text = log.Count > 0 ? log[log.Count - 1].turn.ToString() : string.Empty;

        // EP.
        if (SceneManager.CurrentScene.args != null)
        {
            int ep = 0;
            int ep_max = 0;
            object work;
            if (SceneManager.CurrentScene.args.TryGetValue("ep", out work)) {
                ep = (int)work;
            }
			work = null;
            if (SceneManager.CurrentScene.args.TryGetValue("ep_max", out work)) {
                ep_max = (int)work;
            }
            txtENPoint.text = string.Format("{0}/{1}", ep, ep_max);
        }
	}

	public void CreateDetailLogData(GameGuildArenaDetailLogResponse resp)
	{
		m_log_data = new PVPLogDetailDialog.Data(resp, m_user_id);

		SSvArenaDetailLogInfo own_data = m_log_data.own_info;
		txtNameR.text = own_data.name;
		txtRateR.gameObject.SetActive (false);

		SSvArenaDetailLogInfo tgt_data = m_log_data.tgt_info;
		txtNameL.text = tgt_data.name;
		txtRateL.gameObject.SetActive (false);

		// 勝敗.
		objDefSuccess.SetActive(resp.rslt == 1); // 成功
		objDefFailure.SetActive(resp.rslt == 2); // 失敗
		// TURN.
		var log = m_log_data.item;
		txtTurn.text = (log.Count > 0) ? log[log.Count-1].turn.ToString() : string.Empty;
		// EP.
		txtENPoint.gameObject.SetActive(false);
        nulllENPoint.SetActive(false);
	}

    #region private_method

    protected virtual void InitSceneMode(
        int scene_type,
        System.Action close_action,
        System.Action return_mypage,
        string overRideTitle = null
    )
    {
        this.m_btn_battle = (this.is_vs_seiha || this.is_vs_quest) 
                                ? m_btn_battle_seiha : m_btn_battle_arena;

        if (is_vs_seiha) {
			SetSceneMode(scene_type);
			CreateMenuBar(m_topMenuParent, m_bottomMenuParent, Localization.Get("DOMINATION_VS_ATACK_SETTING_TITLE"), Localization.Get("DOMINATION_VS_ATACK_SETTING_MESSAGE"), close_action, return_mypage, (int)MenuBarTopView.HelpType.VS_QUEST_SETTING, overRideTitle);
		} else if (this.is_vs_quest)
		{
			SetSceneMode(scene_type);
			CreateMenuBar(m_topMenuParent, m_bottomMenuParent, Localization.Get("PVP_FORMATION_VS_QUEST_TITLE"), Localization.Get("PVP_FORMATION_ATK_SUB_TITLE"), close_action, return_mypage, (int)MenuBarTopView.HelpType.PVP, overRideTitle);
        } else if (this.is_multi) {
			SetSceneMode(scene_type);
            CreateMenuBar(m_topMenuParent, m_bottomMenuParent, Localization.Get("MULTI_FORMATION_SETTING_TITLE"), Localization.Get("MULTI_FORMATION_ATACK_SETTING_MESSAGE"), close_action, return_mypage, (int)MenuBarTopView.HelpType.MULTI_SETTING, overRideTitle);
        } else if (scene_type == (int)SCENE_MODE.ENEMY_SELECT_MODE) {
			SetSceneMode(scene_type);
			CreateMenuBar(m_topMenuParent, m_bottomMenuParent, Localization.Get("PVP_FORMATION_ATK_TITLE"), Localization.Get("PVP_FORMATION_ATK_SUB_TITLE"), close_action, return_mypage, (int)MenuBarTopView.HelpType.PVP, overRideTitle);
		} else if (scene_type == (int)SCENE_MODE.ALLY_SELECT_MODE) {
			SetSceneMode(scene_type);
			CreateMenuBar(m_topMenuParent, m_bottomMenuParent, Localization.Get("PVP_FORMATION_DEF_TITLE"), Localization.Get("PVP_FORMATION_DEF_SUB_TITLE"), close_action, return_mypage, (int)MenuBarTopView.HelpType.PVP_DEF, overRideTitle);
		} else if (scene_type == (int)SCENE_MODE.LOG_DEFENSE_MODE) {
			SetSceneMode(scene_type);
			CreateMenuBar(m_topMenuParent, m_bottomMenuParent, Localization.Get("PVP_LOG_TITLE"), Localization.Get("PVP_LOG_SUB_TITLE"), close_action, return_mypage, (int)MenuBarTopView.HelpType.PVP_DETAIL, overRideTitle);
		} else if (scene_type == (int)SCENE_MODE.LOG_GUILD_DEFENSE_MODE) {
			SetSceneMode(scene_type);
			CreateMenuBar(m_topMenuParent, m_bottomMenuParent, Localization.Get("PVP_FORMATION_VS_GUILD_DEF_TITLE"), Localization.Get("PVP_FORMATION_DEF_SUB_TITLE"), close_action, return_mypage, (int)MenuBarTopView.HelpType.PVP_DEF, overRideTitle);
		}
	}

	protected MenuBarTopView CreateMenuBar(Transform topParent, Transform bottomParent, string title, string subMessage, System.Action backDlg = null, System.Action myPageDlg = null, int helpType = (int)MenuBarTopView.HelpType.NONE, string overRideTitle = null)
	{
		if (overRideTitle != null)
		{
			title = overRideTitle;
		}
		return MenuBarManager.CreateMenuBar (topParent, bottomParent, title, subMessage, backDlg, myPageDlg, helpType);
	}

	protected virtual void VisualSettting()
    {
		m_CenterObjTarget = this.is_vs_seiha ? m_CenterObjSeiha : m_CenterObj;
        m_CenterObjTarget.SetActive(true);

        if (this.is_vs_seiha || this.is_vs_quest)
        {
            m_btn_battle_arena.gameObject.SetActive(false);
            m_btn_battle_seiha.gameObject.SetActive(true);
			m_btn_battle = m_btn_battle_seiha;

            m_leader_skill_left.gameObject.SetActive(false);

            txtWaveCount.transform.parent.gameObject.SetActive(!PvpFormationMain.Instance.IsFromLauncher);

            seihaInfo.gameObject.SetActive(true);
            m_btn_battle.GetComponent<UISprite>().spriteName = m_sprname_decide_seiha;
        }
        else if (m_scene_mode == (int)SCENE_MODE.LOG_DEFENSE_MODE)
        {
            m_btn_battle_arena.gameObject.SetActive(false);
            m_btn_battle_seiha.gameObject.SetActive(false);
            m_btn_battle = m_btn_battle_arena;

            txtWaveCount.transform.parent.gameObject.SetActive(false);

            seihaInfo.gameObject.SetActive(false);

            m_btn_leader_sel.gameObject.SetActive(false);

            m_leader_skill_left.gameObject.SetActive(false);
            m_leader_skill_right.gameObject.SetActive(false);

            m_title_left.gameObject.SetActive(false);
            m_title_right.gameObject.SetActive(false);

            btnLogDetail.gameObject.SetActive(true);
            btnCounterAttack.gameObject.SetActive(true);

            nullTurn.SetActive(true);

            objDefSuccess.SetActive(true);
            objDefFailure.SetActive(true);

            nullNameR.SetActive(true);
            nullNameL.SetActive(true);
            nulllENPoint.SetActive(true);
            foreach (SprColorChange swt in sprColChange)
            {
                swt.SetColor();
            }
            nulllCost.transform.localPosition = new Vector3(210f, -410f, 0f);
            nulllCostEnemy.transform.localPosition = new Vector3(-770f, -410f, 0f);

            nulllENPoint.transform.localPosition = new Vector3(0, -100, 40f);
        }
        else
        {
            m_btn_battle_arena.gameObject.SetActive(true);
            m_btn_battle_seiha.gameObject.SetActive(false);
			m_btn_battle = m_btn_battle_arena;

            txtWaveCount.transform.parent.gameObject.SetActive(false);

            seihaInfo.gameObject.SetActive(false);
        }
	}

    protected void LeaderSelectOnClickDelegate(GameObject btn)
    {
        this.LeaderSelectOnClick(btn);
    }

    protected virtual void LeaderSelectOnClick(GameObject btn)
	{
		if (m_anim_leader_sel != null)
		{
			float time = 0.0f;
			if (m_anim_leader_sel.isPlaying)
			{
				time = m_anim_leader_sel["pvp_formation_leader_selection_st"].time;
			}

			m_anim_leader_sel["pvp_formation_leader_selection_st"].speed = 2.0f;
			m_anim_leader_sel["pvp_formation_leader_selection_st"].time = 0.0f;
		
			m_anim_leader_sel.Play("pvp_formation_leader_selection_st");
		}
		foreach (var list in new List<PvpFormationCardIcon>[]{
			this.m_formation_left,
			this.m_formation_right
		})
		{
			foreach (var item in list)
			{
				if (item == null)
				{
					continue;
				}
				item.ChgPanel (0);
			}
		}

		ExecManipulateStatusChange (PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_LEADER_SEL);
	}

    protected void LeaderDecideOnClickDelegate(GameObject btn)
    {
        this.LeaderDecideOnClick(btn);
    }

    protected virtual void LeaderDecideOnClick(GameObject btn)
	{
		if (m_anim_leader_sel != null)
		{
			float time = m_anim_leader_sel["pvp_formation_leader_selection_st"].length;
			if (m_anim_leader_sel.isPlaying)
			{
				time = m_anim_leader_sel["pvp_formation_leader_selection_st"].time;
			}

			m_anim_leader_sel["pvp_formation_leader_selection_st"].speed = -2.0f;
			m_anim_leader_sel["pvp_formation_leader_selection_st"].time = time;
		
			m_anim_leader_sel.Play("pvp_formation_leader_selection_st");
		}

		m_formation_right[ShipPosi].SetCollider(true);
		m_formation_right[GuardianPosi].SetCollider(true);

		ExecManipulateStatusChange (PVP_FORMATION_MANIPULATE_STATUS.PVP_MANIPULATE_STATUS_UNIT_SEL);
	}

    //=============================================================
    //戦闘ボタン

    protected void BattleBtnOnClickDelegate(GameObject btn)
    {
        this.BattleBtnOnClick(btn);
    }

    protected virtual void BattleBtnOnClick(GameObject btn)
	{
        if (this.pvpStatus != null)
        {
            return;
        }
        if (this.pvpShipStatus != null)
        {
            return;
        }

        if (m_scene_mode == (int)SCENE_MODE.ENEMY_SELECT_MODE)
        {
            Heaven.ToolLog.SetLogAction(Def.LOG_ACTION.ID_70001);
        }
        else
        {
            Heaven.ToolLog.SetLogAction(Def.LOG_ACTION.ID_70002);
        }
        CloseCardSelectWindow ();
		if (CheckPartyFormation (false))
        {
			return;
		}

        this.RequestPartySet(RequestPartySetDelegate);
	}

    protected virtual int GetArenaUnitMax()
    {
        return 5;
    }

    protected virtual int GetVsQuestUnitMax()
    {
        var max = 5;

        if (PvpFormationMain.Instance != null && PvpFormationMain.Instance.IsFromLauncher)
        {
            return max;
        }

        var quest_id = SceneMessenger.LoadMsgMissionBattle(true).quest_id;
        if (quest_id > 0)
        {
            var quest_base_data = DataContext.GetQuestBaseData(quest_id);
            if (quest_base_data != null && quest_base_data.btl_cnt > 0)
            {
                max = quest_base_data.btl_cnt;
            }
        }
        return max;
    }

	protected virtual void RequestPartySet(System.Action<bool> dlgt)
	{
		PvpFormationCardIcon icon_guardian = m_formation_right [GuardianPosi];
        PvpFormationCardIcon icon_captain = m_formation_right[ShipPosi];
        List<PvpFormationCardIcon> icon_left = m_formation_right.GetRange(0, this.ShipPosi);

		SetRequestPartySetHookDelegate (dlgt);
        if (this.is_multi)
        {
            m_UpdateConnector.RequestGameMultiPartySet(RequestPartySetHookDelegate, m_scene_mode, selectedTeamIndex, m_formation_right, icon_guardian);
        }
        else if (PvpFormationMain.Instance == null || PvpFormationMain.Instance.HelpUnit == null)
        {
            m_UpdateConnector.RequestGameArenaPartySet(RequestPartySetHookDelegate, m_scene_mode, selectedTeamIndex, icon_left, icon_guardian, icon_captain, m_battle_type);
        }
        else
        {
            PvpFormationCardIcon tmp = null;
            SSvCard cardMemo = null;
            foreach (var helper in icon_left)
            {
                if(helper.m_is_help_card)
                {
                    tmp = helper;
                    cardMemo = helper.m_main_card;
                    helper.m_main_card = null;
                    helper.m_main_pilot = null;
                    help_posi = m_formation_right.IndexOf(helper);
                }
            }
			m_UpdateConnector.RequestGameArenaPartySet(RequestPartySetHookDelegate, m_scene_mode, selectedTeamIndex, icon_left, icon_guardian, icon_captain, m_battle_type);
            if(tmp != null)
            {
                tmp.m_main_card = cardMemo;
            }
        }
    }

	protected void RequestPartySetHookDelegate(bool success)
	{
		if (leader_save_hook_delegate != null) 
        {
            if (leader_select_record_leader != null)
            {
                record_leader = leader_select_record_leader;
                leader_select_record_leader = null;
            }
 
			leader_save_hook_delegate (success);
		}

	}

	protected void SetRequestPartySetHookDelegate(System.Action<bool> dlgt)
    {
		leader_save_hook_delegate = dlgt;
	}

	protected virtual void RequestPartySetDelegate(bool success)
	{
		callbackPartySet(success);
	}

    private void ShowSelectedTeamPanel(bool isShow)
    {
        rootTeamSelectClosed.SetActive(!isShow);
        if (isShow)
        {
            rootTeamSelectOpened.transform.localPosition = defPosTeamSelectOpeaned;
            CloseCardSelectWindow();
        }
        else
        {
            rootTeamSelectOpened.transform.localPosition = new Vector3(0, 10000, 0);
        }
        for (int i = 0; i < m_formation_right.Count; ++i)
        {
            m_formation_right[i].SetCollider(!isShow);
        }
        m_btn_leader_sel.GetComponent<NGUIWidgetSwitch>().SetActive(!isShow, false);
        m_btn_battle.GetComponent<NGUIWidgetSwitch>().SetActive(!isShow, false);
    }

    private void UpdateTeamSaveButton()
    {
        bool is_changed = this.IsFormationChanged();
        rootBtnSaveFormationOff.SetActive(!is_changed);
        rootBtnSaveFormationOn.SetActive(is_changed);
    }

    private SSvUnit CloneUnitFromCard(SSvCard card)
    {
        return new SSvUnit()
        {
            uid = card.uniq_id,
            bid = card.bid,
            is_lock = card.is_lock,
            limit = card.limit,
            exp = card.exp,
            lv = card.lv,
            p_chip_bid = card.p_chip_bid,
        };
    }

    private void OnClickRevenge(GameObject go)
    {
        int ep = 0;
        int ep_max = 0;
        long nxt_ep_time = 0;
        long max_ep_time = 0;
        long send_time = TimeManager.CurrentTime;
        if (SceneManager.CurrentScene.args != null)
        {
            object work = null;
            if (SceneManager.CurrentScene.args.TryGetValue("ep", out work)) {
                ep = (int)work;
            }
            work = null;
            if (SceneManager.CurrentScene.args.TryGetValue("ep_max", out work)) {
                ep_max = (int)work;
            }
            work = null;
            if (SceneManager.CurrentScene.args.TryGetValue("nxt_ep_time", out work)) {
                nxt_ep_time = (long)work;
            }
            work = null;
            if (SceneManager.CurrentScene.args.TryGetValue("max_ep_time", out work)) {
                max_ep_time = (long)work;
            }
        }
        if (SceneManager.CurrentScene.args == null)
        {
            SceneManager.CurrentScene.args = new Dictionary<string, object>();
        }
        SceneManager.ReturnToScene(SceneManager.SceneList.PvpFormation,
            SceneManager.Type.Object,
            false,
            0.3f,
            true,
            true, false, true,
            new KeyValuePair<string, object>("type", (int)SCENE_MODE.ENEMY_SELECT_MODE),
            new KeyValuePair<string, object>("user_id", m_user_id),
            new KeyValuePair<string, object>("enemy_name", m_enemy_name),
            new KeyValuePair<string, object>("battle_type", PvpFormationMain.BATTLE_TYPE.ARENA_REVENGE),
            new KeyValuePair<string, object>("is_revenge", true),
            new KeyValuePair<string, object>("log_id", m_log_id),
            new KeyValuePair<string, object>("ep", ep),
            new KeyValuePair<string, object>("ep_max", ep_max),
            new KeyValuePair<string, object>("nxt_ep_time", nxt_ep_time),
            new KeyValuePair<string, object>("max_ep_time", max_ep_time),
            new KeyValuePair<string, object>("send_time", send_time));
    }

    private void OpenLogDetailDialog(GameObject go)
    {
        GameObject obj = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/PvP/PvpMenu/Prefab/panel_pvp_defenselog.prefab"));
        PVPLogDetailDialog dlg = obj.GetComponentInChildren<PVPLogDetailDialog>();
        dlg.ClosedDelegate = (WindowBase wb) =>
        {
            UIManager.RemoveUIObject(obj);
        };
        dlg.OpenedDelegate = (WindowBase w) =>
        {
            dlg.DrawList(m_log_data);
        };
        dlg.Open(SECommonDef.NONE, true);
    }

    private bool ErrorMessageHandler(ServerWebResponse response)
    {
        if (response.res == 16007 || response.res == 16008 || response.res == 11102)
        {
            NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL,
                new ServerWebResponseException(response.exception.Message, response.res),
                () =>
                {
                    if (response.res == 11102)
                    {
                        PvpFormationMain.Instance.SkipHelperWindow();
                    }
                    sendMessageBack();
                }, null);
            return true;
        }
        return false;
    }

	private void callbackPartySet(bool success)
	{
		if (success)
        {
			if (PvpFormationMain.Instance != null && PvpFormationMain.Instance.IsFromLauncher)
            {
                MultiFormationController.SelectedPartyIndex = -1;
                SceneManager.BackScene();
			}
			else
			{
				if (m_scene_mode == (int)SCENE_MODE.ENEMY_SELECT_MODE) {
					
					PvpFormationMain.SaveSelectedPartyIndex (m_battle_type, -1);

					if (this.is_vs_seiha) {
						if (campaign_end_time > 0 && campaign_end_time < TimeManager.CurrentTime) {
							if (normal_ap > UserInfo.Inst.CurrentStamina) {
								// AP不足で消費に足りないので、即時エラーダイアログ出して終了.
								CommonDialog.ShowOKDialog(Localization.Get("DOMINATION_VS_ATACK_SETTING_CAMPAIGN_OVER_AP_INSUFFICIENT_TITLE"), Localization.Get("DOMINATION_VS_ATACK_SETTING_CAMPAIGN_OVER_AP_INSUFFICIENT_INFO"), Localization.Get("DOMINATION_VS_ATACK_SETTING_CAMPAIGN_OVER_AP_INSUFFICIENT_BTN_YES"));
							} else {
                                // AP が足りているので、YES/NO での選択を促す.
                                var title = Localization.Get("DOMINATION_VS_ATACK_SETTING_CAMPAIGN_OVER_AP_SUFFICIENT_TITLE");
                                var msg = Localization.Get("DOMINATION_VS_ATACK_SETTING_CAMPAIGN_OVER_AP_SUFFICIENT_INFO");
                                var btnNo = Localization.Get("DOMINATION_VS_ATACK_SETTING_CAMPAIGN_OVER_AP_SUFFICIENT_BTN_NO");
								CommonDialog.ShowYesNo(
									title,
									msg,
									ButtonColor.Red , btnNo, null,
									ButtonColor.Green, Localization.Get("DOMINATION_VS_ATACK_SETTING_CAMPAIGN_OVER_AP_SUFFICIENT_BTN_YES"),

									delegate()
									{
										CommonDialog.ClosePeekDialog();
                                        this.CheckApStart(normal_ap, () =>
                                        {
                                            this.m_UpdateConnector.RequestSeihaPlay(m_user_id, this.selectedTeamIndex, (bool bl) =>
                                            {
                                                if (bl)
                                                {
                                                    SeihaPlay(normal_ap);
                                                }
                                            }, this.ErrorMessageHandler);
                                        });
									}
								);
							}
						} else {
							int useAp = campaign_end_time > 0 ? campaign_ap : normal_ap;
							this.CheckApStart(useAp, () =>
                            {
                                if (this.isReqGotoBattle)
                                {
                                    return;
                                }
                                this.isReqGotoBattle = true;
                                this.m_UpdateConnector.RequestSeihaPlay(m_user_id, this.selectedTeamIndex, (bool bl) =>
                                {
                                    if (bl)
                                    {
                                        SeihaPlay(useAp);
                                    }
                                    else
                                    {
                                        this.isReqGotoBattle = false;
                                    }
                                }, this.ErrorMessageHandler);
                            });
						}
					} else if (this.is_vs_quest) {
						int useAp = 0;
						this.CheckApStart(useAp, () =>
						{
							if (this.isReqGotoBattle)
							{
								return;
							}
							this.isReqGotoBattle = true;
							var helperUid = (PvpFormationMain.Instance != null) ? PvpFormationMain.Instance.HelpUserId : 0;
							this.m_UpdateConnector.RequestQuestPlay(m_user_id, helperUid, this.selectedTeamIndex, (bool bl) =>
							{
								if (bl)
								{
									SeihaPlay(useAp);
								}
								else
								{
									this.isReqGotoBattle = false;
								}
							}, this.ErrorMessageHandler);
						});
					} else if (this.is_guild_pvp) {
						m_UpdateConnector.RequestGuildMatchPlay (callbackGuildMatchPlay, m_user_id, this.selectedTeamIndex, ErrorMessageHandler);
					} else {
                        this.CheckEpStart(() => {
                            if (this.isReqGotoBattle)
                            {
                                return;
                            }
                            this.isReqGotoBattle = true;
                            if (m_is_rival)
                            {
                                m_UpdateConnector.RequestRivalPlay(callbackRivalPlay, m_user_id, this.selectedTeamIndex, ErrorMessageHandler);
                            }
                            else if (m_is_revenge)
                            {
                                m_UpdateConnector.RequestRevengePlay(callbackRevengePlay, m_log_id, this.selectedTeamIndex, ErrorMessageHandler);
                            }
                            else
                            {
                                m_UpdateConnector.RequestMatchPlay(callbackMatchPlay, m_user_id, m_enemy_type, this.selectedTeamIndex, ErrorMessageHandler);
                            }
                        });
					}
				} else if (m_scene_mode == (int)SCENE_MODE.ALLY_SELECT_MODE) {
					bool exist_leader_skill = false;
					if (m_formation_right != null) {
						for (int i = 0; i < m_formation_right.Count; ++i) {
							if (m_formation_right [i] != null && m_formation_right [i].IsLeader) {
								if (m_formation_right[i].m_main_card != null && m_formation_right[i].m_main_card.p_chip_bid > 0)
								{
									SSvPilotChipBaseData pilot_data = DataContext.GetPilotChipBaseData(m_formation_right[i].m_main_card.p_chip_bid);
									if (pilot_data != null)
									{
										SSvSkillLeaderBaseData skill_data =  DataContext.GetSkillLeaderBaseData(pilot_data.l_skill_id);
										exist_leader_skill = (skill_data != null);
									}	
								}
								break;
							}
						}
					}

					string str_message = Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_FORMATION_SAVED_TXT_MSG");
					if (!exist_leader_skill) {
						str_message = Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_FORMATION_SAVED_TXT_MSG_LEADER_SKILL_WARNING");
					}
					CommonDialog.ShowOKDialog(Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_FORMATION_SAVED_TITLE"), str_message, Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_FORMATION_SAVED_BTN_OK"), null, () => { 
						CommonDialog.ClosePeekDialog ();
						SceneManager.ReturnToScene (SceneManager.SceneList.PvPMainMenu, SceneManager.Type.Object, true, 0.3f);
					});
				} else if (m_scene_mode == (int)SCENE_MODE.LOG_GUILD_DEFENSE_MODE) {
					bool exist_leader_skill = false;
					if (m_formation_right != null) {
						for (int i = 0; i < m_formation_right.Count; ++i) {
							if (m_formation_right [i] != null && m_formation_right [i].IsLeader) {
								if (m_formation_right[i].m_main_card != null && m_formation_right[i].m_main_card.p_chip_bid > 0)
								{
									SSvPilotChipBaseData pilot_data = DataContext.GetPilotChipBaseData(m_formation_right[i].m_main_card.p_chip_bid);
									if (pilot_data != null)
									{
										SSvSkillLeaderBaseData skill_data =  DataContext.GetSkillLeaderBaseData(pilot_data.l_skill_id);
										exist_leader_skill = (skill_data != null);
									}	
								}
								break;
							}
						}
					}

					string str_message = Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_FORMATION_SAVED_TXT_MSG");
					if (!exist_leader_skill) {
						str_message = Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_FORMATION_SAVED_TXT_MSG_LEADER_SKILL_WARNING");
					}
					CommonDialog.ShowOKDialog(Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_FORMATION_SAVED_TITLE"), str_message, Localization.Get("PVP_FORMATION_DEF_POP_WINDOW_FORMATION_SAVED_BTN_OK"), null, () => { 
						CommonDialog.ClosePeekDialog ();
						SceneManager.ReturnToScene (SceneManager.SceneList.GuildPvPMainMenu, SceneManager.Type.Object, true, 0.3f);
					});
				}
			}
		}
	}

	void callbackMatchPlay(bool success)
	{
		if (success) {
            var rslt = m_UpdateConnector.ResponseMatchPlay;
			if ( rslt != null) {
                SSvArenaParty party_ally = (rslt.party_own != null && rslt.party_own.Length > 0) ? rslt.party_own[0] : null;
				SSvArenaParty party_enemy = (rslt.party_tgt != null && rslt.party_tgt.Length > 0) ? rslt.party_tgt[0] : null;

				long logId = rslt.log_id;

                PVPContext.SetData(m_user_id, false, null);
                BattleDataManager.VsPlay(party_ally, party_enemy, m_rensyo_bns, UserInfo.Inst.Rank, m_user_id, m_enemy_type, m_enemy_name, logId, false);

				SceneManager.ReturnToScene( SceneManager.SceneList.BattleDownload ,
					SceneManager.Type.Object ,
					false ,
					0.1f ,
					true ,
					true ,false, true ,
					new System.Collections.Generic.KeyValuePair<string, object>( "telopType" , AssetBundleWaitMain.TelopType.ARENA ) );
			} else {
				this.isReqGotoBattle = false;
			}
		} else {
			this.isReqGotoBattle = false;
		}
	}

	void callbackRevengePlay(bool success)
	{
		if (success) {
            var rslt = m_UpdateConnector.ResponseRevengePlay;
			if (rslt != null) {
                SSvArenaParty party_ally = (rslt.party_own != null && rslt.party_own.Length > 0) ? rslt.party_own[0] : null;
				SSvArenaParty party_enemy = (rslt.party_tgt != null && rslt.party_tgt.Length > 0) ? rslt.party_tgt[0] : null;

				long logId = rslt.log_id;

                PVPContext.SetData(m_user_id, false, null);
                BattleDataManager.VsPlay(party_ally , party_enemy, m_rensyo_bns, UserInfo.Inst.Rank, m_user_id, m_enemy_type, m_enemy_name, logId, true);

				SceneManager.ReturnToScene( SceneManager.SceneList.BattleDownload ,
					SceneManager.Type.Object ,
					false ,
					0.1f ,
					true ,
					true ,false, true ,
					new System.Collections.Generic.KeyValuePair<string, object>( "telopType" , AssetBundleWaitMain.TelopType.ARENA ) );
			} else {
				this.isReqGotoBattle = false;
			}
		} else {
			this.isReqGotoBattle = false;
		}
	}

	void callbackRivalPlay(bool success)
	{
		if (success) {
            var rslt = m_UpdateConnector.ResponseRivalPlay;
			if (rslt != null) { 
                SSvArenaParty party_ally = (rslt.party_own != null && rslt.party_own.Length > 0) ? rslt.party_own[0] : null;
				SSvArenaRivalParty party_enemy = (rslt.party_rival != null && rslt.party_rival.Length > 0) ? rslt.party_rival[0] : null;

                PVPContext.SetData(m_user_id, true, m_UpdateConnector.ResponseRivalPlay.drama);

                BattleDataManager.VsPlay(party_ally , party_enemy, m_rensyo_bns, UserInfo.Inst.Rank, m_user_id, m_enemy_name, 0);

				SceneManager.ReturnToScene( SceneManager.SceneList.BattleDownload ,
					SceneManager.Type.Object ,
					false ,
					0.1f ,
					true ,
					true ,false, true ,
					new System.Collections.Generic.KeyValuePair<string, object>( "telopType" , AssetBundleWaitMain.TelopType.ARENA ) );
			} else {
				this.isReqGotoBattle = false;
			}
		} else {
			this.isReqGotoBattle = false;
		}
	}

    void SeihaPlay(int consume_ap)
    {
        var panelObj = this.GetComponent<UIGroup>();
        if (panelObj != null)
        {
                UIManager.BeginGroup(panelObj.Group);
                var panel = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Resources/Prefabs/Common/panel_touch_reject.prefab")).GetComponent<UIPanel>() ;
                
                UIManager.EndGroup();
        }

		if (consume_ap > 0) {
			apCounter.StartApDecreasing (consume_ap);
			StartCoroutine ("decreseAp");
		} else {
			ChangeScneSeiha ();
			return;
		}
    }

    IEnumerator decreseAp() {
        while (apCounter.StaminaDecreasing) {
            yield return null;
        }
        ChangeScneSeiha ();
    }

	void ChangeScneSeiha() {
        if (this.is_vs_quest) {
            ChangeScneQuest();
            return;
        }

        SSvArenaParty own_info = m_UpdateConnector.ResponseSeihaPlay.party_own[0];
		SSvArenaSeihaEnemyTeam[] enemy_info = m_UpdateConnector.ResponseSeihaPlay.enemy_wave;

		int quest_status = -1;
		object work = null;
		if (SceneManager.CurrentScene.args.TryGetValue("quest_status", out work)) {
			quest_status = (int)work;
		}

        BattleDataManager.VsPlay(own_info, enemy_info, m_user_id, quest_status);

		SceneManager.ReturnToScene( SceneManager.SceneList.BattleDownload ,
			SceneManager.Type.Object ,
			false ,
			0.1f ,
			true ,
			true ,false, true ,
			new System.Collections.Generic.KeyValuePair<string, object>( "telopType" , AssetBundleWaitMain.TelopType.ARENA_SEIHA ) );
	}

    void ChangeScneQuest()
    {
        DataContext.drama = m_UpdateConnector.ResponseQuestPlay.drama;

        var own_info = m_UpdateConnector.ResponseQuestPlay.party_own[0];
        var helpType = HelperType.None;

        var help_unit = m_UpdateConnector.ResponseQuestPlay.help_unit;
        if(m_UpdateConnector.ResponseQuestPlay.help_unit == null || m_UpdateConnector.ResponseQuestPlay.help_unit.uid == 0)
        {
            help_unit = PvpFormationMain.Instance.HelpUnit;
        }
        if (help_unit != null && help_unit.uid != 0)
        {
            int count = m_UpdateConnector.ResponseQuestPlay.party_own[0].unit.Length;
            SSvUnit[] NewUnit = new SSvUnit[count + 1];
            // unit
            for (int i = 0; i < count; ++i)
            {
                NewUnit[i] = m_UpdateConnector.ResponseQuestPlay.party_own[0].unit[i];
            }

            help_unit.posi = (byte)help_posi;
            NewUnit[count] = help_unit;
            m_UpdateConnector.ResponseQuestPlay.party_own[0].unit = NewUnit;

            helpType = HelperType.SpGuest;

            var friendInfo = PvpFormationMain.Instance.FriendList;
            if(friendInfo != null)
            {
                helpType = HelperType.Guest;
                if (friendInfo.is_g_member != 0)
                {
                    if (friendInfo.is_friend != 0)
                    {
                        helpType = HelperType.MyGuildMemberAndFriend;
                    }
                    else
                    {
                        helpType = HelperType.MyGuildMemberAndGuest;
                    }
                }
                else if (friendInfo.is_friend != 0)
                {
                    helpType = HelperType.Friend;
                }
            }
        }
        SSvArenaSeihaEnemyTeam[] enemy_info = m_UpdateConnector.ResponseQuestPlay.enemy_wave;

        int quest_status = -1;
        object work = null;
        if (SceneManager.CurrentScene.args.TryGetValue("quest_status", out work))
        {
            quest_status = (int)work;
        }
        BattleDataManager.VsPlay(own_info, enemy_info, m_user_id, quest_status, PvpFormationMain.Instance.FriendList, helpType, m_UpdateConnector.ResponseQuestPlay.drama, m_UpdateConnector.ResponseQuestPlay.event_id);

        SceneManager.ReturnToScene(SceneManager.SceneList.BattleDownload,
            SceneManager.Type.Object,
            false,
            0.1f,
            true,
            true, false, true,
            new System.Collections.Generic.KeyValuePair<string, object>("telopType", AssetBundleWaitMain.TelopType.ARENA_SEIHA));
    }

    void callbackGuildMatchPlay(bool success)
    {
		if (success) {
            var rslt = m_UpdateConnector.ResponseGuildMatchPlay;
			if (rslt != null) {
                SSvArenaParty party_ally = (rslt.party_own != null && rslt.party_own.Length > 0) ? rslt.party_own[0] : null;
				SSvArenaParty party_enemy = (rslt.party_tgt != null && rslt.party_tgt.Length > 0) ? rslt.party_tgt[0] : null;

				long logId = rslt.log_id;

                PVPContext.SetData(m_user_id, false, null);
                BattleDataManager.VsPlay(party_ally, party_enemy, UserInfo.Inst.Rank, m_user_id, m_enemy_name, logId);

				SceneManager.ReturnToScene( SceneManager.SceneList.BattleDownload ,
					SceneManager.Type.Object ,
					false ,
					0.1f ,
					true ,
					true ,false, true ,
					new System.Collections.Generic.KeyValuePair<string, object>( "telopType" , AssetBundleWaitMain.TelopType.ARENA ) );
			} else {
				this.isReqGotoBattle = false;
			}
		} else {
			this.isReqGotoBattle = false;
		}
    }

	private bool RevertLeaderMark()
	{
		// record_leader == nullは起こり得ないが念の為
		if (record_leader == null) {
			return false;
		}

		if (leader_select_record_leader == null) {
			return false;
		}

		if (leader_select_record_leader == record_leader) {
			return false;
		}
		
		if (!leader_select_record_leader.IsLeader && record_leader.IsLeader) {
			return false;
		}

		leader_select_record_leader.IsLeader = false;
		record_leader.IsLeader = true;
		return true;
	}

	#endregion

	public class PartyParameter
    {
    }

    [Serializable]
    public class SprColorChange
    {
        [SerializeField]
        Color color;
        [SerializeField]
        UIWidget[] wigets;

        public void SetColor()
        {
            for (int i = 0; i < wigets.Length; ++i)
            {
                wigets[i].color = color;
            }
        }
    }


    private void CheckApStart(int useAp, Action on_finish)
    {
        if (m_ep_counter != null)
        {
            this.m_finish_action = on_finish;

            if (UserInfo.Inst.CurrentStamina >= useAp)
            {
                if (this.m_finish_action != null) {
					this.m_finish_action();
				}
            }
            else if (UserInfo.Inst.Cp <= 0 && UserInfo.Inst.PotStamina <= 0 && UserInfo.Inst.ApRecover10 <= 0)
            {
                string messageBuyRecover = string.Format(Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_MESSAGE"),Localization.Get("CP"), Localization.Get("CP"));
                CommonDialog.ShowYesNoDialog(null, messageBuyRecover, Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_NO"), Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_OK"), null, () =>
                {
                    CommonDialog.ClosePeekDialog();
                    PurchaseCpMain.CreateAdditiveScene((int cp) => { if (cp > 0) { CheckApStart(useAp, on_finish); } });
                }, () =>
                {
                }, null, false, null, false);
            }
            else
            {
                MissionSelectionUseRecovery.OpenSelectUseRecovery(
                    () =>
                    {
                        ContinueSelectWin.Open(Localization.Get("ITEM_USE_WIN_USE_CP_TITLE"), Localization.Get("ITEM_USE_WIN_USE_CP_MESSAGE_2"), Localization.Get("ITEM_USE_WIN_BUTTON_NO"), Localization.Get("ITEM_USE_WIN_BUTTON_OK"),
                        ContinueSelectWin.ItemType.CP, UserInfo.Inst.Cp, 1, null, () =>
                        {
                            APRecovery(0, 0, (bool success) => {
                                apCounter.UpdateStamina();
                            });
                        }, null, () =>
                        {
                    });
                    },
                    (int itemID) =>
                    {
                        int value = 0;
                        switch (itemID)
                        {
                            case 300: value = UserInfo.Inst.ApRecover10; break;
                            case 1: value = UserInfo.Inst.PotStamina; break;
                            default: break;
                        }
                    ChooseItemUseItemWin.OpenUseItemWin(itemID, value, () =>
                    {
                        CommonDialog.ClosePeekDialog();
                    }, () =>
                    {
                        APRecovery(1, itemID, (bool success) => {
                            CheckApStart(useAp, on_finish);
                        });
                    }, null);
                },
                    () =>
                    {
                    });
            }
        }
    }

    private void CheckEpStart(System.Action on_finish)
    {
        if (m_ep_counter != null)
        {
            this.m_finish_action = on_finish;
            //1回勝利分あれば大丈夫
            if (m_ep_counter.CurrentEp > 0)
            {
                if (this.m_finish_action != null) {
					this.m_finish_action();
				}
            }
            else if (UserInfo.Inst.Cp <= 0 && UserInfo.Inst.PotEp <= 0 && UserInfo.Inst.EpRecover5 <= 0)
            {
                BuyCp(string.Format(Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_MESSAGE_EP"), Localization.Get("CP"), Localization.Get("CP")));
            }
            else
            {
                SelectEPRecoveryTypeWin();
            }
        }
    }

    private void BuyCp(string message)
    {
        CommonDialog.ClosePeekDialog(true);
        CommonDialog.ShowYesNoDialog(null, message, Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_NO"), Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_OK"), null, () =>
        {
            CommonDialog.ClosePeekDialog();
            SceneManager.LoadAdditive(SceneManager.SceneList.PurchaseCP);
        }, null, null, false, null, false);
    }

    void SelectEPRecoveryTypeWin()
    {
        int ep_rec_amount = 0;

        PvpFormationUseRecovery.OpenSelectUseRecovery(
            () => {
                ContinueSelectWin.Open(Localization.Get("ITEM_USE_WIN_USE_CP_TITLE"), Localization.Get("ITEM_USE_WIN_USE_CP_MESSAGE_EP"), Localization.Get("ITEM_USE_WIN_BUTTON_NO"), Localization.Get("ITEM_USE_WIN_BUTTON_OK"),
                    ContinueSelectWin.ItemType.CP, UserInfo.Inst.Cp, 1, null, () =>
                    {
                        if (m_ep_counter != null)
                        {
                            ep_rec_amount = m_ep_counter.MaxEp;
                        }
                        EPRecovery(0, 0, ep_rec_amount);
                    });
            },
            (int itemID) =>
            {
                int value = 0;
                switch (itemID)
                {
                    case 401 : value = UserInfo.Inst.EpRecover5; ep_rec_amount = 5;break;
                    case 4: value = UserInfo.Inst.PotEp; if (m_ep_counter != null) ep_rec_amount = m_ep_counter.MaxEp; break;
                    default: break;
                }
                ChooseItemUseItemWin.OpenUseItemWin(itemID, value, EPRecoveryCancel,() => { EPRecovery(1, itemID, ep_rec_amount); });
            },
            null
            );
    }

    void EPRecovery(int consume_type, int id, int recovery_amount)
    {
        CommonDialog.ClosePeekDialog(false);

        UserInfo.Inst.RecoverEp(consume_type,id, delegate(bool useSuccess)
        {
            if (useSuccess)
            {
                CommonDialog.ShowOKDialog(null, consume_type == 0 ? string.Format(Localization.Get("CP_USE_SUCCESS"), 1) : Localization.Get("ITEM_USE_ITEM_SUCCESS"), Localization.Get("ITEM_WIN_BUTTON"), null,
                () => {
                    if (m_ep_counter != null)
                    {
                        int current = m_ep_counter.CurrentEp + recovery_amount;
                        int max = m_ep_counter.MaxEp;
                        int time = 0;
                        int max_time = 0;
                        if (current < max)
                        {
                            int restore_ep = max - current;
                            int time_per_ep = ((int)m_ep_counter.RemainSecEpRecover - (int)m_ep_counter.NextEpRecoverTime) / (max - m_ep_counter.CurrentEp - 1);
                            time = time_per_ep;
                            max_time = ( time_per_ep * restore_ep );
                        }
                        m_ep_counter.InitEpInfo(current, max, time, max_time);
                    }
                });
            }
        });
    }
    
    void EPRecoveryCancel()
    {
        CommonDialog.ClosePeekDialog(false);
        SelectEPRecoveryTypeWin();
    }

    void APRecovery(int consume_type, int id, System.Action<bool> endFunc)
    {
        CommonDialog.ClosePeekDialog(false);

        UserInfo.Inst.RecoverAp(consume_type, id , delegate(bool useSuccess)
        {
            if (useSuccess)
            {
                CommonDialog.ShowOKDialog(null, consume_type == 0 ? string.Format(Localization.Get("CP_USE_SUCCESS"), 1) : Localization.Get("ITEM_USE_ITEM_SUCCESS"), Localization.Get("ITEM_WIN_BUTTON"), null,
                    () =>
                    {
                        endFunc(useSuccess);
                    });
            }
            else
            {
                endFunc(useSuccess);
            }
        });

    }
}
