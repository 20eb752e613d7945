/*
 * Shows one confirmation dialog and tells the caller whether it was closed through the OK button.
 * Open reuses the instance kept in the static inst, or instantiates the prefab into Group. Init
 * then arms the button and opens the window. The window's closed callback passes the ok flag to
 * the caller and releases the group.
 */
using UnityEngine;

public class MultiLobbyEntryConfirmWin : MonoBehaviour {
	public const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Multi/MultiMatching/Prefab/panel_confirm.prefab";

	public const string Group = "multi_robby_entry_confirm";

	[SerializeField]
	private WindowBase winBase;

	[SerializeField]
	private UIEventListener okBtn;

	private bool ok;
	private System.Action<bool> closedAction;
	private static MultiLobbyEntryConfirmWin inst = null;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnDestroy() {
		UIManager.ClearGroup(Group);
		inst = null;
	}

	public static void Open(System.Action<bool> closedAction) {
		if (inst == null) {
			var popup = UIManager.InstantiateDialog(PrefabPath, Group);
			var win = popup.GetComponent<MultiLobbyEntryConfirmWin>();
			inst = win;
		}
		inst.Init(closedAction);
	}

	private void Init(System.Action<bool> closedAction) {
		// Reset on every Open so a reused dialog does not report an earlier OK; any other way of
		// closing leaves it false.
		ok = false;

		okBtn.onClick = onClickOK;

		this.closedAction = closedAction;
		winBase.ClosedDelegate = Destory;
		winBase.Open(SECommonDef.NONE, true);
	}

	private void onClickOK(GameObject btn) {
		SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
		// Set before Close so the closed callback reports true.
		ok = true;
		winBase.Close(SECommonDef.NONE, true);
	}

	private void Destory(WindowBase win) {
		if (closedAction != null) {
			closedAction(ok);
		}

		UIManager.ClearGroup(Group);
		inst = null;
	}
}
