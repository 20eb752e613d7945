/*
 * Shows a localized yes/no dialog. Yes asks TutorialManager for a skip to the next area, and a
 * later Update finishes that skip by calling SkipAreaOrder and closing the dialog once
 * RequestSkipSuccess is true.
 */
namespace Battle.Tutorial.Internal
{
	public class BTSSkipDialog : BTSBase
	{
		private bool m_isSkip;
		private bool m_isClose;


		public BTSSkipDialog()
		{
			isPlayable = false;
			m_isSkip = false;
			m_isClose = false;
		}

		public override void Prepare()
		{
			string title = Localization.Get("TUTORIAL_BATTLE_TITLE");
			string msg = Localization.Get("TUTORIAL_BATTLE_MESSAGE");
			string cancel = Localization.Get("TUTORIAL_BATTLE_NO");
			CommonDialog.ShowYesNoDialog(
				title,
				msg,
				Localization.Get("TUTORIAL_BATTLE_YES"),
				cancel,
				() =>
				{
					global::Tutorial.TutorialManager.RequestNextAreaSkip();
					m_isSkip = true;
				},
				() =>
				{
					CommonDialog.ClosePeekDialog(false);
				},
				() => {m_isClose = true;},
				null,
				false,
				null,
				false);
		}

		/// <summary>
		/// Returns true only after the dialog's close callback has set m_isClose. While a yes-skip
		/// is pending, it returns false until the skip request succeeds.
		/// </summary>
		public override bool Update()
		{
			if (m_isSkip)
			{
				if (!global::Tutorial.TutorialManager.RequestSkipSuccess)
				{
					return false;
				}
				global::Tutorial.TutorialManager.SkipAreaOrder();
				CommonDialog.ClosePeekDialog(false);
				m_isSkip = false;
			}

			if (!m_isClose)
			{
				return false;
			}

			return true;
		}
	}
}
