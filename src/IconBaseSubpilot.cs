/*
 * Shows a subpilot icon loaded by id, beside a part that slides open and shut when its button is
 * tapped. m_proc runs one state function each Update. After a slide starts,
 * OnUpdateGadgetTransforming waits until it stops, runs any one-shot finish callback, then chooses
 * OnUpdateGadgetOpen or OnUpdateGadgetClose from where the slide rests. Those two states wait for
 * the click flag and start the opposite slide. InitIcon must run first: it wires the button and
 * loads the texture, and the load callback sizes the icon, sets the slide target one icon width
 * right of default, and enters the waiting states.
 */
using UnityEngine;
using System.Collections.Generic;

public class IconBaseSubpilot : MonoBehaviour
{
	public UITexture m_tex_icon;
	public UIEventListener m_btn_transform;
	public ObjectTransformer m_trans;
    public UIArrowRotation m_arrow;
    public List<GameObject> m_frame = new List<GameObject>();

    private bool m_is_btn_transform_clicked = false;
    private System.Action m_on_trans_finish = null;

    /// <summary>
    /// Holds the current state function. Update executes it each frame, and a null Func leaves the
    /// icon idle.
    /// </summary>
    private Procedure m_proc = new Procedure();
    private int m_bid = -1;

    /// <summary>
    /// Set in InitIcon and cleared in OnDestroy, so the texture callback can detect a destroyed
    /// component and return early.
    /// </summary>
    private IconBaseSubpilot inst = null;
    // Use this for initialization
    protected virtual void Awake()
    {

    }

    // Use this for initialization
    protected virtual void Start()
    {

    }

    // Update is called once per frame
    protected virtual void Update()
    {
        if (null != m_proc)
        {
            m_proc.Execute();
        }
    }
    protected virtual void OnDestroy()
    {
        m_proc = null;
        inst = null;
    }

	public void InitIcon(int bid)
	{
		// Resetting first lets InitIcon be called again for another id, starting from a closed,
		// frameless icon.
		ClearIcon ();

		m_bid = bid;
        inst = this;
		
		if (null != m_btn_transform) {
			// A click only raises a flag; whichever state function runs next consumes it.
			m_btn_transform.onClick = obj_btn => {
				m_is_btn_transform_clicked = true;
			};
        }

        if (null != m_tex_icon)
        {
            m_tex_icon.mainTexture = null;
            TextureLoader.SetBasename(m_tex_icon, TextureUtil.Path.SUBPILOT_ICON, m_bid.ToString(), () =>{
                if (inst == null)
                {
                    return;
                }

                // If no texture arrived, the frame stays hidden and the state machine stays idle.
                if (null != m_tex_icon.mainTexture)
                {
                    SetFrameVisibleState(true);
                    m_tex_icon.transform.localPosition = Vector3.zero;
                    // Places the icon left of its origin and centred vertically. A 128x64 texture
                    // gives a rect at (-128, -32) of size 128x64, and the slide target becomes
                    // default x + 128.
                    m_tex_icon.SetRect(-m_tex_icon.mainTexture.width, -m_tex_icon.mainTexture.height / 2, m_tex_icon.mainTexture.width, m_tex_icon.mainTexture.height);
                    m_tex_icon.transform.localScale = Vector3.one;
                    // ターゲット位置はアイコン位置＋幅
                    SetIconTargetPos(m_tex_icon.mainTexture.width);
                    // Called once directly to leave the idle state. If the transform is at rest,
                    // it picks the Open or Close state from the current position.
                    OnUpdateGadgetTransforming();
                    if (this != null && gameObject != null)
                    {
                        gameObject.SetActive(true);
                    }
                    SubPilotOpenFrame();
                }
            }, true);
        }
    }
    public void ClearIcon()
    {
        m_bid = -1;
        m_proc.Func = null;
  
        // ClearIcon dereferences m_btn_transform and m_trans without checks, so both must be
        // assigned before InitIcon.
        m_btn_transform.onClick = null;
        // Snaps the slide shut and collapses the target onto default, so nothing can open until a
        // texture width is known.
        m_trans.SetPosToDefault_cb();
        SetIconTargetPos(0f);
        SetFrameVisibleState(false);

        if (null != m_arrow)
        {
            m_arrow.SetArrowDirection(UIArrowRotation.UIARROW_DIRECTION.RIGHT);
        }
    }

