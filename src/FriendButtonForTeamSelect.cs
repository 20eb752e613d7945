/*
 * Drives one helper plate on the team-select screen. It fills labels, icons and backgrounds from
 * either a player helper record or a special guest unit, and when tapped it opens the party window
 * and carries the chosen team through to a battle start request. Setoff is checked for unit count
 * and campaign AP cost; after that Update hands control to m_Proc, whose Func steps from
 * WaitRequestBattleStartInfo to WaitEnterBattle. The request callback runs
 * ResponseBattleStartInfo, which builds the battle data and sets m_is_quest_play_responsed, and
 * WaitEnterBattle then waits for the AP cost animation before loading the battle scene. The static
 * m_dispInfoType is shared by all plates, so the info tab chosen last is reused by every plate set
 * up afterwards.
 */
#define RECORD_ACTION_LOG

public class FriendButtonForTeamSelect : UnityEngine.MonoBehaviour
{
    public Emblem.Controller m_emblemCtrl;
    public UILabel m_txt_helper_name;
    public UILabel m_txt_helper_rank;
    public UILabel m_txt_helper_playtime;
    public UILabel m_txt_helper_totalpower;
    public UILabel m_txt_helper_lv;
    public UILabel m_txt_helper_friend_point;
    public UILabel m_txt_skill_user_name;
    public UILabel m_txt_skill_rank;
    public UILabel m_txt_skill_helper_lv;
    public UILabel m_txt_skill_name;
    public UILabel m_txt_skill_lv;
    public UnityEngine.GameObject m_obj_skill_lv_max;
    public UISprite m_spr_skill_cost_type;
    public UILabel m_txt_skill_cost_num;
    public UILabel m_txt_mind_name;
    public IconBaseMixedUnit m_favoriteTex;
    public UILabel m_txt_playerData_helper_lv;
    public UILabel m_txt_playerData_positionName;
    public UILabel m_txt_playerData_name;
    public UILabel m_txt_playerData_rank;
    public UILabel m_txt_playerData_comment;
    public UILabel m_txt_playerData_guildName;
    public UILabel m_txt_playerData_lastLoginTime;
    public UnityEngine.GameObject main_unit_root;
    public UnityEngine.GameObject favorite_root;
    public UITexture texFavorite;
    public UISprite m_mark_is_friend;
    /// <summary>
    /// Info panels indexed by DispInfoType value. ChangeDispInfoType keeps only the element whose
    /// index equals the chosen type, so the list order must match the enum: 0 player info, 1 skill
    /// info, 2 guild info.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.GameObject> m_info_panels;
    /// <summary>
    /// Background groups for friend, guest and guild helpers. SetBgSprite turns on one of the three
    /// lists and hides the other two.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.GameObject> m_bg_friend;
    public System.Collections.Generic.List<UnityEngine.GameObject> m_bg_guest;
    public System.Collections.Generic.List<UnityEngine.GameObject> m_bg_guild;
    public BattleFormationIconMixedUnit m_friend_unit_icons;
    public UIEventListener m_btn_helper;
    /// <summary>
    /// Objects shown only in the pvp_formation scene and hidden elsewhere; Awake sets them once
    /// from is_pvp.
    /// </summary>
    public UnityEngine.GameObject[] support_blank;

    /// <summary>
    /// Sends the battle start request. Its response objects (m_resGameQuestPlay,
    /// m_resGameQuestSeihaPlay, m_resGameRaidPlay) are read back in the callbacks and in
    /// ResponseBattleStartInfo.
    /// </summary>
    private GameQuestPlayConnector
                        m_UpdateConnector = new GameQuestPlayConnector();

    /// <summary>
    /// Static, so the selected info tab is shared by every plate and carries over between Init
    /// calls until ResetDispInfoType puts it back to Default.
    /// </summary>
    static private DispInfoType             m_dispInfoType;

    /// <summary>
    /// Starts as an empty record and is replaced only by the player-helper Init overload; the guest
    /// overload leaves it as it was.
    /// </summary>
    private HelperSelectionView.Helper_Res_Data
                        m_friend_info = new HelperSelectionView.Helper_Res_Data();
    /// <summary>
    /// Set only by the guest Init. When non-null, OnHelperBtnClick passes it to the party window as
    /// a special guest instead of the helper record.
    /// </summary>
    private SSvUnit     m_guest_unit;
    /// <summary>
    /// Set when the battle start step is scheduled. It blocks further setoff presses until a failed
    /// request resets it.
    /// </summary>
    private bool        m_is_btl_start_requested;
    /// <summary>
    /// Set by ResponseBattleStartInfo once the battle data is built; WaitEnterBattle does not
    /// change scenes until it is true.
    /// </summary>
    private bool        m_is_quest_play_responsed;

    /// フレンド決定確認
    private HelperSelectionView m_parent_controller;
    /// <summary>
    /// Starts as the quest's normal AP cost at setoff and may be replaced by the campaign cost. The
    /// success callbacks pass this value to StartWindowApCost.
    /// </summary>
    private int m_ap_to_consume;
    /// <summary>
    /// The code sets m_Proc.Func to the current waiting step (WaitRequestBattleStartInfo, then
    /// WaitEnterBattle), or to null to stop, and Update calls m_Proc.Execute every frame.
    /// </summary>
    private Procedure m_Proc = new Procedure();
    /// <summary>
    /// True when the current scene is pvp_formation; decided once in Awake.
    /// </summary>
    private bool is_pvp;

    //--------------------------------------------------
    // ヘルプ情報
    public enum DispInfoType
    {
        Default = 0,
        /// <summary>
        /// PlayerInfo shares value 0 with Default, so the switch case for Default also matches
        /// PlayerInfo, and both select panel 0.
        /// </summary>
        PlayerInfo = 0,
        SkillInfo,
        GuildInfo,
        /// <summary>
        /// Not a displayable tab. If it is passed to ChangeDispInfoType, no switch case matches,
        /// and no panel index equals it while the list holds three entries or fewer.
        /// </summary>
        Max          // 最大
    }

    private void Awake()
    {
        // OnHelperBtnClick later branches on this flag to hand the helper to the pvp formation
        // instead of opening the party window.
        is_pvp = SceneManager.CurrentScene.name == "pvp_formation";
        // The array is optional. When it is assigned, every entry is shown in pvp and hidden
        // otherwise.
        if ( support_blank != null )
        {
            for (int i = 0; i < support_blank.Length; i++)
            {
                support_blank[i].SetActive(is_pvp);
            }
        }
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        // Without m_btn_helper no tap handler is attached, and the plate reacts only if
        // OnHelperBtnClick is called from elsewhere.
        if( m_btn_helper != null )
        {
            m_btn_helper.onClick = ( btn ) =>
            {
                OnHelperBtnClick();
            };
        }
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        // Runs the step currently held in m_Proc.
        m_Proc.Execute();
    }

    /// <summary>
    /// OnDestroy
    /// </summary>
    private void OnDestroy()
    {
        // Releases the step chain held by the procedure.
        m_Proc = null;

        // A request still in flight is aborted when the plate is destroyed.
        if ( m_UpdateConnector != null && m_UpdateConnector.IsConnecting )
        {
            m_UpdateConnector.Abort();
        }
    }

