/*
 * Runs a debug screen that builds a party and an enemy lineup from the master data and starts a
 * test battle, either normal or PvP. Update drives the loading steps: it starts the base data
 * scene, waits for it, builds the finisher-skill dictionaries and seeds the enemy waves, then
 * hands over to the rule screen. After that, OnGUI draws whichever screen dispMode names, and
 * button presses change dispMode to move between screens. Each screen works on shared slot arrays
 * of UnitInfo and parallel UnitStatus overrides, picked by isPvP and unitSelectMode. Saved lineups
 * are read from JSON files at Awake and applied on request. startBattle turns the slots into unit
 * structures for BattleDataManager and switches scene.
 */
namespace DebugMenu
{
	using UnityEngine;
	using MiniJSON;

	using System;
	using System.IO;
	using System.Text.RegularExpressions;
	using System.Collections.Generic;
	using System.Linq;

	//----------- DebugUnitSelect ------------------
	public class DebugUnitSelect : SingletonBase<DebugUnitSelect>
	{
		/// <summary>
		/// Screens and loading steps that dispMode steps through. Update handles MasterLoad through
		/// MasterSelect and InitFilter, and OnGUI draws the rest. EnemySelect is reached only in
		/// normal mode. In PvP the enemy side is edited on the PartySelect screen with
		/// unitSelectMode set to EnemyWave.
		/// </summary>
		public enum Mode
		{
			MasterLoad,
			MasterLoadWait,
			CreateSkill,
			MasterSelect,
			GameRuleSelect,
			InitFilter,
			PartySelect,
			UnitSelect,
			TitleSelect,
			EnemySelect,
			BattleShipSelect,
			UnitEdit,
			PilotPartsEdit,
			MindEdit,
			UnitAbilityEdit,
		}
		/// <summary>
		/// Tells which side the slot being chosen or edited belongs to. With EnemyWave, normal mode
		/// targets debugEnemyWaves and PvP targets pvp_enemyUnitInfos.
		/// </summary>
		public enum UnitSelectMode
		{
			Party,
			EnemyWave,
		}
		/// <summary>
		/// Result of dispUnitButton: which button in a unit row was pressed this GUI event. None
		/// means no button was pressed. If several were pressed in one event, the one drawn last
		/// wins, because each press overwrites mode.
		/// </summary>
		public enum UnitButtonMode
		{
			UnitSelect = 0,
			UnitEdit,
			PilotPartsEdit,
			MindEdit,
			UnitAbilityEdit,
			None
		}

		/// <summary>
		/// Page size of the unit list. The last zero-based page index is computed in dispFilter.
		/// For example, 250 matches give three pages (0 to 2) and exactly 200 matches give two
		/// pages.
		/// </summary>
		public const int FilterMax	 = 100;

		/// <summary>
		/// Starts at MasterLoad, so the first Update begins loading the base data scene.
		/// </summary>
		Mode                                dispMode       = Mode.MasterLoad;
		bool                                isPvP          = false;
		/// <summary>
		/// Null until createfilter runs. Every method that reads it returns early while it is null.
		/// </summary>
		UnitFilter                          unitFilter     = null;
		/// <summary>
		/// Zero-based page index of the unit list. dispFilter clamps it to the valid range on every
		/// draw, so the prev and next buttons can never move it out of range.
		/// </summary>
		int                                 unitFilterPage = 0;
		/// <summary>
		/// Pilot chips grouped by unit id, then by chip id. createfilter builds it, and each inner
		/// dictionary starts with a key-0 entry whose name is the remove label.
		/// </summary>
		Dictionary<int, Dictionary<int, SSvPilotChipBaseData>> unitPilotChipList = null;
		/// <summary>
		/// Built by createfilter. Its id_list holds the mind ids offered for the slot currently
		/// being edited.
		/// </summary>
		MindData							unitMindList = null;
		UnitSelectMode                      unitSelectMode = UnitSelectMode.Party;
		/// <summary>
		/// Slot index into whichever info or status array the current isPvP and unitSelectMode
		/// pick. It is set just before entering UnitSelect or one of the edit screens.
		/// </summary>
		int                                 selectUnitNo   = 0;
		/// <summary>
		/// UnitInfo clicked in the unit list that is waiting for the decide panel. While it is
		/// null, dispUnitDecide draws nothing. The edit screens declare a local UnitStatus of the
		/// same name that hides this field inside them.
		/// </summary>
		UnitInfo                            selectUnit     = null;
		/// <summary>
		/// Stays None until the MasterSelect step sets it, so Update calls initializeBaseData
		/// exactly once.
		/// </summary>
		MasterType                          masterType     = MasterType.None;
		int                                 stageIndex     = 0;
		/// <summary>
		/// Static, so the choice outlives this component. createfilter passes it to the UnitFilter
		/// constructor, and dispFilter shows the mind and ability text fields only while it is on.
		/// </summary>
		static bool useDetailFilter = false;

		enum MasterType
		{
			None,
			DataBase,
			DebugParam,
		}
		
		/// <summary>
		/// Holds the normal and arena mind tables built by createfilter, plus id_list. id_list is
		/// the candidate list for one slot; dispPartySelect sets it to null when entering MindEdit,
		/// so dispMindSelect rebuilds it for the new slot.
		/// </summary>
		public class MindData
		{
			public Dictionary<int, SSvSkillMindBaseData> normal;
			public Dictionary<int, SSvSkillMindArenaBaseData> arena;
			public List<int> id_list;

			public MindData()
			{
			}

			/// <summary>
			/// True only once both tables have been built. dispMindSelect checks it before it reads
			/// id_list or the tables.
			/// </summary>
			public bool IsExists()
			{
				if (normal == null){return false;}
				if (arena == null){return false;}
				return true;
			}

			/// <summary>
			/// Formats a mind id as "id:name", looking in the arena table for PvP and in the normal
			/// table otherwise. Any id of zero or less returns the unset label without a lookup, so
			/// -1 shows as unset. An id missing from the chosen table returns the data-error label.
			/// </summary>
			public string GetText(int id , bool isPvP)
			{
				if (id <= 0){return "未設定";}
				if (isPvP)
				{
					if (arena.ContainsKey(id))
					{
						return string.Format("{0}:{1}" , id , arena[id].name);
					}
				}
				else
				{
					if (normal.ContainsKey(id))
					{
						return string.Format("{0}:{1}" , id , normal[id].name);
					}
				}
				return "データエラー";
			}
		}

		//-------------------------------
		// BattleDebugPartyに保存するデータ
		//-------------------------------
		class PartyInfoData
		{
			/// <summary>
			/// One saved slot as Json.ToObjectArray maps it from the save files. A stat of 0 means
			/// no override: UnitStatus(PartyInfoData, UnitInfo) then falls back to the unit's base
			/// value. mind_id -1 means no mind chosen.
			/// </summary>
			public int UnitID		 = 0;
			public int PrefabID		 = 0;
			public int FinishID		 = 0;
			public int hp            = 0;
			public int atk           = 0;
			public int def           = 0;
			public int agi           = 0;
			public int skill_time    = 0;
			public int move_type     = 0;
			public bool UseOmega     = false;
			public bool UseGurdian     = false;
			public bool UseMultiAssist     = false;
			public int pilot_parts_bid = 0;
			public int mind_id = -1;
			
			public bool enable_event     = false;
			public bool open_ability     = false;

			public bool max_status     = false;

			public PartyInfoData()
			{
				UnitID			 = 0;
				PrefabID		 = 0;
				FinishID		 = 0;
				hp               = 0;
				atk              = 0;
				def              = 0;
				agi              = 0;
				skill_time       = 0;
				move_type        = 0;
				UseOmega         = false;
				UseGurdian       = false;
				UseMultiAssist   = false;
				pilot_parts_bid  = 0;
				mind_id			 = -1;
				enable_event     = false;
				open_ability     = false;
				max_status       = false;
			}
		}

		/// <summary>
		/// Editable overrides for one slot, kept in arrays parallel to the slot info arrays. The
		/// edit screens reuse a status only while its UnitID, PrefabID and FinishID match the
		/// slot's unit. EditStatus applies it only when UnitID and FinishID match the built unit.
		/// </summary>
		class UnitStatus
		{
			public int UnitID		 = 0;
			public int PrefabID		 = 0;
			public int FinishID		 = 0;
			public int hp		 = 0;
			public int atk		 = 0;
			public int def		 = 0;
			public int agi		 = 0;
			public string m_name = string.Empty;
			public string w_name = string.Empty;
			public int skill_time		 = 0;
			public int move_type		 = 0;
			public bool UseOmega       = false;
			public bool UseGurdian       = false;
			public bool UseMultiAssist       = false;
			public int pilot_parts_bid  = 0;
			public int mind_id = -1;
			
			public bool enable_event     = false;
			public bool open_ability     = false;
			public bool max_status     = false;
			
			
			/// <summary>
			/// Unlike the field initializer, this constructor turns UseOmega on. The other
			/// constructors leave it at the field default, false, unless saved data sets it.
			/// </summary>
			public UnitStatus()
			{
				UnitID		 = 0;
				PrefabID		 = 0;
				FinishID		 = 0;
				hp		 = 0;
				atk		 = 0;
				def		 = 0;
				agi		 = 0;
				m_name = string.Empty;
				w_name = string.Empty;
				skill_time		 = 0;
				move_type		 = 0;
				UseOmega       = true;
				UseGurdian     = false;
				UseMultiAssist = false;
				pilot_parts_bid  = 0;
				mind_id = -1;
			
				enable_event   = false;
				open_ability   = false;
				max_status     = false;
			}

			/// <summary>
			/// Builds the default status for a party unit: ids and the base hp_s, atk_s, def_s and
			/// agi_s stats. skill_time, move_type and the flags keep their field defaults. With a
			/// null info or UnitBase it returns with all fields at their initializers.
			/// </summary>
			public UnitStatus(UnitInfo info)
			{
				if (info == null){return;}
				if (info.UnitBase == null){return;}
				
				UnitID		 = info.UnitID;
				PrefabID	 = info.PrefabID;
				FinishID	 = info.FinishID;
				hp		 = info.UnitBase.hp_s;
				atk		 = info.UnitBase.atk_s;
				def		 = info.UnitBase.def_s;
				agi		 = info.UnitBase.agi_s;
				m_name = info.UnitBase.m_name;
				w_name = info.UnitBase.w_name;
			}

			/// <summary>
			/// Builds the default status for a normal-mode enemy wave. The stats, skill_time and
			/// move_type come from the wave's Enemy record, not from the unit base. The names still
			/// come from the UnitBase. It returns early, with initializer values, if any part it
			/// reads is null.
			/// </summary>
			public UnitStatus(DebugEnemyWave enemy)
			{
				if (enemy == null){return;}
				if (enemy.Info == null){return;}
				if (enemy.Info.UnitBase == null){return;}
				if (enemy.Enemy == null){return;}

				UnitID     = enemy.Info.UnitID;
				PrefabID   = enemy.Info.PrefabID;
				FinishID   = enemy.Info.FinishID;
				hp		   = enemy.Enemy.hp;
				atk		   = enemy.Enemy.atk;
				def		   = enemy.Enemy.def;
				agi		   = enemy.Enemy.agi;
				m_name     = enemy.Info.UnitBase.m_name;
				w_name     = enemy.Info.UnitBase.w_name;
				skill_time = enemy.Enemy.skill_time;
				move_type  = enemy.Enemy.move_type;
				pilot_parts_bid = 0;
				mind_id         = -1;
				
				enable_event = false;
				open_ability = false;
				max_status   = false;
			}

			/// <summary>
			/// Restores a slot from saved data. Saved ids overwrite only when positive, otherwise
			/// they stay 0. Each stat takes the saved value when positive, or else the unit's base
			/// value. For example, saved hp 0 with hp_s 1200 gives hp 1200, and saved atk 350 gives
			/// atk 350. skill_time and move_type are copied as they are, including 0.
			/// </summary>
			public UnitStatus(PartyInfoData infoData, UnitInfo info)
			{
				if (infoData == null){return;}
				if (infoData.UnitID > 0)
				{
					UnitID = infoData.UnitID;
				}
				if (infoData.PrefabID > 0)
				{
					PrefabID = infoData.PrefabID;
				}
				if (infoData.FinishID > 0)
				{
					FinishID = infoData.FinishID;
				}
				if (infoData.hp > 0)
				{
					hp = infoData.hp;
				}
				else
				{
					hp = info.UnitBase.hp_s;
				}
				if (infoData.atk > 0)
				{
					atk = infoData.atk;
				}
				else
				{
					atk = info.UnitBase.atk_s;
				}
				if (infoData.def > 0)
				{
					def = infoData.def;
				}
				else
				{
					def = info.UnitBase.def_s;
				}
				if (infoData.agi > 0)
				{
					agi = infoData.agi;
				}
				else
				{
					agi = info.UnitBase.agi_s;
				}
				skill_time = infoData.skill_time;
				move_type  = infoData.move_type;
				if (info == null){return;}
				m_name = info.UnitBase.m_name;
				w_name = info.UnitBase.w_name;
				UseOmega         = infoData.UseOmega;
				UseGurdian       = infoData.UseGurdian;
				UseMultiAssist   = infoData.UseMultiAssist;
				pilot_parts_bid  = infoData.pilot_parts_bid;
				mind_id          = infoData.mind_id;
				enable_event     = infoData.enable_event;
				open_ability     = infoData.open_ability;
				max_status       = infoData.max_status;
			}
		}

		//------------------------------------
		// パーティ選択、エネミー選択のスクロール位置保持
		//------------------------------------
		Vector2 unitScrollPos    = Vector2.zero;
		/// <summary>
		/// Scroll positions for the title list, pilot parts list, mind list and move-type popup.
		/// OnDrag adds vertical drag deltas to the one that belongs to the active screen.
		/// </summary>
		Vector2 titleScrollPos    = Vector2.zero;
		Vector2 pilotpartsScrollPos  = Vector2.zero;
		Vector2 mindScrollPos = Vector2.zero;
		Vector2 unitEditScrollPos = Vector2.zero;

		//------------------------------------
		// パーティ選択
		//------------------------------------
		UnitInfo[] partyUnitInfos = new UnitInfo[7];

		/// <summary>
		/// Background colour per PartyNo slot: four main, two sub and the friend. dispPartySelect
		/// indexes it by slot, so it must keep PartyNo.Max entries.
		/// </summary>
		readonly string[] partySelectBgColor = new string[]
		{
			"blue",
			"blue",
			"blue",
			"blue",
			"gray",
			"gray",
			"green",
		};

		/// <summary>
		/// PvP slot arrays. Their length matches PVPPartyNo.Max, because dispPartySelect and
		/// SetPartyInfo loop to that bound while indexing them. The colour array below must stay
		/// the same length.
		/// </summary>
		UnitInfo[] pvp_partyUnitInfos = new UnitInfo[9];
		UnitInfo[] pvp_enemyUnitInfos = new UnitInfo[9];
		readonly string[] pvp_partySelectBgColor = new string[]
		{
			"blue",
			"blue",
			"blue",
			"blue",
			"blue",
			"blue",
			"blue",
			"blue",
			"blue",
		};

