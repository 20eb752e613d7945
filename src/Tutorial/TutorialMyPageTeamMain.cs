/*
 * Walks the player through a team-edit tutorial on my page as a chain of steps held in proc.Func:
 * launcher, prepare menu and sortie team entry, then a party slot, the first unit card and the
 * decide button. Each step returns early while its conditions are unmet and advances proc.Func
 * only once they hold, so the steps run strictly in order. Button prompts go through
 * overrideButton and overrideButtonEnd, and allColiderSwitch turns off colliders under the filter,
 * decide and top bar roots. StartOperator and EndOperator add and remove the additive tutorial
 * scene, and the last step waits for the party-set request before moving the tutorial on.
 */
using UnityEngine;
using System;
using Tutorial;

namespace Tutorial
{
	/// <summary>
	/// マイページ編成チュートリアル
	/// </summary>
	public class TutorialMyPageTeamMain : TutorialMenuBase
	{
		/// <summary>
		/// These paths are looked up through UIManager from the party window root.
		/// </summary>
		private const string partyUnitPanelName = "panel_user_party_window/script_group_transformer/null_postisions/anc_center/holder_p_center/null_scroll_card_slot/scr_main/";
		private const string filderRootName = "panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_common_parts/";
		private const string decideRootName = "panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_battle_formation_parts/";
		private const string topBarRootName = "panel_user_party_window/script_group_transformer/null_postisions/anc_top/holder_p_top/panel_top_bar(Clone)";
		private const string decideButtonName = "btn_decide";
		private const string cardPoolName = "panel_belongs_list/anc_center/null_move_trans/null_list/unit_card_list/scr_main/UIgrid/0000/card_pool_0/";

		private const string myPageButtonPanel = "panel_unit_menu";

		private ButtonOverrideParam launcherButton = new ButtonOverrideParam(
			"panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_launcher",
			-50, 50,
			10, 100, string.Empty,
			CursorDir.Reverse
		);

		private ButtonOverrideParam prepareMenuButton = new ButtonOverrideParam(
			"panel_launcher/menu_base/null_anc/anc_bottom/null_main_button/btn_prepare",
			50, 50,
			10, 100
		);

		// 出撃ボタン押す
		private ButtonOverrideParam unitTeamButton = new ButtonOverrideParam(
			"panel_launcher/menu_base/null_anc/anc_bottom/null_sub_menu_prepare/btn_unit_normal_battle",
			50, 50,
			10, 100
		);

		// ユニット編成ボタン(PanelMyPage)
		private ButtonOverrideParam teamButton = new ButtonOverrideParam(
			"panel_unit_menu/script_group_transformer/null_postisions/anc_left/holder_p_left/null_unitmenu_left/btn_prepare",
			100, 50,
			1, 100
		);

		// 派遣しているユニット
		private ButtonOverrideParam partyUnitButton = new ButtonOverrideParam(
			"panel_user_party_window/script_group_transformer/null_postisions/anc_center/holder_p_center/null_scroll_card_slot/scr_main/item_unit_main_04/null_info_common/btn_robo",
			100, 50,
			1, 300
		);

		private ButtonOverrideParam decideButton = new ButtonOverrideParam(
			"panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_battle_formation_parts/btn_decide",
			-100, 50,
			1, 0, string.Empty,
			CursorDir.Reverse
		);

		public override string textFilename { get { return "tutorial_mypage_top"; } }

		public static void StartOperator()
		{
			// Loads the tutorial scene only during the MyPage sub-step and only when it isn't
			// loaded yet, so repeated calls don't stack copies.
			if (!TutorialManager.IsTutorial) return;
			if (TutorialManager.SubStep != TutorialSubStep.MyPage) return;
			if (SceneManager.IsExistScene(SceneManager.SceneList.TutorialMyPage)) return;
			SceneManager.LoadAdditive(SceneManager.SceneList.TutorialMyPage);
		}

		public static void EndOperator()
		{
			SceneManager.RemoveScene( SceneManager.SceneList.TutorialMyPage );
		}

		private void Start()
		{
			MaskSw = true;
			proc.Func = seqLauncherPush;

		}

		private void seqLauncherPush()
		{
			setPanelDepth(myPagePanelName, 10);

			// Each guard returns early and leaves proc.Func unchanged, so this step reruns until
			// the launcher button is overridden, pressed and the launcher manager reports that it
			// is open.
			if (!overrideButton(launcherButton)) return;
			if (!isOverrideButtonPush) return;
			if (!Launcher.Manager.IsInstance || !Launcher.Manager.IsOpen) return;
			overrideButtonEnd();

			GameObject launcherButtonObj = UIManager.GetUIObject(launcherButton.ButtomName);
			BoxCollider col = launcherButtonObj.GetComponent<BoxCollider>();
			// Disabling the collider after the press stops another tap on the launcher button
			// while the tutorial moves to the next one.
			col.enabled = false;

			proc.Func = seqUnitMenuPush;
		}

