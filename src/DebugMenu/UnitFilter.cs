/*
 * Builds a debug-menu filter over every unit in DataContext.unit and keeps PickUpList, the units
 * that match the current Selection. Each constructor expands every unit into one UnitInfo per
 * non-zero prefab slot and attaches finisher data from either the normal or the arena finisher
 * tables. When detail filtering is on, it also builds string-keyed lookups from mind and ability
 * ids and names to unit ids. The menu edits Selection and then calls UpdatePickup; that method
 * rebuilds PickUpList through isMatch only when Selection differs from the preSelection snapshot,
 * or when forced.
 */
using Heaven.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DebugMenu
{
	public class UnitFilter
	{
		/// <summary>
		/// Edited directly by callers. Its flag arrays are sized from RareItems, RoleItems and
		/// FinishTypeItem in the constructors, so flag i refers to the i-th entry of the matching
		/// dictionary.
		/// </summary>
		public UnitFilterSelection Selection;
		/// <summary>
		/// A copy of Selection taken after the last rebuild. UpdatePickup compares against it to
		/// skip work when nothing has changed.
		/// </summary>
		private UnitFilterSelection preSelection;

		/// <summary>
		/// Title id to label, with key -1 meaning no title restriction; isMatch skips the title
		/// test for -1. Built by MakeTitleItems from the titles the units actually use.
		/// </summary>
		public readonly Dictionary<int, string> TitleItems;
		/// <summary>
		/// Keys 0 through 10 are rarity values compared with unitBase.rarity. The labels for 1 to
		/// 10 come from ItemContext.GetRarityName.
		/// </summary>
		public readonly Dictionary<int, string> RareItems = new Dictionary<int, string>
		{
			{0, "無し"},
			{1, ItemContext.GetRarityName(1)},
			{2, ItemContext.GetRarityName(2)},
			{3, ItemContext.GetRarityName(3)},
			{4, ItemContext.GetRarityName(4)},
			{5, ItemContext.GetRarityName(5)},
			{6, ItemContext.GetRarityName(6)},
			{7, ItemContext.GetRarityName(7)},
			{8, ItemContext.GetRarityName(8)},
			{9, ItemContext.GetRarityName(9)},
			{10, ItemContext.GetRarityName(10)},
		};
		/// <summary>
		/// Keys are role values compared with unitBase.role. They are not contiguous (there is no
		/// 5), so selection flags are positions and are turned into keys through
		/// DebugGUIStyle.GetDictionaryKey, never used as role values.
		/// </summary>
		public readonly Dictionary<int, string> RoleItems = new Dictionary<int, string>
		{
			{0, "ATTACKER"},
			{1, "SHOOTER"},
			{2, "TANK"},
			{3, "BRAVE"},
			{4, "CANNON"},
			{6, "無属性近接"},
			{7, "無属性遠距離型"},
		};
		/// <summary>
		/// Field initializers run before the constructor body, so MakeFinishItems starts from these
		/// fixed entries and extends them. The two negative keys are pseudo types that isMatch
		/// tests against HasOmega and HasCrossOmega instead of FinishType.
		/// </summary>
		public Dictionary<int, string> FinishTypeItem = new Dictionary<int, string>
		{
			{0, "必殺無し"},
			{1, "通常強"},
			{2, "前方円型範囲"},
			{3, "ファンネル"},
			{4, "前方四角(Eff)"},
			{5, "前方四角(Mot)"},
			{6, "通常強射撃"},
			{7, "バリア防御"},
			{8, "零距離乱舞"},
			{9, "ランダム"},
			{10, "ダッシュ"},
			{11, "射撃型乱舞"},
			{17, "射撃型乱舞(Mot)"},
			{12, "大雪山おろし"},
			{13, "大雪山おろし2"},
			{14, "自己強化型"},
			{19, "周囲強化型"},
			{20, "全体強化型"},
			{15, "ダメージ床型"},
			{16, "ダッシュ乱舞"},
			{18, "自爆周囲"},
			{FINISH_TYPE_HEAVEN_OMEGA, "OMEGA"},
			{FINISH_TYPE_HEAVEN_CROSSOMEGA, "CROSSOMEGA"},
		};
		/// <summary>
		/// Mind skill id (as a decimal string) to the ids of units that carry it. Only the normal
		/// constructor fills this, and only when useDetailFilter is true.
		/// </summary>
		public Dictionary<string, List<int>> normal_mind_id_to_unit_id_list = new Dictionary<string, List<int>>();
		/// <summary>
		/// Arena counterpart of the map above, filled only by the arena constructor.
		/// </summary>
		public Dictionary<string, List<int>> arena_mind_id_to_unit_id_list = new Dictionary<string, List<int>>();
		/// <summary>
		/// Keyed by mind name instead of id, so the mind filter text can be either an id or an
		/// exact name.
		/// </summary>
		public Dictionary<string, List<int>> normal_mind_name_to_unit_id_list = new Dictionary<string, List<int>>();
		public Dictionary<string, List<int>> arena_mind_name_to_unit_id_list = new Dictionary<string, List<int>>();
		/// <summary>
		/// Ability (skl_u1 to skl_u4) id string to unit ids. Both constructors fill it when detail
		/// filtering is on.
		/// </summary>
		public Dictionary<string, List<int>> ability_id_to_unit_id_list = new Dictionary<string, List<int>>();
		public Dictionary<string, List<int>> ability_name_to_unit_id_list = new Dictionary<string, List<int>>();
		/// <summary>
		/// Negative values so these pseudo finish types cannot collide with the real, non-negative
		/// finisher type keys.
		/// </summary>
		public const int FINISH_TYPE_HEAVEN_OMEGA = -999;
		public const int FINISH_TYPE_HEAVEN_CROSSOMEGA = -998;

		/// <summary>
		/// Every selectable unit/prefab pair, built once in the constructor. PickUpList is always a
		/// subset of it.
		/// </summary>
		private List<UnitInfo> unitInfoList;

		/// <summary>
		/// Normal-mode constructor. The order matters: TitleItems and FinishTypeItem must exist
		/// before Selection is sized from their counts, and Reset must run last so PickUpList is
		/// filled.
		/// </summary>
		public UnitFilter(
			Dictionary<int, SSvSkillFinisherBaseData> finnisher_dictionary,
			Dictionary<int, SSvSkillFinisherBaseData> finnisher_omega_dictionary,
			bool useDetailFilter)
		{
			PickUpList = new List<UnitInfo>();

			// Titleメニューの作成
			TitleItems = MakeTitleItems();

			// 必殺メニューの作成
			FinishTypeItem = MakeFinishItems();

			// 必要な情報の事前抽出
			unitInfoList = new List<UnitInfo>(DataContext.unit.Length);

			// set up filter key dictionaries if needed
			unitInfoList = new List<UnitInfo>(DataContext.unit.Length);
			// Temporary map from skill id to unit ids, gathered per unit and then narrowed to
			// known mind skills by CreateMindNormalDictionary.
			Dictionary<int, List<int>> mind_id_to_unit_id_list = new Dictionary<int, List<int>>();
			Dictionary<int, List<int>> ability_id_to_unit_id_list = new Dictionary<int, List<int>>();
			// Lets the Create*Dictionary methods get from a unit id back to its data.
			// Dictionary.Add throws if two units share an id.
			Dictionary<int, SSvUnitBaseData> unitbase_data_list = new Dictionary<int, SSvUnitBaseData>();

			foreach (SSvUnitBaseData unitBase in DataContext.unit)
			{
				// Each unit has up to three prefab slots (0 to 2), and each non-dummy slot becomes
				// its own entry. A unit with prefabs in slots 0 and 2 only therefore yields two
				// UnitInfo objects.
				for (int prefabIndex = 0; prefabIndex < 3; ++prefabIndex)
				{
					UnitInfo info = new UnitInfo(unitBase, prefabIndex);
					// PrefabIDが0の時はライブラリやアバターから呼ばれるダミーのデータなので除外
					if (info.PrefabID == 0) continue;
					// Finisher info comes from the normal tables here. The arena constructor
					// differs only in this source and in building arena mind maps.
					info.CreateFinisherInfo(finnisher_dictionary, finnisher_omega_dictionary);
					unitInfoList.Add(info);
				}
				if (useDetailFilter)
				{
					// Mind ids from all six slots, including the omega ones, are recorded. A unit
					// can then be found by any of them.
					unitbase_data_list.Add(unitBase.id, unitBase);
					//mind
					AddFilterListIdToUnitID(mind_id_to_unit_id_list, unitBase.skl_m1, unitBase.id);
					AddFilterListIdToUnitID(mind_id_to_unit_id_list, unitBase.skl_m2, unitBase.id);
					AddFilterListIdToUnitID(mind_id_to_unit_id_list, unitBase.skl_m3, unitBase.id);
					AddFilterListIdToUnitID(mind_id_to_unit_id_list, unitBase.skl_m1_omega, unitBase.id);
					AddFilterListIdToUnitID(mind_id_to_unit_id_list, unitBase.skl_m2_omega, unitBase.id);
					AddFilterListIdToUnitID(mind_id_to_unit_id_list, unitBase.skl_m3_omega, unitBase.id);

					//ability
					AddFilterListIdToUnitID(ability_id_to_unit_id_list, unitBase.skl_u1, unitBase.id);
					AddFilterListIdToUnitID(ability_id_to_unit_id_list, unitBase.skl_u2, unitBase.id);
					AddFilterListIdToUnitID(ability_id_to_unit_id_list, unitBase.skl_u3, unitBase.id);
					AddFilterListIdToUnitID(ability_id_to_unit_id_list, unitBase.skl_u4, unitBase.id);
				}
			}
			if (useDetailFilter)
			{
				CreateMindNormalDictionary(mind_id_to_unit_id_list, unitbase_data_list);
				CreateAbilityDictionary(ability_id_to_unit_id_list, unitbase_data_list);
			}

			// Flag arrays are sized from the final dictionary counts. For example, 11 rarity
			// entries give 11 rarity flags.
			Selection = new UnitFilterSelection(RareItems.Count, RoleItems.Count, FinishTypeItem.Count);
			// Snapshot taken so the first Reset call has something to compare with.
			preSelection = new UnitFilterSelection(Selection);

			// Reset forces a rebuild. Without it PickUpList would stay empty, because Selection
			// could still equal the snapshot just taken.
			Reset();
		}
		/// <summary>
		/// Arena-mode constructor, the same flow as the normal one. It takes arena finisher tables
		/// and fills the arena mind maps from DataContext.skill_mind_arena.
		/// </summary>
		public UnitFilter(
			Dictionary<int, SSvSkillFinisherArenaBaseData> finnisher_arena_dictionary,
			Dictionary<int, SSvSkillFinisherArenaBaseData> finnisher_arena_omega_dictionary,
			bool useDetailFilter)
		{
			PickUpList = new List<UnitInfo>();

			// Titleメニューの作成
			TitleItems = MakeTitleItems();

			// 必殺メニューの作成
			FinishTypeItem = MakeFinishItems();

			// 必要な情報の事前抽出
			unitInfoList = new List<UnitInfo>(DataContext.unit.Length);

			// set up filter key dictionaries if needed
			Dictionary<int, List<int>> mind_id_to_unit_id_list = new Dictionary<int, List<int>>();
			Dictionary<int, List<int>> ability_id_to_unit_id_list = new Dictionary<int, List<int>>();
			Dictionary<int, SSvUnitBaseData> unitbase_data_list = new Dictionary<int, SSvUnitBaseData>();

			foreach (SSvUnitBaseData unitBase in DataContext.unit)
			{
				for (int prefabIndex = 0; prefabIndex < 3; ++prefabIndex)
				{
					UnitInfo info = new UnitInfo(unitBase, prefabIndex);
					// PrefabIDが0の時はライブラリやアバターから呼ばれるダミーのデータなので除外
					if (info.PrefabID == 0) continue;
					info.CreateFinisherInfo(finnisher_arena_dictionary, finnisher_arena_omega_dictionary);
					unitInfoList.Add(info);
				}
				if (useDetailFilter)
				{
					unitbase_data_list.Add(unitBase.id, unitBase);
					//mind
					AddFilterListIdToUnitID(mind_id_to_unit_id_list, unitBase.skl_m1, unitBase.id);
					AddFilterListIdToUnitID(mind_id_to_unit_id_list, unitBase.skl_m2, unitBase.id);
					AddFilterListIdToUnitID(mind_id_to_unit_id_list, unitBase.skl_m3, unitBase.id);
					AddFilterListIdToUnitID(mind_id_to_unit_id_list, unitBase.skl_m1_omega, unitBase.id);
					AddFilterListIdToUnitID(mind_id_to_unit_id_list, unitBase.skl_m2_omega, unitBase.id);
					AddFilterListIdToUnitID(mind_id_to_unit_id_list, unitBase.skl_m3_omega, unitBase.id);

					//ability
					AddFilterListIdToUnitID(ability_id_to_unit_id_list, unitBase.skl_u1, unitBase.id);
					AddFilterListIdToUnitID(ability_id_to_unit_id_list, unitBase.skl_u2, unitBase.id);
					AddFilterListIdToUnitID(ability_id_to_unit_id_list, unitBase.skl_u3, unitBase.id);
					AddFilterListIdToUnitID(ability_id_to_unit_id_list, unitBase.skl_u4, unitBase.id);
				}
			}
			if (useDetailFilter)
			{
				// Only the arena mind maps are filled here. The normal mind maps stay empty, so in
				// IsMindMatch they never match.
				CreateMindArenaDictionary(mind_id_to_unit_id_list, unitbase_data_list);
				CreateAbilityDictionary(ability_id_to_unit_id_list, unitbase_data_list);
			}

			Selection = new UnitFilterSelection(RareItems.Count, RoleItems.Count, FinishTypeItem.Count);
			preSelection = new UnitFilterSelection(Selection);

			Reset();
		}

		/// <summary>
		/// The current filter result, holding the same UnitInfo objects as unitInfoList. It is
		/// cleared and refilled in place, so callers holding this list see each update.
		/// </summary>
		public List<UnitInfo> PickUpList { get; private set; }

		public void Reset()
		{
			Selection.Reset();
			// Forced, because after Selection.Reset the selection may equal preSelection while
			// PickUpList is out of date.
			UpdatePickup(true);
		}

		public void UpdatePickup(bool force = false)
		{
			// Skips the full rescan when the UI has not changed anything since the last rebuild,
			// unless force is set.
			if (Selection.IsEqual(preSelection) && !force)
			{
				return;
			}

			PickUpList.Clear();
			foreach (UnitInfo unitInfo in unitInfoList)
			{
				if (isMatch(unitInfo))
				{
					PickUpList.Add(unitInfo);
				}
			}

			// Stores a new copy, not a reference, so later edits to Selection show up as
			// differences.
			preSelection = new UnitFilterSelection(Selection);
		}

		/// <summary>
		/// Linear search of every built entry, not just PickUpList. It returns the first entry
		/// whose unit, prefab and finish ids all match, or null if none do.
		/// </summary>
		public UnitInfo SearchUnit(int UnitID, int PrefabID, int FinishID)
		{
			foreach (UnitInfo unitInfo in unitInfoList)
			{
				if (unitInfo.UnitID != UnitID) continue;
				if (unitInfo.PrefabID != PrefabID) continue;
				if (unitInfo.FinishID != FinishID) continue;
				return unitInfo;
			}
			return null;
		}

		/// <summary>
		/// Substring match on the decimal form of the id. For example, id 1234 matches filter "23"
		/// but not "32". An empty filter matches everything, while a non-positive id fails any
		/// non-empty filter.
		/// </summary>
		public static bool IsIDMatch(int id, string idFilter)
		{
			if (idFilter == string.Empty) return true;
			if (id <= 0) return false;

			string id_str = id.ToString();
			if (id_str.Contains(idFilter) == true) return true;

			return false;
		}

		/// <summary>
		/// True when the filter is null or empty, or when ContainsAny reports the filter in any of
		/// m_name, p_name or w_name. Despite its name, unmatched_flg holds the match result.
		/// </summary>
		public static bool IsNameMatch(SSvUnitBaseData unit, string filter)
		{
			//不一致フラグ
			bool unmatched_flg = false;
			//空文字なら全て一致と判定
			if (filter != null && filter != "")
			{
				//m,p,wを確認
				//HeavenLinq .Any() がなかったのでStdの拡張メソッドを使用しています
				if (unit.m_name.ContainsAny(new string[] { filter })) unmatched_flg = true;
				if (unit.p_name.ContainsAny(new string[] { filter })) unmatched_flg = true;
				if (unit.w_name.ContainsAny(new string[] { filter })) unmatched_flg = true;

				return unmatched_flg;
			}
			return true;
		}

		/// <summary>
		/// All tests are combined with AND. Within the rarity, role and finish groups the checked
		/// flags are combined with OR, so a group with no flags checked rejects every unit.
		/// </summary>
		private bool isMatch(UnitInfo info)
		{
			SSvUnitBaseData unitBase = info.UnitBase;

			// Turns the selected title position into a title id. -1 disables the title test.
			int titleID = DebugGUIStyle.GetDictionaryKey(TitleItems, Selection.TitleIndex);
			if (unitBase.title != titleID && titleID != -1) return false;

			bool rareMatch = false;
			for (int i = 0; i < Selection.RareIndexFlags.Length; ++i)
			{
				if (Selection.RareIndexFlags[i])
				{
					int rareID = DebugGUIStyle.GetDictionaryKey(RareItems, i);
					if (unitBase.rarity == rareID) rareMatch = true;
				}
			}
			if (!rareMatch) return false;

			bool roleMatch = false;
			for (int i = 0; i < Selection.RoleIndexFlags.Length; ++i)
			{
				if (Selection.RoleIndexFlags[i])
				{
					int ID = DebugGUIStyle.GetDictionaryKey(RoleItems, i);
					if (unitBase.role == ID) roleMatch = true;
				}
			}
			if (!roleMatch) return false;

			bool finishMatch = false;
			// Example: with the flags for key 3 and for FINISH_TYPE_HEAVEN_OMEGA set, a unit whose
			// FinishType is 5 still matches if HasOmega is true.
			for (int i = 0; i < Selection.FinishTypeIndexFlags.Length; ++i)
			{
				if (Selection.FinishTypeIndexFlags[i])
				{
					int ID = DebugGUIStyle.GetDictionaryKey(FinishTypeItem, i);
					if (info.FinishType == ID) finishMatch = true;

					switch (ID)
					{
						case FINISH_TYPE_HEAVEN_OMEGA:
							if (info.HasOmega) finishMatch = true;
							break;
						case FINISH_TYPE_HEAVEN_CROSSOMEGA:
							if (info.HasCrossOmega) finishMatch = true;
							break;
					}
				}
			}
			if (!finishMatch) return false;

			// The unit id and prefab id filters use the substring rule of IsIDMatch.
			if (!IsIDMatch(unitBase.id, Selection.UnitIDFilter)) return false;

			if (!IsIDMatch(info.PrefabID, Selection.PrefabIDFilter)) return false;

			if (!IsNameMatch(unitBase, Selection.NameFilter)) return false;

			// The mind and ability filters match exact keys in the prebuilt maps, so filter "12"
			// does not match mind id 123. When detail filtering was off, the maps are empty and
			// any non-empty filter rejects every unit.
			if (!IsMindMatch(unitBase)) return false;

			if (!IsAbilityMatch(unitBase)) return false;

			return true;
		}

		/// <summary>
		/// Scans the title table once per unit, so the cost grows with units times titles. Titles
		/// repeat across units, which is why entries go through AddSafely. A title id with no
		/// message entry, such as 42, gets the label "??? id=42" so the unit can still be filtered
		/// by it.
		/// </summary>
		private Dictionary<int, string> MakeTitleItems()
		{
			Dictionary<int, string> items = new Dictionary<int, string>();
			items.Add(-1, "全て");
			foreach (var unitBase in DataContext.unit)
			{
				var title = DataContext.infoDB.msg_title_base.FirstOrDefault((msg) => msg.id == unitBase.title);
				if (title == null)
				{
					string name = "??? id=" + unitBase.title;
					items.AddSafely(unitBase.title, name);
				}
				else
				{
					items.AddSafely(title.id, title.title);
				}
			}
			return items;
		}

		/// <summary>
		/// Extends the initial FinishTypeItem entries with one "Type" + type label per finisher
		/// type used by any unit. For example, type 21 becomes "Type21". Empty slots (id 0) and ids
		/// with no finisher data are skipped.
		/// </summary>
		private Dictionary<int, string> MakeFinishItems()
		{
			Dictionary<int, string> items = FinishTypeItem;
			foreach (var unitBase in DataContext.unit)
			{
				int[] finnishIDs = { unitBase.skl_f1, unitBase.skl_f2, unitBase.skl_f3 };
				foreach (var finnishID in finnishIDs)
				{
					if (finnishID == 0) continue;

					var finnish = DataContext.GetSkillFinisherBaseData(finnishID, true);
					if (finnish == null) continue;

					if (!items.ContainsKey(finnishID))
					{
						items.AddSafely(finnish.type, ("Type" + finnish.type));
					}
				}
			}
			return items;
		}

		/// <summary>
		/// Replaces DataContext.msg_title_base with three fixed entries. In C# the literal 010 is
		/// decimal 10, not octal.
		/// </summary>
		private void debugPrepare()
		{
			DataContext.msg_title_base = new SSvMessageTitleBaseData[]
			{
				// デバッグ作成
				new SSvMessageTitleBaseData(){ id = 999, title = "デバッグ用" },

				new SSvMessageTitleBaseData(){ id = 010, title = "がんだむ" },
				new SSvMessageTitleBaseData(){ id = 1000, title = "まじんが" },
			};
		}

		/// <summary>
		/// Keeps only the ids that appear in DataContext.skill_mind and copies their unit lists
		/// into maps keyed by the id string and by the skill name. Two skills that share a name
		/// therefore merge their unit lists under one name key.
		/// </summary>
		private void CreateMindNormalDictionary(Dictionary<int, List<int>> id_to_unit_id_list, Dictionary<int, SSvUnitBaseData> unitbase_data_list)
		{
			foreach (var mind in DataContext.skill_mind)
			{
				if (id_to_unit_id_list.ContainsKey(mind.id))
				{
					List<int> unit_ids = id_to_unit_id_list[mind.id];
					foreach (int unit_id in unit_ids)
					{
						// Requires every unit id gathered in the constructor to be in
						// unitbase_data_list; the indexer throws otherwise.
						SSvUnitBaseData unit_base_data = unitbase_data_list[unit_id];
						if (normal_mind_id_to_unit_id_list.ContainsKey(mind.id.ToString()))
						{
							List<int> unit_list = normal_mind_id_to_unit_id_list[mind.id.ToString()];
							unit_list.AddSafely(unit_base_data.id);
						}
						else
						{
							List<int> unit_list = new List<int>();
							unit_list.AddSafely(unit_base_data.id);
							normal_mind_id_to_unit_id_list.Add(mind.id.ToString(), unit_list);
						}
						if (normal_mind_name_to_unit_id_list.ContainsKey(mind.name))
						{
							List<int> unit_list = normal_mind_name_to_unit_id_list[mind.name];
							unit_list.AddSafely(unit_base_data.id);
						}
						else
						{
							List<int> unit_list = new List<int>();
							unit_list.AddSafely(unit_base_data.id);
							normal_mind_name_to_unit_id_list.Add(mind.name, unit_list);
						}
					}
				}
			}
		}
		/// <summary>
		/// Same as CreateMindNormalDictionary but reads DataContext.skill_mind_arena and fills the
		/// arena maps.
		/// </summary>
		private void CreateMindArenaDictionary(Dictionary<int, List<int>> id_to_unit_id_list, Dictionary<int, SSvUnitBaseData> unitbase_data_list)
		{
			foreach (var mind in DataContext.skill_mind_arena)
			{
				if (id_to_unit_id_list.ContainsKey(mind.id))
				{
					List<int> unit_ids = id_to_unit_id_list[mind.id];
					foreach (int unit_id in unit_ids)
					{
						SSvUnitBaseData unit_base_data = unitbase_data_list[unit_id];
						if (arena_mind_id_to_unit_id_list.ContainsKey(mind.id.ToString()))
						{
							List<int> unit_list = arena_mind_id_to_unit_id_list[mind.id.ToString()];
							unit_list.AddSafely(unit_base_data.id);
						}
						else
						{
							List<int> unit_list = new List<int>();
							unit_list.AddSafely(unit_base_data.id);
							arena_mind_id_to_unit_id_list.Add(mind.id.ToString(), unit_list);
						}
						if (arena_mind_name_to_unit_id_list.ContainsKey(mind.name))
						{
							List<int> unit_list = arena_mind_name_to_unit_id_list[mind.name];
							unit_list.AddSafely(unit_base_data.id);
						}
						else
						{
							List<int> unit_list = new List<int>();
							unit_list.AddSafely(unit_base_data.id);
							arena_mind_name_to_unit_id_list.Add(mind.name, unit_list);
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the ability id-string and name maps from DataContext.skill_unit in the same way
		/// as the mind maps. It is used by both constructors.
		/// </summary>
		private void CreateAbilityDictionary(Dictionary<int, List<int>> id_to_unit_id_list, Dictionary<int, SSvUnitBaseData> unitbase_data_list)
		{
			foreach (var ability in DataContext.skill_unit)
			{
				if (id_to_unit_id_list.ContainsKey(ability.id))
				{
					List<int> unit_ids = id_to_unit_id_list[ability.id];
					foreach (int unit_id in unit_ids)
					{
						SSvUnitBaseData unit_base_data = unitbase_data_list[unit_id];
						if (ability_id_to_unit_id_list.ContainsKey(ability.id.ToString()))
						{
							List<int> unit_list = ability_id_to_unit_id_list[ability.id.ToString()];
							unit_list.AddSafely(unit_base_data.id);
						}
						else
						{
							List<int> unit_list = new List<int>();
							unit_list.AddSafely(unit_base_data.id);
							ability_id_to_unit_id_list.Add(ability.id.ToString(), unit_list);
						}
						if (ability_name_to_unit_id_list.ContainsKey(ability.name))
						{
							List<int> unit_list = ability_name_to_unit_id_list[ability.name];
							unit_list.AddSafely(unit_base_data.id);
						}
						else
						{
							List<int> unit_list = new List<int>();
							unit_list.AddSafely(unit_base_data.id);
							ability_name_to_unit_id_list.Add(ability.name, unit_list);
						}
					}
				}
			}
		}

		/// <summary>
		/// With a non-empty filter, a unit matches when the filter text is a key, either an id
		/// string or a name, in any of the four mind maps and that key's list contains the unit. A
		/// null or empty filter matches every unit.
		/// </summary>
		private bool IsMindMatch(SSvUnitBaseData unit)
		{
			//不一致フラグ
			bool unmatched_flg = false;
			//空文字なら全て一致と判定
			if (!string.IsNullOrEmpty(Selection.MindFilter))
			{
				if (normal_mind_id_to_unit_id_list.ContainsKey(Selection.MindFilter) &&
					normal_mind_id_to_unit_id_list[Selection.MindFilter].Contains(unit.id)) unmatched_flg = true;
				if (arena_mind_id_to_unit_id_list.ContainsKey(Selection.MindFilter) &&
					arena_mind_id_to_unit_id_list[Selection.MindFilter].Contains(unit.id)) unmatched_flg = true;
				if (normal_mind_name_to_unit_id_list.ContainsKey(Selection.MindFilter) &&
					normal_mind_name_to_unit_id_list[Selection.MindFilter].Contains(unit.id)) unmatched_flg = true;
				if (arena_mind_name_to_unit_id_list.ContainsKey(Selection.MindFilter) &&
					arena_mind_name_to_unit_id_list[Selection.MindFilter].Contains(unit.id)) unmatched_flg = true;
				return unmatched_flg;
			}
			return true;
		}
		/// <summary>
		/// Same rule as IsMindMatch, over the two ability maps only.
		/// </summary>
		private bool IsAbilityMatch(SSvUnitBaseData unit)
		{
			//不一致フラグ
			bool unmatched_flg = false;
			//空文字なら全て一致と判定
			if (!string.IsNullOrEmpty(Selection.AbilityFilter))
			{
				if (ability_id_to_unit_id_list.ContainsKey(Selection.AbilityFilter) &&
					ability_id_to_unit_id_list[Selection.AbilityFilter].Contains(unit.id)) unmatched_flg = true;
				if (ability_name_to_unit_id_list.ContainsKey(Selection.AbilityFilter) &&
					ability_name_to_unit_id_list[Selection.AbilityFilter].Contains(unit.id)) unmatched_flg = true;
				return unmatched_flg;
			}
			return true;
		}
		/// <summary>
		/// Appends unit_id to the list for any_id, creating the list on first use. Slot value 0 is
		/// recorded like any other id.
		/// </summary>
		private void AddFilterListIdToUnitID(Dictionary<int, List<int>> id_to_unit_id_list, int any_id, int unit_id)
		{
			if (id_to_unit_id_list.ContainsKey(any_id))
			{
				List<int> unit_ids = id_to_unit_id_list[any_id];
				unit_ids.AddSafely(unit_id);
			}
			else
			{
				List<int> unit_ids = new List<int>();
				unit_ids.AddSafely(unit_id);
				id_to_unit_id_list.Add(any_id, unit_ids);
			}
		}
	}
}
