/*
 * Shows a release-notice window with a gacha banner. Open instantiates the panel prefab under its
 * UI group, fills the title, message and banner, registers a close handler that clears the whole
 * group, and only then opens the window.
 */
using UnityEngine;

public class ReleaseNoticeGasha : ReleaseNoticeCommon
{
    private const string Group = "release_notice_gasha";
    private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection/Prefab/Window/ReleaseNotice/panel_mission_notice_base.prefab";
    [SerializeField]
    private UITexture bannerTex;
    public static void Open(SSvSakabaBaseData[] sakabaBaseDatas)
    {
        GameObject obj = UIManager.InstantiatePanel(WinPrefabPath, Group);
        ReleaseNoticeGasha gasha = obj.GetComponent<ReleaseNoticeGasha>();
        gasha.Init(sakabaBaseDatas);
        gasha.winBase.ClosedDelegate = delegate(WindowBase winBase)
        {
            UIManager.ClearGroup(Group);
        };
        gasha.winBase.Open(SECommonDef.WINDOW_OPEN, true);
    }

    private void Init(SSvSakabaBaseData[] sakabaBaseDatas)
    {
        title.text = Localization.Get("RELEASE_NOTICE_GASHA_TITLE");
        message.text = Localization.Get("RELEASE_NOTICE_GASHA_MESSAGE");

        // The banner comes only from the first element's gacha1, so the array needs at least one
        // entry and every later entry is ignored.
        TextureLoader.SetID(bannerTex, TextureUtil.Path.GASHA_BANNER, sakabaBaseDatas[0].gacha1, null, false);
    }
}
