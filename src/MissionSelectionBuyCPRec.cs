/*
 * Shows a yes/no dialog built from a fixed mission-selection prefab, with no title, the given
 * message and two localized captions. The right caption is paired with buyAction and the left
 * caption with cancleAction.
 */
using UnityEngine;

public class MissionSelectionBuyCPRec : CommonDialog
{
    public const string MissionBuyCpRecPrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection/Prefab/panel_mission_item_pop02.prefab";

    public static void BuyCpRecWin(string message, System.Action buyAction = null, System.Action cancleAction = null)
    {
        var panelPath = MissionBuyCpRecPrefabPath;
        // The cast gives the null a type, so var can infer string for the title argument.
        var title = (string)null;
        var msg = message;
        var leftCaption = Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_NO");
        var rightCaption = Localization.Get("QUEST_SELECT_LACK_CP_BUY_REC_BUTTON_OK");
        
        ShowOKDialogBase(panelPath, title, msg, null, null, rightCaption, buyAction, leftCaption, cancleAction);
    }
}
