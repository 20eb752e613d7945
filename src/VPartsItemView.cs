/*
 * Draws one V-part list entry, showing the part icon, name, sub-effect count, the equipped unit's
 * icon, a lock state and an optional selection number. It turns taps and long presses into
 * callbacks. Two Draw overloads fill vparts_data and the widgets, one from a trader entry and one
 * from an inventory entry. Start wires taps to OnClick and selectAction. InitLongPress has Update
 * drive proc each frame until a held press opens the detail window, whose callback redraws the
 * entry. Awake records widget colours so GrayOut can restore them, and Dimmed blocks selection and
 * long press.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VPartsItemView : MonoBehaviour
{
    //Vパーツ一覧Icon情報
    public IconBaseManager	iconUnit;		// ユニットIcon
    public UISprite         sprState;       // 状態画像
    public VPartsIcon       iconVParts;     // Vパーツ装備品Icon
    public UIEventListener	btnView;	    // Vパーツボタン
    public UISprite         sprVPartsPart;	// Vパーツ種別
    public UILabel			txtVPartsName;	// Vパーツ名前
    public UILabel			txtSubEffectNum;	// Vパーツサブ効果数

	// Vパーツボタンのステータス
    public enum STATE
    {
        /// <summary>
        /// NORMAL, SELECTED and DISABLE index both rootStateButton and displayTypes; MAX serves as
        /// the count in ChangeDisplayType.
        /// </summary>
        NORMAL,
        SELECTED,
        DISABLE,
        MAX,
    };
    /// <summary>
    /// Indexed by STATE; the State setter activates only the element whose index equals the chosen
    /// state.
    /// </summary>
    public GameObject[] rootStateButton;
    private STATE stateButton;


    // 装備イメージ種別
	public enum EQUIP_STATE
	{
        /// <summary>
        /// NONE hides the state sprite and unit icon in the StateEquip setter; the other two values
        /// pick a sprite.
        /// </summary>
        NONE,
        EQUIPMENT,
        EQUIPMENT_OTHER,
	};
    private EQUIP_STATE stateEquip;

    // ボタンが押された時の挙動
    public Action OnClick;

    // ボタンが押された時の挙動
    public Action<VPartsItemView, long> selectAction;

    #region SelectIndex
    ///////////////////
    //　SelectIndex
    //　順序表示
    ///////////////////
    [SerializeField]
    private GameObject[] displayTypes;
    [SerializeField]
    private UILabel selectIndex;
    /// <summary>
    /// 0 means no number is shown; the SelectIndex setter treats every value at or below 0 the same
    /// way.
    /// </summary>
    private int selectIndexNum = 0;

    #endregion

    /// <summary>
    /// Set by each Draw and null before the first one; in that case the ID getters return 0 and
    /// taps skip selectAction.
    /// </summary>
    private SSvInventoryArenaParts vparts_data;

	public EQUIP_STATE StateEquip
    {
		get { return stateEquip; }
		set 
		{
			// The value is stored first; when sprState is null the setter stops there and nothing
			// on screen changes.
			stateEquip = value;
			if(sprState!=null)
			{
				switch(value)
				{
				case EQUIP_STATE.EQUIPMENT:
					sprState.spriteName = "icon_equipment";
					break;
				case EQUIP_STATE.EQUIPMENT_OTHER:
					sprState.spriteName = "icon_unit_alert";
					break;
                default:
                    // Any value other than the two equip states is stored as NONE.
                    stateEquip = EQUIP_STATE.NONE;
					break;
				}
				// Both the state sprite and iconUnit are shown for EQUIPMENT and EQUIPMENT_OTHER
				// and hidden for NONE.
				sprState.gameObject.SetActive(value!=EQUIP_STATE.NONE);
                iconUnit.gameObject.SetActive(value!=EQUIP_STATE.NONE);
			}
        }
    }

	/// <summary>
	/// セレクトのインデックス　0以下でいない時
	/// </summary>
	/// <value>The index of the select.</value>
	public int SelectIndex
	{
		get { return selectIndexNum; }
		set 
		{
			// Without a selectIndex label the setter returns before storing, so the getter keeps
			// its previous number.
			if (this.selectIndex == null) {
				return;
			}
			// Example: SelectIndex = 2 shows "2" and switches displayTypes to the SELECTED entry,
			// while 0 or -1 hides the label and switches to NORMAL.
			if (value > 0) {
				// 表示
				this.selectIndex.gameObject.SetActive (true);
				this.selectIndex.text = value.ToString ();
				this.ChangeDisplayType (STATE.SELECTED);
			} else {
				// いない時
				this.selectIndex.gameObject.SetActive (false);
				this.ChangeDisplayType(STATE.NORMAL);
			}

			this.selectIndexNum = value;
		}
	}
    // VパーツベースID
	public int GetVPartsBaseID
    {
		// The ID getters return 0 when nothing has been drawn. Trader entries report 0 for both
		// unique IDs because their Draw fills them with zero.
		get{ return vparts_data != null? vparts_data.id:0;}
    }
    //Vパーツ　固有ID
	public long GetVPartsUniqID
    {
		get{ return vparts_data != null? vparts_data.uniq_id:0;}
    }

	// ユニット　Bid
	public int GetUnitBaseID
    {
		get{ return vparts_data != null ?vparts_data.unit_bid:0;}
    }
	//ユニット　固有ID
	public long GetUnitUniqID
	{
		get{ return vparts_data != null ?vparts_data.unit_id:0;}
	}
    

    protected void Start()
    {
        // OnClick runs on every tap, even when dimmed. selectAction runs only with drawn data and
        // while not dimmed, and receives uniq_id, which is 0 for trader entries.
        btnView.onClick = delegate (GameObject go)
        {
            if (OnClick != null)
            {
                OnClick();
            }
            if (selectAction != null && vparts_data != null)
			{
                if (!dimmed)
				{
                    selectAction(this, vparts_data.uniq_id);
				}
			}
		};
	}

    private void Awake()
    {
        if (iconUnit != null)
        {
            iconUnit.gameObject.SetActive(false);
        }
        if (sprState != null)
        {
            sprState.gameObject.SetActive(false);
        }
        // Colours are captured once, including inactive children. GrayOut restores them by
        // position, so the widget list must keep the same order and count between the two calls.
        var btnWidgetList = btnView.GetComponentsInChildren<UIWidget>(true);
        for (int i = 0; i < btnWidgetList.Length; i++)
        {
            var item = btnWidgetList[i];
            this.defaultColorList.Add(item.color);
        }
    }

    /// <summary>
    /// proc is executed every frame; InitLongPress sets its Func on press and clears it on release,
    /// movement or completion.
    /// </summary>
    private void Update()
    {
        if (proc != null)
        {
            proc.Execute();
        }
    }

    private void OnDestroy()
    {        
    }


	/// <summary>
	/// プロパティ：ボタン状態
	/// </summary>
	/// <value>The state button.</value>
	public STATE State 
    {
	    get { return stateButton; }
	    set 
	    {
	        stateButton = value;
	        // The loop covers all four STATE values including MAX, and indexes past the end of
	        // rootStateButton are skipped.
	        for (int i = 0; i < Enum.GetValues(typeof(STATE)).Length; i++) {
	            if (rootStateButton!=null && i < rootStateButton.Length)
	            {
	                rootStateButton[i].SetActive(i == (int)value);
	            }
	        }
		}
	}

	// TraderVPartsItemDataで描画
	public void Draw(TraderVPartsItemData item_data)
    {
        // ユニットアイコン非表示
        if( iconUnit != null)
        {
            iconUnit.gameObject.SetActive(false);
        }

        if (sprState != null)
		{
			sprState.gameObject.SetActive(false);
		}
        // A new record is built for each trader draw: uniq_id and unit_id are 0 and lv is 1
        // whatever the source holds.
        this.vparts_data = new SSvInventoryArenaParts();

        if(item_data.vpartsInfo != null)
		{
			this.vparts_data.id	            = item_data.vpartsInfo.id;
			this.vparts_data.uniq_id	    = 0L;
			this.vparts_data.unit_bid	    = 0;
			this.vparts_data.unit_id	    = 0L;
			this.vparts_data.name	        = item_data.vpartsInfo.name;
			this.vparts_data.lv	            = 1;
			this.vparts_data.is_lock        = 0;
			this.vparts_data.equip	        = item_data.vpartsInfo.equip;
			this.vparts_data.rarity	        = item_data.vpartsInfo.rarity;
			this.vparts_data.attr	        = item_data.vpartsInfo.attr;
			this.vparts_data.m_type	        = item_data.vpartsInfo.m_type;
			this.vparts_data.m_val	        = item_data.vpartsInfo.m_val;
            this.vparts_data.sub	        = item_data.vpartsInfo.sub;
		}
        //Vパーツアイコン
        iconVParts.SetIcon(item_data.vpartsInfo.equip, 1, item_data.vpartsInfo.rarity);
        //Vパーツ名
        txtVPartsName.text = item_data.vpartsInfo.name;
        // txtSubEffectNum is optional in this overload; a null sub array counts as 0.
        if(txtSubEffectNum)
        {
            txtSubEffectNum.text = item_data.vpartsInfo.sub != null ? item_data.vpartsInfo.sub.Length.ToString() : "0" ;
        }

        InitLongPress();
    }

    // InventoryVPartsItemDataで描画
	public void Draw(InventoryVPartsItemData item_data, Action clickFunc)
	{
        OnClick = clickFunc;

        // The inventory record is kept as is, so its unit_id decides which unit icon DrawUnitIcon
        // shows.
        this.vparts_data = item_data.vpartsInfo;
        // When the card list is not loaded yet, it is requested and the unit icon drawn only on
        // success. On failure the icon keeps the state it had.
        if (UserInfo.Inst.CardList != null)
        {
            DrawUnitIcon();
        }
        else
        {
            UserInfo.Inst.UpdateCardList((success) =>
            {
                if (success)
                {
                    DrawUnitIcon();
                }
            });
        }

		//Vパーツアイコン
        iconVParts.SetIcon(item_data.vpartsInfo.equip, item_data.vpartsInfo.lv, item_data.vpartsInfo.rarity);
		//Vパーツ名
		txtVPartsName.text = item_data.vpartsInfo.name;
        txtSubEffectNum.text = item_data.vpartsInfo.sub != null ? item_data.vpartsInfo.sub.Length.ToString() : "0";
        STATE state_buf = STATE.NORMAL;

		bool is_enable = true;
		// ロック状態
		if (item_data.vpartsInfo.is_lock > 0)
		{
			// A locked part (is_lock above 0) gets DISABLE with its collider off; otherwise NORMAL
			// with the collider on.
			state_buf = STATE.DISABLE;
			is_enable = false;
		}
		State = state_buf;

		SetBtnEnable(is_enable);
        InitLongPress();
    }

    public void SetBtnEnable(bool isEnable)
    {
        // Turning the BoxCollider off stops touches reaching btnView; a button without one is left
        // alone.
        BoxCollider collider = btnView.GetComponent<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = isEnable;
        }
    }

    public void OpenVPartsDetail()
    {
        if (vparts_data != null)
        {
            VPartsDetailWindow.Open(vparts_data, (SSvInventoryArenaParts changed_vparts) =>
            {
                // Reassigning the saved index after the redraw runs its setter again, reapplying
                // the number and display type on top of the state Draw sets.
                int savedSelectIndex = SelectIndex;
                this.Draw(TraderInfoExtentions.MakeInventoryVPartsItemData(changed_vparts), OnClick);
                SelectIndex = savedSelectIndex;
            });
        }
    }

    public SSvCard GetDrawingIconCard()
    {
        // A card is returned only while the unit icon is active and holds a card whose bid is
        // above 0.
        if (iconUnit != null && iconUnit.gameObject.activeSelf && iconUnit.CardData != null && iconUnit.CardData.bid > 0)
        {
            return iconUnit.CardData;
        }

        return null;
    }

    private void DrawUnitIcon()
    {
        SSvCard card = null;
        if (vparts_data != null && vparts_data.unit_id > 0)
        {
            // unit_id 0 skips the lookup, leaving card null so the icon is hidden.
            card = UserInfo.Inst.CardList.Find(t => t.uniq_id == vparts_data.unit_id);
        }

        if (card != null)
        {
            // Reference comparison: if this same card object is already shown, Setup is not
            // repeated.
            if (GetDrawingIconCard() == card)
            {
                return;
            }

            iconUnit.gameObject.SetActive(true);
            iconUnit.Setup(card);
        }
        else
        {
            iconUnit.gameObject.SetActive(false);
        }
    }

    #region 表示切替


    private void ChangeDisplayType(STATE type)
    {
        // displayTypes must hold at least three entries; only the one matching type is left
        // active.
        for (int i = 0; i < (int)STATE.MAX; ++i)
        {
            this.displayTypes[i].SetActive((int)type == i);
        }

        // Only DISABLE changes the listener and UIButtonScale; the other types leave them as they
        // are.
        if (type == STATE.DISABLE)
        {
            this.btnView.enabled = false;
            UIButtonScale scale = this.btnView.GetComponent<UIButtonScale>();
            if (scale)
                scale.enabled = false;
        }

    }
    #endregion

    private Procedure proc = new Procedure();

    private void InitTap()
    {
    }

    private float longPressCounter = 0f;
    public float longPressTime = 0.5f;

    /// <summary>
    /// ロングプレス対応（ホールド対応）タップを外しても有効
    /// </summary>
    private void InitLongPress()
    {
        // Each Draw assigns this handler anew, replacing the previous one instead of adding to it.
        btnView.onPress = (GameObject self, bool isPressed) =>
        {
            if (isPressed && !this.dimmed)
            {
                // The press-start position is compared every frame to notice the list moving under
                // the finger.
                var defaultPosition = this.transform.position;
                proc.Func = () =>
                {
                    // Moving more than 0.01 units clears the Func and resets the counter.
                    if (Vector3.Distance(this.transform.position, defaultPosition) > 0.01f)
                    {
                        // 位置が変わったらタップを中止
                        proc.Func = null;
                        this.longPressCounter = 0f;
                    }
                    this.longPressCounter += Time.deltaTime;
                    // Example: with longPressTime 0.5 and about 0.0167 s per frame at 60 frames
                    // per second, the detail opens on roughly the 31st held frame.
                    if (this.longPressCounter > longPressTime)
                    {
                        var dragScrollView = self.GetComponent<UIDragScrollView>();
                        if (dragScrollView != null)
                        {
                            // Sending OnPress false to the UIDragScrollView ends the press it is
                            // forwarding before the detail window opens.
                            dragScrollView.SendMessage("OnPress", false);
                        }
                        // ロングプレス完了
                        OpenVPartsDetail();
                        this.longPressCounter = 0f;
                        proc.Func = null;
                    }
                };
            }
            else
            {
                // Releasing, or pressing while dimmed, stops and resets the timer, so a short tap
                // never opens the detail.
                proc.Func = null;
                this.longPressCounter = 0f;
            }
        };
    }

    public Color grayOutColor;

    private List<Color> defaultColorList = new List<Color>();
    // グレーアウト
    public bool GrayOut
    {
        set
        {
            int colorCount = 0;
            var btnWidgetList = btnView.GetComponentsInChildren<UIWidget>(true);
            for (int i = 0; i < btnWidgetList.Length; i++)
            {
                var item = btnWidgetList[i];
                if (value)
                {
                    // グレーアウト色に変える
                    item.color = grayOutColor;
                }
                else
                {
                    // Colours are restored in the order Awake recorded them, one per widget.
                    var m = this.defaultColorList[colorCount++];
                    item.color = m;
                }
            }
            // Graying out also sets dimmed and turns off the scale effect and collider; clearing
            // reverses all three.
            this.Dimmed = value;
            btnView.GetComponent<UIButtonScale>().enabled = !value;
            this.SetBtnEnable(!value);
        }
    }


    // 押せない状態
    private bool dimmed;
    /// <summary>
    /// Write-only; dimmed is read by the tap handler and the long-press handler.
    /// </summary>
    public bool Dimmed
    {
        set { dimmed = value; }
    }
}
