/*
 * Runs the tutorial's gacha step as a per-frame state machine. Start clears the shared flags and
 * sets proc.Func to the first step. Each step returns early until its condition holds, then
 * assigns the next one. The order is: wait for the quest-open flag, return to my page, open the
 * gacha menu, press the pull button and confirm, wait for the door flags, and go back to my page.
 * The public static flags are only reset and read here, so the sequence advances only when they
 * are set elsewhere. StartOperator adds the additive scene only once, during the QuestSelect3
 * substep, and EndOperator removes it.
 */
using System;
using UnityEngine;

namespace Tutorial
{
	/***************************************************/
	/// <summary>チュートリアル ガシャUI用クラス</summary>
	public class TutorialGashaMain : TutorialMenuBase
	{

		/***************************************************************/
		/// <summary>チュートリアルオペレーターを起動させる</summary>
		public static void StartOperator()
		{
			//チュートリアルですか？
			if (!TutorialManager.IsTutorial) return;

			//クエストの結果から遷移しているか？
			if (TutorialManager.SubStep != TutorialSubStep.QuestSelect3) return;

			//ガシャシーンが既に存在しているなら処理を行わない
			if (SceneManager.IsExistScene(SceneManager.SceneList.TutorialGasha))
				return;

			//ガシャシーンを追加する
			SceneManager.LoadAdditive(SceneManager.SceneList.TutorialGasha);
		}


		/******************************************/
		/// <summary>チュートリアルオペレーターを終了させる</summary>
		public static void EndOperator()
		{
			//ガシャシーンを破棄する
			SceneManager.RemoveScene(SceneManager.SceneList.TutorialGasha);
		}

		/***********************************/
		/// <summary>クエスト開いた完了フラグ</summary>
		public static bool QuestOpenFinish { get; set; }

		/*******************************/
		/// <summary>扉入った完了フラグ</summary>
		public static bool DoorIn { get; set; }

		/********************************/
		/// <summary>扉出た完了フラグ</summary>
		public static bool DoorOut { get; set; }

		/// <summary>チュートリアルジャンル毎のテキストファイル名</summary>
		public override string textFilename
		{
			get { return string.Empty; }
		}

		/// <summary>
		/// When true, seqUnitGet skips both door waits and the "tutorial_gasha_get" story and goes
		/// straight to seqMyPage2. Start resets it, and so does every fresh run.
		/// </summary>
		static public bool GashaErrorRecoverFlag = false;

		/***************************/
		/// <summary>クエスト開くボタン</summary>
		private ButtonOverrideParam questOpenOk =
			new ButtonOverrideParam("panel_unlock_pop/anc_center/null_win/null_offset_bottom/btn_ok", 50.0f, 50.0f, 5001);

		/********************************/
		/// <summary>マイページ戻るボタン１</summary>
		private ButtonOverrideParam myPageBack1 =
			new ButtonOverrideParam("panel_mission_selection/anc_top/move_trans_tab/spr_top_bar/null_button/btn_my_page",
			                        -90.0f, 0.0f, 1, 100, string.Empty, CursorDir.Left);

		/*********************************/
		/// <summary>マイページガシャボタン</summary>
		private ButtonOverrideParam myPageGashaButton =
			new ButtonOverrideParam("panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_gasha",
			                        50.0f, 50.0f, 10);

		/*****************************/
		/// <summary>ガシャ１００円ボタン</summary>
		private ButtonOverrideParam gashaButton =
			new ButtonOverrideParam("panel_gasha_menu/anc_center/holder_p_main/null_btn_group/btn_pos_center/" +
			                        "gashamenu_btn_2000000", 100.0f, 50.0f, 3, 300);

		/**************************/
		/// <summary>確認ダイアログＯＫボタン</summary>
		private ButtonOverrideParam confirmButton =
			new ButtonOverrideParam("common_dialog_normal/null_window/spr_window_bg/null_button/null_button_right/" +
			                        "common_parts_btn_a_green/", 50.0f, 60.0f, 8001, 300);

