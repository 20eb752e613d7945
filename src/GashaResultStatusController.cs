/*
 * Fills and animates a status panel for a gacha result. InitParam writes the name and stat labels
 * and shows or hides each row's container object. PlayAnim starts the intro animation and installs
 * WaitAnimFinish as the function of m_proc. Update runs that function every frame until the
 * animation stops, then m_onFinished is invoked and the function is cleared, so the callback fires
 * once per PlayAnim. OnDestroy clears the function so nothing runs after the object is gone.
 */
using UnityEngine;

public class GashaResultStatusController : MonoBehaviour
{
    public UILabel m_txt_name_machine;
    public GameObject m_obj_name_machine;
    public UILabel m_txt_name_chara;
    public GameObject m_obj_name_chara;

    public UILabel m_txt_name_weapon;
    public GameObject m_obj_name_weapon;

    public UILabel m_txt_hp;
    public GameObject m_obj_hp;

    public UILabel m_txt_atk;
    public GameObject m_obj_atk;

    public UILabel m_txt_def;
    public GameObject m_obj_def;

    public UILabel m_txt_agi;
    public GameObject m_obj_agi;
    
    [SerializeField]
    private GameObject specificIcon  = null;

    public Animation m_anim_in;

    /// <summary>
    /// Assigned by the caller before the animation ends; it is read only when WaitAnimFinish sees
    /// the animation has stopped.
    /// </summary>
    public System.Action m_onFinished = null;

    #region Procedure

    // 前処理開始.
    protected void Start()
    {

    }

    // 前処理.
    protected void Awake()
    {

    }

    // 更新処理.
    protected void Update()
    {
        // Runs whatever stage is currently stored in m_proc.Func, so PlayAnim and WaitAnimFinish
        // steer per-frame behaviour just by assigning that field.
        this.m_proc.Execute();
    }

    // 廃棄処理.
    protected void OnDestroy()
    {
        this.m_proc.Func = null;
    }

    // 内部描画.
    private void OnGUI()
    {

    }

    #endregion

    #region Publicメソッド

    /// <summary>
    /// パラメータセットアップ.
    /// </summary>
    public void InitParam(string name_machine = "", string name_chara = "", string name_weapon = "", int hp = -1, int atk = -1, int def = -1, int agi = -1, bool spIcon = false)
    {
        this.m_txt_name_machine.text = name_machine;
        // With the default empty name the row is hidden, so calling InitParam with no arguments
        // hides every row.
        this.m_obj_name_machine.SetActive(name_machine != string.Empty);

        this.m_txt_name_chara.text = name_chara;
        this.m_obj_name_chara.SetActive(name_chara != string.Empty);

        this.m_txt_name_weapon.text = name_weapon;
        this.m_obj_name_weapon.SetActive(name_weapon != string.Empty);

        // -1 is the default; any value of 0 or more is shown, e.g. 0 displays "0", while any
        // negative value blanks the label and hides the row.
        if (hp > -1)
        {
            this.m_txt_hp.text = hp.ToString();
            this.m_obj_hp.SetActive(true);
        }
        else
        {
            this.m_txt_hp.text = string.Empty;
            this.m_obj_hp.SetActive(false);
        }

        if (atk > -1)
        {
            this.m_txt_atk.text = atk.ToString();
            this.m_obj_atk.SetActive(true);
        }
        else
        {
            this.m_txt_atk.text = string.Empty;
            this.m_obj_atk.SetActive(false);
        }


        if (def > -1)
        {
            this.m_txt_def.text = def.ToString();
            this.m_obj_def.SetActive(true);
        }
        else
        {
            this.m_txt_def.text = string.Empty;
            this.m_obj_def.SetActive(false);
        }


        if (agi > -1)
        {
            this.m_txt_agi.text = agi.ToString();
            this.m_obj_agi.SetActive(true);
        }
        else
        {
            this.m_txt_agi.text = string.Empty;
            this.m_obj_agi.SetActive(false);
        }

        // The special icon follows spIcon directly and is hidden by default.
        this.specificIcon.SetActive(spIcon);
    }

    /// <summary>
    /// 演出の開始.
    /// </summary>
    public void PlayAnim()
    {
        this.m_anim_in.Play("gasha_statusinfo");

        // From here Update polls WaitAnimFinish every frame until the animation stops.
        this.m_proc.Func = this.WaitAnimFinish;
    }

    #endregion

    #region local

    /// <summary>
    /// 案内演出待ち.
    /// </summary>
    private void WaitAnimFinish()
    {
        if (!this.m_anim_in.isPlaying)
        {
            // A null callback is allowed; the stage still ends.
            if (this.m_onFinished != null)
            {
                m_onFinished();
            }

            // Clearing the stage makes the callback fire only once per PlayAnim.
            this.m_proc.Func = null;
        }
    }

    #endregion

    #region メンバ

    // 内部情報.
    private Procedure m_proc = new Procedure();

    #endregion

}