	/// <summary>
	/// SkillListの展開
	/// </summary>
	public void OpenGadget(System.Action on_finish = null)
    {
		if (null != m_trans) {
            if (null != m_arrow)
            {
                m_arrow.SetArrowDirection(UIArrowRotation.UIARROW_DIRECTION.LEFT);
            }
			m_trans.TransformToTarget_cb(false);
            m_on_trans_finish = on_finish;
			// Both Open and Close hand control to the transforming state, which drops clicks until
			// the move ends.
			m_proc.Func = OnUpdateGadgetTransforming;
		}
	}
	/// <summary>
	/// SkillListの格納
	/// </summary>
	public void CloseGadget(System.Action on_finish = null)
    {
		if (null != m_trans) {
            if (null != m_arrow)
            {
                m_arrow.SetArrowDirection(UIArrowRotation.UIARROW_DIRECTION.RIGHT);
            }
			m_trans.TransformToDefault_cb(true);
            m_on_trans_finish = on_finish;
			m_proc.Func = OnUpdateGadgetTransforming;
		}
	}

    public void SubPilotOpenFrame()
    {
        // Only a button that has an Animation component is hidden and then reshown after 0.5
        // seconds. Invoke finds SubPilotOpenFrameActive by its name, so renaming that method
        // silently breaks the delay.
        if (m_btn_transform.gameObject.HasComponent<Animation>())
        {
            m_btn_transform.gameObject.SetActive(false);
            Invoke("SubPilotOpenFrameActive", 0.5f);
        }
    }

    public void SubPilotOpenFrameActive()
    {
        if (m_btn_transform.gameObject.HasComponent<Animation>())
        {
            m_btn_transform.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// ターゲット位置更新
    /// </summary>
    private void SetIconTargetPos(float icon_width)
    {
        if (null != m_trans && null != m_trans.m_trans_default && null != m_trans.m_trans_target)
        {
            // Negative widths clamp to zero, so the target never lies left of default.
            icon_width = Mathf.Max(icon_width, 0f);
            m_trans.m_trans_target.localPosition = new Vector3(m_trans.m_trans_default.localPosition.x + icon_width, m_trans.m_trans_default.localPosition.y, m_trans.m_trans_default.localPosition.z);
        }
    }

    /// <summary>
    /// 枠の可視化状態変更
    /// </summary>
    private void SetFrameVisibleState(bool is_active)
    {
        if (null != m_frame)
        {
            foreach (var obj_frame in m_frame)
            {
                if (null != obj_frame)
                {
                    obj_frame.SetActive(is_active);
                }
            }
        }
    }
    /// <summary>
    /// 状態把握用のローカル関数
    /// ゲージの開閉処理
    /// </summary>
    private void OnUpdateGadgetClose()
    {
        //展開ボタンを押したら、ゲージを展開する
        if (m_is_btn_transform_clicked)
        {
            m_is_btn_transform_clicked = false;
            OpenGadget();
        }
    }
    private void OnUpdateGadgetOpen()
    {
        //展開ボタンを押したら、ゲージを格納する
        if (m_is_btn_transform_clicked)
        {
            m_is_btn_transform_clicked = false;
            CloseGadget();
        }
    }
    private void OnUpdateGadgetTransforming() {

        // Clicks made during a move are discarded rather than carried into the next state.
        if(m_is_btn_transform_clicked)
        {
            m_is_btn_transform_clicked = false;
        }
		
		//transformが止まるのを待っている間は、押されていても次のコールバックに引き継ぐ必要ない
		if (false == m_trans.IsTransforming ()) {
            if (null != m_on_trans_finish)
            {
                // The callback and Func are cleared before the call, so the callback runs once and
                // may start its own state, for example by calling OpenGadget. A non-null Func
                // afterwards means it did, and that choice is kept.
                System.Action on_finish = m_on_trans_finish;
                m_on_trans_finish = null;
                m_proc.Func = null;
                on_finish();
                if (null != m_proc.Func)
                {
                    return;
                }
            }
            //閉まったところを見ていて、展開ボタンが押されたら開く
			if (true == m_trans.IsInTargetPosition(false)) {
                m_proc.Func = OnUpdateGadgetOpen;
			}
			else {
				m_proc.Func = OnUpdateGadgetClose;
			}
		}
	}
}
