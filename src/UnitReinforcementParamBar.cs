/*
 * One stat row of the reinforcement screen. It shows up to ten slots coloured as used (blue),
 * selected in this session (green) or empty (black). Plus and minus move the selection between
 * zero and the free slots. Values come from a base parameter plus a growth per slot, where slots
 * past a rarity-based limit use a second growth rate. Cost sums the remodel cost table over the
 * selected slots. Init must run before use; ClearInfo returns the row to the uninitialised state
 * that isInited reports.
 */
using System;
using UnityEngine;

public class UnitReinforcementParamBar : MonoBehaviour
{
    /// <summary>
    /// Slot count for this stat, kept to 0 to 10 by ConvertNumber.
    /// </summary>
    private int m_slot_max = 10;
    /// <summary>
    /// Background width per slot column in pixels; the second background is 6 wider, so 5 columns
    /// give 100 and 106.
    /// </summary>
    private const int m_slot_column_width = 20;
    private const int m_bg2_frame_width = 6;
    public UIEventListener m_btnMinus;
    public UIEventListener m_btnPlus;
    public GameObject[] m_slot;
    public UISprite m_slot_bg;
    public UISprite m_slot_bg2;
    public UILabel m_txt_param_before;
    public UILabel m_txt_param_after;
    private bool m_isBtnMinusActive;
    private bool m_isBtnPlusActive;
    /// <summary>
    /// m_slot_used counts slots already applied; m_slot_plus counts slots picked this session and
    /// not yet applied.
    /// </summary>
    private int m_slot_used;
    private int m_slot_plus;
    /// <summary>
    /// The stat value at zero slots, derived in Init by taking the growth for the used slots off
    /// the given total.
    /// </summary>
    private int m_base_param;
    private int m_param_growth_before;
    private int m_param_growth_after;
    /// <summary>
    /// How many slots grow by m_param_growth_before; every slot beyond it grows by
    /// m_param_growth_after.
    /// </summary>
    private int m_param_slot_limit;
    /// <summary>
    /// -1 marks the row as not initialised, which is what isInited checks.
    /// </summary>
    private int m_cost_type = -1;
    private Action m_delegate_btn_pressed;

    public bool isInited
    {
      get
      {
        return this.m_cost_type > -1;
      }
    }

    public int UpgradeLevel
    {
      get
      {
        return this.m_slot_plus;
      }
    }

    public int ParamBefore
    {
      get
      {
        return this.CalcParamBefore();
      }
    }

    public int ParamAfter
    {
      get
      {
        return this.CalcParamAfter();
      }
    }

    protected void Awake()
    {
    }

    protected void Start()
    {
    }

    protected void Update()
    {
    }

    protected void OnDestroy()
    {
    }

    /// <summary>
    /// Resets the values and redraws, but leaves the button handlers and the background widths as
    /// they were.
    /// </summary>
    public void ClearInfo()
    {
      this.m_slot_max = 10;
      this.m_slot_used = 0;
      this.m_slot_plus = 0;
      this.m_cost_type = -1;
      this.m_base_param = 0;
      this.m_param_growth_before = 0;
      this.m_param_growth_after = 0;
      this.m_param_slot_limit = 0;
      this.UpdateSlotDraw();
      this.UpdatePlusMinusBtnDraw();
    }

