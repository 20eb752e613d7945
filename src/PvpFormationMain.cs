/*
 * Runs the PvP formation screen as a singleton whose steps live in a Procedure. Update runs the
 * current step each frame, and each step hands off by replacing m_proc.Func. The steps run Init,
 * then WaitAssetLoad, then one of two paths. Quest VS goes through helper selection:
 * WaitFadeInQuest, WaitSelectFriend, WaitFadeOut. Every other type goes to WaitFadeIn, which
 * builds the PvpFormationPanel, then WaitWindowAnim. SendCompleteConnect reads the scene args and
 * the matching ConnectManager response into the ally, enemy, rival and wave fields, and sets
 * m_responseFlag that both fade-in steps wait on. The selected party index is a static value saved
 * under a key chosen by battle type, and the back and MyPage actions confirm through the panel's
 * exit dialog before changing scene.
 */
using System.Collections.Generic;
using System;
using Heaven;
using Tutorial;

public partial class PvpFormationMain : SingletonBase<PvpFormationMain>
{
    //--------------------------------定数群--------------------------------
    private const string m_groupName = "pvp_formation";
    /// <summary>
    /// Loaded only on the quest VS path of WaitAssetLoad, where it is instantiated inside the
    /// m_groupName UI group.
    /// </summary>
    private const string m_prefabFile = "Assets/Design/MenuUI/MenuFlow/Map/TeamConfirmation/Prefab/panel_friend_selection.prefab";
    /// <summary>
    /// Must match the root object of the prefab above, since WaitAssetLoad finds the instantiated
    /// helper window by this name.
    /// </summary>
    private const string m_prefabRootName = "panel_friend_selection/";

    //--------------------------------状態群--------------------------------
    private enum BTN_STATE
    {
        /// <summary>
        /// NULL means no button has been pressed yet; WaitSelectFriend keeps polling until a
        /// handler sets BACK or MYPAGE.
        /// </summary>
        NULL = 0,
        BACK,
        MYPAGE,

        MAX
    }


    /// <summary>
    /// Read by unboxing the "battle_type" scene argument, so the argument must hold one of these
    /// values.
    /// </summary>
    public enum BATTLE_TYPE
    {
        ARENA_PLAYER,  		//PVP
        ARENA_RIVAL,  		//PVP ライバル編成
        ARENA_REVENGE, 		//PVP 復讐の復元対戦
		SEIHA_VS,	 		//PVP 制覇バトル対戦
        MULTI,	 			//マルチPVP
        GUILD_PLAYER,		//ギルドPVP
		QUEST_VS,	 		//クエストバトル対戦
	}

	/// <summary>
	/// Static, so it outlives a screen instance. It stays -1 until GetSelectPartyIndex or
	/// TeamIndexDelegate sets it, and SaveSelectedPartyIndex with no index writes whatever it
	/// holds.
	/// </summary>
	private static int selectedPartyIndex = -1;	// 選択されているPT
	private static readonly string keySelectedTeamIndexArena = "selected_team_arena"; //PVP用
	private static readonly string keySelectedTeamIndexQuest = "selected_team_quest"; //制覇、クエストVS用
	private static readonly string keySelectedTeamIndexMulti = "selected_team_multi"; //マルチPVP用

	/// <summary>
	/// MULTI uses its own key. SEIHA_VS and QUEST_VS share one key. ARENA_PLAYER, ARENA_RIVAL,
	/// ARENA_REVENGE and GUILD_PLAYER all fall through to the arena key.
	/// </summary>
	private static string GetSelectedPartyIndexKey( BATTLE_TYPE type )
	{
		if( type == BATTLE_TYPE.MULTI ) return keySelectedTeamIndexMulti;
		else if( type == BATTLE_TYPE.SEIHA_VS || type == BATTLE_TYPE.QUEST_VS ) return keySelectedTeamIndexQuest;
		return keySelectedTeamIndexArena;
	}

	/// <summary>
	/// Any negative index means "save the current static selection"; for example, after choosing
	/// party 2, SaveSelectedPartyIndex(QUEST_VS) stores 2 under the quest key.
	/// </summary>
	public static void SaveSelectedPartyIndex( BATTLE_TYPE type, int index = -1 )
	{
		if (index < 0)
		{
			index = selectedPartyIndex;
		}
		SystemFunction.SaveInt (GetSelectedPartyIndexKey (type), index);
	}

	//選択されているPTの取得(シーン引数に指定があればそれを優先)
	public static int GetSelectPartyIndex( BATTLE_TYPE battle_type )
	{
		object party_id;
		// A "party_id" scene argument wins over the saved value. It is removed after reading, so
		// only the first call uses it and later calls fall back to storage.
		if (SceneManager.CurrentScene.args.TryGetValue("party_id", out party_id))
		{
			selectedPartyIndex = (int)party_id;
			SceneManager.CurrentScene.args.Remove("party_id");
		}
		else
		{
			// With nothing saved for this type's key the index defaults to 0.
			selectedPartyIndex = SystemFunction.LoadInt(GetSelectedPartyIndexKey(battle_type), 0);
		}

		// With no live screen only the static is updated. With one, the index is also routed
		// through TeamIndexDelegate, which sends MULTI selections to MultiFormationController.
		if (Instance != null)
		{
			Instance.TeamIndexDelegate(selectedPartyIndex);
		}

		return selectedPartyIndex;
	}