    /// <summary>
    /// 助っ人のデータセットアップ
    /// </summary>
    public void Init( HelperSelectionView.Helper_Res_Data friend_info, HelperSelectionView parent_controller )
    {
        // With no helper detail the plate fills nothing and opens the party window directly.
        // m_friend_info keeps its previous value.
        if( friend_info.helper_detail == null )
        {
            OpenTeamSelectWindowDirectly( parent_controller );
            return;
        }
        
        //基本的な表示文のデータを設定
        //Set emblem
        if( friend_info.helper_detail.emblem != null && 0 < friend_info.helper_detail.emblem.Length )
        {
            // Only the first emblem entry is shown; a null or empty emblem array leaves the emblem
            // controller untouched.
            m_emblemCtrl.Setup( friend_info.helper_detail.emblem[0].img, friend_info.helper_detail.emblem[0].e_name );
        }

        //Set name
        m_txt_helper_name.text  = friend_info.helper_detail.name;
        // Name and rank are written to both the helper panel labels and the skill panel labels.
        m_txt_skill_user_name.text = friend_info.helper_detail.name;

        //Set rank
        m_txt_helper_rank.text  = friend_info.helper_detail.rank.ToString();
        m_txt_skill_rank.text   = friend_info.helper_detail.rank.ToString();

        //Set elapsed time
        if ( m_txt_helper_playtime != null )
        {
            // The play-time label may be unassigned and is then skipped. The same elapsed-time
            // text is also written to the player data panel's last-login label further down.
            m_txt_helper_playtime.text = FriendContext.GetElapsedPlayTime( friend_info.helper_detail.lasttime );
        }

        //Set player's level
        m_txt_helper_lv.text = "Lv." + friend_info.helper_detail.l_lv.ToString();
        m_txt_skill_helper_lv.text = "Lv." + friend_info.helper_detail.l_lv.ToString();
        // The player data panel's level label gets a localized label text rather than the helper
        // level.
        m_txt_playerData_helper_lv.text = Localization.Get( "COMMUNITY_PROFILE_LABEL" );


        //Set total power
        string total_str_tmp = friend_info.helper_detail.l_total.ToString();

        // In pvp the total shown is the value CardListUtil produces for the VS_TOTAL_HIGH sort
        // type, replacing the plain l_total string.
        if( SceneManager.CurrentScene.name == "pvp_formation" )
        {
            total_str_tmp = CardListUtil.DispSortValue<SSvFriendList>(friend_info.helper_detail, SortAndFilterDef.UnitSortType.VS_TOTAL_HIGH, (CardUtilData.Converter<SSvFriendList>)CardUtilData.SSvFriendListConverter<SSvFriendList>);
        }

        m_txt_helper_totalpower.text = total_str_tmp;

        // バストアップ
        SSvUnitBaseData unit_base_data = DataContext.GetUnitBaseData( friend_info.helper_detail.l_bid, true );
        // Skill and mind labels are filled only when the helper's unit base data exists; otherwise
        // they keep whatever text they had.
        if( unit_base_data != null )
        {
            SSvSkillFinisherBaseData finisher_data = DataContext.GetSkillFinisherBaseData( friend_info.helper_detail.l_skill_id );
            if( finisher_data != null )
            {
                m_txt_skill_name.text = finisher_data.name;
                int helper_skill_lv = friend_info.helper_detail.l_skill_lv;
                // At skill level 6 or above the max marker is shown and no number is written.
                // Below 6 the level is appended: level 4 gives the localized level word, a space,
                // and 4.
                if( helper_skill_lv >= 6 )
                {
                    m_obj_skill_lv_max.SetActive( true );
                    m_txt_skill_lv.text = Localization.Get("CARD_DETAIL_LEVEL");
                }
                else
                {
                    m_obj_skill_lv_max.SetActive( false );
                    m_txt_skill_lv.text = Localization.Get("CARD_DETAIL_LEVEL") + " " + helper_skill_lv.ToString();
                }

                // Colors are set to white before the omega check, so a non-omega skill always ends
                // up white, and only a found omega skill turns both labels yellow.
                m_txt_skill_name.color = m_txt_skill_lv.color = UnityEngine.Color.white;

                // An omega skill replaces the name. If no omega data is found for the skill id,
                // the normal name and the white color stay.
                if( friend_info.helper_detail.skl_omega == 1 )
                {
                    var omega_finisher_data = DataContext.GetSkillFinisherOmegaBaseData( friend_info.helper_detail.l_skill_id, true );
                    if ( omega_finisher_data != null )
                    {
                        m_txt_skill_name.text = omega_finisher_data.name;

                        // For an omega skill at level 6 or above, the max marker's own UILabel is
                        // relabelled with the omega text, so m_obj_skill_lv_max must carry a
                        // UILabel. Below 6 the numbered level text set above is kept.
                        if ( helper_skill_lv >= 6 )
                        {
                            m_txt_skill_lv.text = Localization.Get("CARD_DETAIL_LEVEL");
                            var m_skill_lv_omega = m_obj_skill_lv_max.GetComponent<UILabel>();
                            m_skill_lv_omega.text = Localization.Get("CARD_DETAIL_OMEGA");
                            m_obj_skill_lv_max.SetActive( true );
                        }
                        m_txt_skill_name.color = m_txt_skill_lv.color = UnityEngine.Color.yellow;
                    }
                }

                // The cost icon comes from the unit's role. An empty sprite name hides the icon,
                // while the cost number is still shown.
                string sprite_name_of_cost_type = unit_base_data.GetManaCostSpriteNameByRole();
                if ( sprite_name_of_cost_type != string.Empty )
                {
                    m_spr_skill_cost_type.spriteName = sprite_name_of_cost_type;
                    m_spr_skill_cost_type.gameObject.SetActive( true );
                }
                else
                {
                    m_spr_skill_cost_type.gameObject.SetActive( false );
                }

                m_txt_skill_cost_num.text = finisher_data.cost.ToString();
            }

            // The mind name is looked up separately from the finisher, so it is filled even when
            // the finisher data is missing.
            SSvSkillMindBaseData mindBase = DataContext.GetSkillMindBaseData(friend_info.helper_detail.l_mind_id, false);
            if (mindBase != null)
            {
                string txt_name = mindBase.name;

                // オメガ化チェック
                if (friend_info.helper_detail.l_mind_lv == 2)
                {
                    // Only mind level 2 gets the omega lookup. Whether the mind id belongs to the
                    // pilot decides which omega data is fetched, and a null result leaves the base
                    // name.
                    bool is_pilot = friend_info.helper_detail.IsMindIdPilot(friend_info.helper_detail.l_mind_id);

                    // OmegaBonusマスタ参照してSkillMindOmegaBaseData取得
                    var mindOmegaBase = friend_info.helper_detail.GetTargetOmegaMindBase(friend_info.helper_detail.l_mind_id, is_pilot);
                    if(mindOmegaBase != null)
                    {
                        txt_name = mindOmegaBase.name;
                    }
                }

                m_txt_mind_name.text = txt_name;
            }
        }
        
        //Set cheer
        m_txt_helper_friend_point.text   = friend_info.helper_detail.coin.ToString();

        //表示領域によって、親プレートの装飾枠を変更できるようにする
        SetBgSprite( friend_info.is_friend, friend_info.is_member );

        //ゲスト・フレンド平文チェック
        if( friend_info.is_member )
        {
            // Membership takes precedence over friendship, matching SetBgSprite: a guild member
            // who is also a friend gets the guild icon.
            m_mark_is_friend.spriteName = "btlform_friend_icon_guild";
        }
        else if( friend_info.is_friend )
        {
            m_mark_is_friend.spriteName = "btlform_friend_icon_friend";
        }
        else
        {
            m_mark_is_friend.spriteName = "btlform_friend_icon_guest";
        }

        // Stored before the icon setup, so the steps that follow and the battle start steps read
        // this record.
        m_friend_info = friend_info;

        // The load-finish callback is registered before SetIconData, so it is already in place
        // when the icon load completes.
        m_friend_unit_icons.SetActionIconLoadFinish( On2dIconLoadFinish );
        m_friend_unit_icons.SetIconData( m_friend_info.helper_detail );
        // Tapping the unit icon opens the card detail for the helper's unit id and owner. The
        // lambda captures the friend_info argument, not the field.
        m_friend_unit_icons.m_iconUnit.m_objIconBtn.GetComponent<UIEventListener>().onClick = delegate( UnityEngine.GameObject btn )
        {
            CardDetailManager.ShowCardDetail( 0, friend_info.helper_detail.l_uid, friend_info.helper_detail.user_id );
        };

        //マスターのお気に入り画像データセットアップ
        m_favoriteTex.Init(m_friend_info.helper_detail.l_bid, m_friend_info.helper_detail.user_id, 0);
        m_favoriteTex.SetIconDepth(60);

        //Set player's guild name
        if( m_friend_info.helper_detail.guild_name != string.Empty )
        {
            //Set position name
            m_txt_playerData_positionName.text = GuildUtil.GetAuthorityText( m_friend_info.helper_detail.authority );
        }
        else
        {
            // Without a guild the position label falls back to a fixed literal; the guild name
            // label below uses the same literal.
            m_txt_playerData_positionName.text = "未所属";
        }

        m_txt_playerData_name.text = m_friend_info.helper_detail.name;
        m_txt_playerData_rank.text = m_friend_info.helper_detail.rank.ToString();
        m_txt_playerData_comment.text = m_friend_info.helper_detail.comment;

        if( m_friend_info.helper_detail.guild_name != string.Empty )
        {
            m_txt_playerData_guildName.text = m_friend_info.helper_detail.guild_name;
        }
        else
        {
            m_txt_playerData_guildName.text = "未所属";
        }

        m_txt_playerData_lastLoginTime.text = FriendContext.GetElapsedPlayTime( friend_info.helper_detail.lasttime );

        /////////////////////////////////////////////
        //お気に入り設定
        main_unit_root.gameObject.SetActive(true);
        // The unit view starts visible and the favorite view hidden. ChangeDispInfoType below
        // swaps them for the guild tab.
        favorite_root.gameObject.SetActive(false);

        // texFavorite is passed by ref, so the loader may replace the texture reference held by
        // this plate.
        GuildUtil.TexLoardMasterFavoriteIcon(
            ref texFavorite,
            friend_info.helper_detail.i_type,
            friend_info.helper_detail.i_bid );

        // Forced, so the panels and roots match the shared tab even when it already equals
        // m_dispInfoType, as on a freshly set up plate.
        ChangeDispInfoType( m_dispInfoType, true );

        // The parent is stored last. Until then OnHelperBtnClick returns early because
        // m_parent_controller is null.
        m_parent_controller = parent_controller;
    }

