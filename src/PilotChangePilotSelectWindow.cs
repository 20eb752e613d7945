/*
 * Shows a scrolling list of pilot chips. InitPilotChipList keeps the close callback and rebuilds
 * m_list_p_chip from the valid entries. Through a coroutine it waits for the window animation to
 * finish, then sets up the scroll panel, whose rows are filled through PilotChangeElementItem.
 * Destroying the window calls the close callback once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
//使用しているライブラリ
using UnityEngine;

public class PilotChangePilotSelectWindow : SimpleOKWindow
{
    #region Serialize
    public NGUIScrollPanel m_scroll_p_chip;

    public Animation m_window_anim;
    #endregion /* Serialize */

    #region Variable
    private Action m_closeCallback = null;

    List<SSvInventoryPilotChip> m_list_p_chip = new List<SSvInventoryPilotChip>(); //* パイロットチップ一覧

    #endregion /* Variable */

    #region add behaviour for MonoBehaviour

    protected override void Start() { this.Init(); }
    protected override void Awake() { }
    protected override void Update() { }

    protected override void OnDestroy()
    {
        StaticManager.Pop(this.gameObject);
        if (m_closeCallback != null)
        {
            m_closeCallback();
            m_closeCallback = null;
        }
    }

    #endregion /* add behaviour for MonoBehaviour */

    /// <summary>
    /// PilotChipListから表示用のデータを作成する
    /// </summary>
    /// <param name="p_chip_list">パイロットチップ一覧</param>
    /// <param name="closeCallback">ウィンドウ破棄時のコールバック</param>
    public void InitPilotChipList(SSvInventoryPilotChip[] p_chip_list, Action closeCallback = null)
    {
        m_closeCallback = closeCallback;

        //クリアしとく
        this.ClearPilotChipList();
      
        //表示データを作成
        if (p_chip_list != null)
        {
            foreach (SSvInventoryPilotChip data in p_chip_list)
            {
                // Null entries and entries with a b_id of 0 or less are dropped, so {null, b_id 3,
                // b_id 0} leaves a single row.
                if (data != null && data.b_id>0)
                {
                    m_list_p_chip.Add(data);
                }
            }
        }

        System.Action update = () =>
        {
            this.InitPilotChipItems();
        };

        // The coroutine is started by name, so renaming ExecOnWindowAnimEnd breaks this call
        // without a compile error.
        StartCoroutine("ExecOnWindowAnimEnd", update);
    }

    private IEnumerator ExecOnWindowAnimEnd(System.Action function)
    {
        // ウィンドウアニメ終了待ち
        if (this.m_window_anim != null)
        {
            while (this.m_window_anim.isPlaying == true)
            {
                yield return null;
            }
        }

        function();

        // Closing is permitted only after the list is built, so the window cannot be closed while
        // its intro animation is still running.
        this.isClosePermission = true;

        yield break;
    }

    public void ClearPilotChipList()
    {
        // A new list is assigned instead of clearing the old one. The row delegate reads the field
        // on each call, so it always sees the current list.
        m_list_p_chip = new List<SSvInventoryPilotChip>();
    }

    private void InitPilotChipItems()
    {
        m_scroll_p_chip.ReplaceDelegate = (int prev, int next, GameObject go) =>
        {
            if (m_list_p_chip != null)
            {
                PilotChangeElementItem item_obj = go.GetComponent<PilotChangeElementItem>();
                
                // next is the list index for the row; a row at or past the end keeps its previous
                // contents.
                if (item_obj != null && next < m_list_p_chip.Count)
                {
                    item_obj.InitInfo(m_list_p_chip[next].b_id);
                }
            }
        };

        m_scroll_p_chip.ClearItem();
        m_scroll_p_chip.StartLoad(this.m_list_p_chip.Count);
    }
}
