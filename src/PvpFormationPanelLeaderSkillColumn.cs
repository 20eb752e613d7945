/*
 * Shows the leader skill text of a PvP formation inside a frame whose sprites can be switched
 * between a red set and a blue set.
 */
using UnityEngine;

public class PvpFormationPanelLeaderSkillColumn : MonoBehaviour
{
    [SerializeField] private UILabel m_txt_leader_skill_detail = null;

    [SerializeField] private UISprite m_spr_waku_l = null;
    [SerializeField] private UISprite m_spr_waku_s = null;

    [SerializeField] private UISprite m_spr_waku_label = null;

    public enum PVP_FORMATION_LEADER_FRAME_COLOR {
        RED,
        BLUE
    }
    /// <summary>
    /// Starts as BLUE, but only SetColorMode changes the sprites. Until it is called, the sprites
    /// keep whatever the prefab set.
    /// </summary>
    private PVP_FORMATION_LEADER_FRAME_COLOR m_color_mode = PVP_FORMATION_LEADER_FRAME_COLOR.BLUE;
    public PVP_FORMATION_LEADER_FRAME_COLOR ColorMode {
        get {
            return m_color_mode;
        }
    }
    public void SetColorMode(PVP_FORMATION_LEADER_FRAME_COLOR tgt_color) {
        // Each case swaps the large frame, small plate and title sprites together. An undefined
        // enum value changes no sprite but is still recorded as the mode.
        switch (tgt_color) {
            case PVP_FORMATION_LEADER_FRAME_COLOR.RED:
                m_spr_waku_l.spriteName = m_sprname_waku_l_red;
                m_spr_waku_s.spriteName = m_sprname_waku_s_red;
                m_spr_waku_label.spriteName = m_sprname_title_red;
                break;
            case PVP_FORMATION_LEADER_FRAME_COLOR.BLUE:
                m_spr_waku_l.spriteName = m_sprname_waku_l_blue;
                m_spr_waku_s.spriteName = m_sprname_waku_s_blue;
                m_spr_waku_label.spriteName = m_sprname_title_blue;
                break;
        }
        m_color_mode = tgt_color;
    }

    public void SetLeaderSkill(int leader_skill_bid = 0) {
        // The no-skill text is written first and is replaced only when the id is positive and
        // leader skill data is found. An id of 0, a negative id or an unknown id all show the
        // no-skill text.
        m_txt_leader_skill_detail.text = Localization.Get("PVP_FORMATION_TXT_NO_LEADER_SKILL");
        if(leader_skill_bid > 0) {
            SSvSkillLeaderBaseData slbd = DataContext.GetSkillLeaderBaseData(leader_skill_bid, false);
            if (slbd != null) {
                m_txt_leader_skill_detail.text = slbd.detail;
            }
        }
    }

    /// <summary>
    /// Sets the text directly, without the data lookup.
    /// </summary>
    public void SetLeaderSkillText(string leader_skill_txt) {
        m_txt_leader_skill_detail.text = leader_skill_txt;
    }

    private const string m_sprname_waku_l_red = "pvp_setting_skill_red_base";
    private const string m_sprname_waku_l_blue = "pvp_setting_skill_blue_base";
    private const string m_sprname_waku_s_red = "pvp_setting_skill_red_plate";
    private const string m_sprname_waku_s_blue = "pvp_setting_skill_blue_plate";

    private const string m_sprname_title_red = "pvp_setting_font_skill_red";
    private const string m_sprname_title_blue = "pvp_setting_font_skill_blue";
}
