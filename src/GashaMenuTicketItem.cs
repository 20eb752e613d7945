/*
 * Shows one gacha entry that is paid with tickets or stones: its name, cost icon, cost and the
 * player's combined holdings of the first and second cost types. The button is enabled only when
 * those holdings reach the cost. Init stores the entry and wires the click, long-press and rate
 * handlers. Update turns a press held for IconBaseManager.LongPressTime into a single long-press
 * callback, and a drag of more than 4 pixels cancels the hold.
 */
using Heaven;
using System;
using UnityEngine;

public class GashaMenuTicketItem : MonoBehaviour
{
    [SerializeField]
    private UIEventListener m_btn = null;
    [SerializeField]
    private UIEventListener m_percentage = null;
	[SerializeField]
	private NGUIWidgetSwitch m_coli_switch = null;
    [SerializeField]
	private UITexture m_tex_icon = null;
    [SerializeField]
	private UILabel m_txt_cost = null;
    [SerializeField]
	private UILabel m_txt_name = null;
    [SerializeField]
    private UILabel m_txt_owned = null;

    private SSvGachaList gasha_data;
	private GashaMenuPanel.GashaGroupData groupData = null;

    protected void Start()
    {
    }

    void Awake()
    {
    }

    /// <summary>
    /// Set by Init and read by Update; isPressed is written by the button's onPress and onDrag
    /// handlers.
    /// </summary>
    private Action<SSvGachaList> onLongPress = null;        // 長押し
    private bool isPressed = false;
    private float pressTime = 0;
    void Update()
    {
        if (isPressed == true)
        {
            pressTime += Time.deltaTime;
            // Both fields reset before the callback, so one continuous press fires it once.
            if (pressTime >= IconBaseManager.LongPressTime)
            {
                pressTime = 0;
                isPressed = false;

                if (onLongPress != null)
                {
                    UIDragScrollView scView = gameObject.GetComponent<UIDragScrollView>();
                    if (scView != null)
                    {
                        // Releases the press on this object's drag scroll view before the
                        // long-press callback runs.
                        scView.SendMessage("OnPress", false);
                    }
                    onLongPress(gasha_data);
                }
            }
        }
        else
        {
            // Any release restarts the hold timer, so separate short presses never add up to a
            // long press.
            pressTime = 0;
        }
    }

	void OnDestroy()
	{
	}

	public void Init(SSvGachaList gasha_data, Action<SSvGachaList> on_btn_click, GashaMenuPanel.GashaGroupData groupData, Action<SSvGachaList>on_long_press)
    {
        this.groupData = groupData;
        this.gasha_data = gasha_data;

        // Starts disabled, so the button stays off when gasha_data is null or holdings fall short.
        SetBtnActive(false);
        if (gasha_data != null)
        {
            m_txt_name.text = gasha_data.name;

			switch(gasha_data.g1_type)
			{
                case (int)GachaList.Cost.Stone://　passthrough
                case (int)GachaList.Cost.StoneAccounting:
                    TextureLoader.Set(m_tex_icon, TextureUtil.Path.OTHER, "stone.png");
					break;
                case (int)GachaList.Cost.Item:
					TextureLoader.Set(m_tex_icon, TextureUtil.Path.ITEM_ICON, TextureUtil.GetFilename(TextureUtil.Path.ITEM_ICON, gasha_data.g1_id));
                    break;
				default:
					m_tex_icon.mainTexture = null;
					break;
            }
			// A discount count above zero selects the discounted price, and GetConsumeNum may then
			// adjust both values by ref. For example, g1_dis_cnt 1, g1_dis_pt 150 and g1_num 300
			// start cost at 150.
			int cost = gasha_data.g1_dis_cnt > 0 ? gasha_data.g1_dis_pt : gasha_data.g1_num;
			int cost2 = gasha_data.card_num;
			GashaMenuPanel.GetConsumeNum(gasha_data, ref cost, ref cost2);
            m_txt_cost.text = "×" + cost;


			// Holdings of both cost types are summed, and unmatched types add nothing. For
			// example, Cp 100 for a Stone g1 plus 2 items for an Item g2 gives 102.
			int num = 0;
			switch(gasha_data.g1_type)
			{
                case (int)GachaList.Cost.Stone:
					num = UserInfo.Inst.Cp;
					break;
                case (int)GachaList.Cost.StoneAccounting:
					num = UserInfo.Inst.CpAccounting;
					break;
                case (int)GachaList.Cost.Item:
					num = UserInfo.Inst.GetItemCount(gasha_data.g1_id);
                    break;
			}
			switch(gasha_data.g2_type)
			{
                case (int)GachaList.Cost.Stone:
					num += UserInfo.Inst.Cp;
					break;
                case (int)GachaList.Cost.StoneAccounting:
					num += UserInfo.Inst.CpAccounting;
					break;
                case (int)GachaList.Cost.Item:
					num += UserInfo.Inst.GetItemCount(gasha_data.g2_id);
                    break;
            }
            m_txt_owned.text = num.ToString();

			// Only cost is compared, and cost2 is not checked.
			if (num >= cost)
            {
                m_btn.onClick = delegate (GameObject btn_obj)
                {
                    if (gasha_data != null)
                    {
                        ToolLog.SetLogAction(LogActionDef.GASHA_SELECT_TICKET_LIST_ITEM);
						on_btn_click(gasha_data);
                    }
                };
                SetBtnActive(true);
            }
            
            onLongPress = on_long_press;
            if (on_long_press != null)
            {
                m_btn.onPress = delegate (GameObject go, bool isPressed)
                {
                    this.isPressed = isPressed;
                };
                m_btn.onDrag = delegate (GameObject go, Vector2 delta)
                {
                    // A sqrMagnitude above 16 means the drag moved more than 4 pixels.
                    if (delta.sqrMagnitude > 16)
                    {
                        this.isPressed = false;
                        pressTime = 0;
                    }
                };
            }
			else
			{
                // Without a long-press callback the hold state is cleared, so Update keeps
                // pressTime at zero.
                this.isPressed = false;
                pressTime = 0;
            }

            // A prob of 1 shows the rate button, which opens the probability view for this entry
            // and its group.
            if (gasha_data.prob == 1)
            {
                m_percentage.gameObject.SetActive(true);
                m_percentage.onClick = OnClickPercentage;
            }
            else
            {
                m_percentage.gameObject.SetActive(false);
            }
        }
    }

	private void SetBtnActive(bool is_active)
    {
		m_coli_switch.SetActive(is_active);
    }

    private void OnClickPercentage(GameObject obj)
    {
        ToolLog.SetLogAction(LogActionDef.GASHA_GET_RATIO);
		GashaProbability.Open(gasha_data, groupData);
	}
}
