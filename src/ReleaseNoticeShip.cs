/*
 * Shows a release-notice window for captains and their ships. Open instantiates the panel under
 * its group, fills it, registers a close handler that clears the group, and then opens the window.
 * Init sorts the captains by id and shows the icon, ship name and captain name of the first one
 * only. A hint with the total count appears when there is more than one captain.
 */
using System;
using UnityEngine;

public class ReleaseNoticeShip : ReleaseNoticeCommon
{
    private const string Group = "release_notice_ship";
    private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection/Prefab/Window/ReleaseNotice/panel_mission_notice_ship.prefab";
    [SerializeField]
    private UILabel shipName;
    [SerializeField]
    private UILabel captainName;
    [SerializeField]
    private UITexture shipTex;
    public static void Open(SSvCaptainBaseData[] capBaseDatas)
    {
        GameObject obj = UIManager.InstantiatePanel(WinPrefabPath, Group);
        ReleaseNoticeShip notice = obj.GetComponent<ReleaseNoticeShip>();
        notice.Init(capBaseDatas);
        notice.winBase.ClosedDelegate = delegate(WindowBase winBase)
        {
            UIManager.ClearGroup(Group);
        };
        notice.winBase.Open(SECommonDef.WINDOW_OPEN, true);
    }

    private void Init(SSvCaptainBaseData[] capBaseDatas)
    {
        title.text = Localization.Get("RELEASE_NOTICE_SHIP_TITLE");
        message.text = Localization.Get("RELEASE_NOTICE_SHIP_MESSAGE");
        // For example, 3 captains set the hint formatted with 3, while a single captain leaves the
        // hint untouched.
        if (capBaseDatas.Length > 1)
        {
            hint.text = string.Format(Localization.Get("RELEASE_NOTICE_SHIP_OTHER_HINT"), capBaseDatas.Length);
        }
        // Sorts the caller's array in place in ascending id order, so index 0 below is the captain
        // with the lowest id.
        Array.Sort(capBaseDatas, delegate(SSvCaptainBaseData x, SSvCaptainBaseData y)
        {
            return (x.id >= y.id) ? 1 : -1;
        });

        // Only the first captain is displayed, so the array must hold at least one entry.
        TextureLoader.SetID(shipTex, TextureUtil.Path.CAPTAIN_ICON, capBaseDatas[0].id, null, false);
        shipName.text = capBaseDatas[0].ship_name;
        captainName.text = capBaseDatas[0].cap_name;
    }
}
