/*
 * Shows a dialog with one message. Open instantiates the dialog prefab in its own UI group. Init
 * splits comma-separated text into blank-line-separated paragraphs, fills the label once the
 * window has opened, and clears the group when the window closes.
 */
using UnityEngine;

/// <summary>
/// 300613(GMMGES)のロジック部分
/// </summary>
public class ScenarioEventTitleWin : MonoBehaviour
{
    #region ウィンドウ生成ゾーン
    //グループ
    private const string Group = "scenario_event_title";

    //プレハブパス名
    private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Option/ScenarioSelection/Prefab/panel_scenario_dialog.prefab";

    //メッセージの指定以外一切こいつが生成している
    public static void Open(string message)
    {
        var win = UIManager.InstantiatePanel(PrefabPath, Group).GetComponent<ScenarioEventTitleWin>();
        win.Init(message);
    }
    #endregion


    #region フィールド

    //ウィンドウ本体
	[SerializeField]
	private WindowBase winBase;

    //メッセージ
    [SerializeField]
    private UILabel titleMessage;
	#endregion

    #region 実体側
    private void Init(string message)
	{
        //文字列整形 ","→"\n\n"
        message = message.Replace(",", "\n\n");

        winBase.OpenedDelegate = (win) => {
			this.titleMessage.text = message;
		};

		winBase.ClosedDelegate = (win) => {
            // Clearing the group removes this dialog panel.
            UIManager.ClearGroup(Group);
		};
        
		winBase.Open(SECommonDef.NONE);
	}
	#endregion
}
