/*
 * Drives one tutorial step on the quest selection screen as a frame-by-frame state machine. Start
 * picks the quest button and the set of dialogue files, then stores the first seq method in
 * proc.Func. Each seq method returns early until its conditions hold, then starts the next line of
 * dialogue and hands control to the next method. The player is walked through picking a quest,
 * then a helper, then the depart button, with other colliders switched off and scrolling locked so
 * only the highlighted control can be used. The last step waits for the party window holder to be
 * cleared, then advances the tutorial and changes scene.
 */
using System.Collections.Generic;

namespace Tutorial
{
	public class TutorialQuestSelectMain : TutorialMenuBase
	{
		enum SelifType
		{
			ClearReward,
			QuestSelect,
			HelperSelect,
			GoOut,
		}

		public override string textFilename { get { return string.Empty; } }

		/// <summary>
		/// Loads this tutorial overlay scene additively on top of the current one; EndOperator
		/// removes it again.
		/// </summary>
		public static void StartOperator()
		{
			SceneManager.LoadAdditive( SceneManager.SceneList.TutorialQuestSelect );
		}
		public static void EndOperator()
		{
			SceneManager.RemoveScene( SceneManager.SceneList.TutorialQuestSelect );
		}

		ButtonOverrideParam questButton;
		//最初の未クリア判定をスルーする街フィルター変更のウィンドウ
		const string filterRootName = "panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_common_parts/";
		//対象決定のウィンドウ
		const string goOutRootName = "panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/";
		//出陣ボタン名
		const string goOutButtonName = "btn_setoff";

		//クエスト情報のサブパス名
		const string questInfoSubPathName = "/null_type_normal/null_special_items/spr_btn_info";
		//助っ人セレクトスクロール名
		const string helperScrollName = "panel_friend_selection/script_group_transformer/null_postisions/anc_center/holder_p_center/null_friends/scr_list";
		const string episodeDetailTxt = "panel_mission_selection/anc_left/decription_info/move_trans_decription/null_decription/scroll_area";

		ButtonOverrideParam questButton1 = new ButtonOverrideParam( "panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid/0006/null_common/null_list/sub_list/grid/0001", 165, 90, 10, 100, string.Empty, CursorDir.Default );
		ButtonOverrideParam questButton2 = new ButtonOverrideParam( "panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid/0006/null_common/null_list/sub_list/grid/0000", 180, -65, 10, 100, "panel_mission_selection/anc_right/episode_list/move_trans_episode/null_chapters/scroll_list/grid/0006/null_type_normal", CursorDir.Default );
		ButtonOverrideParam helperButton = new ButtonOverrideParam( "panel_friend_selection/script_group_transformer/null_postisions/anc_center/holder_p_center/null_friends/scr_list/UIgrid/0000", 280, -50, 2, 100, string.Empty, CursorDir.Default );
		ButtonOverrideParam goOutButton = new ButtonOverrideParam( "panel_user_party_window/script_group_transformer/null_postisions/anc_right/holder_p_right/null_team_confirmation_parts/btn_setoff", 50, 30, 1, 100, string.Empty, CursorDir.Default );

		/// <summary>
		/// Points at one of the two tables below, chosen in Start; every seq step looks up its
		/// dialogue file here by SelifType.
		/// </summary>
		System.Collections.Generic.Dictionary<SelifType, string> selifFilename;
		Dictionary<SelifType, string> selifFilenameQuest1 = new Dictionary<SelifType,string>
		{
			{ SelifType.ClearReward, "tutorial_quest1_1st_clear" },
			{ SelifType.QuestSelect, "tutorial_quest1_quest" },
			{ SelifType.HelperSelect, "tutorial_quest1_helper" },
			{ SelifType.GoOut, "tutorial_quest1_go" },
		};
		/// <summary>
		/// The second quest has no clear-reward or depart lines, so those entries are empty strings
		/// that are passed straight to initStory.
		/// </summary>
		Dictionary<SelifType, string> selifFilenameQuest2 = new Dictionary<SelifType, string>
		{
			{ SelifType.ClearReward, string.Empty },
			{ SelifType.QuestSelect, "tutorial_quest2_quest" },
			{ SelifType.HelperSelect, "tutorial_quest2_helper" },
			{ SelifType.GoOut, string.Empty },
		};

		/// <summary>
		/// Set once the episode text area has been raised above the mask, so overrideEpisodeTxtArea
		/// does its work only on the first call.
		/// </summary>
		protected bool isOverrideTxtArea = false;

		// Use this for initialization
		void Start()
		{
			MaskSw = true;
			IsFirstWait = true;

			questButton	= questButton1;
			selifFilename = selifFilenameQuest1;
			// Any sub step other than QuestSelect2 keeps the first quest's button and lines.
			if ( TutorialManager.SubStep == TutorialSubStep.QuestSelect2 )
			{
				questButton	= questButton2;
				selifFilename = selifFilenameQuest2;
			}

			proc.Func = seqFristClear;
		}

