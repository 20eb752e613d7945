#define RECORD_ACTION_LOG

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#if RECORD_ACTION_LOG
using Heaven;
#endif

public class GashaMenuAnimationPlayer : SingletonBase<GashaMenuAnimationPlayer>
{
    public static GashaMenuAnimationPlayer m_instance = null;

    const string				m_groupName = "gasha_menu";

    [SerializeField] GameObject	m_obj_scr_color_changer;
    [SerializeField] GameObject m_obj_particle_burst;
    [SerializeField] List<GameObject>			m_obj_back					= new List<GameObject>();		//<< ガチャ背景オブジェクト
    [SerializeField] List<GameObject>			m_obj_effect				= new List<GameObject>();		//<< キャラ演出エフェクトの親
    [SerializeField] List<GameObject>			m_obj_eff_sphere			= new List<GameObject>();		//<< 背景の球体エフェクトの親
    [SerializeField] GashaRobotAdditiveAnimController m_robot_controller;
    [SerializeField] GashaResultStatusController	m_status_controller;
    [SerializeField] ObjectGroupTransformer		m_door_trans;					//<< 扉
    [SerializeField] Animation					m_anim_stage;					//<< Stage演出
    [SerializeField] Animation					m_anim_techring;				//<< techring
    [SerializeField] Animation					m_anim_get_new_card;			//<<NEWアニメ
	[SerializeField] Animation					m_anim_get_new_item;			//<<NEWアニメ (ITEM)
    [SerializeField] UIEventListener			m_btn_skip;						//<<スキップボタン
    [SerializeField] UIEventListener			m_coli_finish;

	[SerializeField] Animation m_combo_panel;
	[SerializeField] UILabel m_combo_number;
    [SerializeField] IconBaseMixedUnit m_single_unit_icon;
	[SerializeField] List<IconBaseMixedUnit> m_combo_unit_icon;
	[SerializeField] List<GameObject> m_combo_unit_new_effect;
	[SerializeField] List<GameObject> m_combo_unit_particle_effect;
	[SerializeField] List<GameObject> m_combo_unit_new_mark;
	[SerializeField] List<GameObject> m_combo_unit_new_pilot_chip_custom_mark;
	[SerializeField] UIEventListener m_combo_btn_end;
	[SerializeField] UIEventListener m_combo_btn_syn;
	[SerializeField] UIEventListener m_combo_btn_sell;

	[SerializeField] UISprite m_rarity_icon;

	[SerializeField] UITexture m_robotTex;

	[SerializeField] UITexture m_robotTexAdd;

	[SerializeField] Animation m_anim_robot;
	[SerializeField] Animation m_anim_robot_add;

	[System.NonSerialized] Animation m_anim_walk_stage;
	[System.NonSerialized] Animation m_anim_color_change;
	[System.NonSerialized] Animation m_anim_bg;

	System.Action m_unload_3d_banner;
	System.Action m_unload_3d_robot;
	System.Action m_on_anim_finish;
	System.Action<System.Action> m_on_limited_purchase;

	CardObtainModelController m_cardModelCtrl;

	GashaMenuAnimationBG m_objAnimBG;

    Procedure m_proc = new Procedure();
	Procedure m_door_proc = new Procedure();

	const string m_FR_OBJ_PATH = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaAnimation/Prefab/panel_gasha_anim_front.prefab";
	const string m_BG_OBJ_PATH = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaAnimation/Prefab/panel_gasha_stage_bg.prefab";
	const string m_MODEL_CTRL_PATH = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaAnimation/Prefab/gasha_model_ctrl.prefab";

	DataStruct.IDType m_charaMode;

	bool m_is_unload_done = true;

	bool m_IsAnimGashaNew = false;
	int m_rarity = 1;
    int m_max_rarity = 1;
    bool m_isSkipping = false;
	bool m_isStageIn = false;
	bool m_isComboPanelIn = false;

	bool m_is_combo_anim_playing = false;

    List<SSvGetCard> m_cards_obtain = new List<SSvGetCard>();

    bool m_isCharaDownloadFinished = false;
    int m_chara_showing = -1;
    bool m_quest_window_ok_pressed = false;
    bool m_is_card_sent_to_presentbox = false;
    bool m_is_anim_playing = false;
    bool m_isUnit = false;

	const int m_PILOT_ELEMENT_RARITY = -1;
    const int m_IDTYPE_ITEM = 24;

	List<SSvCard> sschipChangeTargetList = new List<SSvCard>();
	List<SSvCard> omegaSkillCardList = new List<SSvCard>();
	List<SSvCard> omegaSkillReinforceCardList = new List<SSvCard>();
	List<SSvCard> omegaSkillCardTmpList = new List<SSvCard>();

	public bool IsAnimPlaying { get { return m_is_anim_playing; } }

    void Start()
    {
    }

    void Update()
    {
        if (null != m_proc)
        {
            m_proc.Execute();
        }

		if (null != m_door_proc)
		{
			m_door_proc.Execute();
		}
    }

	protected override void OnSingletonAwake()
	{
	}

	protected override void OnSingletonDestroy()
	{
		m_proc.Func = null;
		m_door_proc.Func = null;

		StopCoroutine("CloseComboPanelAfterAnimEnd");

		if (null != m_objAnimBG)
		{
			DestroyImmediate(m_objAnimBG.gameObject);
		}

		Unload3DRobot();

		m_instance = null;
    }

