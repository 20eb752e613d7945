/*
 * Shows a window for the guild's current grade when it is reached. Open instantiates the panel in
 * its own UI group and looks up that grade in both the response's grade list and the static grade
 * data. It hands both to a list container in Get mode, then opens the window and plays a sound.
 * Once the window closes, its group is cleared.
 */
using System;
using UnityEngine;

public class GuildGradeAcquiredWin : MonoBehaviour {
    private const string Group = "GuildGradeAcquiredWin";
    private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Guild/Prefabs/panel_get_guild_contents.prefab";
    
    public UIEventListener closeBtn;

    [SerializeField]
    private WindowBase winBase;
    [SerializeField]
    private UILabel labelTitle;
    [SerializeField]
    private UILabel labelInfomation;
    [SerializeField]
    private UILabel labelCloseBtn;
    [SerializeField]
    private UILabel labelMessage;
    [SerializeField]
    private GuildGradeListContainer gradeListContainer;

    private void Awake()
    {
        labelTitle.text = Localization.Get("GUILD_GRADE_ACQUIRED_WIN_TITLE");
        labelInfomation.text = Localization.Get("GUILD_GRADE_ACQUIRED_WIN_INFO");
        labelMessage.text = string.Empty;
        labelCloseBtn.text = Localization.Get("GUILD_GRADE_ACQUIRED_WIN_CLOSE_BTN");
    }

    public static void Open(GameGuildResponse _gameGuildResponse, Action<WindowBase, int> _okAction)
    {
        GuildGradeAcquiredWin win = UIManager.InstantiatePanel(WinPrefabPath, Group).GetComponent<GuildGradeAcquiredWin>();
        win.Init(_gameGuildResponse, _okAction);
        // Clearing the group after the close removes the instantiated panel, so each Open starts
        // from a fresh one.
        win.winBase.ClosedDelegate = (winBase) => {
            UIManager.ClearGroup(Group);
        };
        win.winBase.Open();

        SeManager.PlaySE(SECommonDef.CARD_OBTAIN_UR_2, false);
    }

    private void Init(GameGuildResponse _gameGuildResponse, Action<WindowBase, int> _okAction)
    {
        // Stays null when no entry's rank equals the current grade. The container's Get mode never
        // reads it.
        SSvGuildGradeList guildGradeList = null;
        foreach (var grade_list in _gameGuildResponse.grade_list) {
            if (grade_list.rank == _gameGuildResponse.grade) {
                guildGradeList = grade_list;
                break;
            }
        }

        var guild_grade_list_base = DataContext.guild_grade;
        // The container reads rank and info from this object, so the current grade must have a
        // matching rank in DataContext.guild_grade.
        SSvGuildGradeBaseData _baseGradeData = null;
        foreach (var grade_list in guild_grade_list_base) {
            if (grade_list.rank == _gameGuildResponse.grade) {
                _baseGradeData = grade_list;
                break;
            }
        }

        gradeListContainer.Setup(GuildGradeListContainer.InfoType.Get, guildGradeList, _baseGradeData);

        closeBtn.onClick = (GameObject self) => {
            SeManager.PlaySE(SECommonDef.WINDOW_CLOSE, false);
            winBase.Close();
        };

        winBase.CloseButtonDelegate = (wb) => {
        };
    }
}
