#define RECORD_ACTION_LOG
using UnityEngine;
using System.Collections.Generic;

using PP = PilotDesignated;
#if RECORD_ACTION_LOG
using RAL = Heaven.ToolLog;
#endif

public class IconUnitViewPvpPanel : IconTransformBase
{
 /* アイコン */
	[SerializeField]
	public IconUnitViewBriefPanel m_normal_panel;
	
	[SerializeField]
	public UIEventListener m_tab_status;

	[SerializeField]
	public UIEventListener m_tab_skill;

	[SerializeField]
	public UIEventListener m_tab_pilot;

	[SerializeField]
	public UIEventListener m_tab_parts;
	
	[SerializeField]
	public NotificationContext.BadgeInfo	m_badge_tab_pilot;	//!< パイロットのタブに表示するバッジ情報

	[SerializeField]
    public IconBaseV2 m_icon_unit;

	[SerializeField]
	public UILabel m_txt_unit_param_lv;
	[SerializeField]
	public UILabel m_txt_unit_param_lv_max;

	[SerializeField]
	public UILabel m_txt_unit_exp_next;
	[SerializeField]
	public UIProgressBar m_exp_bar;
	
	[SerializeField]
	public UILabel m_txt_enemy_destroyed;	
	[SerializeField]
	public UITexture m_tex_killer_emblem;
	
	[SerializeField]
	public UILabel m_txt_force_max;

	[SerializeField]
	public UILabel m_txt_unit_param_hp;
	[SerializeField]
	public UILabel m_txt_unit_param_atk;
	[SerializeField]
	public UILabel m_txt_unit_param_def;
	[SerializeField]
	public UILabel m_txt_unit_param_mob;
    public UILabel m_txt_unit_param_act_spd;    //非表示だが使うことがあったらここで定義

	[SerializeField]
	public UILabel m_txt_unit_param_hp_sp_parts;
	[SerializeField]
	public UILabel m_txt_unit_param_atk_sp_parts;
	[SerializeField]
	public UILabel m_txt_unit_param_def_sp_parts;
	[SerializeField]
	public UILabel m_txt_unit_param_mob_sp_parts;
	[SerializeField]
	public UILabel m_txt_unit_param_act_sp_parts;

	[SerializeField]
	public UILabel m_txt_unit_param_hp_rb;
	[SerializeField]
	public UILabel m_txt_unit_param_atk_rb;
	[SerializeField]
	public UILabel m_txt_unit_param_def_rb;
	[SerializeField]
	public UILabel m_txt_unit_param_mob_rb;
	[SerializeField]
	public UILabel m_txt_unit_param_act_rb;

	[SerializeField]
	public UILabel m_txt_unit_crt_rate;
	[SerializeField]
	public UILabel m_txt_unit_crt_dmg;
	[SerializeField]
	public UILabel m_txt_unit_st_ability;
	[SerializeField]
	public UILabel m_txt_unit_st_resist;
	[SerializeField]
	public UILabel m_txt_unit_acc_cps;
	[SerializeField]
	public UILabel m_txt_unit_avo_cps;
	[SerializeField]
	public UILabel m_txt_unit_def_cps;
	[SerializeField]
	public UILabel m_txt_unit_crt_rate_sp_parts;
	[SerializeField]
	public UILabel m_txt_unit_crt_dmg_sp_parts;
	[SerializeField]
	public UILabel m_txt_unit_st_ability_sp_parts;
	[SerializeField]
	public UILabel m_txt_unit_st_resist_sp_parts;
	[SerializeField]
	public UILabel m_txt_unit_acc_cps_sp_parts;
	[SerializeField]
	public UILabel m_txt_unit_avo_cps_sp_parts;
	[SerializeField]
	public UILabel m_txt_unit_def_cps_sp_parts;

	[SerializeField]
	public UILabel m_txt_unit_param_landform_air;
	[SerializeField]
	public UILabel m_txt_unit_param_landform_land;
	[SerializeField]
	public UILabel m_txt_unit_param_landform_water;
	[SerializeField]
	public UILabel m_txt_unit_param_landform_space;
	[SerializeField]
	public SkillInfo unitSkill;
	[SerializeField]
	public UIEventListener btnAbilityDetail;
	[SerializeField]
	public List<UITexture> texIconAbility;

	[SerializeField]
	public List<VPartsSlot> vparts_slot;
	[SerializeField]
	public UILabel vparts_effect;

	public UISprite m_sprSkillCost;
	public UILabel m_numSkillCost;

	public GameObject m_objSkillLvMax;
	public UISprite m_attr_skill;

	[SerializeField]
	public SkillInfo unitMind;

	[SerializeField]
	AbilityInfo ability;

	[SerializeField]
	UIEventListener relyVparts;

	private SSvUnit unitData;
	private int m_lv_record;
	private bool isUserCard = false;
	private bool isSpGuest = false;

	private System.Action<System.Action> m_actionQuest;
	private System.Action m_actionMTrader;
	private System.Action m_actionSell;

	[SerializeField]
	UILabel unitMindCooldownTime;
	
	public UILabel m_txt_unit_size;

	public void SetAbilityIconImg( int slot = 0, int ability_bid = 0, bool is_grayout = true )
	{
		if ( texIconAbility != null && texIconAbility.Count > slot && texIconAbility[slot] != null ) {
			texIconAbility[slot].mainTexture = null;

			SSvSkillUnitBaseData base_data = DataContext.GetSkillUnitArenaBaseData( ability_bid );
			if ( base_data != null ) {
				TextureLoader.SetBasename( texIconAbility[slot], TextureUtil.Path.ABILITY_ICON, base_data.icon );
				texIconAbility[slot].color = is_grayout ? Color.gray : Color.white;
			}
		}
	}
	//! 画面操作ハンドリングコントローラ
	public ObjectGroupTransformer m_subwindow_controller;

	public UILabel m_txt_btnFinish;
	public UILabel m_txt_btnMind;

