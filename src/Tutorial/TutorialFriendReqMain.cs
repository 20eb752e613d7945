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

		public override string textFilename { get { return "tutorial_friend_req"; } }

		void Start()
		{
			proc.Func = seqStory;
		}

		/// <summary>
		/// Once its story is read the scene removes itself (as TutorialOperatorMain does), so the next
		/// tutorial menu's singleton can start.
		/// </summary>
		void seqStory()
		{
			if (!isStoryEnd) return;

			SceneManager.RemoveScene(SceneManager.SceneList.TutorialFriendReq);
			proc.Func = null;
		}
	}
}