		private void seqUnitMenuPush()
		{
			setPanelDepth(myPagePanelName, 10);

			if (!overrideButton(prepareMenuButton)) return;
			if (!isOverrideButtonPush) return;
			overrideButtonEnd();

			GameObject launcherButtonObj = UIManager.GetUIObject(prepareMenuButton.ButtomName);
			BoxCollider col = launcherButtonObj.GetComponent<BoxCollider>();
			// The prepare button is locked the same way before the sortie team prompt.
			col.enabled = false;
			proc.Func = seqUnitTeamPush;
		}

		private void seqUnitTeamPush()
		{
			setPanelDepth(myPagePanelName, 10);

			if (!overrideButton(unitTeamButton)) return;
			if (!isOverrideButtonPush) return;
			overrideButtonEnd();

			proc.Func = seqUnitChangePrepare;
		}

		private void seqUnitChangePrepare()
		{
			// Each call here must report success before the story starts; on a retry the earlier
			// calls are run again.
			if (!UserPartyWindowCaller.IsInstanceExist()) return;
			if (!setPanelDepth(partyUnitPanelName, 1)) return;
			if (!allColiderSwitch(filderRootName, false)) return;
			if (!allColiderSwitch(decideRootName, false)) return;
			if (!allColiderSwitch(topBarRootName, false)) return;

			initStory("tutorial_mypage_team", false);

			proc.Func = seqUnitChange;
		}

		private void seqUnitChange()
		{
			// The party slot prompt appears only after the story text has finished.
			if (!isStoryEnd) return;
			if (!overrideButton(partyUnitButton)) return;
			if (!isOverrideButtonPush) return;
			overrideButtonEnd();

			proc.Func = seqUnitIconGet;
		}

		private void seqUnitIconGet()
		{
			GameObject unitIcon = getIcon(0);
			// Index 0 is the first card in the pool; getIcon returns null until the card pool and
			// that icon exist.
			if (!overrideButton(unitIcon, null, 50, 0, 21, 100, CursorDir.Default)) return;

			UIEventListener eventListener = unitIcon.GetComponent<UIEventListener>();
			if (eventListener != null)
			{
				// The icon's press handler is removed before the step waits for the tap.
				eventListener.onPress = null;
			}

			proc.Func = seqUnitSelect;
		}

		private void seqUnitSelect()
		{
			// NextTeam runs once, right after the card tap is seen.
			if (!isOverrideButtonPush) return;
			overrideButtonEnd();

			// 選んだら終わりにする
			TutorialManager.NextTeam();

			proc.Func = seqDecidePrepare;
		}

		private void seqDecidePrepare()
		{
			// The party panel goes back to depth 0 and the decide and top bar areas are set up
			// again for the decide prompt.
			if (!setPanelDepth(partyUnitPanelName, 0)) return;
			if (!allColiderSwitch(decideRootName, false, decideButtonName)) return;
			if (!allColiderSwitch(topBarRootName, false)) return;

			proc.Func = seqDecide;
		}

		private void seqDecide()
		{
			if (!overrideButton(decideButton)) return;
			if (!isOverrideButtonPush) return;
			overrideButtonEnd();

			// After decide is pressed, the decide and top bar areas are locked again before the
			// wait for the server result.
			if (!allColiderSwitch(decideRootName, false)) return;
			if (!allColiderSwitch(topBarRootName, false)) return;

			proc.Func = seqWaitRequest;
		}

		private void seqWaitRequest()
		{
			// Waits only while the party window exists and its party-set request hasn't succeeded;
			// if the window is gone, the tutorial moves on anyway.
			if (UserPartyWindowCaller.IsInstanceExist() && !UserPartyWindowCaller.GetInstance().IsSuccessRequestGameUnitGameUnitPartySet) return;

			proc.Func = null;
			// これで終わりにします
			TutorialManager.NextTutorial();
			// ChangeScene gets the sub-step as read after NextTutorial has run.
			TutorialManager.ChangeScene(TutorialManager.SubStep, true);
		}

		private GameObject getIcon(int index)
		{
			GameObject cardPoolObj = UIManager.GetUIObject(cardPoolName);
			if (cardPoolObj == null) return null;
			UnitCardPool cardPool = cardPoolObj.GetComponent<UnitCardPool>();

			IconBaseManager icon = cardPool[index];

			if (icon == null) return null;
			Transform child = icon.gameObject.transform.Find( "tex_icon" );

			// Returns the card's tex_icon child, which the tutorial highlights as the tap target.
			return child.gameObject;
		}
	}
}