    public void Init(int cost_type, int slot_used, int slot_max, int slot_waku, int base_param, int growth_before, int growth_after, int rarity, Action delegate_btn_pressed = null)
    {
      this.m_cost_type = cost_type;
      // Counts are clamped to 0 to 10, so a value of 12 becomes 10 and -1 becomes 0.
      this.m_slot_used = this.ConvertNumber(slot_used);
      this.m_slot_max = this.ConvertNumber(slot_max);
      // The background width follows slot_waku, which is separate from slot_max.
      this.SetBgColumn(slot_waku);
      this.m_slot_plus = 0;
      this.m_param_growth_before = growth_before;
      this.m_param_growth_after = growth_after;
      // A rarity outside 1 to 10 leaves the limit at its previous value, which is 0 after a fresh
      // component or ClearInfo.
      switch (rarity)
      {
        case 1:
          this.m_param_slot_limit = 2;
          break;
        case 2:
          this.m_param_slot_limit = 3;
          break;
        case 3:
          this.m_param_slot_limit = 4;
          break;
        case 4:
          this.m_param_slot_limit = 5;
          break;
        case 5:
          this.m_param_slot_limit = 6;
          break;
        case 6:
          this.m_param_slot_limit = 6;
          break;
        case 7:
          this.m_param_slot_limit = 4;
          break;
        case 8:
          this.m_param_slot_limit = 4;
          break;
        case 9:
          this.m_param_slot_limit = 5;
          break;
        case 10:
          this.m_param_slot_limit = 5;
          break;
      }
      // Must run after the limit is set, since CalcBaseParam depends on it; it uses the unclamped
      // slot_used.
      this.m_base_param = this.CalcBaseParam(base_param, slot_used);
      this.m_delegate_btn_pressed = delegate_btn_pressed;
      this.m_btnMinus.onClick = (A_1 =>
      {
        // Minus never takes the selection below 0.
        this.m_slot_plus = this.m_slot_plus > 0 ? this.m_slot_plus - 1 : 0;
        this.UpdateTxtParamDraw();
        this.UpdateSlotDraw();
        this.UpdatePlusMinusBtnDraw();
        if (this.m_delegate_btn_pressed == null)
          return;
        this.m_delegate_btn_pressed();
      });
      this.m_btnPlus.onClick = (A_1 =>
      {
        // Plus caps the selection at the free slots; for example max 10 with 7 used allows 0 to 3.
        this.m_slot_plus = this.m_slot_plus < this.m_slot_max - this.m_slot_used ? this.m_slot_plus + 1 : this.m_slot_max - this.m_slot_used;
        this.UpdateTxtParamDraw();
        this.UpdateSlotDraw();
        this.UpdatePlusMinusBtnDraw();
        if (this.m_delegate_btn_pressed == null)
          return;
        this.m_delegate_btn_pressed();
      });
      this.UpdateTxtParamDraw();
      this.UpdatePlusMinusBtnDraw();
      this.UpdateSlotDraw();
    }

    /// <summary>
    /// After reinforcing, the selected slots count as used and the selection clears; the buttons
    /// are not redrawn here.
    /// </summary>
    public void DrawEnforceExecResult(int plus_num)
    {
      this.m_slot_used += plus_num;
      this.m_slot_plus = 0;
      this.UpdateTxtParamDraw();
      this.UpdateSlotDraw();
    }

    /// <summary>
    /// Adds the cost table entries for the selected slots only, indexes used through used+plus-1,
    /// stopping at the table's end. For example, 2 used and 3 selected add val[2] + val[3] +
    /// val[4]. A missing table or val array costs 0.
    /// </summary>
    public int CalcCostMoney()
    {
      int costMoney = 0;
      SSvRemodelCostBaseData remodelCostBaseData = DataContext.GetRemodelCostBaseData(this.m_cost_type, false);
      if (remodelCostBaseData != null && remodelCostBaseData.val != null)
      {
        int slotEnd = Mathf.Min(remodelCostBaseData.val.Length, this.m_slot_used + this.m_slot_plus);
        for (int index = this.m_slot_used; index < slotEnd; ++index)
          costMoney += remodelCostBaseData.val[index];
      }
      return costMoney;
    }

    public bool isAllRemodeled()
    {
      return this.m_slot_max == this.m_slot_used;
    }

    public bool isNoSelect()
    {
      return this.m_slot_plus == 0;
    }

    public void DisablePlusMinusBtns()
    {
      this.UpdateBtnState(false, false);
    }

    public void RefreshPlusMinusBtns()
    {
      this.UpdatePlusMinusBtnDraw();
    }