	public void UpdatePanelnfo(SSvUnit unit_data, int lv_record, bool is_card_owner, bool is_sp_guest = false, System.Action<System.Action> actionQuest = null, System.Action actionMTrader = null, System.Action actionSell = null, bool showUnlockLV = false, System.Action<long> reload_action = null)
	{
        m_actionQuest = actionQuest;
        m_actionMTrader = actionMTrader;
        m_actionSell = actionSell;
        m_lv_record = lv_record;
		m_reload_action = reload_action;
		
		// データチェック
		if( unit_data == null || unit_data.bid <= 0 ) {
			return;
		}

		// アイコン
		UpdatePvpUnitIcon( unit_data );

		// 撃破カウント
		m_txt_enemy_destroyed.text = unit_data.kill.ToString();
		m_tex_killer_emblem.mainTexture = null;
        int emblemIndex = 0;
        if (unit_data.kill >= 1000) emblemIndex = 5;
        else if (unit_data.kill >= 500) emblemIndex = 4;
        else if (unit_data.kill >= 300) emblemIndex = 3;
        else if (unit_data.kill >= 100) emblemIndex = 2;
        else if (unit_data.kill >= 50) emblemIndex = 1;
        if (emblemIndex > 0) {
            TextureLoader.SetID(m_tex_killer_emblem, TextureUtil.Path.KILLER_EMBLEM, emblemIndex);
        }

		// SpGuestカラーリング
		var color = Color.white;
		if (is_sp_guest) {
			color = new Color (1f, 0.9f, 0.10f, 1);
			m_txt_unit_param_hp.color = color;
			m_txt_unit_param_atk.color = color;
			m_txt_unit_param_def.color = color;
			m_txt_unit_param_mob.color = color;
		} else {
			m_txt_unit_param_hp.color = color;
			m_txt_unit_param_atk.color = color;
			m_txt_unit_param_def.color = color;
			m_txt_unit_param_mob.color = color;			
		}
		//幾つかの data 初期化
        unitData = unit_data;
		BattleData.GetBaseData get_base_data = new BattleData.GetBaseData();
		BattleData.BaseDataInfo get_base_data_info = get_base_data.MakeInfo(unitData, true);
		SSvPilotChipBaseData pilot_chip_base = DataContext.GetPilotChipBaseData(unit_data.p_chip_bid);
		if (get_base_data_info == null) {
			return;
		}
		isUserCard = is_card_owner;
		isSpGuest = is_sp_guest;

		// ボタンラベルの表示文言の切り替え
		if (is_card_owner) {
			m_txt_btnFinish.text = Localization.Get ("USER_PARTY_WINDOW_COLUMN_BTN_CHANGE");
			m_txt_btnMind.text = Localization.Get ("USER_PARTY_WINDOW_COLUMN_BTN_CHANGE");
		} else {
			m_txt_btnFinish.text = Localization.Get ("USER_PARTY_WINDOW_COLUMN_BTN_VIEW");
			m_txt_btnMind.text = Localization.Get ("USER_PARTY_WINDOW_COLUMN_BTN_VIEW");
		}

		// レベル
        int arenaMaxLv = get_base_data_info.unit.GetUnitMaxLv(unit_data.limit);
		if(is_sp_guest) {
			m_txt_unit_param_lv.text = "??";
			m_txt_unit_param_lv_max.text = "/??";
		} else {
			m_txt_unit_param_lv.text = unit_data.lv.ToString();
			m_txt_unit_param_lv_max.text = "/" + arenaMaxLv.ToString();
		}

		// 耐性
        byte fld = 0, sea = 0, air = 0, ex = 0;

		get_base_data_info.unit.GetAdptParam(ref fld, ref sea, ref air, ref ex);

		m_txt_unit_param_landform_air.text = DataContext.GetLandformParamName( air );
		m_txt_unit_param_landform_land.text = DataContext.GetLandformParamName( fld );
		m_txt_unit_param_landform_water.text = DataContext.GetLandformParamName( sea );
		m_txt_unit_param_landform_space.text = DataContext.GetLandformParamName( ex );

        if (get_base_data_info.unit.fly == 1)
        {
            if (fld> get_base_data_info.unit.adapt_fld) {
                m_txt_unit_param_landform_land.text = "[00ff00]" + DataContext.GetLandformParamName(fld);
            }
            if (sea > get_base_data_info.unit.adapt_sea) {
                m_txt_unit_param_landform_water.text = "[00ff00]" + DataContext.GetLandformParamName(sea);
            }
        }

		// EXP
		int nextLvExp = get_base_data_info.unit.GetPilotEXP(unit_data.lv + 1, false);
		float exp_bar = 0;
		if(arenaMaxLv == unit_data.lv ) {

			exp_bar = 0;

			m_txt_unit_exp_next.text = "-";
		
		} else {

			if (nextLvExp > 0) {

				//次のレベルまでに必要な総経験値
				int needExp = GetNeedExp( get_base_data_info.unit.exp_type, unit_data.lv, unit_data.lv + 1);

                int nextExp = unit_data.exp - DataContext.GetPilotCaptainExpTable(get_base_data_info.unit.exp_type, unit_data.lv, false).exp;

                exp_bar = ((float)(nextExp * 1000 / needExp)) * 0.001f;

				// 次レベルまで
				m_txt_unit_exp_next.text = (nextLvExp - unit_data.exp).ToString();
			}
		}
		m_exp_bar.value = exp_bar;

		// リミットブレイク
		bool isBreakthrough = unit_data.IsUnitLimitBreakOK();

        // ロボットサイズ
		m_txt_unit_size.text = DataContext.GetRobotSizeName( get_base_data_info.unit.size );

		//マナ
		string manaCostName = get_base_data_info.unit.GetManaCostSpriteNameByRole();
		if (manaCostName != string.Empty) {
			m_sprSkillCost.spriteName = manaCostName;
			m_sprSkillCost.gameObject.SetActive (true);
		} else {
			m_sprSkillCost.gameObject.SetActive (false);
		}

		// 奥義
        UpdateFinisher(unit_data.arn_finish != 0 ? unit_data.arn_finish : get_base_data_info.unit.skl_f1, unitSkill, unit_data.HasOmegaFinisher());
		unitSkill.button.onClick = delegate(GameObject go) { 
            CardDetailWindowPanelSkill.CreateWindow().OpenFinisher(isUserCard, unitData, true, (int skill_id, int skillLv) =>
            {
                UpdateFinisher(skill_id, unitSkill, unitData.HasOmegaFinisher());
                ExecMenuCallbackAction();
            });
        };

		// 特殊効果（精神コマンド)
		int skill_mind_id = pilot_chip_base != null ? pilot_chip_base.m_skill_id1 : get_base_data_info.unit.skl_m1;
        UpdateMind(unit_data, unit_data.arn_mind != 0 ? unit_data.arn_mind : skill_mind_id, unitMind);
		unitMind.button.onClick = delegate(GameObject go) { 
            CardDetailWindowPanelSkill.CreateWindow().OpenMind(isUserCard, unitData, true, 
			                                                   (int skill_id, int skillLv) => {
                UpdateMind(unit_data, skill_id, unitMind);
                ExecMenuCallbackAction();
            });
        };

		// V修得スキルが拡張数に収まっている
		int skillVCount = get_base_data_info.unitSkillList == null ? 0 : get_base_data_info.unitSkillList.Count;

		int[] skillId = {
			get_base_data_info.unit.skl_u1, get_base_data_info.unit.skl_u2, get_base_data_info.unit.skl_u3, get_base_data_info.unit.skl_u4
		};

		string[] iconStr = {
			string.Empty, string.Empty, string.Empty, string.Empty
		};

		SSvSkillUnitBaseData baseInfo = null;
		for (int i = 0; i < skillId.Length; ++i) {
			baseInfo = DataContext.GetSkillUnitArenaBaseData( skillId[i] );
			if( baseInfo != null ) {
				iconStr[i] = baseInfo.icon;
			}
		}
		
		// 限界突破により取得可能になった特殊効果の表示
		bool[] isBreakthroughSlot = new bool[] { 
			get_base_data_info.unit.skl_u1f + unit_data.u1_flg > 0,
			get_base_data_info.unit.skl_u2f + unit_data.u2_flg > 0,
			get_base_data_info.unit.skl_u3f + unit_data.u3_flg > 0,
			get_base_data_info.unit.skl_u4f + unit_data.u4_flg > 0 
		};

		for (int i = 0; i < ability.ablility.Length; ++i) {
			bool is_active = skillId[i] > 0;
			if (is_active) {
				TextureLoader.SetBasename( ability.ablility[i], TextureUtil.Path.ABILITY_ICON, iconStr[i] );
                if (isBreakthroughSlot[i] == false) {
                    ability.ablility[i].color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
                } else {
                    ability.ablility[i].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
                }
			} else {
				ability.ablility[i].mainTexture = null;
            }
            ability.ablility[i].gameObject.SetActive(is_active);
        }

		// 特殊装備(右側)
		ability.btn.onClick = delegate(GameObject go) {
			CardDetailWindowAbility.CreateWindow(unitData, lv_record, m_actionQuest , CardDetailWindowAbility.ABILITY_DETAIL_WINDOW_MODE.V_ABILITY, Localization.Get("CARD_DETAIL_UNIT_PVP_TITLE_V_ABILITY"), isUserCard, showUnlockLV);

		};

		ability.btn.GetComponent<BoxCollider>().enabled = skillVCount > 0;

        ability.btn.GetComponent<NGUIWidgetSwitch>().SetActive(skillVCount > 0, false);

		var unitParamData = DataContext.GetArenaUnitParam(unit_data.bid);

		if(unitParamData != null)
		{
			bool is_ex_active = false;

			if(unitParamData.ex_ability_1 > 0)
			{
				SetAbilityIconImg(0, unitParamData.ex_ability_1, unit_data.limit < unitParamData.ex_limit_1 );
				is_ex_active = true;
			}
			else
			{
				SetAbilityIconImg(0, 0, true);
			}

			if(unitParamData.ex_ability_2 > 0)
			{
				SetAbilityIconImg(1, unitParamData.ex_ability_2, unit_data.limit < unitParamData.ex_limit_2 );
				is_ex_active = true;
			}
			else
			{
				SetAbilityIconImg(1, 0, true);
			}

			if(unitParamData.ex_ability_3 > 0)
			{
				SetAbilityIconImg(2, unitParamData.ex_ability_3, unit_data.limit < unitParamData.ex_limit_3 );
				is_ex_active = true;
			}
			else
			{
				SetAbilityIconImg(2, 0, true);
			}

			if(unitParamData.ex_ability_4 > 0)
			{
				SetAbilityIconImg(3, unitParamData.ex_ability_4, unit_data.limit < unitParamData.ex_limit_4 );
				is_ex_active = true;
			}
			else
			{
				SetAbilityIconImg(3, 0, true);
			}

			btnAbilityDetail.GetComponent<NGUIWidgetSwitch>().SetActive(is_ex_active, false);

			// 特殊装備メーター
			btnAbilityDetail.onClick = delegate(GameObject go) {

				CardDetailWindowAbility.CreateWindow(unitData, 0, null, CardDetailWindowAbility.ABILITY_DETAIL_WINDOW_MODE.EX_ABILITY, Localization.Get("CARD_DETAIL_UNIT_PVP_TITLE_EX_ABILITY"), isUserCard, showUnlockLV);
			};
		}

        System.Func<int, SSvCardArenaParts> getVPartsInfo = delegate (int equip_type) {
            if (unit_data.v_list != null)
            {
                for (int i = 0; i < unit_data.v_list.Length; i++)
                {
                    if (unit_data.v_list[i] != null && equip_type == unit_data.v_list[i].equip)
                    {
                        return unit_data.v_list[i];
                    }
                }
            }
            return null;
        };

        bool isOmegaBaseStructure = unit_data.IsCrossOmegaBase();
        foreach (var item in vparts_slot) {
            item.btn_change.gameObject.SetActive(!isOmegaBaseStructure);
            item.btn_enforce.gameObject.SetActive(!isOmegaBaseStructure);
        }
        relyVparts.gameObject.SetActive(!isOmegaBaseStructure);

        // 兵装
        UpdateVParts(1, getVPartsInfo(1));
        UpdateVParts(2, getVPartsInfo(2));
        UpdateVParts(3, getVPartsInfo(3));
        UpdateVParts(4, getVPartsInfo(4));
        UpdateVParts(5, getVPartsInfo(5));

		// 基本能力値
		SetUnitParam( get_base_data_info.unit );


		//「パイロット」タブギミック初期化
		m_tab_status.onClick  = delegate (GameObject btn) {
			GotoStatusMode();
		};
		m_tab_skill.onClick  = delegate (GameObject btn) {
			GotoSkillMode();
		};
		m_tab_pilot.onClick  = delegate (GameObject btn) {
			GotoPilotMode();
		};
		m_tab_parts.onClick  = delegate (GameObject btn) {
			GotoPartsMode();
		};

		var switcher = relyVparts.GetComponent<NGUIWidgetSwitch>();
		if(isUserCard && UserInfo.Inst.Rank >= 8)
        {
			switcher.SetActive(true);
            // 兵装プリセットボタン登録
			relyVparts.onClick = delegate(GameObject go)
			{
				VPartsTopMenu vparts_top_menu = VPartsTopMenu.Open(unit_data);
				vparts_top_menu.ChangeUnitInfo = delegate(SSvUnit newUnit)
				{
					if (newUnit != null)
					{
						newUnit.chip = unitData.chip;
						newUnit.p_chip_bid = unitData.p_chip_bid;
						newUnit.p_chip_uid = unitData.p_chip_uid;
					}
					UpdatePanelnfo( newUnit, m_lv_record, isUserCard, isSpGuest, m_actionQuest, m_actionMTrader, m_actionSell, false, m_reload_action );
				};
			};
		}
		else
        {
			switcher.SetActive(false);
		}

		// 「パイロット」タブ初期化
		InitPanelPilot( unit_data, is_card_owner );
	}