		void seqFristClear()
		{
			// IsFirstWait is set true in Start, and this step waits until something outside this
			// class clears it before the first line plays.
			if ( IsFirstWait ) return;

			initStory( selifFilename[SelifType.ClearReward], true, false );
			proc.Func = seqListWait;
		}

		void seqListWait()
		{
			if ( !isStoryEnd ) return;

			// Waits until the mission selection controller exists and its list animation has
			// stopped, and only then looks up the quest button's path.
			if ( SingletonBase<MissionSelectionController>.Instance == null ) return;
			if ( SingletonBase<MissionSelectionController>.Instance.IsPlayingAnim ) return;

			UnityEngine.GameObject obj = UIManager.GetUIObject( questButton.ButtomName + questInfoSubPathName );
			if ( obj == null ) return;

			// The info button on the chosen quest entry is disabled, so a tap on it cannot leave
			// the guided path.
			UIButton btn = obj.GetComponent<UIButton>();
			btn.isEnabled = false;

			initStory( selifFilename[SelifType.QuestSelect], false, false );
			proc.Func = seqQuestSelect;
		}

		void seqQuestSelect()
		{
			if ( !isStoryEnd ) return;

			//ボタンをオーバーライドする
			if ( !overrideButton( questButton ) ) return;
			// The button override, the text-area override and the push check are retried every
			// frame in this order; the step ends only after the highlighted quest button has been
			// pressed.
			if ( !overrideEpisodeTxtArea() ) return;
			if ( !isOverrideButtonPush ) return;

			overrideButtonEnd();
			proc.Func = seqFadeWait;
		}

		void seqFadeWait()
		{
			// Waits for the screen fade into the helper list to finish before changing anything on
			// it.
			if ( !Fade.IsDone ) return;

			string hidePath = helperButton.ButtomName + "/null_friend_spguest";
			// Colliders under the special guest part of the first helper entry are switched off;
			// the step is retried until allColiderSwitch reports success.
			if ( !allColiderSwitch( hidePath, false, string.Empty ) ) return;

			UnityEngine.GameObject obj = UIManager.GetUIObject( helperScrollName );
			if ( obj == null ) return;

			NGUIScrollPanel scroll = obj.GetComponent<NGUIScrollPanel>();
			// Scrolling is stopped and locked so the first helper entry stays under the highlight.
			scroll.IsScroll = false;
			scroll.ReplaceLock = true;

			initStory( selifFilename[SelifType.HelperSelect], false, false );
			proc.Func = seqHelperSelect;
		}

		void seqHelperSelect()
		{
			if ( !isStoryEnd ) return;

			//ボタンをオーバーライドする
			if ( !overrideButton( helperButton ) ) return;
			if ( !isOverrideButtonPush ) return;

			overrideButtonEnd();
			proc.Func = seqGoButtonPrepare;
		}

		/// <summary>
		/// クエスト詳細テキストエリアをオーバーライド
		/// </summary>
		/// <returns></returns>
		protected bool overrideEpisodeTxtArea()
		{
			if ( isOverrideTxtArea ) return true;

			UnityEngine.GameObject obj = UIManager.GetUIObject( episodeDetailTxt );
			if ( obj != null )
			{
				// The added panel's depth is one above the button's mask panel, so the quest
				// description is drawn over the mask instead of being dimmed. If the object is not
				// found, the flag is still set and the step is not blocked.
				obj.AddComponentOnce<UIPanel>().depth = questButton.MaskPanelDepth + 1;
				obj.SetActive( false );
				obj.SetActive( true );
			}

			isOverrideTxtArea = true;
			return true;
		}

		void seqGoButtonPrepare()
		{
			if ( !allColiderSwitch( filterRootName, false, string.Empty ) ) return;
			// Both windows have their colliders switched off. The confirmation window call also
			// passes the depart button's name, which the filter window call does not.
			if ( !allColiderSwitch( goOutRootName, false, goOutButtonName ) ) return;

			initStory( selifFilename[SelifType.GoOut], false, false );
			proc.Func = seqGoButton;
		}

		void seqGoButton()
		{
			if ( !isStoryEnd ) return;
			// The depart button is highlighted only once no asset bundle download or load is
			// running.
			if ( AssetBundleDownload.Instance.IsDownload ) return;
			if ( AssetBundleLoad.Instance.IsLoad ) return;

			//ボタンをオーバーライドする
			if ( !overrideButton( goOutButton ) ) return;
			if ( !isOverrideButtonPush ) return;

			overrideButtonEnd();

			//ユーザーパーティ画面を変えてしまうため、リクエスト有りで救う
			UserPartyWindowCaller.ClearInstance();
			proc.Func = seqEnd;
		}

		void seqEnd()
		{
			// Waits until ClearInstance has taken effect. ChangeScene reads the sub step that
			// NextTutorial has just set, and clearing proc.Func stops the sequence.
			if ( !UserPartyWindowCaller.IsInstanceNull() ) return;

			//リクエストなしなので、直接チュートリアルを進ませる
			TutorialManager.NextTutorial();
			TutorialManager.ChangeScene( TutorialManager.SubStep );
			proc.Func = null;
		}
	}
}
