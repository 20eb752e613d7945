/*
 * Fills one row of the pilot chip list with a chip's icon and name, looking the chip up by id in
 * DataContext. It also swaps the row's background sprite to show focus. An id of 0 or less, or one
 * with no data, leaves the row blank through ClearInfo.
 */
using UnityEngine;

/// <summary>
/// PilotChangeElementItem.
/// </summary>
public class PilotChangeElementItem : MonoBehaviour
{
    #region Serialize
    [SerializeField] public UITexture m_pilot_icon;

    [SerializeField] public UILabel m_robot_name;
    [SerializeField] public UILabel m_pilot_name;
    [SerializeField] public GameObject m_lock_mark;

    [SerializeField] public UISprite m_container_bg;

    [SerializeField] public string m_sprname_container_off;
    [SerializeField] public string m_sprname_container_on;
    #endregion /* Serialize */

    public void InitInfo(int id)
    {
        if (id > 0)
        {
            var p_chip = DataContext.GetPilotChipBaseData(id);
            
            if (p_chip != null)
            {
                // The icon is loaded by the record's pilot_chip_id rather than by the id argument,
                // and the robot name is always left empty.
                TextureLoader.SetID(m_pilot_icon, TextureUtil.Path.PILOT_ELEMENT_ICON, p_chip.pilot_chip_id);
                
                m_robot_name.text = string.Empty;
                m_pilot_name.text = p_chip.pilot_chip_name;
                
                // The lock mark is hidden here and in ClearInfo, so rows filled by this class
                // never show it.
                m_lock_mark.SetActive(false);
            }
            else
            {
                ClearInfo();
            }
        }
        else
        {
            ClearInfo();
        }
    }

    public void SetFocusLight(bool is_light)
    {
        // Only the sprite name changes; both names come from the serialized fields.
        this.m_container_bg.spriteName = is_light ? m_sprname_container_on : m_sprname_container_off;
    }

    private void ClearInfo()
    {
        m_pilot_icon.mainTexture = null;
        
        m_robot_name.text = string.Empty;
        m_pilot_name.text = string.Empty;

        m_lock_mark.SetActive(false);
    }
}
