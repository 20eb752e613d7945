/*
 * Passes one payload per message kind from one scene to a later scene, so a screen can learn why
 * it was opened. A sender calls a SaveMsg method, which stores a one-element struct array in a
 * static field and registers the message kind and target scene name with SceneMessageTrafficCore
 * through SaveMsgBase. The receiving scene reads the payload back with the matching LoadMsg
 * method, which returns a default struct when nothing is stored. The payloads live in these static
 * fields, while delivery and dirty state are kept by SceneMessageTrafficCore. DeleteMsgCallback
 * nulls the stored payloads for one kind, or for every kind when given ALL.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneMessenger : SingletonBase<SceneMessenger>
{
	/// <summary>
	/// Each value from COMBO_GASHA to DEV_BUILD_SLOT pairs with one SCN_MSG struct and one static
	/// field below. In DeleteMsgCallback, ALL nulls every field, and NULL and MAX match no case, so
	/// nothing is changed.
	/// </summary>
	public enum MSG
	{
		NULL,
		COMBO_GASHA,
		MISSION_BATTLE,
		FRIEND_SEL_BACK,
		RETURN_FORMATION,
		DEV_MATERIAL_INPUT,
		DEV_BASE,
		DEV_BUILD_SLOT,
		ALL,
		MAX
	}

	public struct SCN_MSG_COMBO_GASHA
	{
		public int gasha_type;
	}

	public struct SCN_MSG_MISSION_BATTLE
	{
		public int quest_id;

		public int quest_status;

		public string quest_name;

		public string chapter_name;

		public int chapter_type;

		public int difficulty;

		public bool is_cleared;

		public int sp_guest;

		public bool use_fever_extend;

		public bool is_raid_boss;

		public int use_bp;

		public long raid_boss_id;

		public int raid_info_type;

		public int raid_boss_own;

		public int campaign_ap;

		public long campaign_end_time;
	}

	public struct SCN_MSG_FRIEND_SEL_BACK
	{
		public MissionSelectionView.TabType tab_type;
	}

	public struct SCN_MSG_RETURN_FORMATION
	{
		public bool is_return;
	}

	public struct SCN_MSG_DEV_MATERIAL_INPUT
	{
		public int dev_type;
	}

	public struct SCN_MSG_DEV_BASE
	{
		public string base_name;

		public int base_no;
	}

	public struct SCN_MSG_DEV_BUILD_SLOT
	{
		/// <summary>
		/// The caller's list reference is stored as given and is not copied, so later changes the
		/// caller makes to that list show up in the loaded message.
		/// </summary>
		public List<int> ship_developing;
	}

	/// <summary>
	/// Each field is either null, meaning no payload, or a one-element array written by its SaveMsg
	/// method. The Load methods test for null to choose between element 0 and a default value.
	/// </summary>
	private static SCN_MSG_COMBO_GASHA[] m_data_combo_gasha = null;

	private static SCN_MSG_MISSION_BATTLE[] m_data_mission_battle = null;

	private static SCN_MSG_FRIEND_SEL_BACK[] m_data_friend_select_back = null;

	private static SCN_MSG_RETURN_FORMATION[] m_data_return_formation = null;

	private static SCN_MSG_DEV_MATERIAL_INPUT[] m_data_dev_material_input = null;

	private static SCN_MSG_DEV_BASE[] m_data_dev_base = null;

	private static SCN_MSG_DEV_BUILD_SLOT[] m_data_dev_build_slot = null;

	public static bool IsDirty(MSG msg_type)
	{
		return SceneMessageTrafficCore.IsDirty(msg_type);
	}

	public static MSG AreThereAnyMessagesForCurrentScene()
	{
		return SceneMessageTrafficCore.AreThereAnyMessagesForCurrentScene();
	}

	public static bool AreThereAnyMessages(MSG msg_type)
	{
		return SceneMessageTrafficCore.AreThereAnyMessages(msg_type);
	}

	/// <summary>
	/// Only the core's record of the message is cleared here; the payload arrays in this class are
	/// left as they are.
	/// </summary>
	private static void ClearMessage(MSG msg_type)
	{
		SceneMessageTrafficCore.ClearMessage(msg_type);
	}

	public static void Reset()
	{
		SceneMessageTrafficCore.Reset();
	}

	/// <summary>
	/// PassScene is optional. Every SaveMsg method in this class passes only the target scene name.
	/// </summary>
	public static void SaveMsgBase(MSG MsgType, string ToScene, string[] PassScene = null)
	{
		SceneMessageTrafficCore.MarkSaveMessage(MsgType, ToScene, PassScene);
	}

	/// <summary>
	/// Runs all seven per-kind checks in a fixed order, one for each kind that has a payload, with
	/// the scenes before and after the change.
	/// </summary>
	public static void SceneChangeCallback(string current_scene, string next_scene)
	{
		SceneMessageTrafficCore.CheckComboGasha(current_scene, next_scene);
		SceneMessageTrafficCore.CheckMissionBattle(current_scene, next_scene);
		SceneMessageTrafficCore.CheckFriendSelectBack(current_scene, next_scene);
		SceneMessageTrafficCore.CheckReturnFormation(current_scene, next_scene);
		SceneMessageTrafficCore.CheckDevMaterialInput(current_scene, next_scene);
		SceneMessageTrafficCore.CheckDevBase(current_scene, next_scene);
		SceneMessageTrafficCore.CheckDevBuildSlot(current_scene, next_scene);
	}

	/// <summary>
	/// Any value without a case, such as NULL or MAX, leaves all the fields unchanged.
	/// </summary>
	public static void DeleteMsgCallback(MSG msg_type)
	{
		switch (msg_type)
		{
		case MSG.COMBO_GASHA:
			m_data_combo_gasha = null;
			break;
		case MSG.MISSION_BATTLE:
			m_data_mission_battle = null;
			break;
		case MSG.FRIEND_SEL_BACK:
			m_data_friend_select_back = null;
			break;
		case MSG.RETURN_FORMATION:
			m_data_return_formation = null;
			break;
		case MSG.DEV_MATERIAL_INPUT:
			m_data_dev_material_input = null;
			break;
		case MSG.DEV_BASE:
			m_data_dev_base = null;
			break;
		case MSG.DEV_BUILD_SLOT:
			m_data_dev_build_slot = null;
			break;
		case MSG.ALL:
			m_data_combo_gasha = null;
			m_data_mission_battle = null;
			m_data_friend_select_back = null;
			m_data_return_formation = null;
			m_data_dev_material_input = null;
			m_data_dev_base = null;
			m_data_dev_build_slot = null;
			break;
		}
	}

	public static void SaveMsgComboGasha(int gashaType)
	{
		// A new array replaces any earlier payload, so saving a second time overwrites the first
		// message instead of queueing it.
		m_data_combo_gasha = new SCN_MSG_COMBO_GASHA[1];
		m_data_combo_gasha[0].gasha_type = gashaType;
		SaveMsgBase(MSG.COMBO_GASHA, "card_obtain");
	}

	public static SCN_MSG_COMBO_GASHA LoadMsgComboGasha()
	{
		if (m_data_combo_gasha != null)
		{
			return m_data_combo_gasha[0];
		}
		// A gasha_type of -1 marks that no combo gasha message is stored.
		return new SCN_MSG_COMBO_GASHA
		{
			gasha_type = -1
		};
	}

	public static void ClearMsgComboGasha()
	{
		ClearMessage(MSG.COMBO_GASHA);
	}

	/// <summary>
	/// The difficulity parameter is stored in the difficulty field. Every optional value is copied
	/// as given, even when it is left at its default.
	/// </summary>
	public static void SaveMsgMissionBattle(int questID, int questStatus, int chapter_type, bool isCleared, string quest_name = "", string chapter_name = "", int difficulity = -1, int sp_guest = -1, bool use_fever_extend = false, bool is_raid_boss = false, int use_bp = 1, long raid_boss_id = 0L, int campaign_ap = -1, long campaign_end_time = 0L, int raid_info_type = -1, int raid_boss_own = 0)
	{
		m_data_mission_battle = new SCN_MSG_MISSION_BATTLE[1];
		m_data_mission_battle[0].quest_id = questID;
		m_data_mission_battle[0].quest_status = questStatus;
		m_data_mission_battle[0].chapter_type = chapter_type;
		m_data_mission_battle[0].is_cleared = isCleared;
		m_data_mission_battle[0].quest_name = quest_name;
		m_data_mission_battle[0].chapter_name = chapter_name;
		m_data_mission_battle[0].difficulty = difficulity;
		m_data_mission_battle[0].sp_guest = sp_guest;
		m_data_mission_battle[0].use_fever_extend = use_fever_extend;
		m_data_mission_battle[0].is_raid_boss = is_raid_boss;
		m_data_mission_battle[0].use_bp = use_bp;
		m_data_mission_battle[0].raid_boss_id = raid_boss_id;
		m_data_mission_battle[0].raid_info_type = raid_info_type;
		m_data_mission_battle[0].raid_boss_own = raid_boss_own;
		m_data_mission_battle[0].campaign_ap = campaign_ap;
		m_data_mission_battle[0].campaign_end_time = campaign_end_time;
		// The names are looked up only when quest_name is left empty and questID is positive. For
		// example, SaveMsgMissionBattle(12, 0, 1, false) takes the quest name from the base data
		// for 12, and the chapter name from the story data of that quest's story_id. If the base
		// data is null, both names stay empty. If a quest name is passed, chapter_name is kept
		// exactly as passed.
		if (quest_name == string.Empty && questID > 0)
		{
			SSvQuestBaseData questBaseData = DataContext.GetQuestBaseData(questID, true);
			if (questBaseData != null)
			{
				m_data_mission_battle[0].quest_name = questBaseData.name;
				SSvQuestStoryBaseData questStoryBaseData = DataContext.GetQuestStoryBaseData(questBaseData.story_id, true);
				if (questStoryBaseData != null)
				{
					m_data_mission_battle[0].chapter_name = questStoryBaseData.name;
				}
			}
		}
		SaveMsgBase(MSG.MISSION_BATTLE, "work_battle");
	}

	public static SCN_MSG_MISSION_BATTLE LoadMsgMissionBattle(bool ignore_error = false)
	{
		if (m_data_mission_battle != null)
		{
			return m_data_mission_battle[0];
		}
		// The default has quest_id -1 and chapter_type 1. Every other field is zero, false or
		// null, so quest_name is null here rather than empty.
		return new SCN_MSG_MISSION_BATTLE
		{
			quest_id = -1,
			chapter_type = 1,
			is_cleared = false
		};
	}

	public static void ClearMsgMissionBattle()
	{
		ClearMessage(MSG.MISSION_BATTLE);
	}

	public static void SaveMsgFriendSelectBack(MissionSelectionView.TabType tab_type)
	{
		// Clears the core's record before the new payload is written. SaveMsgReturnFormation does
		// the same, but the other Save methods do not.
		ClearMsgFriendSelectBack();
		m_data_friend_select_back = new SCN_MSG_FRIEND_SEL_BACK[1];
		m_data_friend_select_back[0].tab_type = tab_type;
		SaveMsgBase(MSG.FRIEND_SEL_BACK, "mission_selection");
	}

	public static SCN_MSG_FRIEND_SEL_BACK LoadMsgFriendSelectBack()
	{
		if (m_data_friend_select_back != null)
		{
			return m_data_friend_select_back[0];
		}
		// With no stored message, the receiver falls back to the STORY tab.
		return new SCN_MSG_FRIEND_SEL_BACK
		{
			tab_type = MissionSelectionView.TabType.STORY
		};
	}

	public static void ClearMsgFriendSelectBack()
	{
		ClearMessage(MSG.FRIEND_SEL_BACK);
	}

	public static void SaveMsgReturnFormation(bool is_return)
	{
		ClearMsgReturnFormation();
		m_data_return_formation = new SCN_MSG_RETURN_FORMATION[1];
		m_data_return_formation[0].is_return = is_return;
		SaveMsgBase(MSG.RETURN_FORMATION, "change_equipment");
	}

	public static SCN_MSG_RETURN_FORMATION LoadMsgReturnFormation()
	{
		if (m_data_return_formation != null)
		{
			return m_data_return_formation[0];
		}
		return new SCN_MSG_RETURN_FORMATION
		{
			is_return = false
		};
	}

	public static void ClearMsgReturnFormation()
	{
		ClearMessage(MSG.RETURN_FORMATION);
	}

	public static void SaveMsgDevMaterialInput(int type = -1)
	{
		m_data_dev_material_input = new SCN_MSG_DEV_MATERIAL_INPUT[1];
		m_data_dev_material_input[0].dev_type = type;
		SaveMsgBase(MSG.DEV_MATERIAL_INPUT, "choose_material");
	}

	public static SCN_MSG_DEV_MATERIAL_INPUT LoadMsgDevMaterialInput()
	{
		if (m_data_dev_material_input != null)
		{
			return m_data_dev_material_input[0];
		}
		return new SCN_MSG_DEV_MATERIAL_INPUT
		{
			dev_type = -1
		};
	}

	public static void ClearMsgDevMaterialInput()
	{
		// Array elements are changed in place, so setting dev_type to -1 here makes
		// LoadMsgDevMaterialInput return -1 until the array is replaced or nulled.
		if (m_data_dev_material_input != null)
		{
			m_data_dev_material_input[0].dev_type = -1;
		}
		ClearMessage(MSG.DEV_MATERIAL_INPUT);
	}

	public static void SaveMsgDevBase(string base_name, int base_no)
	{
		m_data_dev_base = new SCN_MSG_DEV_BASE[1];
		m_data_dev_base[0].base_name = base_name;
		m_data_dev_base[0].base_no = base_no;
		// This uses the same target scene as DEV_MATERIAL_INPUT. Because the two kinds use
		// separate fields, both can be pending for that scene at the same time.
		SaveMsgBase(MSG.DEV_BASE, "choose_material");
	}

	public static SCN_MSG_DEV_BASE LoadMsgDevBase()
	{
		if (m_data_dev_base != null)
		{
			return m_data_dev_base[0];
		}
		// The default has base_name "-" and base_no 0.
		return new SCN_MSG_DEV_BASE
		{
			base_name = "-",
		};
	}

	public static void ClearMsgDevBase()
	{
		ClearMessage(MSG.DEV_BASE);
	}

	public static void SaveMsgDevBuildSlot(List<int> ship_developing)
	{
		m_data_dev_build_slot = new SCN_MSG_DEV_BUILD_SLOT[1];
		m_data_dev_build_slot[0].ship_developing = ship_developing;
		SaveMsgBase(MSG.DEV_BUILD_SLOT, "developing_parts_list");
	}

	public static SCN_MSG_DEV_BUILD_SLOT LoadMsgDevBuildSlot()
	{
		if (m_data_dev_build_slot != null)
		{
			return m_data_dev_build_slot[0];
		}
		// With no stored message, ship_developing is null, so readers must check for null before
		// using the list.
		return new SCN_MSG_DEV_BUILD_SLOT
		{
			ship_developing = null
		};
	}

	public static void ClearMsgDevBuildSlot()
	{
		ClearMessage(MSG.DEV_BUILD_SLOT);
	}
}
