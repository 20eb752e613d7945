/*
 * Supplies canned server responses during the tutorial, so its screens run without real network
 * calls. Each Get method maps the tutorial sub-step to a text file name, reads that file from the
 * FakeConnect folder, and parses it as JSON. It then fills a response object through the
 * ServerResponseParseHelper routine for that type, and sub-steps without a file yield null. Every
 * method except GetCardDetailRes also returns null when no tutorial is running. The quest result
 * and helper list methods adjust user info and friend timestamps after parsing.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using static SceneManager;

namespace Tutorial
{
	public static class TutorialFakeConnector
	{
		// チュートリアル用偽通信データパス
		private const string path = "Assets/Resources/Tutorial/FakeConnect/";
		
		// シーンとサブステップから用意した偽通信データを返します。
		public static ServerWebResponse GetTutorialResponse(SceneList scene, TutorialSubStep subStep)
		{
			if (TutorialManager.IsTutorial == false) return null;
			
			ServerWebResponse res = null;
			// Only the mission selection scene has a fake response, so every other scene gets
			// null.
			switch(scene)
			{
			// クエスト選択画面ではクエストの一覧を返す
			case SceneManager.SceneList.MissionSelection:
				res = GetQuestListRes(subStep);
				break;
			}
			return res;
		}
		
		// [バトル結果取得]
		// ・バトルの結果と、バトル前後の海賊レベルなどに関する情報
		public static GameQuestResultResponse GetQuestResultRes(TutorialSubStep subStep)
		{
			if (TutorialManager.IsTutorial == false) return null;
			
			string filename = string.Empty;
			int rank = 1;

			// The battle step and the quest select step of the same stage share a result file.
			// Rank is 1 for the first stage and 2 for the second and third.
			switch(subStep)
			{
			case TutorialSubStep.Battle1:
			case TutorialSubStep.QuestSelect1:
				filename = "GameQuestResult1";
				break;
			case TutorialSubStep.Battle2:
			case TutorialSubStep.QuestSelect2:
				filename = "GameQuestResult2";
				rank = 2;
				break;
			case TutorialSubStep.Battle3:
			case TutorialSubStep.QuestSelect3:
				filename = "GameQuestResult3";
				rank = 2;
				break;
			default: return null;
			}
			
			Dictionary<string, object> json = parseText(filename);
			GameQuestResultResponse res = new GameQuestResultResponse();
			// The parse helper is an enumerator. The empty while loop below drains it on the spot,
			// so res is complete before it is read.
			IEnumerator ie = ServerResponseParseHelper.ParseClass_GameQuestResultResponse(json, res);
			while (ie.MoveNext() == true);
			
			// リザルト以降のシーンで必要なデータをセットします。
			// rankの初期値は1
			UserInfo.Inst.Rank = rank;
			// The experience value is set from before_exp only after parsing has finished.
			UserInfo.Inst.UserExp = res.before_exp;
			
			return res;
		}
		
		// [クエスト情報一覧取得]
		// ・チュートリアル用クエストのみの情報
		public static GameQuestListResponse GetQuestListRes(TutorialSubStep subStep)
		{
			if (TutorialManager.IsTutorial == false) return null;
			
			string filename = string.Empty;
			switch(subStep)
			{
			case TutorialSubStep.QuestSelect1:
				filename = "GameQuestList1"; break;
			case TutorialSubStep.QuestSelect2:
				filename = "GameQuestList2"; break;
			case TutorialSubStep.QuestSelect3:
			// The mission step reuses the third quest list file.
			case TutorialSubStep.Mission:
				filename = "GameQuestList3"; break;
				default: return null;
			}
			
			Dictionary<string, object> json = parseText(filename);
			GameQuestListResponse res = new GameQuestListResponse();
			IEnumerator ie = ServerResponseParseHelper.ParseClass_GameQuestListResponse(json, res);
			while (ie.MoveNext() == true);
			
			return res;
		}
		
		// [ヘルパー・フレンド一覧取得]
		public static GameUserHelpResponse GetUserHelpRes(TutorialSubStep subStep)
		{
			if (TutorialManager.IsTutorial == false) return null;
			
			string filename = string.Empty;

			switch(subStep)
			{
			case TutorialSubStep.QuestSelect1:
			case TutorialSubStep.Battle2:
			case TutorialSubStep.QuestSelect2:
				filename = "UserHelp";
				break;
			default: return null;
			}
			Dictionary<string, object> json = parseText(filename);
			GameUserHelpResponse res = new GameUserHelpResponse();
			IEnumerator ie = ServerResponseParseHelper.ParseClass_GameUserHelpResponse(json, res);
			while (ie.MoveNext() == true);

			if (res.helper_list != null)
			{
				// Entries get last-play times of 1, 3, 5, 15 and 20 minutes ago, in that order.
				setPlayTime(res.helper_list, new int[]{1, 3, 5, 15, 20});
			}
			if (res.friend_list != null)
			{
				setPlayTime(res.friend_list, new int[]{1, 3, 5, 15, 20});
			}
			
			return res;
		}
		
		// [パーティ情報取得]
		public static GameUserPartyListResponse GetUserPartyListRes(TutorialSubStep subStep)
		{
			if (TutorialManager.IsTutorial == false) return null;
			
			string filename = string.Empty;
			switch(subStep)
			{
			case TutorialSubStep.QuestSelect1:
			case TutorialSubStep.QuestSelect2:
			case TutorialSubStep.QuestSelect3:
				filename = "UserPartyList2";

				break;
			default: return null;
			}
			Dictionary<string, object> json = parseText(filename);
			GameUserPartyListResponse res = new GameUserPartyListResponse();
			IEnumerator ie = ServerResponseParseHelper.ParseClass_GameUserPartyListResponse(json, res);
			while (ie.MoveNext() == true);
			
			return res;
		}
		
		// [ミッション情報取得]
		// ・チュートリアルミッションのものしか含まれない
		public static GameUserMissionListResponse GetMissionListRes(TutorialSubStep subStep)
		{
			if (TutorialManager.IsTutorial == false) return null;
			// IsMissionListResFake repeats these two guards, so it is true exactly when this
			// method goes on to build a response.
			if (subStep != TutorialSubStep.Mission) return null;
			
			string filename = "GameUserMissionListBefore";
			// The after file is chosen once the tutorial mission prize has been collected.
			if (TutorialMissionMain.IsMissionPrizeGet == true)
			{
				filename = "GameUserMissionListAfter";
			}
			
			Dictionary<string, object> json = parseText(filename);
			GameUserMissionListResponse res = new GameUserMissionListResponse();
			IEnumerator ie = ServerResponseParseHelper.ParseClass_GameUserMissionListResponse(json, res);
			while (ie.MoveNext() == true);
			return res;
		}
		
		// [ミッション情報取得] がフェイクかどうか
		public static bool IsMissionListResFake(TutorialSubStep subStep)
		{
			if (TutorialManager.IsTutorial == false) return false;
			if (subStep != TutorialSubStep.Mission) return false;
			return true;
		}
		
		// [カードの詳細情報]
		public static GameUserCardDetailResponse GetCardDetailRes(TutorialSubStep subStep)
		{
			// This method has no tutorial check, so it answers for the listed sub-steps even
			// outside the tutorial.
			string filename = string.Empty;
			switch(subStep)
			{
			case TutorialSubStep.QuestSelect1:
			case TutorialSubStep.QuestSelect2:
			case TutorialSubStep.QuestSelect3:
				filename = "UserCardDetail";
				
				break;
			default: return null;
			}
			Dictionary<string, object> json = parseText(filename);
			GameUserCardDetailResponse res = new GameUserCardDetailResponse();
			IEnumerator ie = ServerResponseParseHelper.ParseClass_GameUserCardDetailResponse(json, res);
			while (ie.MoveNext() == true);
			return res;
		}
		
		// テキストを通信用レスポンス形式にパースして返します
		private static Dictionary<string, object> parseText(string filename)
		{
			// For example, GameQuestList1 resolves to
			// Assets/Resources/Tutorial/FakeConnect/GameQuestList1.txt.
			string file = path + filename + ".txt";
			TextAsset ta = ResourceLoader.Instantiate(file) as TextAsset;
			ServerSimpleJSON ssjson = new ServerSimpleJSON(ta.text, true);
			return ssjson.parse();
		}
		
		// 現在よりもXXX分前のユーザのフレンド欄に表示される時間を設定
		private static void setPlayTime(SSvFriendList[] list, int[] minList)
		{
			if (list == null) return;
			
			// The index advances only for non-null entries, so null slots use up no minute value.
			// The list must hold no more non-null entries than minList has values.
			int index = 0;
			foreach (SSvFriendList e in list)
			{
				int sec = minList[index];
				if (e == null) continue;
				e.lasttime = getBeforeTime(sec);
				++index;
			}
		}
		
		// 現在よりもXXX分前の時間を取得
		private static long getBeforeTime(int beforeMin)
		{
			// Minutes are converted to seconds, so 15 gives TimeManager.CurrentTime minus 900.
			return TimeManager.CurrentTime - (beforeMin * 60);
		}
	}
}
