/*
 * Renders one row of the trader ship list and forwards its trade button to a requester. Init fills
 * level, ship and captain names, captain icon, four material costs with red marking for those
 * above the user's holdings, and the new and shortage icons. A click passes the row's memo value
 * and ship id.
 */
using UnityEngine;
using System;

public class TraderShipItem : MonoBehaviour
{
	public UIEventListener m_btnTrade;

    public UILabel m_txt_Lv;
    public UILabel m_txt_Ship;
    public UILabel m_txt_Captain;
    public UILabel m_txt_RequireMat1;
    public UILabel m_txt_RequireMat2;
    public UILabel m_txt_RequireMat3;
    public UILabel m_txt_RequireMat4;
    public UITexture m_icon;
    public GameObject m_icon_new;
    public GameObject m_icon_shortage;

    private Action<int, int> m_requester;
    private int m_bid = -1;

    protected void Start()
    {
		m_btnTrade.onClick = (GameObject go) => { this.OnBtnClick(); };
    }

    private void Awake()
    {
    }
    
    private void Update()
    {
    }

    private void OnDestroy()
    {
    }
    
    // --------------------------------------
	// いろいろ
	// --------------------------------------
    public void Init(TraderShipItemData item_data, Action<int, int> requester)
    {
        // Level 0 is shown as Lv. 1 with a space; other levels print directly, e.g. 5 gives Lv.5.
        if (item_data.shipInfo.lv == 0) {
            this.m_txt_Lv.text = "Lv. 1";
        }
        else {
            this.m_txt_Lv.text = "Lv." + item_data.shipInfo.lv.ToString();
        }
        // Unlike the parts row, the requester and id are stored only when captain base data
        // exists, so a row without data cannot be traded.
        if (item_data.shipInfo.id > 0) {
            SSvCaptainBaseData data = DataContext.GetCaptainBaseData(item_data.shipInfo.id);
            if (data != null) {
                this.m_requester = requester;
                this.m_bid = item_data.shipInfo.id;
                this.m_txt_Ship.text = data.ship_name;
                this.m_txt_Captain.text = data.cap_name;
                TextureLoader.SetID(this.m_icon, TextureUtil.Path.CAPTAIN_ICON, item_data.shipInfo.id, null);
            }
        }

        this.m_icon_new.SetActive(item_data.isDispNew);

        // A cost counts as a shortage only when it exceeds the held amount; e.g. mb 200 against
        // MaterialBeta 150 turns that label red and shows the shortage icon.
        bool is_shortage = false;
        this.m_txt_RequireMat1.text = item_data.shipInfo.ma.ToString();
        if (item_data.shipInfo.ma > UserInfo.Inst.MaterialAlpha) {
            is_shortage = true;
            this.m_txt_RequireMat1.text = "[FF0000]" + this.m_txt_RequireMat1.text + "[-]";
        }
        this.m_txt_RequireMat2.text = item_data.shipInfo.mb.ToString();
        if (item_data.shipInfo.mb > UserInfo.Inst.MaterialBeta) {
            is_shortage = true;
            this.m_txt_RequireMat2.text = "[FF0000]" + this.m_txt_RequireMat2.text + "[-]";
        }
        this.m_txt_RequireMat3.text = item_data.shipInfo.mc.ToString();
        if (item_data.shipInfo.mc > UserInfo.Inst.MaterialGamma) {
            is_shortage = true;
            this.m_txt_RequireMat3.text = "[FF0000]" + this.m_txt_RequireMat3.text + "[-]";
        }
        this.m_txt_RequireMat4.text = item_data.shipInfo.md.ToString();
        if (item_data.shipInfo.md > UserInfo.Inst.MaterialDelta) {
            is_shortage = true;
            this.m_txt_RequireMat4.text = "[FF0000]" + this.m_txt_RequireMat4.text + "[-]";
        }
        this.m_icon_shortage.SetActive(is_shortage);
    }

	private void OnBtnClick()
	{
        // Guards rows Init never linked: m_bid then stays -1 and the requester null.
        if (this.m_bid > 0 && m_requester != null)
        {
            this.m_requester(
                    ObjectParameterMemorizer.GetMemo(this.gameObject),
                    this.m_bid
		            );
        }
	}

    private void SetBtnEnable(bool is_enable)
    {
        BoxCollider collider = this.m_btnTrade.GetComponent<BoxCollider>();
        if (collider != null) {
            collider.enabled = is_enable;
        }
        UIButton button = this.m_btnTrade.GetComponent<UIButton>();
        if (button != null) {
            button.state = is_enable ?  UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
        }
    }

}