	//-----------------------------外部からの制御点-----------------------------
	//バトルフィールドが選択された時に呼び出される
	//第一引数はフレンドリストデータです
	public void EndHelperSelection( SSvFriendList friend = null, SSvUnit guest_unit = null )
	{
		//--vvvフレンド情報フレンド枠選択画面に渡す目的のデータvvv--
		//フレンドCardデータ/
		this.FriendList = friend;

		//フレンドホストユーザー3Dモデルデータ(ユーザーズビュー用)/
		this.HelpUnit = guest_unit;
		// Stays -1 unless the unit detail request below succeeds for the chosen friend.
		this.HelpUserId = -1;

		//--^^^フレンド情報フレンド枠選択画面に渡す目的のデータ^^^--


		//UI処理/
		if(null != friend)
		{
            // Clearing Func stops the procedure, so the screen does not build while the friend's
            // unit detail is being fetched.
            m_proc.Func = null;

            CardDetailManager.UnitDetailConnector connector = new CardDetailManager.UnitDetailConnector();
            connector.GetDetail<SSvUnit>(friend.l_uid, friend.user_id, (bool success, SSvUnit unit, int[] dramaID, int[] dramaStatus) =>
            {
                if (success)
                {
                    this.HelpUnit = unit;
                    this.HelpUserId = friend.user_id;
                }
                // Resumes on success and on failure alike. On failure HelpUnit keeps guest_unit
                // and HelpUserId stays -1.
                m_proc.Func = WaitFadeIn; // UI展開を再開
            });
		}
        else
        {
            // Without a friend there is nothing to fetch, so the flow resumes at once.
            m_proc.Func = WaitFadeIn;       // UI展開を再開
        }
	}

	//--You上昇・体力などのステータスが変化する時に外部から呼ばれる--
	public void UpdateIconStatus()
	{
		m_view_panel.UpdateIconStatus(false);  //アイコンのステータスを更新
	}


	///===== 獲得バトルガール関連 =====///

	//ヘルパーウインドウ用の取得ヘルパーデータ
	public SSvFriendList FriendList { get; private set; }
	public SSvUnit HelpUnit { get;  private set; }
	public int HelpUserId { get;  private set; }
	/// <summary>
	/// Null whenever no helper window exists or SkipHelperWindow has dropped it.
	/// </summary>
	public SSvUnit SpGuestUnit
	{
		get{
			if (null != m_HelperWindow)
			{
				return m_HelperWindow.SpGuestUnit;
			}

			return null;
		}
	}


	public void SkipHelperWindow()
	{
		// Dropping the reference makes SpGuestUnit return null, turns SetBtnState into a no-op and
		// sends quest VS back-presses straight to BackScene.
		m_HelperWindow = null;
	}


	/// <summary>
	/// Set only in WaitAssetLoad for quest VS when the screen was not opened from the launcher.
	/// </summary>
	private HelperSelectionView m_HelperWindow;


	/// <summary>
	/// Its Func is the current step and is run once per frame by Update; a null Func leaves the
	/// screen idle.
	/// </summary>
	private Procedure m_proc = new Procedure();


    private BTN_STATE m_btn_state;
    /// <summary>
    /// -1 until SendCompleteConnect reads the "type" argument. The code branches on 1 (attack,
    /// loaded by battle type), 2 and 4 (defence, 4 being guild), 3 (guild log tab on back), and
    /// treats any other value as a log view.
    /// </summary>
    private int m_scene_type = -1; // 0:攻撃 1:防衛
    /// <summary>
    /// Set only when the card list update in SendCompleteConnect succeeds; WaitFadeIn and
    /// WaitFadeInQuest keep polling until it is true.
    /// </summary>
    private bool m_responseFlag;
    /// <summary>
    /// For MULTI this is built by copying fields out of the multi-battle parties rather than taken
    /// from the response.
    /// </summary>
    private SSvArenaParty[] m_party_ally;
    private SSvArenaParty m_party_enemy;
    private SSvArenaRivalParty m_party_rival;
    private SSvArenaSeihaEnemyTeam[] m_arena_seiha_enemy_wave;
    /// <summary>
    /// True only for SEIHA_VS and ARENA_RIVAL; passed to the panel's Init.
    /// </summary>
    private bool m_is_rival = false;
    /// <summary>
    /// Changed only for scene type 1 and for guild logs, so other scene types keep ARENA_PLAYER.
    /// </summary>
    private BATTLE_TYPE m_battle_type = BATTLE_TYPE.ARENA_PLAYER;

    /// <summary>
    /// Null until WaitFadeIn creates it. Handlers that find it null run their exit action directly
    /// instead of opening a dialog.
    /// </summary>
    private PvpFormationPanel m_view_panel = null;

    //ログデータ
    public GameArenaDetailLogResponse logResponse = null;
    /// <summary>
    /// Filled only on the log path of SendCompleteConnect. When non-null, WaitFadeIn passes the
    /// response to the panel and may show the invalid-log dialog.
    /// </summary>
    public GameGuildArenaDetailLogResponse guildLogResponse = null;

    /// <summary>
    /// Read from the "from_launcher" argument in WaitFadeIn; when true, BackAction diverts to
    /// BackActionFromLauncher.
    /// </summary>
    private bool m_is_from_launcher = false; //起動時メニューからの対戦か

	//================================================================================
	// 関数名	:Start
	// 概要		:開始時呼び出し用
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
    void Start()
    {
        Heaven.ToolLog.SetLogAction(LogActionDef.SCENE_VS_FORMATION);/* ActionID:20 Format画面起動 */
        // The first step; everything after this is driven by Func hand-offs.
        m_proc.Func = this.Init;
    }


	//================================================================================
	// 関数名	:Update
	// 概要		:毎フレームの更新処理
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	void Update()
	{ 
		//ゲームのメイン処理/
		m_proc.Execute();
	}


	//================================================================================
	// 関数名	:OnGUI
	// 概要		:OnGUI
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	void OnGUI()
	{
	}

	//================================================================================
	// 関数名	:SendMessageBack
	// 概要		:戻る
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	void SendMessageBack()
	{
		Heaven.ToolLog.SetLogAction( LogActionDef.COMMON_BACK_ESCAPE ); /* ActionID:1003 戻るボタン */
		this.BackAction();
	}