	/// <summary>
	/// ガチャモードの入口dll上でのガチャ演出をInstantiateさせたもの
	/// </summary>
	public static void InitAnimPrefab()
	{
		if (null == m_instance)
		{
			UIManager.BeginGroup(m_groupName);

			GameObject obj_fr = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_FR_OBJ_PATH)) as GameObject;
			if (null != obj_fr)
			{
				m_instance = obj_fr.GetComponent<GashaMenuAnimationPlayer>();
				if (null != m_instance)
				{
					m_instance.m_unload_3d_robot = new System.Action(m_instance.Unload3DRobot);

					GameObject obj_bg = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_BG_OBJ_PATH)) as GameObject;
					if (null != obj_bg)
					{
						m_instance.m_objAnimBG = obj_bg.GetComponent<GashaMenuAnimationBG>();
						if (null != m_instance.m_objAnimBG)
						{
							m_instance.m_anim_walk_stage = m_instance.m_objAnimBG.m_anim_walk_stage;
							m_instance.m_anim_color_change = m_instance.m_objAnimBG.m_anim_color_change;
							m_instance.m_anim_bg = m_instance.m_objAnimBG.m_anim_bg;
						}
					}
				}
				else
				{
					Destroy(obj_fr);
				}
			}

			UIManager.EndGroup();
		}
	}

	//-------------------------------------------------------------
	
	/// <summary>
	/// アニメの条件設定
	/// </summary>
    public void SetAnimData(SSvGetCard[] cards, SSvPrize[] prizes, SSvPresentCard[] present_cards, System.Action unload_3d_banner, System.Action on_anim_finish, System.Action<System.Action> on_limited_purchase)
    {
		ClearAnimData();

		m_unload_3d_banner = unload_3d_banner;
		m_on_anim_finish = on_anim_finish;
		m_on_limited_purchase = on_limited_purchase;

		sschipChangeTargetList.Clear();
		
		omegaSkillCardList.Clear();
		omegaSkillReinforceCardList.Clear();

		if (null != cards || null != present_cards)
        {
            m_cards_obtain = new List<SSvGetCard>();

			List<SSvGetCard> temp_cards = new List<SSvGetCard>();
			if (null != cards)
			{
				temp_cards.AddRange(cards);
			}

			List<SSvPresentCard> temp_present_cards = new List<SSvPresentCard>();
			if (null != present_cards)
			{
				temp_present_cards.AddRange(present_cards);
			}

			foreach (SSvPrize prize in prizes)
			{
				var card = temp_cards.Find(t => t.bid == prize.p_id);
				if (card != null)
				{
					temp_cards.Remove(card);

					if (card.GetIDType() == DataStruct.IDType.Unit)
					{
						SSvUnitBaseData baseData = DataContext.GetUnitBaseData(card.bid);
						if (0 < baseData.ss)
						{
							bool isSSChipExisistent = false;

							if (!isSSChipExisistent)
							{
								if (UserInfo.Inst.CardList.Exists(a => a.bid == card.bid && 4 <= a.limit))
								{
									sschipChangeTargetList.Add(new SSvCard() { bid = card.bid, uniq_id = card.uid, type = card.type, lv = 1 });
									isSSChipExisistent = true;
								}
							}

							// ファミリーベース持ちでファミリーキャラ持ち
							if (!isSSChipExisistent && baseData.sell_group_id > 0)
							{
								List<SSvCard> listSell = UserInfo.Inst.CardList.FindAll((a) => {
									if (a.type != 0) { return false; }
									// ファミリーベースチェック
									SSvUnitBaseData data = DataContext.GetUnitBaseData(a.bid);
									return data.sell_group_id == baseData.sell_group_id && 4 <= a.limit;
								});

								// すでにファミリーキャラ持ち
								if (listSell != null && listSell.Count > 0)
								{
									sschipChangeTargetList.Add(new SSvCard() { bid = card.bid, uniq_id = card.uid, type = card.type, lv = 1 });
								}
							}
						}

						// 専用機でオメガスキルを持っている
						if (0 < baseData.skl_f_omega)
						{
							// 引いたオメガスキル持ちが新規
							if (card.is_new != 0)
							{
								omegaSkillCardList.Add(new SSvCard() { bid = card.bid, uniq_id = card.uid, type = card.type, lv = 1 });
								omegaSkillCardTmpList.Add(new SSvCard() { bid = card.bid, uniq_id = card.uid, type = card.type, lv = 1 });
							}

							bool isExistOmegaUnit = UserInfo.Inst.CardList.Exists(a => a.bid == card.bid && a.skl_omega == 0);

							if (isExistOmegaUnit || omegaSkillCardTmpList.Exists(a => a.bid == card.bid))
							{
								omegaSkillReinforceCardList.Add(new SSvCard() { bid = card.bid, uniq_id = card.uid, type = card.type, lv = 1 });
							}
						}
					}

		            if (m_cards_obtain.Count >= m_combo_unit_icon.Count)
					{
						break;
					}
                    else if (card.bid > 0)
		            {
        				if ( IsNewInThisGroup(card.bid) )
        				{
		             		 card.is_new = 0;	    // NEWアイコン描画の防止
        			    }

	                    m_cards_obtain.Add(card);

	                    m_isUnit = true;
		            }
                }
				else
				{
					var p_card = temp_present_cards.Find(t => t.id == prize.p_id);
					if (p_card != null)
					{
						if (p_card.id > 0)
						{
							temp_present_cards.Remove(p_card);
	
							SSvGetCard get_card = new SSvGetCard();
							get_card.bid = p_card.id;
							get_card.type = p_card.type;
							
							if (IsNewInThisGroup(p_card.id))
							{
								get_card.is_new = 0;
							}
							else
							{
								get_card.is_new = p_card.is_new;
							}
							get_card.uid = -1;
							
							m_cards_obtain.Add(get_card);
							
							m_isUnit = true;
							m_is_card_sent_to_presentbox = true;
						}
					}
					else if (prize.p_type == 6)
					{
						SSvGetCard get_card = new SSvGetCard();
                        get_card.bid = prize.p_id;
                        get_card.type = m_IDTYPE_ITEM;
                        get_card.is_new = 0;
                        get_card.uid = prize.p_num;   // レベル代入
						m_cards_obtain.Add(get_card);

						m_is_card_sent_to_presentbox = true;
					}
				}
			}

            DataStruct.IDType id_type = DataStruct.IDType.Unknown;
            foreach (SSvGetCard card in m_cards_obtain)
            {
                if (null != card)
                {
                    id_type = card.GetIDType();
                    if (id_type == DataStruct.IDType.Unit)
                    {
                        SSvUnitBaseData unit_base_data = DataContext.GetUnitBaseData(card.bid);
                        if (m_max_rarity < unit_base_data.rarity)
                        {
                            m_max_rarity = unit_base_data.rarity;
                        }
                    }
                    else if (id_type == DataStruct.IDType.Captain)
                    {
                        SSvCaptainBaseData caption_base_data = DataContext.GetCaptainBaseData(card.bid);
                        if (m_max_rarity < caption_base_data.rarity)
                        {
                            m_max_rarity = caption_base_data.rarity;
                        }
                    }
                    else if (id_type == DataStruct.IDType.Support)
                    {
                        SSvSupportBaseData support_base_data = DataContext.GetSupportBaseData(card.bid);
                        if (m_max_rarity < support_base_data.rarity)
                        {
                            m_max_rarity = support_base_data.rarity;
                        }
                    }
					else if (id_type == DataStruct.IDType.Reinforce)
					{
						SSvReinforceCardBaseData reinforce_base_data = DataContext.GetReinforceCardBaseData(card.bid);
						if (m_max_rarity < reinforce_base_data.rarity)
						{
							m_max_rarity = reinforce_base_data.rarity;
						}
					}
                    else if (id_type == DataStruct.IDType.PilotElement)
                    {
                        m_max_rarity = m_PILOT_ELEMENT_RARITY;
                    }
                }
            }

			m_robot_controller.SetShowBtnNext(1 < m_cards_obtain.Count);

            // 演出後に取得キャラ達をダウンロードする
            if (null != m_cardModelCtrl)
            {
                Destroy(m_cardModelCtrl.gameObject);
            }

            List<int> icon_ids = new List<int>();
            DataStruct.IDType idType = DataStruct.IDType.Unknown;
            foreach (SSvGetCard unit in m_cards_obtain)
            {
                idType = unit.GetIDType();
                if (idType == DataStruct.IDType.Unit ||
                    idType == DataStruct.IDType.Captain)
                {
                    icon_ids.Add(unit.bid);
                }
            }

            if (0 < icon_ids.Count)
            {
                m_cardModelCtrl = ((GameObject)GameObject.Instantiate(ResourceLoader.Load(m_MODEL_CTRL_PATH))).GetComponent<CardObtainModelController>();

                CharaDownloader.DownLoad(icon_ids.ToArray(), () => { m_isCharaDownloadFinished = true; }, null);
            }
            else
            {
                m_cardModelCtrl = null;
                m_isCharaDownloadFinished = true;
            }

			SeManager.PlaySE(SECommonDef.GASHA_DIRECTION_1_DOOR);

            m_proc.Func = new System.Action(WaitStartCommand);
        }
    }

	/// <summary>
	/// アニメの条件設定破棄
	/// </summary>
    public void ClearAnimData()
    {
		if (null != m_proc)
        {
            m_proc.Func = null;
        }

        Unload3DRobot();

		m_status_controller.gameObject.SetActive(false);

		m_single_unit_icon.Init(-1, -1, 0, 0, 0, false, null, false, false, 0, false);

		m_unload_3d_banner = null;
		m_on_anim_finish = null;
		m_on_limited_purchase = null;

		m_isSkipping = false;
		m_robot_controller.ClearRobot();
		m_max_rarity = 1;
		m_chara_showing = 0;

		m_is_anim_playing = false;
		m_IsAnimGashaNew = false;
		m_is_card_sent_to_presentbox = false;
		m_isComboPanelIn = false;
        m_isStageIn = false;
		m_isCharaDownloadFinished = false;

		m_combo_btn_syn.onClick = null;
		m_combo_btn_sell.onClick = null;
		m_combo_btn_end.gameObject.SetActive(false);
		m_combo_btn_syn.gameObject.SetActive(false);
		m_combo_btn_sell.gameObject.SetActive(false);

		SetComboCardTouchable(false);
		m_robot_controller.SetShowBtnNext(false);
		m_robotTex.gameObject.SetActive(false);
		m_robotTexAdd.gameObject.SetActive(false);

		SetComboIconTouchable(false);
		m_coli_finish.gameObject.SetActive(false);
		m_obj_particle_burst.SetActive(false);
		SetDrawEffectActive(false);

		m_obj_scr_color_changer.SetActive(false);

		if (m_anim_get_new_card != null) 
		{
			if (m_anim_get_new_card.isPlaying)
			{
				m_anim_get_new_card.Stop();
			}
			m_anim_get_new_card.gameObject.SetActive(false);
		}

		if (m_anim_get_new_item != null)
		{
			if (m_anim_get_new_item.isPlaying)
			{
				m_anim_get_new_item.Stop();
			}
			m_anim_get_new_item.gameObject.SetActive(false);
		}

		sschipChangeTargetList.Clear();
    }

	//-------------------------------------------------------------
	
	/// <summary>
	/// スキップボタン用コールバック
	/// </summary>
    public void OnClickBtnSkip_cb(GameObject btn)
    {
        m_btn_skip.GetComponent<NGUIWidgetSwitch>().SetActive(false);
        m_btn_skip.gameObject.SetActive( false );
        SeManager.StopSE(SECommonDef.GASHA_DIRECTION_1_GATTAI);
        if (1 < m_cards_obtain.Count)
        {
            m_anim_color_change.Stop();
            m_anim_color_change.gameObject.SetActive(false);
            SetDrawEffectActive( false );
        }
        else
        {
            m_anim_color_change.Stop();
            m_anim_color_change.gameObject.SetActive(false);
            SetDrawEffectActive(false);
        }

        m_isSkipping = true;
    }

	public void StartAnimPlay()
	{
		m_is_anim_playing = true;
	}

	public void EndAnimPlay()
    {
		if (null != m_on_anim_finish)
		{
			m_on_anim_finish();
		}

		ClearAnimData();
    }

	public void OpenDoor(System.Action on_finish=null)
	{
		m_door_trans.TransformAllToDefault_cb(true);

		m_door_proc.Func = () => 
		{
			if (!m_door_trans.IsAnyObjMoving_cb())
			{
				m_door_proc.Func = null;
				if (null != on_finish)
				{
					on_finish();
				}
			}
		};
	}

	/// <summary>
	/// 3Dロボット破棄用
	/// </summary>
	void Unload3DRobot()
	{
		if (!m_is_unload_done)
		{
			CharaDownloader.UnLoad(true);
            m_is_unload_done = true;
        }

		if (null != m_cardModelCtrl)
        {
            Destroy(m_cardModelCtrl.gameObject);
        }
	}

	public void ChangeScene(SceneManager.SceneList to_scene)
	{
		if (null != m_unload_3d_banner)
		{
			m_unload_3d_banner();
		}

		ClearAnimData();

		if (null != m_objAnimBG)
		{
			DestroyImmediate(m_objAnimBG.gameObject);
		}

		SceneManager.ReturnToScene(to_scene, SceneManager.Type.Object, true);
	}

	bool IsNewInThisGroup( int bid )
	{
        if (null != m_cards_obtain)
        {
		    foreach (SSvGetCard card in m_cards_obtain)
		    {
                if (null != card && card.bid == bid && 1 == card.is_new)
                {
			        return true;
                }
		    }
        }

		return false;
	}

	bool IsNewPlilotChipSkinInThisGroup( int bid )
	{
        if (null != m_cards_obtain)
        {
			foreach (SSvGetCard card in m_cards_obtain)
			{
                if (null != card && card.bid == bid && 1 == card.is_new_ps)
                {
					return true;
                }
			}
        }
		return false;
	}

	public void SetFrontObjectActive(bool is_front_active)
	{
		if (is_front_active)
		{
			SetDrawEffectActive(false);
		}

		for (int ii = 0; ii < m_obj_back.Count; ++ii)
		{
			m_obj_back[ii].SetActive(!is_front_active);
		}
	}

	void SetDrawEffectActive(bool is_active)
	{
		for (int ii = 0; ii < m_obj_effect.Count; ++ii)
		{
			m_obj_effect[ii].SetActive(is_active);
		}
	}

	void SetDrawEffSphereActive(bool is_active)
	{
		for (int ii = 0; ii < m_obj_eff_sphere.Count; ++ii)
		{
			m_obj_eff_sphere[ii].SetActive(is_active);
		}
	}

	void DrawRarityIcon()
	{
		switch (m_rarity)
		{
			case 1:
				m_rarity_icon.spriteName = "panel_gachaget_font_rank_c";
				break;
			case 2:
				m_rarity_icon.spriteName = "panel_gachaget_font_rank_uc";
				break;
			case 3:
				m_rarity_icon.spriteName = "panel_gachaget_font_rank_r";
				break;
			case 4:
				m_rarity_icon.spriteName = "panel_gachaget_font_rank_sr";
				break;
			case 5:
			case 6:
				m_rarity_icon.spriteName = "panel_gachaget_font_rank_ssr";
				break;
            case 7:
                m_rarity_icon.spriteName = "panel_gachaget_font_rank_r_p";
                break;
            case 8:
                m_rarity_icon.spriteName = "panel_gachaget_font_rank_r_pp";
                break;
            case 9:
                m_rarity_icon.spriteName = "panel_gachaget_font_rank_sr_p";
                break;
            case 10:
                m_rarity_icon.spriteName = "panel_gachaget_font_rank_sr_pp";
                break;
            case m_PILOT_ELEMENT_RARITY:
                m_rarity_icon.spriteName = "panel_gachaget_font_rank_pilot_element";
                break;
        }
	}

	void SetComboIconTouchable(bool is_touchable)
	{
		foreach (IconBaseMixedUnit icon in m_combo_unit_icon)
		{
			icon.m_objIconBtn.GetComponent<BoxCollider>().enabled = is_touchable;
		}
	}


	/// <summary>
	/// menuメイン側にて、アニメーション中に戻るボタンが押された場合にの分岐処理
	/// </summary>
	public void OnBackBtnPressedWhenPlayingAnimation()
	{
		// 枚数分のロボット演出を行っている場合
		if (m_proc.Func == WaitRobotAnimEnd)
		{
			// combo時のクリック判定オブジェクトのコールバック内で 演出ブランチへ分岐する処理を行っているので、
			// クリックされたことにして、コールバック内でbranch処理を行わせる

			// 複数枚
            if (1 < m_cards_obtain.Count)
            {
				if (null != m_coli_finish)
				{
					m_coli_finish.onClick(null);
				}
            }
			else	// 1枚
			{
			}
		}
		else	// ロボット演出ではない場合（単体時でこれは起こり得ない）
		{
			// 複数枚での戻るボタンは、状況によってメニューの一部タップ待受を兼ねているためこの状態になる
			if (1 < m_cards_obtain.Count)
			{
				if (null != m_combo_btn_end && m_combo_btn_end.gameObject.activeSelf)
				{
					OnClickReturn_cb(null);
				}
			}
			else	// 1枚
			{
			}
		}
	}

	//-------------------------------------------------------------

	//-------------------------------------------------------------
	
	/// <summary>
	/// 開始の合図を待つ
	/// </summary>
	void WaitStartCommand()
	{
		if (m_is_anim_playing)
		{
			m_anim_walk_stage.Play("gasha_stage_in");
			m_isStageIn = true;
			
			m_isSkipping = false;
			m_btn_skip.onClick = OnClickBtnSkip_cb;
			m_btn_skip.GetComponent<NGUIWidgetSwitch>().SetActive(true);
            m_btn_skip.gameObject.SetActive( true );
			m_anim_bg.Play("gasha_bg");
			
	        m_proc.Func = new System.Action( WaitStageIn );
		}
	}
	
    //------------
    void WaitStageIn()
    {
        if( false == m_anim_walk_stage.isPlaying )
        {
            StartGashaAnimation();
        }
    }
	
	//-------------------------------------------------------------
	
	
	//-------------------------------------------------------------
	
	void StartGashaAnimation()
	{
	    SSvGetCard getCard = m_cards_obtain[m_chara_showing];
		m_charaMode = getCard.GetIDType();
		
		if( DataStruct.IDType.Unit == m_charaMode )
		{
			SSvUnitBaseData unit = DataContext.GetUnitBaseData(getCard.bid);
            m_rarity = unit.rarity;
        }
        else if( DataStruct.IDType.Captain == m_charaMode )
        {
            SSvCaptainBaseData captain = DataContext.GetCaptainBaseData(getCard.bid);
            m_rarity = captain.rarity;
        }
        else if( DataStruct.IDType.Support == m_charaMode )
        {
            SSvSupportBaseData support = DataContext.GetSupportBaseData(getCard.bid);
            m_rarity = support.rarity;
        }
		else if( DataStruct.IDType.Reinforce == m_charaMode )
		{
            SSvReinforceCardBaseData skl = DataContext.GetReinforceCardBaseData(getCard.bid);
            m_rarity = skl.rarity;
		}
		else if( DataStruct.IDType.PilotElement == m_charaMode )
		{
			m_rarity = m_PILOT_ELEMENT_RARITY;
		}
		
		// レアリティごと（もっとも高いレアリティに属する）の色替え演出
		string chenge_color_anim_01 = string.Empty;
		string chenge_color_anim_02 = string.Empty;
		
		switch( m_max_rarity )
		{
		case 5:
        case 6:
			chenge_color_anim_01 = "gasha_color_change_03";
			chenge_color_anim_02 = "gasha_color_change_bg_03";
			break;
		case 4:
        case m_PILOT_ELEMENT_RARITY:
			chenge_color_anim_01 = "gasha_color_change_02";
			chenge_color_anim_02 = "gasha_color_change_bg_02";
			break;
		default:
			chenge_color_anim_01 = "gasha_color_change_01";
			chenge_color_anim_02 = "gasha_color_change_bg_01";
			break;
		}

		m_anim_stage.Play(chenge_color_anim_01);

		m_anim_color_change.gameObject.SetActive(true);
		m_anim_color_change.Play(chenge_color_anim_02);
		
		if( false == m_isSkipping )
		{
			SetDrawEffectActive( true );
		}
		m_anim_techring.Play("gasha_techring_in");
		
		m_proc.Func = new System.Action( WaitGashaAnimation );
	}
	
	void WaitGashaAnimation()
	{
		if( false == m_anim_stage.isPlaying || true == m_isSkipping )
		{
		    //stage_outさせるとき上書き防止
			m_anim_stage.Stop();
			m_anim_color_change.Stop();
			m_anim_color_change.gameObject.SetActive(false);

			m_anim_techring.Stop();
			
			m_proc.Func = new System.Action( WaitDownloadFinished );
		}
	}

	void WaitDownloadFinished()
	{
		if (m_isCharaDownloadFinished)
		{
            if (1 < m_cards_obtain.Count)
            {
                PlayComboGashaMode();
            }
            else
            {
				PlaySingleGashaMode();
            }
        }
	}

	//-------------
	// 単体ガチャ
	void PlaySingleGashaMode()
	{
		SSvGetCard getCard = m_cards_obtain[m_chara_showing];
        SSvGetCard card = m_cards_obtain[m_chara_showing];

		m_IsAnimGashaNew = (1 == getCard.is_new) ? true : false;

        bool isMovie = false;
        if (0 == card.type)
        {
            SSvUnitBaseData baseData = DataContext.GetUnitBaseData(card.bid);
            if (baseData.movie != string.Empty && m_IsAnimGashaNew == true && baseData.rarity == 5)
            {
                m_anim_stage.PlayQueued("gasha_get_movie");
                isMovie = true;

            }
        }

        if (isMovie == false)
			m_anim_stage.PlayQueued("gasha_get");

        // techringの外側への移動は、どの演出パターンにおいてもおこなわれる処理のため
        m_anim_techring.PlayQueued("gasha_techring_out");

        // DataTableからキャラデータ抽出
        m_charaMode = getCard.GetIDType();

        // 今回ガチャで発生するNEWかNEW時封印された演出を発生させるかの判断を行う
        // (キャラ共有時の取得演出があり、すでに送り封印された属性の場合、NEWの演出は起こさない)
        m_robot_controller.IsNew = m_is_card_sent_to_presentbox ? false : m_IsAnimGashaNew;

		m_robot_controller.SetUnitID( getCard.bid );

		if (isMovie)
		{
			SSvUnitBaseData baseData = DataContext.GetUnitBaseData(card.bid);
			SimpleMovieManager.Play(baseData.movie + ".bcm", OnFinishedMovie);
			m_proc.Func = new System.Action(WaitMovie);
		}
		else
		{
			PlayCardObtainAnim();
		}
	}

	void PlayCardObtainAnim()
	{
		SetDrawEffSphereActive(false);

		m_robotTex.width = 1136; // 縮小する前と同じ大きさに設定し直す
		m_robotTexAdd.width = 1136;
		m_robotTex.height = 640;
		m_robotTexAdd.height = 640;

        SSvGetCard card = m_cards_obtain[m_chara_showing];

		// 追加パイロットチップスキン演出を行う場合キャラクターに被らないように前面に描画する
		m_robot_controller.ActivePilotChipSkinNewMark(false);
		
		// キャラごとのステータス更新
		if (DataStruct.IDType.Unit == m_charaMode)
		{
			SSvUnitBaseData baseData = DataContext.GetUnitBaseData(card.bid);

			m_status_controller.InitParam(baseData.m_name, baseData.p_name, baseData.w_name, baseData.hp_s, baseData.atk_s, baseData.def_s, baseData.agi_s, baseData.IsSpecificAbility(StructDefExtentions.SpecificAbilityType.ALL));

			m_cardModelCtrl.InstanceUnit(baseData, m_robotTex);
	        m_is_unload_done = false;

			m_rarity = baseData.rarity;
			if (0 < baseData.img_p.Length)
			{
				TextureLoader.SetBasename(m_robot_controller.m_tex_pilot, TextureUtil.Path.PILOT_M, baseData.img_p, () =>
				{
					m_robot_controller.m_tex_pilot.MakePixelPerfect();
					m_robot_controller.m_tex_pilot.transform.localScale = Vector2.one * 1.07f;
					m_robot_controller.m_tex_pilot.transform.localPosition = Vector3.zero;

					// 追加パイロットチップスキン演出　New検査
					m_robot_controller.ActivePilotChipSkinNewMark(IsNewPlilotChipSkinInThisGroup(card.bid)); 
				}, false);
			}
		}
		else if (DataStruct.IDType.Captain == m_charaMode)
		{
			SSvCaptainBaseData baseData = DataContext.GetCaptainBaseData(card.bid);

			m_status_controller.InitParam(baseData.ship_name, baseData.cap_name, string.Empty, baseData.hp, 0, 0, 0, false);
			m_cardModelCtrl.InstanceShip(baseData, m_robotTex);
	        m_is_unload_done = false;

			m_rarity = baseData.rarity;

			if (0 < baseData.img_c.Length)
			{
				TextureLoader.SetBasename(m_robot_controller.m_tex_pilot, TextureUtil.Path.CAPTAIN_V, baseData.img_c, () =>
				{
					m_robot_controller.m_tex_pilot.MakePixelPerfect();
					m_robot_controller.m_tex_pilot.transform.localScale = Vector2.one * 1.07f;
					m_robot_controller.m_tex_pilot.transform.localPosition = Vector3.zero;

					// 追加パイロットチップスキン演出　New判定
					m_robot_controller.ActivePilotChipSkinNewMark(IsNewPlilotChipSkinInThisGroup(card.bid)); 
				}, false);
			}
		}
		else if (DataStruct.IDType.Support == m_charaMode)
		{
			SSvSupportBaseData baseData = DataContext.GetSupportBaseData(card.bid);
			
			// サポート枠は該当せず（表示なし）
			m_status_controller.InitParam(baseData.name, string.Empty, string.Empty, -1, -1, -1, -1, false);

	        m_rarity = baseData.rarity;
	        // サポートアイコンは枠が考慮されているので、アイコンとしての正方形ではなく　180,300 にinset
	        m_robotTex.SetRect(-128f, 49f, 256, 256);
			m_robotTexAdd.SetRect(-128f, 49f, 256, 256);
	        TextureLoader.SetID(m_robotTex, TextureUtil.Path.SUPPORT_ICON, card.bid, ()=>{ m_robotTex.gameObject.SetActive( true ); }, false );
			TextureLoader.SetID(m_robotTexAdd, TextureUtil.Path.SUPPORT_ICON, card.bid, () => { m_robotTexAdd.gameObject.SetActive(true); }, false);
		}
		else if( DataStruct.IDType.Reinforce == m_charaMode )
		{
			SSvReinforceCardBaseData baseData = DataContext.GetReinforceCardBaseData(card.bid);
			
			m_status_controller.InitParam( baseData.name, string.Empty, string.Empty, -1, -1, -1, -1, false );

			m_rarity = baseData.rarity;
			// サポートアイコンは枠が考慮されているので、アイコンとしての正方形ではなく　180,300 にinset
			m_robotTex.SetRect(-128f, 49f, 256, 256);
			m_robotTexAdd.SetRect(-128f, 49f, 256, 256);
			TextureLoader.SetID(m_robotTex, TextureUtil.Path.REINFORCE_ICON, card.bid, ()=>{ m_robotTex.gameObject.SetActive( true ); }, false );
			TextureLoader.SetID(m_robotTexAdd, TextureUtil.Path.REINFORCE_ICON, card.bid, ()=>{ m_robotTexAdd.gameObject.SetActive( true ); }, false );
		}
		else if( DataStruct.IDType.PilotElement == m_charaMode )
		{
			SSvPilotChipBaseData baseData = DataContext.GetPilotChipBaseData( card.bid, true );
			
			// サポート枠は該当せず（表示なし）
			m_status_controller.InitParam( baseData.pilot_chip_name, string.Empty, string.Empty, -1, -1, -1, -1, false );

			m_rarity = m_PILOT_ELEMENT_RARITY;
			// サポートアイコンは枠が考慮されているので、アイコンとしての正方形ではなく　180,300 にinset
			m_robotTex.SetRect(-128f, 49f, 256, 256);
			m_robotTexAdd.SetRect(-128f, 49f, 256, 256);
			TextureLoader.SetID(m_robotTex, TextureUtil.Path.PILOT_ELEMENT_ICON, card.bid, ()=>{ m_robotTex.gameObject.SetActive( true ); }, false );
			TextureLoader.SetID(m_robotTexAdd, TextureUtil.Path.PILOT_ELEMENT_ICON, card.bid, ()=>{ m_robotTexAdd.gameObject.SetActive( true ); }, false );
		}
        else if (DataStruct.IDType.Item == m_charaMode)
        {
            SSvItemBaseData item;

            item = DataContext.GetItemBaseData(card.bid, true);
            if (item == null)
            {
                OnClickReturn_cb(null);
                return;
            }

            m_status_controller.InitParam(item.name, string.Empty, string.Empty, -1, -1, -1, -1, false);
            m_proc.Func = new System.Action(WaitGashaAnimationItem);

            m_anim_get_new_item.gameObject.SetActive(true);
            m_anim_get_new_item.Play("gasha_new");
            return;
        }
        
		DrawRarityIcon();

        // 逐次再生
		m_robot_controller.PlayAnim();
		m_proc.Func = new System.Action(WaitGashaAnimationPart2);
	}
	
	//-------------------------------------------
	// 複数体ガチャ
	void PlayComboGashaMode()
	{
		// ハイライト風のキャラ設置演出
        m_anim_stage.PlayQueued("gasha_get");

		// techringの外側への移動は、どの演出パターンにおいてもおこなわれる処理のため
        m_anim_techring.PlayQueued("gasha_techring_out");

        m_proc.Func = new System.Action( InitComboMode );
	}
	
	/// <summary>
	/// コンボ結果パネルに表示されるキャラクターアイコンのタッチ判定設定
	/// </summary>
	void SetComboCardTouchable(bool is_touchable)
	{
		if (null != m_combo_unit_icon)
		{
			BoxCollider col = null;

			for (int ii = 0; ii < m_combo_unit_icon.Count; ++ii)
			{
				col = null;
				if (null != m_combo_unit_icon[ii])
				{
					if (null != m_combo_unit_icon[ii].m_objIconBtn)
					{
						col = m_combo_unit_icon[ii].m_objIconBtn.GetComponent<BoxCollider>();
						if (null != col)
						{
							col.enabled = is_touchable;
						}
					}
				}
			}
		}
	}

	//---------
	
	/// <summary>
    /// Gachaページ演出が出る前にページ上にキャラクター表示を行う準備
    /// ガチャしていないキャラでも行わせてしまう（非表示になっているだけ）ので、ガチャ結果サボりの処理は行っていない
	/// </summary>
	void InitComboMode()
	{
        if (false == m_anim_stage.isPlaying)
        {
			m_combo_number.text = m_cards_obtain.Count.ToString();

			for (int ii = 0; ii < m_cards_obtain.Count; ++ii)
			{
				SSvGetCard card = m_cards_obtain[ii];
				bool is_item = card.type == m_IDTYPE_ITEM;

				m_combo_unit_icon[ii].Init(card.bid, -1, 0, 0, 0, false, null, true, is_item, (int)card.uid, false);

				m_combo_unit_icon[ii].EventListener.onClick = ( GameObject btn ) =>
				{
    				if (is_item)
    				{
						SeManager.PlaySE(SECommonDef.WINDOW_OPEN);
        			    ChooseItemDetailWin.OpenItemWin(	card.bid, (int)card.uid, Localization.Get("ITEM_WIN_BUTTON"), 	
								        new System.Action(() => 
                                { 
									CommonDialog.ClosePeekDialog(false);
                                }), 
                                null, 
                                false	);
        			}
        			else
        			{
						CardDetailManager.ShowCardDefaultDetail(card.type, card.bid, null, null);
        			}
				};

				m_combo_unit_icon[ii].gameObject.SetActive(false);
			}

			// NEWの表示は最後に一括処理
			for (int ii = 0; ii < m_cards_obtain.Count; ++ii)
			{
				if (ii < m_combo_unit_new_mark.Count)
                {
            		m_combo_unit_new_mark[ii].SetActive( IsNewInThisGroup( m_cards_obtain[ii].bid ) );
                }
                else
                {
                    // 14連以上引いてしまったとき、アイコンが無くてもリストに無くても問題のない処理
                }
				    
				if (ii < m_combo_unit_new_pilot_chip_custom_mark.Count)
				{
					m_combo_unit_new_pilot_chip_custom_mark[ii].SetActive(IsNewPlilotChipSkinInThisGroup(m_cards_obtain[ii].bid));
				}
				else
				{
					// 14連以上引いてしまったとき、アイコンが無くてもリストに無くても問題のない処理
				}
            }

			m_proc.Func = new System.Action( NewCardJudgement );
		}
	}

	/// <summary>
	/// 複数ガチャ取得時の結果形式演出にて、NEW演出とNEW無し演出の発生箇所分岐
	/// </summary>
	void NewCardJudgement()
	{
	    if (m_is_combo_anim_playing)
	    {
	        return;
	    }

		// スキップされた場合?
		if (m_isSkipping)
		{
			if (m_anim_stage.isPlaying)
			{
				// 結果アイコン演出の途中にスキップ条件を検査しているため、Stopする必要がある
				m_anim_stage.Stop();
			}

			if (m_anim_techring.isPlaying)
			{
				// 結果アイコン演出の途中にスキップ条件を検査しているため、Stopする必要がある
				m_anim_techring.Stop();	
			}
		}

		// 配列の範囲内
		if (m_chara_showing < m_cards_obtain.Count)
		{
    		SSvGetCard getCard = m_cards_obtain[m_chara_showing];
       

			if (false == m_combo_unit_icon[m_chara_showing].gameObject.activeSelf)	// ==非表示 初めのパネルと通り抜けインスタンス時
			{
				m_IsAnimGashaNew = (1 == getCard.is_new) ? true : false; 

				m_robot_controller.IsNew = m_is_card_sent_to_presentbox ? false : m_IsAnimGashaNew;

				m_charaMode = getCard.GetIDType();
				m_robot_controller.SetUnitID(getCard.bid);

				if (m_IsAnimGashaNew)
				{
					if (m_isSkipping && 1 < m_cards_obtain.Count)
					{
						m_proc.Func = new System.Action(PlayIconAnim);
						m_is_combo_anim_playing = false;
					}
					else
					{
						m_proc.Func = new System.Action(PlayRobotAnim);
						m_is_combo_anim_playing = true;
					}
				}
				else
				{
					if (m_combo_panel.gameObject.activeSelf)
					{
						m_proc.Func = new System.Action(PlayIconAnim);
					}
					else
					{
						m_proc.Func = new System.Action(PlayStageIn);
					}
				}
			}
			else
			{
				if (false == m_is_combo_anim_playing)
				{
					++m_chara_showing;
				}
			}
		}
		else	// 結果アイコン終端
		{
			m_btn_skip.GetComponent<NGUIWidgetSwitch>().SetActive(false);
			m_btn_skip.gameObject.SetActive(false);
			m_btn_skip.onClick = null;

			System.Action func_tapwait = 
			() =>
			{
				m_combo_btn_end.onClick = OnClickReturn_cb;
				m_combo_btn_end.gameObject.SetActive(true);

				SetComboCardTouchable(true);

				if (m_isUnit)
				{
					m_combo_btn_syn.gameObject.SetActive(true);

					m_combo_btn_syn.onClick =
						( GameObject btn ) =>
						{
							if (null != m_unload_3d_banner)
							{
								m_unload_3d_banner();
							}

							if (null != m_unload_3d_robot)
							{
								m_unload_3d_robot();
							}

							m_combo_btn_syn.gameObject.SetActive(false);
							UIManager.ClearGroup(m_groupName);

							#if RECORD_ACTION_LOG
							ToolLog.SetLogAction(LogActionType.ButtonClickID);
							#endif

							SceneManager.ReturnToScene(SceneManager.SceneList.Synthesization, SceneManager.Type.Object, true);
						};

					m_combo_btn_sell.gameObject.SetActive(true);

					m_combo_btn_sell.onClick =
						(GameObject btn) =>
						{
							if (null != m_unload_3d_banner)
							{
								m_unload_3d_banner();
							}

							if (null != m_unload_3d_robot)
							{
								m_unload_3d_robot();
							}

							m_combo_btn_sell.gameObject.SetActive(false);
							UIManager.ClearGroup(m_groupName);

							#if RECORD_ACTION_LOG
							ToolLog.SetLogAction(LogActionType.ButtonClickRemoveID);
							#endif

							SceneManager.ReturnToScene(SceneManager.SceneList.Sell, SceneManager.Type.Object, true);
						};
				}

				SetComboIconTouchable(true);
			};

			// 限定SSガチャ　石なしガチャがあればシートを表示する
			System.Action func_specialstore =
			() =>
			{
				if (null != m_on_limited_purchase)
				{
					m_on_limited_purchase(func_tapwait);	// 石なしガチャにタップ待受を渡す
				}
				else
				{
					func_tapwait();
				}
			};

			// SS持ちでS以下のチップが余ったら強制的に変換する
			System.Action func_sellunit =
				() =>
				{
					if (sschipChangeTargetList != null && sschipChangeTargetList.Count > 0)
					{
						SellUnitMain.StartUnitSell(sschipChangeTargetList.ToArray(), (val) => {
							if(val == SellUnitMain.END_VAL.END_OTHER) {
								func_specialstore();
							}else if(val == SellUnitMain.END_VAL.END_CHANGE_SS_CHIP_TRADER) {
								if (null != m_unload_3d_banner)
								{
									m_unload_3d_banner();
								}
								
								if (null != m_unload_3d_robot)
								{
									m_unload_3d_robot();
								}
								
								UIManager.ClearGroup(m_groupName);
								SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, args: new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.SSChip));
							}else {
								OnClickReturn_cb(null);
							}
						});
					}
					else
					{
						func_specialstore();
					}
				};

			// オメガスキル持ちチェック
			System.Action func_omegaskill =
				() =>
				{

					GetOmegaSkillInfo.OpenReinforceWin(omegaSkillReinforceCardList.ToArray(), null, null, null, null, () => {
						// キャラと一緒
						SceneManager.ReturnToScene(SceneManager.SceneList.Synthesization, SceneManager.Type.Object, true);
					}, func_sellunit);

				};

			if (omegaSkillCardList.Count > 0)
			{
				GetOmegaSkillInfo.OpenComfirmWin(omegaSkillCardList.ToArray(), null, null, func_omegaskill, null);
			}
			else if (omegaSkillReinforceCardList.Count > 0)
			{
				func_omegaskill();
			}
			else
			{
				func_sellunit();
			}

			m_proc.Func = null;
		}
	}

	void PlayRobotAnim()
	{
		// スポットライト演出vs星雲演出が干渉しないよう処理
		if (m_combo_panel.gameObject.activeSelf && !m_isSkipping)
		{
			m_combo_panel.Play("gasha_result_all_out");
			m_isComboPanelIn = false;

            m_anim_walk_stage.Play( "gasha_stage_out" );
            m_isStageIn = false;
        }

		SSvGetCard getCard = m_cards_obtain[m_chara_showing];
        bool isMovie = false;
        if (0 == getCard.type)
        {
            SSvUnitBaseData baseData = DataContext.GetUnitBaseData(getCard.bid);
            if (baseData.movie != string.Empty && baseData.rarity == 5)
            {
                m_anim_stage.PlayQueued("gasha_get2_movie");
                SimpleMovieManager.Play(baseData.movie + ".bcm", OnFinishedMovie);
                isMovie = true;
                m_proc.Func = new System.Action(WaitMovie);
            }
        }
        if (isMovie == false)
        {                
			m_anim_stage.PlayQueued("gasha_get2");

			PlayCardObtainAnim();
		}
	}
	
	void WaitMovie()
	{
	}

	void OnFinishedMovie()
	{
		PlayCardObtainAnim();
	}

	void PlayStageIn()
	{
        if ( m_isSkipping ) // 先にボタンから通り抜け
        {
			if( 1 < m_cards_obtain.Count )
			{
				if( false == m_isComboPanelIn )
				{
					m_combo_panel.Play("gasha_result_all_in");
					m_isComboPanelIn = true;
				}
			}
			else	// 1枚のケース
			{
			}

			if( false == m_isStageIn )
			{
				m_anim_walk_stage.Play("gasha_stage_in");
				m_isStageIn = true;
			}
        }
        else
        {
			if (1 < m_cards_obtain.Count)
			{
            	m_combo_panel.Play("gasha_result_all_in");
				m_isComboPanelIn = true;
			}
			else	// 1枚のケース
			{
			}

			if( 0 < m_chara_showing )
			{
				m_anim_walk_stage.Play("gasha_stage_in");
				m_isStageIn = true;
			}
		}

		m_combo_panel.gameObject.SetActive((1 < m_cards_obtain.Count));

		m_proc.Func = new System.Action(WaitResultPanelIn);
	}

	void WaitResultPanelIn()
	{
		if (!m_combo_panel.isPlaying)
		{
			m_proc.Func = new System.Action(PlayIconAnim);
		}
	}

	void PlayIconAnim()
	{
        IconBaseMixedUnit icon = m_combo_unit_icon[m_chara_showing];
        if (null != icon)
        {
			if (m_chara_showing < m_combo_unit_particle_effect.Count)
			{
				m_combo_unit_particle_effect[m_chara_showing].SetActive(false);
			}

			if( false == m_isComboPanelIn )
			{
				m_combo_panel.Play("gasha_result_all_in");
				m_isComboPanelIn = true;
			}

            if (false == m_combo_panel.gameObject.activeSelf)
            {
                m_combo_panel.gameObject.SetActive(true);
            }

            if (false == icon.gameObject.activeSelf)
            {
                icon.gameObject.SetActive(true);
            }

            Animation anim_btn_icon = icon.GetComponent<Animation>();

            if (m_isSkipping)
            {
				anim_btn_icon.Stop();

                if (m_IsAnimGashaNew)
                {
                    m_quest_window_ok_pressed = false;

                    // パイロットチップスキン演出のみスキップ処理を行わせるためm_robot_controller.SetSkip(true);で演出をスキップ
                    // StartPilotAnim(action);でコールバックを受け取ったときにレディアニメ再生
                    m_robot_controller.SetSkip(true);
					m_robot_controller.StartPilotAnim( () => { OnPilotAnimFinish(); m_quest_window_ok_pressed =  true; } );

                    m_proc.Func = new System.Action(WaitQuestWindowOK);
                }
                else
                {
                    m_proc.Func = new System.Action(WaitIconAnim);
                }
                
            }
            else
            {
				if( m_IsAnimGashaNew )
				{
					anim_btn_icon.Stop();
					anim_btn_icon.Play("gasha_result_icon_new");
					m_proc.Func = new System.Action( WaitIconAnim );
				}
				else
				{
					anim_btn_icon.Stop();
					anim_btn_icon.Play("gasha_result_icon_appear");
					m_proc.Func = new System.Action( WaitIconAnim );
				}
            }
        }
    }

	void WaitQuestWindowOK()
	{
		if (m_quest_window_ok_pressed)
		{
			m_proc.Func = new System.Action(WaitIconAnim);
		}
	}

	void WaitIconAnim()
	{
        IconBaseMixedUnit icon = m_combo_unit_icon[m_chara_showing];
        if (null != icon)
        {
            if (false == icon.gameObject.activeSelf)
            {
                icon.gameObject.SetActive(true);
            }

            Animation anim_btn_icon = icon.GetComponent<Animation>();

            if (false == anim_btn_icon.IsPlaying("gasha_result_icon_new") &&
                false == anim_btn_icon.IsPlaying("gasha_result_icon_appear")	)
            {
                m_proc.Func = new System.Action(NewCardJudgement);
            }
        }
    }
	
	//-------------
	void WaitGashaAnimationItem()
	{
		if (false == m_anim_get_new_item.isPlaying)
		{
            SSvGetCard getCard = m_cards_obtain[m_chara_showing];
            ChooseItemDetailWin.OpenItemWin(getCard.bid, (int)getCard.uid, Localization.Get("ITEM_WIN_BUTTON"),
                                new System.Action(() =>
                    {
                        CommonDialog.ClosePeekDialog(false);
                        Invoke("EndGashaAnimationItem", 0.5f);
                    }),
                                null, true
            );

			m_proc.Func = null;
		}
	}
	void EndGashaAnimationItem()
	{
		OnClickReturn_cb(null);
	}

	void WaitGashaAnimationPart2()
	{
		if( true == m_isSkipping )
		{
		    if( m_anim_stage.isPlaying)
		    {
		        m_anim_stage.Stop();
		    }

            if( m_anim_color_change.isPlaying )
            {
		        m_anim_color_change.Stop();
                m_anim_color_change.gameObject.SetActive(false);
            }

			m_robot_controller.StopAnim();
        }

		if( false == m_anim_stage.isPlaying )
		{
            //シート側と同様にステージスキップ待受が、まとめて10チケスキップにならないように
            if (m_cards_obtain.Count <= 1)
            {
                m_btn_skip.GetComponent<NGUIWidgetSwitch>().SetActive(false);
                m_btn_skip.gameObject.SetActive( false );
                m_btn_skip.onClick = null;
            }
        
            if (m_IsAnimGashaNew)
            {
				if (!m_isSkipping ||  1 >= m_cards_obtain.Count )
				{
					m_anim_get_new_card.gameObject.SetActive(true);
					m_anim_get_new_card.Play("gasha_new");
				}

            }
            m_proc.Func = new System.Action( WaitGashaAnimationPart3 );
		}
    }
		
	void WaitGashaAnimationPart3()
	{
		if( false == m_anim_get_new_card.isPlaying )
		{
			// ステータス演出に入るのはここ
			m_status_controller.gameObject.SetActive(true);
			m_status_controller.PlayAnim();
			
			switch( m_rarity )
			{
			case 1:
			case 2:
				SeManager.PlaySE( SECommonDef.CARD_OBTAIN_CUC_2 );
				break;
            case m_PILOT_ELEMENT_RARITY:
			case 3:
            case 7:
            case 8:
                SeManager.PlaySE( SECommonDef.CARD_OBTAIN_R_2);
                break;
            case 4:
            case 9:
            case 10:
				SeManager.PlaySE( SECommonDef.CARD_OBTAIN_SSR);
				break;
			case 5:
				SeManager.PlaySE( SECommonDef.CARD_OBTAIN_SSR_2 );
				break;
			case 6:
				SeManager.PlaySE( SECommonDef.COMPOSITION_SUCCESS_GREATEST_2	);
				break;
			};

			m_proc.Func = new System.Action( WaitStatusAnim );
		}
		else if (m_isSkipping && 1 < m_cards_obtain.Count)
        {
	        if( m_anim_get_new_card.isPlaying)
	        {
	    		m_anim_get_new_card.Stop();
                m_anim_get_new_card.gameObject.SetActive(false);
            }

			EndRobotAnim();
        }
    }
	
	/// <summary>
	/// バナー名　キャラ名　タイプ名　ｘ１枚表示演出
	/// </summary>
	void WaitStatusAnim()
	{
		if (m_isSkipping && 1 < m_cards_obtain.Count && 1 < m_cards_obtain.Count)
		{
			m_status_controller.m_anim_in.Stop();
			EndRobotAnim();
		}

		if (!m_status_controller.m_anim_in.isPlaying)
		{
			StartPilotAnim();
		}
	}

	void StartPilotAnim()
	{
		EndRobotAnim();
	}

	void OnPilotAnimFinish()
	{
		m_is_combo_anim_playing = false;

		m_robotTex.gameObject.SetActive( false );
        m_robotTexAdd.gameObject.SetActive(false);
		m_status_controller.gameObject.SetActive(false);
		m_robot_controller.ClearRobot();

        if (1 ==  m_cards_obtain.Count )
        {
		 	m_coli_finish.gameObject.SetActive(true);
        }
	}

	void EndRobotAnim()
	{
		m_proc.Func = new System.Action(WaitRobotAnimEnd);

		if (1 < m_cards_obtain.Count)
		{
			m_coli_finish.onClick = 
			( GameObject go ) => 
			{
				OnPilotAnimFinish();
				PlayStageIn();
                m_coli_finish.gameObject.SetActive(false);
			};

			m_robot_controller.SetSkip(false);
			m_robot_controller.StartPilotAnim(null);
        }
		else
		{
			m_robot_controller.SetSkip(false);
			m_robot_controller.StartPilotAnim(
				() =>
				{
					if (Tutorial.TutorialManager.IsTutorial)
					{
						OnClickReturn_cb(null);
					}
					else
					{
						System.Action funcShowDetail = () => {
							CardDetailManager.ShowCardDefaultDetail(
								m_cards_obtain[m_chara_showing].type, 
								m_cards_obtain[m_chara_showing].bid,
								null, 
								i => 
								{
									OnClickReturn_cb(null);
                            	});

							if (null != m_on_limited_purchase)
							{
								m_on_limited_purchase(null);
							}
						};

						// SS持ちでS以下のチップが余ったら強制的に変換する
						System.Action func_sellunit =
							() =>
							{
								if (sschipChangeTargetList != null && sschipChangeTargetList.Count > 0)
								{
									SellUnitMain.StartUnitSell(sschipChangeTargetList.ToArray(), (val) =>
									{
										if (val == SellUnitMain.END_VAL.END_OTHER)
										{
											funcShowDetail();
										}
										else if (val == SellUnitMain.END_VAL.END_CHANGE_SS_CHIP_TRADER)
										{
											if (null != m_unload_3d_banner)
											{
												m_unload_3d_banner();
											}

											if (null != m_unload_3d_robot)
											{
												m_unload_3d_robot();
											}

											UIManager.ClearGroup(m_groupName);
											SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, args: new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.SSChip));
										}
										else
										{
											OnClickReturn_cb(null);
										}
									});
								}
								else 
								{
									funcShowDetail();
								}
							};

						// オメガスキル持ちチェック
						System.Action func_omegaskill =
							() =>
							{

								GetOmegaSkillInfo.OpenReinforceWin(omegaSkillReinforceCardList.ToArray(), null, null, null, null, () => {
									// キャラと一緒
									SceneManager.ReturnToScene(SceneManager.SceneList.Synthesization, SceneManager.Type.Object, true);
								}, func_sellunit);
							};
						
						if (omegaSkillCardList.Count > 0)
						{
							GetOmegaSkillInfo.OpenComfirmWin(omegaSkillCardList.ToArray(), null, null, func_omegaskill, null);
						}
						else if (omegaSkillReinforceCardList.Count > 0)
						{
							func_omegaskill();
						}
						else
						{
							func_sellunit();
						}
					}
				});

			m_coli_finish.onClick = OnClickReturn_cb;
		}
	}

    void WaitRobotAnimEnd()
    {
        if (m_isSkipping && 1 < m_cards_obtain.Count)
        {
            if( m_robot_controller.m_anim_pilot.isPlaying ||  m_robot_controller.m_anim_get.isPlaying )
            {
			    m_robot_controller.m_anim_pilot.Stop();
    		    m_robot_controller.m_anim_get.Stop();
            }

			OnPilotAnimFinish();
			PlayStageIn();
		}
    }

	void OnClickReturn_cb( GameObject obj )
	{
		m_coli_finish.gameObject.SetActive(false);
		// スポットライト演出を消す
        m_obj_scr_color_changer.SetActive( false );

		m_status_controller.gameObject.SetActive(false);
        
		m_anim_stage.Stop();
		m_anim_walk_stage.Play("gasha_stage_out");

		m_is_card_sent_to_presentbox = false;

		if (null != m_on_anim_finish)
		{
			m_on_anim_finish();
		}
		m_on_anim_finish = null;
		m_on_limited_purchase = null;

		m_single_unit_icon.Init(-1, -1, 0, 0, 0, false, null, false, false, 0, false);
		
		m_combo_btn_syn.onClick = null;
		m_combo_btn_sell.onClick = null;

		m_combo_btn_end.gameObject.SetActive(false);
		m_combo_btn_syn.gameObject.SetActive(false);
		m_combo_btn_sell.gameObject.SetActive(false);

		m_anim_get_new_card.gameObject.SetActive(false);
		m_obj_particle_burst.SetActive(false);

        m_isSkipping = false;

        m_IsAnimGashaNew = false;
        m_isComboPanelIn = false;
        m_isStageIn = false;
        m_is_anim_playing = false;

        ResetComboResultPanel();

		m_proc.Func = null;
	}

    void ResetComboResultPanel()
    {
        m_is_combo_anim_playing = false;

        foreach (IconBaseMixedUnit icon in m_combo_unit_icon)
        {
            icon.gameObject.SetActive(false);
            icon.transform.Find("null_eff_flare_icon").gameObject.SetActive(true);
            icon.m_objIconBtn.GetComponent<UIEventListener>().onClick = null;
            icon.gameObject.SetActive(false);
        }

        for (int ii = 0; ii < m_combo_unit_new_mark.Count; ++ii)
        {
            m_combo_unit_new_mark[ii].SetActive(false);
        }

		for (int ii = 0; ii < m_combo_unit_new_pilot_chip_custom_mark.Count; ++ii)
		{
			m_combo_unit_new_pilot_chip_custom_mark[ii].SetActive(false);
		}

		m_combo_panel.Play("gasha_result_all_out");
		m_isComboPanelIn = false;

		StartCoroutine("CloseComboPanelAfterAnimEnd");
    }

    IEnumerator CloseComboPanelAfterAnimEnd()
    {
        while (m_combo_panel.isPlaying)
        {
            yield return null;
        }

        if (null != m_combo_panel)
        {
			m_combo_panel.gameObject.SetActive(false);
        }
    }
	//-------------------------------------------------------------
}
