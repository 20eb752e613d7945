/*
 * Fills the left side of the reinforce-card view from the card's base data, looked up by bid. It
 * loads the background image, sizes it to its pixel dimensions centred on its parent, and writes
 * the name and detail into one label. MoveDefault and ShowReinforctDetail slide reinforctTrans
 * between its positions, and ShowReinforctDetail also plays a select sound.
 */
using UnityEngine;

public class IconReinforceCardViewBGPanel : IconTransformBase {
	public UIEventListener backBtn;
	public UIEventListener reinforceBtn;
	public ObjectTransformer reinforctTrans;

	//Windowの左側
	public UITexture m_tex_bg_reinforcecard;

	public UILabel m_txt_detail;
	public IconDetailTxtInfoController m_txt_info_ctrl;

    public void UpdatePanelnfo(SSvReinforceCard reinforcecard_data, bool disable_tab_btn = false)
    {
        if(reinforcecard_data==null){
            return;
        }

        // A bid of zero or less is not looked up, so the texture and label keep their previous
        // content.
        if(reinforcecard_data.bid<=0){
            return;
        }

        SSvReinforceCardBaseData m_bs_data= DataContext.GetReinforceCardBaseData(reinforcecard_data.bid, false);

        if(m_bs_data!=null){
            // The sizing runs in the load callback because the texture's dimensions are only known
            // once it has loaded.
            TextureLoader.SetBasename(m_tex_bg_reinforcecard, TextureUtil.Path.REINFORCE_V, m_bs_data.img,()=>{
                if(m_tex_bg_reinforcecard.mainTexture != null){
                    m_tex_bg_reinforcecard.transform.localPosition = Vector3.zero;
                    // The rect's origin is half the size, negated, which centres the image; a
                    // 400x300 texture gives a rect at (-200,-150) sized 400x300.
                    m_tex_bg_reinforcecard.SetRect(
                        -m_tex_bg_reinforcecard.mainTexture.width/2, 
                        -m_tex_bg_reinforcecard.mainTexture.height/2,
                        m_tex_bg_reinforcecard.mainTexture.width,
                        m_tex_bg_reinforcecard.mainTexture.height
                    );
                    //サイズ調整はいまは不要。
                    m_tex_bg_reinforcecard.transform.localScale = Vector3.one;
                }
            }, false);

            m_txt_detail.text=m_bs_data.name + "\n\n" + m_bs_data.detail;
            // The height grows with the character count, so 50 characters give a height of 1100.
            m_txt_detail.height=m_txt_detail.text.Length * 22;
        }

        if(disable_tab_btn){
        }
    }


    public void MoveDefault()
    {
        reinforctTrans.TransformToDefault_cb(false);
    }

    public void ShowReinforctDetail()
    {
        //change se
        SeManager.PlaySE(SECommonDef.SELECT, false);

        reinforctTrans.TransformToTarget_cb(false);
    }
}