    private void UpdateSlotDraw()
    {
      if (this.m_slot == null)
        return;
      UISprite uiSprite = null;
      // Slots past m_slot_max are hidden; a UISprite is added to any shown slot that lacks one.
      for (int index = 0; index < this.m_slot.Length; ++index)
      {
        if (index < this.m_slot_max)
        {
          this.m_slot[index].SetActive(true);
          uiSprite = this.m_slot[index].GetComponent<UISprite>() ?? this.m_slot[index].AddComponent<UISprite>();
          if (index < this.m_slot_used + this.m_slot_plus)
          {
            if (index < this.m_slot_used)
              uiSprite.spriteName = "unitreinfoltment_detail_blue";
            else
              uiSprite.spriteName = "unitreinfoltment_detail_green";
          }
          else
            uiSprite.spriteName = "unitreinfoltment_detail_black";
        }
        else
          this.m_slot[index].SetActive(false);
      }
    }

    private void UpdatePlusMinusBtnDraw()
    {
      // Minus is enabled while anything is selected; plus is enabled while a free slot remains.
      this.UpdateBtnState(this.m_slot_plus > 0, this.m_slot_max > this.m_slot_used + this.m_slot_plus);
    }

    private void UpdateTxtParamDraw()
    {
      if (this.m_txt_param_before != null)
        this.m_txt_param_before.text = this.CalcParamBefore().ToString();
      if (!(this.m_txt_param_after != null))
        return;
      string str = this.CalcParamAfter().ToString();
      // The after value is tinted green with an NGUI colour tag only when it differs from the
      // before text.
      if (str != this.m_txt_param_before.text)
        str = "[00ff00]" + str;
      this.m_txt_param_after.text = str;
    }

    /// <summary>
    /// The growth rate changes past the limit. For example, with base 85, limit 4, before-growth 10
    /// and after-growth 5, six slots give 85 + 40 + 10 = 135, and three slots give 115.
    /// </summary>
    private int CalcParam(int slot_plus_from_base)
    {
      int param = this.m_base_param;
      if (slot_plus_from_base > this.m_param_slot_limit)
      {
        param += this.m_param_slot_limit * this.m_param_growth_before;
        param += (slot_plus_from_base - this.m_param_slot_limit) * this.m_param_growth_after;
      }
      else
        param += slot_plus_from_base * this.m_param_growth_before;
      return param;
    }

    /// <summary>
    /// The exact inverse of CalcParam; for example a total of 135 with 6 slots and the same rates
    /// gives 85.
    /// </summary>
    private int CalcBaseParam(int total_param, int slot_plus_from_base)
    {
      int param = total_param;
      if (slot_plus_from_base > this.m_param_slot_limit)
      {
        param -= this.m_param_slot_limit * this.m_param_growth_before;
        param -= (slot_plus_from_base - this.m_param_slot_limit) * this.m_param_growth_after;
      }
      else
        param -= slot_plus_from_base * this.m_param_growth_before;
      return param;
    }

    private int CalcParamBefore()
    {
      return this.CalcParam(this.m_slot_used);
    }

    private int CalcParamAfter()
    {
      return this.CalcParam(this.m_slot_used + this.m_slot_plus);
    }

    private int ConvertNumber(int org_num)
    {
      return Mathf.Clamp(org_num, 0, 10);
    }

    private void UpdateBtnState(bool minus, bool plus)
    {
      this.m_isBtnMinusActive = minus;
      this.m_isBtnPlusActive = plus;
      // The visual state and the collider change together, so a greyed button also stops taking
      // clicks.
      this.m_btnMinus.gameObject.GetComponent<UIButton>().state = this.m_isBtnMinusActive ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
      this.m_btnPlus.gameObject.GetComponent<UIButton>().state = this.m_isBtnPlusActive ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
      this.m_btnMinus.gameObject.GetComponent<BoxCollider>().enabled = this.m_isBtnMinusActive;
      this.m_btnPlus.gameObject.GetComponent<BoxCollider>().enabled = this.m_isBtnPlusActive;
    }

    private void SetBgColumn(int slot_num)
    {
      // A negative slot count is treated as 0, giving widths of 0 and 6.
      slot_num = Mathf.Max(0, slot_num);
      if (this.m_slot_bg != null)
        this.m_slot_bg.width = UnitReinforcementParamBar.m_slot_column_width * slot_num;
      if (!(this.m_slot_bg2 != null))
        return;
      this.m_slot_bg2.width = UnitReinforcementParamBar.m_slot_column_width * slot_num + 6;
    }
}