		/*************************/
		/// <summary>ユニット詳細戻るボタン</summary>
		private ButtonOverrideParam backButton =
			new ButtonOverrideParam("panel_detial_parent/panel_unit_card_bg_unit/anc_top_right/panel_btns/btn_back",
			                        0.0f, 0.0f, 4010, 300);

		/**************************************/
		/// <summary>ガシャメニューのマイページボタン</summary>
		private ButtonOverrideParam gashaMyPageButton =
			new ButtonOverrideParam("panel_gasha_menu/anc_top/holder_p_top/panel_top_bar(Clone)/btn_mypage",
			                        -90.0f, 0.0f, 3, 300, string.Empty, CursorDir.Left);

		/// <summary>
		/// Hierarchy path of the quest-select touch object; seqMyPageBack1Init waits until it
		/// exists and is active before starting the first story.
		/// </summary>
		private const string questSelectTouchEvent = "panel_mission_selection/anc_center/touch_event";
		/// <summary>
		/// Countdown in seconds, set to 2.0 before seqMyPageBack1Wait and seqFirstWait. It is
		/// decreased only once the target scene is current, so the two seconds count from arrival.
		/// At 60 fps that is about 120 frames.
		/// </summary>
		private float firstWaitTimer = 0.0f;

		/**********************/
		/// <summary>開始処理</summary>
		private void Start()
		{
			// The flags are static, so values left from an earlier run would let steps pass at
			// once; they are cleared before the first step is installed.
			MaskSw = true;
			QuestOpenFinish = false;
			DoorIn = false;
			DoorOut = false;
			GashaErrorRecoverFlag = false;
			proc.Func = seqMyPageBack1Init;
		}

		/***************************/
		/// <summary>マイページから１つ目のシーンに戻る初期化</summary>
		private void seqMyPageBack1Init()
		{
			// Polled every frame until QuestOpenFinish becomes true.
			if (!QuestOpenFinish) return;

			//クエスト選択のタッチイベントが表示されていないなら処理を行わない
			GameObject touchEvent = UIManager.GetUIObject(questSelectTouchEvent);
			if (touchEvent == null) return;
			// Waits until the quest-select touch event exists and is shown. A missing object also
			// keeps waiting.
			if (!touchEvent.activeInHierarchy) return;

			// The next step checks isStoryEnd, so the button is offered only after this story
			// finishes.
			initStory("tutorial_gasha_mypage", true);

			MaskMyPageSw = true;
			proc.Func = seqMyPageBack1;
		}

		/**************************/
		/// <summary>マイページから１つ目のシーンに戻る</summary>
		private void seqMyPageBack1()
		{
			if (!isStoryEnd) return;

			//マイページへ戻るボタンを待つ
			if (!overrideButton(myPageBack1)) return;

			//ボタンを押されるのを待つ
			if (!isOverrideButtonPush) return;

			// The override is released before the masks change, so the next override starts from a
			// clean state.
			overrideButtonEnd();

			// The mask switches from the my-page mask to the general mask, drawn at depth 10.
			MaskMyPageSw = false;
			MaskSw = true;
			MaskPanelDepth = 10;

			firstWaitTimer = 2.0f;
			proc.Func = seqMyPageBack1Wait;
		}

		/******************************/
		/// <summary>マイページから１つ目のシーンに戻るまでウェイト</summary>
		private void seqMyPageBack1Wait()
		{
			//シーンが取得できていないなら処理を行わない
			if (SceneManager.CurrentScene == null) return;
			//マイページが表示されていないなら処理を行わない
			if (SceneManager.CurrentScene.name != "my_page") return;

			//マイページの検索パネルデプス固定
			setPanelDepth(myPagePanelName, 10);

			//指定時間待つ
			if (firstWaitTimer > 0.0f)
			{
				// The panel depth above is reapplied on every frame of the wait, not only once.
				firstWaitTimer -= Time.deltaTime;
				return;
			}

			// Starting the story here means seqGashaMoveWait shows the gacha button only after
			// this text ends.
			initStory("tutorial_gasha_move", true);

			proc.Func = seqGashaMoveWait;
		}

