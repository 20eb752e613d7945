/*
 * Shows a ship and its captain as background textures beside a scrollable text box of names and
 * details. The UpdatePanelnfo overloads reduce a captain record or trader ship to an id, look up
 * its base data, start texture loads and cache four strings. The Show methods later copy those
 * cached strings into the labels and move three ObjectTransformers between default, target and
 * second target positions, while MoveDefault returns everything. Update runs m_Proc every frame.
 */
using UnityEngine;
using System.IO;

public class IconShipViewBGPanel : IconTransformBase
{
	// events
	public UIEventListener	backBtn;
	public UIEventListener	captainBtn;
	public UIEventListener	shipBtn;

	public ObjectTransformer captainTrans;
	public ObjectTransformer shipTrans;
	public ObjectTransformer txtTrans;
	public BoxCollider		scrollRange;

	[SerializeField]
	public UIScrollView txtPanel;

	public UITexture		m_tex_bg_ship;
	public UITexture		m_tex_bg_captain;
	    
	public GameObject		m_obj_ship;
	public GameObject		m_obj_captain;
	public UILabel			m_txt_name;
	public UILabel			m_txt_detail;

	public IconDetailTxtInfoController m_txt_info_ctrl;

	/// <summary>
	/// Executed once per Update and released in OnDestroy.
	/// </summary>
	protected Procedure m_Proc = new Procedure();
	
	/// <summary>
	/// Filled only by UpdatePanelnfo; the labels show them only when a ShowTxtDetail method runs,
	/// so showing before any update displays empty text.
	/// </summary>
	private string m_txt_name_ship = string.Empty;
	private string m_txt_name_captain = string.Empty;
	private string m_txt_ship = string.Empty;
	private string m_txt_captain = string.Empty;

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
	
	public void UpdatePanelnfo(SSvCaptain ship_data, bool disable_tab_btn = false)
	{
		if (ship_data == null)
			return;

		UpdatePanelnfo(ship_data.bid);

		if (disable_tab_btn)
		{
		}
	}

	public void UpdatePanelnfo(SSvTraderShip trader_ship_data)
	{
		if (trader_ship_data == null) {
			return;
		}

		// Trader ships turn off the colliders on both tab buttons so they stop receiving taps,
		// then load data by the trader ship id.
		if (captainBtn != null) {
			BoxCollider collider = captainBtn.GetComponent<BoxCollider>();
			if (collider != null) {
				collider.enabled = false;
			}
		}

		if (shipBtn != null) {
			BoxCollider collider = shipBtn.GetComponent<BoxCollider>();
			if (collider != null) {
				collider.enabled = false;
			}
		}

		UpdatePanelnfo(trader_ship_data.id);
	}

	public void UpdatePanelnfo(int ship_bid)
	{
		// Zero or negative ids are ignored, leaving the previous textures and strings in place.
		if (ship_bid <= 0)
			return;

		SSvCaptainBaseData baseData = DataContext.GetCaptainBaseData(ship_bid, false);
		
		if (baseData != null)
		{		
			// The callback runs once the texture is loaded and centers it on the parent by
			// starting its rect at minus half its size, so a 512x1024 texture spans -256 to 256
			// and -512 to 512. Only the ship texture is activated here.
			TextureLoader.SetID(m_tex_bg_ship, TextureUtil.Path.SHIP_V, baseData.id, ()=>{
				if (m_tex_bg_ship.mainTexture != null)
				{	
					m_tex_bg_ship.transform.localPosition = Vector3.zero;
					m_tex_bg_ship.SetRect(-m_tex_bg_ship.mainTexture.width / 2, -m_tex_bg_ship.mainTexture.height / 2, m_tex_bg_ship.mainTexture.width, m_tex_bg_ship.mainTexture.height);
					m_tex_bg_ship.transform.localScale = Vector3.one;
					m_tex_bg_ship.gameObject.SetActive(true);
				}
			}, false);
			TextureLoader.SetBasename(m_tex_bg_captain, TextureUtil.Path.CAPTAIN_V, baseData.img_c, ()=>{
				if (m_tex_bg_captain.mainTexture != null)
				{	
					m_tex_bg_captain.transform.localPosition = Vector3.zero;
					m_tex_bg_captain.SetRect(-m_tex_bg_captain.mainTexture.width / 2, -m_tex_bg_captain.mainTexture.height / 2, m_tex_bg_captain.mainTexture.width, m_tex_bg_captain.mainTexture.height);
					m_tex_bg_captain.transform.localScale = Vector3.one;
				}
			}, false);

			m_txt_name_ship = baseData.ship_name;
			m_txt_name_captain = baseData.cap_name;
			m_txt_ship = baseData.s_detail;
			m_txt_captain = baseData.c_detail;
		}
	}

	public void ResizeTxtDetail()
	{
		txtPanel.ResetPosition();
		// ResetPosition first returns the view to its start; scrolling is enabled only when both
		// labels together exceed the view height minus the soft clip, so 60 plus 400 against 420
		// minus 10 enables it.
		scrollRange.enabled = (m_txt_name.height + m_txt_detail.height) > (txtPanel.panel.GetViewSize().y - txtPanel.panel.clipSoftness.y);
	}

	public void ShowTxtDetail_Ship()
	{
		m_txt_name.text = m_txt_name_ship;
		m_txt_detail.text = m_txt_ship;
		ResizeTxtDetail ();
	}
	
	public void ShowTxtDetail_Captain()
	{
		m_txt_name.text = m_txt_name_captain;
		m_txt_detail.text = m_txt_captain;
		ResizeTxtDetail ();
	}

	public void ShowCaptainDetail()
	{
		// Hides the ship texture so only the captain stays visible while its text slides in.
		captainTrans.TransformToTarget_cb (false);
		m_tex_bg_ship.gameObject.SetActive (false);
		ShowTxtDetail_Captain ();
		txtTrans.TransformToTarget_cb (false);
	}

	public void ShowCaptain()
	{
		// Moves the captain to its second target and slides the text box back out.
		captainTrans.TransformToTarget2_cb (false);
		txtTrans.TransformToDefault_cb (false);
	}

	public void ShowShipDetail()
	{
		// Hides the captain texture so only the ship stays visible while its text slides in.
		m_tex_bg_captain.gameObject.SetActive (false);
		shipTrans.TransformToTarget_cb (false);
		ShowTxtDetail_Ship ();
		txtTrans.TransformToTarget_cb (false);
	}

	public void ShowShip()
	{
		shipTrans.TransformToTarget2_cb (false);
		txtTrans.TransformToDefault_cb (false);
	}

	public void MoveDefault()
	{
		// Reactivates both textures that the detail views hid before sliding all three
		// transformers back.
		m_tex_bg_ship.gameObject.SetActive (true);
		m_tex_bg_captain.gameObject.SetActive (true);
		captainTrans.TransformToDefault_cb (false);
		shipTrans.TransformToDefault_cb (false);
		txtTrans.TransformToDefault_cb (false);
	}
}
