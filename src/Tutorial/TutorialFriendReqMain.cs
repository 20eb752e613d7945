using UnityEngine;

namespace Tutorial
{
	/***************************************************/
	/// <summary>チュートリアル 初回フレンド申請UI用クラス</summary>
	public class TutorialFriendReqMain : TutorialMenuBase
	{
		/***************************************************************/
		/// <summary>
		/// チュートリアルオペレーターを起動させる. Adds the first friend request scene during the
		/// tutorial, once.
		/// </summary>
		public static void StartOperator()
		{
			//チュートリアルですか？
			if (!TutorialManager.IsTutorial) return;

			//シーンが既に存在しているなら処理を行わない
			if (SceneManager.IsExistScene(SceneManager.SceneList.TutorialFriendReq))
				return;

			SceneManager.LoadAdditive(SceneManager.SceneList.TutorialFriendReq);
		}
	}
}
