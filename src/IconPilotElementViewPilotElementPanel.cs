/*
 * Fills a detail panel for one pilot chip from the inventory, with a Pilot tab and an Other tab.
 * UpdatePanelnfo is the entry point: it resets every field through InitDefaultParam and looks up
 * the chip's base data by b_id. It then fills the Pilot tab through InitPanelPilot and the Other
 * tab through InitPanelOther, and sets the button handlers and red "!" badges. Clicking the
 * tactical tree button opens the tree. When the tree closes, OnCloseTACTree redraws the info block
 * and badges and forwards the new data to stored callbacks. An ability level-up picked in the slot
 * display is sent as a request; on success the chip's skill rank and the consumed item or CP
 * counts are updated locally and a level-up animation plays.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// PilotChip情報表示
/// </summary>
public class IconPilotElementViewPilotElementPanel : IconTransformBase
{
    /// <summary>
    /// タブタイプ
    /// </summary>
    public enum TabType
    {
        Pilot,
        Other
    }

    public PilotVoiceController m_btn_voice;                     // ボイス再生ボタン
    public UISprite             iconCutinAnimation;	            // Pn) Cutin紐づける場合
    public UITexture m_tex_pilot_element_rarity;
    public UITexture m_tex_leader_skill_icon;
    public UILabel m_txt_pilot_element_name_pilot_element;
    public UILabel m_txt_name_capable_unit;
    public UILabel m_txt_leader_skill_detail;
    [SerializeField] private NGUIScrollPanel m_scroll_capable_units;
	public UILabel m_txt_chara_from_title;
    public CardLockController m_btn_lock;				    // ロックボタン

	public UIEventListener m_btn_mind_detail;				// マインド詳細ボタン

    public GameObject m_objArrowR;
    public GameObject m_objArrowL;
    public BoxCollider m_scr_coli;

    /// <summary>
    /// Unit ids from DataContext.GetPilotChipCapableUnits. InitPanelOther swaps a null result for
    /// an empty list so that later Count reads and index checks do not need a null test.
    /// </summary>
    private List<int> m_capable_unit_list = null;			// 搭乗可能ユニット

	[SerializeField] private PilotDesignated.Common.DispTgtPilotUnit m_dispTgtPilotUnit;
    [SerializeField] private UIEventListener m_btn_designated;							// タクティカルツリー：アイコンボタン
    [SerializeField] private UIEventListener m_btn_tac_tree;							// タクティカルツリー：アイコンボタン
	[SerializeField] private NotificationContext.BadgeInfo m_badge_tac_tree;			// タクティカルツリー：バッジ
    [SerializeField] private UILabel m_txt_set_mind_title;								// 装備中パーツ：タイトル
    [SerializeField] private UILabel m_txt_set_mind_detail;								// 装備中パーツ：詳細テキスト
    [SerializeField] private GameObject m_obj_total_cost_title;							// 装備コスト：タイトル
    [SerializeField] private UILabel m_txt_total_cost;									// 装備コスト：数値
    [SerializeField] private NotificationContext.BadgeInfo m_badge_tab_pilot;			// タブボタン(赤い感嘆符)
    [SerializeField] private PilotDesignated.Common.DispPAbilitySlot m_dispPAbilitySlot;// （装備したポーン：アビリティ表示（最大３つ））

    [SerializeField] private UIToggle togglePilot;
	[SerializeField] private UIToggle toggleOther;
	/// <summary>
	/// Invoked by the CurrentTabType setter just before the matching toggle is switched on, so
	/// listeners see the new tab value already stored.
	/// </summary>
	public System.Action tabPilot;
	public System.Action tabOther;
	private TabType currentTabType;
	public TabType CurrentTabType
	{
		get{return currentTabType;}
		// The field is stored before the toggle is set. Because the AddTabEvent handlers only act
		// when the toggled tab differs from CurrentTabType, setting togglePilot or toggleOther
		// here does not call the setter again.
		set
		{
			currentTabType = value;
			switch( currentTabType )
			{
				case TabType.Pilot:
				{
					if(tabPilot != null)
					{
						tabPilot();
					}
					togglePilot.value = true;
				}
				break;
				case TabType.Other:
				{
					if(tabOther != null)
					{
						tabOther();
					}
					toggleOther.value = true;
				}
				break;
			}

			// Hides both tab panels, then activates only the one that matches the new tab.
			DispObj();
		}
	}
	[SerializeField] private GameObject m_parentPanelPilot;
    [SerializeField] private GameObject m_parentPanelOther;
    [SerializeField] private GameObject m_parentInfoSelectUnit;
    [SerializeField] private UIEventListener m_btnSelectUnit;
	[SerializeField] private GameObject m_parentInfoDesignated;
    [SerializeField] private UIEventListener m_btnTACTree;
	[SerializeField] private GameObject m_parentInfoPAbility;
    [SerializeField] private UIEventListener m_btn_equip_pilotparts;

	/// <summary>
	/// Stored by InitPanelPilot. It supplies u_id for the ability rank-up request, and its skill
	/// array is edited in place when that request succeeds.
	/// </summary>
	private SSvInventoryPilotChip m_pilotElementData;
	/// <summary>
	/// Set through SetTacTreeUpdateData and called by OnCloseTACTree with the chip, unit and
	/// display data returned from the tree.
	/// </summary>
	private System.Action<SSvInventoryPilotChip, SSvCard, SSvPilotChipDisp2> tac_tree_update_action;
	/// <summary>
	/// Replaced on every UpdatePanelnfo call, including calls that pass null. OnCloseTACTree calls
	/// it only when the tree returns non-null special display data.
	/// </summary>
	private System.Action<long> m_reload_action;

	/// <summary>
	/// Run every frame from Update and set to null in OnDestroy.
	/// </summary>
	protected Procedure m_Proc = new Procedure();

	/// <summary>
	/// タクティカルツリー：ポーンアビリティ情報
	/// </summary>
	private class PAbilityInfo
	{
		public int    id;
		public string name;
		public int    nowLv;
		public int    maxLv;
		public int    cost;
		public string detail;

		public PAbilityInfo(int id_, string name_, int nowLv_, int maxLv_, int cost_, string detail_)
		{
			id     = id_;
			name   = name_;
			nowLv  = nowLv_;
			maxLv  = maxLv_;
			cost   = cost_;
			detail = detail_;
		}
	}

	/// <summary>
	/// タクティカルツリー：ポーン強化のランクアップ時に使う
	/// </summary>
    [System.NonSerialized] private PAbilityRankUpManager m_pAbilityRankUpMngr = new PAbilityRankUpManager();
	/// <summary>
	/// Holds the skill id and the CP and discount flags from OnFinishedExecution, so that
	/// OnFiniehdRequestAbilityLvUp can read them when the server reply arrives. A new level-up
	/// request overwrites the values of the previous one.
	/// </summary>
	private class PAbilityRankUpManager
	{
		public PilotDesignated.TACTree.TreeView.Connect  connect;
		public int                                       skillId;
        public bool                                      isUseCP;
        public bool                                      isDiscount;
        public PilotDesignated.PanelAnimation.Manager    panelAnimManager;

        public PAbilityRankUpManager()
		{
            connect         = new PilotDesignated.TACTree.TreeView.Connect();
            skillId         = 0;
            isUseCP         = false;
            isDiscount      = false;
            panelAnimManager = new PilotDesignated.PanelAnimation.Manager();
		}
	}

	#region MonoBehaviour

    protected virtual void Awake()
    {
        // Hidden at start; InitPanelOther shows it again only when the base data has a live2d
        // value.
        if (iconCutinAnimation != null)
        {
            iconCutinAnimation.gameObject.SetActive(false);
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

	#endregion // MonoBehaviour

	/// <summary>
	/// タブの色々
	/// </summary>
	public void AddTabEvent()
	{
		EventDelegate.Add(togglePilot.onChange, () =>
		{
			// Acts only when the toggle turns on and the tab actually changes. A toggle turning
			// off, or the setter re-selecting the current tab, plays no sound and changes nothing.
			if(togglePilot.value && CurrentTabType != TabType.Pilot)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				CurrentTabType = TabType.Pilot;
			}
		});

		EventDelegate.Add(toggleOther.onChange, () =>
		{
			if(toggleOther.value && CurrentTabType != TabType.Other)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				CurrentTabType = TabType.Other;
			}
		});
	}

	/// <summary>
	/// PilotChip情報の読み込み
	/// </summary>
	/// <param name="pilot_element_data">Pilot element data.</param>
	/// <param name="is_card_owner">Is card owner.</param>
	/// <param name="disable_right_panel">Disable right panel.</param>
	/// <param name="equipping_unit">Equipping unit.</param>
	public void UpdatePanelnfo( SSvInventoryPilotChip pilot_element_data, bool is_card_owner, bool disable_right_panel = false, SSvCard equipping_unit = null, System.Action<long> reloadAction = null)
	{
		// Stored before any validation, so the reload callback is replaced even when the method
		// returns early.
		m_reload_action = reloadAction;
		AddTabEvent();
		// Defaults are applied before the checks below. For null data, b_id of zero or less, or
		// missing base data, the panel keeps "-" texts, empty badges and a cleared unit list, and
		// no buttons are rebound.
		InitDefaultParam();

        if (pilot_element_data == null)
        {
            return;
        }

        if (pilot_element_data.b_id <= 0)
        {
            return;
        }

        SSvPilotChipBaseData pilot_element_base = DataContext.GetPilotChipBaseData(pilot_element_data.b_id);

        if (pilot_element_base == null)
        {
            return;
        }
        m_btn_voice.InitUnit(pilot_element_base, 0);
        // Chooses the rarity icon by the base data's pilot_rarity id.
        TextureLoader.SetID(m_tex_pilot_element_rarity, TextureUtil.Path.RARE_ICON, pilot_element_base.pilot_rarity);

        m_txt_pilot_element_name_pilot_element.text = pilot_element_base.pilot_chip_name;

		#region パイロットタブ
        m_txt_name_capable_unit.text = pilot_element_base.GetUnitName();

        InitPanelPilot( pilot_element_data, pilot_element_base, equipping_unit, is_card_owner );

		#endregion // パイロットタブ

		#region その他タブ
		InitPanelOther( pilot_element_data, pilot_element_base, is_card_owner );
        #endregion // その他タブ

        // The panel is filled first and only then deactivated, so its contents are ready if it is
        // shown again later.
        if (disable_right_panel)
        {
            gameObject.SetActive(false);
        }

        // Logs an action id and then returns to the pilot main menu scene.
        m_btn_equip_pilotparts.onClick = (go) =>
        {
            Heaven.ToolLog.SetLogAction(2007);
            SceneManager.ReturnToScene(
                SceneManager.SceneList.PilotMainMenu,
                SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        };

        // The tree is open only when the viewer owns the card or a ChipTraderMain instance exists,
        // and the chip's skill_table_id is nonzero. For example, a non-owner with no trader open
        // always sees the tree closed.
        bool is_open = true;
        if (!is_card_owner && !(SingletonBase<CommonTrader.ChipTraderMain>.Instance))
        {
            is_open = false;
        }
        if (pilot_element_base.skill_table_id == 0)
        {
            is_open = false;
        }

        if (!is_open)
        {
            // Turns the widget off and shows its child "cover" object over the button.
            m_btnTACTree.transform.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
            m_btnTACTree.transform.Find("cover").gameObject.SetActive(true);
        }
        else
        {
            // At rank 0, "!" appears only when the equipped unit is designated. At a higher rank
            // with a unit equipped, "!" appears when the items for the next rank are enough; for
            // example, rank 2 checks rank 3. RenewBadge applies the same rank rule but does not
            // require a unit at ranks above 0.
            if (pilot_element_data.rank == 0)
            {
                if (equipping_unit != null
                    && PilotDesignated.DataUtil.IsDesignated(equipping_unit.bid))
                {
                    NotificationContext.SetBadgeTxt(m_badge_tab_pilot, "!");
                    NotificationContext.SetBadgeTxt(m_badge_tac_tree, "!");
                }
            }
            else
            {
                if (equipping_unit != null)
                {
                    bool isEnough = PilotDesignated.DataUtil.IsEnoughNeedItem(PilotDesignated.DataUtil.GrowthType.PilotRank, pilot_element_data.b_id, pilot_element_data.rank + 1, false);
                    NotificationContext.SetBadgeTxt(m_badge_tab_pilot, isEnough ? "!" : string.Empty);
                    NotificationContext.SetBadgeTxt(m_badge_tac_tree, isEnough ? "!" : string.Empty);
                }
            }
        }
    }

	/// <summary>
	/// パネルパイロットの表示
	/// </summary>
	/// <param name="pilot_element_data"></param>
	/// <param name="pilot_element_base"></param>
	/// <param name="equipping_unit"></param>
	private void InitPanelPilot(SSvInventoryPilotChip pilot_element_data, SSvPilotChipBaseData pilot_element_base, SSvCard equipping_unit, bool is_card_owner)
	{
		//equippingInfo１	接続相手の表示
		m_pilotElementData = pilot_element_data;
		// equipping_unit may be null here; the same call is repeated in OnCloseTACTree with the
		// tree's returned data.
		m_dispTgtPilotUnit.InitDisp(pilot_element_data, equipping_unit);

        //パイロット効果
        SSvSkillLeaderBaseData leaderBaseData = DataContext.GetSkillLeaderBaseData(pilot_element_base.l_skill_id);
        if (leaderBaseData != null)
        {
            // The icon is set only when icon_image is non-empty; otherwise the texture keeps
            // whatever it already shows.
            if (leaderBaseData.icon_image != string.Empty)
            {
                TextureLoader.SetBasename(m_tex_leader_skill_icon, TextureUtil.Path.ABILITY_ICON, leaderBaseData.icon_image);
            }
        }

        // The detail text is set only for a positive skill id with found data; otherwise the "-"
        // from InitDefaultParam remains.
        if (pilot_element_base.l_skill_id > 0)                                // LeadSkillID
        {
            SSvSkillLeaderBaseData ldtbl = DataContext.GetSkillLeaderBaseData(pilot_element_base.l_skill_id);
            if (ldtbl != null)
            {
                m_txt_leader_skill_detail.text = ldtbl.detail;
            }
        }

			// The window is created first, then the singleton instance is asked to show the mind
			// for this chip's b_id.
			m_btn_mind_detail.onClick = (go) => {
				PilotElementWindowMindDetail.CreateWindow();
				SingletonBase<PilotElementWindowMindDetail>.Instance.OpenMind(pilot_element_data.b_id);

			};

        //カードの有無でタクティカルツリーのボタンを分ける
        {
            // All three blocks are hidden, then exactly one is shown. No equipped unit shows the
            // select-unit block; an equipped unit at rank 0 shows the designated block; an
            // equipped unit at a higher rank shows the PAbility slots. OnCloseTACTree uses the
            // same choice.
            m_parentInfoSelectUnit.SetActive(false);
            m_parentInfoDesignated.SetActive(false);
            m_parentInfoPAbility.SetActive(false);

            if (equipping_unit == null)
            {
                SetDispInfoSelectUnit();
            }
            else
            {
                if (pilot_element_data.rank == 0)
                {
                    SetDispInfoDesignated();
                }
                else
                {
                    SetDispInfoPAbility(pilot_element_data);
                }
            }
        }

        // With a ChipTraderMain instance present, only the lineup view for the b_id opens.
        // Otherwise the full tree opens with close and shop callbacks. The lambda uses the chip
        // and unit passed to this call.
        m_btnTACTree.onClick = (go) => {
           
            if(SingletonBase<CommonTrader.ChipTraderMain>.Instance){
                PilotDesignated.TACTree.Linenup.Manager.Setup( pilot_element_data.b_id, null );
            }else{
                PilotDesignated.TACTree.Manager.Setup( pilot_element_data, equipping_unit, OnCloseTACTree, OnClickToShop);
            }
        };
    }

    /// <summary>
    /// Runs through ActionChangeScene, so the scene change may wait for an exit dialog. The ability
    /// detail and tree managers are cleared before returning to the Goods scene.
    /// </summary>
    public void OnClickToShop()
    {
        ActionChangeScene(() =>
        {
            PilotDesignated.AbilityDetail.Manager.Clear();
            PilotDesignated.TACTree.Manager.Clear();
            SceneManager.ReturnToScene(
                SceneManager.SceneList.Goods,
                SceneManager.Type.Object, true, 0.3f, true, true, false, true);
        });
    }

    /// <summary>
    /// Skipped entirely during a sealed tutorial quest. Otherwise it destroys the belongings list,
    /// clears the party window caller, destroys the 3D base, and aborts battle asset loading before
    /// the scene changes.
    /// </summary>
    private void ChangeScenePreFunc()
    {
        if (!Tutorial.TutorialSealedManager.IsSealedQuest())
        {
            if (BelongingsListManager.Instance != null)
            {
                GameObject.Destroy(BelongingsListManager.Instance.gameObject);
            }
            UserPartyWindowCaller.ClearInstance();
            if (UserPartyWindowModelController.Inst != null)
            {
                UserPartyWindowModelController.Inst.Destory3DBase();
            }

            BattleData.AssetManager.Abort();
        }
    }
    /// <summary>
    /// When a party window or a formation scene is open, the scene change runs inside the confirm
    /// callback of that screen's exit dialog. isItemsChange records whether any dialog took the
    /// callback; if none did, the change runs immediately. PvP formation is checked before multi
    /// formation, so at most one formation dialog opens.
    /// </summary>
    private void ActionChangeScene(System.Action funcReturnToScene)
    {
        bool isItemsChange = false;
        if (UserPartyWindowCaller.IsInstanceExist())
        {
                var inst = UserPartyWindowCaller.GetInstance(false, -1);
                if (inst != null)
                {
                    inst.OpenCardDetailExitDialog(() =>
                    {
                        ChangeScenePreFunc();

                        funcReturnToScene();
                    });
                    isItemsChange = true;
                }
        }

        if (SceneManager.IsExistScene(SceneManager.SceneList.PvpFormation))
        {
            var formation = PvpFormationMain.Instance;
            if (formation)
            {
                formation.OpenCardDetailExitDialog(() =>
                {
                    ChangeScenePreFunc();

                    funcReturnToScene();
                });
                isItemsChange = true;
            }
        }
        else if (SceneManager.IsExistScene(SceneManager.SceneList.MultiFormaion))
        {
            MultiFormationMain formation = MultiFormationMain.Instance;
            if (formation)
            {
                formation.OpenCardDetailExitDialog(() =>
                {
                    ChangeScenePreFunc();

                    funcReturnToScene();
                });
                isItemsChange = true;
            }
        }

        if (!isItemsChange)
        {
            ChangeScenePreFunc();

            funcReturnToScene();
        }
    }


    /// <summary>
	/// タクティカルツリー：バッジ表示を更新する
    /// </summary>
	private void RenewBadge(SSvCard cardData_, SSvInventoryPilotChip pilotChip_)
    {
        bool isBadge = false;
        // Both badges are cleared first, so they end up empty unless the rank check below passes.
        NotificationContext.SetBadgeTxt(m_badge_tac_tree, string.Empty);
        NotificationContext.SetBadgeTxt(m_badge_tab_pilot, string.Empty);

        // Rank 0 needs a non-null, designated card. Any higher rank checks whether the items for
        // rank + 1 are enough, even when cardData_ is null.
        if (pilotChip_.rank == 0)
        {
            if (cardData_ != null
                && PilotDesignated.DataUtil.IsDesignated(cardData_.bid))
            {
                isBadge = true;
            }
        }
        else
        {
            isBadge = PilotDesignated.DataUtil.IsEnoughNeedItem(PilotDesignated.DataUtil.GrowthType.PilotRank, pilotChip_.b_id, pilotChip_.rank + 1, false);
        }

        if (isBadge)
        {
            NotificationContext.SetBadgeTxt(m_badge_tac_tree, "!");
            NotificationContext.SetBadgeTxt(m_badge_tab_pilot, "!");
        }
    }

    /// <summary>
    /// タクティカルツリー：閉じた時
    /// </summary>
	private void OnCloseTACTree(SSvInventoryPilotChip pilot_element_data_, SSvCard equipping_unit_, SSvPilotChipDisp2 special_pilot_disp_)
    {
        // Redraws from the data the tree hands back, which may differ from what InitPanelPilot
        // received.
        m_dispTgtPilotUnit.InitDisp(pilot_element_data_, equipping_unit_);

        if (equipping_unit_ == null)
        {
            SetDispInfoSelectUnit();
        }
        else
        {
            if (pilot_element_data_.rank == 0)
            {
                SetDispInfoDesignated();
            }
            else
            {
                SetDispInfoPAbility(pilot_element_data_);
            }
        }

        RenewBadge(equipping_unit_, pilot_element_data_);

		if( tac_tree_update_action != null )
		{
			tac_tree_update_action( pilot_element_data_, equipping_unit_, special_pilot_disp_ );
		}

		// A reload is requested only when the tree returns special display data, and it passes the
		// equipped unit's uniq_id.
		if( special_pilot_disp_ != null && m_reload_action != null )
		{
			m_reload_action( equipping_unit_.uniq_id );
		}
	}

	/// <summary>
	/// タクティカルツリー：情報表示を「選択可能ユニット」にする
	/// </summary>
	private void SetDispInfoSelectUnit()
    {
        m_parentInfoSelectUnit.SetActive(true);
        m_parentInfoDesignated.SetActive(false);
        m_parentInfoPAbility.SetActive(false);
        // The "txt_Pability_tap" sibling is found by name under the blocks' parent; only
        // SetDispInfoPAbility shows it.
        m_parentInfoSelectUnit.transform.parent.Find("txt_Pability_tap").gameObject.SetActive( false );
    }

	/// <summary>
	/// タクティカルツリー：情報表示を「指定パイロット」にする
	/// </summary>
	private void SetDispInfoDesignated()
    {
        m_parentInfoSelectUnit.SetActive(false);
        m_parentInfoDesignated.SetActive(true);
        m_parentInfoPAbility.SetActive(false);
        m_parentInfoSelectUnit.transform.parent.Find("txt_Pability_tap").gameObject.SetActive( false );
    }

    /// <summary>
	/// タクティカルツリー：情報表示を「ポーンアビリティ」にする
	/// </summary>
	private void SetDispInfoPAbility(SSvInventoryPilotChip pilot_element_data)
    {
        m_parentInfoSelectUnit.SetActive(false);
        m_parentInfoDesignated.SetActive(false);
		m_parentInfoPAbility.SetActive(true);
		// The cost title hidden by InitDefaultParam is shown only in this block.
		m_obj_total_cost_title.SetActive(true);
        m_parentInfoSelectUnit.transform.parent.Find("txt_Pability_tap").gameObject.SetActive( true );

        //ポーンアビリティ表示
        m_dispPAbilitySlot.InitDisp( pilot_element_data, true, OnFinishedExecution );
    }

    /// <summary>
	/// タクティカルツリー：指定ポーン表示：実装完了時
    /// </summary>
	private void OnFinishedExecution(PilotDesignated.AbilityDetail.Manager.Type type_, int skillId_, bool isUseCP_, bool isDiscount_)
    {
        // Only AbilityLvUp acts here. It stores the request values, then asks the server to rank
        // up the skill on this chip's u_id, and the reply goes to OnFiniehdRequestAbilityLvUp.
        // AbilityGet, PPRankUp and any other type do nothing.
        switch (type_)
        {
            case PilotDesignated.AbilityDetail.Manager.Type.AbilityGet:
                break;
            case PilotDesignated.AbilityDetail.Manager.Type.AbilityLvUp:
                m_pAbilityRankUpMngr.skillId    = skillId_;
                m_pAbilityRankUpMngr.isUseCP    = isUseCP_;
                m_pAbilityRankUpMngr.isDiscount = isDiscount_;
                m_pAbilityRankUpMngr.connect.RequestGamePilotChipSkillRankUp(m_pilotElementData.u_id, m_pAbilityRankUpMngr.skillId, m_pAbilityRankUpMngr.isUseCP, m_pAbilityRankUpMngr.isDiscount, OnFiniehdRequestAbilityLvUp);
                break;
            case PilotDesignated.AbilityDetail.Manager.Type.PPRankUp:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// タクティカルツリー：指定ポーン表示：リクエスト：ポーンアビリティのランクアップ完了時
    /// </summary>
    private void OnFiniehdRequestAbilityLvUp(bool isSuccess_)
    {
        // On failure nothing changes locally and no animation plays.
        if (!isSuccess_)
        {
            return;
        }

        // 情報を更新
        SSvUserPilotChipSkill skillData = null;

        // Linear search of the chip's skills for the id stored when the request was sent. If no
        // skill matches, the method returns without updating anything.
        for (int i = 0; i < m_pilotElementData.skill.Length; ++i)
        {
            if (m_pilotElementData.skill[i].id == m_pAbilityRankUpMngr.skillId)
            {
                skillData = m_pilotElementData.skill[i];
                break;
            }
        }

        if (skillData == null)
        {
            return;
        }

        // The rank goes up before anything is consumed, so the consume calls use the new rank. For
        // example, going from rank 2 to 3 consumes the amount for rank 3.
        ++skillData.rank;

        // Only the item path receives the discount flag; the CP path does not take it.
        if (!m_pAbilityRankUpMngr.isUseCP)
        {
            PilotDesignated.DataUtil.ConsumeNeedItemLocalNum(PilotDesignated.DataUtil.GrowthType.PAbility, skillData.id, skillData.rank, m_pAbilityRankUpMngr.isDiscount);
        }
        else
        {
            PilotDesignated.DataUtil.ConsumeNeedCPLocalNum(PilotDesignated.DataUtil.GrowthType.PAbility, skillData.id, skillData.rank);
        }

        // 表示を更新
        m_dispPAbilitySlot.InitDisp(m_pilotElementData, true, OnFinishedExecution);

        // Refreshes the gold display on the my-page controller when one exists.
        if (SingletonBase< MyPageController>.Instance != null)
        {
            SingletonBase< MyPageController>.Instance.UpdateMyPageGoldDraw();
        }

        // 演出
        SeManager.PlaySE(SECommonDef.PLAYER_LEVEL_UP);
        // Looks up the slot for the skill at its new rank. The level-up animation plays only if
        // that slot is found.
        GameObject slotParentObj = m_dispPAbilitySlot.GetSlotParent(skillData.id, skillData.rank);

        if (slotParentObj != null)
        {
            PilotDesignated.PanelAnimation.Manager.Param param  = new PilotDesignated.PanelAnimation.Manager.Param();
            param.parent = slotParentObj.transform;
            m_pAbilityRankUpMngr.panelAnimManager.Play(PilotDesignated.PanelAnimation.Manager.Type.PAbilityLevelUp, param, OnFinishedPanelAnimPabilityLevelUp);
        }
    }

    /// <summary>
    /// タクティカルツリー：指定ポーン表示：ランクアップ演出完了時
    /// </summary>
    private void OnFinishedPanelAnimPabilityLevelUp()
    {

    }

    /// <summary>
	/// パネルその他の表示
	/// </summary>
	/// <param name="pilot_element_data"></param>
	/// <param name="pilot_element_base"></param>
	private void InitPanelOther(SSvInventoryPilotChip pilot_element_data, SSvPilotChipBaseData pilot_element_base, bool is_card_owner)
	{
		//Live2Dがある場合のみカットインアイコンを表示
		if( iconCutinAnimation != null )
		{
			// Shown only when the base data has a non-empty live2d value.
			iconCutinAnimation.gameObject.SetActive( !string.IsNullOrEmpty(pilot_element_base.live2d) );
		}

		//二つ名
		if( pilot_element_base.title_id != 0 )
		{
			// Left as "-" when title_id is 0.
			m_txt_chara_from_title.text = DataContext.GetTitleBaseData(pilot_element_base.title_id).title;
		}
		
		//ロックボタン
		if( is_card_owner )
		{
			// Only owners get an initialised lock button; for others it keeps its previous state.
			m_btn_lock.Init( CardLockController.LOCK_TYPE.PILOT_CHIP, pilot_element_data.u_id, pilot_element_data.is_lock);
		}
		
		//搭乗可能ユニット
		m_capable_unit_list = DataContext.GetPilotChipCapableUnits( pilot_element_base.pilot_chip_id );
		//エラー回避
		if( m_capable_unit_list == null )
		{
			m_capable_unit_list = new List<int>();
		}
		
		// Called for each recycled list item with the data index next. Indexes at or past Count
		// leave the item untouched. Each icon's button collider is disabled so that the icons do
		// not receive taps.
		m_scroll_capable_units.ReplaceDelegate = delegate(int prev, int next, GameObject go)
		{
			if( m_capable_unit_list != null )
			{
				IconBaseMixedUnit capable_unit_icon = go.GetComponent<IconBaseMixedUnit>();
				
				if( capable_unit_icon != null )
				{
					if( next < m_capable_unit_list.Count )
					{
							capable_unit_icon.Init( m_capable_unit_list[next] );

							if( capable_unit_icon.m_objIconBtn != null )
							{
								BoxCollider col = capable_unit_icon.m_objIconBtn.GetComponent<BoxCollider>();
								
								if( col != null )
								{
									col.enabled = false;
								}
							}
					}
				}
			}
			
		};

        m_scroll_capable_units.ClearItem();
        // Clearing first removes items from a previous chip before loading one item per capable
        // unit.
        m_scroll_capable_units.StartLoad( m_capable_unit_list.Count );
        // Arrows appear only with more than 3 units. val is 1/(Count+1); with 5 units it is 1/6 ≈
        // 0.167, so the left arrow shows when the scrollbar value is above 0.167 and the right
        // arrow shows when it is below 0.833. Both drag-finish hooks apply this rule, and the
        // initial state shows only the right arrow.
        if (m_capable_unit_list.Count > 3)
        {
            m_scr_coli.enabled = true;
            float val = 1.0f / ((float)m_capable_unit_list.Count + 1);
            m_scroll_capable_units.OnDragFinished = delegate()
            {
                m_objArrowL.SetActive(m_scroll_capable_units.ScrollBar.value > val);
                m_objArrowR.SetActive(m_scroll_capable_units.ScrollBar.value < 1.0f - val);
            };
            m_scroll_capable_units.ScrollBar.onDragFinished = delegate()
            {
                m_objArrowL.SetActive(m_scroll_capable_units.ScrollBar.value > val);
                m_objArrowR.SetActive(m_scroll_capable_units.ScrollBar.value < 1.0f - val);
            };
            m_objArrowL.SetActive(false);
            m_objArrowR.SetActive(true);
        }
        else
        {
            // With 3 or fewer units both arrows stay hidden and m_scr_coli is not touched.
            m_objArrowL.SetActive(false);
            m_objArrowR.SetActive(false);
        }
    }

    #region アクセサ

    /// <summary>
    /// タクティカルツリー：アップデート用のコールバックをセット
    /// </summary>
	public void SetTacTreeUpdateData(System.Action<SSvInventoryPilotChip, SSvCard, SSvPilotChipDisp2> action)
    {
        // Called later by OnCloseTACTree whenever the tree closes.
        tac_tree_update_action = action;
    }
    #endregion

    /// <summary>
	/// 表示するオブジェクトの切り替え処理
	/// </summary>
	private void DispObj()
	{
		m_parentPanelPilot.SetActive( false );
		m_parentPanelOther.SetActive( false );
		
		switch( CurrentTabType )
		{
			case TabType.Pilot:
				m_parentPanelPilot.SetActive( true );
				break;
			case TabType.Other:
				m_parentPanelOther.SetActive( true );
				break;
		}
	}

	/// <summary>
	/// Resets text, texture, the scroll list and its load callback, the unit list, both badges, the
	/// cost display and the ability slots, so no data from a previous chip remains visible.
	/// </summary>
	private void InitDefaultParam()
	{
		m_txt_pilot_element_name_pilot_element.text = "-";
		m_txt_name_capable_unit.text = "-";
		m_txt_leader_skill_detail.text = "-";
		m_txt_chara_from_title.text = "-";

		m_tex_pilot_element_rarity.mainTexture = null;

		m_scroll_capable_units.onLoadedItem = null;
		m_scroll_capable_units.ClearItem();
		m_capable_unit_list = null;

		NotificationContext.SetBadgeTxt(m_badge_tab_pilot, string.Empty);
		NotificationContext.SetBadgeTxt(m_badge_tac_tree, string.Empty);

		m_obj_total_cost_title.SetActive(false);
		m_txt_total_cost.text = string.Empty;
		m_dispPAbilitySlot.ClearDisp();
	}
}