    /// <summary>
    /// 助っ人のデータセットアップ
    /// ゲスト助っ人の場合はこちらでデータセット
    /// </summary>
    public void Init( SSvUnit sp_guest_unit, HelperSelectionView parent_controller )
    {
        // A missing guest unit is handled like a missing helper record: the party window is opened
        // directly.
        if ( sp_guest_unit == null )
        {
            OpenTeamSelectWindowDirectly( parent_controller );
            return;
        }

        // The unit's p_nick stands in for a player name. Fields for which a guest has no player
        // data show "-", "Lv.??" or empty text.
        SSvUnitBaseData unit_base_data = DataContext.GetUnitBaseData( sp_guest_unit.bid, false );

        m_txt_helper_name.text = unit_base_data.p_nick;
        m_txt_skill_user_name.text = unit_base_data.p_nick;

        m_txt_helper_rank.text = "-";
        m_txt_skill_rank.text = "-";

        if ( m_txt_helper_playtime != null )
        {
            m_txt_helper_playtime.text = "-";
        }

        m_txt_helper_lv.text = "Lv.??";
        m_txt_skill_helper_lv.text = "Lv.??";
        m_txt_playerData_helper_lv.text = "-";
        // Total power is computed from the guest unit itself; unlike the helper Init, there is no
        // pvp variant here.
        m_txt_helper_totalpower.text = StructDefExtentions.GetTotalPower( sp_guest_unit ).ToString();


        // The skill labels are filled only when this lookup returns data; the mind name below is
        // filled regardless.
        SSvUnitBaseData base_data = DataContext.GetUnitBaseData( sp_guest_unit.bid, true );
        if ( base_data != null )
        {
            SSvSkillFinisherBaseData finisher_data = DataContext.GetSkillFinisherBaseData( sp_guest_unit.btl_finish );
            m_txt_skill_name.text = finisher_data.name;

            string manaCostSpriteName = unit_base_data.GetManaCostSpriteNameByRole();
            if ( manaCostSpriteName != string.Empty )
            {
                m_spr_skill_cost_type.spriteName = manaCostSpriteName;
                m_spr_skill_cost_type.gameObject.SetActive(true);
            }
            else
            {
                m_spr_skill_cost_type.gameObject.SetActive(false);
            }

            m_txt_skill_cost_num.text = finisher_data.cost.ToString();


            // The skill level comes from the unit for the finisher id, with the same threshold as
            // the helper Init: 6 or above shows the max marker, and 3 shows the level word
            // followed by 3. No omega check or color change is made here.
            int skill_lv = sp_guest_unit.GetFinishLv( base_data, finisher_data.id );
            if ( skill_lv >= 6 )
            {
                m_obj_skill_lv_max.SetActive( true );
                m_txt_skill_lv.text = Localization.Get("CARD_DETAIL_LEVEL");
            }
            else
            {
                m_obj_skill_lv_max.SetActive( false );
                m_txt_skill_lv.text = Localization.Get("CARD_DETAIL_LEVEL") + " " + skill_lv.ToString();
            }
        }

        SSvSkillMindBaseData mindBase = DataContext.GetSkillMindBaseData( sp_guest_unit.btl_mind, false );
        if ( mindBase != null )
        {
            m_txt_mind_name.text = mindBase.name;
        }

        //Set cheer
        m_txt_helper_friend_point.text = "25";

        //表示領域によって、親プレートの装飾枠を変更できるようにする
        SetBgSprite( true, false );

        // The guest mark always uses the special icon, and the SetBgSprite call above always
        // selects the friend background group.
        m_mark_is_friend.spriteName = "btlform_friend_icon_sp";

        m_friend_unit_icons.SetActionIconLoadFinish( On2dIconLoadFinish );
        m_friend_unit_icons.SetIconData( sp_guest_unit, null, true );
        // Stored so OnHelperBtnClick sends this unit to the party window as a special guest. This
        // overload does not touch m_friend_info.
        m_guest_unit = sp_guest_unit;

        /////////////////////////////////////////////
        //Set player data
        m_txt_playerData_positionName.text = "-";
        m_txt_playerData_name.text      = unit_base_data.p_nick;
        m_txt_playerData_rank.text      = "-";
        m_txt_playerData_comment.text   = string.Empty;
        m_txt_playerData_guildName.text = string.Empty;
        m_txt_playerData_lastLoginTime.text = "-";

        // As in the helper Init, storing the parent last is what enables OnHelperBtnClick.
        m_parent_controller = parent_controller;
    }

