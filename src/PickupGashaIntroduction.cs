/*
 * Pickup gasha introduction dialog, kept as a single static instance. GetInstance can instantiate
 * the prefab on the Dialog layer and register it with StaticManager. StartAnim plays the title
 * animation and sets m_proc, which Update steps each frame, to wait for that animation to end. If
 * the saved skip flag is 0, it then wires the buttons and shows a two-page explanation. Otherwise
 * it finishes at once. Finishing calls the callback and destroys the object, and OnDestroy
 * unregisters it.
 */
using UnityEngine;

public class PickupGashaIntroduction : MonoBehaviour
{
    private const string m_path = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaDescription/Prefab/panel_gasha_description.prefab";

    private enum PICK_GASHA_INTRO_PAGE
    {
        PAGE_1,
        PAGE_2,
    }

    public enum PICK_GASHA_INTRO_TYPE
    {
        INIT,           // 初期指定では無し
        RARITY_UP,
        PILOT_PARTS,    // パイロットパーツガチャ
    }

    [SerializeField] public Animation m_anim_title;
    [SerializeField] public GameObject m_obj_olive;
    [SerializeField] public UIEventListener m_btn_chg_page;
    [SerializeField] public UIEventListener m_btn_checkbox;
    [SerializeField] public UIEventListener m_btn_ok;
    [SerializeField] public GameObject m_obj_checkmark;
    [SerializeField] public GameObject m_obj_pagemark_next;
    [SerializeField] public GameObject m_obj_pagemark_back;
    [SerializeField] public GameObject m_obj_cursor_banner;
    [SerializeField] public GameObject m_obj_cursor_time;
    [SerializeField] public UILabel m_txt_dialog;
    /// <summary>
    /// Page currently shown; the page button toggles it between the two pages.
    /// </summary>
    private PICK_GASHA_INTRO_PAGE m_current_page;
    private System.Action m_on_finish;
    private PICK_GASHA_INTRO_TYPE m_intro_type;


    /// <summary>
    /// The single live dialog, or null when none exists or after ClearInstance.
    /// </summary>
    public static PickupGashaIntroduction m_Instance = null;
    /// <summary>
    /// Saved value 1 means the player ticked the skip box, and later runs skip the explanation.
    /// </summary>
    private static readonly string keyPickupGashaIntroSkipFlag = "pickup_gasha_intro_skip";

    public static int BattleResultResGGID = 0;
    public static int BattleResultIsPilotNewFirstClear = 0;

    private Procedure m_proc = new Procedure();

