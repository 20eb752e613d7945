/*
 * Tutorial step that shows a story text and then hands over to the name-change scene.
 * StartOperator loads the scene additively, but only during the tutorial's name-input sub-step.
 * Start sets up the step sequence, which waits for the story to end, returns to NameChange, and
 * then idles in an empty loop.
 */
using UnityEngine;

namespace Tutorial
{
	public class TutorialNameInput : TutorialMenuBase
	{
		#region UI parts

		public override string textFilename{ get{ return "tutorial_name_input"; } }

		#endregion

		//========================================
		//	開始処理
		//========================================
		public static void StartOperator()
		{
			if(!TutorialManager.IsTutorial)
			{
				return;
			}
			if(TutorialManager.SubStep != TutorialSubStep.NameInput)
			{
				return;
			}
			SceneManager.LoadAdditive(SceneManager.SceneList.TutorialNameInput);
		}

		void Start()
		{
			//----------------------------------
			//	テキスト表示
			//----------------------------------
			proc.Func = seqStory;
		}

		//----------------------------------
		//	chat表示処理
		//----------------------------------
		private void seqStory()
		{
			if(!isStoryEnd)
			{
				return;
			}
			//----------------------------------
			//	名前入力待ち処理
			//----------------------------------
			SceneManager.ReturnToScene(SceneManager.SceneList.NameChange, SceneManager.Type.Object, false, 0.3f, true, true, false, true, null);

			proc.Func = seqLoop;
		}

		private void seqLoop()
		{
		}
	}
}
