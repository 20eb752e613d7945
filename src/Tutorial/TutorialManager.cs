/*
 * Drives the tutorial as a state machine over a numeric MainStep and a TutorialSubStep.
 * startSubStep maps step numbers to sub-steps, and nextRequestStep maps sub-steps back to the
 * numbers sent by GameTutorialNextConnecter. SetMainStep or StartTutorial pick the starting
 * sub-step. ChangeScene loads battle data or fake quest results and switches scenes for a
 * sub-step. NextTutorial reports progress and moves SubStep to the following enum value. The skip
 * requests jump ahead by area using m_dicStepArea, and the Request* properties expose the status
 * of the most recent skip or next request.
 */
using DataStruct;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tutorial
{
	public static class TutorialManager
	{
		/// <summary>
		/// Groups sub-steps into areas for area skipping. AREA_1 and AREA_4 are exactly the
		/// sub-steps for which IsAreaSkip is true.
		/// </summary>
		private static readonly Dictionary<TutorialSubStep, TutorialStepArea> m_dicStepArea = new Dictionary<TutorialSubStep, TutorialStepArea>
		{
			{
				TutorialSubStep.SkipConfirm,
				TutorialStepArea.AREA_1
			},
			{
				TutorialSubStep.PracticeBattle1,
				TutorialStepArea.AREA_1
			},
			{
				TutorialSubStep.PracticeArena,
				TutorialStepArea.AREA_1
			},
			{
				TutorialSubStep.Intermission,
				TutorialStepArea.AREA_2
			},
			{
				TutorialSubStep.Epilogue,
				TutorialStepArea.AREA_3
			},
			{
				TutorialSubStep.Battle1,
				TutorialStepArea.AREA_4
			},
			{
				TutorialSubStep.QuestSelect1,
				TutorialStepArea.AREA_4
			},
			{
				TutorialSubStep.Battle2,
				TutorialStepArea.AREA_4
			},
			{
				TutorialSubStep.QuestSelect2,
				TutorialStepArea.AREA_4
			},
			{
				TutorialSubStep.Battle3,
				TutorialStepArea.AREA_4
			},
			{
				TutorialSubStep.QuestSelect3,
				TutorialStepArea.AREA_5
			},
			{
				TutorialSubStep.MyPage,
				TutorialStepArea.AREA_6
			},
			{
				TutorialSubStep.Mission,
				TutorialStepArea.AREA_7
			},
			{
				TutorialSubStep.NameInput,
				TutorialStepArea.AREA_8
			}
		};

		/// <summary>
		/// Step numbers 0 to 13 map to sub-steps. Any other number is treated as finished by
		/// SetMainStep, and StartTutorial refuses it.
		/// </summary>
		private static Dictionary<int, TutorialSubStep> startSubStep = new Dictionary<int, TutorialSubStep>
		{
			{
				0,
				TutorialSubStep.SkipConfirm
			},
			{
				1,
				TutorialSubStep.PracticeBattle1
			},
			{
				2,
				TutorialSubStep.PracticeArena
			},
			{
				3,
				TutorialSubStep.Intermission
			},
			{
				4,
				TutorialSubStep.Epilogue
			},
			{
				5,
				TutorialSubStep.Battle1
			},
			{
				6,
				TutorialSubStep.QuestSelect1
			},
			{
				7,
				TutorialSubStep.Battle2
			},
			{
				8,
				TutorialSubStep.QuestSelect2
			},
			{
				9,
				TutorialSubStep.Battle3
			},
			{
				10,
				TutorialSubStep.QuestSelect3
			},
			{
				11,
				TutorialSubStep.MyPage
			},
			{
				12,
				TutorialSubStep.Mission
			},
			{
				13,
				TutorialSubStep.Finish
			}
		};

		/// <summary>
		/// Sub-steps whose completion is reported to the server, and the step number sent.
		/// QuestSelect3, MyPage and Mission have no entry, so NextTutorial sends nothing for them.
		/// </summary>
		private static Dictionary<TutorialSubStep, int> nextRequestStep = new Dictionary<TutorialSubStep, int>
		{
			{
				TutorialSubStep.SkipConfirm,
				0
			},
			{
				TutorialSubStep.PracticeBattle1,
				1
			},
			{
				TutorialSubStep.PracticeArena,
				2
			},
			{
				TutorialSubStep.Intermission,
				3
			},
			{
				TutorialSubStep.Epilogue,
				4
			},
			{
				TutorialSubStep.Battle1,
				5
			},
			{
				TutorialSubStep.QuestSelect1,
				6
			},
			{
				TutorialSubStep.Battle2,
				7
			},
			{
				TutorialSubStep.QuestSelect2,
				8
			},
			{
				TutorialSubStep.Battle3,
				9
			},
			{
				TutorialSubStep.NameInput,
				12
			},
			{
				TutorialSubStep.Finish,
				13
			}
		};

		/// <summary>
		/// Twenty-one fixed names offered by GetRandomName.
		/// </summary>
		private static string[] randomNameList = new string[]
		{
			"さくら",
			"バンジロー",
			"雪月花",
			"辻風",
			"向日葵",
			"案山子",
			"イワン",
			"キヨモリ",
			"洋蔵",
			"戦闘員Z",
			"イズミ",
			"はじめ",
			"スガ",
			"リョータ",
			"イナキ",
			"みみにゃん",
			"テツ",
			"紫陽花",
			"ゆーみ",
			"たかし",
			"ジーベンズ"
		};

		/// <summary>
		/// Holds the most recent skip request; each skip creates a new one, so RequestSkipConnect
		/// and RequestSkipSuccess reflect only the latest call.
		/// </summary>
		private static GameTutorialSkipConnecter skipConnecter;

		private static GameTutorialNextConnecter nextConnecter;

		/// <summary>
		/// Skip-area orders are set by SkipAreaOrder and SkipAreaBattleOrder and cleared at every
		/// ChangeScene, so they last only until the next tutorial scene change.
		/// </summary>
		private static bool m_isSkipArea = false;

		private static bool m_isSkipAreaBattle = false;

		/// <summary>
		/// The quest-select steps reuse the quest id of the battle before them. For example,
		/// QuestSelect2 shows the result of 15100002.
		/// </summary>
		private static Dictionary<TutorialSubStep, int> subStepToQuestID = new Dictionary<TutorialSubStep, int>
		{
			{
				TutorialSubStep.PracticeBattle1,
				10000
			},
			{
				TutorialSubStep.Battle1,
				15100001
			},
			{
				TutorialSubStep.QuestSelect1,
				15100001
			},
			{
				TutorialSubStep.Battle2,
				15100002
			},
			{
				TutorialSubStep.QuestSelect2,
				15100002
			},
			{
				TutorialSubStep.Battle3,
				15100003
			},
			{
				TutorialSubStep.QuestSelect3,
				15100003
			}
		};

		/// <summary>
		/// Debug numbers follow the same pairing; PracticeBattle1 maps to 0, which GetDebugNo also
		/// returns for unmapped steps.
		/// </summary>
		private static Dictionary<TutorialSubStep, int> subStepToDebugNo = new Dictionary<TutorialSubStep, int>
		{
			{
				TutorialSubStep.PracticeBattle1,
				0
			},
			{
				TutorialSubStep.Battle1,
				10
			},
			{
				TutorialSubStep.QuestSelect1,
				10
			},
			{
				TutorialSubStep.Battle2,
				11
			},
			{
				TutorialSubStep.QuestSelect2,
				11
			},
			{
				TutorialSubStep.Battle3,
				12
			},
			{
				TutorialSubStep.QuestSelect3,
				12
			}
		};

		/// <summary>
		/// Starts at step 0 and SkipConfirm, which matches startSubStep[0].
		/// </summary>
		static TutorialManager()
		{
			TutorialManager.MainStep = 0;
			TutorialManager.SubStep = TutorialSubStep.SkipConfirm;
		}

		public static bool IsTutorial
		{
			get;
			set;
		}

		public static bool IsOptionTutorial
		{
			get;
			private set;
		}

		/// <summary>
		/// True for the practice battle and the third story battle only.
		/// </summary>
		public static bool IsBattleTutorial
		{
			get
			{
				TutorialSubStep subStep = TutorialManager.SubStep;
				return subStep == TutorialSubStep.PracticeBattle1 || subStep == TutorialSubStep.Battle3;
			}
		}

		public static bool IsStoryBattle
		{
			get
			{
				TutorialSubStep subStep = TutorialManager.SubStep;
				return subStep == TutorialSubStep.Battle1 || subStep == TutorialSubStep.Battle2 || subStep == TutorialSubStep.Battle3;
			}
		}

		public static bool IsNoShipBattle
		{
			get
			{
				TutorialSubStep subStep = TutorialManager.SubStep;
				return subStep == TutorialSubStep.Battle1 || subStep == TutorialSubStep.Battle2 || subStep == TutorialSubStep.PracticeBattle1;
			}
		}

		public static bool IsNoAbility
		{
			get
			{
				TutorialSubStep subStep = TutorialManager.SubStep;
				return subStep == TutorialSubStep.PracticeBattle1;
			}
		}

		public static bool IsHideMyPage
		{
			get
			{
				return TutorialManager.SubStep == TutorialSubStep.NameInput || TutorialManager.SubStep == TutorialSubStep.MyPage || TutorialManager.SubStep == TutorialSubStep.QuestSelect1 || TutorialManager.SubStep == TutorialSubStep.QuestSelect2;
			}
		}

		/// <summary>
		/// Same steps as IsHideMyPage plus QuestSelect3.
		/// </summary>
		public static bool IsHideBackPage
		{
			get
			{
				return TutorialManager.SubStep == TutorialSubStep.NameInput || TutorialManager.SubStep == TutorialSubStep.MyPage || TutorialManager.SubStep == TutorialSubStep.QuestSelect1 || TutorialManager.SubStep == TutorialSubStep.QuestSelect2 || TutorialManager.SubStep == TutorialSubStep.QuestSelect3;
			}
		}

		public static bool IsAreaSkip
		{
			get
			{
				switch (TutorialManager.SubStep)
				{
				case TutorialSubStep.SkipConfirm:
				case TutorialSubStep.PracticeBattle1:
				case TutorialSubStep.PracticeArena:
				case TutorialSubStep.Battle1:
				case TutorialSubStep.QuestSelect1:
				case TutorialSubStep.Battle2:
				case TutorialSubStep.QuestSelect2:
				case TutorialSubStep.Battle3:
					return true;
				}
				return false;
			}
		}

		public static int MainStep
		{
			get;
			set;
		}

		public static TutorialSubStep SubStep
		{
			get;
			set;
		}

		public static bool IsDebugReset
		{
			get;
			set;
		}

		public static bool RequestSkipConnect
		{
			get
			{
				return TutorialManager.skipConnecter != null && TutorialManager.skipConnecter.IsConnecting;
			}
		}

		public static bool RequestSkipSuccess
		{
			get
			{
				return TutorialManager.skipConnecter != null && TutorialManager.skipConnecter.IsSuccess;
			}
		}

		public static bool RequestNextConnect
		{
			get
			{
				return TutorialManager.nextConnecter != null && TutorialManager.nextConnecter.IsConnecting;
			}
		}

		public static bool RequestNextSuccess
		{
			get
			{
				return TutorialManager.nextConnecter != null && TutorialManager.nextConnecter.IsSuccess;
			}
		}

		/// <summary>
		/// If the save is already cleared and step is not 13, FinishTutorial(false) forces MainStep
		/// to 13. The lookup below then resolves 13 to Finish, so a cleared player can never
		/// re-enter an earlier step this way.
		/// </summary>
		public static void SetMainStep(int step)
		{
			TutorialManager.MainStep = step;
			if (SaveContext.IsTutorialClear && step != 13)
			{
				TutorialManager.FinishTutorial(false);
				LoginContext.m_tutorialLogin = true;
			}
			// For example, step 5 yields Battle1, while an out-of-range step such as 20 falls to
			// the else branch and is clamped to 13 and Finish.
			if (TutorialManager.startSubStep.ContainsKey(TutorialManager.MainStep))
			{
				TutorialManager.SubStep = TutorialManager.startSubStep[TutorialManager.MainStep];
				if (TutorialManager.MainStep == 13)
				{
					SaveContext.IsTutorialClear = true;
				}
			}
			else
			{
				TutorialManager.MainStep = 13;
				TutorialManager.SubStep = TutorialSubStep.Finish;
				SaveContext.IsTutorialClear = true;
			}
		}

		/// <summary>
		/// Replaces any previous next request, so RequestNextConnect and RequestNextSuccess reflect
		/// only the latest step sent.
		/// </summary>
		private static void requestNext(int step)
		{
			TutorialManager.nextConnecter = new GameTutorialNextConnecter();
			TutorialManager.nextConnecter.RequestNext(step);
		}

		public static void RequestSkip()
		{
			TutorialManager.skipConnecter = new GameTutorialSkipConnecter();
			TutorialManager.skipConnecter.RequestSkip();
			// The local step jumps to 3 and Intermission right after the request is issued, before
			// any result is checked.
			TutorialManager.MainStep = 3;
			TutorialManager.SubStep = TutorialSubStep.Intermission;
		}

		public static void RequestNextAreaSkip()
		{
			// Throws KeyNotFoundException if the current sub-step has no area, for example Finish.
			TutorialStepArea tutorialStepArea = TutorialManager.m_dicStepArea[TutorialManager.SubStep];
			tutorialStepArea++;
			TutorialSubStep subStep = TutorialManager.SubStep;
			// Takes the first key in the dictionary's enumeration with the next area. For example,
			// PracticeArena in AREA_1 goes to Intermission in AREA_2, and Battle1 in AREA_4 goes
			// to QuestSelect3 in AREA_5. If no key matches, subStep is left at the last key
			// visited.
			foreach (TutorialSubStep current in TutorialManager.m_dicStepArea.Keys)
			{
				subStep = current;
				if (TutorialManager.m_dicStepArea[current] == tutorialStepArea)
				{
					break;
				}
			}
			int mainStep = TutorialManager.MainStep;
			// Looks up the step number whose start is that sub-step, for example QuestSelect3
			// gives 10. If the sub-step is not a start value, MainStep is kept unchanged.
			foreach (int current2 in TutorialManager.startSubStep.Keys)
			{
				TutorialSubStep tutorialSubStep = TutorialManager.startSubStep[current2];
				if (tutorialSubStep == subStep)
				{
					mainStep = current2;
					break;
				}
			}
			TutorialManager.skipConnecter = new GameTutorialSkipConnecter();
			TutorialManager.skipConnecter.RequestSkip();
			TutorialManager.MainStep = mainStep;
			TutorialManager.SubStep = subStep;
		}

		/// <summary>
		/// Returns false without touching the scene when MainStep is not 0 to 13; otherwise it
		/// enters that step's scene with titleStart true.
		/// </summary>
		public static bool StartTutorial()
		{
			if (!TutorialManager.startSubStep.ContainsKey(TutorialManager.MainStep))
			{
				return false;
			}
			TutorialManager.SubStep = TutorialManager.startSubStep[TutorialManager.MainStep];
			TutorialManager.ChangeScene(TutorialManager.SubStep, true);
			return true;
		}

		public static bool NextTutorial()
		{
			if (TutorialManager.SubStep == TutorialSubStep.Finish)
			{
				return false;
			}
			bool result = false;
			// For example, at Battle1 MainStep becomes 5 and step 5 is requested.
			if (TutorialManager.nextRequestStep.ContainsKey(TutorialManager.SubStep))
			{
				TutorialManager.MainStep = TutorialManager.nextRequestStep[TutorialManager.SubStep];
				TutorialManager.requestNext(TutorialManager.MainStep);
				result = true;
			}
			// SubStep advances even when nothing was reported, so the declaration order of
			// TutorialSubStep defines the tutorial sequence.
			TutorialManager.SubStep += 1;
			return result;
		}

		/// <summary>
		/// Step numbers 10 and 11 are sent directly because no sub-step maps to them in
		/// nextRequestStep.
		/// </summary>
		public static void NextGasha()
		{
			TutorialManager.requestNext(10);
		}

		public static void NextTeam()
		{
			TutorialManager.requestNext(11);
		}

		public static void FinishTutorial(bool option = false)
		{
			// The option replay path passes true so that no step is sent, while the local state is
			// still marked finished and cleared.
			if (!option)
			{
				TutorialManager.requestNext(12);
			}
			TutorialManager.MainStep = 13;
			TutorialManager.SubStep = TutorialSubStep.Finish;
			DataContext.IsDummy = false;
			SaveContext.IsTutorialClear = true;
		}

		public static string GetRandomName()
		{
			// UnityEngine.Random.Range with int arguments excludes the upper bound, so the index
			// is always 0 to Length - 1.
			int num = UnityEngine.Random.Range(0, TutorialManager.randomNameList.Length);
			return TutorialManager.randomNameList[num];
		}

		/// <summary>
		/// Returns true only for Finish or an unlisted sub-step, which end the tutorial and open
		/// the WebView scene; all other cases return false.
		/// </summary>
		public static bool ChangeScene(TutorialSubStep subStep, bool titleStart = false)
		{
			TutorialManager.IsTutorial = true;
			// Tutorial overlay scenes, the quit dialog and pending skip orders are cleared first,
			// so each sub-step starts from the same base.
			TutorialManager.RemoveScenes();
			StaticManager.CloseQuitDialog();
			TutorialManager.ClearSkipAreaOrder();
			switch (subStep)
			{
			case TutorialSubStep.SkipConfirm:
				BgmManager.StartByType(BGMType.BGM_S01);
				TutorialManager.changeScene(SceneManager.SceneList.TutorialSkip, false, null);
				break;
			case TutorialSubStep.PracticeBattle1:
				// The practice battle loads its data with SkipConfirm as the key, not with
				// subStep.
				BattleDataManager.LoadTutorialData(TutorialSubStep.SkipConfirm, null);
				TutorialManager.changeScene(SceneManager.SceneList.BattleDownload, false, new KeyValuePair<string, object>[]
				{
					new KeyValuePair<string, object>("telopType", AssetBundleWaitMain.TelopType.TUTORIAL)
				});
				break;
			case TutorialSubStep.PracticeArena:
			{
				// The arena practice builds both parties and the bonus data locally, then starts
				// the match through BattleDataManager.VsPlay.
				SSvArenaParty cacheParty = BattleDataManager.CreateTutorialArenaParty();
				SSvArenaRivalParty cacheRivalParty = BattleDataManager.CreateTutorialArenaRivalParty();
				PVPContext.SetData(PlayerContext.userID, true, null);
				SSvArenaRensyoBonusBaseData arenaRensyoBonusBaseData = DataContext.GetArenaRensyoBonusBaseData(1, false);
				BattleDataManager.VsPlay(cacheParty, cacheRivalParty, arenaRensyoBonusBaseData, UserInfo.Inst.Rank, PlayerContext.userID, "チュートリアル", 0L);
				SceneManager.ReturnToScene(SceneManager.SceneList.BattleDownload, SceneManager.Type.Object, false, 0.1f, true, true, false, true, new KeyValuePair<string, object>[]
				{
					new KeyValuePair<string, object>("telopType", AssetBundleWaitMain.TelopType.ARENA)
				});
				break;
			}
			case TutorialSubStep.Epilogue:
				BgmManager.StartByType(BGMType.BGM_S01);
				TutorialManager.changeScene(SceneManager.SceneList.TutorialPrologue, true, null);
				break;
			case TutorialSubStep.Intermission:
				BgmManager.StartByType(BGMType.BGM_S01);
				TutorialManager.changeScene(SceneManager.SceneList.TutorialIntermission, false, null);
				break;
			case TutorialSubStep.Battle1:
				BattleDataManager.LoadTutorialData(subStep, null);
				TutorialManager.changeScene(SceneManager.SceneList.BattleDownload, false, new KeyValuePair<string, object>[]
				{
					new KeyValuePair<string, object>("telopType", AssetBundleWaitMain.TelopType.TUTORIAL)
				});
				break;
			case TutorialSubStep.QuestSelect1:
				TutorialManager.changeQuestSelect(subStep);
				break;
			case TutorialSubStep.Battle2:
			{
				SSvFriendList helperFriendList = TutorialManager.getHelperFriendList(subStep);
				BattleDataManager.LoadTutorialData(subStep, helperFriendList);
				TutorialManager.changeScene(SceneManager.SceneList.BattleDownload, false, new KeyValuePair<string, object>[]
				{
					new KeyValuePair<string, object>("telopType", AssetBundleWaitMain.TelopType.TUTORIAL)
				});
				break;
			}
			case TutorialSubStep.QuestSelect2:
				TutorialManager.changeQuestSelect(subStep);
				break;
			case TutorialSubStep.Battle3:
				BattleDataManager.LoadTutorialData(subStep, null);
				TutorialManager.changeScene(SceneManager.SceneList.BattleDownload, false, new KeyValuePair<string, object>[]
				{
					new KeyValuePair<string, object>("telopType", AssetBundleWaitMain.TelopType.TUTORIAL)
				});
				break;
			case TutorialSubStep.QuestSelect3:
				TutorialManager.changeQuestSelect(subStep);
				break;
			// MyPage, Mission and NameInput change scene only when resuming from the title;
			// otherwise the current scene is kept and only the cleanup above happens.
			case TutorialSubStep.MyPage:
				if (titleStart)
				{
					SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, false, 0.3f, true, true, false, true, null);
				}
				break;
			case TutorialSubStep.Mission:
				if (titleStart)
				{
					SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
				}
				break;
			case TutorialSubStep.NameInput:
				if (titleStart)
				{
					SceneManager.ReturnToScene(SceneManager.SceneList.MissionSelection, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
				}
				break;
			case TutorialSubStep.Finish:
			default:
				TutorialManager.IsTutorial = false;
				SaveContext.IsTutorialClear = true;
				DataContext.IsDummy = false;
				SocialAchievement.ReportAchievement(10001, null);
				if (SingletonBase<AdjustHeavenApp>.Instance != null)
				{
					SingletonBase<AdjustHeavenApp>.Instance.TrackTutorialEnd();
				}
				LoginContext.m_tutorialLogin = true;
				TutorialManager.changeScene(SceneManager.SceneList.WebView, false, null);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Marks an option replay; only battle 1 is handled, and any other number just sets the
		/// flag.
		/// </summary>
		public static void ChangeTutorialBattle(int no)
		{
			TutorialManager.IsOptionTutorial = true;
			switch (no)
			{
			case 1:
				TutorialManager.SubStep = TutorialSubStep.PracticeBattle1;
				TutorialManager.ChangeScene(TutorialSubStep.PracticeBattle1, false);
				break;
			}
		}

		/// <summary>
		/// Ends the replay without reporting a step, then returns to the option list.
		/// </summary>
		public static void BackOption()
		{
			TutorialManager.FinishTutorial(true);
			TutorialManager.IsOptionTutorial = false;
			TutorialManager.changeScene(SceneManager.SceneList.OptionList, false, null);
		}

		private static void changeScene(SceneManager.SceneList sceneName, bool fade = false, KeyValuePair<string, object>[] args = null)
		{
			bool isFade = false;
			bool flag = false;
			// A fade request turns on both isFade and the last argument together; without it both
			// stay false.
			if (fade)
			{
				isFade = true;
				flag = true;
			}
			SceneManager.ReturnToScene(sceneName, SceneManager.Type.Object, false, 0.3f, isFade, true, false, flag, args);
		}

		private static void changeQuestSelect(TutorialSubStep subStep)
		{
			int questID = TutorialManager.GetQuestID(subStep);
			// The quest result comes from TutorialFakeConnector, not from a server call, and is
			// passed to the mission scene as if the quest had just been cleared for the first
			// time.
			GameQuestResultResponse questResultRes = TutorialFakeConnector.GetQuestResultRes(subStep);
			MissionSelectionDataInfo.DropData dropData = new MissionSelectionDataInfo.DropData();
			dropData.clear = questResultRes.clear;
			dropData.comp = questResultRes.comp;
			dropData.drop = questResultRes.drop;
			MissionSelectionDataInfo.UnlockQuest unlockQuest = new MissionSelectionDataInfo.UnlockQuest();
			unlockQuest.unlockIds = questResultRes.next_id_list;
			SceneManager.ReturnToScene(SceneManager.SceneList.MissionSelection, SceneManager.Type.Object, false, 0.3f, true, true, false, true, new KeyValuePair<string, object>[]
			{
				new KeyValuePair<string, object>("pass_result", true),
				new KeyValuePair<string, object>("quest_id", questID.ToString()),
				new KeyValuePair<string, object>("first_clear", true),
				new KeyValuePair<string, object>("unlock_quest_id", unlockQuest),
				new KeyValuePair<string, object>("drop_list", dropData)
			});
			// After the third quest result the gasha tutorial runs; the first two run the
			// quest-select tutorial.
			if (subStep == TutorialSubStep.QuestSelect3)
			{
				TutorialGashaMain.StartOperator();
			}
			else
			{
				TutorialQuestSelectMain.StartOperator();
			}
		}

		/// <summary>
		/// Returns the first helper, or null when the response or its list is null or empty;
		/// Battle2 passes that null on to LoadTutorialData.
		/// </summary>
		private static SSvFriendList getHelperFriendList(TutorialSubStep subStep)
		{
			GameUserHelpResponse userHelpRes = TutorialFakeConnector.GetUserHelpRes(subStep);
			if (userHelpRes == null)
			{
				return null;
			}
			if (userHelpRes.helper_list == null)
			{
				return null;
			}
			if (userHelpRes.helper_list.Length == 0)
			{
				return null;
			}
			return userHelpRes.helper_list[0];
		}

		private static void RemoveScenes()
		{
			SceneManager.RemoveScene(SceneManager.SceneList.TutorialOperator);
			SceneManager.RemoveScene(SceneManager.SceneList.TutorialQuestSelect);
			SceneManager.RemoveScene(SceneManager.SceneList.TutorialGasha);
			SceneManager.RemoveScene(SceneManager.SceneList.TutorialMyPage);
			SceneManager.RemoveScene(SceneManager.SceneList.TutorialMission);
			SceneManager.RemoveScene(SceneManager.SceneList.TutorialNameInput);
		}

		public static bool IsTutorialQuest(int questID)
		{
			// Always false while the tutorial runs. Outside it, a match against any mapped id
			// returns true, for example 15100002.
			if (TutorialManager.IsTutorial)
			{
				return false;
			}
			foreach (int current in TutorialManager.subStepToQuestID.Values)
			{
				if (current == questID)
				{
					return true;
				}
			}
			return false;
		}

		public static int GetQuestID(TutorialSubStep subStep)
		{
			if (TutorialManager.subStepToQuestID.ContainsKey(subStep))
			{
				return TutorialManager.subStepToQuestID[subStep];
			}
			return 0;
		}

		/// <summary>
		/// Returns the three story battle ids in battle order.
		/// </summary>
		public static int[] GetSotryQuestIDList()
		{
			return new int[]
			{
				TutorialManager.subStepToQuestID[TutorialSubStep.Battle1],
				TutorialManager.subStepToQuestID[TutorialSubStep.Battle2],
				TutorialManager.subStepToQuestID[TutorialSubStep.Battle3]
			};
		}

		public static int GetDebugNo(TutorialSubStep subStep)
		{
			if (TutorialManager.subStepToDebugNo.ContainsKey(subStep))
			{
				return TutorialManager.subStepToDebugNo[subStep];
			}
			return 0;
		}

		public static SSvQuestBaseData GetQuestBase(TutorialSubStep subStep)
		{
			int questID = TutorialManager.GetQuestID(subStep);
			SSvQuestBaseData questBaseData = DataContext.GetQuestBaseData(questID, true);
			// If no quest data exists for the id, a record is built from fixed field values that
			// keeps the requested id.
			if (questBaseData == null)
			{
				questBaseData = new SSvQuestBaseData
				{
					id = questID,
					story_id = 101000,
					name = string.Empty,
					type = 1,
					stage_id = 3010,
					rule = 0,
					grid = 0
				};
			}
			return questBaseData;
		}

		public static void SkipAreaOrder()
		{
			TutorialManager.m_isSkipArea = true;
		}

		public static void SkipAreaBattleOrder()
		{
			TutorialManager.m_isSkipAreaBattle = true;
		}

		public static void ClearSkipAreaOrder()
		{
			TutorialManager.m_isSkipArea = false;
			TutorialManager.m_isSkipAreaBattle = false;
		}

		public static bool IsSkipArea()
		{
			return TutorialManager.m_isSkipArea;
		}

		public static bool IsSkipAreaBattle()
		{
			return TutorialManager.m_isSkipAreaBattle;
		}
	}
}
