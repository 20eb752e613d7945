/*
 * Shows a pilot chip's illustration, name and detail text, and moves the picture and text parts
 * between their default and target positions through two ObjectTransformers. UpdatePanelnfo loads
 * the illustration, using the skin image id in place of the base image when one is returned, fills
 * the labels, then measures the text to turn the scroll collider on or off.
 */
using UnityEngine;
using System.Collections.Generic;

public class IconPilotElementViewBGPanel : IconTransformBase
{
	public UIEventListener backBtn;
	public UIEventListener pilot_elementBtn;
	public ObjectTransformer texTrans;
	public ObjectTransformer txtTrans;

	//___SubPanel
	public BoxCollider scrollRange;
	[SerializeField] public UIScrollView txtPanel;


	public UITexture m_tex_bg_pilot_element;
	public UILabel m_txt_name;
	public UILabel m_txt_detail;
    public IconDetailTxtInfoController m_txt_info_ctrl;

	void Start()
	{}

	void OnDestroy()
	{}

	/// <summary>
	/// PilotChip情報の読み込み
	/// </summary>
	/// <param name="pilot_element_data">Pilot element data.</param>
	/// <param name="disable_tab_btn">Disable tab button.</param>
	public void UpdatePanelnfo( SSvInventoryPilotChip pilot_element_data, bool disable_tab_btn = false )
	{
		if( pilot_element_data == null )
		{
			return;
		}

		// Ids of 0 or below have no base data to look up, so the panel keeps what it already
		// shows.
		if( pilot_element_data.b_id <= 0 )
		{
			return;
		}

		SSvPilotChipBaseData baseData = DataContext.GetPilotChipBaseData( pilot_element_data.b_id );

		if( baseData != null )
		{
			string illust_image_name = baseData.image;
			string costume_illust_id = PilotChangePilotCustomModelData.IsHaveGetPilotMImageSkin(pilot_element_data);

			if( !string.IsNullOrEmpty(costume_illust_id) )
			{
				illust_image_name = costume_illust_id;
			}

			TextureLoader.SetBasename(m_tex_bg_pilot_element,
				TextureUtil.Path.PILOT_M, illust_image_name,
				() =>
				{
					m_tex_bg_pilot_element.MakePixelPerfect();
				});

			m_txt_name.text   = baseData.pilot_chip_name;
			m_txt_detail.text = baseData.detail;

			// Must come after the labels are filled, because it reads their heights.
			ResizeTxtDetail();
		}

		if( disable_tab_btn )
		{
		}
	}



	public void MoveDefault()
	{
		txtTrans.TransformToDefault_cb(false);
		texTrans.TransformToDefault_cb(false);
	}

	/// <summary>
	/// Each Show call moves one part to its target and returns the other to its default.
	/// </summary>
	public void ShowPilotElementDetail()
	{
		texTrans.TransformToDefault_cb(false);
		txtTrans.TransformToTarget_cb(false);
	}

	public void ShowPilotElement()
	{
		txtTrans.TransformToDefault_cb(false);
		texTrans.TransformToTarget_cb(false);
	}

	public void ResizeTxtDetail()
	{
        txtPanel.ResetPosition();
        // With name 40 and detail 300 (340) against a view of 320 minus softness 10 (310), the
        // collider is enabled; at a total of 250 it is disabled.
        scrollRange.enabled = m_txt_name.height + m_txt_detail.height > txtPanel.panel.GetViewSize().y - txtPanel.panel.clipSoftness.y;
	}
}
