/*
 * Plays a tutorial operator dialogue in an additively loaded scene. StartOperator stores the text
 * file and delay in static fields and loads the scene. That scene's instance runs seqWait to count
 * down the delay, then initStory, then seqStory until the story ends, and finally removes the
 * scene.
 */
using UnityEngine;
using System;

namespace Tutorial
{
	/// <summary>
	/// チュートリアル　独立するチュートリアル類
	/// </summary>
	public class TutorialOperatorMain : TutorialMenuBase
	{
		/// <summary>
		/// Resultのチュートリアル　リザルトのどこに関するオペレータか
		/// </summary>
		public enum ResultType
		{
			UnitExp,
			UserRank,
			Drop,
		}

		public override string textFilename
		{
			get
			{
				return string.Empty;
			}
		}


		/// <summary>
		/// These statics pass parameters to the instance that the scene load creates. A second
		/// StartOperator call before seqWait finishes overwrites them.
		/// </summary>
		private static float waitTime;
		private static string operatorTextFilename = null;

		public static void StartOperator(string textFile, float waitTime = 0f ){
			TutorialOperatorMain.operatorTextFilename = textFile;
			TutorialOperatorMain.waitTime = waitTime;
			SceneManager.LoadAdditive( SceneManager.SceneList.TutorialOperator );
		}

		public static void EndOperator(){
			SceneManager.RemoveScene( SceneManager.SceneList.TutorialOperator );
		}

		/// <summary>
		/// A dialogue starts only in the Battle1 sub-step. Any other sub-step leaves textName
		/// empty, so no scene loads. For example, UserRank waits 1 second and Drop waits 0.
		/// </summary>
		public static void StartResultOperator( TutorialOperatorMain.ResultType resultType ){
			//チュートリアル中かどうか
			if( TutorialManager.IsTutorial == false ){
				return ;
			}

			string textName = string.Empty;
			float waitTime = 0f;

			// SubStepごとに処理を分ける
			switch( TutorialManager.SubStep ){
			case TutorialSubStep.Battle1:	//一戦目
				switch( resultType ){
				case TutorialOperatorMain.ResultType.UnitExp:	//ユニット経験値
					textName = "tutorial_battle1_1_unit_exp";
					waitTime = 2f;
					break;
				case TutorialOperatorMain.ResultType.UserRank:	//ランク
					textName = "tutorial_battle1_1_user_rank";
					waitTime = 1f;
					break;
				case TutorialOperatorMain.ResultType.Drop:
					textName = "tutorial_battle1_1_drop";
					break;
				}
				break;
			}

			if( textName != string.Empty ){
				StartOperator( textName, waitTime );
			}
		}

		void Start(){
			MaskSw = true;
			MaskPanelDepth = 6000;	//チュートリアルアイコンより上、戦闘メニューの下

			proc.Func = this.seqWait;
		}

		//開始前の待ち
		private void seqWait(){
			// At 60 fps a waitTime of 1 drops below zero after about 61 frames. A wait of 0 starts
			// the story on the first call.
			waitTime -= Time.deltaTime;
			if( waitTime < 0f ){
				
				base.initStory( operatorTextFilename
					,false
					,false
				);

				proc.Func = this.seqStory;
			}
		}

		private void seqStory(){
			// Polls each frame until the story started by seqWait reports it has ended.
			if( false == isStoryEnd ){
				return ;
			}

			EndOperator();	//終了

			// Clearing Func stops the sequence once the scene removal has been requested.
			proc.Func = null;
		}
	}
}
