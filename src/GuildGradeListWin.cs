/*
 * Lists every guild grade in a scrolling window along with the guild's total points. Open
 * instantiates the panel in its own group, and Init builds one row per response grade. Each row is
 * matched by rank against the static grade data and marked as before, current or next. A coroutine
 * started in Init waits for Open to set Is_Opening and for one fixed update, then moves the scroll
 * view. Closing the window clears the group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuildGradeListWin : MonoBehaviour {
    private const string Group = "guild_grade_list_win";
    private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_guild_grade_list.prefab";
    /// <summary>
    /// The loop builds one row per grade_list entry and does not use this count, so an empty
    /// grade_list builds no rows.
    /// </summary>
    private const int MaxContainerNum = 50;

    public UIEventListener closeBtn;

    [SerializeField]
    private WindowBase winBase;
    [SerializeField]
    private UILabel labelTitle;
    [SerializeField]
    private UILabel labelPointTitle;
    [SerializeField]
    private UILabel labelPoint;
    [SerializeField]
    private GameObject guildListContainerPrefab;
    [SerializeField]
    private UIPanel scrollList;
    [SerializeField]
    private Transform scrollListPos;
    [SerializeField]
    private Transform listRoot;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private UIScrollView scrollView;
    [SerializeField]
    private UIScrollBar scrollBar;
    private GuildGradeListContainer topConView;
    private List<GuildGradeListContainer> guildContainerList = new List<GuildGradeListContainer>();

    /// <summary>
    /// Set true by Open only after winBase.Open. UpdateVerValue polls it to hold back the scroll
    /// move until then.
    /// </summary>
    public bool Is_Opening { get; set; }

    private void Awake()
    {
        labelTitle.text = Localization.Get("GUILD_GRADE_LIST_WIN_LIST_TITLE");
        labelPointTitle.text = Localization.Get("GUILD_GRADE_LIST_TOTAL_POINT_TITLE");
    }

    public static void Open(GameGuildResponse _gameGuildResponse, Action<WindowBase, int> _okAction)
    {
        GuildGradeListWin win = UIManager.InstantiatePanel(WinPrefabPath, Group).GetComponent<GuildGradeListWin>();
        win.Init(_gameGuildResponse, _okAction);
        win.winBase.ClosedDelegate = (winBase) => {
            UIManager.ClearGroup(Group);
        };
        win.winBase.Open();

        // Set after Init returns, so the coroutine Init started is already waiting on this flag.
        win.Is_Opening = true;
    }

    private void Init(GameGuildResponse _gameGuildResponse, Action<WindowBase, int> _okAction)
    {
        var max_num = _gameGuildResponse.grade_list.Length;
        labelPoint.text = _gameGuildResponse.total_point.ToString();
        var guild_grade_list_base = DataContext.guild_grade;
        for (int i = 0; i < max_num; i++) {
            var grade_list = _gameGuildResponse.grade_list[i];
            // Stays null if the rank is missing from DataContext.guild_grade, yet the row's Setup
            // reads rank and info from it.
            SSvGuildGradeBaseData _baseGradeData = null;
            foreach (var guild_grade in guild_grade_list_base) {
                if (guild_grade.rank == grade_list.rank) {
                    _baseGradeData = guild_grade;
                    break;
                }
            }

            // Names are zero-padded to three digits, e.g. row 12 becomes "012", so up to 999 they
            // compare in the same order as their indices.
            GameObject obj = SystemFunction.Instantiate(guildListContainerPrefab, listRoot, string.Format("{0:D3}", i));
            var conView = obj.GetComponent<GuildGradeListContainer>();
            if (i == 0) {
                topConView = conView;
            }

            // Exactly one of the three comparisons below holds. Example: with grade 3, rank 5 is
            // Next, rank 3 is Now and rank 1 is Before.
            GuildGradeListContainer.InfoType infoType = GuildGradeListContainer.InfoType.None;
            if (grade_list.rank > _gameGuildResponse.grade) {
                infoType = GuildGradeListContainer.InfoType.Next;
            }
            if (grade_list.rank == _gameGuildResponse.grade) {
                infoType = GuildGradeListContainer.InfoType.Now;
            }
            if (grade_list.rank < _gameGuildResponse.grade) {
                infoType = GuildGradeListContainer.InfoType.Before;
            }

            conView.Setup(infoType, grade_list, _baseGradeData);
            this.guildContainerList.Add(conView);
        }

        // Runs once after all rows exist, so the grid lays out the full list before the scroll
        // bars are updated.
        grid.Reposition();
        scrollView.UpdateScrollbars();

        closeBtn.onClick = (GameObject self) => {
            SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
            winBase.Close();
        };

        winBase.CloseButtonDelegate = (wb) => {
        };

        StartCoroutine(UpdateVerValue(0));
    }

    private IEnumerator UpdateVerValue(float _verValue)
    {
        while(!Is_Opening) {
            yield return null;
        }

        // After the opening flag is set, one fixed update passes before the position is read.
        yield return new UnityEngine.WaitForFixedUpdate();

        // pos keeps the x and z of scrollListPos and takes _verValue, which Init passes as 0, as
        // its y. The whole vector is handed to MoveRelative, and the scroll bars are refreshed
        // afterward.
        Vector3 pos = scrollListPos.localPosition;
        pos.y = _verValue;
        scrollView.MoveRelative(pos);
        scrollView.UpdateScrollbars();
    }
}
