/*
 * Renders one row of the trader parts list and forwards its trade button to a requester. Init
 * shows the owned count, parts picture and four material costs, in red where they exceed the
 * user's holdings, plus the new and shortage icons. The click handler passes the row's memo value
 * and parts id to the requester.
 */
using UnityEngine;
using System;

public class TraderPartsItem : MonoBehaviour 
{
	public UIEventListener m_btnTrade;

    public UILabel m_txt_OwnedNum;
    public EquipPartsContainerView m_parts_detail_draw;
    public UILabel m_txt_RequireMat1;
    public UILabel m_txt_RequireMat2;
    public UILabel m_txt_RequireMat3;
    public UILabel m_txt_RequireMat4;
    public GameObject m_icon_new;
    public GameObject m_icon_shortage;

    private Action<int, int> m_requester;
    /// <summary>
    /// -1 until Init sees a positive parts id; OnBtnClick ignores clicks while it is not positive.
    /// </summary>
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
    public void Init(TraderPartsItemData item_data, Action<int, int> requester)
    {
        this.m_txt_OwnedNum.text = item_data.partsInfo.num.ToString();
        // The requester and id are stored even when no base data exists, since only the picture
        // needs it; for a non-positive id earlier values stay.
        if (item_data.partsInfo.id > 0) {
            this.m_requester = requester;
            this.m_bid = item_data.partsInfo.id;
            SSvPartsBaseData data = DataContext.GetPowerUpBaseData(item_data.partsInfo.id);
            if (data != null) {
                this.m_parts_detail_draw.SetData (data);
            }
        }

        this.m_icon_new.SetActive(item_data.isDispNew);

        // Strict greater-than rule: a cost equal to the held amount is not a shortage, e.g. mc 100
        // against MaterialGamma 100 stays plain.
        bool is_shortage = false;
        this.m_txt_RequireMat1.text = item_data.partsInfo.ma.ToString();
        if (item_data.partsInfo.ma > UserInfo.Inst.MaterialAlpha) {
            is_shortage = true;
            this.m_txt_RequireMat1.text = "[FF0000]" + this.m_txt_RequireMat1.text + "[-]";
        }
        this.m_txt_RequireMat2.text = item_data.partsInfo.mb.ToString();
        if (item_data.partsInfo.mb > UserInfo.Inst.MaterialBeta) {
            is_shortage = true;
            this.m_txt_RequireMat2.text = "[FF0000]" + this.m_txt_RequireMat2.text + "[-]";
        }
        this.m_txt_RequireMat3.text = item_data.partsInfo.mc.ToString();
        if (item_data.partsInfo.mc > UserInfo.Inst.MaterialGamma) {
            is_shortage = true;
            this.m_txt_RequireMat3.text = "[FF0000]" + this.m_txt_RequireMat3.text + "[-]";
        }
        this.m_txt_RequireMat4.text = item_data.partsInfo.md.ToString();
        if (item_data.partsInfo.md > UserInfo.Inst.MaterialDelta) {
            is_shortage = true;
            this.m_txt_RequireMat4.text = "[FF0000]" + this.m_txt_RequireMat4.text + "[-]";
        }
        this.m_icon_shortage.SetActive(is_shortage);
    }

    private void OnBtnClick()
    {
        if (this.m_bid > 0 && m_requester != null)
        {
            // The first argument is whatever ObjectParameterMemorizer holds for this row's game
            // object.
            this.m_requester(
                    ObjectParameterMemorizer.GetMemo(this.gameObject),
                    this.m_bid
		            );
        }
    }

    /// <summary>
    /// Changes both touch and look: the collider stops input and the UIButton shows Normal or
    /// Disabled.
    /// </summary>
    private void SetBtnEnable(bool is_enable)
    {
        BoxCollider collider = this.m_btnTrade.GetComponent<BoxCollider>();
        if (collider != null) {
            collider.enabled = is_enable;
        }
        UIButton button = this.m_btnTrade.GetComponent<UIButton>();
        if (button != null) {
            button.state = is_enable ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
        }
    }

}
