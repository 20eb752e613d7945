/*
 * Shows a release-notice window for one pilot chip, chosen by its id, together with that chip's
 * leader skill. Open instantiates the panel under its group, fills it, registers a close handler
 * that clears the group, and then opens the window. Init always sets the three text labels. It
 * creates the chip icon only when the chip's base data is found, and fills the skill icon and
 * detail only when the leader skill data is also found.
 */
using UnityEngine;

public class ReleaseNoticePilotChip : ReleaseNoticeCommon
{
    private const string Group = "release_notice_pilotChip";
    private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/Map/MissionSelection/Prefab/Window/ReleaseNotice/panel_mission_notice_pilot.prefab";
    [SerializeField]
    private GameObject pilotChipPrefab;
    [SerializeField]
    private Transform iconLocator;
    [SerializeField]
    private UITexture iconLeaderSkill;
    [SerializeField]
    private UILabel txtLeaderSkillTitle;
    [SerializeField]
    private UILabel txtLeaderSkillDetail;
    public static void Open(int pilotChipBid)
    {
        GameObject obj = UIManager.InstantiatePanel(WinPrefabPath, Group);
        ReleaseNoticePilotChip notice = obj.GetComponent<ReleaseNoticePilotChip>();
        notice.Init(pilotChipBid);
        notice.winBase.ClosedDelegate = delegate(WindowBase winBase)
        {
            UIManager.ClearGroup(Group);
        };
        notice.winBase.Open(SECommonDef.WINDOW_OPEN, true);
    }

    private void Init(int pilotChipBid)
    {
        title.text = Localization.Get("RELEASE_NOTICE_PILOT_CHIP_TITLE");
        message.text = Localization.Get("RELEASE_NOTICE_PILOT_CHIP_MESSAGE");
        txtLeaderSkillTitle.text = Localization.Get("PILOT_CHANGE_LEADER_SKILL");

        // If no base data exists for pilotChipBid, no icon is created and the window shows only
        // the title, message and leader-skill heading.
        SSvPilotChipBaseData psData = DataContext.GetPilotChipBaseData(pilotChipBid, true);
        if (psData != null)
        {
            GameObject back = SystemFunction.InstantiateRefTransform(pilotChipPrefab, iconLocator, null);
            PilotChipContainerView containerView = back.GetComponent<PilotChipContainerView>();
            if (containerView != null)
            {
                containerView.SetData(pilotChipBid, 0, 0, PilotChipContainerView.PilotChipIconStatus.NONE, true, true, false, null);
                //リーダースキル
                SSvSkillLeaderBaseData lsData = DataContext.GetSkillLeaderBaseData(psData.l_skill_id, true);
                if (lsData != null)
                {
                    TextureLoader.SetBasename(iconLeaderSkill, TextureUtil.Path.ABILITY_ICON, lsData.icon_image, null, false);
                    txtLeaderSkillDetail.text = lsData.detail;
                }
            }
        }
    }
}