	/// <summary>
	/// Defaults to 0. It is taken from the "cost_limit" argument for SEIHA_VS, QUEST_VS and arena
	/// logs, and from the response for plain arena and scene type 2.
	/// </summary>
	private int cost_limit = 0;
	/// <summary>
	/// Maps each multi party's pt_no to its captain uid, or 0 when the party has no captain. Built
	/// only for MULTI, and Add throws if two parties share a pt_no.
	/// </summary>
	private Dictionary<int, long> m_dicMultiCaptain;
	/// <summary>
	/// Acts only while the current scene is this screen's group name, and picks its destination
	/// from the "battle_type" argument and m_scene_type.
	/// </summary>
	private void BackAction()
	{
		if(this.IsFromLauncher)
		{
			this.BackActionFromLauncher();
			return;
		}

		if(SceneManager.CurrentScene.name == m_groupName)
		{
			SeManager.PlaySE( SECommonDef.BUTTON_OK, false);

			Action nextAction = () =>
			{
				object battle_type;
				// Without a "battle_type" argument, scene type 4 returns to the guild PvP menu and
				// everything else to the PvP menu.
				if (SceneManager.CurrentScene.args.TryGetValue( "battle_type",out battle_type))
				{
					if((BATTLE_TYPE)battle_type == BATTLE_TYPE.SEIHA_VS)
					{
						var arg = new Dictionary<string, object>() { { "battle_mode", DominationDatamodel.BATTLE_MODE.ARENA } };
						SceneManager.BackScene(arg);
					}
					else if((BATTLE_TYPE)battle_type == BATTLE_TYPE.GUILD_PLAYER)
					{
						GuildPvPMenuView.TabType tabType = GuildPvPMenuView.TabType.Player;
						// Scene type 3 reopens the guild menu on its log tab instead of the player
						// tab.
						if (m_scene_type == 3)
						{
							tabType = GuildPvPMenuView.TabType.Log;
						}

						var sceneToGo = SceneManager.SceneList.GuildPvPMainMenu;
						var newSceneArgs = new KeyValuePair<string, object>[] { new KeyValuePair<string, object>("tab_type", tabType) };
						SceneManager.ReturnToScene(sceneToGo, SceneManager.Type.Object, true, 0.3f, true, true, false, true, newSceneArgs);
					}
					else if((BATTLE_TYPE)battle_type == BATTLE_TYPE.QUEST_VS)
					{
						// With a helper window, back does not leave the scene. It slides the
						// helper window back in, removes the formation panel and returns to
						// polling for a helper choice.
						if (m_HelperWindow != null)
						{
							m_HelperWindow.MoveWindowIn(false, null);

							if (m_view_panel != null)
							{
								UIManager.RemoveUIObject(m_view_panel.gameObject);
							}

							m_proc.Func = this.WaitSelectFriend;
						}
						else
						{
							this.BackScene();
						}
					}
					else
					{
						// PvP対戦バトルから戻るときは、タブ情報付きでPvPメニューを復帰させる
						var tabType = PvPMenuView.TabType.Player;
						// ARENA_RIVAL opens the Rival tab, ARENA_REVENGE the Log tab, and other
						// types the Player tab; the tab travels under the "battle_type" argument.
						if ((BATTLE_TYPE)battle_type == BATTLE_TYPE.ARENA_RIVAL)
						{
							// タブをアサルトギア→ライバルに変更。
							tabType = PvPMenuView.TabType.Rival;
						}
						else if ((BATTLE_TYPE)battle_type == BATTLE_TYPE.ARENA_REVENGE)
						{
							// タブを対戦履歴に変更。
							tabType = PvPMenuView.TabType.Log;
						}

						var sceneToGo = SceneManager.SceneList.PvPMainMenu;
						var newSceneArgs = new KeyValuePair<string, object>[] { new KeyValuePair<string, object>("battle_type", tabType) };
						SceneManager.ReturnToScene(sceneToGo, SceneManager.Type.Object, true, 0.3f, true, true, false, true, newSceneArgs);
					}
				}
				else if (m_scene_type == 4)
				{
					SceneManager.ReturnToScene(SceneManager.SceneList.GuildPvPMainMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
				}
				else
				{
					SceneManager.ReturnToScene(SceneManager.SceneList.PvPMainMenu, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
				}
			};

			// The exit dialog runs nextAction only on confirmation; without a panel the transition
			// happens immediately.
			if (m_view_panel != null)
			{
				m_view_panel.OpenExitDialog(nextAction);
			}
			else
			{
				nextAction();
			}
		}
	}


	//================================================================================
	// 関数名	:ReturnMyPage
	// 概要		:マイページへ戻る
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	void ReturnMyPage()
	{
		// Same scene-name guard and exit-dialog confirmation as BackAction, but it always goes to
		// MyPage.
		if(SceneManager.CurrentScene.name == m_groupName)
		{
			Action nextAction = () =>
			{
				SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			};

			if (m_view_panel != null)
			{
				m_view_panel.OpenExitDialog(nextAction);
			}
			else
			{
				nextAction();
			}
		}
	}



	/// <summary>
    ///  起動時メニュー実行からのシーンバック
    /// </summary>
	void BackActionFromLauncher()
	{
		// From the launcher the previous scene is restored plainly, with no menu tab arguments.
		if(SceneManager.CurrentScene.name == m_groupName)
		{
			SeManager.PlaySE( SECommonDef.BUTTON_OK, false);

			Action nextAction = () =>
			{
				SceneManager.BackScene();
			};

			if (m_view_panel != null)
			{
				m_view_panel.OpenExitDialog(nextAction);
			}
			else
			{
				nextAction();
			}
		}
	}

	//-カードデリィール画面からの戻る
	public void OpenCardDetailExitDialog(Action nextAction)
	{
		// Unlike the other exit helpers, this one tolerates a null action on the direct path.
		if (m_view_panel != null)
		{
			m_view_panel.OpenExitDialog (nextAction);
		}
		else
		{
			if (nextAction != null) { 
				nextAction ();
			}
		}
	}

	public bool IsFromLauncher
	{
		get { return m_is_from_launcher; }
	}

	public int SceneType
	{
		get{ return m_scene_type; }
	}

	public BATTLE_TYPE BattleType
	{
		get { return m_battle_type; }
	}
	
	public Dictionary<int, long> DicMultiCaptain
	{
		get { return m_dicMultiCaptain;}
	}

	//================================================================================
	// 関数名	:OnSingletonAwake
	// 概要		:awake時の初期化処理(SingletonBase用)
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	protected override void OnSingletonAwake()
	{
		// Cleared on awake so OnSingletonDestroy only stops a coroutine that this instance
		// started.
		tutorialCoroutine = null;
	}

	//================================================================================
	// 関数名	:OnSingletonDestroy
	// 概要		:Destory時の終了処理(SingletonBase用)
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	protected override void OnSingletonDestroy()
	{
		// Removes every UI object created under the group, including the helper window prefab,
		// before stopping any running tutorial.
		UIManager.ClearGroup(m_groupName);

		if (tutorialCoroutine != null)
		{
			StopCoroutine(tutorialCoroutine);
			tutorialCoroutine = null;
		}
	}





	//---------------------------------------------------------------------------
	//コールバック用関数
	//---------------------------------------------------------------------------

	//================================================================================
	// 関数名	:SendCompleteFadein
	// 概要		:フェードインの完了通知
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	private void SendCompleteFadein()
	{
	}

	//================================================================================
	// 関数名	:SendCompleteConnect
	// 概要		:通信完了通知
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	private void SendCompleteConnect()
	{
		// Cleared first so data from an earlier response cannot leak into this one when a branch
		// leaves a field unset.
		m_party_ally = null;
		m_party_enemy = null;
		m_party_rival = null;
		m_arena_seiha_enemy_wave = null;
		m_is_rival = false;

		object scene_type;
		// With no args or no "type", every party field stays null and m_scene_type keeps its
		// value, but the card list update below still runs.
		if (SceneManager.CurrentScene.args != null && SceneManager.CurrentScene.args.TryGetValue("type", out scene_type))
		{
			m_scene_type = (int)scene_type;
			if (m_scene_type == 1)
			{
				object battle_type;
				if (SceneManager.CurrentScene.args.TryGetValue("battle_type", out battle_type))
				{
					m_battle_type = (BATTLE_TYPE)battle_type;
					if ((BATTLE_TYPE)battle_type == BATTLE_TYPE.SEIHA_VS)
					{
						GameArenaPartyListArenaSeihaResponse res = ConnectManager.Response<GameArenaPartyListArenaSeihaResponse>();
						if (res != null)
						{
							if (res.party_own != null && res.party_own.Length > 0)
							{
								m_party_ally = res.party_own;
							}

							if (res.enemy_wave != null)
							{
								m_arena_seiha_enemy_wave = res.enemy_wave;
							}
						}

						// Reuses the scene_type variable as the out target for the cost limit.
						if (SceneManager.CurrentScene.args.TryGetValue("cost_limit", out scene_type))
						{
							cost_limit = (int)scene_type;
						}

						m_is_rival = true;
					}
					else if ((BATTLE_TYPE)battle_type == BATTLE_TYPE.ARENA_RIVAL)
					{
						GameArenaPartyListRivalResponse res = ConnectManager.Response<GameArenaPartyListRivalResponse>();
						if (res != null)
						{
							if (res.party_own != null && res.party_own.Length > 0)
							{
								m_party_ally = res.party_own;
							}

							if (res.party_rival != null && res.party_rival.Length > 0)
							{
								// Only the first rival party is used.
								m_party_rival = res.party_rival[0];
							}
						}

						m_is_rival = true;
					}
					else if ((BATTLE_TYPE)battle_type == BATTLE_TYPE.MULTI) // マルチPVP
					{
						var	res = ConnectManager.Response<GameMultiBattlePartyListResponse>();
						if (res != null)
						{
							if (res.party_own != null && res.party_own.Length > 0)
							{
								// Multi parties are copied field by field into arena party objects
								// so the panel can take the same type for every mode. m_is_rival
								// stays false here.
								m_party_ally = new SSvArenaParty[res.party_own.Length];
								m_dicMultiCaptain = new Dictionary<int, long>();
								for (int i = 0; i < res.party_own.Length; i++)
								{
									SSvMultiBattleParty party = res.party_own[i];

									m_party_ally[i] = new SSvArenaParty();
									m_party_ally[i].gunit = party.gunit;
									m_party_ally[i].leader = party.leader;
									m_party_ally[i].pt_no = party.pt_no;
									m_party_ally[i].unit = party.unit;

									if (party.captain != null)
									{
										m_dicMultiCaptain.Add(m_party_ally[i].pt_no, party.captain.uid);
									}
									else
									{
										m_dicMultiCaptain.Add(m_party_ally[i].pt_no, 0);
									}
								}
							}
						}
					}
					else if ((BATTLE_TYPE)battle_type == BATTLE_TYPE.GUILD_PLAYER)
					{
						GameGuildArenaPartyListResponse res = ConnectManager.Response<GameGuildArenaPartyListResponse>();
						if (res != null)
						{
							if (res.party_own != null && res.party_own.Length > 0)
							{
								m_party_ally = res.party_own;
							}

							if (res.party_tgt != null && res.party_tgt.Length > 0)
							{
								// Only the first target party is shown as the enemy.
								m_party_enemy = res.party_tgt[0];
							}
						}
					}
					else if ((BATTLE_TYPE)battle_type == BATTLE_TYPE.QUEST_VS)
					{
						GameUserPartyVsListResponse res = ConnectManager.Response<GameUserPartyVsListResponse>();
						if (res != null)
						{
							if (res.party_own != null && res.party_own.Length > 0)
							{
								m_party_ally = res.party_own;
							}

							if (res.enemy_wave != null)
							{
								m_arena_seiha_enemy_wave = res.enemy_wave;
							}

							if (SceneManager.CurrentScene.args.TryGetValue("cost_limit", out scene_type))
							{
								cost_limit = (int)scene_type;
							}
						}
					}
					else
					{
						GameArenaPartyListResponse res = ConnectManager.Response<GameArenaPartyListResponse>();
						if (res != null)
						{
							if (res.party_own != null && res.party_own.Length > 0)
							{
								m_party_ally = res.party_own;
							}

							if (res.party_tgt != null && res.party_tgt.Length > 0)
							{
								m_party_enemy = res.party_tgt[0];
							}

							// Taken from the response here. A null response leaves cost_limit at
							// its earlier value.
							cost_limit = res.cost_limit;
						}
					}
				}
			}
			else if (m_scene_type == 2)
			{
				GameArenaPartyListResponse res = ConnectManager.Response<GameArenaPartyListResponse>();
				if (res != null)
				{
					if (res.party_own != null && res.party_own.Length > 0)
					{
						m_party_ally = res.party_own;
					}

					if (res.party_tgt != null && res.party_tgt.Length > 0)
					{
						m_party_enemy = res.party_tgt[0];
					}

					cost_limit = res.cost_limit;
				}
			}
			else if (m_scene_type == 4)
			{
				GameGuildArenaPartyListResponse res = ConnectManager.Response<GameGuildArenaPartyListResponse>();
				if (res != null)
				{
					if (res.party_own != null && res.party_own.Length > 0)
					{
						m_party_ally = res.party_own;
					}

					if (res.party_tgt != null && res.party_tgt.Length > 0)
					{
						m_party_enemy = res.party_tgt[0];
					}
				}
			}
			else //ログ
			{
				object battle_type;
				if (SceneManager.CurrentScene.args.TryGetValue("battle_type", out battle_type))
				{
					if ((BATTLE_TYPE)battle_type == BATTLE_TYPE.GUILD_PLAYER)
					{
						m_battle_type = BATTLE_TYPE.GUILD_PLAYER;
						GameGuildArenaDetailLogResponse res = ConnectManager.Response<GameGuildArenaDetailLogResponse>();
						if (res != null)
						{
							// Parties are read only when info_state is 1, but the response is
							// stored either way so WaitFadeIn can detect and report an invalid
							// log.
							if (res.info_state == 1)
							{
								if (res.party_own != null && res.party_own.Length > 0)
								{
									m_party_ally = res.party_own;
								}

								if (res.party_tgt != null && res.party_tgt.Length > 0)
								{
									m_party_enemy = res.party_tgt[0];
								}
							}

							this.guildLogResponse = res;
						}
					}
					else
					{
						// Plain arena logs take the cost limit from the scene arguments, not from
						// the log response.
						if (SceneManager.CurrentScene.args.TryGetValue("cost_limit", out scene_type))
						{
							cost_limit = (int)scene_type;
						}

						GameArenaDetailLogResponse res = ConnectManager.Response<GameArenaDetailLogResponse>();
						if (res != null)
						{
							if (res.info_state == 1)
							{
								if (res.party_own != null && res.party_own.Length > 0)
								{
									m_party_ally = res.party_own;
								}

								if (res.party_tgt != null && res.party_tgt.Length > 0)
								{
									m_party_enemy = res.party_tgt[0];
								}
							}

							this.logResponse = res;
						}
					}
				}
			}
		}


		// Completes asynchronously. A failed update never sets m_responseFlag, so the fade-in
		// steps keep waiting.
		UserInfo.Inst.UpdateCardList((success) =>
		{
			if (success)
			{
				m_responseFlag = true;
			}
		});
	}

	//================================================================================
	// 関数名	:SendCompleteAssetBundle
	// 概要		:アセットバンドル取得
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	private void SendCompleteAssetBundle()
	{
	}

	//================================================================================
	// 関数名	:SendCompleteFadeout
	// 概要		:フェードアウトの完了通知
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	private void SendCompleteFadeout()
	{
	}

	//================================================================================
	// 関数名	:Unload
	// 概要		:リソース解放用
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	private void Unload()
	{
	}





	//================================================================================
	// 関数名	:SetBtnState
	// 概要		:戻るボタンのstateを切り替える
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	private void SetBtnState(bool state)
	{
		// Enables or disables all six top buttons of the helper window together; does nothing when
		// there is no window.
		if (m_HelperWindow != null)
		{
			m_HelperWindow.m_TopTypeBtn_Story.GetComponent<UIButton>().isEnabled = state;
			m_HelperWindow.m_TopTypeBtn_Challenge.GetComponent<UIButton>().isEnabled = state;
			m_HelperWindow.m_TopTypeBtn_Character.GetComponent<UIButton>().isEnabled = state;
			m_HelperWindow.m_TopTypeBtn_Event.GetComponent<UIButton>().isEnabled = state;
			m_HelperWindow.m_TopBtn_Back.GetComponent<UIButton>().isEnabled = state;
			m_HelperWindow.m_TopBtn_MyPage.GetComponent<UIButton>().isEnabled = state;
		}
	}

	//================================================================================
	// 関数名	:Init
	// 概要		:初期化処理
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	private void Init()
	{
		m_proc.Func = this.WaitAssetLoad;
	}

	//================================================================================
	// 関数名	:WaitAssetLoad
	// 概要		:アセットロード待ち
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	private void WaitAssetLoad()
	{
		// Polled every frame until asset bundles finish loading.
		if (AssetBundleManager.IsDone)
		{
			object battle_type;
			bool	from_line_launch = false;
			// A true "from_launcher" argument skips helper selection even for quest VS. The
			// battle_type variable is reused as a temporary here.
			SceneManager.CurrentScene.args.TryGetValue("from_launcher", out battle_type);
			if(null != battle_type) from_line_launch = (bool)battle_type;
			if(false == from_line_launch){
				if (SceneManager.CurrentScene.args.TryGetValue("battle_type", out battle_type))
				{
					BATTLE_TYPE typeTemp = (BATTLE_TYPE)battle_type;
					if (typeTemp == BATTLE_TYPE.QUEST_VS)
					{
						// Instantiated inside the group so ClearGroup on destroy removes it. Its
						// buttons stay disabled until the server response arrives.
						UIManager.BeginGroup(m_groupName);
						UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_prefabFile));
						UIManager.EndGroup();

						//戻るボタンのステートを切り替える
						SetBtnState(false);
						m_HelperWindow = UIManager.GetUIObject(m_prefabRootName).GetComponent<HelperSelectionView>();

						m_proc.Func = this.WaitFadeInQuest;
						return;
					}
				}
			}

			m_proc.Func = this.WaitFadeIn;
		}
	}


