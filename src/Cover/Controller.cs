/*
 * Chooses which screen cover to show: the safe-area cover when SafeArea.CheckUseSafeArea is true,
 * otherwise the side cover when Manager.CheckUseCover is true. Awake applies that choice and
 * records it in m_isCoverActive. SetActiveCover toggles that flag and the chosen cover.
 * SetActiveMovieCover reads the flag, so the movie cover hides the active cover while it is shown.
 */
using UnityEngine;

namespace Cover
{
	/// <summary>
	/// 画面カバー(サイド・セーフエリア・ムービー)の表示制御
	/// </summary>
	public class Controller : MonoBehaviour
	{
		public GameObject parentSideCover;
		public GameObject parentSafeAreaCover;
		public GameObject parentMovieCover;

		/// <summary>
		/// Stays false until SetActiveCover is called when neither cover applies or a cover
		/// reference is unset, so the movie cover then leaves both covers alone.
		/// </summary>
		private bool m_isCoverActive;

		void Awake()
		{
			if(parentSafeAreaCover == null)
			{
				return;
			}
			if(parentSideCover == null)
			{
				return;
			}
			if(SafeArea.CheckUseSafeArea())
			{
				parentSideCover.SetActive(false);
				parentSafeAreaCover.SetActive(true);
				m_isCoverActive = true;
			}
			else if(Manager.CheckUseCover())
			{
				parentSideCover.SetActive(true);
				parentSafeAreaCover.SetActive(false);
				m_isCoverActive = true;
			}
		}

		/// <summary>
		/// カバーの表示切替
		/// </summary>
		/// <param name="isActive_">表示するか</param>
		public void SetActiveCover(bool isActive_)
		{
			m_isCoverActive = isActive_;
			if(SafeArea.CheckUseSafeArea())
			{
				parentSafeAreaCover.SetActive(m_isCoverActive);
			}
			else if(Manager.CheckUseCover())
			{
				parentSideCover.SetActive(m_isCoverActive);
			}
		}

		/// <summary>
		/// ムービー用カバーの表示切替
		/// </summary>
		/// <param name="isActive_">表示するか</param>
		public void SetActiveMovieCover(bool isActive_)
		{
			parentMovieCover.SetActive(isActive_);
			if(m_isCoverActive)
			{
				if(SafeArea.CheckUseSafeArea())
				{
					parentSafeAreaCover.SetActive(!isActive_);
				}
				else if(Manager.CheckUseCover())
				{
					parentSideCover.SetActive(!isActive_);
				}
			}
		}
	}
}
