/*
 * Runs the mission part of the tutorial as a scene loaded additively on top of the current one.
 * StartOperator loads it only during the tutorial's mission sub-step and only if it isn't already
 * loaded; EndOperator removes it. Start dims the background, clears the prize flag and assigns the
 * first step to proc.Func. Each step waits for the current story text to end, highlights one
 * button, and when it is pressed queues the next text and hands proc.Func to the next step. The
 * order is: mission button, cleared mission, reward OK, new-mission dialog, next mission, battle
 * start, then the tutorial advances.
 */
using System;
using UnityEngine;


namespace Tutorial
{
// チュートリアル・ミッション
public class TutorialMissionMain : TutorialMenuBase
{
	// ミッション報酬受け取れたか？
	static public bool IsMissionPrizeGet { get; private set; }


	// 会話テキストファイル名
	public override string textFilename { get { return "tutorial_mission_last"; }}



	// 動作開始
	static public void StartOperator()
	{
		// チュートリアル中か
		if(TutorialManager.IsTutorial == false)
			return;


		// ミッション以外は対象外
		if(TutorialManager.SubStep != TutorialSubStep.Mission)
			return;


		// すでにシーンが有るなら作らない
		if(SceneManager.IsExistScene(SceneManager.SceneList.TutorialMission) == true)
		{
			// A second call while the scene is loaded adds no duplicate.
			return;
		}


		// 動作セット
		SceneManager.LoadAdditive(SceneManager.SceneList.TutorialMission);
	}


	// 動作終わり
	static public void EndOperator()
	{
		// 制御を終える
		SceneManager.RemoveScene(SceneManager.SceneList.TutorialMission);
	}

	// ========================================

	// オーバーライドボタン・パラメータ
	ButtonOverrideParam mission = new ButtonOverrideParam("panel_my_page/null_anc/anc_center/null_rotation_main_button/btn_mission",
		-30.0f, 50.0f,  10,100, string.Empty, CursorDir.Reverse);

	ButtonOverrideParam clearMissionSelect = new ButtonOverrideParam("panel_status_mission/anc_center/winbase/null_normal_mission/null_scrollview/scr_scroll_view/grid/0000/spr_base",
		180.0f,  20.0f,  26,100, string.Empty, CursorDir.Default);

	ButtonOverrideParam rewardGet = new ButtonOverrideParam("panel_get_reward/anc_center/null_window/null_button_ok/",
		100.0f,  50.0f,  5001,100, string.Empty, CursorDir.Default);

	ButtonOverrideParam newMissionDialog = new ButtonOverrideParam("common_dialog_normal/null_window/spr_window_bg/null_button/null_button_center/common_parts_btn_a_green",
		100.0f,  50.0f,  8001,100, string.Empty, CursorDir.Default);

	/// <summary>
	/// Same grid entry 0000 as clearMissionSelect, but with a different offset and cursor
	/// direction, for the mission that takes over the first slot.
	/// </summary>
	ButtonOverrideParam nextMissionSelect = new ButtonOverrideParam("panel_status_mission/anc_center/winbase/null_normal_mission/null_scrollview/scr_scroll_view/grid/0000/spr_base",
		200.0f,  20.0f,  26,100, string.Empty, CursorDir.Default);

	ButtonOverrideParam goQuest = new ButtonOverrideParam("panel_status_mission_detail/anc_center/null_ditail/btn_battle_start",
		30.0f,  50.0f,  31,100, string.Empty, CursorDir.Default);

	private const string myPagePanelName = "panel_my_page";

	// 開始
	void Start()
	{
		// 下地を暗くする
		MaskSw = true;


		// 最初のシーケンス
		proc.Func = seqMissionPush;


		// 報酬も初期化する
		IsMissionPrizeGet = false;
	}


	// 有効になった場合
	void OnEnable()
	{
	}


	// 無効になった場合
	void OnDisable()
	{
	}



	private void seqMissionPush()
	{
		// This runs on every pass, even while the text is still playing, so the my-page panel is
		// already at the mask depth when the mission button is highlighted.
		setPanelDepth(myPagePanelName,  mission.MaskPanelDepth);
		if(isStoryEnd == false)
			return;


		// Returns false while the highlight isn't ready, so this step is simply entered again.
		if(overrideButton(mission) == false)
			return;

		if(isOverrideButtonPush == false)
			return;

		// 押した後処理
		overrideButtonEnd();


		// 次へ
		initStory("tutorial_mission_touch", false, false);
		proc.Func = seqClearMission;
	}


	private void seqClearMission()
	{
		if(isStoryEnd == false)
			return;


		if(overrideButton(clearMissionSelect) == false)
			return;

		if(isOverrideButtonPush == false)
			return;

		// 押した後処理
		overrideButtonEnd();


		// 次へ
		initStory("tutorial_mission_reward_get", true, false);
		proc.Func = seqRewardGet;
	}

	private void seqRewardGet()
	{
		if(isStoryEnd == false)
			return;


		if(overrideButton(rewardGet) == false)
			return;

		if(isOverrideButtonPush == false)
			return;

		// 押した後処理
		overrideButtonEnd();


		// ミッション報酬受け取れた
		IsMissionPrizeGet = true;


		// 次へ
		initStory("tutorial_mission_next", true, false);
		proc.Func = seqNewMission;
	}

	private void seqNewMission()
	{
		if(isStoryEnd == false)
			return;


		if(overrideButton(newMissionDialog) == false)
			return;

		if(isOverrideButtonPush == false)
			return;

		// 押した後処理
		overrideButtonEnd();


		// 次へ
		proc.Func = seqNext;
	}

	/// <summary>
	/// There is no wait for story text here, because the step before queued none.
	/// </summary>
	private void seqNext()
	{
		if(overrideButton(nextMissionSelect) == false)
			return;

		if(isOverrideButtonPush == false)
			return;

		// 押した後処理
		overrideButtonEnd();


		// 次へ
		initStory("tutorial_mission_end", true, false);


		// マスク作成
		{	
			// Gives the battle start button its own panel one depth above the mask before the
			// final text plays, so it shows above the mask.
			GameObject func = UIManager.GetUIObject(goQuest.ButtomName);
			func.AddComponent<UIPanel>().depth = goQuest.MaskPanelDepth + 1;
		}
		proc.Func = seqGoQuest;
	}

	private void seqGoQuest()
	{
		if(isStoryEnd == false)
			return;


		if(overrideButton(goQuest) == false)
			return;

		if(isOverrideButtonPush == false)
			return;

		// 押した後処理
		overrideButtonEnd();


		// 次へ
		proc.Func = seqEnd;
	}

	/// <summary>
	/// proc.Func is cleared before anything else so that NextTutorial and the scene change run only
	/// once.
	/// </summary>
	private void seqEnd()
	{
		// 無動作にしておく
		proc.Func = null;

		// チュートリアルを一つ次へ
		TutorialManager.NextTutorial();

		// 次のシーンへ移行
		TutorialManager.ChangeScene(TutorialManager.SubStep, false);
	}
}

}