	//================================================================================
	// 関数名	:WaitFadeInQuest
	// 概要		:フェードイン処理
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	private void WaitFadeInQuest()
	{
		// Buttons are re-enabled and their handlers wired only after the response flag is set, so
		// no press can act before data is ready.
		if (m_responseFlag)
		{
			SetBtnState(true);

			if (m_HelperWindow != null)
			{
				var storyButton = m_HelperWindow.m_TopTypeBtn_Story.GetComponent<UIEventListener>();
				if (storyButton != null)
				{
					// Each tab button marks BACK and saves the tab for the previous screen; the
					// transition itself happens in WaitSelectFriend and WaitFadeOut.
					storyButton.onClick = (go) =>
					{
						m_btn_state = BTN_STATE.BACK;
						SceneMessenger.SaveMsgFriendSelectBack(MissionSelectionView.TabType.STORY);
					};
				}

				var challengeButton = m_HelperWindow.m_TopTypeBtn_Challenge.GetComponent<UIEventListener>();
				if (challengeButton != null)
				{
					challengeButton.onClick = (go) =>
					{
						m_btn_state = BTN_STATE.BACK;
						SceneMessenger.SaveMsgFriendSelectBack(MissionSelectionView.TabType.CHALLENGE);
					};
				}


				var communicationButton = m_HelperWindow.m_TopTypeBtn_Character.GetComponent<UIEventListener>();
				if (communicationButton != null)
				{
					communicationButton.onClick = (go) =>
					{
						m_btn_state = BTN_STATE.BACK;
						SceneMessenger.SaveMsgFriendSelectBack(MissionSelectionView.TabType.CHARACTER);
					};
				}

				var eventButton = m_HelperWindow.m_TopTypeBtn_Event.GetComponent<UIEventListener>();
				if (eventButton != null)
				{
					eventButton.onClick = (go) =>
					{
						m_btn_state = BTN_STATE.BACK;
						SceneMessenger.SaveMsgFriendSelectBack(MissionSelectionView.TabType.EVENT);
					};
				}

				var backButton = m_HelperWindow.m_TopBtn_Back.GetComponent<UIEventListener>();
				if (backButton != null)
				{
					backButton.onClick = (go) =>
					{
						Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK);
						m_btn_state = BTN_STATE.BACK;
						SceneMessenger.SCN_MSG_MISSION_BATTLE msg = SceneMessenger.LoadMsgMissionBattle(false);
						// Uses the saved mission's chapter_type only when its quest_id is above
						// -1, otherwise -1. For example, quest_id 5 with chapter_type 2 gives 2,
						// and quest_id -1 gives -1.
						int questHashKey = (msg.quest_id > -1)? msg.chapter_type : -1;
						SceneMessenger.SaveMsgFriendSelectBack(MissionSelectionController.ConvQuestType2TabType(questHashKey));
					};
				}

				var mypageButton = m_HelperWindow.m_TopBtn_MyPage.GetComponent<UIEventListener>();
				if (mypageButton != null)
				{
					mypageButton.onClick = (go) =>
					{
						Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_MYPAGE);
						// Records MYPAGE only; WaitFadeOut performs the scene change on a later
						// frame.
						m_btn_state = BTN_STATE.MYPAGE;
					};
				}
			}