    public void OpenTeamSelectWindowDirectly( HelperSelectionView parent_controller )
    {
        // Used when a plate has nothing to show; with a null parent nothing happens at all.
        if ( parent_controller != null )
        {
            m_parent_controller = parent_controller;
            var up_window_panel = UserPartyWindowCaller.GetInstance( true, -1 );

            up_window_panel.StartWindowApDraw();

            // The quest id from the saved mission battle message is used only to ask whether any
            // special battle rule applies to the setoff panel.
            int quest_id = SceneMessenger.LoadMsgMissionBattle().quest_id;
            if ( m_parent_controller != null )
            {
                up_window_panel.InitSetoffPanel(
                    m_parent_controller.m_questType,
                    m_parent_controller.m_chapterName,
                    m_parent_controller.m_episodeName,
                    m_parent_controller.m_geology,
                    m_parent_controller.m_stageName,
                    UtilityQuestBase.IsBattleSpRuleAny( quest_id ) );
            }

            // Unlike OnHelperBtnClick, closing this window tears down the 3D model base and goes
            // back a scene, instead of sliding a helper list back in.
            up_window_panel.GotoViewMode();
            up_window_panel.SetSetoffAction( OnClickBtnSetoff );
            up_window_panel.SetCloseAction( () =>
            {
                if ( UserPartyWindowModelController.Inst != null )
                    UserPartyWindowModelController.Inst.Destory3DBase();
                
                SceneManager.BackScene();
            } );
            up_window_panel.EnableModeChange = true;
        }
    }

    /// <summary>
    /// OnHelperBtnClick
    /// </summary>
    public void OnHelperBtnClick()
    {
        // The action log entry is written before any guard, so it is recorded even when the tap is
        // then ignored.
        Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_SELECT_FRIEND );

        // Ignored until an Init has stored the parent view.
        if( m_parent_controller == null )
        {
            return;
        }

        // Also ignored while the party window is communicating.
        if ( UserPartyWindowCaller.IsConnecting() )
        {
            return;
        }

        // An existing party window is destroyed at once, before a new one is requested below.
        var up_window_panel = UserPartyWindowCaller.GetInstance( false, -1 );

        if ( up_window_panel != null )
        {
            UnityEngine.Object.DestroyImmediate( up_window_panel.gameObject );
        }

