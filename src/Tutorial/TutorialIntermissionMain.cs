/*
 * Plays the intermission story text, then moves the tutorial to its next sub-step and changes to
 * that sub-step's scene.
 */
using UnityEngine;

namespace Tutorial
{
	public class TutorialIntermissionMain : TutorialMenuBase
	{
		public override string textFilename{
			get { return "tutorial_intermission";}
		}

		void Start(){
			proc.Func = seqStory;
		}
			
		void seqStory(){
			// Waits until isStoryEnd turns true before advancing and loading the next scene.
			if(this.isStoryEnd == false) {
				return;
			}
			TutorialManager.NextTutorial();
			TutorialManager.ChangeScene(TutorialManager.SubStep);
			proc.Func = null;
		}
	}
}
