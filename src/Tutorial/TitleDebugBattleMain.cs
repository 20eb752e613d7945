/*
 * Shows a debug screen, drawn with immediate-mode GUI, that lists debug battle numbers and has
 * options for DB parameters and an event ID. Button presses in OnGUI only set decide or
 * decideBack. seqWait reads these flags each frame through proc: it loads the chosen battle's
 * local data and opens BattleDownload, or returns to Title. While the object is enabled it is
 * UICamera's fallThrough target, so drags reach OnDrag and scroll the list.
 */
using UnityEngine;

namespace Tutorial
{
	public class TitleDebugBattleMain : SingletonBase<TitleDebugBattleMain>
	{
		private bool decide;

		private bool decideBack;

		private int selectEventID;

		private int selectBattleNo = -1;

		private bool selectDBData = true;

		private int[] battleNoList = new int[0];

		private Vector2 scrollPos = Vector3.zero;

		private Procedure proc = new Procedure();

		protected override void OnSingletonAwake()
		{
			battleNoList = BattleDataManager.GetDebugSubPathList();
			proc.Func = seqWait;
		}

		protected override void OnSingletonDestroy()
		{
		}

		private void Update()
		{
			proc.Execute();
		}

		private void OnEnable()
		{
			UICamera.fallThrough = base.gameObject;
		}

		private void OnDisable()
		{
			UICamera.fallThrough = null;
		}

		private void OnGUI()
		{
			scrollPos = GUILayout.BeginScrollView(scrollPos);
			DebugMenu.DebugGUIStyle.LabelFit("デバッグバトル番号を選択してください");
			int rowLimit = 10;
			string rowColor = "gray";
			GUILayout.BeginHorizontal(DebugMenu.DebugGUIStyle.BoxStyle(rowColor));
			foreach (int battleNo in battleNoList)
			{
				// A battle number at or above rowLimit starts a new row with the other colour and
				// raises the limit by 10. For example, the list 3, 12, 25 puts 3 in the first row,
				// starts a new row at 12 (limit 10 becomes 20), and another at 25 (limit becomes
				// 30).
				if (battleNo >= rowLimit)
				{
					rowColor = ((!(rowColor == "gray")) ? "gray" : "blue");
					GUILayout.EndHorizontal();
					GUILayout.BeginHorizontal(DebugMenu.DebugGUIStyle.BoxStyle(rowColor));
					rowLimit += 10;
				}
				if (DebugMenu.DebugGUIStyle.Button("No." + battleNo, 100f, 40f))
				{
					decide = true;
					selectBattleNo = battleNo;
				}
			}
			GUILayout.EndHorizontal();
			GUILayout.EndScrollView();
			GUILayout.BeginHorizontal(DebugMenu.DebugGUIStyle.BoxStyle("pink"));
			DebugMenu.DebugGUIStyle.ButtonLabel("DBパラメータを使用", ref selectDBData, 150f);
			string eventIdText = DebugMenu.DebugGUIStyle.TextFieldLabel("特攻確認用イベントID", selectEventID.ToString(), 200f, 30f);
			// The text is parsed back to an int on every GUI pass, so selectEventID follows the
			// field as it is typed.
			selectEventID = eventIdText.ToInt();
			GUILayout.EndHorizontal();
			GUILayout.BeginHorizontal(DebugMenu.DebugGUIStyle.BoxStyle("pink"));
			if (DebugMenu.DebugGUIStyle.Button("タイトルに戻る", 300f, 40f))
			{
				decideBack = true;
			}
			GUILayout.EndHorizontal();
		}

		private void seqWait()
		{
			if (decide)
			{
				// The selected number, the DB-parameter toggle and the event ID are passed before
				// the scene change.
				BattleDataManager.LoadLocalData(selectBattleNo, selectDBData, selectEventID);
				SceneManager.ReturnToScene(SceneManager.SceneList.BattleDownload, SceneManager.Type.Object, stack: false, 0.3f, fadein: true, release: true);
				proc.Func = null;
			}
			if (decideBack)
			{
				SceneManager.ReturnToScene(SceneManager.SceneList.Title, SceneManager.Type.Object, stack: true, 0.3f, fadein: true, release: true);
				proc.Func = null;
			}
		}

		private void OnDrag(Vector2 delta)
		{
			// Horizontal movement is dropped, so a drag scrolls only vertically.
			delta.x = 0f;
			scrollPos += delta;
		}
	}
}
