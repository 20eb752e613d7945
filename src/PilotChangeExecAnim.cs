/*
 * Shows the pilot change cut-in, a single panel loaded from a prefab that shows the before and
 * after pilot images and plays an Animation. CreatePanel destroys any earlier panel, instantiates
 * a new one and calls SetInfo. SetInfo starts the image loads, registers the close action and sets
 * the per-frame step to WaitAnimStart. Once StartAnimPlay sets the flag, the animation and equip
 * sound start and the step moves to WaitAnimPlay, which closes the panel through EndAnim when
 * playback ends. The close action runs the caller's on_finish, opens a completion dialog and plays
 * a swipe sound.
 */
using System;
using UnityEngine;

public class PilotChangeExecAnim : SimpleOKWindow
{
    #region Define
    private const string m_PilotChangeExecAnimPath = "Assets/Design/MenuUI/Card/Prefab/PilotChange/panel_pilot_change_cutin.prefab";
    #endregion /* Define */

    #region Member
    /// <summary>
    /// This reference is set only in GetPanelInstance and cleared only in ClearPanelInstance, so at
    /// most one panel is tracked.
    /// </summary>
    static PilotChangeExecAnim m_instance = null;
    #endregion /* Member */

    #region Serialize
    [SerializeField] private Animation m_anim_play;
    [SerializeField] private UITexture m_tex_pilot_before;
    [SerializeField] private UITexture m_tex_pilot_after;
    #endregion /* Serialize */

    /// <summary>
    /// Reads the current panel without creating one, so it returns null before CreatePanel succeeds
    /// or after ClearPanelInstance.
    /// </summary>
    public static PilotChangeExecAnim PanelInstance
    {
        get { return GetPanelInstance(false); }
    }

    #region Variable
    bool m_start_play_flag = false;
    private Procedure m_proc = new Procedure();
    #endregion /* Variable */

    #region add behaviour for MonoBehaviour
    protected override void Start() { Init(); }
    protected override void Update()
    {
        if (m_proc != null)
        {
            // m_proc acts as a small state machine. SetInfo, WaitAnimStart and WaitAnimPlay each
            // assign the next step to its Func, and Update executes it every frame.
            m_proc.Execute();
        }
    }
    protected override void OnDestroy()
    {
        if (m_proc != null)
        {
            m_proc.Func = null;
        }
        StaticManager.Pop(this.gameObject); 
    }
    #endregion /* add behaviour for MonoBehaviour */

    #region static function
    /// <summary>
    /// パネル生成
    /// </summary>
    static public PilotChangeExecAnim CreatePanel(string pilot_before, string pilot_after, Action on_finish=null, bool special_skin=false)
    {
        // The existing panel is destroyed immediately first, so a second call replaces the cut-in
        // instead of stacking another on top of it.
        ClearPanelInstance();
        GetPanelInstance(true);
        if (m_instance != null)
        {
            // If the prefab cannot be loaded or lacks this component, m_instance stays null,
            // SetInfo is skipped and null is returned.
            m_instance.SetInfo(pilot_before, pilot_after, on_finish, special_skin);
        }
        return m_instance;
    }

    public static void ClearPanelInstance()
    {
        if (m_instance != null)
        {
            GameObject.DestroyImmediate(m_instance.gameObject);
            m_instance = null;
        }
    }
    #endregion /* static function */

    public void SetInfo(string pilot_before, string pilot_after, Action on_finish=null, bool special_skin=false)
    {
        if (this.m_tex_pilot_before != null)
        {
            this.m_tex_pilot_before.mainTexture = null;
            // Each texture is cleared before loading so the old image does not show while the new
            // one loads. MakePixelPerfect runs in the load callback so the widget is sized to the
            // loaded texture.
            TextureLoader.SetBasename(this.m_tex_pilot_before, TextureUtil.Path.PILOT_CUTIN_L, pilot_before,
                () => { this.m_tex_pilot_before.MakePixelPerfect(); });
        }

        if (this.m_tex_pilot_after != null)
        {
            this.m_tex_pilot_after.mainTexture = null;
            TextureLoader.SetBasename(this.m_tex_pilot_after, TextureUtil.Path.PILOT_CUTIN_L, pilot_after,
                () => { this.m_tex_pilot_after.MakePixelPerfect(); });
        }
        
        // The close action runs on_finish before the dialog opens. special_skin selects the skin
        // text keys over the pilot change ones, and both dialogs close the top dialog on OK.
        this.SetCloseMethod(() =>
        {
            if (on_finish != null)
            {
                on_finish();
            }
            
            if (special_skin)
            {
                CommonDialog.ShowOKDialog(
                    Localization.Get( "PILOT_CUSTOM_PILOT_SKIN_EXEC_FINISH_WINDOW_TITLE"), 
                    Localization.Get( "PILOT_CUSTOM_PILOT_SKIN_EXEC_FINISH_WINDOW_INFO_EQUIP_FINISHED"),
                    Localization.Get( "PILOT_CUSTOM_PILOT_SKIN_EXEC_FINISH_WINDOW_BTN_OK"),
                    null, () => { CommonDialog.ClosePeekDialog(); });
            }
            else
            {
                CommonDialog.ShowOKDialog(
                    Localization.Get( "PILOT_CHANGE_EXEC_FINISH_WINDOW_TITLE"), 
                    Localization.Get( "PILOT_CHANGE_EXEC_FINISH_WINDOW_INFO_EQUIP_FINISHED"),
                    Localization.Get( "PILOT_CHANGE_EXEC_FINISH_WINDOW_BTN_OK"),
                    null, () => { CommonDialog.ClosePeekDialog(); });
            }
            
            SeManager.PlaySE(SECommonDef.SWIPE);
        });
        
        // The first step is set last, so the sequence starts only after the images and close
        // action are in place. It then waits for StartAnimPlay.
        m_proc.Func = this.WaitAnimStart;
    }

    public void StartAnimPlay()
    {
        m_start_play_flag = true;
    }

    static private PilotChangeExecAnim GetPanelInstance(bool create_if_not_exist=false)
    {
        if (m_instance == null && create_if_not_exist) {
            // The panel is created on the dialog layer from the prefab path above. A loaded object
            // without this component is destroyed again at once.
            var obj = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_PilotChangeExecAnimPath));
            if (obj != null) {
                m_instance = obj.GetComponent<PilotChangeExecAnim>();
                if (m_instance == null) {
                    GameObject.DestroyImmediate(obj);
                }
            }
        }

        return m_instance;
    }

    private void WaitAnimStart()
    {
        // Nothing advances until StartAnimPlay has set the flag and an Animation is assigned. The
        // equip sound starts together with playback.
        if (m_start_play_flag == true)
        {
            if (m_anim_play != null)
            {
                m_anim_play.Play();
                SeManager.PlaySE(SECommonDef.PILOT_PARTS_EQUIP);
                m_proc.Func = this.WaitAnimPlay;
            }
        }
    }

    private void WaitAnimPlay()
    {
        // A missing Animation counts as finished. The step is cleared right after EndAnim so the
        // close runs once.
        if (m_anim_play == null || false == m_anim_play.isPlaying)
        {
            EndAnim();
            m_proc.Func = null;
        }
    }

    private void EndAnim()
    {
        // Removing the close button's handler before triggering the close keeps a tap from
        // starting a second close. All sounds stop before the close action plays its swipe sound.
        this.m_BtnClose.onClick = null;
        SeManager.StopAllSE();
        this.isClosePermission = true;
        this.OnClosePressed(null);
    }
}
