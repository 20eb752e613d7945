/*
 * Plays a one-time feature tutorial story for an OpenType. typeToName turns each type into a name
 * that forms both the story text file name and the saved flag key, and a stored 1 suppresses a
 * repeat. StartOperator records the type in a static field, loads the TutorialOpen scene
 * additively, hands the end callback to its instance, marks the flag and locks the back key. The
 * instance then runs seqStory until the story ends, calls the callback and removes the scene,
 * which releases the lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Tutorial
{
	public class TutorialOpenMain : TutorialMenuBase
	{
		public enum OpenType
		{
			MTrader,
			Enforce,
			Quest,
			DailyMission,
			Gash,
			Shop,
			Friend,
			MTraderShip,
			MTraderParts,
			UnitTop,
			PowerUp,
			Sell,
			Menu,
			ArenaMain,
			ArenaRookie,
			ArenaAttackSetting,
			ArenaDefenceSetting,
			ArenaBattle,
			Seiha,
			SeihaVS,
			EvolveTrader,
			PilotParts,
			DefeatMenu,
			CardCollection,
			VPartsEdit,
			UnitQuest,
			DefeatTeamFormation,
			MultiRobby,
			MultiRobbySeniki,
			MultiMap,
			MultiUnit,
			MultiBoss,
			MultiBossDestroy,
			PilotDesignated,
			TACTree,
			BattleShipArenaAction,
			BattleShipNormalAction,
			ArenaCaptainSkill
		}

		private const string textPrefix = "tutorial_open_";

		private const string savePrefix = "open_";

		/// <summary>
		/// StartOperator sets this before loading the scene, and textFilename reads it to pick the
		/// story text.
		/// </summary>
		private static TutorialOpenMain.OpenType openSelifType = TutorialOpenMain.OpenType.MTrader;

		private Action endFunc;
		/// <summary>
		/// There is one entry per typeToName value: textPath followed by the bare name, for example
		/// textPath + "shop" for Shop.
		/// </summary>
		public static string[] ImagePathList
		{
			get
			{
				List<string> list = new List<string>();
				using (Dictionary<TutorialOpenMain.OpenType, string>.ValueCollection.Enumerator enumerator = TutorialOpenMain.typeToName.Values.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						string current = enumerator.Current;
						list.Add(TutorialMenuBase.textPath + current);
					}
				}
				return list.ToArray();
			}
		}

		public override string textFilename
		{
			get
			{
				// For example, Gash yields "tutorial_open_gasha".
				string name = TutorialOpenMain.typeToName[TutorialOpenMain.openSelifType];
				return "tutorial_open_" + name;
			}
		}

        /// <summary>
        /// Every asset the story text references is added to the base download list. Null results
        /// and entries already in the list are skipped, so nothing is downloaded twice.
        /// </summary>
        protected override List<DownloadData> getLoadDownloadData()
        {
            // The text asset is used unchecked, so a text file must exist for the current type.
            TextAsset textAsset = ResourceLoader.Load(TutorialMenuBase.textPath + this.textFilename + ".txt") as TextAsset;
            List<DownloadData> list = base.getLoadDownloadData();
            EpisodeAssetInfo episodeAssetInfo = new EpisodeAssetInfo();
            episodeAssetInfo.IncrimentalParse(textAsset.text);
            foreach (string current in episodeAssetInfo.AssetList)
            {
                DownloadData dataFullPath = ABD.GetDataFullPath(current);
                if (dataFullPath != null && !list.Contains(dataFullPath))
                {
                    list.Add(dataFullPath);
                }
            }
            return list;
        }

		public static void SaveFlag(TutorialOpenMain.OpenType openType, bool flag)
		{
			// For example, Shop gives the key "open_shop", stored as 1 for true and 0 for false.
			string key = "open_" + TutorialOpenMain.typeToName[openType];
			SystemFunction.SaveInt(key, flag ? 1 : 0);
		}

		public static bool LoadFlag(TutorialOpenMain.OpenType openType)
		{
			string key = "open_" + TutorialOpenMain.typeToName[openType];
			// Only a stored 1 counts as set; a missing key reads as 0, so a tutorial never seen
			// returns false.
			return SystemFunction.LoadInt(key, 0) == 1;
		}

		public static void SaveAllFlag(bool flag)
		{
			foreach (TutorialOpenMain.OpenType current in TutorialOpenMain.typeToName.Keys)
			{
				TutorialOpenMain.SaveFlag(current, flag);
			}
		}

		public static IEnumerator StartOperatorNext(TutorialOpenMain.OpenType openType, Action endFunc = null, bool checkLoadFlag = true, Action callEndFunc = null)
		{
			// This waits until no TutorialMenuBase instance remains, so the new scene does not
			// start over one still running. callEndFunc runs right after StartOperator returns,
			// not when the story ends.
			yield return new WaitWhile(() => SingletonBase<TutorialMenuBase>.Instance != null);

			TutorialOpenMain.StartOperator(openType, endFunc, checkLoadFlag);
			
			if (callEndFunc != null)
			{
				callEndFunc();
			}
		}

		public static void StartOperator(TutorialOpenMain.OpenType openType, Action endFunc = null, bool checkLoadFlag = true)
		{
			// Order matters: an already-seen tutorial, and ArenaBattle during the main tutorial,
			// call endFunc at once. Any other type during the main tutorial returns without
			// calling it.
			if (checkLoadFlag && TutorialOpenMain.LoadFlag(openType))
			{
				if (endFunc != null)
				{
					endFunc();
				}
				return;
			}
			if (openType == TutorialOpenMain.OpenType.ArenaBattle && TutorialManager.IsTutorial)
			{
				if (endFunc != null)
				{
					endFunc();
				}
				return;
			}
			if (TutorialManager.IsTutorial)
			{
				return;
			}
			// Quest never plays a story; it is only marked as seen, and endFunc is not called.
			if (openType == TutorialOpenMain.OpenType.Quest)
			{
				TutorialOpenMain.SaveFlag(openType, true);
				return;
			}
			TutorialOpenMain.openSelifType = openType;
			// If the scene or its component is missing, endFunc is dropped, but the flag is still
			// saved and the back key still locked.
			GameObject gameObject = SceneManager.LoadAdditive(SceneManager.SceneList.TutorialOpen);
			if (gameObject)
			{
				TutorialOpenMain component = gameObject.GetComponent<TutorialOpenMain>();
				if (component)
				{
					component.endFunc = endFunc;
				}
			}
			// With checkLoadFlag false the story plays without being marked seen, so it can be
			// shown again.
			if (checkLoadFlag)
			{
				TutorialOpenMain.SaveFlag(openType, true);
			}
			StaticManager.BackKeyLock = true;
		}

		/// <summary>
		/// This undoes the two lasting effects of StartOperator: the extra scene and the back-key
		/// lock.
		/// </summary>
		private static void endOperator()
		{
			SceneManager.RemoveScene(SceneManager.SceneList.TutorialOpen);
			StaticManager.BackKeyLock = false;
		}

		private void Start()
		{
			base.MaskSw = true;
			base.MaskPanelDepth = 6000;
			this.proc.Func = new Action(this.seqStory);
		}

		/// <summary>
		/// Each call reasserts the back-key lock and does nothing until isStoryEnd is true. It then
		/// runs endFunc, removes the scene and clears proc.Func so it does not run again.
		/// </summary>
		private void seqStory()
		{
			StaticManager.BackKeyLock = true;
			if (!this.isStoryEnd)
			{
				return;
			}
			if (this.endFunc != null)
			{
				this.endFunc();
			}
			TutorialOpenMain.endOperator();
			this.proc.Func = null;
		}

		/// <summary>
		/// Every OpenType has an entry here. Each value is the stem of both the text file name and
		/// the save key, so renaming one makes the flag saved for that type unreachable.
		/// </summary>
		private static readonly Dictionary<TutorialOpenMain.OpenType, string> typeToName = new Dictionary<TutorialOpenMain.OpenType,string>
		{

			{
				TutorialOpenMain.OpenType.MTrader,
				"mtrader"
			},

			{
				TutorialOpenMain.OpenType.Enforce,
				"enforce"
			},

			{
				TutorialOpenMain.OpenType.Quest,
				"quest"
			},

			{
				TutorialOpenMain.OpenType.DailyMission,
				"daily_mission"
			},

			{
				TutorialOpenMain.OpenType.Gash,
				"gasha"
			},

			{
				TutorialOpenMain.OpenType.Shop,
				"shop"
			},

			{
				TutorialOpenMain.OpenType.Friend,
				"friend"
			},

			{
				TutorialOpenMain.OpenType.MTraderShip,
				"mtrader_ship"
			},

			{
				TutorialOpenMain.OpenType.MTraderParts,
				"mtrader_parts"
			},

			{
				TutorialOpenMain.OpenType.UnitTop,
				"unit_top"
			},

			{
				TutorialOpenMain.OpenType.PowerUp,
				"powerup"
			},

			{
				TutorialOpenMain.OpenType.Sell,
				"sell"
			},

			{
				TutorialOpenMain.OpenType.Menu,
				"menu"
			},

			{
				TutorialOpenMain.OpenType.ArenaMain,
				"arena_main"
			},

			{
				TutorialOpenMain.OpenType.ArenaRookie,
				"arena_rookie"
			},

			{
				TutorialOpenMain.OpenType.ArenaAttackSetting,
				"arena_attack"
			},

			{
				TutorialOpenMain.OpenType.ArenaCaptainSkill,
				"arena_captain_skill"
			},

			{
				TutorialOpenMain.OpenType.ArenaDefenceSetting,
				"arena_defence"
			},

			{
				TutorialOpenMain.OpenType.ArenaBattle,
				"arena_battle"
			},

			{
				TutorialOpenMain.OpenType.Seiha,
				"seiha"
			},

			{
				TutorialOpenMain.OpenType.SeihaVS,
				"seiha_vs"
			},

			{
				TutorialOpenMain.OpenType.EvolveTrader,
				"evolve_trader"
			},

			{
				TutorialOpenMain.OpenType.PilotParts,
				"pilot_parts"
			},

			{
				TutorialOpenMain.OpenType.DefeatMenu,
				"defeat_menu"
			},

			{
				TutorialOpenMain.OpenType.CardCollection,
				"card_collection"
			},

			{
				TutorialOpenMain.OpenType.VPartsEdit,
				"vparts_edit"
			},

			{
				TutorialOpenMain.OpenType.UnitQuest,
				"unit_quest"
			},

			{
				TutorialOpenMain.OpenType.DefeatTeamFormation,
				"defeat_team_formation"
			},

			{
				TutorialOpenMain.OpenType.MultiRobby,
				"multi_robby"
			},

			{
				TutorialOpenMain.OpenType.MultiRobbySeniki,
				"multi_robby_seniki"
			},

			{
				TutorialOpenMain.OpenType.MultiMap,
				"multi_map"
			},

			{
				TutorialOpenMain.OpenType.MultiUnit,
				"multi_unit"
			},

			{
				TutorialOpenMain.OpenType.MultiBoss,
				"multi_boss"
			},

			{
				TutorialOpenMain.OpenType.MultiBossDestroy,
				"multi_boss_destroy"
			},

			{
				TutorialOpenMain.OpenType.PilotDesignated,
				"pilot_designated"
			},

			{
				TutorialOpenMain.OpenType.TACTree,
				"tac_tree"
			},

			{
				TutorialOpenMain.OpenType.BattleShipArenaAction,
				"battle_ship_arena_action"
			},

			{
				TutorialOpenMain.OpenType.BattleShipNormalAction,
				"battle_ship_normal_action"
			}
		};
	}
}
