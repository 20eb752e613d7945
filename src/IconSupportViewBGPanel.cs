/*
 * Shows a support's background image, name and detail text, and slides the image and the text
 * block between their default and target positions so that one is shown at a time. UpdatePanelnfo
 * looks up base data by id and fills the widgets, and ResizeTxtDetail then decides whether the
 * text needs scrolling.
 */
using UnityEngine;

public class IconSupportViewBGPanel : IconTransformBase
{
	public UIEventListener backBtn;
	public UIEventListener supportBtn;
	public ObjectTransformer texTrans;
	public ObjectTransformer txtTrans;
    public BoxCollider scrollRange;

    [SerializeField]
    public UIScrollView txtPanel;

    public UITexture m_tex_bg_support;
    public UILabel m_txt_name;
    public UILabel m_txt_detail;

    public IconDetailTxtInfoController m_txt_info_ctrl;

    public void UpdatePanelnfo(SSvSupport support_data, bool disable_tab_btn = false)
    {
        if (support_data == null)
            return;

        // Null data or an id of zero or less returns early, leaving the previous content on
        // screen.
        if (0 >= support_data.bid)
            return;

        SSvSupportBaseData data = DataContext.GetSupportBaseData(support_data.bid, false);

        if( null != data)
        {
            // MakePixelPerfect runs only once the image has loaded, so the size follows the new
            // texture.
            TextureLoader.SetBasename(m_tex_bg_support, TextureUtil.Path.SUPPORT_V, data.img, () =>
            {
                m_tex_bg_support.MakePixelPerfect();
    
            }, false);

            m_txt_name.text = data.name;
            m_txt_detail.text = data.detail;


            ResizeTxtDetail();
        }
    }

	public void MoveDefault(){
		txtTrans.TransformToDefault_cb(false);
		texTrans.TransformToDefault_cb(false);
	}
	/// <summary>
	/// Showing one element always sends the other back to default first.
	/// </summary>
	public void ShowSupportDetail(){
		texTrans.TransformToDefault_cb(false);
		txtTrans.TransformToTarget_cb(false);
	}
	public void ShowSupport(){
		txtTrans.TransformToDefault_cb(false);
		texTrans.TransformToTarget_cb(false);
	}

    public void ResizeTxtDetail( )
    {
        txtPanel.ResetPosition();
        // The scroll collider is on only when name plus detail height exceeds the view height
        // minus the vertical soft clip. For example, with a 300-high view and softness 10, text up
        // to 290 fits without scrolling.
        scrollRange.enabled = m_txt_name.height + m_txt_detail.height > txtPanel.panel.GetViewSize().y - txtPanel.panel.clipSoftness.y;
    }
}
