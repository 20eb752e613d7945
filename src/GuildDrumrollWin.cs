/*
 * Opens a drum-roll picker panel. Open instantiates the small or large prefab, and Init builds one
 * row per entry and shifts the list to the start row. OK passes the centered row's index, id and
 * name to the caller's action and does not close the window itself. Close shuts the window, and
 * once it has closed the whole UI group is cleared.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class GuildDrumrollWin : MonoBehaviour {
	private const string Group							= "guild_goods_drumroll_win";
	private const string WinPrefabPath					= "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_num_select_guild.prefab";
	private const string LargeWinPrefabPath				= "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_num_select_guild_large.prefab";

	public static void Open(string _titleName, string _itemName, int _startIndex, int _maxNum, List<GuildDrumrollContainer.InitParam> _list, Action<WindowBase, int, int, string> _okAction, bool _isLarge = false) {
		GuildDrumrollWin win = UIManager.InstantiatePanel(_isLarge ? LargeWinPrefabPath : WinPrefabPath, Group).GetComponent<GuildDrumrollWin>();
		win.Init(_titleName, _itemName, _startIndex, _maxNum, _list, _okAction);
		// Runs after the window has closed and clears the UI group this window was instantiated
		// into.
		win.winBase.ClosedDelegate = (WindowBase winBase) => {
			UIManager.ClearGroup(Group);
		};
		win.winBase.Open(SECommonDef.NONE, true);
	}

	private const int MaxContainerNum					= 100;

	public UIEventListener okBtn						= null;
	public UIEventListener closeBtn						= null;

#pragma warning disable 0649
	[SerializeField] private WindowBase winBase							= null;
	[SerializeField] private UILabel	titleName 						= null;
	[SerializeField] private UILabel	itemName						= null;
	[SerializeField] private GameObject drumrollContainer				= null;
	[SerializeField] private UICenterOnChild centerChild				= null;
	[SerializeField] private UILabel cpHint								= null;
	[SerializeField] private UIPanel scrollList							= null;
	[SerializeField] private Transform scrollListPos					= null;
#pragma warning restore 0649

	private GuildDrumrollContainer		topConView;

	private void Init(string _titleName, string _itemName, int _startIndex, int _maxNum, List<GuildDrumrollContainer.InitParam> _list, Action<WindowBase, int, int, string> _okAction) {

		titleName.text = _titleName;
		itemName.text	= _itemName;
		cpHint.text	= " ";
		// A _maxNum of zero or below falls back to MaxContainerNum rows. Each row i takes its data
		// from _list[i] and is named with three digits, e.g. row 7 becomes "007".
		for (int i = 0; i < (_maxNum > 0 ? _maxNum : MaxContainerNum); ++i) {
			GameObject obj	= SystemFunction.Instantiate(drumrollContainer, centerChild.transform, string.Format("{0:D3}", i));
			GuildDrumrollContainer drumrollView = obj.GetComponent<GuildDrumrollContainer>();
			if (i == _startIndex)	{ topConView = drumrollView; }
			drumrollView.Setup(_list[i]);
		}
		Vector2 clipOffest = scrollList.clipOffset;
		// Both values move by 75 units per start index but in opposite directions, e.g. start
		// index 4 gives clip offset y -300 and list position y 300.
		clipOffest.y = _startIndex * (-75);
		scrollList.clipOffset = clipOffest;
		Vector3 scrollPos = scrollListPos.localPosition;
		scrollPos.y = _startIndex * 75;
		scrollListPos.localPosition	= scrollPos;

		okBtn.onClick = delegate(GameObject self) {
			GuildDrumrollContainer	targetView;
			// Before any drag, nothing may be centered yet, so the row at the start index is
			// reported instead.
			if (centerChild.centeredObject == null)	{
				targetView	= topConView;
			}
			else {
				targetView	= centerChild.centeredObject.GetComponent<GuildDrumrollContainer>();
			}
			if (_okAction != null)	{ _okAction(winBase, targetView.Index, targetView.DataID, targetView.ItemName); }
			Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_DRUMLIST_CONTROLLER_OK);
		};
		closeBtn.onClick = delegate(GameObject self) {
			winBase.Close(SECommonDef.NONE, true);
			Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_DRUMLIST_CONTROLLER_CANCEL);
		};

		winBase.CloseButtonDelegate	= delegate(GameObject wb) {
			Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_DRUMLIST_CONTROLLER_CANCEL);
		};
	}
}
