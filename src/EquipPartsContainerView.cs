/*
 * Renders one parts item as a selectable tile. The three SetData overloads chain from an inventory
 * entry, to a parts id, to the base data itself, which sets the sprites, the name, the
 * equipping-unit icon, the status badge and the click and press handlers. A tap calls selectAction
 * with the stored unique id. Holding still for longPressTime seconds opens the parts detail
 * window; the hold is timed by a Procedure that Update runs each frame. The dimmed state blocks
 * selection, and ChangeDisplayType switches which displayTypes object is visible.
 */
using UnityEngine;

public class EquipPartsContainerView : MonoBehaviour
{
	public enum PartsIconStatus
	{
		NONE,
		EQUIPMENT,
		EQUIPMENT_OTHER,
		COSTOVER,
		SELECTED
	}

	/// <summary>
	/// Indexes displayTypes. MAX equals 3, the number of visible states that ChangeDisplayType
	/// loops over.
	/// </summary>
	private enum DisplayType
	{
		NORMAL,
		SELECTED,
		DIMMED,
		MAX
	}

	private const string SelectedSpriteName = "cmnbtn_cont_base_green_active_btn";

	private const string UnSelectedSpriteName = "cmnbtn_cont_base_green_btn";

	public System.Action<EquipPartsContainerView, long> selectAction;

	public Color grayOutColor;

	[SerializeField]
	private BoxCollider touchCollider;

	[SerializeField]
	private GameObject[] displayTypes;

	[SerializeField]
	private UISprite typeSprite;

	[SerializeField]
	private UISprite slotSprite;

	[SerializeField]
	private UILabel partsName;

	[SerializeField]
	private UISprite effectIconRight;

	[SerializeField]
	private UISprite effectIconLeft;

	[SerializeField]
	private UILabel selectIndex;

	[SerializeField]
	private GameObject lockIcon;

	[SerializeField]
	private UISprite stateSpr;

	[SerializeField]
	private IconBaseV2 equippingUnitIcon;

	[SerializeField]
	private UIEventListener select;

	private long uniqId;

	private int bid;

	private int unitBid;

	private long unitUniqID;

	private PartsIconStatus partsStatus;

	private bool dimmed;

	private float longPressCounter;

	public float longPressTime = 0.5f;

	private bool forceColliderDisable;

	private int selectIndexNum;

	/// <summary>
	/// Badge sprite for each status. NONE has no entry because the setter hides the badge instead.
	/// </summary>
	private readonly System.Collections.Generic.Dictionary<PartsIconStatus, string> StatusNameDir = new System.Collections.Generic.Dictionary<PartsIconStatus, string>
	{
		{
			PartsIconStatus.EQUIPMENT,
			"icon_equipment"
		},
		{
			PartsIconStatus.COSTOVER,
			"icon_costover"
		},
		{
			PartsIconStatus.EQUIPMENT_OTHER,
			"icon_unit_alert"
		},
		{
			PartsIconStatus.SELECTED,
			"icon_select"
		}
	};

	/// <summary>
	/// Widget colours captured in Awake, in GetComponentsInChildren order, so that GrayOut(false)
	/// can restore them by position.
	/// </summary>
	private System.Collections.Generic.List<Color> defaultColorList = new System.Collections.Generic.List<Color>();

	/// <summary>
	/// Holds the per-frame long-press check. Update executes it, and setting Func to null stops the
	/// check.
	/// </summary>
	private Procedure proc = new Procedure();

	public PartsIconStatus PartsStatus
	{
		get
		{
			return partsStatus;
		}
		// NONE hides the badge. Any other status shows it and, when the dictionary has an entry,
		// swaps its sprite.
		set
		{
			switch (value)
			{
			case PartsIconStatus.NONE:
				stateSpr.gameObject.SetActive(false);
				break;
			case PartsIconStatus.EQUIPMENT:
			case PartsIconStatus.EQUIPMENT_OTHER:
			case PartsIconStatus.COSTOVER:
			case PartsIconStatus.SELECTED:
			{
				stateSpr.gameObject.SetActive(true);
				string spriteName = null;
				if (StatusNameDir.TryGetValue(value, out spriteName))
				{
					stateSpr.spriteName = spriteName;
				}
				break;
			}
			}
			partsStatus = value;
		}
	}

	public int SelectIndex
	{
		get
		{
			return selectIndexNum;
		}
		// A positive value shows the number and switches to the SELECTED display; zero or less
		// hides the number and returns to NORMAL. If no label is assigned, the value is not stored
		// either.
		set
		{
			if (selectIndex == null)
			{
				return;
			}
			if (value > 0)
			{
				selectIndex.gameObject.SetActive(true);
				selectIndex.text = value.ToString();
				ChangeDisplayType(DisplayType.SELECTED);
			}
			else
			{
				selectIndex.gameObject.SetActive(false);
				ChangeDisplayType(DisplayType.NORMAL);
			}
			selectIndexNum = value;
		}
	}

	public long GetUniqID
	{
		get
		{
			return uniqId;
		}
	}

	public int GetBaseID
	{
		get
		{
			return bid;
		}
	}

	public int GetUnitBaseID
	{
		get
		{
			return unitBid;
		}
	}

	public long GetUnitUniqID
	{
		get
		{
			return unitUniqID;
		}
	}

	public bool GrayOut
	{
		// Graying out paints every child widget, inactive ones included, with grayOutColor.
		// Un-graying restores colours from defaultColorList index by index, so the set of child
		// widgets must match what Awake saw. It also updates the dimmed field that the tap handler
		// reads.
		set
		{
			int colorIndex = 0;
			UIWidget[] widgets = select.GetComponentsInChildren<UIWidget>(true);
			foreach (UIWidget widget in widgets)
			{
				if (value)
				{
					widget.color = grayOutColor;
					continue;
				}
				widget.color = defaultColorList[colorIndex++];
			}
			dimmed = value;
			select.GetComponent<UIButtonScale>().enabled = !value;
		}
	}

