/*
 * Builds a debug panel with one button per tutorial sub-step plus buttons for restart, finish and
 * return to the title. The button handlers only set flags. Update runs proc every frame, and
 * seqWait, the step installed at the end of OnSingletonAwake, acts on those flags and then sets
 * proc.Func to null.
 */
using UnityEngine;
using System.Collections.Generic;
using DebugSimpleUI.View;

namespace Tutorial {
	public class TutorialDebugMain : SingletonBase<TutorialDebugMain> {
		private DebugSimpleUIView debug_ui_view;
		private bool decide = false;
		private bool decideBack = false;
		private bool decideFinish = false;

		/// <summary>
		/// Sets both which sub-steps get a button and each button's label.
		/// </summary>
		private Dictionary<TutorialSubStep, string> buttonNames = new Dictionary<TutorialSubStep, string>(){
			{TutorialSubStep.SkipConfirm, "スキップ確認"},
			{TutorialSubStep.PracticeBattle1, "バトル1"},
			{TutorialSubStep.PracticeArena, "アリーナ"},
			{TutorialSubStep.Intermission, "劇間"},
			{TutorialSubStep.Epilogue, "エピローグ"},
			{TutorialSubStep.Battle1, "ストーリー1"},
			{TutorialSubStep.QuestSelect1, "クエスト選択1"},
			{TutorialSubStep.Battle2, "ストーリー2"},
			{TutorialSubStep.QuestSelect2, "クエスト選択2"},
			{TutorialSubStep.Battle3, "ストーリー3"},
			{TutorialSubStep.QuestSelect3, "クエスト選択3＆ガシャ"},
			{TutorialSubStep.MyPage, "マイページ～チーム編成"},
			{TutorialSubStep.Mission, "ミッション"},
			{TutorialSubStep.NameInput, "名前入力"},
		};

		/// <summary>
		/// Holds the per-frame step; seqWait is the only one installed here.
		/// </summary>
		Procedure proc = new Procedure();

		protected override void OnSingletonAwake(){
			debug_ui_view = DebugSimpleUIView.InstantiatePanel();
			debug_ui_view.SetCenterBgColor( Color.gray );
			debug_ui_view.SetLeftBgColor( Color.gray );

			debug_ui_view.AddCenterGrid(
				(DebugSimpleUIViewGrid grid_view) => {
					foreach(var subStep in buttonNames.Keys) {
						// A sub-step with value 5 is labelled "No.5:" plus its name and, by the
						// check below, gets a blue button; values below 5 stay green.
						var buttonName = string.Format("No.{0}:{1}", (int)subStep, buttonNames[subStep]);
						DebugSimpleUIViewButton.BtnColor color = DebugSimpleUIViewButton.BtnColor.Green;
						if((int)subStep >= 5) {
							color = DebugSimpleUIViewButton.BtnColor.Blue;
						}
						grid_view.AddButton(
							buttonName
							,(DebugSimpleUIViewButton buttonView, GameObject go) => {
								// Chosen steps clear the tutorial-cleared flag before the jump
								// that seqWait performs.
								SaveContext.IsTutorialClear = false;
								TutorialManager.SubStep = subStep;
								decide = true;
							}
							,color
						);
					}
				});


			debug_ui_view.AddLeftGrid(
				(DebugSimpleUIViewGrid grid_view) => {
					grid_view.SetText("※やり直しボタンを押した後、タイトルに戻り、普通に始めるとリセットされます");
					grid_view.SetTextColor(Color.red);

					// Every left-grid button except the finish button only sets decideBack, which
					// seqWait turns into a return to the title. The restart button also sets
					// TutorialManager.IsDebugReset first.
					grid_view.AddButton(
						"やり直し"
						,(DebugSimpleUIViewButton buttonView, GameObject go) => {
							SaveContext.IsTutorialClear = false;
							TutorialManager.IsDebugReset = true;
							decideBack = true;
						}
						,DebugSimpleUIViewButton.BtnColor.Green
					);

					grid_view.AddButton(
						"チュートリアル終了"
						,(DebugSimpleUIViewButton buttonView, GameObject go) => {
							decideFinish = true;
						}
						,DebugSimpleUIViewButton.BtnColor.Green
					);
					grid_view.AddButton(
						"封印全解除(説明含む)"
						,(DebugSimpleUIViewButton buttonView, GameObject go) => {
							decideBack = true;
						}
						,DebugSimpleUIViewButton.BtnColor.Green	
					);
					grid_view.AddButton(
						"開放説明チェック"
						,(DebugSimpleUIViewButton buttonView, GameObject go) => {
							decideBack = true;
						}
						,DebugSimpleUIViewButton.BtnColor.Green	
					);
					grid_view.AddButton(
						"タイトルに戻る"
						,(DebugSimpleUIViewButton buttonView, GameObject go) => {
							decideBack = true;
						}
						,DebugSimpleUIViewButton.BtnColor.Red
					);
				});

			proc.Func = seqWait;
		}

		protected override void OnSingletonDestroy(){
			DebugSimpleUIView.RemoveUIObject();
		}

	    void Update() {
	        proc.Execute();
	    }


		void seqWait()
		{
			// Each flag is checked in turn, so flags set in the same frame all act before the step
			// is cleared.
			if(decide) {
				TutorialManager.ChangeScene(TutorialManager.SubStep, true);
				proc.Func = null;
			}
			if(decideBack) {
				SceneManager.ReturnToScene(
					SceneManager.SceneList.Title)
					;
				proc.Func = null;
			}
			if(decideFinish) {
				TutorialManager.FinishTutorial(false);
				TutorialManager.StartTutorial();
				proc.Func = null;
			}
		}

	}
}
