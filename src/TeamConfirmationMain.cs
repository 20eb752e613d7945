using System.Collections;
using UnityEngine;

/// <summary>
/// The team confirmation scene (Prefabs/Scenes/team_confirmation): opens the helper selection
/// panel through UIManager, as the arena formation opens the same prefab (PvpFormationMain), so
/// the tutorial finds it under its registered name, and wires the panel's top buttons as the arena
/// formation does for a VS quest (PvpFormationMain.WaitFadeInQuest): a quest type's tab and back
/// return to mission selection on that tab, my page to my page.
/// </summary>
public class TeamConfirmationMain : MonoBehaviour
{
	private const string Group = "team_confirmation";
	private const string PanelPath = "Assets/Design/MenuUI/MenuFlow/Map/TeamConfirmation/Prefab/panel_friend_selection.prefab";

	private HelperSelectionView m_HelperWindow;

	void Start()
	{
		// A won quest battle comes back here with its result (ReturnMenuMain's QuestClear: the
		// quest's MissionEpisodeView stacks this scene), and every back of this scene returns to the
		// stacked mission selection with that scene's own arguments, so the result goes on to them;
		// any other battle's return (arguments without the result) drops an earlier one there.
		SceneManager.Scene below = SceneManager.PeekScene;
		if (SceneManager.CurrentScene.args != null && below != null && below.args != null)
		{
			foreach (string key in new[] { "pass_result", "first_clear", "unlock_quest_id", "drop_list" })
			{
				below.args.Remove(key);
			}
			if (SceneManager.CurrentScene.args.ContainsKey("pass_result"))
			{
				foreach (var arg in SceneManager.CurrentScene.args)
				{
					below.args[arg.Key] = arg.Value;
				}
			}
		}
		StartCoroutine(OpenPanel());
	}

	IEnumerator OpenPanel()
	{
		while (!AssetBundleManager.IsDone)
		{
			yield return null;
		}
		m_HelperWindow = UIManager.InstantiatePanel(PanelPath, Group).GetComponent<HelperSelectionView>();
		SetTypeButton(m_HelperWindow.m_TopTypeBtn_Story, MissionSelectionView.TabType.STORY);
		SetTypeButton(m_HelperWindow.m_TopTypeBtn_Challenge, MissionSelectionView.TabType.CHALLENGE);
		SetTypeButton(m_HelperWindow.m_TopTypeBtn_Character, MissionSelectionView.TabType.CHARACTER);
		SetTypeButton(m_HelperWindow.m_TopTypeBtn_Event, MissionSelectionView.TabType.EVENT);
		m_HelperWindow.m_TopBtn_Back.onClick = (go) =>
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK);
			SceneMessenger.SCN_MSG_MISSION_BATTLE msg = SceneMessenger.LoadMsgMissionBattle(false);
			int questHashKey = (msg.quest_id > -1) ? msg.chapter_type : -1;
			SceneMessenger.SaveMsgFriendSelectBack(MissionSelectionController.ConvQuestType2TabType(questHashKey));
			Leave(false);
		};
		m_HelperWindow.m_TopBtn_MyPage.onClick = (go) =>
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_MYPAGE);
			Leave(true);
		};
	}

	void SetTypeButton(UISprite button, MissionSelectionView.TabType tabType)
	{
		UIEventListener listener = button.GetComponent<UIEventListener>();
		if (listener != null)
		{
			listener.onClick = (go) =>
			{
				SceneMessenger.SaveMsgFriendSelectBack(tabType);
				Leave(false);
			};
		}
	}

	// As PvpFormationMain.WaitFadeOut and BackScene: the panel's buttons lose their colliders and
	// the party window's model goes, then my page or the scene before.
	void Leave(bool toMyPage)
	{
		m_HelperWindow.DisableTouchColliders();
		if (UserPartyWindowModelController.Inst != null)
		{
			UserPartyWindowModelController.Inst.Destory3DBase();
		}
		if (toMyPage)
		{
			SceneManager.ReturnToScene(SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true, null);
			return;
		}
		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
		SceneManager.BackScene();
	}

	void OnDestroy()
	{
		UIManager.ClearGroup(Group);
	}
}