	/// <summary>
	/// 「パイロット」タブ画面に派生する初期化処理
	/// 	</summary>
	/// <param name='unit_data'>
	///		ユニットデータ
	///     </param>
	/// <param name='is_card_owner'>
	/// カード所有者かどうか
	/// </param>
	private void InitPanelPilot( SSvUnit unit_data, bool is_card_owner )
	{
		// バッジ出力情報初期化
		NotificationContext.SetBadgeTxt( m_badge_tab_pilot, string.Empty );

		// 「リーダースキル」ギミック初期化
		m_txt_leader_skill.text = "-";

		// 「適正ボタン」と「TAC ツリー」ボタンのギミック初期化
		NotificationContext.SetBadgeTxt( m_badge_tac_tree, string.Empty );

		// 「選択ユニット」と「上乗せ／TAC Dp-Cp」ギミック初期化
		m_obj_total_cost_title.SetActive( false );
		m_txt_total_cost.text = string.Empty;
		// 「PAbility」セット方法詳細部リセット
		m_dispPAbilitySlot.ClearDisp();

		// パイロット遷移 Holder Panel 関連の初期化
		if (m_parentGotoPilotPlane != null) {
			m_parentGotoPilotPlane.SetActive (false);
		}
		if (m_badgeBtnGotoPilot.obj != null) {
			NotificationContext.SetBadgeNum (m_badgeBtnGotoPilot, 0);
		}
		
		// 扱うパイロットのデータ取得
		m_parentEquipPilotPlane.SetActive( false );
		SSvPilotChipBaseData pilot_base = DataContext.GetPilotChipBaseData( unit_data.p_chip_bid );

		if ( pilot_base == null ) {

			// パイロットが特定できない場合: 「パイロット」タブ画面のグレー化、またはパイロット画面への遷移案内
			if (m_parentGotoPilotPlane == null || SingletonBase<GashaMenuMain>.Instance != null) {
				// 「パイロット」タブ画面をグレー化
				m_tab_pilot.transform.GetComponent<UISprite>().color = Color.gray;

				// ギミック無効化
				m_tab_pilot.onClick = null;

				var sound = m_tab_pilot.GetComponent<EventSound.EventSound>();
				if (sound != null) {
					sound.enabled = false;
				}
			} else {
				// パイロットボタンで紹介遷移画面に飛ぶ
				m_parentGotoPilotPlane.SetActive (true);

				m_btnGotoPilot.onClick = delegate (GameObject go) {
                #if RECORD_ACTION_LOG
					RAL.SetLogAction( RAL.ACTION_CONTROL_TYPE.PILOT_CLICK_FROM_UNIT_DETAIL_WINDOW );
                #endif
					SceneManager.ReturnToScene( SceneManager.SceneList.PilotMainMenu, SceneManager.Type.Object, true );
				};
			}
		} else {
			// 「選択ユニット」の装着パイロット情報出力

			SSvInventoryPilotChip _pilot_element = null;

            if (unitData.chip != null)
            {
                _pilot_element = unitData.chip;
            }
            else
            {
                _pilot_element = UserInfo.Inst.PilotChipList.Find(_x => _x.u_id == unitData.p_chip_uid);
            }

			if (_pilot_element == null) {
				return;
			}

			// 表示フラグ操作
            m_parentEquipPilotPlane.SetActive( true );

			// 表示
			var card_test = DataContext.ForceConvertToCard(unit_data);
            m_dispTgtPilotUnit.InitDisp(_pilot_element, card_test);

			// 「適正」ボタンと「TAC ツリー」ボタンのギミック初期化
			if( PP.DataUtil.IsDesignated( unit_data.bid ) == false || pilot_base.skill_table_id == 0 || is_card_owner == false ) {
				
				// バナーで隠しているような説明には カバー内に実装
				m_btn_tac_tree.transform.Find("cover").gameObject.SetActive(true);
			} else {
				m_btn_tac_tree.onClick = delegate (GameObject go) {

					// テーブルから最新のデータを取得して TAC ツリーを開く
					if (unitData.chip != null)
					{
						_pilot_element = unitData.chip;
					}
					else
					{
						_pilot_element = UserInfo.Inst.PilotChipList.Find(_x => _x.u_id == unitData.p_chip_uid );
					}

					if (_pilot_element == null) {
						return;
					}

                    PP.TACTree.Manager.Setup(_pilot_element, card_test, OnCloseTACTree, m_normal_panel.OnClickToShop);
				};

				RenewBadge( unit_data, _pilot_element );
			}

			// 「リーダースキル」ギミック初期化
			{
				var skill_leader_base = DataContext.GetSkillLeaderBaseData( pilot_base.l_skill_id );
				if (skill_leader_base != null && skill_leader_base.icon_image != string.Empty) {
					TextureLoader.SetBasename(m_tex_leader_skill, TextureUtil.Path.ABILITY_ICON, skill_leader_base.icon_image);
				}
				if (pilot_base.l_skill_id > 0) {
					var item = DataContext.GetSkillLeaderBaseData (pilot_base.l_skill_id);
					if (item != null) {
						m_txt_leader_skill.text = item.detail;
					}
				}
			}

			// 「精神効果」ギミック再登録
			m_btn_mind_check.onClick = delegate (GameObject go) { 
				CardDetailWindowPanelSkill.CreateWindow().OpenMind(isUserCard, unitData, true, 
				                                                   (int skill_id, int skillLv) => {
					UpdateMind(unit_data, skill_id, unitMind);
				});
			};

			// 「選択ユニット」と「上乗せ／TAC Dp-Cp」ギミック操作

			// 初期化
			m_parentInfoSelectUnit.SetActive( false );
			m_parentInfoDesignated.SetActive( false );
			m_parentInfoPAbility.SetActive( false );

			if( _pilot_element.personalize_id == 0 ) {

				if( is_card_owner == false ) {
					// グレー化
					m_tab_pilot.transform.GetComponent<UISprite>().color = Color.gray;
					// ギミック無効化
					m_tab_pilot.onClick = null;
				} else {
					// 「指定」情報セット
					SetDispInfoDesignated();
				}
			} else {
				// 「Pアビリティ」情報
				SetDispInfoPAbility( _pilot_element, is_card_owner );
			}
		}
	}


	/// <summary>
	/// TAC Tree Viewを開く
	/// </summary>
	public void OpenTACTree( SSvInventoryPilotChip pilot_element_, SSvUnit unit_data_ )
	{
		// 表示
        SSvCard unit_data = DataContext.ForceConvertToCard(unit_data_);
        PP.TACTree.Manager.Setup(pilot_element_, unit_data, OnCloseTACTree, null);
	}

	/// <summary>
	/// バッジの状態を最新化する
	/// </summary>
	private void RenewBadge( SSvUnit unitData_, SSvInventoryPilotChip pilotChip_ )
	{
		// 印可否出力確認
		bool do_print_badge = false;

		// バッジ初期化
		NotificationContext.SetBadgeTxt( m_badge_tac_tree, string.Empty );
		NotificationContext.SetBadgeTxt( m_badge_tab_pilot, string.Empty );

		if( pilotChip_.rank == 0 ) {
			// 所属評価

			if( PP.DataUtil.IsDesignated( unitData_.bid ) ) {  // 適正あり
				do_print_badge = true;
			}
		} else {
			// ランクアップ状態

			do_print_badge = PP.DataUtil.IsEnoughNeedItem( PP.DataUtil.GrowthType.PilotRank, pilotChip_.b_id, pilotChip_.rank + 1 );
		}

		// バッジ出力
		if( do_print_badge == true ) {
			NotificationContext.SetBadgeTxt( m_badge_tac_tree, "!" );
			NotificationContext.SetBadgeTxt( m_badge_tab_pilot, "!" );
		}
	}

	/// <summary>
	/// 「データ詳細表示」ウィンドウから特殊レベル解放時のデータ更新
	/// 	</summary>
	/// <param name='unitData_'>
	/// ユニットデータ
	/// </param>
	public void UpdateDispInfoPilotPanel( SSvUnit unitData_ )
	{
		InitPanelPilot( unitData_, true );
	}

	/// <summary>
	/// TAC Tree View から戻るときの復帰処理 (「指定」角から戻ってくる時は、3つともデフォ値が返る前提の作りになっている)
	/// </summary>
	private void OnCloseTACTree( SSvInventoryPilotChip pilot_element_data_, SSvCard equipping_unit_, SSvPilotChipDisp2 special_pilot_disp_ )
	{

		m_dispTgtPilotUnit.InitDisp(pilot_element_data_, equipping_unit_);

		if( pilot_element_data_.personalize_id == 0 ) {
			SetDispInfoDesignated();
		} else {
			SetDispInfoPAbility( pilot_element_data_, true );
		}

		unitData.chip = pilot_element_data_;
		SetBasicParam( unitData, DataContext.GetUnitBaseData( unitData.bid, false ) );

		// 左のパイロットのボタン表示しているVコストを表示している箇所も更新
		m_normal_panel.m_txt_unit_vcost.text = DataContext.GetUnitVCostReflectedPilotRankBonus( equipping_unit_.bid, pilot_element_data_.b_id, (int)pilot_element_data_.rank ).ToString();

		RenewBadge( unitData, pilot_element_data_ );

		//リーダースキルの影響を受ける兵器の場合詳細画面を再生成の為に呼び出しを行なう。
		if(special_pilot_disp_ != null) {
			if(m_reload_action !=null) {
			    m_reload_action(equipping_unit_.uniq_id);
			}
		}

	}

