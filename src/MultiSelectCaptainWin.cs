/*
 * Opens a scrollable captain-picker window beside the first captain on the map and reports the
 * chosen list index to a callback. Open refuses lists shorter than MIN_DRAW, spawns the prefab
 * under the multiplayer command transform and calls Init. Init stores the list and callback and
 * opens the WindowBase. Once the window is open, Load fills the scroll panel with one container
 * per captain. Tapping a container stores its index and closes the window, and the close delegate
 * passes the stored index to the callback before clearing the group; the index is -1 when nothing
 * was picked.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiSelectCaptainWin : MonoBehaviour
{
	[SerializeField] private WindowBase winBase;					///< WindowBase
	[SerializeField] private NGUIScrollPanel scrollPanel;			///< NGUIScrollPanel
	[SerializeField] private UIEventListener cancelTouch;           ///< 画面外タッチ判定

    //== 他の変数 ==

    private const string PrefabPath = "Assets/Design/FieldMap/UI/Prefab/SelectCaptain/multi_unit_info.prefab";
    private const string Group = "multi_captain_select";
    private const int MIN_DRAW = 2;

    private Vector3 pos;
    private List<FieldMapCaptain> captainList;
    private System.Action<int> selectAction;
    private int index;

    //===================================================================================
    //
    //	MonoBehavior
    //
    //===================================================================================
    // 初期化
    private void Awake()
    {

    }

    // アップデート前初期化
    private void Start()
    {
    }

    // 更新毎
    private void Update()
    {
        // A Unity object converts to false once it is destroyed, so positioning is skipped in that
        // case.
        if (this)
        {
            UpdateUIPos();
        }
    }

    // 権利解放
    private void OnDestroy()
    {
    }

    //===================================================================================
    //
    //	ユーティリティ
    //
    //===================================================================================
    /**
     * @brief   キャプテン選択ウインドウを開く
     * @param[in] captainList キャプテンのリスト
     * @param[in] selectAction 選択結果を受け取るコールバック
     */
    public static void Open(List<FieldMapCaptain> captainList, System.Action<int> selectAction)
    {
        if(captainList.Count < MIN_DRAW)
        {
            return;
        }
        GameObject obj = UIManager.InstantiatePanel(PrefabPath, MultiController.Inst.View.CommandTrans, Group);
        if (obj == null)
        {
            return;
        }

        MultiSelectCaptainWin comp = obj.GetComponent<MultiSelectCaptainWin>();
        comp.Init(captainList, selectAction);
    }

    /**
     * @brief   初期化
     * @param[in] captainList キャプテンのリスト
     * @param[in] selectAction 選択結果を受け取るコールバック
     */
    private void Init(List<FieldMapCaptain> captainList, System.Action<int> selectAction)
    {
        // -1 stays as the result if the window is closed through the outside-touch collider.
        index = -1;
        this.selectAction = selectAction;
        this.captainList = captainList;

        pos = captainList[0].CurrentPos;
        // The window is anchored 32 units to the right of the first captain in the list.
        pos.x += 32;

        UpdateUIPos();

        winBase.OpenedDelegate = this.Load;
        winBase.ClosedDelegate = this.Close;
        winBase.Open(SECommonDef.NONE, true);
    }

    /**
     * @brief   ウインドウ初期化
     * @param[in] win WindowBase
     */
    private void Load(WindowBase win)
    {
        cancelTouch.onClick = (go) => { winBase.Close(); };     // ウィンドウ外押下処理の設定

        // The scroll panel reuses item objects; each time one is shown for entry next, it is set
        // up with that captain and that index.
        scrollPanel.ReplaceDelegate = (prev, next, obj) =>
        {
            MultiSelectCaptainContainer comp = obj.GetComponent<MultiSelectCaptainContainer>();
            if (comp != null)
            {
                comp.Setup(captainList[next], next, OnClickContainer);
            }
        };
        
        scrollPanel.ClearItem();
        scrollPanel.StartLoad(captainList.Count);
    }

    /**
     * @brief   ウインドウ終了
     * @param[in] win WindowBase
     */
    private void Close(WindowBase win)
    {
        if (selectAction != null)
        {
            selectAction(index);
        }

        UIManager.ClearGroup(Group);
    }

    /**
     * @brief   UIの位置更新
     */
    private void UpdateUIPos()
    {
        this.transform.position = FieldMapChip.FieldPosToNguiPos(pos);
    }

    private void OnClickContainer(int index)
    {
        this.index = index;
        winBase.Close();
    }

}