		//------------------------------------
		// エネミー選択
		//------------------------------------
		DebugEnemyWave[] debugEnemyWaves = new DebugEnemyWave[8];

		//------------------------------------
		// バトルルール選択
		//------------------------------------
		Dictionary<int, string> gridDic = new Dictionary<int, string>() 
			{
				{ 0, "4ライン(デフォルト)" },
				{ 1, "3ライン" },
				{ 2, "挟撃戦用グリッド" },
				{ 3, "4ライン2画面" },
				{ 4, "4ライン3画面" },
				{ 5, "3ライン2画面" },
				{ 6, "3ライン3画面" },
				{ 7, "4ライン(自軍エリア2)" },
				{ 9, "4ライン(自軍エリア1)" },
			};

		/// <summary>
		/// Selection from gridDic, kept while the screens change. In startBattle it goes through
		/// DebugGUIStyle.GetDictionaryKey to give questBase.grid.
		/// </summary>
		int gridIndex = 4;
		/// <summary>
		/// Left empty here. CreateFinisherSkill replaces it with makeStageDic once the base data is
		/// loaded, and stageIndex selects from it the same way gridIndex selects from gridDic.
		/// </summary>
		Dictionary<int, string> stageDic = new Dictionary<int, string>()
		{
        };

		//--------------------------
		// ゲーム進行時に必要な情報
		//--------------------------
		SSvQuestBaseData questBase = new SSvQuestBaseData()
		{
			id 			= 19999,
			story_id 	= 151000,
		    type 		= 1,
		    enemy_id 	= 101,
		    stage_id 	= 0,
			rule 		= 0,
			grid        = 4,
		};

		//--------------------------
		// 戦艦データ
		//--------------------------
		SSvCaptain defaultCap = new SSvCaptain()
		{
			uid 	 = 12340100,
			bid 	 = 41300012,
			is_lock  = 0,
			lv       = 40,
			limit    = 1,
			exp      = 1234,
			skl_lv   = 1
		};
		
		/// <summary>
		/// Filled by LoadPartyInfo from the first entry of the battleship save file.
		/// SetBattleShipInfo reads only index 0.
		/// </summary>
		List<SSvCaptain> saveCaptinInfos    = new List<SSvCaptain>();
		

		//-------------------------
		// セーブ・ロードパーティ情報
		//-------------------------
		Vector2 captainScrollPos = Vector2.zero;
		
		/// <summary>
		/// Saved slot data from the files. LoadPartyInfoCore replaces these arrays with whatever
		/// length the file holds, so readers check Length before they index. The UnitStatus arrays
		/// below line up with the live slot arrays by index and hold the current edits.
		/// </summary>
		PartyInfoData[] savePartyUnitInfos   = new PartyInfoData[7];
		PartyInfoData[] saveEnemyUnitInfos   = new PartyInfoData[8];
		PartyInfoData[] savePvpPartyUnitInfos   = new PartyInfoData[9];
		PartyInfoData[] savePvpEnemyUnitInfos   = new PartyInfoData[9];

		UnitStatus[] savePartyUnitStatus = new UnitStatus[7];
		UnitStatus[] saveEnemyUnitStatus = new UnitStatus[8];
		UnitStatus[] savePvpPartyUnitStatus = new UnitStatus[9];
		UnitStatus[] savePvpEnemyUnitStatus = new UnitStatus[9];

		/// <summary>
		/// Folder name under Application.persistentDataPath that holds all five save files.
		/// </summary>
		const string logPath            = "BattleDebugParty";
		const string partyFilename      = "PartyList.txt";
		const string enemyFilename      = "EnemyList.txt";

		const string pvp_partyFilename      = "PVPPartyList.txt";
		const string pvp_enemyFilename      = "PVPEnemyList.txt";
		const string battleshipFilename      = "BattleShipList.txt";

		/// <summary>
		/// Slot layout for normal mode. startBattle sends slots Main1 to Sub2 (0 to 5) as the party
		/// and slot Friend (6) as the guest. Max sizes the party loops and must equal the length of
		/// partyUnitInfos.
		/// </summary>
		enum PartyNo
		{
			Main1 = 0,
			Main2 = 1,
			Main3 = 2,
			Main4 = 3,
			Sub1 = 4,
			Sub2 = 5,
			Friend = 6,
			Max = 7,
		};

		/// <summary>
		/// Only the size of the PvP lineups is named, and it must match the length of the nine-slot
		/// PvP arrays.
		/// </summary>
		enum PVPPartyNo
		{
			Max = 9,
		};


		//---------------------------------------
		// 必殺情報
		//---------------------------------------
		BaseDataConnectMain m_BaseDataFirstMain = null;
		BaseDataConnectMain m_BaseDataSecondMain = null;
		/// <summary>
		/// Finisher skills by id, filled by CreateFinisherSkill. The normal pair feeds the non-PvP
		/// UnitFilter and every DebugEnemyWave. The arena pair feeds the PvP UnitFilter.
		/// </summary>
		Dictionary<int, SSvSkillFinisherBaseData> finnisher_dictionary      = new Dictionary<int, SSvSkillFinisherBaseData>();
		Dictionary<int, SSvSkillFinisherBaseData> finnisher_omega_dictionary = new Dictionary<int, SSvSkillFinisherBaseData>();
		Dictionary<int, SSvSkillFinisherArenaBaseData> finnisher_arena_dictionary      = new Dictionary<int, SSvSkillFinisherArenaBaseData>();
		Dictionary<int, SSvSkillFinisherArenaBaseData> finnisher_arena_omega_dictionary = new Dictionary<int, SSvSkillFinisherArenaBaseData>();

		// 戦艦
		SSvCaptain selectedCaptain    = null;
		/// <summary>
		/// selectedCaptain is the ship sent into battle. selectCaptain only switches the battleship
		/// screen: when it is non-null, the screen lists every ship to choose from.
		/// </summary>
		SSvCaptain selectCaptain      = null;
		SSvCaptainBaseData[] captainBaseDataList = null;

		protected override void OnSingletonAwake(){}
		protected override void OnSingletonDestroy(){}

		/// <summary>
		/// Resets selection and lookup state and reads the save files here, so the load-previous
		/// buttons already have data. selectedCaptain falls back to defaultCap when nothing is set.
		/// </summary>
		void Awake()
		{
			selectUnit = null;
			partyUnitInfos = new UnitInfo[7];
			LoadPartyInfo();
			unitFilter = null;
			selectCaptain = null;
			selectedCaptain = (selectedCaptain != null) ? selectedCaptain : defaultCap;

			unitPilotChipList = null;
			unitMindList = null;
		}

		void OnEnable()
		{
			// UIをタッチして、その下のskyまでタッチされたら、UIが押されたと認識させるため
			UICamera.fallThrough = gameObject;
			// Also refreshed by CreateFinisherSkill, so the ship list is there once the base data
			// is ready, even if this ran before it.
			captainBaseDataList = DataContext.captain;
		}

		void OnDisable()
		{
			// Clears the fall-through target set in OnEnable, so touches stop going to this object
			// while it is disabled.
			UICamera.fallThrough = null;
		}

		/// <summary>
		/// Load state machine. Each frame advances one step: MasterLoad, MasterLoadWait until the
		/// base data is in, then CreateSkill, then MasterSelect. MasterSelect calls initializeBaseData, which moves on to GameRuleSelect.
		/// </summary>
		void Update()
		{
			switch(dispMode)
			{
			case Mode.MasterLoad:			loadBaseData();			break;
			// loadBaseData has started the base data scene: wait for its last table.
			case Mode.MasterLoadWait:		if (m_BaseDataFirstMain.IsCompleted) dispMode = Mode.CreateSkill;			break;
			case Mode.CreateSkill:
				CreateFinisherSkill();
				dispMode = Mode.MasterSelect;
				break;
			// Runs initializeBaseData a single time. Setting masterType first keeps later frames
			// in this step from running it again, and initializeBaseData itself moves on to
			// GameRuleSelect.
			case Mode.MasterSelect:
				if(masterType == MasterType.None)
				{
					masterType = MasterType.DataBase;
					initializeBaseData();
				}
				break;
			// Entered from the rule buttons once isPvP is known. The filter and the pilot-chip and
			// mind tables depend on that choice, and on the finisher dictionaries that
			// CreateFinisherSkill built earlier.
			case Mode.InitFilter:
				createfilter();
				dispMode = Mode.PartySelect;
				break;
			}
		}

		/// <summary>
		/// Draws the screen that dispMode names. A button handled in one GUI event changes
		/// dispMode, and the new screen is drawn from the next event on. The normal-mode party
		/// screen also shows the grid and stage selectors. The unit-pick screen stacks the filter,
		/// the list and the decide panel.
		/// </summary>
		void OnGUI()
		{
			switch(dispMode)
			{
			case Mode.MasterLoadWait:	DebugGUIStyle.LabelLarge("ベースデータロード中", 1000);	break;
			case Mode.MasterSelect:		break;

			case Mode.GameRuleSelect:		dispGameRule();		break;
			case Mode.PartySelect:
				if (!isPvP)
				{
					dispRuleSelect();
				}
				dispPartySelect();
				dispPartySelectFotter();
				break;
			case Mode.UnitSelect:
				dispFilter();
				dispUnitList();
				dispUnitDecide(unitSelectMode);
				break;
			case Mode.UnitEdit:	dispUnitEdit();	break;

			case Mode.TitleSelect:	dispTitleSelect();	break;
			case Mode.EnemySelect:	dispEnemySelect();	break;
			case Mode.BattleShipSelect:	dispBattleShipSelect();	break;
			case Mode.PilotPartsEdit:		dispPilotPartsSelect();		break;
			case Mode.MindEdit:		dispMindSelect();	break;
			case Mode.UnitAbilityEdit:		dispUnitAbilitySelect();		break;
			default:
				break;
			}
		}
		
		void dispSelectMaster()
		{
			DebugGUIStyle.LabelLarge("パラメーター選択", 1000);
			DebugGUIStyle.LabelFit("※一度デバッグを選択しても、バトル終了後、サーバーに戻ります");
			GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle("gray"));
			{
				if(DebugGUIStyle.Button("サーバー", 200, 40))
					masterType = MasterType.DataBase;

				if(DebugGUIStyle.Button("デバッグ", 200, 40))
					masterType = MasterType.DebugParam;
			}
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle("pink"));
			{
				if(DebugGUIStyle.Button("タイトルへ戻る", 200, 40))
					SceneManager.ReturnToScene(SceneManager.SceneList.Title, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
			}
			GUILayout.EndHorizontal();

			if(masterType != MasterType.None)
				initializeBaseData();
		}

		/// <summary>
		/// Choosing normal or PvP resets the side to Party and goes through InitFilter, so the
		/// filter is rebuilt for that mode. Turning the detail toggle off clears the mind and
		/// ability filter text, because those fields are no longer drawn and would otherwise keep
		/// narrowing the results unseen.
		/// </summary>
		void dispGameRule()
		{
			GUILayout.BeginHorizontal();
				DebugGUIStyle.LabelLarge("ルール選択", 1000);
			GUILayout.EndHorizontal();
			
			GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle("gray"));
			{
				if(DebugGUIStyle.Button("ノーマル", 200, 40))
				{
					isPvP = false;
					unitSelectMode = UnitSelectMode.Party;
					dispMode = Mode.InitFilter;
				}
				if(DebugGUIStyle.Button("PVP", 200, 40))
				{
					isPvP = true;
					unitSelectMode = UnitSelectMode.Party;
					dispMode = Mode.InitFilter;
				}
				bool prev = useDetailFilter;
				useDetailFilter =DebugGUIStyle.Toggle(useDetailFilter , "精神・アビリティー検索");
				if (prev != useDetailFilter)
				{
					if (!useDetailFilter && unitFilter != null)
					{
						unitFilter.Selection.MindFilter = string.Empty;
						unitFilter.Selection.AbilityFilter = string.Empty;
					}
				}
			}
			GUILayout.EndHorizontal();

			GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle("pink"));
			{
				if(DebugGUIStyle.Button("タイトルへ戻る", 200, 40))
					SceneManager.ReturnToScene(SceneManager.SceneList.Title, SceneManager.Type.Object, true, 0.3f, true, true, false, true);
			}
			GUILayout.EndHorizontal();
		}

		/// <summary>
		/// Binds the filter's selection fields to controls on every draw, then calls UpdatePickup
		/// to recompute PickUpList. The prefab-id text is stripped of non-digits after drawing, so
		/// "12a3" becomes "123". Pressing the title selector's push opens the full title list.
		/// </summary>
		void dispFilter()
		{
			if(unitFilter           == null) return;
			if(unitFilter.Selection == null) return;
			
			GUILayout.BeginVertical();
			{
				GUILayout.BeginHorizontal();
				{
					bool is_press = false;
					unitFilter.Selection.TitleIndex = DebugGUIStyle.SelectLRPush("【作品】", unitFilter.Selection.TitleIndex, unitFilter.TitleItems, out is_press, 300);
					if(is_press)
					{
						titleScrollPos = Vector2.zero;
						dispMode       = Mode.TitleSelect;
					}
				}
				GUILayout.EndHorizontal();

				GUILayout.BeginHorizontal();
				if(DebugGUIStyle.Button("Reset", 100, 40))
				{
					unitFilter.Reset();
					unitScrollPos    = Vector2.zero;
					unitFilterPage   = 0;
				}
				unitFilter.Selection.NameFilter   = DebugGUIStyle.TextFieldLabel("【機体・パイロット・武器】", unitFilter.Selection.NameFilter, 200, 30);
				unitFilter.Selection.UnitIDFilter   = DebugGUIStyle.TextFieldLabel("【UnitID】", unitFilter.Selection.UnitIDFilter, 200, 30);
				unitFilter.Selection.PrefabIDFilter = DebugGUIStyle.TextFieldLabel("【PfbID】" , unitFilter.Selection.PrefabIDFilter , 200, 30);
				GUILayout.EndHorizontal();

				if (useDetailFilter)
				{
					GUILayout.BeginHorizontal();
						unitFilter.Selection.MindFilter	   = DebugGUIStyle.TextFieldLabel("【精神ID・精神名】", unitFilter.Selection.MindFilter, 200, 30);
						unitFilter.Selection.AbilityFilter   = DebugGUIStyle.TextFieldLabel("【アビリティーID・アビリティー名】", unitFilter.Selection.AbilityFilter, 200, 30);
					GUILayout.EndHorizontal();
				}
				unitFilter.Selection.PrefabIDFilter = Regex.Replace(unitFilter.Selection.PrefabIDFilter, "[^0-9]", string.Empty);

				unitFilter.Selection.RareIndexFlags   = DebugGUIStyle.SelecMulitList("【レアリティ】", unitFilter.Selection.RareIndexFlags, unitFilter.RareItems, 80);
				unitFilter.Selection.RoleIndexFlags   = DebugGUIStyle.SelecMulitList("【タイプ】", unitFilter.Selection.RoleIndexFlags, unitFilter.RoleItems, 150);
				unitFilter.Selection.FinishTypeIndexFlags   = DebugGUIStyle.SelecMulitList("【必殺技】", unitFilter.Selection.FinishTypeIndexFlags, unitFilter.FinishTypeItem , 120 , 9);
				GUILayout.BeginHorizontal();
				{
					// limit is the last zero-based page index. 250 matches give 250/100 = 2 (three
					// pages). 200 give 2, reduced to 1 because the last page would be empty. 0
					// matches give 0, shown as page 1 / 1.
					var max = unitFilter.PickUpList.Count;
					var limit = (max / FilterMax);
					if(limit > 0 && max % FilterMax == 0)
						limit--;
					DebugGUIStyle.LabelFit("【条件に一致するユニット】 " + max + "件  【ページ番号】");
					GUILayout.Space(10.0f);
					if(DebugGUIStyle.ButtonSmall("前へ", 50, 30))
						unitFilterPage--;
					GUILayout.Space(10.0f);
					DebugGUIStyle.LabelFit(" " + (unitFilterPage + 1) + " / " + (limit + 1) + " ");
					GUILayout.Space(10.0f);
					if(DebugGUIStyle.ButtonSmall("次へ", 50, 30))
						unitFilterPage++;
					GUILayout.Space(10.0f);
					// The clamp comes after both buttons, so prev on page 0 or next on the last
					// page has no effect. It also pulls the page back when a narrower filter
					// shrinks the list.
					unitFilterPage = Mathf.Clamp(unitFilterPage, 0, limit);

					var select_unit = unitFilter.PickUpList.Skip(unitFilterPage * FilterMax).Take(FilterMax);
					var fv = select_unit.FirstOrDefault();
					var lv = select_unit.LastOrDefault();

					// Shows the UnitID range of the current page. An empty page gives 0 - 0.
					var f = fv != null ? fv.UnitID : 0;
					var l = lv != null ? lv.UnitID : 0;

					DebugGUIStyle.LabelFit("【表示ユニットID範囲】" + f + " - " + l);
				}
				GUILayout.EndHorizontal();
			}
			GUILayout.EndVertical();
			unitFilter.UpdatePickup(false);
		}

		/// <summary>
		/// Draws the current page of matches. The band colour flips each time UnitID changes from
		/// one row to the next, so consecutive rows of the same unit share a colour. A click only
		/// sets selectUnit; the decide panel commits it.
		/// </summary>
		void dispUnitList()
		{
			if(unitFilter           == null) return;
			if(unitFilter.Selection == null) return;
			if(unitFilter.PickUpList.Count == 0) return;

			unitScrollPos = GUILayout.BeginScrollView(unitScrollPos, DebugGUIStyle.BoxStyle(string.Empty));
			{
				var unit_id = 0;
				var mark    = "gray";
				var select_unit = unitFilter.PickUpList.Skip(unitFilterPage * FilterMax).Take(FilterMax);
				foreach(var item in select_unit)
				{
					if(item.UnitID != unit_id)
					{
						mark    = (mark == "gray") ? "blue" : "gray";
						unit_id = item.UnitID;
					}

					if(dispUnitButton(item, null, mark) == UnitButtonMode.UnitSelect)
						selectUnit = item;
				}
			}
			GUILayout.EndScrollView();
		}

		/// <summary>
		/// Commits selectUnit to slot selectUnitNo of the side being chosen. A status is created
		/// only when the slot has none. An older status from a different unit is kept, and the edit
		/// screens later replace it because its ids no longer match. Remove clears both the info
		/// and the status. Cancel clears the candidate and stays on this screen.
		/// </summary>
		void dispUnitDecide(UnitSelectMode unitMode)
		{
			if (selectUnit == null){return;}

			UnitInfo[] partyInfos = partyUnitInfos;
			UnitStatus[] unitStatus = savePartyUnitStatus;
			DebugEnemyWave[] enemyWaves = debugEnemyWaves;
			UnitInfo[] enemyInfos = pvp_enemyUnitInfos;
			UnitStatus[] enemyStatus = saveEnemyUnitStatus;
			if (isPvP)
			{
				partyInfos = pvp_partyUnitInfos;
				unitStatus = savePvpPartyUnitStatus;
				enemyStatus = savePvpEnemyUnitStatus;
			}

			bool refresh = false;
			GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("pink"));
			{
				dispUnitButton(selectUnit, null, "gray");
				GUILayout.BeginHorizontal();
				{
					if (DebugGUIStyle.Button("決定", 200, 40))
					{
						if ((unitMode == UnitSelectMode.Party))
						{
							partyInfos[selectUnitNo] = selectUnit;
							if (unitStatus[selectUnitNo] == null)
							{//初期化
								unitStatus[selectUnitNo] = new UnitStatus(partyInfos[selectUnitNo]);
							}
						}
						else
						{
							if (isPvP)
							{
								enemyInfos[selectUnitNo] = selectUnit;
								if (enemyStatus[selectUnitNo] == null)
								{
									enemyStatus[selectUnitNo] = new UnitStatus(enemyInfos[selectUnitNo]);
								}
							}
							else
							{
								// Normal-mode enemies are stored as a fresh DebugEnemyWave built
								// for this slot, and the old wave is dropped. Their status array
								// is not touched here.
								enemyWaves[selectUnitNo] = new DebugEnemyWave(finnisher_dictionary, finnisher_omega_dictionary , selectUnitNo, selectUnit);
							}
						}
						refresh = true;
					}
					if (DebugGUIStyle.Button("キャンセル", 200, 40))
					{
						selectUnit   = null;
					}
					if (DebugGUIStyle.Button("外す", 200, 40))
					{
						if ((unitMode == UnitSelectMode.Party))
						{
							partyInfos[selectUnitNo] = null;
							unitStatus[selectUnitNo] = null;
						}
						else
						{
							if (isPvP)
							{
								enemyInfos[selectUnitNo] = null;
								enemyStatus[selectUnitNo] = null;
							}
							else
							{
								enemyWaves[selectUnitNo] = null;
							}		
						}
						refresh = true;
					}
					if (DebugGUIStyle.Button("戻る", 200, 40))
					{
						selectUnit   = null;
						refresh = true;
					}
				}
				GUILayout.EndHorizontal();
			}
			GUILayout.EndVertical();

			// Decide, Remove and Back return to the screen the slot came from: the party screen,
			// which also lists PvP enemies, or the normal enemy screen.
			if (refresh)
			{
				if ((unitMode == UnitSelectMode.Party))
				{
					dispMode = Mode.PartySelect;
				}
				else
				{
					if (isPvP)
					{
						dispMode = Mode.PartySelect;
					}
					else
					{
						dispMode = Mode.EnemySelect;
					}					
				}
			}
		}

		/// <summary>
		/// Draws one unit row and reports which of its buttons was pressed. callback_funck is drawn
		/// inside the row, between the name and "+". A FinishType of 0 forces a red background and
		/// a note. The second row, with ability, pilot parts and mind, appears only on the party
		/// screen or on the PvP enemy screen. It reads status, which may be null.
		/// </summary>
		UnitButtonMode dispUnitButton( UnitInfo info , UnitStatus status , string bgName , System.Action callback_funck = null )
		{
			float size = 30;
			if (dispMode == Mode.PartySelect || isPvP)
			{
				size = 25;
			}
			var finishTypeNote = string.Empty;
			if(info.FinishType == 0)
			{
				bgName = "red";
				finishTypeNote = "※必殺タイプ=0";
			}

			UnitButtonMode mode = UnitButtonMode.None;
			GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle(bgName));
			{
				var name = string.Format("{0}【{1}】{2} / {3}" , info.UnitID , ItemContext.GetRarityName(info.UnitBase.rarity) , info.UnitBase.m_name , info.UnitBase.w_name);
				if (DebugGUIStyle.ButtonLeft(name, 700, size))
				{
					mode = UnitButtonMode.UnitSelect;
				}

				if(callback_funck != null)
				{
					callback_funck();
				}

				// The unit-pick list has no edit button. Pressing "+" also closes the move-type
				// popup, so the edit screen opens with it closed.
				if(dispMode != Mode.UnitSelect)
				{
					if(DebugGUIStyle.Button("+", size, size))
					{
						mode = UnitButtonMode.UnitEdit;
						unitEdit_popup_movetype = false;
					}
				}
				var prefabLabel = string.Format("pID:{0} / {1} {2}"  , info.PrefabID, info.FinishName, finishTypeNote);
				DebugGUIStyle.LabelFit(prefabLabel);
			}
			GUILayout.EndHorizontal();

			if (dispMode == Mode.PartySelect || (isPvP && dispMode == Mode.EnemySelect))
			{
				GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle(bgName));
				{
					GUILayout.Space(50);
					if(DebugGUIStyle.ButtonLeft("アビリティー", 140, 20))
					{
						mode = UnitButtonMode.UnitAbilityEdit;
					}
					var pilot_parts_name = "パイロットパーツ:未設定";
					// The label stays unset when there is no status or no chip id, and shows the
					// data-error label when the unit's chip table lacks that id. For example, bid
					// 0 after choosing remove shows unset.
					if (status != null && status.pilot_parts_bid > 0)
					{
						if (unitPilotChipList != null && unitPilotChipList.ContainsKey(info.UnitID) && unitPilotChipList[info.UnitID].ContainsKey(status.pilot_parts_bid))
						{
							var chip = unitPilotChipList[info.UnitID][status.pilot_parts_bid];
							pilot_parts_name = string.Format("{0}:{1}", chip.pilot_chip_id, chip.pilot_chip_name);
						}
						else
						{
							pilot_parts_name = "パイロットパーツ:データエラー";
						}
					}
					if (DebugGUIStyle.ButtonLeft(pilot_parts_name, 300, 20))
					{
						mode = UnitButtonMode.PilotPartsEdit;
					}
					var mind_name = "精神:未設定";
					if (status != null && status.mind_id > 0)
					{
						mind_name = unitMindList.GetText( status.mind_id , isPvP );
					}
					if (DebugGUIStyle.ButtonLeft(mind_name, 300, 20))
					{
						mode = UnitButtonMode.MindEdit;
					}
				}
				GUILayout.EndHorizontal();

			}
			return mode;
		}

		/// <summary>
		/// Grid and stage selectors, drawn only in normal mode. startBattle reads their indices
		/// back into questBase.
		/// </summary>
		void dispRuleSelect()
		{
			DebugGUIStyle.LabelLarge("バトルルール選択", 1000);
			GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle("blue"));
				gridIndex = DebugGUIStyle.SelectLR("グリッド選択", gridIndex, gridDic, 200);
				stageIndex= DebugGUIStyle.SelectLR("ステージ選択", stageIndex, stageDic, 300);
			GUILayout.EndVertical();
		}

		/// <summary>
		/// Lists every slot of the side being chosen. In PvP, unitSelectMode swaps between the
		/// party arrays and the enemy arrays. An empty slot opens the unit list. A filled slot
		/// draws a unit row, and the pressed button records the slot and opens the matching screen.
		/// </summary>
		void dispPartySelect() 
		{
			if(unitSelectMode == UnitSelectMode.Party)
			{
				DebugGUIStyle.LabelLarge("パーティ選択", 1000);
			}
			else
			{
				DebugGUIStyle.LabelLarge("敵パーティ選択", 1000);
			}
			GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("blue"));
			{
				int partyMax = (int)PartyNo.Max;
				UnitInfo[] partyInfos = partyUnitInfos;
				UnitStatus[] unitStatus = savePartyUnitStatus;
				string[] partyColors = partySelectBgColor;
				if (isPvP)
				{
					partyMax = (int)PVPPartyNo.Max;
					partyInfos = pvp_partyUnitInfos;
					unitStatus = savePvpPartyUnitStatus;
					//敵情報の呼ぶなら
					if (unitSelectMode == UnitSelectMode.EnemyWave)
					{
						partyInfos = pvp_enemyUnitInfos;
						unitStatus = savePvpEnemyUnitStatus;
					}
					partyColors = pvp_partySelectBgColor;
				}
				for (int partyNo = 0; partyNo < partyMax; partyNo++)
				{
					var info = partyInfos[partyNo];
					var status= unitStatus[partyNo];
					var bgColor = partyColors[partyNo];
					if (info == null)
					{
						GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle(bgColor));
						{
							if (DebugGUIStyle.Button("※未選択", 1000, 40))
							{
								selectUnitNo = partyNo;
								dispMode     = Mode.UnitSelect;
							}
						}
						GUILayout.EndHorizontal();
					}
					else
					{
						// The lambda runs inside dispUnitButton during this same iteration, so it
						// sees the current partyNo, info and status. In PvP, Guardian is offered
						// only on enemy slot 0 and MultiAssist only on party slot 0, because
						// startBattle reads those flags only from slot 0.
						switch (dispUnitButton(info, status, bgColor, () =>
						{
							if (info.HasOmega)
							{
								status.UseOmega = DebugGUIStyle.Toggle(status.UseOmega, "Ω");
							}

							if(isPvP)
							{
								if (partyNo == 0 && unitSelectMode == DebugUnitSelect.UnitSelectMode.EnemyWave)
								{
									status.UseGurdian = DebugGUIStyle.Toggle(status.UseGurdian, "Guardian");
								}

								if (partyNo == 0 && unitSelectMode == DebugUnitSelect.UnitSelectMode.Party)
								{
									status.UseMultiAssist = DebugGUIStyle.Toggle(status.UseMultiAssist, "MultiAssist");
								}
							}
						}))
						{
							case UnitButtonMode.UnitSelect:
								selectUnitNo = partyNo;
								dispMode = Mode.UnitSelect;
								break;
							case UnitButtonMode.UnitEdit:
								selectUnitNo = partyNo;
								dispMode = Mode.UnitEdit;
								break;
							case UnitButtonMode.UnitAbilityEdit:
								selectUnitNo = partyNo;
								dispMode = Mode.UnitAbilityEdit;
								break;
							case UnitButtonMode.PilotPartsEdit:
								selectUnitNo = partyNo;
								dispMode = Mode.PilotPartsEdit;
								break;
							case UnitButtonMode.MindEdit:
								// Clearing id_list makes dispMindSelect rebuild the candidate list
								// for this slot instead of reusing the previous slot's list.
								unitMindList.id_list = null;
								selectUnitNo = partyNo;
								dispMode = Mode.MindEdit;
								break;
						}
					}
				}
			}
			GUILayout.EndVertical();
		}

		/// <summary>
		/// Has two states. While selectCaptain is null, it shows the chosen ship, or the unset
		/// label, as one button that opens the list. In list mode, remove clears the ship, and
		/// picking an entry converts it into a new captain and closes the list.
		/// </summary>
		void dispBattleShipSelect()
		{
			DebugGUIStyle.LabelLarge("戦艦選択", 1000);
			string bgColor = "blue";
			if (selectCaptain != null)
			{
				bgColor = "green";
			}
			GUILayout.BeginVertical(DebugGUIStyle.BoxStyle(bgColor));
			{
				{
					if (selectCaptain == null)
					{
						string name = "※未選択";
						if (selectedCaptain != null)
						{
							var bdata = DataContext.GetCaptainBaseData(selectedCaptain.bid, false);
							if (bdata != null)
							{
								name = GetDispCaptainName(bdata);
							}
						}

						if (DebugGUIStyle.Button(name, 1000f, 40f))
						{
							selectCaptain = selectedCaptain;
						}
					}
					else
					{
						using (var scroll = new GUILayout.ScrollViewScope(captainScrollPos))
						{
							captainScrollPos = scroll.scrollPosition;
							if (DebugGUIStyle.Button("外す", 1000f, 40f))
							{
								selectedCaptain = null;
								selectCaptain = null;
							}
							var max = captainBaseDataList.Length;
							for (int i = 0; i < max; i++)
							{
								var cap = captainBaseDataList[i];
								{
									if (DebugGUIStyle.Button(GetDispCaptainName(cap), 1000f, 40f))
									{
										selectedCaptain = ConvertCaptainDataFromBaseData(cap);
										selectCaptain = null;
									}
								}
							}
						}
					}
				}
			}
			GUILayout.EndVertical();

			GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle("pink"));
			{
				if (DebugGUIStyle.Button("パーティ選択へ戻る", 200, 40))
				{
					selectCaptain = null;
					unitSelectMode = UnitSelectMode.Party;
					dispMode = Mode.PartySelect;
				}	
				if(DebugGUIStyle.Button("前回の設定呼び出し", 200, 40))
				{
					selectCaptain = null;
					// Takes the first saved captain if the file had one. Otherwise selectedCaptain
					// keeps its current value.
					SetBattleShipInfo();
				}	
				if(DebugGUIStyle.Button("デフォルトに戻す", 200, 40))
				{
					selectCaptain = null;
					selectedCaptain = defaultCap;
				}	
			}
			GUILayout.EndHorizontal();
		}
		
		void dispPilotPartsSelect()
		{
			// The same slot resolution is used by every edit screen. In PvP the enemy side uses
			// the pvp_enemy infos and stores its status in the PvP enemy-status array picked
			// below.
			UnitInfo[] partyInfos = partyUnitInfos;
			UnitStatus[] unitStatus = savePartyUnitStatus;
			DebugEnemyWave[] enemyWaves = debugEnemyWaves;
			UnitStatus[] enemyStatus = saveEnemyUnitStatus;
			if (isPvP)
			{
				partyInfos = pvp_partyUnitInfos;
				unitStatus = savePvpPartyUnitStatus;
				if (unitSelectMode == UnitSelectMode.EnemyWave)
				{
					partyInfos = pvp_enemyUnitInfos;
					unitStatus = savePvpEnemyUnitStatus;
				}
				enemyStatus = savePvpEnemyUnitStatus;
			}

			DebugGUIStyle.LabelLarge("パイロットパーツ設定", 1000);
			UnitStatus selectUnit = null;
			GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("blue"));
			{
				// Resolves the status being edited. The slot's status is reused only when it
				// exists and its UnitID, PrefabID and FinishID all match the slot's unit.
				// Otherwise a new default status replaces it, which drops edits made for a unit
				// that has since been swapped out. In PvP the first branch always applies, so the
				// wave branch serves normal enemies only.
				if (unitSelectMode == UnitSelectMode.Party || isPvP)
				{
					if (selectUnitNo < partyInfos.Length)
					{
						bool setted = false;
						if (partyInfos[selectUnitNo] == null)
						{
						}
						else if (unitStatus[selectUnitNo] == null)
						{

						}
						else if (unitStatus[selectUnitNo].UnitID != partyInfos[selectUnitNo].UnitID
							|| unitStatus[selectUnitNo].PrefabID != partyInfos[selectUnitNo].PrefabID
							|| unitStatus[selectUnitNo].FinishID != partyInfos[selectUnitNo].FinishID
							)
						{

						}
						else
						{
							setted = true;
							selectUnit = unitStatus[selectUnitNo];
						}
						if (!setted)
						{
							if (partyInfos[selectUnitNo] != null)
							{
								unitStatus[selectUnitNo] = new UnitStatus(partyInfos[selectUnitNo]);
								selectUnit = unitStatus[selectUnitNo];
							}
						}
					}
				}
				else if (unitSelectMode == UnitSelectMode.EnemyWave && selectUnitNo < enemyWaves.Length)
				{
					bool setted    = false;
					if (enemyWaves[selectUnitNo] == null)
					{
					}
					else if (enemyWaves[selectUnitNo].Info == null)
					{
					
					}
					else if (enemyStatus[selectUnitNo] == null)
					{
					
					}
					else if (enemyStatus[selectUnitNo].UnitID != enemyWaves[selectUnitNo].Info.UnitID
						|| enemyStatus[selectUnitNo].PrefabID != enemyWaves[selectUnitNo].Info.PrefabID
						|| enemyStatus[selectUnitNo].FinishID != enemyWaves[selectUnitNo].Info.FinishID
						)
					{
					
					}
					else
					{
						setted = true;
						selectUnit = enemyStatus[selectUnitNo];
					}
					if (!setted)
					{
						if (enemyWaves[selectUnitNo] != null)
						{
							enemyStatus[selectUnitNo] = new UnitStatus(enemyWaves[selectUnitNo]);
							selectUnit = enemyStatus[selectUnitNo];
						}
					}
				}

			}
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			{
				if (selectUnit != null)
				{
					if (unitPilotChipList == null)
					{
						DebugGUIStyle.LabelLarge("パイロットパーツの情報がありません", 1000);
					}
					else
					{
						GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("blue"));
						{
							string baseName = string.Format("{0} {1} / {2}", selectUnit.UnitID, selectUnit.m_name, selectUnit.w_name);
							DebugGUIStyle.Label(baseName, 200);
							dispPilotParts(selectUnit.UnitID , selectUnit.pilot_parts_bid);							
						}
						GUILayout.EndVertical();
						GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("gray"));
						{
							using(var scroll = new GUILayout.ScrollViewScope( pilotpartsScrollPos , DebugGUIStyle.BoxStyle(string.Empty) ))
							{
								pilotpartsScrollPos = scroll.scrollPosition;
								// Lists every chip mapped to the unit, including the key-0 remove
								// entry. Choosing that entry sets bid 0, which dispPilotParts and
								// EditStatus treat as no chip.
								if (unitPilotChipList.ContainsKey(selectUnit.UnitID))
								{
									var chips = unitPilotChipList[selectUnit.UnitID];
									foreach (var key in chips.Keys)
									{
										var select_chip = chips[key];
										if (DebugGUIStyle.Button(string.Format("{0}:{1}", select_chip.pilot_chip_id, select_chip.pilot_chip_name), 200, 40))
										{
											selectUnit.pilot_parts_bid = select_chip.pilot_chip_id;
										}
									}
								}
								else
								{
									DebugGUIStyle.LabelLarge("設定できるパイロットパーツはありません", 1000);
								}
							}
						}
						GUILayout.EndVertical();
					}
				}
				else
				{
					DebugGUIStyle.LabelLarge("ユニット情報が無効です", 1000);
				}
			}
			GUILayout.EndVertical();

			dispEtcEditFotter(ref unitStatus, ref partyInfos, ref enemyStatus, ref enemyWaves);
		}

		/// <summary>
		/// Shows the current chip in one of three ways. Bid 0 or less shows unset. A unit with no
		/// chip table shows one missing message. A table without that bid shows the same message
		/// with "!!" added.
		/// </summary>
		void dispPilotParts(int unit_id, int pilot_parts_bid)
		{
			if (pilot_parts_bid <= 0)
			{
				DebugGUIStyle.LabelLarge("未設定", 1000);
			}
			else if (unitPilotChipList.ContainsKey(unit_id))
			{
				var chips = unitPilotChipList[unit_id];
				if (chips.ContainsKey(pilot_parts_bid))
				{
					var chip = chips[pilot_parts_bid];
					DebugGUIStyle.LabelLarge(string.Format("{0}:{1}", chip.pilot_chip_id, chip.pilot_chip_name), 200);
				}
				else
				{
					DebugGUIStyle.LabelLarge("設定していたパイロットパーツがありません!!", 1000);
				}
			}
			else
			{
				DebugGUIStyle.LabelLarge("設定していたパイロットパーツがありません", 1000);
			}
		}


		/// <summary>
		/// Uses the same status resolution as the pilot parts screen, then offers the slot's
		/// candidate minds. id_list is built lazily from the unit and its current chip, once per
		/// visit, so changing the chip affects the list only after reopening this screen.
		/// </summary>
		void dispMindSelect()
		{
			UnitInfo[] partyInfos = partyUnitInfos;
			UnitStatus[] unitStatus = savePartyUnitStatus;
			DebugEnemyWave[] enemyWaves = debugEnemyWaves;
			UnitStatus[] enemyStatus = saveEnemyUnitStatus;
			if (isPvP)
			{
				partyInfos = pvp_partyUnitInfos;
				unitStatus = savePvpPartyUnitStatus;
				if (unitSelectMode == UnitSelectMode.EnemyWave)
				{
					partyInfos = pvp_enemyUnitInfos;
					unitStatus = savePvpEnemyUnitStatus;
				}
				enemyStatus = savePvpEnemyUnitStatus;
			}

			DebugGUIStyle.LabelLarge("精神設定",1000);
			UnitStatus selectUnit = null;
			GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("blue"));
			{
				if (unitSelectMode == UnitSelectMode.Party || isPvP)
				{
					if (selectUnitNo < partyInfos.Length)
					{
						bool setted = false;
						if (partyInfos[selectUnitNo] == null)
						{
						}
						else if (unitStatus[selectUnitNo] == null)
						{

						}
						else if (unitStatus[selectUnitNo].UnitID != partyInfos[selectUnitNo].UnitID
							|| unitStatus[selectUnitNo].PrefabID != partyInfos[selectUnitNo].PrefabID
							|| unitStatus[selectUnitNo].FinishID != partyInfos[selectUnitNo].FinishID
							)
						{

						}
						else
						{
							setted = true;
							selectUnit = unitStatus[selectUnitNo];
						}
						if (!setted)
						{
							if (partyInfos[selectUnitNo] != null)
							{
								unitStatus[selectUnitNo] = new UnitStatus(partyInfos[selectUnitNo]);
								selectUnit = unitStatus[selectUnitNo];
							}
						}
					}
				}
				else if (unitSelectMode == UnitSelectMode.EnemyWave && selectUnitNo < enemyWaves.Length)
				{
					bool setted = false;
					if (enemyWaves[selectUnitNo] == null)
					{
					}
					else if (enemyWaves[selectUnitNo].Info == null)
					{

					}
					else if (enemyStatus[selectUnitNo] == null)
					{

					}
					else if (enemyStatus[selectUnitNo].UnitID != enemyWaves[selectUnitNo].Info.UnitID
						|| enemyStatus[selectUnitNo].PrefabID != enemyWaves[selectUnitNo].Info.PrefabID
						|| enemyStatus[selectUnitNo].FinishID != enemyWaves[selectUnitNo].Info.FinishID
						)
					{

					}
					else
					{
						setted = true;
						selectUnit = enemyStatus[selectUnitNo];
					}
					if (!setted)
					{
						if (enemyWaves[selectUnitNo] != null)
						{
							enemyStatus[selectUnitNo] = new UnitStatus(enemyWaves[selectUnitNo]);
							selectUnit = enemyStatus[selectUnitNo];
						}
					}
				}

			}
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			{
				if (selectUnit != null)
				{
					if (!unitMindList.IsExists())
					{
						DebugGUIStyle.LabelLarge("精神の情報がありません", 1000);
					}
					else
					{
						if (unitMindList.id_list == null)
						{
							CreateMindIdList(selectUnit.UnitID, selectUnit.pilot_parts_bid , isPvP);
						}
						GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("blue"));
						{
							string baseName = string.Format("{0} {1} / {2}", selectUnit.UnitID, selectUnit.m_name, selectUnit.w_name);
							DebugGUIStyle.Label(baseName, 200);
							DebugGUIStyle.LabelLarge(unitMindList.GetText(selectUnit.mind_id , isPvP), 1000);
						}
						GUILayout.EndVertical();
						GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("gray"));
						{
							using (var scroll = new GUILayout.ScrollViewScope(mindScrollPos , DebugGUIStyle.BoxStyle(string.Empty)))
							{
								mindScrollPos = pilotpartsScrollPos = scroll.scrollPosition;
								if ((unitMindList.id_list.Count > 0))
								{
									foreach(var id in unitMindList.id_list)
									{
										// Names come from the arena table in PvP and from the
										// normal table otherwise. The -1 entry reads as unset, so
										// choosing it clears the mind.
										if(DebugGUIStyle.Button(unitMindList.GetText(id , isPvP), 200, 40))
										{
											selectUnit.mind_id = id;
										}
									}
								}
								else
								{
									DebugGUIStyle.LabelLarge("設定できる精神はありません", 1000);
								}
							}
						}
						GUILayout.EndVertical();
					}
				}
				else
				{
					DebugGUIStyle.LabelLarge("ユニット情報が無効です", 1000);
				}
			}
			GUILayout.EndVertical();

			dispEtcEditFotter(ref unitStatus, ref partyInfos, ref enemyStatus, ref enemyWaves);
		}

		/// <summary>
		/// Builds the candidate mind ids in order: -1 for none, the unit's three mind skills, their
		/// omega versions, and then the chip's three skills with their omega versions. The chip's
		/// ids are added only when a chip is set and the unit has a chip table. What AddSafely does
		/// with repeated or zero ids depends on that extension.
		/// </summary>
		public void CreateMindIdList( int unit_id , int pilot_parts_id , bool isPVP )
		{
			unitMindList.id_list = new List<int>();
			unitMindList.id_list.AddSafely(-1);
			SSvUnitBaseData unit = DataContext.GetUnitBaseData(unit_id, false);
			unitMindList.id_list.AddSafely(unit.skl_m1);
			unitMindList.id_list.AddSafely(unit.skl_m2);
			unitMindList.id_list.AddSafely(unit.skl_m3);
			unitMindList.id_list.AddSafely(unit.skl_m1_omega);
			unitMindList.id_list.AddSafely(unit.skl_m2_omega);
			unitMindList.id_list.AddSafely(unit.skl_m3_omega);

			if (pilot_parts_id > 0 && unitPilotChipList != null && unitPilotChipList.ContainsKey(unit_id))
			{
				var chips = unitPilotChipList[unit_id];
				var chip = chips[pilot_parts_id];
				unitMindList.id_list.AddSafely(chip.m_skill_id1);
				unitMindList.id_list.AddSafely(chip.m_skill_id1_omega);
				unitMindList.id_list.AddSafely(chip.m_skill_id2);
				unitMindList.id_list.AddSafely(chip.m_skill_id2_omega);
				unitMindList.id_list.AddSafely(chip.m_skill_id3);
				unitMindList.id_list.AddSafely(chip.m_skill_id3_omega);
			}
		}
		
		/// <summary>
		/// Uses the same status resolution as the other edit screens, then exposes two flags.
		/// EditStatus turns open_ability into a max-status unit with all four ability flags set. In
		/// PvP, startBattle turns enable_event into an event-ability id.
		/// </summary>
		void dispUnitAbilitySelect()
		{
			UnitInfo[] partyInfos = partyUnitInfos;
			UnitStatus[] unitStatus = savePartyUnitStatus;
			DebugEnemyWave[] enemyWaves = debugEnemyWaves;
			UnitStatus[] enemyStatus = saveEnemyUnitStatus;
			if (isPvP)
			{
				partyInfos = pvp_partyUnitInfos;
				unitStatus = savePvpPartyUnitStatus;
				if (unitSelectMode == UnitSelectMode.EnemyWave)
				{
					partyInfos = pvp_enemyUnitInfos;
					unitStatus = savePvpEnemyUnitStatus;
				}
				enemyStatus = savePvpEnemyUnitStatus;
			}

			DebugGUIStyle.LabelLarge("アビリティ設定", 1000);
			UnitStatus selectUnit = null;
			GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("blue"));
			{
				if (unitSelectMode == UnitSelectMode.Party || isPvP)
				{
					if (selectUnitNo < partyInfos.Length)
					{
						bool setted = false;
						if (partyInfos[selectUnitNo] == null)
						{
						}
						else if (unitStatus[selectUnitNo] == null)
						{

						}
						else if (unitStatus[selectUnitNo].UnitID != partyInfos[selectUnitNo].UnitID
							|| unitStatus[selectUnitNo].PrefabID != partyInfos[selectUnitNo].PrefabID
							|| unitStatus[selectUnitNo].FinishID != partyInfos[selectUnitNo].FinishID
							)
						{

						}
						else
						{
							setted = true;
							selectUnit = unitStatus[selectUnitNo];
						}
						if (!setted)
						{
							if (partyInfos[selectUnitNo] != null)
							{
								unitStatus[selectUnitNo] = new UnitStatus(partyInfos[selectUnitNo]);
								selectUnit = unitStatus[selectUnitNo];
							}
						}
					}
				}
				else if (unitSelectMode == UnitSelectMode.EnemyWave && selectUnitNo < enemyWaves.Length)
				{
					bool setted = false;
					if (enemyWaves[selectUnitNo] == null)
					{
					}
					else if (enemyWaves[selectUnitNo].Info == null)
					{

					}
					else if (enemyStatus[selectUnitNo] == null)
					{

					}
					else if (enemyStatus[selectUnitNo].UnitID != enemyWaves[selectUnitNo].Info.UnitID
						|| enemyStatus[selectUnitNo].PrefabID != enemyWaves[selectUnitNo].Info.PrefabID
						|| enemyStatus[selectUnitNo].FinishID != enemyWaves[selectUnitNo].Info.FinishID
						)
					{

					}
					else
					{
						setted = true;
						selectUnit = enemyStatus[selectUnitNo];
					}
					if (!setted)
					{
						if (enemyWaves[selectUnitNo] != null)
						{
							enemyStatus[selectUnitNo] = new UnitStatus(enemyWaves[selectUnitNo]);
							selectUnit = enemyStatus[selectUnitNo];
						}
					}
				}

			}
			GUILayout.EndVertical();

			GUILayout.BeginVertical();
			{
				if (selectUnit != null)
				{
					GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("blue"));
					{
						string baseName = string.Format("{0} {1} / {2}", selectUnit.UnitID, selectUnit.m_name, selectUnit.w_name);
						DebugGUIStyle.Label(baseName, 200);
					}
					GUILayout.EndVertical();
					GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("gray"));
					{
						selectUnit.enable_event = DebugGUIStyle.Toggle(selectUnit.enable_event, "EventAbility");
						selectUnit.open_ability = DebugGUIStyle.Toggle(selectUnit.open_ability, "アビリティー解放");
					}
					GUILayout.EndVertical();
				}
				else
				{
					DebugGUIStyle.LabelLarge("ユニット情報が無効です", 1000);
				}
			}
			GUILayout.EndVertical();

			dispEtcEditFotter(ref unitStatus, ref partyInfos, ref enemyStatus, ref enemyWaves);
		}

		/// <summary>
		/// Footer shared by the pilot parts, mind and ability screens. The arrays are the caller's
		/// resolved ones, and only their elements are replaced. The back button returns to the
		/// side's list screen. Reset rebuilds the slot's status from its unit. For PvP enemies, the
		/// party parameters already point at the enemy arrays.
		/// </summary>
		void dispEtcEditFotter(ref UnitStatus[] _savePartyUnitStatus, ref UnitInfo [] _partyUnitInfos, ref UnitStatus[] _saveEnemyUnitStatus,  ref DebugEnemyWave[] _debugEnemyWaves)
		{
			GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle("pink"));
			{
				if (unitSelectMode == UnitSelectMode.Party)
				{
					if (DebugGUIStyle.Button("パーティ選択へ戻る", 200, 40))
					{
						dispMode = Mode.PartySelect;
					}
				}
				else if (unitSelectMode == UnitSelectMode.EnemyWave)
				{
					if (DebugGUIStyle.Button("エネミー選択へ戻る", 200, 40))
					{
						if (isPvP)
						{
							dispMode = Mode.PartySelect;
						}
						else
						{
							dispMode = Mode.EnemySelect;
						}
					}
				}
				if (DebugGUIStyle.Button("デフォルトに戻す", 200, 40))
				{
					if (unitSelectMode == UnitSelectMode.Party)
					{
						if (selectUnitNo < _partyUnitInfos.Length)
						{
							if (_partyUnitInfos[selectUnitNo] != null)
							{
								_savePartyUnitStatus[selectUnitNo] = new UnitStatus(_partyUnitInfos[selectUnitNo]);
							}
						}
					}
					else if (unitSelectMode == UnitSelectMode.EnemyWave)
					{
						if (isPvP)
						{
							if (selectUnitNo < _partyUnitInfos.Length)
							{
								if (_partyUnitInfos[selectUnitNo] != null)
								{
									_savePartyUnitStatus[selectUnitNo] = new UnitStatus(_partyUnitInfos[selectUnitNo]);
								}
							}
						}
						else
						{
							if (selectUnitNo < _debugEnemyWaves.Length)
							{
								if (_debugEnemyWaves[selectUnitNo] != null)
								{
									_saveEnemyUnitStatus[selectUnitNo] = new UnitStatus(_debugEnemyWaves[selectUnitNo]);
								}
							}
						}
					}
					selectCaptain = defaultCap; 
				}
			}
			GUILayout.EndHorizontal();
		}

		/// <summary>
		/// Battle can start only when both sides have at least one filled slot; normal enemies
		/// count placeholder waves too. The side button flips the side in PvP and opens the enemy
		/// screen in normal mode. Load-previous fills only the side shown, and in normal mode that
		/// is the party.
		/// </summary>
		void dispPartySelectFotter()
		{
			UnitInfo[] partyInfos = partyUnitInfos;
			UnitInfo[] enemyUnitInfos = pvp_enemyUnitInfos;
			DebugEnemyWave[] enemyWaves = debugEnemyWaves;
			if (isPvP)
			{
				partyInfos = pvp_partyUnitInfos;
			}
			bool setParty = false;
			bool setEnemy = false;
			foreach (UnitInfo x in partyInfos)
			{
				if (x != null)
				{
					setParty = true;
					break;
				}
			}
			if (isPvP)
			{
				foreach (UnitInfo x in enemyUnitInfos)
				{
					if (x != null)
					{
						setEnemy = true;
						break;
					}
				}
			}
			else
			{
				foreach (DebugEnemyWave x in enemyWaves)
				{
					if (x != null)
					{
						setEnemy = true;
						break;
					}
				}
			}

			GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle("green"));
			{
				string enemyText = "パーティー選択へ";
				UnitSelectMode tgtMode = UnitSelectMode.Party;
				if (unitSelectMode == UnitSelectMode.Party)
				{
					enemyText = "エネミー選択";
					tgtMode = UnitSelectMode.EnemyWave;
				}
					if (DebugGUIStyle.Button(enemyText, 200, 40))
					{
						if (isPvP)
						{
							unitSelectMode = tgtMode;
							dispMode = Mode.PartySelect;
						}
						else
						{
							dispMode = Mode.EnemySelect;
						}
					}
				if(DebugGUIStyle.Button("戦艦選択", 200, 40))
				{
					dispMode = Mode.BattleShipSelect;
				}
				if (DebugGUIStyle.Button("前回の設定呼び出し", 200, 40))
				{
					if(isPvP)
					{
						if (unitSelectMode == UnitSelectMode.Party)
						{
							SetPartyInfo();
						}
						else
						{
							SetEnemyInfo();
						}
					}
					else
					{
						SetPartyInfo();
					}
				}
				if (DebugGUIStyle.Button("リセット", 200, 40))
				{
					// On the party side both the party and the enemies are cleared, and on the
					// enemy side only the enemies. The status arrays are left as they are; the id
					// checks in the edit screens and EditStatus ignore stale entries.
					if (unitSelectMode == UnitSelectMode.Party)
					{
						InitPartyInfo();
					}
					InitEnemyInfo();
				}
				if (DebugGUIStyle.Button("ルール選択へ", 200, 40))
				{
					dispMode = Mode.GameRuleSelect;
				}
			}
			GUILayout.EndHorizontal();

			if(setParty && setEnemy)
			{
				GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle("pink"));
				{
					if(DebugGUIStyle.Button("バトル開始", 200, 40))
					{
						startBattle();
					}
				}
				GUILayout.EndHorizontal();
			}
			else
			{
				GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("blue"));
				{
					if(!setParty) DebugGUIStyle.LabelFit("※ユニットを選択してください");
					if(!setEnemy) DebugGUIStyle.LabelFit("※エネミーを選択してください");
				}
				GUILayout.EndVertical();
			}
		}

		/// <summary>
		/// Empties only the info slots of the current mode. The status arrays are not cleared.
		/// </summary>
		void InitPartyInfo()
		{
			if (!isPvP)
			{
				for (int i = 0; i < (int)PartyNo.Max; i++)
				{
					partyUnitInfos[i] = null;
				}
			}
			else
			{
				for (int i = 0; i < (int)PVPPartyNo.Max; i++)
				{
					pvp_partyUnitInfos[i] = null;
				}
			}
		}

		void InitEnemyInfo()
		{
			if (!isPvP)
			{
				for (int i = 0; i < debugEnemyWaves.Length; i++)
				{
					debugEnemyWaves[i] = null;
				}
			}
			else
			{
				for (int i = 0; i < pvp_enemyUnitInfos.Length; i++)
				{
					pvp_enemyUnitInfos[i] = null;
				}
			}
		}

		/// <summary>
		/// Needs unitFilter to map saved ids back to UnitInfo entries. The loop stops at the
		/// shorter of the slot count and the saved array, so a file with 3 entries refills only
		/// slots 0 to 2. A saved unit that SearchUnit no longer finds leaves its slot empty. It
		/// also restores the saved battleship.
		/// </summary>
		void SetPartyInfo()
		{
			if(unitFilter == null) return;

			//野良対象
			InitPartyInfo();

			int partyMax = (int)PartyNo.Max;
			PartyInfoData[] savePartyInfos = savePartyUnitInfos;
			UnitInfo[] partyInfos = partyUnitInfos;
			UnitStatus[] unitStatus = savePartyUnitStatus;
			if (isPvP)
			{
				partyMax = (int)PVPPartyNo.Max;
				savePartyInfos = savePvpPartyUnitInfos;
				partyInfos = pvp_partyUnitInfos;
				unitStatus = savePvpPartyUnitStatus;
			}
			for (int i = 0; i < partyMax; i++)
			{
				if (i >= savePartyInfos.Length)
				{
					break;
				}
				if(savePartyInfos[i] == null)
				{
					continue;
				}

				var info = unitFilter.SearchUnit(savePartyInfos[i].UnitID, savePartyInfos[i].PrefabID, savePartyInfos[i].FinishID);
				if (info != null)
				{
					partyInfos[i] = info;
					unitStatus[i] = new UnitStatus(savePartyInfos[i], info);
				}
			}
			SetBattleShipInfo();
		}

		/// <summary>
		/// PvP entries refill pvp_enemyUnitInfos. Normal entries become new DebugEnemyWave objects
		/// for their slot. Both sides restore the status from the saved values. The normal loop
		/// stops at the smallest of 8, the wave count and the saved array length.
		/// </summary>
		void SetEnemyInfo()
		{
			if(unitFilter == null) return;

			InitEnemyInfo();
			int enemyMax = 8;
			UnitInfo[] enemyUnitInfos = pvp_enemyUnitInfos;
			DebugEnemyWave[] enemyWaves = debugEnemyWaves;
			PartyInfoData[] savePartyInfos = saveEnemyUnitInfos;
			UnitStatus[] unitStatus = saveEnemyUnitStatus;
			if (isPvP)
			{
				enemyMax = (int)PVPPartyNo.Max;
				savePartyInfos = savePvpEnemyUnitInfos;
				unitStatus = savePvpEnemyUnitStatus;

				for (int i = 0; i < enemyMax; i++)
				{
					if (i >= savePartyInfos.Length)
					{
						break;
					}
					if (savePartyInfos[i] == null)
					{
						continue;
					}
					//保存されていない情報は野良対象
					var info = unitFilter.SearchUnit(savePartyInfos[i].UnitID, savePartyInfos[i].PrefabID, savePartyInfos[i].FinishID);
					if (info != null)
					{
						enemyUnitInfos[i] = info;
						unitStatus[i] = new UnitStatus(savePartyInfos[i], info);
					}
				}
			}
			else
			{
				for (int i = 0; i < enemyMax; i++)
				{
					if (i >= enemyWaves.Length)
					{
						break;
					}
					//野良対象
					if (i >= savePartyInfos.Length)
					{
						break;
					}
					if (savePartyInfos[i] == null)
					{
						continue;
					}

					var info = unitFilter.SearchUnit(savePartyInfos[i].UnitID, savePartyInfos[i].PrefabID, savePartyInfos[i].FinishID);
					if (info != null)
					{
						enemyWaves[i] = new DebugEnemyWave(finnisher_dictionary, finnisher_omega_dictionary , i, info);
						unitStatus[i] = new UnitStatus(savePartyInfos[i], info);
					}
				}
			}
		}

		/// <summary>
		/// Only the first saved captain is used. With none, the current selection is kept.
		/// </summary>
		void SetBattleShipInfo()
		{
			if (saveCaptinInfos.Count >= 1)
			{
				selectedCaptain = saveCaptinInfos[0];
			}
			if (saveCaptinInfos.Count >= 2)
			{
			}
		}

		/// <summary>
		/// Calls the SavePartyInfoCore overload that fits the mode: normal enemies are
		/// DebugEnemyWave objects and PvP enemies are UnitInfo slots. The captain text uses
		/// selectedCaptain, or defaultCap when none is chosen.
		/// </summary>
		void SavePartyInfo()
		{
			if (!isPvP)
			{
				SavePartyInfoCore((int)PartyNo.Max, partyFilename, enemyFilename , partyUnitInfos, savePartyUnitStatus, debugEnemyWaves , saveEnemyUnitStatus);
			}
			else
			{
				SavePartyInfoCore((int)PVPPartyNo.Max, pvp_partyFilename, pvp_enemyFilename, pvp_partyUnitInfos, savePvpPartyUnitStatus, pvp_enemyUnitInfos, savePvpEnemyUnitStatus);
			}
			List<SSvCaptain> writeData = new List<SSvCaptain>();
			writeData.Add(selectedCaptain != null ? selectedCaptain : defaultCap);
			string sv = "[\n";
			for (int i = 0; i < writeData.Count; i++)
			{
				var wData = writeData[i];
				if (i != 0)
				{
					sv += ",\n";
				}
				sv += "\t{\n";
				sv += "\t\t\"bid\":" + wData.bid + ",\n";
				sv += "\t\t\"exp\":" + wData.exp + ",\n";
				sv += "\t\t\"is_lock\":" + wData.is_lock + ",\n";
				sv += "\t\t\"limit\":" + wData.limit + ",\n";
				sv += "\t\t\"lv\":" + wData.lv + ",\n";
				sv += "\t\t\"skl_lv\":" + wData.skl_lv + ",\n";
				sv += "\t\t\"uid\":" + wData.uid + ",\n";
				sv += "\t}";
			}
			sv += "\n";
			sv += "]";
		}

		/// <summary>
		/// Builds the normal-mode party and enemy text. Empty slots are skipped. Enemies without a
		/// status use DebugEnemyWave.DefaultEnemy values. Booleans are lower-cased, because C#
		/// formats them as "True" and "False".
		/// </summary>
		void SavePartyInfoCore(int max, string _partyFile, string _enemyFile, UnitInfo[] _partyUnitInfos, UnitStatus[] _savePartyUnitStatus, DebugEnemyWave[] _debugEnemyWaves, UnitStatus[] _saveEnemyUnitStatus)
		{
			string sv = "[\n";
			for (int i = 0; i < max; i++)
			{
				if (_partyUnitInfos[i] == null)
				{
					continue;
				}
				if (i != 0)
				{
					sv += ",\n";
				}
				sv += "\t{\n";
				sv += "\t\t\"UnitID\":" + _partyUnitInfos[i].UnitID + ",\n";
				sv += "\t\t\"PrefabID\":" + _partyUnitInfos[i].PrefabID + ",\n";
				sv += "\t\t\"FinishID\":" + _partyUnitInfos[i].FinishID + ",\n";
				if (_savePartyUnitStatus[i] != null)
				{
					sv += "\t\t\"hp\":" + _savePartyUnitStatus[i].hp + ",\n";
					sv += "\t\t\"atk\":" + _savePartyUnitStatus[i].atk + ",\n";
					sv += "\t\t\"def\":" + _savePartyUnitStatus[i].def + ",\n";
					sv += "\t\t\"agi\":" + _savePartyUnitStatus[i].agi + "\n";
					sv += "\t\t\"UseOmega\":" + _savePartyUnitStatus[i].UseOmega.ToString().ToLower() + ",\n";
					sv += "\t\t\"pilot_parts_bid\":" + _savePartyUnitStatus[i].pilot_parts_bid + ",\n";
					sv += "\t\t\"mind_id\":" + _savePartyUnitStatus[i].mind_id + ",\n";
					sv += "\t\t\"enable_event\":" + _savePartyUnitStatus[i].enable_event.ToString().ToLower() + ",\n";
					sv += "\t\t\"open_ability\":" + _savePartyUnitStatus[i].open_ability.ToString().ToLower() + ",\n";
					sv += "\t\t\"max_status\":" + _savePartyUnitStatus[i].max_status.ToString().ToLower() + ",\n";
				}
				sv += "\t}";
			}
			sv += "\n";
			sv += "]";

			sv = "[\n";
			for (int i = 0; i < _debugEnemyWaves.Length; i++)
			{
				if (_debugEnemyWaves[i] == null)
				{
					continue;
				}
				if (i != 0)
				{
					sv += ",\n";
				}
				sv += "\t{\n";
				sv += "\t\t\"UnitID\":" + _debugEnemyWaves[i].Info.UnitID + ",\n";
				sv += "\t\t\"PrefabID\":" + _debugEnemyWaves[i].Info.PrefabID + ",\n";
				sv += "\t\t\"FinishID\":" + _debugEnemyWaves[i].Info.FinishID + "\n";
				if (_saveEnemyUnitStatus[i] != null)
				{
					sv += "\t\t\"hp\":" + _saveEnemyUnitStatus[i].hp + ",\n";
					sv += "\t\t\"atk\":" + _saveEnemyUnitStatus[i].atk + ",\n";
					sv += "\t\t\"def\":" + _saveEnemyUnitStatus[i].def + ",\n";
					sv += "\t\t\"agi\":" + _saveEnemyUnitStatus[i].agi + "\n";
					sv += "\t\t\"skill_time\":" + _saveEnemyUnitStatus[i].skill_time + "\n";
					sv += "\t\t\"move_type\":" + _saveEnemyUnitStatus[i].move_type + "\n";
				}
				else
				{
					sv += "\t\t\"hp\":" + DebugEnemyWave.DefaultEnemy.hp + ",\n";
					sv += "\t\t\"atk\":" + DebugEnemyWave.DefaultEnemy.atk + ",\n";
					sv += "\t\t\"def\":" + DebugEnemyWave.DefaultEnemy.def + ",\n";
					sv += "\t\t\"agi\":" + DebugEnemyWave.DefaultEnemy.agi + "\n";
					sv += "\t\t\"skill_time\":" + DebugEnemyWave.DefaultEnemy.skill_time + "\n";
					sv += "\t\t\"move_type\":" + DebugEnemyWave.DefaultEnemy.move_type + "\n";
				}
				sv += "\t}";
			}
			sv += "\n";
			sv += "]";
		}

		/// <summary>
		/// PvP form. Empty slots produce an empty object, so array positions line up with slot
		/// numbers, matching how SetPartyInfo and SetEnemyInfo index by position.
		/// </summary>
		void SavePartyInfoCore(int max, string _partyFile, string _enemyFile, UnitInfo[] _partyUnitInfos, UnitStatus[] _savePartyUnitStatus, UnitInfo[] _enemyUnitInfos, UnitStatus[] _saveEnemyUnitStatus)
		{
			string sv = "[\n";
			for (int i = 0; i < max; i++)
			{
				if (_partyUnitInfos[i] == null)
				{
					sv += "\t{\n";
					sv += "\t}";

					if (i != 0)
					{
						sv += ",\n";
					}
					continue;
				}
				else
				{
					if (i != 0)
					{
						sv += ",\n";
					}
				}
				sv += "\t{\n";
				sv += "\t\t\"UnitID\":" + _partyUnitInfos[i].UnitID + ",\n";
				sv += "\t\t\"PrefabID\":" + _partyUnitInfos[i].PrefabID + ",\n";
				sv += "\t\t\"FinishID\":" + _partyUnitInfos[i].FinishID + ",\n";
				if (_savePartyUnitStatus[i] != null)
				{
					sv += "\t\t\"hp\":" + _savePartyUnitStatus[i].hp + ",\n";
					sv += "\t\t\"atk\":" + _savePartyUnitStatus[i].atk + ",\n";
					sv += "\t\t\"def\":" + _savePartyUnitStatus[i].def + ",\n";
					sv += "\t\t\"agi\":" + _savePartyUnitStatus[i].agi + "\n";
					sv += "\t\t\"UseOmega\":" + _savePartyUnitStatus[i].UseOmega.ToString().ToLower() + ",\n";
					sv += "\t\t\"UseGurdian\":" + _savePartyUnitStatus[i].UseGurdian.ToString().ToLower() + ",\n";
					sv += "\t\t\"UseMultiAssist\":" + _savePartyUnitStatus[i].UseMultiAssist.ToString().ToLower() + ",\n";
					sv += "\t\t\"pilot_parts_bid\":" + _savePartyUnitStatus[i].pilot_parts_bid + ",\n";
					sv += "\t\t\"mind_id\":" + _savePartyUnitStatus[i].mind_id + ",\n";
					sv += "\t\t\"enable_event\":" + _savePartyUnitStatus[i].enable_event.ToString().ToLower() + ",\n";
					sv += "\t\t\"open_ability\":" + _savePartyUnitStatus[i].open_ability.ToString().ToLower() + ",\n";
					sv += "\t\t\"max_status\":" + _savePartyUnitStatus[i].max_status.ToString().ToLower() + ",\n";
				}
				sv += "\t}";
			}
			sv += "\n";
			sv += "]";

			sv = "[\n";
			for (int i = 0; i < max; i++)
			{
				if (_enemyUnitInfos[i] == null)
				{
					sv += "\t{\n";
					sv += "\t}";

					if (i != 0)
					{
						sv += ",\n";
					}
					continue;
				}
				else
				{
					if (i != 0)
					{
						sv += ",\n";
					}
				}
				sv += "\t{\n";
				sv += "\t\t\"UnitID\":" + _enemyUnitInfos[i].UnitID + ",\n";
				sv += "\t\t\"PrefabID\":" + _enemyUnitInfos[i].PrefabID + ",\n";
				sv += "\t\t\"FinishID\":" + _enemyUnitInfos[i].FinishID + ",\n";
				if (_saveEnemyUnitStatus[i] != null)
				{
					sv += "\t\t\"hp\":" + _saveEnemyUnitStatus[i].hp + ",\n";
					sv += "\t\t\"atk\":" + _saveEnemyUnitStatus[i].atk + ",\n";
					sv += "\t\t\"def\":" + _saveEnemyUnitStatus[i].def + ",\n";
					sv += "\t\t\"agi\":" + _saveEnemyUnitStatus[i].agi + "\n";
					sv += "\t\t\"UseOmega\":" + _saveEnemyUnitStatus[i].UseOmega.ToString().ToLower() + ",\n";
					sv += "\t\t\"UseGurdian\":" + _saveEnemyUnitStatus[i].UseGurdian.ToString().ToLower() + ",\n";
					sv += "\t\t\"UseMultiAssist\":" + _saveEnemyUnitStatus[i].UseMultiAssist.ToString().ToLower() + ",\n";
					sv += "\t\t\"pilot_parts_bid\":" + _saveEnemyUnitStatus[i].pilot_parts_bid + ",\n";
					sv += "\t\t\"mind_id\":" + _saveEnemyUnitStatus[i].mind_id + ",\n";
					sv += "\t\t\"enable_event\":" + _saveEnemyUnitStatus[i].enable_event.ToString().ToLower() + ",\n";
					sv += "\t\t\"open_ability\":" + _saveEnemyUnitStatus[i].open_ability.ToString().ToLower() + ",\n";
					sv += "\t\t\"max_status\":" + _saveEnemyUnitStatus[i].max_status.ToString().ToLower() + ",\n";
				}
				sv += "\t}";
			}
			sv += "\n";
			sv += "]";
		}

		/// <summary>
		/// Reads the normal and PvP party and enemy files, then keeps the first captain of the
		/// battleship file. saveCaptinInfos is cleared first, so a missing file leaves no saved
		/// ship.
		/// </summary>
		void LoadPartyInfo()
		{
			LoadPartyInfoCore(partyFilename, enemyFilename, ref savePartyUnitInfos, ref saveEnemyUnitInfos);
			LoadPartyInfoCore(pvp_partyFilename, pvp_enemyFilename, ref savePvpPartyUnitInfos, ref savePvpEnemyUnitInfos);

			string path = Application.persistentDataPath + "/" + logPath;
			var obj = GetObject(path + "/" + battleshipFilename);
			saveCaptinInfos.Clear();
			if (obj != null)
			{
				var ships = Json.ToObjectArray<SSvCaptain[]>(obj);
				if (ships != null)
				{
					if (ships.Length >= 1)
					{
						saveCaptinInfos.Add(ships[0]);
					}
					if (ships.Length >= 2)
					{
					}
				}
			}
		}

		/// <summary>
		/// Creates the save folder if it is missing. An array is replaced only when its file yields
		/// an object, so a missing or empty file keeps the initial all-null array of fixed size.
		/// </summary>
		void LoadPartyInfoCore(string _partyFile, string _enemyFile, ref PartyInfoData[] _out_savePartyUnitInfos, ref PartyInfoData[] _out_saveEnemyUnitInfos)
		{
			string path = Application.persistentDataPath + "/" + logPath;
			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}
			var parties = GetObject(path + "/" + _partyFile);
			if (parties != null)
			{
				_out_savePartyUnitInfos = Json.ToObjectArray<PartyInfoData[]>(parties);
			}
			var enemies = GetObject(path + "/" + _enemyFile);
			if (enemies != null)
			{
				_out_saveEnemyUnitInfos = Json.ToObjectArray<PartyInfoData[]>(enemies);
			}
		}

		/// <summary>
		/// Returns null for a missing or empty file, and otherwise the object tree from MiniJSON's
		/// Json.Deserialize, ready for Json.ToObjectArray.
		/// </summary>
		object GetObject(string textPath)
		{
			if (!File.Exists(textPath))
			{
				return null;
			}
			var json = File.ReadAllText(textPath);
			if (json == string.Empty)
			{
				return null;
			}
			return Json.Deserialize(json);
		}

		/// <summary>
		/// Lays the titles out two per row. press_index counts the buttons before the pressed one,
		/// because the loop breaks before incrementing. Pressing the third title therefore sets
		/// TitleIndex 2, which follows the order of TitleItems.Values. Choosing a title returns to
		/// the unit list at page 0, scrolled to the top.
		/// </summary>
		void dispTitleSelect()
		{
			if(unitFilter == null) return;
			if(unitFilter.Selection == null) return;
			
			DebugGUIStyle.LabelLarge("【作品一覧】作品を選択して下さい", 1000);
			
			bool pressed = false;
			int  press_index = 0;
			titleScrollPos = GUILayout.BeginScrollView(titleScrollPos, DebugGUIStyle.BoxStyle(string.Empty));
			{
				GUILayout.BeginHorizontal();
				foreach(var item in unitFilter.TitleItems.Values.ToArray())
				{
					// At index 0 this closes the empty row opened above, and after that it starts
					// a new row every two buttons.
					if(press_index % 2 == 0)
					{
						GUILayout.EndHorizontal();
						GUILayout.BeginHorizontal();
					}
					if(DebugGUIStyle.Button(item, 500, 40))
					{
						pressed = true;
						break;
					}
					press_index++;
				}
				GUILayout.EndHorizontal();
			}
			GUILayout.EndScrollView();

			if(pressed)
			{
				unitFilter.Selection.TitleIndex = press_index;
				dispMode       = Mode.UnitSelect;
				unitScrollPos  = Vector2.zero;
				unitFilterPage = 0;
			}
		}

		private bool unitEdit_popup_movetype = false;
		/// <summary>
		/// Resolves the edited status the same way as the other edit screens, then edits stats. The
		/// MAX buttons use GetMaxParam and the MIN buttons the base *_s values. The MAXStatus
		/// toggle adds buttons that apply MAX or MIN to all four stats at once. The footer repeats
		/// dispEtcEditFotter inline, using this screen's resolved arrays.
		/// </summary>
		void dispUnitEdit()
		{
			UnitInfo[] partyInfos = partyUnitInfos;
			UnitStatus[] unitStatus = savePartyUnitStatus;
			DebugEnemyWave[] enemyWaves = debugEnemyWaves;
			UnitStatus[] enemyStatus = saveEnemyUnitStatus;
			if (isPvP)
			{
				partyInfos = pvp_partyUnitInfos;
				unitStatus = savePvpPartyUnitStatus;
				if (unitSelectMode == UnitSelectMode.EnemyWave)
				{
					partyInfos = pvp_enemyUnitInfos;
					unitStatus = savePvpEnemyUnitStatus;
				}
				enemyStatus = savePvpEnemyUnitStatus;
			}

			DebugGUIStyle.LabelLarge("ユニット設定", 1000);
			GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("blue"), new GUILayoutOption[] { GUILayout.Width(1000) });
			UnitStatus selectUnit = null;
			{
				if (unitSelectMode == UnitSelectMode.Party || isPvP)
				{
					if (selectUnitNo < partyInfos.Length)
					{
						bool setted = false;
						if (partyInfos[selectUnitNo] == null)
						{
						}
						else if (unitStatus[selectUnitNo] == null)
						{

						}
						else if (unitStatus[selectUnitNo].UnitID != partyInfos[selectUnitNo].UnitID
							|| unitStatus[selectUnitNo].PrefabID != partyInfos[selectUnitNo].PrefabID
							|| unitStatus[selectUnitNo].FinishID != partyInfos[selectUnitNo].FinishID
							)
						{

						}
						else
						{
							setted = true;
							selectUnit = unitStatus[selectUnitNo];
						}
						if (!setted)
						{
							if (partyInfos[selectUnitNo] != null)
							{
								unitStatus[selectUnitNo] = new UnitStatus(partyInfos[selectUnitNo]);
								selectUnit = unitStatus[selectUnitNo];
							}
						}
					}
				}
				else if (unitSelectMode == UnitSelectMode.EnemyWave && selectUnitNo < enemyWaves.Length)
				{
					bool setted    = false;
					if (enemyWaves[selectUnitNo] == null)
					{
					}
					else if (enemyWaves[selectUnitNo].Info == null)
					{
					
					}
					else if (enemyStatus[selectUnitNo] == null)
					{
					
					}
					else if (enemyStatus[selectUnitNo].UnitID != enemyWaves[selectUnitNo].Info.UnitID
						|| enemyStatus[selectUnitNo].PrefabID != enemyWaves[selectUnitNo].Info.PrefabID
						|| enemyStatus[selectUnitNo].FinishID != enemyWaves[selectUnitNo].Info.FinishID
						)
					{
					
					}
					else
					{
						setted = true;
						selectUnit = enemyStatus[selectUnitNo];
					}
					if (!setted)
					{
						if (enemyWaves[selectUnitNo] != null)
						{
							enemyStatus[selectUnitNo] = new UnitStatus(enemyWaves[selectUnitNo]);
							selectUnit = enemyStatus[selectUnitNo];
						}
					}
				}
				if (selectUnit != null)
				{
					GUILayout.BeginVertical();
					string baseName = string.Format("{0} {1} / {2}", selectUnit.UnitID, selectUnit.m_name, selectUnit.w_name);
					DebugGUIStyle.Label(baseName, 200);
					GUILayout.BeginHorizontal();
					selectUnit.max_status = DebugGUIStyle.Toggle(selectUnit.max_status, "MAXStatus(以下の設定は上書きされます)");
					if (selectUnit.max_status)
					{
						if (DebugGUIStyle.Button("MAX適用", 100, 20))
						{
							SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(selectUnit.UnitID, false);
							if (unitBase != null)
							{
								var max = unitBase.GetMaxParam();
								selectUnit.hp = max.Hp;
								selectUnit.atk = max.Atk;
								selectUnit.def = max.Def;
								selectUnit.agi = max.Agi;
							}
						}
						if (DebugGUIStyle.Button("MIN適用", 100, 20))
						{
							SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(selectUnit.UnitID, false);
							if (unitBase != null)
							{
								var min = unitBase;
								selectUnit.hp = min.hp_s;
								selectUnit.atk = min.atk_s;
								selectUnit.def = min.def_s;
								selectUnit.agi = min.agi_s;
							}
						}
					}
					GUILayout.EndHorizontal();
					GUILayout.Space(20);
					GUILayout.BeginHorizontal();
					{
						var hp = selectUnit.hp.ToString();
						var nHp = DebugGUIStyle.TextFieldLabel("HP", hp, 200, 30);
						if (nHp != hp)
						{
							// A parsed result of -1 leaves hp unchanged. That covers the ToInt
							// fallback and also a typed "-1", so the field cannot store -1. The
							// same rule holds for atk, def, agi and skill_time below.
							var nIHp = nHp.ToInt(-1);
							if (nIHp != -1)
							{
								selectUnit.hp = nIHp;
							}
						}
						if (DebugGUIStyle.Button("MAX適用", 100, 20))
						{
							SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(selectUnit.UnitID, false);
							if (unitBase != null)
							{
								var max = unitBase.GetMaxParam();
								selectUnit.hp = max.Hp;
							}
						}
						if (DebugGUIStyle.Button("MIN適用", 100, 20))
						{
							SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(selectUnit.UnitID, false);
							if (unitBase != null)
							{
								selectUnit.hp = unitBase.hp_s;
							}
						}
					}
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					{
						var atk = selectUnit.atk.ToString();
						var nAtk = DebugGUIStyle.TextFieldLabel("ATK", atk, 200, 30);
						if (nAtk != atk)
						{
							var nIAtk = nAtk.ToInt(-1);
							if (nIAtk != -1)
							{
								selectUnit.atk = nIAtk;
							}
						}
						if (DebugGUIStyle.Button("MAX適用", 100, 20))
						{
							SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(selectUnit.UnitID, false);
							if (unitBase != null)
							{
								var max = unitBase.GetMaxParam();
								selectUnit.atk = max.Atk;
							}
						}
						if (DebugGUIStyle.Button("MIN適用", 100, 20))
						{
							SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(selectUnit.UnitID, false);
							if (unitBase != null)
							{
								selectUnit.atk = unitBase.atk_s;
							}
						}
					}
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					{
						var def = selectUnit.def.ToString();
						var nDef = DebugGUIStyle.TextFieldLabel("DEF", def, 200, 30);
						if (nDef != def)
						{
							var nIDef = nDef.ToInt(-1);
							if (nIDef != -1)
							{
								selectUnit.def = nIDef;
							}
						}
						if (DebugGUIStyle.Button("MAX適用", 100, 20))
						{
							SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(selectUnit.UnitID, false);
							if (unitBase != null)
							{
								var max = unitBase.GetMaxParam();
								selectUnit.def = max.Def;
							}
						}
						if (DebugGUIStyle.Button("MIN適用", 100, 20))
						{
							SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(selectUnit.UnitID, false);
							if (unitBase != null)
							{
								selectUnit.def = unitBase.def_s;
							}
						}
					}
					GUILayout.EndHorizontal();
					
					GUILayout.BeginHorizontal();
					{
						var agi = selectUnit.agi.ToString();
						var nAgi = DebugGUIStyle.TextFieldLabel("運動性", agi, 200, 30);
						if (nAgi != agi)
						{
							var nIAgi = nAgi.ToInt(-1);
							if (nIAgi != -1)
							{
								selectUnit.agi = nIAgi;
							}
						}
						if (DebugGUIStyle.Button("MAX適用", 100, 20))
						{
							SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(selectUnit.UnitID, false);
							if (unitBase != null)
							{
								var max = unitBase.GetMaxParam();
								selectUnit.agi = max.Agi;
							}
						}
						if (DebugGUIStyle.Button("MIN適用", 100, 20))
						{
							SSvUnitBaseData unitBase = DataContext.GetUnitBaseData(selectUnit.UnitID, false);
							if (unitBase != null)
							{
								selectUnit.agi = unitBase.agi_s;
							}
						}
					}
					GUILayout.EndHorizontal();
					
					// Skill interval and move type exist only for normal-mode enemies, because
					// only EditStatus for DebugEnemyWave reads them.
					if (unitSelectMode == UnitSelectMode.EnemyWave && !isPvP)
					{
						var time = selectUnit.skill_time.ToString();
						var nTime = DebugGUIStyle.TextFieldLabel("発動間隔", time, 200, 30);
						if (nTime != time)
						{
							var nITime = nTime.ToInt(-1);
							if (nITime != -1)
							{
								selectUnit.skill_time = nITime;
							}
						}
						// move_type is used as an index into the MOVE_TYPE names, so it must stay
						// within that enum's range.
						string[] moveTypeNames = System.Enum.GetNames(typeof(MOVE_TYPE));
						if (DebugGUIStyle.ButtonLabel("思考タイプ", moveTypeNames[selectUnit.move_type], 200, 40))
						{
							unitEdit_popup_movetype = !unitEdit_popup_movetype;
						}
						if (unitEdit_popup_movetype)
						{
							unitEditScrollPos = GUILayout.BeginScrollView(unitEditScrollPos , new GUILayoutOption[] { GUILayout.Height(200) });
							// GUI.changed is reset first, so it reports only a click in the grid.
							// Any click closes the popup, and a different choice also updates
							// move_type.
							GUI.changed = false;
							var oldS = selectUnit.move_type;
							var newS = DebugGUIStyle.SelectionGrid(oldS, moveTypeNames, 1);
							if (GUI.changed)
							{
								if (newS != oldS)
								{
									selectUnit.move_type = newS;
								}
								unitEdit_popup_movetype = false;
							}
							GUILayout.EndScrollView();
						}
					}
					GUILayout.EndVertical();
				}
				else
				{
					DebugGUIStyle.LabelLarge("ユニット情報が無効です", 1000);
				}
			}
			GUILayout.EndVertical();

			GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle("pink"));
			{
				if (unitSelectMode == UnitSelectMode.Party)
				{
					if (DebugGUIStyle.Button("パーティ選択へ戻る", 200, 40))
					{
						dispMode = Mode.PartySelect;
					}
				}
				else if (unitSelectMode == UnitSelectMode.EnemyWave)
				{
					if (DebugGUIStyle.Button("エネミー選択へ戻る", 200, 40))
					{
						if (isPvP)
						{
							dispMode = Mode.PartySelect;
						}
						else
						{
							dispMode = Mode.EnemySelect;
						}
					}
				}
				if (DebugGUIStyle.Button("デフォルトに戻す", 200, 40))
				{
					if (unitSelectMode == UnitSelectMode.Party)
					{
						if (selectUnitNo < partyInfos.Length)
						{
							if (partyInfos[selectUnitNo] != null)
							{
								unitStatus[selectUnitNo] = new UnitStatus(partyInfos[selectUnitNo]);
							}
						}
					}
					else if (unitSelectMode == UnitSelectMode.EnemyWave)
					{
						if (isPvP)
						{
							if (selectUnitNo < partyInfos.Length)
							{
								if (partyInfos[selectUnitNo] != null)
								{
									unitStatus[selectUnitNo] = new UnitStatus(partyInfos[selectUnitNo]);
								}
							}
						}
						else
						{
							if (selectUnitNo < enemyWaves.Length)
							{
								if (enemyWaves[selectUnitNo] != null)
								{
									enemyStatus[selectUnitNo] = new UnitStatus(enemyWaves[selectUnitNo]);
								}
							}
						}
					}
					selectCaptain = defaultCap;
				}
			}
			GUILayout.EndHorizontal();
		}

		/// <summary>
		/// Shows the normal-mode enemy waves. An empty slot opens the unit list for the EnemyWave
		/// side. A filled slot can be re-picked or opened for editing, the only two results its row
		/// can give on this screen. Default clears every wave and puts placeholder waves without a
		/// unit in slots 0 and 1, as initializeBaseData does.
		/// </summary>
		void dispEnemySelect()
		{
			DebugEnemyWave[] enemyWaves = debugEnemyWaves;
			DebugGUIStyle.LabelLarge("エネミー選択", 1000);
			GUILayout.BeginVertical(DebugGUIStyle.BoxStyle("green"));
			{
				for (int addressIndex = 0; addressIndex < enemyWaves.Length; addressIndex++)
				{
					var info = enemyWaves[addressIndex];
					if (info == null)
					{
						GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle("green"));
						{
							if (DebugGUIStyle.Button("※未選択", 1000, 40))
							{
								selectUnitNo    = addressIndex;
								unitSelectMode  = UnitSelectMode.EnemyWave;
								dispMode        = Mode.UnitSelect;
							}
						}
						GUILayout.EndHorizontal();
					}
					else
					{
						switch(dispUnitButton(info.Info, null, "green"))
						{
						case UnitButtonMode.UnitSelect:
							selectUnitNo = addressIndex;
							unitSelectMode = UnitSelectMode.EnemyWave;
							dispMode = Mode.UnitSelect;
							break;
						case UnitButtonMode.UnitEdit:
							selectUnitNo = addressIndex;
							unitSelectMode = UnitSelectMode.EnemyWave;
							dispMode = Mode.UnitEdit;
							break;
						}
					}
				}
			}
			GUILayout.EndVertical();

			GUILayout.BeginHorizontal(DebugGUIStyle.BoxStyle("pink"));
			{
				if(DebugGUIStyle.Button("パーティ選択へ戻る", 200, 40))
				{
					selectUnit     = null;
					dispMode       = Mode.PartySelect;
					unitSelectMode = UnitSelectMode.Party;
				}
				if(DebugGUIStyle.Button("前回の設定呼び出し", 200, 40))
				{
					SetEnemyInfo();
				}

				if(DebugGUIStyle.Button("デフォルトに戻す", 200, 40))
				{
					InitEnemyInfo();
					debugEnemyWaves[0] = new DebugEnemyWave(finnisher_dictionary, finnisher_omega_dictionary,0, (UnitInfo)null);
					debugEnemyWaves[1] = new DebugEnemyWave(finnisher_dictionary, finnisher_omega_dictionary, 1, (UnitInfo)null);
				}
			}
			GUILayout.EndHorizontal();
		}

		/// <summary>
		/// PvP builds two SSvArenaParty objects that share selectedCaptain. Slot indices become
		/// posi values, so empty slots leave gaps. Party units that can limit-break get limit 4.
		/// Enemy slot 0 with Guardian becomes gunit. Event-ability ids collected in p are
		/// registered, and the first one becomes the battle's event id. Normal mode builds six
		/// party slots, nulls included, plus the friend as guest.
		/// </summary>
		void startBattle()
		{
			var p = new List<int>();
			if(isPvP)
			{
				var unit_party = new SSvArenaParty();
				var unit_enemy = new SSvArenaParty();

				unit_party.captain = selectedCaptain;
				unit_party.gunit = null;
				unit_party.leader = 0;
				unit_party.pt_no = 0;
				SSvUnit mainUnit = null;

				var friendUnits = new List<SSvUnit>();
				for (int i = 0; i < pvp_partyUnitInfos.Length; i++)
				{
					if (pvp_partyUnitInfos[i] != null)
					{
						bool useOmega = false;
						if (savePvpPartyUnitStatus[i] != null)
						{
							useOmega = savePvpPartyUnitStatus[i].UseOmega;
						}
						var pUnit = pvp_partyUnitInfos[i].ToSSvUnit(useOmega);
						var isCanLimited = pUnit.IsUnitLimitBreakOK();
						// Applied only to the PvP party side. Enemy units keep the limit that
						// ToSSvUnit produced.
						pUnit.limit = (isCanLimited) ? (byte)4 : pUnit.limit;
						if (savePvpPartyUnitStatus[i] != null)
						{
							EditStatus(ref pUnit, savePvpPartyUnitStatus[i]);
							if (i == 0)
							{
								if (savePvpPartyUnitStatus[i].UseMultiAssist)
								{
									mainUnit = pUnit;
								}
							}
						}
						pUnit.posi = (byte)i;
						friendUnits.Add(pUnit);
						if (savePvpPartyUnitStatus[i].enable_event)
						{
							var unitBase = DataContext.GetUnitBaseData(pUnit.bid, false);
							var sid = unitBase.HasSpecificAbility(StructDefExtentions.SpecificAbilityType.ALL);
							if(sid != 0)
							{
								p.Add(sid);
							}
						}
					}
				}
				unit_party.unit = friendUnits.ToArray();


				unit_enemy.captain = selectedCaptain;
				unit_enemy.gunit = null;
				unit_enemy.leader = 0;
				unit_enemy.pt_no = 0;
				friendUnits.Clear();
				for (int i = 0; i < pvp_enemyUnitInfos.Length; i++)
				{
					if (pvp_enemyUnitInfos[i] != null)
					{
						bool useOmega = false;
						if (savePvpEnemyUnitStatus[i] != null)
						{
							useOmega = savePvpEnemyUnitStatus[i].UseOmega;
						}
						var pUnit = pvp_enemyUnitInfos[i].ToSSvUnit(useOmega);
						if (savePvpEnemyUnitStatus[i] != null)
						{
							EditStatus(ref pUnit, savePvpEnemyUnitStatus[i]);
							if (i == 0 && savePvpEnemyUnitStatus[i].UseGurdian)
							{
								unit_enemy.gunit = pUnit;
							}
						}
						pUnit.posi = (byte)i;
						friendUnits.Add(pUnit);
					}
				}
				unit_enemy.unit = friendUnits.ToArray();
				

				SavePartyInfo();
				BattleDataManager.VsPlay(unit_party, unit_enemy, DataContext.GetArenaRensyoBonusBaseData(0, true) , UserInfo.Inst.Rank , 0 , 0 , "PVP敵（仮）" , 0L , false);
				if (p.Count > 0)
				{
					EventContext.SetEventList(p.ToArray());
					BattleDataManager.SetEventID(p[0]);
				}
				SceneManager.ReturnToScene(SceneManager.SceneList.BattleDownload, SceneManager.Type.Object, false, 0.1f, true, true, false, true , 
					new System.Collections.Generic.KeyValuePair<string, object>("telopType", AssetBundleWaitMain.TelopType.ARENA));
				return;
			}
			UnitInfo[] partyUnitInfo = partyUnitInfos;
			SSvUnit[] ssvUnits = new SSvUnit[(int)PartyNo.Sub2 + 1];
			for (int i = 0; i < ssvUnits.Length; i++)
			{
				ssvUnits[i] = null;
				if (partyUnitInfo[i] != null)
				{
					bool useOmega = false;
					if (savePartyUnitStatus[i] != null)
					{
						useOmega = savePartyUnitStatus[i].UseOmega;
					}
					ssvUnits[i] = partyUnitInfo[i].ToSSvUnit(useOmega);
					if (savePartyUnitStatus[i] != null)
					{
						EditStatus(ref ssvUnits[i], savePartyUnitStatus[i]);
					}
				}
			}

			SSvUnit guestUnit = null;
			if (partyUnitInfo[(int)PartyNo.Friend] != null)
			{
				bool useOmega = false;
				if (savePartyUnitStatus[(int)PartyNo.Friend] != null)
				{
					useOmega = savePartyUnitStatus[(int)PartyNo.Friend].UseOmega;
				}
				guestUnit = partyUnitInfo[(int)PartyNo.Friend].ToSSvUnit(useOmega);
				if (savePartyUnitStatus[(int)PartyNo.Friend] != null)
				{
					EditStatus(ref guestUnit, savePartyUnitStatus[(int)PartyNo.Friend]);
				}
			}

			// Normal enemy overrides are written straight into the debugEnemyWaves objects, before
			// ToSSvEnemyWave converts them for SetUnitTest.
			for (int i = 0; i < debugEnemyWaves.Length; i++)
			{
				if (saveEnemyUnitStatus.Length <= i)
				{
					break;
				}
				if(saveEnemyUnitStatus[i] != null)
				{
					EditStatus(debugEnemyWaves[i], saveEnemyUnitStatus[i]);
				}
			}

			// Turns the selector indices into the grid and stage values stored in questBase, the
			// quest record passed to SetUnitTest.
			questBase.grid      = DebugGUIStyle.GetDictionaryKey(gridDic,  gridIndex);
			questBase.stage_id  = DebugGUIStyle.GetDictionaryKey(stageDic, stageIndex);

			BattleDataManager.SetUnitTest(questBase, ssvUnits, guestUnit, selectedCaptain, DebugEnemyWave.ToSSvEnemyWave(debugEnemyWaves));
			SavePartyInfo();
			SceneManager.ReturnToScene(SceneManager.SceneList.BattleDownload, SceneManager.Type.Object, false, 0.1f, true, true, false, true);
		}

		/// <summary>
		/// Applies a slot's overrides only when the status still matches the unit by UnitID and
		/// FinishID, which protects against a stale status left from an earlier unit. open_ability
		/// replaces info with GetMaxStatus's result, which is why info is passed by ref. The stat
		/// overrides are written afterwards, so they win over the max values. A chip id of 0 leaves
		/// any existing chip untouched.
		/// </summary>
		void EditStatus(ref SSvUnit info, UnitStatus status)
		{
			if (status == null) return;
			if (info == null) return;
			if (info.bid != status.UnitID) return;
			if (info.btl_finish != status.FinishID) return;

			if (status.open_ability)
			{
				info = StructDefExtentions.GetMaxStatus(info);
				info.uid = 0;
			}
			info.p_hp = status.hp;
			info.p_atk = status.atk;
			info.p_def = status.def;
			info.p_agi = status.agi;
			info.btl_mind = status.mind_id;
			info.arn_mind = status.mind_id;
			info.p_chip_bid = status.pilot_parts_bid;
			if (status.pilot_parts_bid > 0)
			{
				if (info.chip != null)
				{
					info.chip.b_id = status.pilot_parts_bid;
				}
				else
				{
					info.chip = new SSvInventoryPilotChip { b_id = status.pilot_parts_bid, unit_bid = info.bid };
				}
			}
			if (status.open_ability)
			{
				info.u1_flg = 1;
				info.u2_flg = 1;
				info.u3_flg = 1;
				info.u4_flg = 1;
			}
		}

		/// <summary>
		/// Same match guard as the SSvUnit overload. The stats, skill_time and move_type go into
		/// the wave's Enemy record in place.
		/// </summary>
		void EditStatus(DebugEnemyWave info, UnitStatus status)
		{
			if (status == null) return;
			if (info == null) return;
			if (info.Info == null) return;
			if (info.Info.UnitID != status.UnitID) return;
			if (info.Info.FinishID != status.FinishID) return;
			info.Enemy.hp = status.hp;
			info.Enemy.atk = status.atk;
			info.Enemy.def = status.def;
			info.Enemy.agi = status.agi;
			info.Enemy.skill_time = status.skill_time;
			info.Enemy.move_type = status.move_type;
		}
		
		/// <summary>
		/// Only the vertical part of the drag is used. It goes to the scroll position of the active
		/// list screen, and other screens ignore drags.
		/// </summary>
		void OnDrag(Vector2 delta)
		{
			delta.x = 0;

			if(dispMode == Mode.UnitSelect)
				unitScrollPos += delta;
			
			if(dispMode == Mode.TitleSelect)
				titleScrollPos += delta;

			if(dispMode == Mode.PilotPartsEdit)
				pilotpartsScrollPos += delta;

			if (dispMode == Mode.MindEdit)
				mindScrollPos += delta;
		}

		/// <summary>
		/// Looks up each stage id from 3000 to 3110 inclusive, 111 lookups, and keeps those that
		/// exist, labelled "id:name".
		/// </summary>
		Dictionary<int, string> makeStageDic()
		{
			var ret = new Dictionary<int, string>();
			for (int i = 3000; i <= 3110; i++)
			{
				var stage = DataContext.GetStageBaseData(i, false);
				if (stage != null)
				{
					ret.Add(i, string.Format ("{0}:{1}" , i, stage.name));
				}
			}
			return ret;
		}

		/// <summary>
		/// Makes a new captain from a base entry: its id becomes bid, with level 1, limit 0, no
		/// experience and uid 0.
		/// </summary>
		SSvCaptain ConvertCaptainDataFromBaseData( SSvCaptainBaseData bdata )
		{
			SSvCaptain retData = new SSvCaptain();
			retData.uid    = 0;
			retData.bid    = bdata.id;
			retData.is_lock= 0;
			retData.lv     = 1;
			retData.limit  = 0;
			retData.exp    = 0;
			retData.skl_lv = 1;
			return retData;
		}

		string GetDispCaptainName( SSvCaptainBaseData bdata )
		{
			return bdata.ship_name + "(" + bdata.cap_name +")";
		}

		/// <summary>
		/// Runs once the base data is loaded, so the stage list and the ship list are built here
		/// too. Each of the four finisher tables is cleared and refilled by id. When an id repeats,
		/// the first entry is kept and each later one is logged as an error.
		/// </summary>
		void CreateFinisherSkill()
		{
			stageDic = makeStageDic();
			finnisher_dictionary.Clear();
			captainBaseDataList = DataContext.captain;

			int l = DataContext.skill_finisher.Length;
			for (int i = 0; i < l; ++i)
			{
				var fb = DataContext.skill_finisher[i] as SSvSkillFinisherBaseData;
				if (!finnisher_dictionary.ContainsKey(fb.id))
				{
					finnisher_dictionary.Add(fb.id, fb);
				}
				else
				{
					Debug.LogError("already skill_finisher:" + fb.id + ":" + fb.name);
				}
			}
			finnisher_omega_dictionary.Clear();
			l = DataContext.skill_finisher_omega.Length;
			for (int i = 0; i < l; ++i)
			{
				var fb = DataContext.skill_finisher_omega[i] as SSvSkillFinisherBaseData;
				if (!finnisher_omega_dictionary.ContainsKey(fb.id))
				{
					finnisher_omega_dictionary.Add(fb.id, fb);
				}
				else
				{
					Debug.LogError("already skill_finisher_omega:" + fb.id + ":" + fb.name);
				}
			}

			finnisher_arena_dictionary.Clear();
			l = DataContext.skill_finisher_arena.Length;
			for (int i = 0; i < l; ++i)
			{
				var fb = DataContext.skill_finisher_arena[i] as SSvSkillFinisherArenaBaseData;
				if (!finnisher_arena_dictionary.ContainsKey(fb.id))
				{
					finnisher_arena_dictionary.Add(fb.id, fb);
				}
				else
				{
					Debug.LogError("already skill_finisher_arena:" + fb.id + ":" + fb.name);
				}
			}
			finnisher_arena_omega_dictionary.Clear();
			l = DataContext.skill_finisher_omega_arena.Length;
			for (int i = 0; i < l; ++i)
			{
				var fb = DataContext.skill_finisher_omega_arena[i] as SSvSkillFinisherArenaBaseData;
				if (!finnisher_arena_omega_dictionary.ContainsKey(fb.id))
				{
					finnisher_arena_omega_dictionary.Add(fb.id, fb);
				}
				else
				{
					Debug.LogError("already skill_finisher_omega_arena:" + fb.id + ":" + fb.name);
				}
			}
		}

		/// <summary>
		/// Loads the base data scene additively and keeps its BaseDataConnectMain. Update then
		/// waits for IsCompleted before it builds the skill tables.
		/// </summary>
		void loadBaseData()
		{
			m_BaseDataFirstMain = SceneManager.LoadAdditive(SceneManager.SceneList.BaseData).GetComponent<BaseDataConnectMain>();
			dispMode = Mode.MasterLoadWait;
		}

		void loadBaseDataSecond()
		{
			dispMode = Mode.CreateSkill;
		}

		/// <summary>
		/// With the DebugParam master type, local data is loaded first. Enemy slots 0 and 1 get
		/// placeholder waves without a unit, so normal mode starts with an enemy lineup and can
		/// reach the battle button.
		/// </summary>
		void initializeBaseData()
		{
			if(masterType == MasterType.DebugParam)
				BattleDataManager.LoadLocalData(9999, false, 0);

			debugEnemyWaves[0] = new DebugEnemyWave(finnisher_dictionary, finnisher_omega_dictionary, 0, (UnitInfo)null);
			debugEnemyWaves[1] = new DebugEnemyWave(finnisher_dictionary, finnisher_omega_dictionary, 1, (UnitInfo)null);

			dispMode = Mode.GameRuleSelect;
		}

		/// <summary>
		/// Builds the mode's UnitFilter, then joins pilot_chip to pilot_chip_detail on
		/// pilot_chip_id, grouping the chips by the detail's unit_id. Every pair of chip and detail
		/// is compared. A unit's table starts with a key-0 remove entry, and a chip listed twice
		/// for the same unit is added once.
		/// </summary>
		void createfilter()
		{
			if (isPvP)
			{
				unitFilter = new UnitFilter(finnisher_arena_dictionary, finnisher_arena_omega_dictionary , useDetailFilter );
			}
			else
			{
				unitFilter = new UnitFilter(finnisher_dictionary, finnisher_omega_dictionary, useDetailFilter);
			}


			unitPilotChipList = new Dictionary<int, Dictionary<int, SSvPilotChipBaseData>>();
			
			foreach (SSvPilotChipBaseData baseData in DataContext.pilot_chip)
			{
				foreach (SSvPilotChipDetailBaseData detailData in DataContext.pilot_chip_detail)
				{
					if (baseData.pilot_chip_id == detailData.pilot_chip_id)
					{
						if (!unitPilotChipList.ContainsKey(detailData.unit_id))
						{
							Dictionary<int, SSvPilotChipBaseData> add_dic = new Dictionary<int, SSvPilotChipBaseData>();
							add_dic.Add(0, new SSvPilotChipBaseData { pilot_chip_id = 0, pilot_chip_name = "外す" });
							add_dic.Add(baseData.pilot_chip_id, baseData);
							unitPilotChipList.Add(detailData.unit_id, add_dic);
						}
						else
						{
							Dictionary<int, SSvPilotChipBaseData> update_dic = unitPilotChipList[detailData.unit_id];
							if (!update_dic.ContainsKey(baseData.pilot_chip_id))
							{
								update_dic.Add(baseData.pilot_chip_id, baseData);
							}
						}
					}
				}
			}
			// Both mind tables start with a -1 entry named unset, followed by every mind from the
			// base data, keyed by id.
			unitMindList = new MindData();
			unitMindList.normal = new Dictionary<int, SSvSkillMindBaseData>();
			unitMindList.normal.AddSafely(-1 , new SSvSkillMindBaseData { id = -1 , name = "未設定" });
			foreach (SSvSkillMindBaseData baseData in DataContext.skill_mind)
			{
				unitMindList.normal.AddSafely( baseData.id , baseData );
			}
			unitMindList.arena = new Dictionary<int, SSvSkillMindArenaBaseData>();
			unitMindList.arena.AddSafely(-1, new SSvSkillMindArenaBaseData { id = -1, name = "未設定" });
			foreach (SSvSkillMindArenaBaseData baseData in DataContext.skill_mind_arena)
			{
				unitMindList.arena.AddSafely(baseData.id, baseData);
			}
		}
	}
}
