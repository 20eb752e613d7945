/*
 * Opens a scrolling list of chapters in which the current chapter is highlighted; tapping an entry
 * reports its ID and closes the list. Open builds the panel in its own UI group, which is cleared
 * when the window closes. Init then wires up the panel and starts loading rows.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MissionDataInfo;

public class MissionChapterSelection : MonoBehaviour
{
	#region Constants

	private const string GroupName = "missionselect_chapter_selection";

	private const string MissionChapterSelectWinPath = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection/Prefab/panel_chapter_selection.prefab";

	private const string SelectedSpriteName = "cmnbtn_a_base_green_on";
	private const string UnSelectedSpriteName = "cmnbtn_a_base_green";

	#endregion

	#region UI Parts

	[SerializeField] private WindowBase winBase;

	[SerializeField] private NGUIScrollPanel panel;
	[SerializeField] private UILabel title;

	#endregion

	public WindowBase WinBase
	{
		get { return winBase; }
	}

	public static void Open(string title, int currentChapterID, List<MissionChapterInfo> chapterInfo, Action<int> dlg)
	{
		MissionChapterSelection selectWin = UIManager.InstantiatePanel(MissionChapterSelectWinPath, GroupName).GetComponent<MissionChapterSelection>();
		if (selectWin != null)
		{
			selectWin.title.text = title;

			selectWin.WinBase.ClosedDelegate = delegate(WindowBase win) { UIManager.ClearGroup(GroupName); };

			selectWin.Init(currentChapterID, chapterInfo, dlg);
			selectWin.WinBase.Open(SECommonDef.NONE, true);
		}
	}

	public void Init(int currentChapterID, List<MissionChapterInfo> chapterInfo, Action<int> dlg)
	{
		// The panel fills rows on demand, and the row index is reversed so the last chapter
		// appears first: with 5 chapters, row 0 shows chapterInfo[4].
		panel.ReplaceDelegate = delegate (int prev, int next, GameObject go) {
			next = chapterInfo.Count - 1 - next;
			go.GetComponent<UISprite>().spriteName = (chapterInfo[next].ID == currentChapterID) ? SelectedSpriteName : UnSelectedSpriteName;
			go.GetComponentInChildren<UILabel>().text = chapterInfo[next].Name;
			// The click handler captures the reversed index, so each row reports the chapter it
			// currently shows.
			go.GetComponent<UIEventListener>().onClick = delegate (GameObject self) {
				if(dlg != null)
				{
					dlg(chapterInfo[next].ID);
				}
				winBase.Close(SECommonDef.NONE, true);
			};
		};
		panel.ClearItem();
		panel.StartLoad(chapterInfo.Count, 0);
	}
}