	/// <summary>
	/// 左に「パイロットが定まっていない」的な案内
	/// </summary>
	private void SetDispInfoSelectUnit()
	{
		m_parentInfoSelectUnit.SetActive( true );
		m_parentInfoDesignated.SetActive( false );
		m_parentInfoPAbility.SetActive( false );
	}

	/// <summary>
	/// 左に「指定」的な何か
	/// </summary>
	void SetDispInfoDesignated()
	{
		m_parentInfoSelectUnit.SetActive( false );
		m_parentInfoDesignated.SetActive( true );
		m_parentInfoPAbility.SetActive( false );
	}

	/// <summary>
	/// 左に Pアビリティ
	/// </summary>
	void SetDispInfoPAbility( SSvInventoryPilotChip pilot_element_, bool isCardOwner_ )
	{
		m_parentInfoSelectUnit.SetActive( false );
		m_parentInfoDesignated.SetActive( false );
		m_parentInfoPAbility.SetActive( true );

		m_obj_total_cost_title.SetActive( true );

		m_dispPAbilitySlot.InitDisp( pilot_element_, true, OnFinishedExecution );

		if( isCardOwner_ == false ) {
			m_dispPAbilitySlot.ChangeSlotBtnEffect( PP.Common.DispPAbility.BtnEffect.DetailOnly );
		}
	}

	/// <summary>
	/// Pアビリティ実行中の処理完了コールバック
	/// </summary>
	private void OnFinishedExecution( PP.AbilityDetail.Manager.Type type_, int skillId_, bool isUseCP_, bool isDiscount_ )
	{
		// 対象 pilot_element を取得
		var pilot_element = UserInfo.Inst.PilotChipList.Find(_x => _x.u_id == unitData.p_chip_uid);
		if (pilot_element == null) {
			return;
		}

		switch( type_ ) {
		case PP.AbilityDetail.Manager.Type.AbilityGet:
			break;
		case PP.AbilityDetail.Manager.Type.AbilityLvUp:
			{
				// 通信完了後にローカルデータを書き換えるため、リクエスト内容を保持する
				m_pAbilityRankUpMngr.skillId = skillId_;
				m_pAbilityRankUpMngr.isUseCP = isUseCP_;
				m_pAbilityRankUpMngr.isDiscount = isDiscount_;
				m_pAbilityRankUpMngr.connect.RequestGamePilotChipSkillRankUp( pilot_element.u_id, m_pAbilityRankUpMngr.skillId, m_pAbilityRankUpMngr.isUseCP, m_pAbilityRankUpMngr.isDiscount, OnFiniehdRequestAbilityLvUp );
			}
			break;
		case PP.AbilityDetail.Manager.Type.PPRankUp:
			break;
		}
	}

    private void OnFiniehdRequestAbilityLvUp(bool isSuccess_)
    {
        if(isSuccess_ == false) {
            return;
        }

        // プレイヤーのデータ更新確認
        var pilot_element = UserInfo.Inst.PilotChipList.Find(_x => _x.u_id == unitData.p_chip_uid);
        SSvUserPilotChipSkill skill_data = null;
        for( int i = 0; i < pilot_element.skill.Length; ++i) {
            if( pilot_element.skill[i].id == m_pAbilityRankUpMngr.skillId) {
                skill_data = pilot_element.skill[i];
                break;
            }
        }

        if( skill_data == null) {
            return;
        }

        // ローカルのデータを更新
        ++skill_data.rank;
        unitData.chip = pilot_element;

        // コスト払う
        if( m_pAbilityRankUpMngr.isUseCP == false) {
            PP.DataUtil.ConsumeNeedItemLocalNum(PP.DataUtil.GrowthType.PAbility, skill_data.id, skill_data.rank, m_pAbilityRankUpMngr.isDiscount);
        } else {
            PP.DataUtil.ConsumeNeedCPLocalNum(PP.DataUtil.GrowthType.PAbility, skill_data.id, skill_data.rank);
        }
        

        // 表示更新
        m_dispPAbilitySlot.InitDisp(pilot_element, true, OnFinishedExecution);
        SetBasicParam(unitData, DataContext.GetUnitBaseData(unitData.bid, false));

        // 持ち金表示更新
        if (SingletonBase<MyPageController>.Instance != null) {
            SingletonBase<MyPageController>.Instance.UpdateMyPageGoldDraw();
        }

		SeManager.PlaySE(SECommonDef.PLAYER_LEVEL_UP, false);

		// パネルアニメ再生
        var slot_parent = m_dispPAbilitySlot.GetSlotParent( skill_data.id, skill_data.rank );
		if( slot_parent != null ) {
			var pand_param = new PP.PanelAnimation.Manager.Param();

			pand_param.parent = slot_parent.transform;
			m_pAbilityRankUpMngr.panelAnimManager.Play( PP.PanelAnimation.Manager.Type.PAbilityLevelUp, pand_param, OnFinishedPanelAnimPabilityLevelUp );
		}
    }

	private void OnFinishedPanelAnimPabilityLevelUp()
	{
		// 何も...
	}

	/// <summary>
	/// 限界突破に伴うレベル上限上昇によるMAXカウンター表示を行ないます。
	/// </summary>
	public void EnableMaxModeUI()
	{
		//MAXカウンター表示部位は増加したレベル限界に到達しているものとして扱い色を変更
		var tgt_color = new Color (1f, 0.9f, 0.10f, 1);

		m_txt_unit_param_lv.color = tgt_color;
		
		m_txt_unit_param_hp.color = tgt_color;
		m_txt_unit_param_atk.color = tgt_color;
		m_txt_unit_param_def.color = tgt_color;
		m_txt_unit_param_mob.color = tgt_color;
	}

    public void GotoStatusMode() {
        if( m_subwindow_controller != null ) {
            m_tab_status.GetComponent<BoxCollider>().enabled = false;
            m_tab_skill.GetComponent<BoxCollider>().enabled = true;
            m_tab_pilot.GetComponent<BoxCollider>().enabled = true;
			m_tab_parts.GetComponent<BoxCollider>().enabled = true;
            m_tab_status.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_left_vsb";
            m_tab_skill.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_off_vsb";
            m_tab_pilot.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_off_vsb";
			m_tab_parts.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_off_vsb";
            m_subwindow_controller.m_objs[0].gameObject.SetActive(true);
            m_subwindow_controller.m_objs[1].gameObject.SetActive(false);
            m_subwindow_controller.m_objs[2].gameObject.SetActive(false);
			m_subwindow_controller.m_objs[3].gameObject.SetActive(false);
		}
	}
    public void GotoSkillMode() {
        if( m_subwindow_controller != null ) {
            m_tab_status.GetComponent<BoxCollider>().enabled = true;
            m_tab_skill.GetComponent<BoxCollider>().enabled = false;
            m_tab_pilot.GetComponent<BoxCollider>().enabled = true;
			m_tab_parts.GetComponent<BoxCollider>().enabled = true;
            m_tab_status.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_off_vsb";
            m_tab_skill.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_center_vsb";
            m_tab_pilot.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_off_vsb";
			m_tab_parts.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_off_vsb";
            m_subwindow_controller.m_objs[0].gameObject.SetActive(false);
            m_subwindow_controller.m_objs[1].gameObject.SetActive(true);
            m_subwindow_controller.m_objs[2].gameObject.SetActive(false);
			m_subwindow_controller.m_objs[3].gameObject.SetActive(false);
		}
	}
    public void GotoPilotMode() {
        if( m_subwindow_controller != null ) {
            m_tab_status.GetComponent<BoxCollider>().enabled = true;
            m_tab_skill.GetComponent<BoxCollider>().enabled = true;
            m_tab_pilot.GetComponent<BoxCollider>().enabled = false;
			m_tab_parts.GetComponent<BoxCollider>().enabled = true;
            m_tab_status.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_off_vsb";
            m_tab_skill.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_off_vsb";
            m_tab_pilot.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_center_vsb";
			m_tab_parts.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_off_vsb";
            m_subwindow_controller.m_objs[0].gameObject.SetActive(false);
            m_subwindow_controller.m_objs[1].gameObject.SetActive(false);
			m_subwindow_controller.m_objs[2].gameObject.SetActive(true);
			m_subwindow_controller.m_objs[3].gameObject.SetActive(false);
		}
	}
	public void GotoPartsMode() {
        if( m_subwindow_controller != null ) {
            m_tab_status.GetComponent<BoxCollider>().enabled = true;
            m_tab_skill.GetComponent<BoxCollider>().enabled = true;
            m_tab_pilot.GetComponent<BoxCollider>().enabled = true;
			m_tab_parts.GetComponent<BoxCollider>().enabled = false;
            m_tab_status.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_off_vsb";
            m_tab_skill.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_off_vsb";
            m_tab_pilot.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_off_vsb";
			m_tab_parts.GetComponent<UISprite>().spriteName = "cmnbtn_d_base_tab_center_vsb";
            m_subwindow_controller.m_objs[0].gameObject.SetActive(false);
            m_subwindow_controller.m_objs[1].gameObject.SetActive(false);
			m_subwindow_controller.m_objs[2].gameObject.SetActive(false);
			m_subwindow_controller.m_objs[3].gameObject.SetActive(true);
		}
	}

    //編成メニューからの読み込み/書き込みを行ないます。
    public void ExecMenuCallbackAction()
    {
        if(unitData != null && isUserCard == true)
        {
            if (UserPartyWindowCaller.IsInstanceExist() == true)
            {
                UserPartyWindowCaller.GetInstance(false).UpdatePartsEquipInfo(unitData);
            }
        }
    }