		/*********************************/
		/// <summary>ガシャメニューへ移動するのを待つ</summary>
		private void seqGashaMoveWait()
		{
			if (!isStoryEnd) return;

			//ガシャボタンを待つ
			if (!overrideButton(myPageGashaButton)) return;

			//ボタンを押されるのを待つ
			if (!isOverrideButtonPush) return;

			overrideButtonEnd();

			// This timer is consumed by seqFirstWait and runs only once the gasha_menu scene is
			// current.
			firstWaitTimer = 2.0f;
			proc.Func = seqFirstWait;
		}

		/*************************/
		/// <summary>フェードで暗くなるまで待つ</summary>
		private void seqFirstWait()
		{
			//シーンが取得できていないなら処理を行わない
			if (SceneManager.CurrentScene == null) return;
			//移動先のシーンが表示されていないなら処理を行わない
			if (SceneManager.CurrentScene.name != "gasha_menu") return;

			//指定時間待つ
			if (firstWaitTimer > 0.0f)
			{
				firstWaitTimer -= Time.deltaTime;
				return;
			}
			
			// Story keys and the step that consumes them come in pairs: seqGashaPush waits for
			// this story.
			initStory("tutorial_gasha_push", false);

			proc.Func = seqGashaPush;
		}

		/*************************/
		/// <summary>ガシャを回す</summary>
		private void seqGashaPush()
		{
			if (!isStoryEnd) return;

			//ガシャの１００円ボタンを待つ
			if (!overrideButton(gashaButton)) return;

			//ボタンを押されるのを待つ
			if (!isOverrideButtonPush) return;

			overrideButtonEnd();

			// No story is started between the pull and the dialog, so seqGashaConfirm does not
			// check isStoryEnd.
			proc.Func = seqGashaConfirm;
		}

		/*******************************/
		/// <summary>ガシャの確認ダイアログ[ＯＫ]</summary>
		private void seqGashaConfirm()
		{
			//確認ダイアログ[ＯＫ]ボタンを待つ
			if (!overrideButton(confirmButton)) return;

			//ボタンを押されるのを待つ
			if (!isOverrideButtonPush) return;

			overrideButtonEnd();
			// DoorIn and DoorOut are cleared right after the pull, so only door events that come
			// after it move seqUnitGet forward.
			TutorialManager.NextGasha();

			MaskSw = false;
			DoorIn = false;
			DoorOut = false;

			proc.Func = seqUnitGet;
		}

		/***********************/
		/// <summary>ユニット獲得を待つ</summary>
		private void seqUnitGet()
		{
			//ガシャのエラーリカバー用フラグがオンならすぐに次へ進む
			if (GashaErrorRecoverFlag)
			{
				// On recovery, seqMyPage2's isStoryEnd check depends on whatever story ran last,
				// because no new story is started on this path.
				proc.Func = seqMyPage2;
				return;
			}

			//扉が入り終わるのを待つ
			if (!DoorIn) return;

			// The masks turn on as soon as DoorIn is set and are set again every frame until
			// DoorOut follows.
			MaskSw = true;
			MaskMyPageSw = true;

			//扉が出終わるのを待つ
			if (!DoorOut) return;

			initStory("tutorial_gasha_get", false);

			// The depth is set after the story starts, for the mask shown over the result screen.
			MaskPanelDepth = 10;

			proc.Func = seqMyPage2;
		}

		/*****************************/
		/// <summary>ガシャセリフ表示完了待ち</summary>
		private void seqMyPage2()
		{
			if (!isStoryEnd) return;

			//マイページボタンを待つ
			if (!overrideButton(gashaMyPageButton)) return;

			//ボタンを押されるのを待つ
			if (!isOverrideButtonPush) return;

			overrideButtonEnd();

			proc.Func = seqEnd;
		}

		/*****************/
		/// <summary>終了処理</summary>
		private void seqEnd()
		{
			// The state machine is stopped first, so seqEnd runs only once even though the scene
			// change follows.
			proc.Func = null;

			//次のチュートリアルに変更する
			TutorialManager.NextTutorial();
			// NextTutorial is called before this, so the scene change uses the SubStep it leaves
			// behind.
			TutorialManager.ChangeScene(TutorialManager.SubStep, false);
		}
	}
}