	private void Awake()
	{
		UIWidget[] widgets = select.GetComponentsInChildren<UIWidget>(true);
		foreach (UIWidget widget in widgets)
		{
			defaultColorList.Add(widget.color);
		}
	}

	private void Update()
	{
		if (proc != null)
		{
			proc.Execute();
		}
	}

	/// <summary>
	/// Copies the unit ids from the inventory entry, then continues through the id overload.
	/// </summary>
	public void SetData(SSvInventoryParts parts, SSvCard equipping_unit = null, PartsIconStatus status = PartsIconStatus.NONE, bool dimmed = false)
	{
		uniqId = parts.uniq_id;
		unitBid = parts.unit_bid;
		unitUniqID = parts.unit_id;
		SetData(parts.id, parts.uniq_id, equipping_unit, status, dimmed);
	}

	public void SetData(int bid, long uniqId = 0L, SSvCard equipping_unit = null, PartsIconStatus status = PartsIconStatus.NONE, bool dimmed = false)
	{
		this.uniqId = uniqId;
		SSvPartsBaseData powerUpBaseData = DataContext.GetPowerUpBaseData(bid);
		SetData(powerUpBaseData, equipping_unit, status, dimmed);
	}

	/// <summary>
	/// SelectIndex is reset to 0 before the final ChangeDisplayType call, so a dimmed tile ends on
	/// DIMMED rather than NORMAL.
	/// </summary>
	public void SetData(SSvPartsBaseData baseData, SSvCard equipping_unit = null, PartsIconStatus status = PartsIconStatus.NONE, bool dimmed = false)
	{
		typeSprite.spriteName = baseData.GetPartsIconName();
		slotSprite.spriteName = baseData.GetPartsSlotName();
		effectIconRight.spriteName = baseData.GetPartsIconName(1);
		effectIconLeft.spriteName = baseData.GetPartsIconName(2);
		partsName.text = baseData.name;
		bid = baseData.id;
		SelectIndex = 0;
		if (equippingUnitIcon != null)
		{
			if (equipping_unit != null)
			{
				// Illustration type is 1 when any of bns1, bns2 or bns3 is positive, and 0
				// otherwise.
				int illust_type = ((equipping_unit.bns1 > 0 || equipping_unit.bns2 > 0 || equipping_unit.bns3 > 0) ? 1 : 0);
				equippingUnitIcon.Init(equipping_unit.bid, -1, equipping_unit.uniq_id, equipping_unit.limit, illust_type, false, equipping_unit.p_chip_bid);
			}
			equippingUnitIcon.gameObject.SetActive(equipping_unit != null);
		}
		select.onClick = delegate
		{
			if (selectAction != null && !this.dimmed)
			{
				selectAction(this, uniqId);
			}
		};
		select.onPress = delegate(GameObject self, bool isPressed)
		{
			// Here dimmed is the SetData argument captured by the closure, not the field. A later
			// GrayOut therefore changes taps but not long presses. forceColliderDisable is checked
			// only on this path.
			if (isPressed && !forceColliderDisable && !dimmed)
			{
				// Position at press time. If the tile moves more than 0.01 units, for example when
				// the list scrolls, the callback is cleared and the counter reset.
				Vector3 partsPost = base.transform.position;
				proc.Func = delegate
				{
					if (Vector3.Distance(base.transform.position, partsPost) > 0.01f)
					{
						proc.Func = null;
						longPressCounter = 0f;
					}
					// Accumulates frame time. At 60 fps with the default 0.5 s, about 30 frames
					// pass before the detail window opens.
					if ((longPressCounter += Time.deltaTime) > longPressTime)
					{
						// Sends OnPress(false) to the drag-scroll view so that its press ends when
						// the detail window opens.
						UIDragScrollView dragScrollView = self.GetComponentInChildren<UIDragScrollView>();
						if (dragScrollView != null)
						{
							dragScrollView.SendMessage("OnPress", false);
						}
						EquipPartsDetailWindow.Open(bid);
						longPressCounter = 0f;
						proc.Func = null;
					}
				};
			}
			else
			{
				// A release, or a press that is blocked, cancels the pending hold.
				proc.Func = null;
				longPressCounter = 0f;
			}
		};
		PartsStatus = status;
		this.dimmed = dimmed;
		ChangeDisplayType((!dimmed) ? DisplayType.NORMAL : DisplayType.DIMMED);
	}

	public void SetTouchState(bool is_enable)
	{
		forceColliderDisable = !is_enable;
		if (touchCollider != null)
		{
			EventSound.EventSound eventSound = touchCollider.GetComponent<EventSound.EventSound>();
			if (eventSound != null)
			{
				eventSound.enabled = is_enable;
			}
		}
	}

	/// <summary>
	/// Activates only the displayTypes object whose index equals the type. DIMMED also turns off
	/// the select listener and the collider's button scale; the other types do not turn them back
	/// on.
	/// </summary>
	private void ChangeDisplayType(DisplayType type)
	{
		for (int i = 0; i < 3; i++)
		{
			displayTypes[i].SetActive((int)type == i);
		}
		if (type == DisplayType.DIMMED)
		{
			select.enabled = false;
			UIButtonScale buttonScale = touchCollider.GetComponent<UIButtonScale>();
			if ((bool)buttonScale)
			{
				buttonScale.enabled = false;
			}
		}
	}
}