        if ( m_parent_controller != null )
        {
            SeManager.PlaySE( SECommonDef.BUTTON_OK );
            // The helper list slides out before the pvp branch, so both the pvp path and the quest
            // path leave it hidden.
            m_parent_controller.MoveWindowOut( false, null );

            // In pvp the helper record and the guest unit are handed to the pvp formation, and no
            // party window is opened.
            if( is_pvp )
            {
                SingletonBase<PvpFormationMain>.Instance.EndHelperSelection( m_friend_info.helper_detail, m_guest_unit );
                return;
            }

            // From here the setup matches OpenTeamSelectWindowDirectly, except for the close
            // action.
            var up_window = UserPartyWindowCaller.GetInstance( true, -1 );

            up_window.StartWindowApDraw();
            {
                var quest_id = SceneMessenger.LoadMsgMissionBattle().quest_id;
                if ( m_parent_controller != null )
                {
                    up_window.InitSetoffPanel(
                        m_parent_controller.m_questType,
                        m_parent_controller.m_chapterName,
                        m_parent_controller.m_episodeName,
                        m_parent_controller.m_geology,
                        m_parent_controller.m_stageName,
                        UtilityQuestBase.IsBattleSpRuleAny( quest_id ) );
                }
            }
            
            up_window.GotoViewMode();
            up_window.SetSetoffAction( OnClickBtnSetoff );
            // Closing the party window brings the helper list back in through
            // OnPartySelWindowClose.
            up_window.SetCloseAction( OnPartySelWindowClose );
            up_window.EnableModeChange = true;

            // A special guest, when set, takes precedence over the helper record; only one of the
            // two is passed to the window.
            if ( UserPartyWindowCaller.IsInstanceExist() )
            {
                if ( m_guest_unit != null )
                {
                    UserPartyWindowCaller.GetInstance( false, -1 ).SetSpGuestInfo( m_guest_unit );
                }
                else
                {
                    UserPartyWindowCaller.GetInstance( false, -1 ).SetHelperInfo( m_friend_info.helper_detail );
                }
            }
        }
    }

    /// <summary>
    /// OnClickBtnSetoff
    /// </summary>
    public void OnClickBtnSetoff()
    {
        // Setoff is ignored while the party window communicates, during the tutorial, and once a
        // battle start has been requested.
        if ( UserPartyWindowCaller.IsConnecting() )
        {
            return;
        }

        if ( Tutorial.TutorialManager.IsTutorial )
            return;

        if ( !m_is_btl_start_requested )
        {
            if ( m_parent_controller != null )
            {
                // Locks the party window's buttons, marks the request as made and schedules
                // WaitRequestBattleStartInfo. The network request itself is sent from that
                // scheduled step, not here.
                System.Action<int> request_battle_start = ( ap ) =>
                {
                    if ( UserPartyWindowCaller.IsInstanceExist() )
                    {
                        UserPartyWindowCaller.GetInstance( false, -1 ).SetBtnTouchable( false );
                    }
                    m_is_btl_start_requested = true;
                    UserPartyWindowCaller.GetInstance( false, -1 ).SetActiveAllBtnAction( false );

                    m_Proc.Func = WaitRequestBattleStartInfo;
                };

                // The normal AP cost comes first; the campaign branch below may overwrite it.
                m_ap_to_consume = m_parent_controller.m_questApCost;

                // Unit count limit check: with btl_cnt 3 and 4 units in the party,
                // is_over_unit_num becomes true and a dialog is shown instead of starting. A quest
                // id of 0 or less skips the check.
                bool is_over_unit_num = false;
                {
                    var quest_id = SceneMessenger.LoadMsgMissionBattle().quest_id;
                    if ( quest_id > 0 )
                    {
                        // Chapter type 13 reads its limit from Seiha quest data instead of normal
                        // quest data. A missing record leaves the check false.
                        if ( SceneMessenger.LoadMsgMissionBattle().chapter_type == 13 )
                        {
                            SSvQuestSeihaBaseData seiha_base_data = DataContext.GetQuestSeihaBaseData( quest_id );

                            if ( seiha_base_data != null )
                            {
                                is_over_unit_num = UserPartyWindowCaller.GetUnitCount() > seiha_base_data.btl_cnt;
                            }
                        }
                        else
                        {
                            SSvQuestBaseData base_data = DataContext.GetQuestBaseData( quest_id );
                            if ( base_data != null )
                            {
                                is_over_unit_num = UserPartyWindowCaller.GetUnitCount() > base_data.btl_cnt;
                            }
                        }
                    }
                }

                if ( is_over_unit_num )
                {
                    CommonDialog.ShowOKDialog
                    (
                        Localization.Get( "USER_PARTY_WINDOW_SETOFF_UNIT_NUM_LIMIT_OVER_TITLE" ),
                        Localization.Get( "USER_PARTY_WINDOW_SETOFF_UNIT_NUM_LIMIT_OVER_INFO" ),
                        Localization.Get( "USER_PARTY_WINDOW_SETOFF_UNIT_NUM_LIMIT_OVER_BTN_OK" )
                    );
                }
                else
                {
                    // A campaign cost of -1 means no campaign, and the normal cost is used
                    // directly.
                    if ( m_parent_controller.m_questCampaignApCost != -1 )
                    {
                        // The campaign cost applies while the current time is before the end time,
                        // or always when the end time is 0. Once the campaign has ended, the
                        // normal cost is compared with current stamina: a cost of 20 against 15
                        // stamina shows only an OK dialog, and no battle starts.
                        if ( TimeManager.CurrentTime < m_parent_controller.m_questCampaignEndTime ||
                             m_parent_controller.m_questCampaignEndTime == 0 )
                        {
                            m_ap_to_consume = m_parent_controller.m_questCampaignApCost;
                            request_battle_start( m_ap_to_consume );
                        }
                        else
                        {
                            //////消費APが多いならキャンペーン終了　少ないならダイアログ
                            if ( m_ap_to_consume > UserInfo.Inst.CurrentStamina )
                            {
                                // キャンペーン最低AP以下は足りてないとき
                                CommonDialog.ShowOKDialog
                                (
                                    Localization.Get( "USER_PARTY_WINDOW_SETOFF_CAMPAIGN_OVER_AP_INSUFFICIENT_TITLE" ),
                                    Localization.Get( "USER_PARTY_WINDOW_SETOFF_CAMPAIGN_OVER_AP_INSUFFICIENT_INFO" ),
                                    Localization.Get( "USER_PARTY_WINDOW_SETOFF_CAMPAIGN_OVER_AP_INSUFFICIENT_BTN_YES" )
                                );
                            }
                            else
                            {
                                // The campaign has ended but stamina covers the normal cost. The
                                // green button starts the battle at that normal cost, and the red
                                // button passes no action.
                                string title = Localization.Get( "USER_PARTY_WINDOW_SETOFF_CAMPAIGN_OVER_AP_SUFFICIENT_TITLE" );
                                string message = Localization.Get( "USER_PARTY_WINDOW_SETOFF_CAMPAIGN_OVER_AP_SUFFICIENT_INFO" );
                                string ok = Localization.Get( "USER_PARTY_WINDOW_SETOFF_CAMPAIGN_OVER_AP_SUFFICIENT_BTN_NO" );

                                CommonDialog.ShowYesNo
                                (
                                    title,
                                    message,
                                    ButtonColor.Red,
                                    ok, null,
                                    ButtonColor.Green,
                                    Localization.Get( "USER_PARTY_WINDOW_SETOFF_CAMPAIGN_OVER_AP_SUFFICIENT_BTN_YES" ),
                                    () =>
                                    {
                                        // Starts with the normal cost kept in m_ap_to_consume,
                                        // then closes the topmost dialog.
                                        request_battle_start( m_ap_to_consume );
                                        CommonDialog.ClosePeekDialog();
                                    }
                                );
                            }
                        }
                    }
                    else
                    {
                        request_battle_start( m_ap_to_consume );
                    }
                }
            }
        }
    }

    /// <summary>
    /// 助っ人情報表示変更指示情報をリセットする.
    /// </summary>
    static public void ResetDispInfoType()
    {
        // Put back to Default (panel 0), so plates set up afterwards open on player info.
        m_dispInfoType  = DispInfoType.Default;
    }

    /// <summary>
    /// 助っ人情報表示変更指示情報を取得.
    /// </summary>
    /// <returns>現在の表示指示情報.</returns>
    static public DispInfoType GetDispInfoType()
    {
        return m_dispInfoType;
    }

    /// <summary>
    /// 助っ人情報表示の変更通知.
    /// </summary>
    public void ChangeDispInfoType( DispInfoType _dispInfoType, bool _isForcedChange = false )
    {
        // Does nothing when the tab is unchanged, unless forced. Init forces it so a new plate
        // matches the shared tab.
        if ( m_dispInfoType != _dispInfoType || _isForcedChange )
        {
            switch ( _dispInfoType )
            {
                // Default (and PlayerInfo, which has the same value) and SkillInfo show the unit
                // view, and GuildInfo shows the favorite view. Any other value leaves both roots
                // as they are, while the panels below are still updated.
                case DispInfoType.Default:
                case DispInfoType.SkillInfo:
                    main_unit_root.SetActive(true);
                    favorite_root.SetActive(false);
                    break;
                case DispInfoType.GuildInfo:
                    main_unit_root.SetActive(false);
                    favorite_root.SetActive(true);
                    break;
                default:
                    break;
            }

            int info_plate_count = m_info_panels.Count;
            for ( int i = 0; i < info_plate_count; ++i )
            {
                if ( m_info_panels[i] != null )
                {
                    // Only the panel at the tab's index stays active: SkillInfo (1) keeps panel 1
                    // and hides panels 0 and 2.
                    m_info_panels[i].SetActive( i == (int)_dispInfoType );
                }
            }

            // Stored in the static field, so every plate's next Init uses this tab.
            m_dispInfoType = _dispInfoType;
        }
    }

    //--------------------------------------------------
    // 助っ人選択画面側のウィンドウコントロール
    //--------------------------------------------------
    /// <summary>
    /// Called when T:FriendButtonForTeamSelect is closed.
    /// </summary>
    protected void OnPartySelWindowClose()
    {
        // The party window was closed on the normal path, so the helper list slides back in.
        if( m_parent_controller != null )
        {
            m_parent_controller.MoveWindowIn( false, null );
        }
    }

    /// <summary>
    /// Called when T:FriendButtonForTeamSelect is ok.
    /// </summary>
    protected void OnWindowOK()
    {
        // Slides the helper list out, as OnHelperBtnClick does before opening the party window.
        if( m_parent_controller != null )
        {
            m_parent_controller.MoveWindowOut( false, null );
        }
    }

    /// <summary>
    /// 助っ人詳細シークバー情報を切り替えるプレートの表示状態を変更する.
    /// </summary>
    /// <param name="info_plates">フレンド助っ人情報プレートインスタンスリスト.</param>
    /// <param name="visible_plate_no">表示プレートの番号.</param>
    private void ChangeInfoPlate( ref System.Collections.Generic.List<UnityEngine.GameObject> info_plates, int visible_plate_no )
    {
        // A null list is ignored and null entries are skipped.
        if ( info_plates != null )
        {
            int info_plate_count = info_plates.Count;
            for ( int i = 0; i < info_plate_count; ++i )
            {
                if ( info_plates[i] != null )
                {
                    info_plates[i].SetActive( i == visible_plate_no );
                }
            }

            // The unit icon is hidden while plate 2 is visible and shown for any other plate
            // number.
            m_friend_unit_icons.m_iconUnit.gameObject.SetActive( !(visible_plate_no == 2) );
        }
    }

    /// <summary>
    /// GetNextPlateNumber
    /// </summary>
    private int GetNextPlateNumber( ref System.Collections.Generic.List<UnityEngine.GameObject> info_plates )
    {
        // Returns the index after the first active plate, wrapping to 0: with 3 plates and plate 2
        // active, 3 reaches the count and becomes 0. With no active plate, or a null list, the
        // result is 0.
        int next_plate_number = 0;

        if ( info_plates != null )
        {
            int info_plate_count = info_plates.Count;
            for ( int i = 0; i < info_plate_count; ++i )
            {
                if ( info_plates[i].activeSelf == true )
                {
                    next_plate_number = i + 1;

                    if ( next_plate_number >= info_plate_count )
                    {
                        next_plate_number = 0;
                    }
                    break;
                }
            }
        }

        return next_plate_number;
    }

    /// <summary>
    /// Sets the background sprite.
    /// </summary>
    private void SetBgSprite( bool is_friend, bool is_guild )
    {
        // Guild takes precedence over friend, and with neither flag the guest backgrounds are
        // used; only one of the three lists is turned on.
        if ( is_guild )
        {
            ChangeBgSprite( m_bg_friend, false );
            ChangeBgSprite( m_bg_guest, false );
            ChangeBgSprite( m_bg_guild, true );
        }
        else if ( is_friend )
        {
            ChangeBgSprite( m_bg_friend, true );
            ChangeBgSprite( m_bg_guest, false );
            ChangeBgSprite( m_bg_guild, false );
        }
        else
        {
            ChangeBgSprite( m_bg_friend, false );
            ChangeBgSprite( m_bg_guest, true );
            ChangeBgSprite( m_bg_guild, false );
        }
    }

    /// <summary>
    /// Changes the background sprite.
    /// </summary>
    /// <param name="targetList_"></param>
    /// <param name="isActive_"></param>
    private void ChangeBgSprite( System.Collections.Generic.List<UnityEngine.GameObject> targetList_, bool isActive_ )
    {
        // A null list is skipped, and so are null entries.
        if ( targetList_ != null )
        {
            foreach ( UnityEngine.GameObject target_plate in targetList_ )
            {
                if ( target_plate != null )
                {
                    target_plate.SetActive( isActive_ );
                }
            }
        }
    }


    /// <summary>
    /// Called when the 2d icon load finish.
    /// </summary>
    private void On2dIconLoadFinish()
    {
        // Called when the icon load finishes. Resets the positions of whichever of the main and
        // support unit icons exist.
        if ( m_friend_unit_icons != null )
        {
            if ( m_friend_unit_icons.m_iconUnit != null && m_friend_unit_icons.m_iconUnit != null )
            {
                m_friend_unit_icons.m_iconUnit.ResetIconPos();
            }

            if ( m_friend_unit_icons.m_supportUnit != null && m_friend_unit_icons.m_supportUnit != null )
            {
                m_friend_unit_icons.m_supportUnit.ResetIconPos();
            }
        }
    }

    /// <summary>
    /// WaitRequestBattleStartInfo
    /// </summary>
    private void WaitRequestBattleStartInfo()
    {
        // Polled until the party window exists with a team selected (team number above -1) and no
        // communication is running; until then the step returns without doing anything.
        if( UserPartyWindowCaller.IsInstanceExist() && UserPartyWindowCaller.GetInstance( false, -1 ).GetCurrentTeamNo() > -1 )
        {
            if ( !UserPartyWindowCaller.IsConnecting() )
            {
                // The tab to return to is saved before the request goes out.
                MemorizeCurrentSelections();   // 選択内容を保存しておく
                // With no helper detail, the helper id sent is 0.
                int helper_id = 0;
                if ( m_friend_info.helper_detail != null )
                {
                    helper_id = m_friend_info.helper_detail.user_id;
                }

                // Raid boss takes priority, then chapter type 13, then the normal quest request.
                // Each has its own callback, and all three share ErrorMessageHandler.
                if ( SceneMessenger.LoadMsgMissionBattle().is_raid_boss == true )
                {
                    m_UpdateConnector.RequestGameRaidPlay(
                        callback_WaitRequestGameRaidPlay,
                        SceneMessenger.LoadMsgMissionBattle().raid_boss_id,
                        SceneMessenger.LoadMsgMissionBattle().use_bp,
                        SceneMessenger.LoadMsgMissionBattle().raid_info_type,
                        helper_id,
                        UserPartyWindowCaller.GetInstance( false, -1 ).GetCurrentTeamNo(),
                        ErrorMessageHandler );
                }
                else if ( SceneMessenger.LoadMsgMissionBattle().chapter_type == 13 )
                {
                    m_UpdateConnector.RequestGameQuestSeihaPlay(
                        callback_WaitRequestGameQuestSeihaPlay,
                        SceneMessenger.LoadMsgMissionBattle().quest_id,
                        helper_id,
                        UserPartyWindowCaller.GetInstance( false, -1 ).GetCurrentTeamNo(),
                        ErrorMessageHandler );
                }
                else
                {
                    m_UpdateConnector.RequestGameQuestPlay(
                        callback_WaitRequestGameQuestPlay,
                        SceneMessenger.LoadMsgMissionBattle().quest_id,
                        helper_id,
                        UserPartyWindowCaller.GetInstance( false, -1 ).GetCurrentTeamNo(),
                        SceneMessenger.LoadMsgMissionBattle().use_fever_extend,
                        ErrorMessageHandler );
                }

                // Switched right after sending. WaitEnterBattle then waits for the callback to set
                // m_is_quest_play_responsed.
                m_Proc.Func = WaitEnterBattle;
            }
        }
    }

    /// <summary>
    /// ResponseBattleStartInfo
    /// </summary>
    private void ResponseBattleStartInfo()
    {
        // Without a party window, the procedure is cleared and no battle data is built.
        if( UserPartyWindowCaller.IsInstanceExist() )
        {
            int quest_id = SceneMessenger.LoadMsgMissionBattle().quest_id;
            SSvQuestBaseData questBaseData = null;

            // Chapter type 13 builds its quest base from Seiha data in its own branch below. Every
            // other type, including the raid path, uses normal quest data.
            if ( SceneMessenger.LoadMsgMissionBattle().chapter_type != 13 )
            {
                questBaseData = DataContext.GetQuestBaseData( quest_id );
            }

            // Helper type: member and friend gives MyGuildMemberAndFriend, member only gives
            // MyGuildMemberAndGuest, friend only gives Friend, and neither gives Guest. A positive
            // sp_guest in the battle message then overrides all of these with SpGuest.
            HelperType helper_type = HelperType.Guest;
            if ( m_friend_info.is_member )
            {
                if ( m_friend_info.is_friend )
                {
                    helper_type = HelperType.MyGuildMemberAndFriend;
                }
                else
                {
                    helper_type = HelperType.MyGuildMemberAndGuest;
                }
            }
            else if ( m_friend_info.is_friend )
            {
                helper_type = HelperType.Friend;
            }

            // SPゲスト時の助っ人タイプ
            if ( SceneMessenger.LoadMsgMissionBattle().sp_guest > 0 )
                 helper_type = HelperType.SpGuest;

            // The three QuestPlay calls share their leading arguments but read enemy waves, drops
            // and drama from the matching response object. The raid call also passes the raid id,
            // BP use, info type and the rate values.
            if ( SceneMessenger.LoadMsgMissionBattle().is_raid_boss == true )
            {
                BattleDataManager.QuestPlay(
                    questBaseData,
                    SceneMessenger.LoadMsgMissionBattle().quest_status,
                    m_UpdateConnector.m_resGameRaidPlay.enemy_wave,
                    m_UpdateConnector.m_resGameRaidPlay.drop_list,
                    UserPartyWindowCaller.GetInstance( false, -1 ).GetCurrentTeamNo(),
                    UserPartyWindowCaller.GetInstance( false, -1 ).GetCurrentFocusPartyDetail(),
                    UserPartyWindowCaller.GetInstance( false, -1 ).GetHelperUnit(),
                    UserPartyWindowCaller.GetInstance( false, -1 ).GetHelperSupport(),
                    m_friend_info.helper_detail, helper_type, UserInfo.Inst.Rank,
                    m_UpdateConnector.m_resGameRaidPlay.drama,
                    m_UpdateConnector.m_resGameRaidPlay.event_id,
                    SceneMessenger.LoadMsgMissionBattle().is_raid_boss,
                    SceneMessenger.LoadMsgMissionBattle().raid_boss_id,
                    SceneMessenger.LoadMsgMissionBattle().use_bp,
                    SceneMessenger.LoadMsgMissionBattle().raid_info_type,
                    m_UpdateConnector.m_resGameRaidPlay.limit_time,
                    m_UpdateConnector.m_resGameRaidPlay.help_count,
                    m_UpdateConnector.m_resGameRaidPlay.player_rate,
                    m_UpdateConnector.m_resGameRaidPlay.enemy_rate,
                    m_UpdateConnector.m_resGameRaidPlay.core_rate,
                    null,
                    0, 0, 0, 0,
                    false,
                    m_UpdateConnector.m_resGameRaidPlay.bgm_change == 1,
                    SceneMessenger.LoadMsgMissionBattle().raid_boss_own
                    );
            }
            else if ( SceneMessenger.LoadMsgMissionBattle().chapter_type == 13 )
            {
                // Seiha quests pass no drop list and take their core values from the Seiha record.
                SSvQuestSeihaBaseData questSeihaBaseData = DataContext.GetQuestSeihaBaseData( quest_id );
                questBaseData = UtilityQuestBase.CreateQuestBase( questSeihaBaseData );

                BattleDataManager.QuestPlay(
                    questBaseData,
                    SceneMessenger.LoadMsgMissionBattle().quest_status,
                    m_UpdateConnector.m_resGameQuestSeihaPlay.enemy_wave,
                    null,
                    UserPartyWindowCaller.GetInstance( false, -1 ).GetCurrentTeamNo(),
                    UserPartyWindowCaller.GetInstance( false, -1 ).GetCurrentFocusPartyDetail(),
                    UserPartyWindowCaller.GetInstance( false, -1 ).GetHelperUnit(),
                    UserPartyWindowCaller.GetInstance( false, -1 ).GetHelperSupport(),
                    m_friend_info.helper_detail, helper_type, UserInfo.Inst.Rank,
                    m_UpdateConnector.m_resGameQuestSeihaPlay.drama,
                    0, 
                    false,
                    0, 0, -1,
                    0, 0, null,
                    null, 0.0f,
                    questSeihaBaseData, questSeihaBaseData.red_core, questSeihaBaseData.blue_core, questSeihaBaseData.yellow_core, questSeihaBaseData.rainbow_core,
                    true
                    );
            }
            else
            {
                BattleDataManager.QuestPlay(
                    questBaseData,
                    SceneMessenger.LoadMsgMissionBattle().quest_status,
                    m_UpdateConnector.m_resGameQuestPlay.enemy_wave,
                    m_UpdateConnector.m_resGameQuestPlay.drop_list,
                    UserPartyWindowCaller.GetInstance( false, -1 ).GetCurrentTeamNo(),
                    UserPartyWindowCaller.GetInstance( false, -1 ).GetCurrentFocusPartyDetail(),
                    UserPartyWindowCaller.GetInstance( false, -1 ).GetHelperUnit(),
                    UserPartyWindowCaller.GetInstance( false, -1 ).GetHelperSupport(),
                    m_friend_info.helper_detail, helper_type, UserInfo.Inst.Rank,
                    m_UpdateConnector.m_resGameQuestPlay.drama,
                    m_UpdateConnector.m_resGameQuestPlay.event_id,
                    false,
                    0, 0, -1,
                    0, 0, null,
                    null, 0.0f,
                    null, 0, 0, 0, 0,
                    false,
                    m_UpdateConnector.m_resGameQuestPlay.bgm_change == 1
                    );
            }

            // This flag is what WaitEnterBattle waits on.
            m_is_quest_play_responsed = true;
        }
        else
        {
            m_Proc.Func = null;
        }
    }

    /// <summary>
    /// WaitEnterBattle
    /// </summary>
    private void WaitEnterBattle()
    {
        // The scene change waits for three things: the response has been applied, no communication
        // is running, and the AP decrease started by the success callback has finished.
        if( m_is_quest_play_responsed && !UserPartyWindowCaller.IsConnecting() && !UserPartyWindowCaller.IsApDecreasing() )
        {
            ChangeSceneBattle();

            // The party window instance is cleared after the scene request.
            UserPartyWindowCaller.ClearInstance();

            // ChangeSceneBattle sets the fade color to clear before the scene request; it is set
            // to black here afterwards.
            Fade.SetColor( UnityEngine.Color.black );
            m_Proc.Func = null;
        }
    }

    /// <summary>
    /// ChangeSceneBattle
    /// </summary>
    private void ChangeSceneBattle()
    {
        Fade.SetColor( UnityEngine.Color.clear );

        if ( UserPartyWindowModelController.Inst != null )
            UserPartyWindowModelController.Inst.Destory3DBase();
        
        // Goes to the battle download scene, passing the chapter type cast to a telop type under
        // the key telopType.
        SceneManager.ReturnToScene(
            SceneManager.SceneList.BattleDownload,
            SceneManager.Type.Object,
            false,
            0.3f, true, true, false, true,
            new System.Collections.Generic.KeyValuePair<string, object>[]
            {
                new System.Collections.Generic.KeyValuePair<string, object>(
                    "telopType",
                    (AssetBundleWaitMain.TelopType)SceneMessenger.LoadMsgMissionBattle().chapter_type )
            } );

        m_Proc.Func = null;
    }

    /// <summary>
    /// Memory of the current selection.
    /// </summary>
    private void MemorizeCurrentSelections()
    {
        // Saves which mission tab to come back to: chapter type 2 saves CHALLENGE and 7 saves
        // EVENT. Types 1 to 3 map to their own tabs, 4 to 12 and 14 to 16 all map to EVENT, and 13
        // or any other value saves nothing.
        switch( SceneMessenger.LoadMsgMissionBattle().chapter_type )
        {
            case 1:     // MissionSelectionView.TabType.STORY:
            {
                SceneMessenger.SaveMsgFriendSelectBack(MissionSelectionView.TabType.STORY);
                break;
            }
            case 2:     // MissionSelectionView.TabType.CHALLENGE:
            {
                SceneMessenger.SaveMsgFriendSelectBack(MissionSelectionView.TabType.CHALLENGE);
                break;
            }
            case 3:     // MissionSelectionView.TabType.CHARACTER:
            {
                SceneMessenger.SaveMsgFriendSelectBack(MissionSelectionView.TabType.CHARACTER);
                break;
            }
            case 4:     // MissionSelectionView.TabType.EVENT_1:   // イベントクエ
            case 5:     // MissionSelectionView.TabType.EVENT_2:
            case 6:     // MissionSelectionView.TabType.EVENT_3:
            case 7:     // MissionSelectionView.TabType.EVENT_4:
            case 8:     // MissionSelectionView.TabType.EVENT_5:
            case 9:     // MissionSelectionView.TabType.EVENT_6:
            case 10:    // MissionSelectionView.TabType.EVENT_7:
            case 11:    // MissionSelectionView.TabType.EVENT_8:
            case 12:    // MissionSelectionView.TabType.EVENT_9:
            case 14:    // MissionSelectionView.TabType.EVENT_10:
            case 15:    // MissionSelectionView.TabType.EVENT_11:
            case 16:    // MissionSelectionView.TabType.EVENT_12:
            {
                SceneMessenger.SaveMsgFriendSelectBack(MissionSelectionView.TabType.EVENT);
                break;
            }
            case 13:
            {
                break;
            }
            default:
                break;
        }
    }

    /// <summary>
    /// Callbacks for WaitRequestGameQuestPlay.
    /// </summary>
    private void callback_WaitRequestGameQuestPlay( bool success, int res_code )
    {
        // On success with a response, the battle data is built and the AP cost animation is
        // started with m_ap_to_consume, which WaitEnterBattle waits on. On success without a
        // response nothing changes, so the step chain keeps waiting and setoff stays locked.
        if( success )
        {
            // レスポンスリターン成功
            if ( m_UpdateConnector.m_resGameQuestPlay != null )
            {
                // レスポンスリターン成功
                ResponseBattleStartInfo();
                if ( m_parent_controller != null )
                {
                    UserPartyWindowCaller.GetInstance( false, -1 ).StartWindowApCost( m_ap_to_consume );
                }
            }
            else
            {
                // 回数制限クエスト多重化対応
                // レスポンスがリターンしていない
                //　友情度も上がらない　または レスポンスが送られていない（オフラインとか）
            }
        }
        else
        {
            // For result code 11102 the request state is kept. For any other failure the buttons
            // become touchable, the step chain stops and setoff can be pressed again. In both
            // cases all button actions are turned back on.
            if ( res_code == 11102 )
            {
                // クエストカウンターが回りきり
                // リザルトでは通らない
            }
            else
            {
                if ( UserPartyWindowCaller.IsInstanceExist() )
                {
                    UserPartyWindowCaller.GetInstance( false, -1 ).SetBtnTouchable( true );
                }
                m_Proc.Func = null;
                m_is_btl_start_requested = false;
            }

            UserPartyWindowCaller.GetInstance( false, -1 ).SetActiveAllBtnAction( true );
        }
    }
    /// <summary>
    /// Callbacks for WaitRequestGameQuestSeihaPlay.
    /// </summary>
    private void callback_WaitRequestGameQuestSeihaPlay( bool success, int res_code )
    {
        // Same handling as callback_WaitRequestGameQuestPlay, but it reads the Seiha response.
        if ( success )
        {
            // レスポンスリターン成功
            if ( m_UpdateConnector.m_resGameQuestSeihaPlay != null )
            {
                // レスポンスリターン成功
                ResponseBattleStartInfo();
                if ( m_parent_controller != null )
                {
                    UserPartyWindowCaller.GetInstance( false, -1 ).StartWindowApCost( m_ap_to_consume );
                }
            }
            else
            {
                // 回数制限クエスト多重化対応
                // レスポンスがリターンしていない
                //　友情度も上がらない　または レスポンスが送られていない（オフラインとか）
            }
        }
        else
        {
            if ( res_code == 11102 )
            {
                // クエストカウンターが回りきり
                // リザルトでは通らない
            }
            else
            {
                if ( UserPartyWindowCaller.IsInstanceExist() )
                {
                    UserPartyWindowCaller.GetInstance( false, -1 ).SetBtnTouchable( true );
                }
                m_Proc.Func = null;
                m_is_btl_start_requested = false;
            }

            UserPartyWindowCaller.GetInstance( false, -1 ).SetActiveAllBtnAction( true );
        }
    }
    /// <summary>
    /// Callbacks for WaitRequestGameRaidPlay.
    /// </summary>
    private void callback_WaitRequestGameRaidPlay( bool success, int res_code )
    {
        // Same success handling as the quest callback, but it reads the raid response.
        if( success )
        {
            // レスポンスリターン成功
            if ( m_UpdateConnector.m_resGameRaidPlay != null )
            {
                // レスポンスリターン成功
                ResponseBattleStartInfo();
                if ( m_parent_controller != null )
                {
                    UserPartyWindowCaller.GetInstance( false, -1 ).StartWindowApCost( m_ap_to_consume );
                }
            }
            else
            {
                // レスポンスがリターンしていない オフラインとか通信不良
            }
        }
        else
        {
            // These are the result codes ErrorMessageHandler answers with its own dialog, so
            // nothing is reset for them. Unlike in the quest callbacks, button actions are turned
            // back on only for the other codes.
            if ( res_code == 11102 ||
                 res_code == 11901 || res_code == 11903 ||
                 res_code == 11904 || res_code == 11905 ||
                 res_code == 11906 || res_code == 11907 ||
                 res_code == 11908 ||
                 false )
            {
                // エラーコード処理済みダイアログ
            }
            else
            {
                if ( UserPartyWindowCaller.IsInstanceExist() )
                {
                    UserPartyWindowCaller.GetInstance( false, -1 ).SetBtnTouchable( true );
                }
                m_Proc.Func = null;
                m_is_btl_start_requested = false;
                UserPartyWindowCaller.GetInstance( false, -1 ).SetActiveAllBtnAction( true );
            }
        }
    }
    /// <summary>
    /// ChgErrorCodeForFriendSelection
    /// </summary>
    private bool ErrorMessageHandler( ServerWebResponse response )
    {
        // Covers the same set of result codes as the raid callback. For them it shows the network
        // exception dialog and returns true to mark the error as handled; any other code returns
        // false.
        if ( response.res == 11102 ||
             response.res == 11901 || response.res == 11903 ||
             response.res == 11904 || response.res == 11905 ||
             response.res == 11906 || response.res == 11907 ||
             response.res == 11908 ||
             false )
        {
            NetworkExceptionDialog.Request
            (
                NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL,
                response.exception,
                () =>
                {
                    SceneMessenger.SCN_MSG_MISSION_BATTLE battle = SceneMessenger.LoadMsgMissionBattle();

                    System.Collections.Generic.KeyValuePair<string, object>[] extraData = null;
                    if ( battle.quest_id > -1 )
                    {
                        extraData = new System.Collections.Generic.KeyValuePair<string, object>[] { new System.Collections.Generic.KeyValuePair<string, object>( "tab_type", MissionSelectionController.ConvQuestType2TabType( battle.chapter_type ) ) };
                    }
                    // When the dialog closes, the party window instance is cleared and the scene
                    // goes back one step.
                    UserPartyWindowCaller.ClearInstance();
                    SceneManager.BackScene();
                },
                null );
            
            return true;
        }
        
        return false;
    }
}