    /// <summary>
    /// Returns the existing instance. It creates one only when asked and none exists. If the prefab
    /// lacks this component, the new object is destroyed and null is returned.
    /// </summary>
    public static PickupGashaIntroduction GetInstance(bool create_if_not_exist = false)
    {
        if (create_if_not_exist && m_Instance == null)
        {
            GameObject item = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_path));
            if (item != null)
            {
                StaticManager.Push(item);
                m_Instance = item.GetComponent<PickupGashaIntroduction>();
                if (m_Instance == null)
                {
                    DestroyImmediate(item);
                }
            }
        }
        return m_Instance;
    }

    /// <summary>
    /// Destroys the dialog at once, which runs OnDestroy and pops it from StaticManager.
    /// </summary>
    public static void ClearInstance()
    {
        if (m_Instance != null)
        {
            DestroyImmediate(m_Instance.gameObject);
        }
        m_Instance = null;
    }

    void Start()
    {
    }

    void Update()
    {
        if (m_proc != null)
        {
            m_proc.Execute();
        }
    }

    /// <summary>
    /// Clearing Func stops any pending step from running on a destroyed object.
    /// </summary>
    void OnDestroy()
    {
        if (m_proc != null)
        {
            m_proc.Func = null;
        }
        StaticManager.Pop(gameObject);
    }

    /// <summary>
    /// Must be called to start the dialog; buttons stay unwired until the title animation ends.
    /// </summary>
    public void StartAnim(PICK_GASHA_INTRO_TYPE intro_type, System.Action on_finish)
    {
        m_intro_type = intro_type;
        m_on_finish = on_finish;
        m_anim_title.Play();
        SeManager.PlaySE(SECommonDef.GET_FULL_REMODELING_BONUS, false);
        m_proc.Func = WaitTitleAnimEnd;
    }

    public void OnClickOlive(GameObject btn)
    {
        switch( m_current_page )
        {
            case PICK_GASHA_INTRO_PAGE.PAGE_1:
                ShowDialogPage( PICK_GASHA_INTRO_PAGE.PAGE_2 );
                SeManager.PlaySE(SECommonDef.BUTTON_TAP, false);
                break;

            case PICK_GASHA_INTRO_PAGE.PAGE_2:
                ShowDialogPage( PICK_GASHA_INTRO_PAGE.PAGE_1 );
                SeManager.PlaySE(SECommonDef.BUTTON_TAP, false);
                break;
        }
    }

    /// <summary>
    /// The tick is saved immediately, so it affects the next StartAnim and not the current dialog.
    /// </summary>
    public void OnClickCheckBox(GameObject btn)
    {
        m_obj_checkmark.SetActive( !m_obj_checkmark.activeSelf );
        SeManager.PlaySE(SECommonDef.SELECT, false);
        SystemFunction.SaveInt(keyPickupGashaIntroSkipFlag, (m_obj_checkmark.activeSelf) ? 1 : 0);
    }

    private void ShowDialogPage(PICK_GASHA_INTRO_PAGE tgt_page)
    {
        string msg_page1 = string.Empty;
        string msg_page2 = string.Empty;

        // INIT matches no case, so both page texts stay empty.
        switch( m_intro_type )
        {
            case PICK_GASHA_INTRO_TYPE.RARITY_UP:
                msg_page1 = Localization.Get("PICKUP_GASHA_INTRODUCTION_TXT_RARITY_UP_DIALOG_PAGE_1" );
                msg_page2 =  Localization.Get("PICKUP_GASHA_INTRODUCTION_TXT_RARITY_UP_DIALOG_PAGE_2" );
                break;

            case PICK_GASHA_INTRO_TYPE.PILOT_PARTS:
                msg_page1 = Localization.Get("PICKUP_GASHA_INTRODUCTION_TXT_PILOT_PARTS_DIALOG_PAGE_1" );
                msg_page2 =  Localization.Get("PICKUP_GASHA_INTRODUCTION_TXT_PILOT_PARTS_DIALOG_PAGE_2" );
                break;

        }


        switch( tgt_page )
        {
            case PICK_GASHA_INTRO_PAGE.PAGE_1:
                m_txt_dialog.text = msg_page1;
                m_current_page    = PICK_GASHA_INTRO_PAGE.PAGE_1;
                break;

            case PICK_GASHA_INTRO_PAGE.PAGE_2:
                m_txt_dialog.text = msg_page2;
                m_current_page    = PICK_GASHA_INTRO_PAGE.PAGE_2;
                break;
        }


        // Page 1 shows the banner cursor and the next mark; page 2 shows the time cursor and the
        // back mark.
        m_obj_cursor_banner.SetActive(tgt_page == PICK_GASHA_INTRO_PAGE.PAGE_1);
        m_obj_cursor_time.SetActive(tgt_page == PICK_GASHA_INTRO_PAGE.PAGE_2);

        m_obj_pagemark_next.SetActive(tgt_page != PICK_GASHA_INTRO_PAGE.PAGE_2);
        m_obj_pagemark_back.SetActive(tgt_page == PICK_GASHA_INTRO_PAGE.PAGE_2);
    }

    /// <summary>
    /// The callback runs before the object is destroyed.
    /// </summary>
    public void OnClickEnd(GameObject btn)
    {
        if (m_on_finish != null)
        {
            m_on_finish();
        }

        SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
        ClearInstance();
    }

    /// <summary>
    /// Runs once after the title animation stops, then clears Func.
    /// </summary>
    private void WaitTitleAnimEnd()
    {
        if( m_anim_title.isPlaying == false )
        {
            if (SystemFunction.LoadInt(keyPickupGashaIntroSkipFlag, 0) == 0) {

                m_btn_chg_page.onClick = OnClickOlive;
                m_btn_checkbox.onClick = OnClickCheckBox;
                m_btn_ok.onClick = OnClickEnd;

                ShowDialogPage(PICK_GASHA_INTRO_PAGE.PAGE_1);
                m_obj_olive.SetActive(true);
            }
            else
            {
                // Skipping still plays the OK sound, runs the callback and destroys the dialog.
                OnClickEnd(null);
            }

            m_proc.Func = null;
        }    
    }
}