	// 強制パイロット置換依頼
    // 依頼元当人は把握しているが改めて更新データ通知を受けて更新を行ないます。
	public void ForceRubPilotChip( long uid_unit_been_robbed )
	{
		if( 0 < uid_unit_been_robbed && isUserCard ) {
			if( UserPartyWindowCaller.IsInstanceExist() == true ) {
				UserPartyWindowCaller.GetInstance(false).ForceRubPilotChip( uid_unit_been_robbed );
			}
		}
	}

	/// <summary>
	/// PVPデータ専用ユニットアイコン更新
	/// </summary>
	public void UpdatePvpUnitIcon( SSvUnit unit_data ) {

		// データチェック
		if( unit_data == null || unit_data.bid <= 0 ) {
			return;
		}
		
		// ユニットアイコン
        int unit_ex = (unit_data.bns1 > 0 || unit_data.bns2 > 0 || unit_data.bns3 > 0) ? 1 : 0;

		bool is_personalize = false;
		int chip_base = unit_data.p_chip_bid;
		int chip_rank = 0;
		if(unit_data.chip != null)
		{
			is_personalize = unit_data.chip.personalize_id == unit_data.bid;
			chip_base = unit_data.chip.b_id;
			chip_rank = (int)unit_data.chip.rank;
		}
		m_icon_unit.Init( unit_data.bid, -1, unit_data.uid, unit_data.limit, unit_ex, false, unit_data.p_chip_bid, -1, true,
						  unit_data.skl_omega, unit_data.skl_xomega, is_personalize );
		// Vコスト
		if(m_normal_panel != null) m_normal_panel.m_txt_unit_vcost.text = DataContext.GetUnitVCostReflectedPilotRankBonus( unit_data.bid, chip_base, chip_rank ).ToString();
        if(unit_data.chip != null) m_dispTgtPilotUnit.InitDisp(unit_data.chip, DataContext.ForceConvertToCard(unit_data));

        if (UnitCardListDataModel.Instance != null)
        {
            UnitCardListDataModel.Instance.removeCalcVsBasicParam(unit_data.uid);
        }
    }

	public void UpdateStatusPanel( SSvUnit unit_data ) {

		unitData = unit_data;

		// 基本能力値の更新
		SetBasicParam( unitData, DataContext.GetUnitBaseData( unitData.bid, false ) );
	}
	
	
	/* 経験値
	*/
	int GetNeedExp(int expType, int before_lv, int after_lv) {

		var before_exp_data = DataContext.GetPilotCaptainExpTable(expType, before_lv, false); 
		var after_exp_data = DataContext.GetPilotCaptainExpTable(expType, after_lv, false);

		return after_exp_data.exp - before_exp_data.exp;
	}

	/// <summary>
	/// 技属性名を取得
	/// </summary>
	string GetSkillAttrName( int attr )
	{
		switch( attr ) {
		case 0: // 攻撃無し
			return string.Empty;

		case 1: // 物理
			return string.Empty;

		case 2: // ビーム
			return "card_detail_icon_beam";

		case 3: // 射撃
			return "card_detail_icon_beam";
		}

		return string.Empty;
	}

	void Awake ()
	{
	}

	void OnDestory ()
	{
	}

	void SetUnitParam ( SSvUnitBaseData unitBase ) {
		SetBasicParam( unitData, unitBase );

		unitSkill.button.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);

