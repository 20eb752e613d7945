/*
 * Fills the right-side detail panel for one reinforce card. It resets the labels to "-", then, for
 * a positive bid with base data, loads the rarity icon and writes the name and detail. The lock
 * button is set up only for the card's owner. Update runs m_Proc every frame.
 */
using UnityEngine;

public class IconReinforceCardViewDetailPanel : IconTransformBase
{
	public UITexture        m_tex_reinforcecard_rarity;
	public UILabel          m_txt_reinforcecard_name;
	public UILabel          m_txt_reinforcecard_detail;
	public CardLockController m_btn_lock;

    protected Procedure m_Proc      = new Procedure();

    protected virtual void Awake() { }
    protected virtual void Start() { }
    protected virtual void Update()
    {
        m_Proc.Execute();
    }
    protected virtual void OnDestroy()
    {
        m_Proc	= null;
    }

    //////////////////////////////////////////
    /// 基本情報
    //////////////////////////////////////////
    public void UpdatePanelnfo(SSvReinforceCard reinforcecard_data,bool is_card_owner, bool disable_right_panel = false){

        // The reset runs before the early returns, so missing data shows "-" instead of the
        // previous card's text.
        InitDefaultParam();

        if(reinforcecard_data==null){
            return;
        }

        if(reinforcecard_data.bid<=0){
            return;
        }

        SSvReinforceCardBaseData m_bs_data= DataContext.GetReinforceCardBaseData(reinforcecard_data.bid, false);

        if(m_bs_data!=null){

            TextureLoader.SetID(m_tex_reinforcecard_rarity,TextureUtil.Path.RARE_ICON,m_bs_data.rarity, null, false);

            m_txt_reinforcecard_name.text=m_bs_data.name;
            m_txt_reinforcecard_detail.text=m_bs_data.detail;

            // For non-owners, m_btn_lock is left as it was.
            if(is_card_owner==true){
                m_btn_lock.Init(CardLockController.LOCK_TYPE.CARD,reinforcecard_data.uid,reinforcecard_data.is_lock, null);
            }
        }

        // This is reached only when the bid is positive, so null or invalid data never hides the
        // panel.
        if(disable_right_panel){
            gameObject.SetActive(false);
        }
    }

    //////////////////////////////////////////
	/// 細かいところ
    //////////////////////////////////////////
    void InitDefaultParam()
    {
		m_txt_reinforcecard_name.text="-";
		m_txt_reinforcecard_detail.text="-";
    }

}