			m_proc.Func = this.WaitSelectFriend;
		}
	}

	private void WaitSelectFriend()
	{
		// Any state other than BACK or MYPAGE keeps this step polling.
		switch (m_btn_state)
		{
		case BTN_STATE.BACK:
		case BTN_STATE.MYPAGE:
			m_proc.Func = this.WaitFadeOut;
			break;
		}
	}

	private void WaitFadeOut()
	{
		switch (m_btn_state)
		{
		case BTN_STATE.BACK:
			// If BackScene returns early, Func stays WaitFadeOut and the back is retried on the
			// next frame.
			this.BackScene();
			break;
		case BTN_STATE.MYPAGE:
			{
                // ネットワークを首ってシーン遷移するとNullが発生するので
                // 事前にコライダーを削除してボタン無効化しておく.
                // (1) ヘルパーズはMYPAGEを使うシーンは集まらないから問題ないはず
                if (m_HelperWindow != null)
                {
                    // Touch colliders are disabled so the helper window cannot be pressed again
                    // during the scene change.
                    m_HelperWindow.DisableTouchColliders();
                }
                // The user party window's 3D base is destroyed before leaving so its model does
                // not stay on screen.
                if (UserPartyWindowModelController.Inst != null)//pvp戦闘準備状態でページ遷移を行うとUserPartyWindowの3Dモデルが表示されているので停止する
                {
                    UserPartyWindowModelController.Inst.Destory3DBase();
                }

				{
					SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
					// Stops the procedure so the transition is requested only once.
					m_proc.Func = null;
				}
			}
			break;
		}
	}

	private void BackScene()
	{
		// Returns without stopping the procedure when the user party window caller exists but its
		// model controller does not.
		if (UserPartyWindowCaller.IsInstanceExist() == true 
			&& UserPartyWindowModelController.Inst == null)
		{
			//UserPartyWindow(UserDetail)の本体アプリ内ブラウザが開かれていない場合は何もしない.
			//以下のパスで処理が抜けない場合、Validateボタンが正常に動作しない不具合が発生するため.

			return;
		}

        //pvp戦闘準備状態は二通りの遷移をすることが有る、一つはMYPAGEに行くパターン、もう一つはBACKに行くパターン
        //BACKに行くパターンの時はUserPartyWindowを終了させておく
        if (UserPartyWindowModelController.Inst != null)
        {
            // Runs before the sound and the scene change so the 3D model is gone when the scene
            // switches.
            UserPartyWindowModelController.Inst.Destory3DBase();
        }


        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
		// ネットワークを首ってシーン遷移するとNullが発生するので
        // 事前にコライダーを削除してボタン無効化しておく.
        // (1) ヘルパーズはMYPAGEを使うシーンは集まらないから問題ないはず
        if (m_HelperWindow != null)
        {
            m_HelperWindow.DisableTouchColliders();
        }

        //戻る場合はそのまま
        SceneManager.BackScene();

		// Cleared last; the early return above skips this so the caller retries.
		m_proc.Func = null;
	}

	//================================================================================
	// 関数名	:WaitFadeIn
	// 概要		:フェードイン処理
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================

	private UnityEngine.Coroutine tutorialCoroutine;
	private void WaitFadeIn()
	{
		// Handed to the tutorial manager. It does nothing for MULTI, and otherwise keeps the
		// coroutine so OnSingletonDestroy can stop it; the completion callback clears the field.
		Action tutAction = () =>
		{
			if (m_battle_type == BATTLE_TYPE.MULTI) return;	// マルチPVPは抜ける

            tutorialCoroutine = StartCoroutine(TutorialOpenMain.StartOperatorNext(TutorialOpenMain.OpenType.ArenaCaptainSkill, null, true, () => { tutorialCoroutine = null; }));
        };

		if (m_responseFlag)
		{
			// Scene type 1 opens the attack tutorial whatever the battle type, 2 and 4 open the
			// defence tutorial, and log scenes open none.
			if (m_scene_type == 1) // 攻撃
			{
				if (m_battle_type == BATTLE_TYPE.SEIHA_VS)
				{
					//全国対戦チュートリアル制御
					TutorialSealedManager.OpenArenaAttack(tutAction);
				}
				else
				{
					TutorialSealedManager.OpenArenaAttack(tutAction);
				}
			}
			else if (m_scene_type == 2) // 防衛
			{
				//全国対戦チュートリアル制御
				TutorialSealedManager.OpenArenaDefence(tutAction);
			}
			else if (m_scene_type == 4) // 防衛(ギルドバトル)
			{
				TutorialSealedManager.OpenArenaDefence(tutAction);
			}


			// Func is cleared so this build runs once. The window-in callback below resumes the
			// procedure with WaitWindowAnim.
			m_proc.Func = null;

			m_view_panel = PvpFormationCaller.GetInstance(true);
			// If no panel is obtained the procedure simply stays stopped.
			if (m_view_panel != null)
			{
				int user_id = -1;
				int rookie_enemy = 0;
				string rookie_scenario_id = null;
				bool is_revenge = false;
				bool is_rookie = false;
				string enemy_name = string.Empty;
				long log_id = 0;
				// Each argument is optional and keeps the default above when absent. Present
				// arguments are unboxed to the exact type shown.
				if (SceneManager.CurrentScene.args != null)
				{
					object obj;
					if (SceneManager.CurrentScene.args.TryGetValue("from_launcher", out obj))
						m_is_from_launcher = (bool)obj;
					if (SceneManager.CurrentScene.args.TryGetValue("user_id", out obj))
						user_id = (int)obj;
					if (SceneManager.CurrentScene.args.TryGetValue("is_revenge", out obj))
						is_revenge = (bool)obj;
					if (SceneManager.CurrentScene.args.TryGetValue("enemy_name", out obj))
						enemy_name = (string)obj;
					if (SceneManager.CurrentScene.args.TryGetValue("log_id", out obj))
						log_id = (long)obj;
					if(SceneManager.CurrentScene.args.TryGetValue("enemy_type", out obj))
						rookie_enemy = (int)obj;
					if(SceneManager.CurrentScene.args.TryGetValue("is_rookie", out obj))
						is_rookie = (bool)obj;
					if(SceneManager.CurrentScene.args.TryGetValue("title", out obj))
						rookie_scenario_id = (string)obj;
				}

				// A log counts as invalid when a response exists and either info_state is not 1 or
				// both info lists are empty. For example, info_state 1 with 0 own and 3 target
				// entries is valid. The guild check replaces this for GUILD_PLAYER.
				bool is_invalid_log = logResponse != null && (logResponse.info_state != 1 || (logResponse.own_info_list.Length == 0 && logResponse.tgt_info_list.Length == 0));
				if (this.BattleType == BATTLE_TYPE.GUILD_PLAYER)
				{
					is_invalid_log = this.guildLogResponse != null && (this.guildLogResponse.info_state != 1 || (this.guildLogResponse.own_info_list.Length == 0 && this.guildLogResponse.tgt_info_list.Length == 0));
				}

				// Passes BackAction, ReturnMyPage and TeamIndexDelegate as the panel's callbacks,
				// so panel buttons lead back into this class.
				m_view_panel.Init(m_scene_type, m_is_rival, is_revenge, is_rookie, m_is_from_launcher, user_id, cost_limit, rookie_enemy, enemy_name, log_id,
					this.BackAction, this.ReturnMyPage, (selectIndex) => this.TeamIndexDelegate(selectIndex), is_invalid_log, rookie_scenario_id);
				m_view_panel.SetIconsOutsideWindow();
				//ログデータ・表示データ記録
					
				if (this.logResponse != null)
				{
					m_view_panel.CreateDetailLogData(this.logResponse);

					if (is_invalid_log)
					{
                        CommonDialog.ShowOKDialog(null, Localization.Get("PVP_LOG_ERROR_MSG"), Localization.Get("PVP_LOG_ERROR_BTN_OK"), null);
						m_view_panel.SetPanelChangeBtnStatus(false);
					}
				}

				if (this.guildLogResponse != null)
				{
					m_view_panel.CreateDetailLogData(this.guildLogResponse);

					if (is_invalid_log)
					{
                        CommonDialog.ShowOKDialog(null, Localization.Get("PVP_LOG_ERROR_MSG"), Localization.Get("PVP_LOG_ERROR_BTN_OK"), null);
						m_view_panel.SetPanelChangeBtnStatus(false);
					}
				}

				// Only one enemy source is shown, in priority order: rival party, then target
				// party, then enemy waves.
				if (m_party_rival != null)
				{
					m_view_panel.SetEnemyInfo(m_party_rival);
				}
				else if (m_party_enemy != null)
				{
					m_view_panel.SetEnemyInfo(m_party_enemy);
				}
				else if (m_arena_seiha_enemy_wave != null && m_arena_seiha_enemy_wave.Length > 0)
				{
					// For wave battles the "user_id" argument is used as the key for the seiha
					// stage data and for the quest id lookup.
					var stage = DataContext.GetQuestArenaSeihaBasedata(user_id);
					if (stage != null)
					{
						m_view_panel.SeihaStage = stage.name;

						var stageData = DataContext.GetStageBaseData(stage.stage_id);
						if(stageData != null)
						{
							m_view_panel.SeihaLandform = DataContext.GetFieldTypeName( stageData.type );
							m_view_panel.SeihaBackground = stageData.name;
						}
					}

					SSvQuestBaseData quest = Array.Find(DataContext.quest, t => t.id == user_id);
					if (quest != null)
					{
						m_view_panel.SetQuestInfo(quest);
					}

					m_view_panel.SetEnemyInfo(m_arena_seiha_enemy_wave);
				}

				if (m_party_ally != null)
				{
					//編成チップのセット//
					for(int i=0; i<m_party_ally.Length; i++)
					{
						// Attaches each unit's pilot chip by matching uid. Units with no matching
						// chip get null from Find.
						for(int ii=0; ii<m_party_ally[i].unit.Length; ii++)
						{
							var unit = m_party_ally[i].unit[ii];
							unit.chip = UserInfo.Inst.PilotChipList.Find(t=> t.u_id == unit.p_chip_uid);
						}
					}

					// Attack scenes restore the saved or argument-given party; defence and log
					// scenes always start on the first party.
					if (m_scene_type == 1)
					{
						m_view_panel.SetAllyInfo(m_party_ally, GetSelectPartyIndex(m_battle_type), (selectIndex) => this.TeamIndexDelegate(selectIndex));
					}
					else
					{
						m_view_panel.SetAllyInfo(m_party_ally, 0, (selectIndex) => this.TeamIndexDelegate(selectIndex));
					}
				}

				m_view_panel.UpdateIconStatus(false);  //アイコンのステータスを更新

				m_view_panel.MoveWindowIn(false, () =>
				{
					// Re-checked because the panel can be removed while it slides in, for example
					// by the quest VS back handler.
					if (m_view_panel != null)
					{
						m_view_panel.MoveIconsToDefaultPos();

						m_proc.Func = this.WaitWindowAnim;
					}
				});
			}
		}
	}

	//================================================================================
	// 関数名	:WaitWindowAnim
	// 概要		:ウインドウのアニメーション待ち
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	private void WaitWindowAnim()
	{
		if (m_view_panel != null)
		{
			// Both the window slide and the icon animation must finish before the centre object is
			// shown.
			if (m_view_panel.IsMoving() == true)
			{
				return;
			}

			if (m_view_panel.IsIconAnimMoving() == true)
			{
				return;
			}
		}

		m_view_panel.SetCenterObjActive(true);
		// The last step; the screen then stays idle until a button handler sets a new Func.
		m_proc.Func = null;
	}

	//================================================================================
	// 関数名	:Process
	// 概要		:メインプロセス
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	private void Process()
	{
	}

	//================================================================================
	// 関数名	:Error
	// 概要		:エラー処理
	// 第一引数	:なし
	// 戻り値	:なし
	//================================================================================
	private void Error()
	{
	}

	//マルチPVPは部隊を選択し直すため保持しない
	private void TeamIndexDelegate(int selectIndex)
	{
		// Multi selections go to MultiFormationController and never touch the static index, so the
		// multi party is chosen again each time.
		if (m_battle_type == PvpFormationMain.BATTLE_TYPE.MULTI)
		{
			MultiFormationController.SetSelectPartyIndex(selectIndex);
		}
		else
		{
			selectedPartyIndex = selectIndex;
		}
	}
}
