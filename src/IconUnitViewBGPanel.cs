using System;
using UnityEngine;

/// <summary>
/// Unit card detail, background: the pilot's figure and the robot's picture, their name and
/// detail text window, and the buttons that switch between them. Built like the ship's
/// (IconShipViewBGPanel), with the pilot in the captain's place and the robot in the ship's.
/// </summary>
public partial class IconUnitViewBGPanel : IconTransformBase
{
	// events
	public UIEventListener	backBtn;
	public UIEventListener	pilotBtn;
	public UIEventListener	fullPilotBtn;
	public UIEventListener	robotBtn;

	public ObjectTransformer pilotTrans;
	public ObjectTransformer robotTrans;
	public ObjectTransformer txtTrans;
	public BoxCollider		scrollRange;

	[SerializeField]
	public UIScrollView txtPanel;

	public UITexture		TexPilot;
	public UITexture		TexRobot;
	public UITexture		TexLive2D;

	public UILabel			m_txt_name;
	public UILabel			m_txt_detail;

	public IconDetailTxtInfoController m_txt_info_ctrl;

	protected Procedure m_Proc = new Procedure();

	private string m_txt_name_pilot = string.Empty;
	private string m_txt_name_robot = string.Empty;
	private string m_txt_pilot = string.Empty;
	private string m_txt_robot = string.Empty;
	private string m_live2d_name = string.Empty;

	protected virtual void Awake()
	{
	}

	protected virtual void Start()
	{
	}

	protected virtual void Update()
	{
		m_Proc.Execute();
	}

	protected virtual void OnDestroy()
	{
		m_Proc = null;
	}

	/// <summary>
	/// Loads the pilot's figure (the pilot chip's skin when one is fitted) and keeps the names and
	/// detail texts of the pilot and the robot for the text window.
	/// </summary>
	public void UpdatePanelnfo(SSvUnit unit_data, bool disable_tab_btn = false)
	{
		// A null unit or an id of 0 or lower leaves the previous figure and texts in place.
		if (unit_data == null || unit_data.bid <= 0)
		{
			return;
		}

		SSvUnitBaseData baseData = DataContext.GetUnitBaseData(unit_data.bid, false);
		if (baseData == null)
		{
			return;
		}

		TextureLoader.SetBasename(TexPilot, TextureUtil.Path.PILOT_V, PilotChangePilotCustomModelData.GetPilotMImageForSkin(unit_data), ()=>{
			if (TexPilot.mainTexture != null)
			{
				TexPilot.transform.localPosition = Vector3.zero;
				TexPilot.SetRect(-TexPilot.mainTexture.width / 2, -TexPilot.mainTexture.height / 2, TexPilot.mainTexture.width, TexPilot.mainTexture.height);
				TexPilot.transform.localScale = Vector3.one;
			}
		}, false);

		m_txt_name_pilot = baseData.p_name;
		m_txt_name_robot = baseData.m_name;
		m_txt_pilot = baseData.detail_p;
		m_txt_robot = baseData.detail_m;
		m_live2d_name = baseData.live2d;

		// The tab buttons stay as they are when disable_tab_btn is set, as for the ship.
		if (disable_tab_btn)
		{
		}
	}

	public void ResizeTxtDetail()
	{
		// Back to the top before measuring, so new text does not start part-scrolled.
		txtPanel.ResetPosition();
		scrollRange.enabled = (m_txt_name.height + m_txt_detail.height) > (txtPanel.panel.GetViewSize().y - txtPanel.panel.clipSoftness.y);
	}

	public void ShowTxtDetail_Pilot()
	{
		m_txt_name.text = m_txt_name_pilot;
		m_txt_detail.text = m_txt_pilot;
		ResizeTxtDetail();
	}

	public void ShowTxtDetail_Robot()
	{
		m_txt_name.text = m_txt_name_robot;
		m_txt_detail.text = m_txt_robot;
		ResizeTxtDetail();
	}

	/// <summary>
	/// The pilot beside its detail text; the robot is hidden.
	/// </summary>
	public void ShowPilotDetail()
	{
		pilotTrans.TransformToTarget_cb(false);
		TexRobot.gameObject.SetActive(false);
		ShowTxtDetail_Pilot();
		txtTrans.TransformToTarget_cb(false);
	}

	/// <summary>
	/// The pilot alone in the centre, without text.
	/// </summary>
	public void ShowPilot()
	{
		pilotTrans.TransformToTarget2_cb(false);
		txtTrans.TransformToDefault_cb(false);
	}

	/// <summary>
	/// The pilot figure of a unit with a sub pilot, centred without text and without the robot.
	/// </summary>
	public void ShowSubPilot()
	{
		TexRobot.gameObject.SetActive(false);
		pilotTrans.TransformToTarget2_cb(false);
		txtTrans.TransformToDefault_cb(false);
	}

	/// <summary>
	/// The robot beside its detail text; the pilot is hidden.
	/// </summary>
	public void ShowRobotDetail()
	{
		TexPilot.gameObject.SetActive(false);
		robotTrans.TransformToTarget_cb(false);
		ShowTxtDetail_Robot();
		txtTrans.TransformToTarget_cb(false);
	}

	/// <summary>
	/// The robot alone in the centre, without text.
	/// </summary>
	public void ShowRobot()
	{
		robotTrans.TransformToTarget2_cb(false);
		txtTrans.TransformToDefault_cb(false);
	}

	/// <summary>
	/// Plays the pilot's Live2D figure on TexLive2D in place of the still one; on_close runs when
	/// it ends, or at once when the unit has no Live2D or it cannot be shown.
	/// </summary>
	public void ShowLive2D(Action on_close)
	{
		Action close = () => {
			if (TexLive2D != null)
			{
				TexLive2D.gameObject.SetActive(false);
			}
			if (TexPilot != null)
			{
				TexPilot.gameObject.SetActive(true);
			}
			if (on_close != null)
			{
				on_close();
			}
		};

		if (string.IsNullOrEmpty(m_live2d_name) || TexLive2D == null)
		{
			close();
			return;
		}
		if (CreateLive2DTexture.Inst == null)
		{
			new CreateLive2DTexture();
		}
		if (CreateLive2DTexture.Inst == null)
		{
			close();
			return;
		}
		CreateLive2DTexture.Inst.SetRenderTex(TexLive2D, m_live2d_name, () => {
			TexPilot.gameObject.SetActive(false);
			TexLive2D.gameObject.SetActive(true);
		}, close, null);
	}

	/// <summary>
	/// Everything back to its place: pilot and robot shown, text window out; animated unless
	/// is_anim is false, then snapped.
	/// </summary>
	public void MoveDefault(bool is_anim = true)
	{
		TexPilot.gameObject.SetActive(true);
		TexRobot.gameObject.SetActive(true);
		if (is_anim)
		{
			pilotTrans.TransformToDefault_cb(false);
			robotTrans.TransformToDefault_cb(false);
			txtTrans.TransformToDefault_cb(false);
		}
		else
		{
			pilotTrans.SetPosToDefault_cb();
			robotTrans.SetPosToDefault_cb();
			txtTrans.SetPosToDefault_cb();
		}
	}

	/// <summary>
	/// After the unit's data is loaded again: everything snapped back to its place.
	/// </summary>
	public void SetReload()
	{
		MoveDefault(false);
	}
}