		unitMind.button.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
	}

	void SetBasicParam ( SSvUnit unit_data, SSvUnitBaseData unit_base = null )
	{
		if (unit_data != null)
        {
			if(unit_base == null)
            {
				unit_base = DataContext.GetUnitBaseData( unit_data.bid, true );
			}

			if (unit_base != null)
            {
				// 画面の获得基本キャラはパイロット反映前の値を参照、UI表示上はリロードを走らせてパイロット反映版を表示
                var nonBonus_base = unit_data.GetBasicParam(false, false, true, true);
                var wxconst_param = unit_data.GetBasicParam(true, false, false, false);
				var spec_info = PP.DataUtil.GetDispDesignatedBonus( unit_data );
				var ability_info = PP.DataUtil.GetDispAbilityBonus( unit_data );
				if (UserInfo.Inst.CardList != null)
				{
					var currentUnitData = UserInfo.Inst.CardList.Find(_x => _x.uniq_id == unit_data.uid );
					if (currentUnitData != null)
					{
                        currentUnitData.hp2 = nonBonus_base.Hp + wxconst_param.Hp + unit_data.v_hp;
                        currentUnitData.atk2 = nonBonus_base.Atk + wxconst_param.Atk + unit_data.v_atk;
                        currentUnitData.def2 = nonBonus_base.Def + wxconst_param.Def + unit_data.v_def;
                        currentUnitData.agi2 = nonBonus_base.Agi + wxconst_param.Agi + unit_data.v_agi;

                        var currentCardPowerParam = new StructDefExtentions.BasicParam(currentUnitData.hp2, currentUnitData.atk2, currentUnitData.def2, currentUnitData.agi2, currentUnitData.mov2);
                        currentUnitData.total2 = currentCardPowerParam.GetTotalPower();

                    }
                }
				// HP
				m_txt_unit_param_hp.text = (nonBonus_base.Hp + spec_info.basic.Hp + ability_info.basic.Hp).ToString();
				m_txt_unit_param_hp.color = Color.white;
				if( spec_info.basic.Hp != 0 || ability_info.basic.Hp != 0 ) {
					m_txt_unit_param_hp.color = Color.yellow;
				}

				// 攻撃力
				m_txt_unit_param_atk.text = (nonBonus_base.Atk + spec_info.basic.Atk + ability_info.basic.Atk).ToString();
				m_txt_unit_param_atk.color = Color.white;
				if( spec_info.basic.Atk != 0 || ability_info.basic.Atk != 0 ) {
					m_txt_unit_param_atk.color = Color.yellow;
				}

				// 装甲値
				m_txt_unit_param_def.text = (nonBonus_base.Def + spec_info.basic.Def + ability_info.basic.Def).ToString();
				m_txt_unit_param_def.color = Color.white;
				if( spec_info.basic.Def != 0 || ability_info.basic.Def != 0 ) {
					m_txt_unit_param_def.color = Color.yellow;
				}

				// 反応値
				m_txt_unit_param_mob.text = (nonBonus_base.Agi + spec_info.basic.Agi + ability_info.basic.Agi).ToString();
				m_txt_unit_param_mob.color = Color.white;
				if( spec_info.basic.Agi != 0 || ability_info.basic.Agi != 0 ) {
					m_txt_unit_param_mob.color = Color.yellow;
				}

				// 行動値
				m_txt_unit_param_act_spd.text = ( nonBonus_base.GetActionParam( nonBonus_base.Agi, unit_base.adapt_fld, unit_base.size ) + spec_info.actionPoint + ability_info.actionPoint  ).ToString( "#.#" );
				m_txt_unit_param_act_spd.color = Color.white;
				if( spec_info.actionPoint != 0 || ability_info.actionPoint != 0 ) {
					m_txt_unit_param_act_spd.color = Color.yellow;
				}

				// パーツ基礎値: HP
				m_txt_unit_param_hp_sp_parts.text = unit_data.v_hp > 0 ? "+" + unit_data.v_hp.ToString() : string.Empty;

				// パーツ基礎値: 攻撃力
				m_txt_unit_param_atk_sp_parts.text = unit_data.v_atk > 0 ? "+" + unit_data.v_atk.ToString() : string.Empty;

				// パーツ基礎値: 装甲値
				m_txt_unit_param_def_sp_parts.text = unit_data.v_def > 0 ? "+" + unit_data.v_def.ToString() : string.Empty;

				// パーツ基礎値: 反応値
				m_txt_unit_param_mob_sp_parts.text = unit_data.v_agi > 0 ? "+" + unit_data.v_agi.ToString() : string.Empty;

				// パーツ基礎値: 行動値
				m_txt_unit_param_act_sp_parts.text = unit_data.v_agi > 0 ? "+" + nonBonus_base.GetActionParam( unit_data.v_agi, unit_base.adapt_fld, unit_base.size, true ).ToString( "#.#" ) : string.Empty;

				// 天引補正基礎値: HP
				m_txt_unit_param_hp_rb.text = wxconst_param.Hp > 0 ? "+" + wxconst_param.Hp.ToString() : string.Empty;

				// 天引補正基礎値: 攻撃力
				m_txt_unit_param_atk_rb.text = wxconst_param.Atk > 0 ? "+" + wxconst_param.Atk.ToString() : string.Empty;

				// 天引補正基礎値: 装甲値
				m_txt_unit_param_def_rb.text = wxconst_param.Def > 0 ? "+" + wxconst_param.Def.ToString() : string.Empty;

				// 天引補正基礎値: 反応値
				m_txt_unit_param_mob_rb.text = wxconst_param.Agi > 0 ? "+" + wxconst_param.Agi.ToString() : string.Empty;

				// 天引補正基礎値: 行動値
				m_txt_unit_param_act_rb.text = wxconst_param.Agi > 0 ? "+" + nonBonus_base.GetActionParam( wxconst_param.Agi, unit_base.adapt_fld, unit_base.size, true ).ToString( "#.#" ) : string.Empty;

				// ステータス: 会心率
				m_txt_unit_crt_rate.text = "0%";

				// ステータス: 会心回避
				m_txt_unit_crt_dmg.text = "0%";

				// ステータス: 状態異常
				m_txt_unit_st_ability.text = "0%";

				// ステータス: 状態異常耐性
				m_txt_unit_st_resist.text = "0%";

				// ステータス: ACCPS
				m_txt_unit_acc_cps.text = "0%";

				// ステータス: AVOPS
				m_txt_unit_avo_cps.text = "0%";

                var testData = DataContext.GetArenaUnitParam(unit_data.bid);
				if (testData != null)
                {
					// 会心率
					m_txt_unit_crt_rate.text = ((testData.critical + spec_info.arenaData.critical + ability_info.arenaData.critical ) * 100.0f).ToString("F1") + "%";
					m_txt_unit_crt_rate.color = Color.white;
					if( spec_info.arenaData.critical != 0 || ability_info.arenaData.critical != 0 ) {
						m_txt_unit_crt_rate.color = Color.yellow;
					}

					// 会心回避
					m_txt_unit_crt_dmg.text = ((testData.critical_damage + spec_info.arenaData.critical_damage + ability_info.arenaData.critical_damage) * 100.0f).ToString("F1") + "%";
					m_txt_unit_crt_dmg.color = Color.white;
					if( spec_info.arenaData.critical_damage != 0 || ability_info.arenaData.critical_damage != 0 ) {
						m_txt_unit_crt_dmg.color = Color.yellow;
					}

					// 状態異常
					m_txt_unit_st_ability.text = (testData.abnormal_rate * 100.0f).ToString("F1") + "%";

					// 状態異常耐性
					m_txt_unit_st_resist.text = ((testData.abnormal_resist + spec_info.arenaData.abnormal_resist + ability_info.arenaData.abnormal_resist ) * 100.0f).ToString("F1") + "%";
					m_txt_unit_st_resist.color = Color.white;
					if( spec_info.arenaData.abnormal_resist != 0 || ability_info.arenaData.abnormal_resist != 0 ) {
						m_txt_unit_st_resist.color = Color.yellow;
					}

					// ACCPS
					m_txt_unit_acc_cps.text = ((testData.hit_rate + spec_info.arenaData.hit_rate + ability_info.arenaData.hit_rate) * 100.0f).ToString("F1") + "%";
					m_txt_unit_acc_cps.color = Color.white;
					if( spec_info.arenaData.hit_rate != 0 || ability_info.arenaData.hit_rate != 0 ) {
						m_txt_unit_acc_cps.color = Color.yellow;
					}

					// AVOPS
					m_txt_unit_avo_cps.text = ((testData.avoid_rate + spec_info.arenaData.avoid_rate + ability_info.arenaData.avoid_rate) * 100.0f).ToString("F1") + "%";
					m_txt_unit_avo_cps.color = Color.white;
					if( spec_info.arenaData.avoid_rate != 0 || ability_info.arenaData.avoid_rate != 0 ) {
						m_txt_unit_avo_cps.color = Color.yellow;
					}
				}

				// 兵装基礎値: 会心率
				m_txt_unit_crt_rate_sp_parts.text = unit_data.v_crt > 0 ? "+" + ( unit_data.v_crt * 100.0f ).ToString("F1") + "%" : string.Empty;

				// 兵装基礎値: 会心回避率
				m_txt_unit_crt_dmg_sp_parts.text = unit_data.v_crt_dmg > 0 ? "+" + ( unit_data.v_crt_dmg * 100.0f ).ToString("F1") + "%" : string.Empty;

				// 兵装基礎値: 状態異常率
				m_txt_unit_st_ability_sp_parts.text = unit_data.v_anm > 0 ? "+" + ( unit_data.v_anm * 100.0f ).ToString("F1") + "%" : string.Empty;

				// 兵装基礎値: 状態異常耐性
				m_txt_unit_st_resist_sp_parts.text = unit_data.v_anm_rst > 0 ? "+" + ( unit_data.v_anm_rst * 100.0f ).ToString("F1") + "%" : string.Empty;

				// 兵装基礎値: ACCPS
				if( m_txt_unit_acc_cps_sp_parts != null ) {
					m_txt_unit_acc_cps_sp_parts.text = unit_data.v_hit > 0 ? "+" + ( unit_data.v_hit * 100.0f ).ToString("F1") + "%" : string.Empty;
				}

				// 兵装基礎値: AVOPS
				if( m_txt_unit_avo_cps_sp_parts != null ) {
					m_txt_unit_avo_cps_sp_parts.text = unit_data.v_avoid > 0 ? "+" + ( unit_data.v_avoid * 100.0f ).ToString("F1") + "%" : string.Empty;
				}

				// 兵装基礎値: ディフレートPS
				if( m_txt_unit_def_cps_sp_parts != null ) {
					m_txt_unit_def_cps_sp_parts.text = unit_data.v_guard > 0 ? "+" + ( unit_data.v_guard * 100.0f ).ToString("F1") + "%" : string.Empty;
				}

				// ステータス: DEFPS
				m_txt_unit_def_cps.text = "0%";

				// DEFPS評価に必要なスキルの修得状況
				var unit_skill_ids = new int[] { unit_base.skl_u1, unit_base.skl_u2, unit_base.skl_u3, unit_base.skl_u4 };
				var unit_skill_enables = new bool[] { 
					unit_base.skl_u1f + unit_data.u1_flg > 0, 
					unit_base.skl_u2f + unit_data.u2_flg > 0,
					unit_base.skl_u3f + unit_data.u3_flg > 0,
					unit_base.skl_u4f + unit_data.u4_flg > 0,
				};

				// DEFPS表示用数値
				var def_rate_disp = 0.0f;

				SSvSkillUnitBaseData base_data = null;
				int loopmax = Mathf.Min(unit_skill_ids.Length, unit_skill_enables.Length);
				for( int i = 0; i < loopmax; i++ ) {

					// 付加キャラがV修得スキル修得済みの 0 を含まない なら確認する
					if( unit_skill_enables[i] == true && unit_skill_ids[i] > 0 ) {

						base_data = DataContext.GetSkillUnitArenaBaseData( unit_skill_ids[i] );
						if(base_data != null)
                        {
							if(base_data.cond1_type == 126)
                            { //オーバーヒート中はGが無効として扱う
								continue;
                            }
							if(base_data.cond1_type == 17)
                            { //槍装備中はGが無効として扱う。
								continue;
                            }
							if(base_data.prm1_type == 94)
                            { //防御行動率
								def_rate_disp += (float)base_data.prm1_val;
							}
							if(base_data.prm2_type == 94)
                            { //防御行動率
								def_rate_disp += (float)base_data.prm2_val;
							}
							if(base_data.prm3_type == 94)
                            { //防御行動率
								def_rate_disp += (float)base_data.prm3_val;
							}
							if(base_data.prm4_type == 94)
                            { //防御行動率
								def_rate_disp += (float)base_data.prm4_val;
							}
							if(base_data.prm5_type == 94)
                            { //防御行動率
								def_rate_disp += (float)base_data.prm5_val;
							}
							if(base_data.prm6_type == 94)
                            { //防御行動率
								def_rate_disp += (float)base_data.prm6_val;
							}
							if(base_data.prm7_type == 94)
                            { //防御行動率
								def_rate_disp += (float)base_data.prm7_val;
							}
							if(base_data.prm8_type == 94)
                            { //防御行動率
								def_rate_disp += (float)base_data.prm8_val;
							}
							if(base_data.prm9_type == 94)
                            { //防御行動率
								def_rate_disp += (float)base_data.prm9_val;
							}
							if(base_data.prm10_type == 94)
                            { //防御行動率
								def_rate_disp += (float)base_data.prm10_val;
							}
						}
					}
				}

				//限界突破による拡張スキルによる専用ボーナススキル効果計測（もっとスマートに参照できるならそっちを参照します。）
				var extend_skill_list = new List<int>();
				var exInfo = DataContext.GetArenaUnitParam(unit_base.id, false);
				if(exInfo != null) {
				if(exInfo.ex_ability_1 > 0 && unit_data.limit >= exInfo.ex_limit_1) { extend_skill_list.Add(exInfo.ex_ability_1); }
				if(exInfo.ex_ability_2 > 0 && unit_data.limit >= exInfo.ex_limit_2) { extend_skill_list.Add(exInfo.ex_ability_2); }
				if(exInfo.ex_ability_3 > 0 && unit_data.limit >= exInfo.ex_limit_3) { extend_skill_list.Add(exInfo.ex_ability_3); }
				if(exInfo.ex_ability_4 > 0 && unit_data.limit >= exInfo.ex_limit_4) { extend_skill_list.Add(exInfo.ex_ability_4); }
				}

				foreach(var it in extend_skill_list )
				{
					SSvSkillUnitBaseData base_arena = DataContext.GetSkillUnitArenaBaseData(it);
					if (base_arena == null)
					{
						continue;
					}
					if(base_arena.prm1_type == 94)
					{ //防御行動率
						def_rate_disp += (float)base_arena.prm1_val;
					}
					if(base_arena.prm2_type == 94)
					{ //防御行動率
						def_rate_disp += (float)base_arena.prm2_val;
					}
					if(base_arena.prm3_type == 94)
					{ //防御行動率
						def_rate_disp += (float)base_arena.prm3_val;
					}
					if(base_arena.prm4_type == 94)
					{ //防御行動率
						def_rate_disp += (float)base_arena.prm4_val;
					}
					if(base_arena.prm5_type == 94)
					{ //防御行動率
						def_rate_disp += (float)base_arena.prm5_val;
					}
					if(base_arena.prm6_type == 94)
					{ //防御行動率
						def_rate_disp += (float)base_arena.prm6_val;
					}
					if(base_arena.prm7_type == 94)
					{ //防御行動率
						def_rate_disp += (float)base_arena.prm7_val;
					}
					if(base_arena.prm8_type == 94)
					{ //防御行動率
						def_rate_disp += (float)base_arena.prm8_val;
					}
					if(base_arena.prm9_type == 94)
					{ //防御行動率
						def_rate_disp += (float)base_arena.prm9_val;
					}
					if(base_arena.prm10_type == 94)
					{ //防御行動率
						def_rate_disp += (float)base_arena.prm10_val;
					}
				}
				// ステータス: DEFPS
				m_txt_unit_def_cps.text = ((def_rate_disp + spec_info.guardRate + ability_info.guardRate) * 100.0f).ToString("F1") + "%";
				m_txt_unit_def_cps.color = Color.white;
				if(spec_info.guardRate != 0 || ability_info.guardRate != 0) {
					m_txt_unit_def_cps.color = Color.yellow;
				}
			}
		}
	}

	 // アリーナ奥義Lv
	int GetArenaSkillLv( SSvUnit unit, int finisherId )
	{
		var unitData = DataContext.GetUnitBaseData( unit.bid, false ); 
		return StructDefExtentions.GetArenaFinishLv( unit, unitData, finisherId );
	}

    int GetMindLv(SSvUnit unit, int mindId)
    {

        var unitData = DataContext.GetUnitBaseData(unit.bid, false);

        return StructDefExtentions.GetMindLv(unit, unitData, mindId );
    }

    /// <summary>
    /// 奥義・精神コマンドの表示情報
    /// </summary>
	[System.Serializable]
	public class SkillInfo {
		public UILabel lv;
		public UILabel name;
		public UILabel detail;

		public UIEventListener button;
	}

    /// <summary>
    /// アリーナ奥義更新
    /// </summary>
    public void UpdateFinisher(int finisherId, SkillInfo skill, bool omega)
	{
		if (finisherId <= 0) {
			return;
		}

		SSvSkillFinisherArenaBaseData baseData = null;
		if(omega) baseData = DataContext.GetSkillFinisherOmegaArenaBaseData(finisherId);

		if (baseData == null)
		{
			baseData = DataContext.GetSkillFinisherArenaBaseData(finisherId);
			omega = false;
		}

		if (baseData != null)
        {
			// アリーナ奥義Lv
			int iLv = GetArenaSkillLv( unitData, finisherId );

			// MAXのとき
			if (iLv >= 6)
            {
				UILabel _tmpLabelObj = m_objSkillLvMax.GetComponent<UILabel>();
				_tmpLabelObj.text = omega ? Localization.Get("CARD_DETAIL_OMEGA") : Localization.Get("CARD_DETAIL_MAX");

				m_objSkillLvMax.SetActive(true);
				skill.lv.text = string.Empty;
			}
            else {
				m_objSkillLvMax.SetActive(false);
				skill.lv.text = string.Format ("{0}", iLv);
			}

			// 奥義名
			skill.name.text = baseData.name;

			// 攻撃属性グラフィック出力名称
			string attrSprName = GetSkillAttrName( baseData.attr );

			// 説明
			skill.detail.text = baseData.detail;

			// コスト
			m_numSkillCost.text = baseData.cost.ToString();

			// 属性アイコン
			m_attr_skill.gameObject.SetActive( attrSprName != string.Empty );
			m_attr_skill.spriteName = attrSprName;

			// Ω限定のラベルのみを扱って着色する場合に使用する色設定
			var omegaColorChgParam = omega ? Color.yellow : Color.white;
            // リミテッドスキル領域のラベル文字色更新
            foreach (var label in omega_color_chg)
            {
                label.color = omegaColorChgParam;
            }
        }

		// 着せかえ用
		unitData.arn_finish = finisherId;
	}

    /// <summary>
    /// 精神コマンド更新
    /// </summary>
    public void UpdateMind(SSvUnit unitData, int mindId, SkillInfo skill)
    {
		if (mindId <= 0) {
			return;
		}

		string name = string.Empty;

		string detail = string.Empty;
		unitMindCooldownTime.gameObject.SetActive( false );

		SSvSkillMindArenaBaseData baseData = DataContext.GetSkillMindArenaBaseData(mindId);
		if (baseData != null)
        {
			unitMindCooldownTime.gameObject.SetActive( true );

			name = baseData.name;
			detail = baseData.detail;

			unitMindCooldownTime.text = baseData.ct.ToString();
            int _tmpLv = GetMindLv(unitData, mindId);
            if (_tmpLv == 2)
            {
                var pilot_chip_base = DataContext.GetPilotChipBaseData(unitData.p_chip_bid);

                // 限界突破された特殊効果パラメータを上書きする。
                bool isDesignatedMind = false;
                if(pilot_chip_base != null) {
                    if(
                        mindId == pilot_chip_base.m_skill_id1 || mindId == pilot_chip_base.m_skill_id1_omega ||
                        mindId == pilot_chip_base.m_skill_id2 || mindId == pilot_chip_base.m_skill_id2_omega ||
                        mindId == pilot_chip_base.m_skill_id3 || mindId == pilot_chip_base.m_skill_id3_omega
                    ) {
                        isDesignatedMind = true;
                    }
                }
                

				var breakParam = unitData.GetArenaTargetOmegaMindBase( mindId, isDesignatedMind );
				if( breakParam != null ) {
					name = breakParam.name;
					detail = breakParam.detail;
					unitMindCooldownTime.text = breakParam.ct.ToString();
				}                               
            }
        }

        skill.name.text = name;

        // 着せかえ用
        unitData.arn_mind = mindId;
        skill.detail.text = detail;
    }
    

    System.Action<long> m_reload_action;
	[System.Serializable]
	public class AbilityInfo {
		public UIEventListener btn;
		public UITexture[] ablility;
	}

	[System.Serializable]
	public class VPartsSlot{
		public GameObject obj;
		public VPartsIcon vparts_icon;
		public UILabel vparts_name;
		public UIEventListener btn_change;
		public UIEventListener btn_enforce;
		[System.NonSerialized]
		public SSvCardArenaParts parts;
	}

	/// <summary>
	/// 兵装の付け替え及び換装の進行生成
	/// </summary>
	public void UpdateVParts( int tgt_equip_type, SSvCardArenaParts v_parts )
	{

		if( this.vparts_slot != null && tgt_equip_type > 0) {

			if( v_parts != null ) {
				// 兵装データを参照するタイミングなので、同一タイプでないのは処理してはいけない
				if( tgt_equip_type != v_parts.equip ) {

					return;
				}
			}

			// 装備枠指定内の兵装情報更新
			System.Action<int, int> act_update_vparts_info = delegate( int slot_idx, int slot_arena_def ) {

				// 枠を持つデータのみ兵装欄を更新
				if( this.vparts_slot.Count > slot_idx ) {

					// 対象の枠
					var tgt_slot = this.vparts_slot[ slot_idx ];
					if( tgt_slot != null ) {

						// まずは兵装欄全体の表示制御
						tgt_slot.obj.SetActive( v_parts != null );


						// 兵器付け替え
						tgt_slot.btn_change.GetComponent<NGUIWidgetSwitch>().SetActive( isUserCard, false );

						// 兵器換装
						tgt_slot.btn_enforce.GetComponent<NGUIWidgetSwitch>().SetActive( v_parts != null && isUserCard, false );

						// バリデート
						tgt_slot.parts = v_parts;

						// UI反映
						if( v_parts != null ) {
							tgt_slot.vparts_icon.SetIcon( tgt_equip_type, v_parts.lv, v_parts.rarity );
							tgt_slot.vparts_name.text = v_parts.name;
							tgt_slot.btn_enforce.GetComponent<NGUIWidgetSwitch>().SetActive( isUserCard, false );
						}

						tgt_slot.btn_change.onClick = delegate( GameObject btn ) {

							if (SingletonBase<VPartsReinforceMain>.Instance != null || SingletonBase<CardSelectVPartsListWin>.Instance != null){
								return;
							}

							// 効果音
							SeManager.PlaySE( SECommonDef.WINDOW_OPEN , false );
							
							// ギミック操作
							tgt_slot.btn_change.GetComponent<NGUIWidgetSwitch>().SetActive( false, false );
							CardSelectVPartsListWin.Open( unitData.uid, unitData.bid, slot_arena_def, v_parts, delegate( SSvInventoryArenaParts changedVParts, SSvUnit changedUnit ) {
								
								if( changedUnit != null && unitData != null ) {
									// 兵装は装着の際は、パイロットが同一キャラにいるか、いないかでパイロット情報リセットを行うため、カードが持つパイロット IDを保持する
									changedUnit.p_chip_bid = unitData.p_chip_bid;
									changedUnit.p_chip_uid = unitData.p_chip_uid;
									changedUnit.chip       = unitData.chip;
								}

		                        // レスポンスで返却された情報を当てはめる
		                        UpdateVParts(tgt_equip_type, changedVParts != null ? changedVParts.GetCardArenaParts() : null);

		                        // 兵装情報を更新
								if( UserInfo.Inst.VPartsList != null ) {
									if( v_parts != null ) {
										var prevInfo = UserInfo.Inst.VPartsList.Find( a => a.uniq_id == v_parts.uid );
										if( prevInfo != null ) {
											prevInfo.unit_bid = 0;
											prevInfo.unit_id = 0;
										}
									}
									if( changedVParts != null ) {
										var afterInfo = UserInfo.Inst.VPartsList.Find( a => a.uniq_id == changedVParts.uniq_id );
										if( afterInfo != null ) {
											afterInfo.unit_bid = unitData.bid;
											afterInfo.unit_id = unitData.uid;
										}
									}
								}

								// ユニット情報更新
								if (changedUnit != null) {
									UpdatePanelnfo( changedUnit, m_lv_record, isUserCard, isSpGuest, m_actionQuest, m_actionMTrader, m_actionSell, false, m_reload_action );
								}

								// ギミック操作
								tgt_slot.btn_change.GetComponent<NGUIWidgetSwitch>().SetActive( isUserCard, false );
							} );
						};

						tgt_slot.btn_enforce.onClick = delegate( GameObject btn ) {

							if (SingletonBase<VPartsReinforceMain>.Instance != null || SingletonBase<CardSelectVPartsListWin>.Instance != null){
								return;
							}

							// 効果音
							SeManager.PlaySE( SECommonDef.WINDOW_OPEN , false );
							
							tgt_slot.btn_enforce.GetComponent<NGUIWidgetSwitch>().SetActive( false, false );

							// 兵装メニュー起動
							VPartsReinforceMain.CreateAdditiveScene( ArenaDefExtentions.GetInventoryArenaParts(v_parts, unitData.bid, unitData.uid), delegate(bool success, SSvUnit unit) {
								if (success == true && unit != null) {
									// 換装で返る情報は兵装情報も持つので、パイロットを同一キャラかどうかで判断させるため、カードが持つパイロット IDを保持する
									unit.chip       = unitData.chip;
									unit.p_chip_bid = unitData.p_chip_bid;
									unit.p_chip_uid = unitData.p_chip_uid;

									// ユニット情報更新
									UpdatePanelnfo( unit, m_lv_record, isUserCard, isSpGuest, m_actionQuest, m_actionMTrader, m_actionSell, false, m_reload_action );
								}
		                    }, delegate () {
		                        tgt_slot.btn_enforce.GetComponent<NGUIWidgetSwitch>().SetActive(isUserCard, false);
		                    }, delegate () {
		                    });  
						};
					}
				}

				// V兵装効果
				string effect_text = string.Empty;

				var judgement_list = new List< Tuple<int, int, int, float, int> >();
				var parts_effect_name_list = new List<string>() as List<string>;
				System.Func<int, int, int, float, bool> judge_set_effect = delegate( int attr, int num_need, int eff_type, float eff_val ) {

					// 効果条件が存在する
					if( num_need > 0 ) {
						for( int j = 0; j < judgement_list.Count; ++j) {
							// 同一条件が存在していた場合はカウントを増やす
							if( judgement_list[j] != null &&
								judgement_list[j].Item1 == attr &&
								judgement_list[j].Item2 == num_need &&
								judgement_list[j].Item3 == eff_type &&
								judgement_list[j].Item4 == eff_val ) {
								judgement_list[j].Item5++;

								return false;
							}
						}

						// 初登録
						judgement_list.Add( new Tuple<int, int, int, float, int>(attr, num_need, eff_type, eff_val, 1 ) );

						return true;
					}
					return false;
				};

				for( int i = 0; i < this.vparts_slot.Count; ++i ) {
					if( this.vparts_slot[ i ] != null && this.vparts_slot[ i ].parts != null ) {
						if( judge_set_effect(this.vparts_slot[ i ].parts.attr,
							this.vparts_slot[ i ].parts.a_num,
							this.vparts_slot[ i ].parts.a_type,
							this.vparts_slot[ i ].parts.a_val) ) {
							parts_effect_name_list.Add( this.vparts_slot[ i ].parts.name );
						}
					}
				}

				// 整理
				for(int i = judgement_list.Count - 1; i > -1; --i) {
					if( judgement_list[ i ].Item5 < judgement_list[ i ].Item2) {
						judgement_list.RemoveAt( i );
						parts_effect_name_list.RemoveAt( i );
					}
				}

				// 効果判定？
				System.Func<int, int, int, float, bool> is_get_effect = delegate( int attr, int num_need, int eff_type, float eff_val ) {

					for( int i = judgement_list.Count - 1; i > -1 ; --i) {

						if( judgement_list[ i ] != null &&
							   judgement_list[ i ].Item1 == attr &&
							   judgement_list[ i ].Item2 == num_need &&
							   judgement_list[ i ].Item3 == eff_type &&
							   judgement_list[ i ].Item4 == eff_val &&
							   judgement_list[ i ].Item5 > 0
							   ) {
							judgement_list[ i ].Item5--;
							return true;
						}
					}

					return false;
				};

				// 作成している効果文出力に備えて必要なリストカウントが足りなくなるケースを抑止
				//
				//  必要数が 2で報道状況が [ 3, 4, 2 ] なら、3 が実質的な表示ラベル数となるのを抑える
				//
				int loopNum = 0;
				for( int i = 0; i < judgement_list.Count; ++i) {

					judgement_list[ i ].Item5 -= judgement_list[ i ].Item5 % judgement_list[ i ].Item2;

					loopNum = judgement_list[ i ].Item5 / judgement_list[ i ].Item2;

					for( int j = 0; j < loopNum; ++j ) {
						effect_text += DataContext.GetVPartsSetConditionName( parts_effect_name_list[ i ], judgement_list[ i ].Item2, DataContext.GetVPartsSubEffectName( judgement_list[ i ].Item3, judgement_list[ i ].Item4 ) );

						if( j < loopNum - 1 ) {
							effect_text += "\n";
						}
					}

					if( i < judgement_list.Count - 1 ) {
						effect_text += "\n";
					}
				}
				vparts_effect.text = effect_text;

				// 効果条件は兵装枠の色変更に影響
				for(int i = 0; i < this.vparts_slot.Count; ++i) {
					if( this.vparts_slot[i] != null &&
				       this.vparts_slot[ i ].parts != null ) {
						var tgtColor = is_get_effect( this.vparts_slot[ i ].parts.attr,
							                         this.vparts_slot[ i ].parts.a_num,
							                         this.vparts_slot[ i ].parts.a_type,
							                         this.vparts_slot[ i ].parts.a_val ) ? Color.yellow : Color.white;

						this.vparts_slot[ i ].vparts_name.color = tgtColor;
					}
				}
			};
			switch( tgt_equip_type ) {
			//近距離兵装
			case 1:
				act_update_vparts_info( 0, tgt_equip_type );
				break;
			//中距離兵装
			case 2:
				act_update_vparts_info( 1, tgt_equip_type );
				break;
			//遠距離兵装
			case 3:
				act_update_vparts_info( 2, tgt_equip_type );
				break;
			//防御兵装
			case 4:
				act_update_vparts_info( 3, tgt_equip_type );
				break;
			//補助兵装
			case 5:
				act_update_vparts_info( 4, tgt_equip_type );
				break;
			default: break;
			}
		}
	}
	
    private class PAbilityRankUpManager
    {
        public PP.TACTree.TreeView.Connect connect;
        public int skillId;
        public bool isUseCP;
        public bool isDiscount;
        public PP.PanelAnimation.Manager panelAnimManager;	//パネルアニメのライフサイクルを管理するオブジェクト

        public PAbilityRankUpManager()
        {
            connect = new PP.TACTree.TreeView.Connect();
            skillId = 0;
            isUseCP = false;
            isDiscount = false;
            
			panelAnimManager = new PP.PanelAnimation.Manager ();
        }
    }

	#region Serialize variables
	
	[SerializeField] private UILabel[] omega_color_chg;

	#endregion

	/// <summary>
	/// 装着しているパイロットの情報
	/// </summary>

	[SerializeField]
	private PP.Common.DispTgtPilotUnit m_dispTgtPilotUnit;

	[SerializeField]
	private UIEventListener m_btn_designated;			//!< 「指定」ボタン: UIEventListener 未使用

	[SerializeField]
	private UIEventListener m_btn_tac_tree;				//!< 「TAC ツリー」ボタン

	[SerializeField]
	private NotificationContext.BadgeInfo m_badge_tac_tree;

	[SerializeField]
	private UITexture m_tex_leader_skill;				//!< 「リーダースキル」効果アイコンテクスチャ

	[SerializeField]
	private UILabel m_txt_leader_skill;					//!< 「リーダースキル」効果詳細

	[SerializeField]
	private UIEventListener m_btn_mind_check;			//!< 「精神効果」詳細ボタン

	// 「Cp-Dp」部分
	[SerializeField]
	private GameObject m_obj_total_cost_title;			//!< 「Cp-Dp」「任意Dp」の表示制御オブジェクト
	[SerializeField]
	private UILabel m_txt_total_cost;

	[SerializeField]
	private PP.Common.DispPAbilitySlot m_dispPAbilitySlot;

	[SerializeField]
	private GameObject m_parentInfoSelectUnit;			//!< 「ユニットを選択しています」 GameObject
	[SerializeField]
	private GameObject m_parentInfoDesignated;			//!< 「指定」の詳細 GameObject
	[SerializeField]
	private GameObject m_parentInfoPAbility;			//!< 「P-Ability」の詳細 GameObject

	[SerializeField]
	[UnityEngine.Header("panel_unit_detail_pvp_status利用時はNoneで正しい")]
	private GameObject m_parentGotoPilotPlane;			//!< パイロット遷移 PlaneHolder GameObject

	[UnityEngine.Header("panel_unit_detail_pvp_status利用時はNoneで正しい")]
	[SerializeField]
	private UITexture m_texGotoPilotCM;
	[UnityEngine.Header("panel_unit_detail_pvp_status利用時はNoneで正しい")]
	[SerializeField]
	private UIEventListener m_btnGotoPilot;				//!< パイロット遷移 PlaneHolder 遷移ボタン

	[UnityEngine.Header("panel_unit_detail_pvp_status利用時はNoneで正しい")]
	[SerializeField]
	private NotificationContext.BadgeInfo m_badgeBtnGotoPilot;

	[SerializeField]
	private GameObject m_parentEquipPilotPlane;			//!< 装着パイロット詳細保持プレーン GameObject

	private static UIEventListener.VoidDelegate gdz = null; // Delegate


    // ローカル管理オブジェクト実態郡
    private PAbilityRankUpManager m_pAbilityRankUpMngr = new PAbilityRankUpManager();
}
