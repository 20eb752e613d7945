/*
 * Shows one pilot chip as a list entry: its icon, name, usable unit, lock mark, rank, a state
 * marker, a selection number and, when it is equipped, the unit's icon, level and VCost. The
 * SetData overloads chain from inventory record to id to base data, and the base-data one wires
 * the click, which reports the chip's uid through selectAction, and the press, which arms a
 * long-press timer run from Update. A long press opens the detail window, whose close and lock
 * callbacks reload the chip and its unit from UserInfo and redraw through RenewInfoAndDisp and
 * RenewDispData. GrayOut restores colors captured in Awake, so Awake must run before an entry is
 * un-grayed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EventSound;

/// <summary>
/// パイロットチップコンテナ - ユニット装着
/// </summary>
public class PilotChipContainerView : MonoBehaviour
{
	private const string SelectedSpriteName = "cmnbtn_cont_base_green_active_btn";
	private const string UnSelectedSpriteName = "cmnbtn_cont_base_green_btn";

    /// <summary>
    /// NORMAL, SELECTED and DIMMED pick displayTypes[0], [1] and [2] in ChangeDisplayType; MAX has
    /// no case there, so passing it changes nothing.
    /// </summary>
    private enum DisplayType
    {
        NORMAL,
        SELECTED,
        DIMMED,
        MAX,
    };

	#region パイロットチップ用
	public enum PilotChipIconStatus
	{
		NONE,//未装着
		EQUIPMENT,//この管理ユニットに装着中
		EQUIPMENT_OTHER,//他ユニット装着中
		COSTOVER,// 有効コスト非対応
		SELECTED,//選択状態
	}

    /// <summary>
    /// Invoked from the click handler with this view and the chip's uid, but only while the dimmed
    /// field is false.
    /// </summary>
    public Action<PilotChipContainerView, long> selectAction;

    [SerializeField]
    private BoxCollider touchCollider;

    [SerializeField]
    private IconBasePilotElement iconScript;

	[SerializeField]
	private GameObject[] displayTypes;

    [SerializeField]
    private UITexture pilotChipIcon;

    [SerializeField]
    private UILabel pilotChipName;

    [SerializeField]
    private UILabel capableUnitName;

    [SerializeField]
    private IconBaseV2 equippingUnitIcon;

    [SerializeField]
    private UISprite equippingUnitIconStateSpr;

    [SerializeField]
    private UILabel selectIndex;

    [SerializeField]
    private GameObject lockIcon;

    [SerializeField]
    private UISprite stateSpr;

    [SerializeField]
    private UIEventListener select;

    [SerializeField]
    private UIEventListener btnIconDesignated;

    [SerializeField]
    private UILabel txtPilotRank;
    [SerializeField]
    private UILabel txtUnitLv;
    

    [SerializeField]
    private UILabel txtVCost;

    public Color grayOutColor;
    /// <summary>
    /// Colors of every UIWidget under select, inactive ones included, captured in Awake in
    /// GetComponentsInChildren order; GrayOut restores them by that same order.
    /// </summary>
    List<Color> defaultColorList = new List<Color>();

	private PilotChipIconStatus pilotChipStatus = PilotChipIconStatus.NONE;

    public PilotChipIconStatus PilotChipStatus
    {
        get
        {
			return pilotChipStatus;
		}
        // NONE hides the marker; the other four show it and take the sprite from StatusNameDir,
        // and a status without an entry keeps whatever sprite was last set. The value is stored
        // after the sprite change.
        set
        {
            switch (value)
            {
                case PilotChipIconStatus.NONE:
                    stateSpr.gameObject.SetActive(false);
                    break;
                case PilotChipIconStatus.EQUIPMENT:
				case PilotChipIconStatus.EQUIPMENT_OTHER:
                case PilotChipIconStatus.COSTOVER:
                case PilotChipIconStatus.SELECTED:
                    stateSpr.gameObject.SetActive(true);
					string spriteName = null;
					if (StatusNameDir.TryGetValue(value, out spriteName))
					{
						stateSpr.spriteName = spriteName;
					}
					
                    break;
            }

            pilotChipStatus = value;
        }
    }
	#endregion

	/// <summary>
	/// Written by SetData and GrayOut; while true, clicks don't reach selectAction and presses
	/// don't start the long-press timer.
	/// </summary>
	private bool dimmed = false;

    #region 長押し
    /// <summary>
    /// Seconds a press must be held; with the default 0.5 and frames of about 0.016 s the counter
    /// passes it on the 32nd frame (0.512 s).
    /// </summary>
    public float longPressTime = 0.5f;
	private float longPressCounter = 0f;
	/// <summary>
	/// Set by SetTouchState(false); it only blocks new long presses, not clicks.
	/// </summary>
	private bool forceColliderDisable = false;
	#endregion

	private int selectIndexNum = 0;
    public int SelectIndex
    {
        get
        {
            return selectIndexNum;
        }
        // When the label is missing the setter returns before storing, so the getter keeps the old
        // value. A value of 3 shows "3" and turns on the selected layer; 0 or below hides the
        // label and calls ChangeDisplayType(NORMAL), which switches the selected layer off.
        set
        {
			if(selectIndex == null)
				return;

			if (value > 0)
			{
				selectIndex.gameObject.SetActive (true);
				selectIndex.text = value.ToString ();
				ChangeDisplayType (DisplayType.SELECTED);
			} 
			else
			{
				selectIndex.gameObject.SetActive (false);
				ChangeDisplayType (DisplayType.NORMAL);
			}
            selectIndexNum = value;
        }
    }

    private SSvInventoryPilotChip pilotChipData;
    public SSvInventoryPilotChip PilotChipData
    {
        get { return pilotChipData; }
    }
    /// <summary>
    /// Each accessor returns zero when no chip data is set; the SetData overloads create an empty
    /// record first, so after them these read that record's fields.
    /// </summary>
    public long GetPilotChipUniqID { get { return pilotChipData != null ? pilotChipData.u_id : 0; } }
    public int GetPilotChipBaseID { get { return pilotChipData != null ? pilotChipData.b_id : 0; } }
    public byte GetPilotChipRank { get { return pilotChipData != null ? pilotChipData.rank : (byte)0; } }
    public int GetUnitBaseID { get { return pilotChipData != null ? pilotChipData.unit_bid : 0; } }
    public long GetUnitUniqID { get { return pilotChipData != null ? pilotChipData.unit_uid : 0; } }

    /// <summary>
    /// Read only by the lock callback in OpenPilotChipDetail, which recomputes GrayOut when it is
    /// true.
    /// </summary>
    private bool grayoutState = true;
    private bool isLongPressDisable = false;
    private bool isUnitDetailDisable = false;
    public bool GrayOut
    {
        // True paints every widget under select with grayOutColor; false puts back the colors
        // captured in Awake by index, and widgets past the captured count keep their current
        // color. It also toggles the select button's scaling, which RenewInfoAndDisp reads to tell
        // whether the entry is grayed out.
        set
        {
            int i = 0;
            foreach (UIWidget widget in this.select.GetComponentsInChildren<UIWidget>(true))
            {
                if (value)
                {
                    widget.color = this.grayOutColor;
                }
                else if (i < this.defaultColorList.Count)
                {
                    widget.color = this.defaultColorList[i++];
                }
            }
            dimmed = value;
            this.select.GetComponent<UIButtonScale>().enabled = !value;
            this.btnIconDesignated.GetComponent<NGUIWidgetSwitch>().SetActive(!value, false);
            return;
        }
    }
    /// <summary>
    /// Unit the chip is worn by; null means unequipped, which RenewDispData and the detail window
    /// both branch on.
    /// </summary>
    private SSvCard m_equipping_unit = null;

    /// <summary>
    /// Must run before any GrayOut(false), since restoring reads these colors by index.
    /// </summary>
    void Awake()
    {
        foreach (UIWidget widget in this.select.GetComponentsInChildren<UIWidget>(true))
        {
            this.defaultColorList.Add(widget.color);
        }
    }

	void Update () 
	{
		// proc.Func is set by the press handler and cleared on release, movement or firing;
		// executing proc each frame is what advances the long-press counter.
		if(proc != null)
		{
			proc.Execute();
		}
	}

    private Procedure proc = new Procedure();

    public void SetData(SSvInventoryPilotChip pilotChip, SSvCard unit_to_rub = null, bool is_unit_icon_state_mark_visible = false,  //装着されているユニット
            PilotChipContainerView.PilotChipIconStatus status = PilotChipContainerView.PilotChipIconStatus.NONE, bool dimmed = false, bool grayout_state = true, bool is_longpress_disable = false, bool is_unit_detail_disable = false, Action<long> reload_action = null)
    {
        this.grayoutState = grayout_state;
        this.isLongPressDisable = is_longpress_disable;
        this.isUnitDetailDisable = is_unit_detail_disable;
        this.pilotChipData = pilotChip;
        // pilotChipData is already this record, so the id overload writes its own u_id and b_id
        // back and reuses it instead of creating one; the rank, level and VCost widgets it resets
        // are refilled below.
        this.SetData(pilotChip.b_id, pilotChip.u_id, (int)pilotChip.is_lock, status, dimmed, grayout_state, is_longpress_disable, reload_action);
        this.btnIconDesignated.gameObject.SetActive(false);
        this.txtPilotRank.text = "RANK:0";
        this.txtUnitLv.gameObject.SetActive(false);
        this.txtVCost.parent.gameObject.SetActive(false);
        this.m_equipping_unit = unit_to_rub;
        if (unit_to_rub != null)
        {
            // The unit counts as the chip's personalized target only when personalize_id is
            // non-zero and equals the unit's bid; the flag goes to the unit icon and enables the
            // bonus dialog below.
            bool is_weapon_overgrowth = false;
            if (pilotChip.personalize_id != 0)
            {
                if (pilotChip.personalize_id == unit_to_rub.bid)
                {
                    is_weapon_overgrowth = true;
                }
            }
            int icon_text;
            // Any positive bns1 to bns3 gives 1, for example bns1 0, bns2 2, bns3 0 gives 1; all
            // zero gives 0. The value reaches the unit icon as a byte.
            if (unit_to_rub.bns1 > 0 || unit_to_rub.bns2 > 0 || unit_to_rub.bns3 > 0)
            {
                icon_text = 1;
            }
            else
            {
                icon_text = 0;
            }

            this.equippingUnitIcon.Init(unit_to_rub.bid, -1, unit_to_rub.uniq_id, unit_to_rub.limit, Convert.ToByte(icon_text), false, unit_to_rub.p_chip_bid, -1, is_unit_detail_disable, unit_to_rub.skl_omega, unit_to_rub.skl_xomega, is_weapon_overgrowth, this.OnClosedDetail);
            if (is_weapon_overgrowth)
            {
                // dimmed here is the method's parameter captured at set-up time, not the field, so
                // a later GrayOut does not change whether this opens the dialog.
                this.btnIconDesignated.onClick = delegate (GameObject A_1)
                {
                    if (dimmed)
                    {
                        return;
                    }
                    UnitParamArenaBaseData arenaUnitParam = DataContext.GetArenaUnitParam(m_equipping_unit.bid, false);
                    SSvSkillUnitBaseData skillUnitArenaBaseData = DataContext.GetSkillUnitArenaBaseData((int)arenaUnitParam.personalize_bonus_id, true);
                    string detail = skillUnitArenaBaseData.detail;
                    CommonDialog.ShowOK("専用化ボーナス", detail, ButtonColor.Green, "OK", delegate
                    {
                        CommonDialog.ClosePeekDialog(false);
                    }, delegate
                    {
                    }, null, false);
                };
            }

            this.txtUnitLv.gameObject.SetActive(true);
            this.txtUnitLv.text = "Lv." + unit_to_rub.lv;
            this.txtVCost.parent.gameObject.SetActive(true);
            // The VCost comes from the unit's bid combined with the chip's b_id and rank.
            this.txtVCost.text = DataContext.GetUnitVCostReflectedPilotRankBonus(unit_to_rub.bid, pilotChip.b_id, (int)pilotChip.rank).ToString();
           
        }

        // Ranks 0 to 4 print the number, so rank 3 shows "RANK:3"; 5 and above show "RANK:MAX".
        if (pilotChip.rank < 5)
        {
            this.txtPilotRank.text = "RANK:" + pilotChip.rank;
        }
        else
        {
            this.txtPilotRank.text = "RANK:MAX";
        }
        this.equippingUnitIcon.gameObject.SetActive(unit_to_rub != null);
        // The designated button appears only for a rank above zero; without a unit its switch is
        // turned off so it shows inactive.
        if (pilotChip.rank > 0)
        {
            this.btnIconDesignated.gameObject.SetActive(true);
            if (unit_to_rub == null)
            {
                this.btnIconDesignated.transform.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
            }
        }
        this.equippingUnitIconStateSpr.gameObject.SetActive(is_unit_icon_state_mark_visible);
    }

    public void RenewInfoAndDisp()
    {
        // Reloads the chip by uid from UserInfo so changes made in the detail window are picked up
        // before redrawing.
        this.pilotChipData = UserInfo.Inst.PilotChipList.Find((SSvInventoryPilotChip t) => t.u_id == this.pilotChipData.u_id);
        // Either id being zero counts as unequipped, clearing the unit and the marker.
        if (this.pilotChipData.unit_bid == 0 || this.pilotChipData.unit_uid == 0)
        {
            this.m_equipping_unit = null;
            this.PilotChipStatus = PilotChipContainerView.PilotChipIconStatus.NONE;
            if (this.btnIconDesignated.gameObject.activeSelf)
            {
                this.btnIconDesignated.transform.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
            }
        }
        else
        {
            SSvCard ssvcard = UserInfo.Inst.CardList.Find((SSvCard t) => t.uniq_id == this.pilotChipData.unit_uid);
            this.m_equipping_unit = ssvcard;
            this.PilotChipStatus = PilotChipContainerView.PilotChipIconStatus.EQUIPMENT;
            // The switch is turned back on only when the button is shown and the select button's
            // scaling is enabled, which GrayOut turns off, so a grayed-out entry stays inactive.
            if (this.btnIconDesignated.gameObject.activeSelf && this.select.GetComponent<UIButtonScale>().enabled)
            {
                this.btnIconDesignated.transform.GetComponent<NGUIWidgetSwitch>().SetActive(true, false);
            }
        }
        this.RenewDispData();
    }

    /// <summary>
    /// Passed to the unit icon and called from the lock callback; the lock state argument is
    /// ignored and the whole entry is reloaded.
    /// </summary>
    private void OnClosedDetail(int lockState_)
    {
        RenewInfoAndDisp();
    }

    /// <summary>
    /// Redraws rank and unit widgets from pilotChipData and m_equipping_unit without touching
    /// status or selection.
    /// </summary>
    private void RenewDispData()
    {
        bool is_weapon_overgrowth = false;
        if (m_equipping_unit != null)
        {
            if (pilotChipData.personalize_id != 0)
            {
                if (pilotChipData.personalize_id == m_equipping_unit.bid)
                {
                    is_weapon_overgrowth = true;
                    this.btnIconDesignated.gameObject.SetActive(true);
                    // Unlike the handler set in the inventory SetData, this one has no dimmed
                    // check and shows the dialog with a close button in red.
                    this.btnIconDesignated.onClick = delegate (GameObject A_1)
                    {
                        UnitParamArenaBaseData arenaUnitParam = DataContext.GetArenaUnitParam(m_equipping_unit.bid, false);
                        SSvSkillUnitBaseData skillUnitArenaBaseData = DataContext.GetSkillUnitArenaBaseData((int)arenaUnitParam.personalize_bonus_id, true);
                        string detail = skillUnitArenaBaseData.detail;
                        CommonDialog.ShowOKWithCloseBtn("専用化ボーナス", detail, ButtonColor.Red, "OK", delegate
                        {
                            CommonDialog.ClosePeekDialog(false);
                        }, delegate
                        {
                        }, null, false);
                    };
                }
            }
            this.txtVCost.text = DataContext.GetUnitVCostReflectedPilotRankBonus(m_equipping_unit.bid, pilotChipData.b_id, (int)pilotChipData.rank).ToString();
            int icon_text;
            if (m_equipping_unit.bns1 > 0 || m_equipping_unit.bns2 > 0 || m_equipping_unit.bns3 > 0)
            {
                icon_text = 1;
            }
            else
            {
                icon_text = 0;
            }
            this.equippingUnitIcon.Init(m_equipping_unit.bid, -1, m_equipping_unit.uniq_id, m_equipping_unit.limit, Convert.ToByte(icon_text), false, m_equipping_unit.p_chip_bid, -1, isUnitDetailDisable, m_equipping_unit.skl_omega, m_equipping_unit.skl_xomega, is_weapon_overgrowth, this.OnClosedDetail);
            this.equippingUnitIcon.gameObject.SetActive(true);
            this.txtUnitLv.gameObject.SetActive(true);
            this.txtUnitLv.text = "Lv." + m_equipping_unit.lv;
            this.txtVCost.parent.gameObject.SetActive(true);
            this.txtVCost.text = DataContext.GetUnitVCostReflectedPilotRankBonus(m_equipping_unit.bid, pilotChipData.b_id, (int)pilotChipData.rank).ToString();
        }
        else
        {
            // Ids of -1 and a null callback put the unit icon into an empty state; the VCost row
            // is left as it was.
            this.equippingUnitIcon.Init(-1, -1, 0, 0, 0, false, 0, -1, false, 0, 0, false, null);
            this.txtUnitLv.gameObject.SetActive(false);
            
            
        }

        if (pilotChipData.rank < 5)
        {
            this.txtPilotRank.text = "RANK:" + pilotChipData.rank;
        }
        else
        {
            this.txtPilotRank.text = "RANK:MAX";
        }
    }

    /// <summary>
    /// パイロットチップの情報を設定
    /// </summary>
    /// <param name="status">Status.</param>
    /// <param name="dimmed">If set to <c>true</c> is unselectable.</param>
    public void SetData(int bid, long uniqId = 0, int is_lock = 0, PilotChipIconStatus status = PilotChipIconStatus.NONE, bool dimmed = false, bool grayout_state = true, bool is_longpress_disable = false, Action<long> reload_action = null)
    {
        // Fills the chip's uid and bid, hides the rank, level, VCost and designated widgets, then
        // looks up base data by bid and hands off; a missing entry is passed as null, leaving the
        // name labels empty and the texture unset.
        grayoutState = grayout_state;
        this.isLongPressDisable = is_longpress_disable;
        // An existing record is reused and only its uid and bid change, so its other fields keep
        // values from earlier data.
        if (pilotChipData == null)
            pilotChipData = new SSvInventoryPilotChip();

        pilotChipData.u_id = uniqId;
        pilotChipData.b_id = bid;
        btnIconDesignated.gameObject.SetActive(false);
        this.txtPilotRank.text = "RANK:0";
        this.txtUnitLv.gameObject.SetActive(false);
        txtVCost.parent.gameObject.SetActive(false);
        SSvPilotChipBaseData pilotChipBase = DataContext.GetPilotChipBaseData(bid, true);
        if (pilotChipBase == null)
        {
        }
        this.SetData(pilotChipBase, is_lock, status, dimmed,  grayout_state,  is_longpress_disable, reload_action);
    }

    public void SetData(SSvPilotChipBaseData baseData, int is_lock = 0, PilotChipIconStatus status = PilotChipIconStatus.NONE, bool dimmed = false, bool grayout_state = true, bool is_longpress_disable = false, Action<long> reload_action = null)
    {
        gameObject.SetActive(true);
        grayoutState = grayout_state;
        this.isLongPressDisable = is_longpress_disable;
        if (pilotChipData == null)
            pilotChipData = new SSvInventoryPilotChip();

        pilotChipName.text = string.Empty;
        capableUnitName.text = string.Empty;
        if (baseData != null)
        {
            pilotChipName.text = baseData.pilot_chip_name;
            capableUnitName.text = baseData.GetUnitName(false);
            TextureLoader.SetID(pilotChipIcon, TextureUtil.Path.PILOT_ELEMENT_ICON, baseData.pilot_chip_id, null, false);
        }

        // The icon script receives the same record object that this view holds.
        iconScript.Init(pilotChipData, -1);
        // is_lock is cast straight to the lock enum; a value with no matching member makes
        // SetLockIcon throw.
        SetLockIcon((CardLockController.LockStateType)is_lock);

        if (baseData != null)
            pilotChipData.b_id = baseData.pilot_chip_id;

        // Clears any selection number and shows the normal layer before the final display type is
        // applied below.
        SelectIndex = 0;
        // The handler reads the dimmed field at click time, so later GrayOut or SetData calls take
        // effect.
        select.onClick = delegate(GameObject go)
        {
            if ((selectAction != null) && !this.dimmed)
            {
                selectAction(this, pilotChipData.u_id);
            }
        };

        //装着中のユニットがnull
        if (m_equipping_unit == null)
        {
            // Checks the unit kept from the previous call, since the inventory overload assigns
            // its new unit only after this returns and then rewrites these widgets.
            equippingUnitIcon.gameObject.SetActive(false);
            equippingUnitIconStateSpr.gameObject.SetActive(false);
            btnIconDesignated.gameObject.SetActive(false);
            this.txtPilotRank.text = "RANK:" + 0;
            this.txtUnitLv.gameObject.SetActive(false);
        }


        // Pressing arms a per-frame check in proc.Func; releasing clears it and the counter.
        // is_longpress_disable is the captured parameter, fixed for this handler.
        select.onPress = delegate (GameObject self, bool isPressed)
        {
            if (is_longpress_disable)
            {
                return;
            }
            if (isPressed && !forceColliderDisable && !dimmed)
            {
                // The start position is kept so a press that becomes a scroll drag, moving the
                // entry more than 0.01 world units, is cancelled instead of opening the detail.
                Vector3 pilotChipPost = this.transform.position;
                proc.Func = delegate ()
                {
                    if (Vector3.Distance(this.transform.position, pilotChipPost) > 0.01f)
                    {
                        proc.Func = null;
                        longPressCounter = 0f;
                    }
                    if ((longPressCounter += Time.deltaTime) > longPressTime)
                    {
                        // Sending OnPress false to the drag-scroll child releases the scroll
                        // view's hold on the press before the window opens.
                        UIDragScrollView draggable = self.GetComponentInChildren<UIDragScrollView>();
                        if (draggable != null)
                            draggable.SendMessage("OnPress", false);
                        OpenPilotChipDetail(reload_action);
                        longPressCounter = 0f;
                        proc.Func = null;
                    }
                };
            }
            else
            {
                proc.Func = null;
                longPressCounter = 0f;
            }
        };

		// The dimmed field is written next, so ChangeDisplayType and the handlers see the new
		// value.
		PilotChipStatus = status;
        this.dimmed = dimmed;

        ChangeDisplayType(dimmed ? DisplayType.DIMMED : DisplayType.NORMAL);
    }
    /// <summary>
    /// Disabling blocks new long presses and mutes the collider's EventSound; clicks still go
    /// through select.
    /// </summary>
    public void SetTouchState(bool is_enable)
    {
        forceColliderDisable = !is_enable;
        if (touchCollider != null)
        {
            EventSound.EventSound sound_script = touchCollider.GetComponent<EventSound.EventSound>();
            if (sound_script != null)
                sound_script.enabled = is_enable;
        }
    }

    /// <summary>
    /// パイロットチップ詳細の開放
    /// </summary>
    public void OpenPilotChipDetail(Action<long> reload_action = null)
    {
        if (iconScript != null)
        {
            Action<long> mod_reload_action = null;
            // The reload action is forwarded only for a chip equipped to the managed unit; every
            // other status opens the detail without it.
            if (PilotChipStatus == PilotChipIconStatus.EQUIPMENT)
            {
				mod_reload_action = reload_action;
            }
            SeManager.PlaySE(SECommonDef.SELECT, false);
            iconScript.OpenDetailWindow(false, delegate ()
            {
                // When the entry is dimmed and the list window exists, the chip is removed from
                // that window's selection by uid before the redraw.
                if (dimmed && SingletonBase<PilotChipListWin>.Instance != null)
                {
                    SingletonBase<PilotChipListWin>.Instance.UnSelectTargetItem(iconScript.m_pilotElementDetailData.u_id, true);
                }
                RenewDispData();
            }, delegate (CardLockController.LockStateType is_lock)
            {
                // The new lock state is mirrored on this icon and in the detail data so both agree
                // before the entry is reloaded.
                SetLockIcon(is_lock);
                iconScript.m_pilotElementDetailData.is_lock = (byte)is_lock;
                // Skipped when grayoutState is false, so entries set up without gray-out keep
                // their colors.
                if(grayoutState && SingletonBase<PilotChipListWin>.Instance != null && iconScript.m_pilotElementDetailData != null)
                {
                    // チップ開放する時に拘束解放して、グレイアウト状態から解除される場合あり。
                    GrayOut = SingletonBase<PilotChipListWin>.Instance.IsGreyOut (this, iconScript.m_pilotElementDetailData);
                }
                // Runs the full reload through RenewInfoAndDisp after every lock change.
                OnClosedDetail(0);
            }, m_equipping_unit, mod_reload_action);
            iconScript.SetTacTreeCallBack(null);
        }
        return;
    }

    private void SetLockIcon(CardLockController.LockStateType is_lock)
    {
        bool active;
        // UnLock hides the mark; Lock and Favorite show it, each with its own sprite.
        switch (is_lock)
        {
            case CardLockController.LockStateType.UnLock:
                active = false;
                break;
            case CardLockController.LockStateType.Lock:
                active = true;
                lockIcon.GetComponent<UISprite>().spriteName = "icon_rock";
                break;
            case CardLockController.LockStateType.Favorite:
                active = true;
                lockIcon.GetComponent<UISprite>().spriteName = "icon_rock_favorite";
                break;
            default:
                // Any other value throws, such as a raw lock value cast in SetData that matches no
                // member.
                throw new ArgumentOutOfRangeException("is_lock", is_lock, null);
        }

        lockIcon.SetActive(active);
    }

    /// <summary>
    /// View and icon script then share one record, so a lock written by the detail callback is seen
    /// by both.
    /// </summary>
    public void UpdatePilotChipData(SSvInventoryPilotChip data)
    {
        this.pilotChipData = data;
        iconScript.m_pilotElementDetailData = data;
    }

	/// <summary>
	/// Layers are switched on here and only NORMAL switches the selected layer off, so other earlier
	/// states stay visible unless the prefab hides them; DIMMED also disables selection and button
	/// scaling with no path back.
	/// </summary>
	private void ChangeDisplayType(DisplayType type)
	{
		// displayTypes needs at least three entries; DIMMED also reads touchCollider, so that
		// field must be set for dimmed entries.
		switch (type)
		{
			case DisplayType.NORMAL:
				displayTypes[0].SetActive(true);
				displayTypes[1].SetActive(false);
				break;
			case DisplayType.SELECTED:
				displayTypes[1].SetActive(true);
				break;
			case DisplayType.DIMMED:
				displayTypes[2].SetActive(true);
                select.enabled = false;
                var button_scale = touchCollider.GetComponent<UIButtonScale>();

				// The bool conversion of a Unity object is false for a missing or destroyed
				// component, so a collider without UIButtonScale is skipped.
				if((bool)button_scale)
					button_scale.enabled = false;
				break;
		}
	}

	#region 定数
	/// <summary>
	/// NONE has no entry because the PilotChipStatus setter hides the marker for it.
	/// </summary>
	private readonly Dictionary<PilotChipIconStatus, string> StatusNameDir = new Dictionary<PilotChipIconStatus, string>
	{
		{ PilotChipIconStatus.EQUIPMENT, "icon_equipment_pp" },
		{ PilotChipIconStatus.COSTOVER, "icon_costover" },
		{ PilotChipIconStatus.EQUIPMENT_OTHER, "icon_unit_alert_pp" },
		{ PilotChipIconStatus.SELECTED, "icon_select" },
	};
	#endregion
}
