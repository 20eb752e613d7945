/*
 * Once the story lines for this step have finished, asks the player through up to three dialogs
 * whether to skip the rest of the tutorial. Each dialog resets selectStatus to None, and its
 * button callbacks set it to OK or NG; the seq method in proc.Func polls that value every frame.
 * Declining the first dialog advances the tutorial normally. Confirming all three sends a skip
 * request. Either path closes the dialogs and the story, then changes to the scene for the new sub
 * step.
 */
namespace Tutorial
{
	public class TutorialSkipMain : TutorialMenuBase
	{
		public override string textFilename { get { return "tutorial_skip"; } }
		public override bool StoryKeep { get { return true; } }

		enum Select
		{
			None,
			OK,
			NG,
		}
		/// <summary>
		/// Written only by the dialog callbacks and reset by each open method, so a step acts only
		/// on an answer given to its own dialog.
		/// </summary>
		Select selectStatus = Select.None;

		// Use this for initialization
		void Start()
		{
			proc.Func = seqOperator;
		}

		void seqOperator()
		{
			// After the story's own area skip the game has left this step (and is changing scene).
			if ( !isStoryEnd || TutorialManager.SubStep != TutorialSubStep.SkipConfirm ) return;

			openSkipConfirm();
			proc.Func = seqSkipConfirm;
		}

		void seqSkipConfirm()
		{
			if ( selectStatus == Select.None ) return;

			if( selectStatus == Select.OK )
			{
				openSkipReConfirm();
				proc.Func = seqSkipReConfirm;
			}
			// After the OK branch, the new dialog has already reset the status to None, so this NG
			// check cannot also pass in the same frame.
			if( selectStatus == Select.NG )
			{
				//通常のシーン移動処理
				selectStatus = Select.None;

				TutorialManager.NextTutorial();
				proc.Func = seqWaitNext;
			}
		}
		void seqSkipReConfirm()
		{
			if ( selectStatus == Select.None ) return;

			if ( selectStatus == Select.OK )
			{
				openSkipLastConfirm();
				proc.Func = seqSkipLastConfirm;
			}
			// Declining the second dialog goes back to the first one instead of ending.
			if ( selectStatus == Select.NG )
			{
				openSkipConfirm();
				proc.Func = seqSkipConfirm;
			}
		}
		void seqSkipLastConfirm()
		{
			if ( selectStatus == Select.None ) return;

			if ( selectStatus == Select.OK )
			{
				TutorialManager.RequestSkip();
				proc.Func = seqWaitSkip;
			}
		}

		void seqWaitSkip()
		{
			if ( !TutorialManager.RequestSkipSuccess ) return;

			destTutorialSkip();
			TutorialManager.ChangeScene( TutorialManager.SubStep );
			proc.Func = null;
		}

		void seqWaitNext()
		{
			bool end = false;
			// The step ends at once when no next-step connection was requested; otherwise it ends
			// only after that request has succeeded.
			if ( !TutorialManager.RequestNextConnect )
				end = true;
			else if ( TutorialManager.RequestNextSuccess )
				end = true;

			if ( end )
			{
				destTutorialSkip();
				proc.Func = null;
				TutorialManager.ChangeScene( TutorialManager.SubStep );
			}
		}

		void destTutorialSkip()
		{
			CommonDialog.CloseAllDialog();

			endStory();
		}

		void openSkipConfirm()
		{
			CommonDialog.CloseAllDialog();
			selectStatus = Select.None;
			CommonDialog.ShowYesNoDialog(
				Localization.Get( "TUTORIAL_SKIP_TITLE" ),
				Localization.Get( "TUTORIAL_SKIP_MESSAGE" ),
				Localization.Get( "TUTORIAL_SKIP_OK" ),
				Localization.Get( "TUTORIAL_SKIP_START" ),
				() =>
				{
					selectStatus = Select.OK;
				},
				() =>
				{
					selectStatus = Select.NG;
				} );
		}
		void openSkipReConfirm()
		{
			CommonDialog.CloseAllDialog();
			selectStatus = Select.None;
			// In this dialog the first button's callback sets NG and the second sets OK, the
			// reverse of the first dialog.
			CommonDialog.ShowYesNoDialog(
				Localization.Get( "TUTORIAL_SKIP_TITLE" ),
				Localization.Get( "TUTORIAL_SKIP_MESSAGE2" ),
				Localization.Get( "TUTORIAL_SKIP_NO" ),
				Localization.Get( "TUTORIAL_SKIP_YES" ),
				() =>
				{
					selectStatus = Select.NG;
				},
				() =>
				{
					selectStatus = Select.OK;
				} );
		}
		void openSkipLastConfirm()
		{
			CommonDialog.CloseAllDialog();
			selectStatus = Select.None;
			CommonDialog.ShowOKDialog(
				Localization.Get( "TUTORIAL_SKIP_TITLE" ),
				Localization.Get( "TUTORIAL_SKIP_MESSAGE3" ),
				Localization.Get( "OTHER_BUTTON_OK" ),
				() =>
				{
					selectStatus = Select.OK;
				} );
		}
	}
}
