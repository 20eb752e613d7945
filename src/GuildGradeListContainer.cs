/*
 * Fills one row of a guild grade list: icon, grade number, a progress or acquired line, reward
 * text and one of two highlight frames. The InfoType given to Setup decides both which text line
 * appears and which frame is shown.
 */
using UnityEngine;

public class GuildGradeListContainer : MonoBehaviour {
    public enum InfoType
    {
        None        = 0,
        Next        = 1,
        Now         = 2,
        Before      = 3,
        Get         = 4,
        Max         = 5,
    }

    [SerializeField]
    private GuildGradeIcon guildGradeIcon;
    [SerializeField]
    private UILabel labelGrade;
    [SerializeField]
    private UILabel labelNextInfo;
    [SerializeField]
    private UILabel labelReward;

    [SerializeField]
    private Transform cursorFrameRoot;
    [SerializeField]
    private Transform blankFrameRoot;

    private InfoType infoType;
    private SSvGuildGradeList gradeListInfo;
    private SSvGuildGradeBaseData gradeBaseData;

    private void Awake()
    {
    }

    public void Setup(InfoType _infoType, SSvGuildGradeList _gradeListInfo, SSvGuildGradeBaseData _gradeBaseData)
    {
        infoType = _infoType;
        gradeListInfo = _gradeListInfo;
        gradeBaseData = _gradeBaseData;

        // The icon, grade number and reward all come from the static base data, so it must not be
        // null.
        guildGradeIcon.Init(gradeBaseData.rank);
        labelGrade.text = gradeBaseData.rank.ToString();
        // Get always shows the acquired-now text and does not touch gradeListInfo. Otherwise, an
        // open_point above 0, e.g. 300, is formatted into the next-grade text, and 0 or less shows
        // the acquired text.
        if(infoType == InfoType.Get) {
            labelNextInfo.text = Localization.Get("GUILD_REQUEST_LIST_ACQUIRED_NOW");
        } else {
            if (gradeListInfo.open_point > 0) {
                labelNextInfo.text = string.Format(Localization.Get("GUILD_REQUEST_LIST_NEXT_INFO"), gradeListInfo.open_point);
            } else {
                labelNextInfo.text = Localization.Get("GUILD_REQUEST_LIST_ACQUIRED");
            }
        }
        labelReward.text = gradeBaseData.info;

        bool activeCursorFrame = false;
        bool activeBlankFrame = false;
        // Next shows the blank frame, while Now and Get show the cursor frame. None, Before and
        // Max leave both frames hidden.
        switch (infoType) {
        case InfoType.None:
            break;
        case InfoType.Next:
            activeBlankFrame = true;
            break;
        case InfoType.Now:
            activeCursorFrame = true;
            break;
        case InfoType.Before:
            break;
        case InfoType.Get:
            activeCursorFrame = true;
            break;
        }


        cursorFrameRoot.gameObject.SetActive(activeCursorFrame);
        blankFrameRoot.gameObject.SetActive(activeBlankFrame);
    }
}
