/*
 * Builds and drives a selection panel with two groups of toggles, one for attributes and one for
 * effects, plus a left and a right button. CreateWin instantiates the prefab, fills the labels
 * from localization keys, stores the selection and set level, then calls Init. Init wires the
 * close hook, the buttons and only those toggles that report themselves usable. Every user action
 * reaches the caller as one Action value through OnAction, and clicks or toggle changes while the
 * window is opening or closing are dropped. Conv maps both enums to and from integer ids, the
 * attribute ids being the ones passed to DataContext.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VPartsSelectWin : MonoBehaviour
{
	/// <summary>
	/// Receives every button click and toggle change. Read CurrentAttr or CurrentEffect in the
	/// handler to learn the new selection, since the field is updated before this is invoked.
	/// </summary>
	public Action<VPartsSelectWin.Action> OnAction;

	/// <summary>
	/// Runs from the WindowBase closed hook before the panel object is removed; Close replaces it.
	/// </summary>
	public System.Action OnClosed;

	private const string PrefabPath = "Assets/Design/MenuUI/MenuFlow/Vparts/Prefab/panel_vparts_select.prefab";

	private const string Group = "vparts_select";

	[SerializeField]
	private WindowBase winBase;

	[SerializeField]
	private UILabel txtTitle;

	[SerializeField]
	private UILabel txtMessageTop;

	[SerializeField]
	private UILabel txtMessageMiddle;

	[SerializeField]
	private UILabel txtMessageUnder;

	[SerializeField]
	private UIEventListener btnLeft;

	[SerializeField]
	private UIEventListener btnRight;

	[SerializeField]
	private UILabel txtBtnLeft;

	[SerializeField]
	private UILabel txtBtnRight;

	[SerializeField]
	private UIToggle[] toggleAttr;

	[SerializeField]
	private UIToggle[] toggleEffect;

	[SerializeField]
	private UnityEngine.GameObject[] objEquipParts;

	private VPartsSelectWin.VPARTS_ATTR currentAttr;

	private VPartsSelectWin.VPARTS_EFFECT currentEffect;

	/// <summary>
	/// Level passed to DataContext.ExistVPartsAttribute to decide which attribute toggles are
	/// usable. It must be set before Init runs, as CreateWin does.
	/// </summary>
	private int partsSetLV;

	/// <summary>
	/// Setting this property also moves the toggle checks to match. The toggle handlers write the
	/// field directly, so a user change does not push values back into the toggles.
	/// </summary>
	public VPartsSelectWin.VPARTS_ATTR CurrentAttr
	{
		get
		{
			return this.currentAttr;
		}
		set
		{
			this.currentAttr = value;
			this.SetToggleAttribure(this.currentAttr);
		}
	}

	public VPartsSelectWin.VPARTS_EFFECT CurrentEffect
	{
		get
		{
			return this.currentEffect;
		}
		set
		{
			this.currentEffect = value;
			this.SetToggleEffect(this.currentEffect);
		}
	}

	/// <summary>
	/// Shows only the object whose index equals the value and hides the rest. For example, 2 shows
	/// objEquipParts[2], and a value outside the array hides all of them. Null slots are skipped.
	/// </summary>
	public int EquipPart
	{
		set
		{
			for (int i = 0; i < this.objEquipParts.Length; i++)
			{
				if (this.objEquipParts[i])
				{
					this.objEquipParts[i].SetActive(i == value);
				}
			}
		}
	}

	public string Title
	{
		set
		{
			this.txtTitle.text = value;
		}
	}

	public string MessageAttribute
	{
		set
		{
			this.txtMessageTop.text = value;
		}
	}

	public string MessageEffect
	{
		set
		{
			this.txtMessageMiddle.text = value;
		}
	}

	public string MessageUnder
	{
		set
		{
			this.txtMessageUnder.text = value;
		}
	}

	public string LabelButtonLeft
	{
		set
		{
			this.txtBtnLeft.text = value;
		}
	}

	public string LabelButtonRight
	{
		set
		{
			this.txtBtnRight.text = value;
		}
	}

	public bool EnableButtonRight
	{
		set
		{
			this.btnRight.GetComponent<NGUIWidgetSwitch>().SetActive(value, false);
		}
	}

	/// <summary>
	/// Returns null if the prefab fails to load or lacks this component. A null or empty uiGroup
	/// falls back to the default group, and each null key falls back to the matching default
	/// localization key.
	/// </summary>
	public static VPartsSelectWin CreateWin(string uiGroup, Action<VPartsSelectWin.Action> onAction, System.Action onClosed, int vpartsEquip, int setLV, string keyTitle = null, string keyMessageAttr = null, string keyMessageEffect = null, string keyMessageUnder = null, string keyBtnLeft = null, string keyBtnRight = null, bool activeButtonRight = false, VPartsSelectWin.VPARTS_ATTR selectAttr = VPartsSelectWin.VPARTS_ATTR.NONE, VPartsSelectWin.VPARTS_EFFECT selectEffect = VPartsSelectWin.VPARTS_EFFECT.NONE)
	{
		VPartsSelectWin vPartsSelectWin = null;
		if (string.IsNullOrEmpty(uiGroup))
		{
			uiGroup = "vparts_select";
		}
		GameObject gameObject = UIManager.InstantiatePanel("Assets/Design/MenuUI/MenuFlow/Vparts/Prefab/panel_vparts_select.prefab", uiGroup);
		if (gameObject != null)
		{
			vPartsSelectWin = gameObject.GetComponent<VPartsSelectWin>();
		}
		if (vPartsSelectWin != null)
		{
			vPartsSelectWin.OnAction = onAction;
			vPartsSelectWin.OnClosed = onClosed;
			vPartsSelectWin.EquipPart = vpartsEquip;
			vPartsSelectWin.CurrentAttr = selectAttr;
			vPartsSelectWin.currentEffect = selectEffect;
			// Must precede Init, because ToggleSetup queries attribute availability with this
			// level.
			vPartsSelectWin.partsSetLV = setLV;
			// The equip name is inserted as argument {0} of the localized attribute message.
			string text = DataContext.GetVPartsEquipName(vpartsEquip);
			if (text == null)
			{
				text = string.Empty;
			}
			vPartsSelectWin.Title = Localization.Get((keyTitle == null) ? "PRESENTBOX_VPARTS_SELECT_EFFECT_TITLE" : keyTitle);
			vPartsSelectWin.MessageAttribute = string.Format(Localization.Get((keyMessageAttr == null) ? "PRESENTBOX_VPARTS_SELECT_EFFECT_MESSAGE_ATTRIBUTE" : keyMessageAttr), text);
			vPartsSelectWin.MessageEffect = Localization.Get((keyMessageEffect == null) ? "PRESENTBOX_VPARTS_SELECT_EFFECT_MESSAGE_EFFECT" : keyMessageEffect);
			vPartsSelectWin.MessageUnder = string.Empty;
			vPartsSelectWin.LabelButtonLeft = Localization.Get((keyBtnLeft == null) ? "PRESENTBOX_VPARTS_SELECT_EFFECT_BUTTON_LEFT" : keyBtnLeft);
			vPartsSelectWin.LabelButtonRight = Localization.Get((keyBtnRight == null) ? "PRESENTBOX_VPARTS_SELECT_EFFECT_BUTTON_RIGHT" : keyBtnRight);
			vPartsSelectWin.EnableButtonRight = activeButtonRight;
			vPartsSelectWin.Init();
		}
		return vPartsSelectWin;
	}

	public void Close(System.Action onClosed)
	{
		this.OnClosed = onClosed;
		// The new callback runs from the closed hook set in Init, after which the panel object is
		// handed to UIManager for removal.
		this.winBase.Close(SECommonDef.NONE, true);
	}

	/// <summary>
	/// Despite its name, this also switches the toggle's widget on or off from DataContext,
	/// converting the enum to its id first. For example, ATK becomes id 1 and is checked at
	/// partsSetLV. A missing toggle or switch counts as unavailable. The enum value indexes
	/// toggleAttr directly, so the array needs a slot for every value, NONE included.
	/// </summary>
	public bool GetAttributeActive(VPartsSelectWin.VPARTS_ATTR attrType)
	{
		UIToggle uIToggle = this.toggleAttr[(int)attrType];
		if (uIToggle == null)
		{
			return false;
		}
		NGUIWidgetSwitch component = uIToggle.GetComponent<NGUIWidgetSwitch>();
		if (component == null)
		{
			return false;
		}
		bool flag = DataContext.ExistVPartsAttribute(VPartsSelectWin.Conv.ArenaDefAttr(attrType), this.partsSetLV);
		component.SetActive(flag, false);
		return flag;
	}

	/// <summary>
	/// Effect availability is read from the toggle's BoxCollider state, not from data. A missing
	/// toggle or collider counts as unavailable.
	/// </summary>
	public bool GetEffectActive(VPartsSelectWin.VPARTS_EFFECT effectType)
	{
		UIToggle uIToggle = this.toggleEffect[(int)effectType];
		BoxCollider boxCollider = (!uIToggle) ? null : uIToggle.GetComponent<BoxCollider>();
		return (!boxCollider) ? false : boxCollider.enabled;
	}

	/// <summary>
	/// Only flips the switch; unlike GetAttributeActive it does not consult DataContext.
	/// </summary>
	public void SetAttributeActive(VPartsSelectWin.VPARTS_ATTR attrType, bool bl)
	{
		UIToggle uIToggle = this.toggleAttr[(int)attrType];
		NGUIWidgetSwitch nGUIWidgetSwitch = (!uIToggle) ? null : uIToggle.GetComponent<NGUIWidgetSwitch>();
		if (nGUIWidgetSwitch)
		{
			nGUIWidgetSwitch.SetActive(bl, false);
		}
	}

	public void SetEffectActive(VPartsSelectWin.VPARTS_EFFECT effectType, bool bl)
	{
		UIToggle uIToggle = this.toggleEffect[(int)effectType];
		NGUIWidgetSwitch nGUIWidgetSwitch = (!uIToggle) ? null : uIToggle.GetComponent<NGUIWidgetSwitch>();
		if (nGUIWidgetSwitch)
		{
			nGUIWidgetSwitch.SetActive(bl, false);
		}
	}

	private void Init()
	{
		// On close the caller's callback runs first, then the panel is handed to UIManager for
		// removal.
		this.winBase.ClosedDelegate = delegate(WindowBase wb)
		{
			if (this.OnClosed != null)
			{
				this.OnClosed();
			}
			UIManager.RemoveUIObject(base.gameObject);
		};
		// Clicks with no listener, or while WindowBase reports opening or closing, are ignored.
		this.btnLeft.onClick = delegate(GameObject go)
		{
			if (this.OnAction != null && !this.winBase.IsClosing && !this.winBase.IsOpening)
			{
				this.OnAction(VPartsSelectWin.Action.CLICK_BUTTON_LEFT);
			}
		};
		this.btnRight.onClick = delegate(GameObject go)
		{
			if (this.OnAction != null && !this.winBase.IsClosing && !this.winBase.IsOpening)
			{
				this.OnAction(VPartsSelectWin.Action.CLICK_BUTTON_RIGHT);
			}
		};
		this.ToggleSetup();
		this.EffectToggleSetup();
	}

	private void ToggleSetup()
	{
		// Walks every enum value, NONE included, and hooks only toggles that GetAttributeActive
		// reports usable, which also switches each toggle's widget on or off as a side effect.
		// _attr is a fresh local on each pass, so each handler keeps its own value.
		foreach (object obj in Enum.GetValues(typeof(VPartsSelectWin.VPARTS_ATTR)))
		{
			VPartsSelectWin.VPARTS_ATTR _attr = (VPartsSelectWin.VPARTS_ATTR)((int)obj);
			if (this.GetAttributeActive(_attr))
			{
				EventDelegate.Add(this.toggleAttr[(int)_attr].onChange, delegate()
				{
					// onChange also fires when a toggle is unchecked or set again to the current
					// value. Only a newly checked attribute that differs from the current one is
					// recorded and reported.
					if (this.toggleAttr[(int)_attr].value && this.currentAttr != _attr)
					{
						// During opening or closing the change is not recorded, so currentAttr
						// keeps its old value even though the toggle now shows checked.
						if (this.winBase.IsClosing || this.winBase.IsOpening)
						{
							return;
						}
						SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
						this.currentAttr = _attr;
						if (this.OnAction != null)
						{
							this.OnAction(VPartsSelectWin.Action.CHANGED_TOGGLE_ATTRIBUTE);
						}
					}
				});
			}
		}
	}

	private void EffectToggleSetup()
	{
		foreach (object obj in Enum.GetValues(typeof(VPartsSelectWin.VPARTS_EFFECT)))
		{
			VPartsSelectWin.VPARTS_EFFECT _eff = (VPartsSelectWin.VPARTS_EFFECT)((int)obj);
			// Effect toggles are hooked only if their collider is enabled at the moment Init runs.
			if (this.GetEffectActive(_eff))
			{
				EventDelegate.Add(this.toggleEffect[(int)_eff].onChange, delegate()
				{
					if (this.toggleEffect[(int)_eff].value && this.currentEffect != _eff)
					{
						if (this.winBase.IsClosing || this.winBase.IsOpening)
						{
							return;
						}
						SeManager.PlaySE(SECommonDef.BUTTON_OK, false);
						this.currentEffect = _eff;
						if (this.OnAction != null)
						{
							this.OnAction(VPartsSelectWin.Action.CHANGED_TOGGLE_EFFECT);
						}
					}
				});
			}
		}
	}

	/// <summary>
	/// Checks the toggle at the index equal to the enum value and unchecks all others. For example,
	/// DEF (4) checks toggleAttr[4], and NONE checks slot 0.
	/// </summary>
	private void SetToggleAttribure(VPartsSelectWin.VPARTS_ATTR attrType)
	{
		for (int i = 0; i < this.toggleAttr.Length; i++)
		{
			if (this.toggleAttr[i])
			{
				this.toggleAttr[i].value = ((int)attrType == i);
			}
		}
	}

	private void SetToggleEffect(VPartsSelectWin.VPARTS_EFFECT effectType)
	{
		for (int i = 0; i < this.toggleEffect.Length; i++)
		{
			if (this.toggleEffect[i])
			{
				this.toggleEffect[i].value = ((int)effectType == i);
			}
		}
	}

	/// <summary>
	/// Two-way lookup between the selection enums and integer ids. The enum order does not follow
	/// the id order, so casting an enum to int does not give its id: ATK is 2 as an enum but id 1,
	/// and HP is 1 but id 4.
	/// </summary>
	public class Conv
	{
		private static readonly Dictionary<VPartsSelectWin.VPARTS_ATTR, int> VPartsAttrDir = new Dictionary<VPartsSelectWin.VPARTS_ATTR, int>
		{
			{
				VPartsSelectWin.VPARTS_ATTR.ATK,
				1
			},
			{
				VPartsSelectWin.VPARTS_ATTR.DEF,
				2
			},
			{
				VPartsSelectWin.VPARTS_ATTR.AGI,
				3
			},
			{
				VPartsSelectWin.VPARTS_ATTR.HP,
				4
			},
			{
				VPartsSelectWin.VPARTS_ATTR.CRT,
				5
			},
			{
				VPartsSelectWin.VPARTS_ATTR.CRT_DMG,
				6
			},
			{
				VPartsSelectWin.VPARTS_ATTR.ANM,
				7
			},
			{
				VPartsSelectWin.VPARTS_ATTR.ANM_REST,
				8
			},
			{
				VPartsSelectWin.VPARTS_ATTR.HIT,
				9
			},
			{
				VPartsSelectWin.VPARTS_ATTR.AVOID,
				10
			},
			{
				VPartsSelectWin.VPARTS_ATTR.GUARD,
				11
			}
		};

		private static readonly Dictionary<VPartsSelectWin.VPARTS_EFFECT, int> VPartsEffectDir = new Dictionary<VPartsSelectWin.VPARTS_EFFECT, int>
		{
			{
				VPartsSelectWin.VPARTS_EFFECT.HP,
				4
			},
			{
				VPartsSelectWin.VPARTS_EFFECT.ATK,
				1
			},
			{
				VPartsSelectWin.VPARTS_EFFECT.DEF,
				2
			},
			{
				VPartsSelectWin.VPARTS_EFFECT.AGI,
				3
			},
			{
				VPartsSelectWin.VPARTS_EFFECT.CTR,
				5
			},
			{
				VPartsSelectWin.VPARTS_EFFECT.CTR_DMG,
				6
			},
			{
				VPartsSelectWin.VPARTS_EFFECT.ANM,
				7
			},
			{
				VPartsSelectWin.VPARTS_EFFECT.ANM_REST,
				8
			}
		};

		private static readonly Dictionary<int, VPartsSelectWin.VPARTS_ATTR> dicVPartsAttr = new Dictionary<int, VPartsSelectWin.VPARTS_ATTR>
		{
			{
				1,
				VPartsSelectWin.VPARTS_ATTR.ATK
			},
			{
				2,
				VPartsSelectWin.VPARTS_ATTR.DEF
			},
			{
				3,
				VPartsSelectWin.VPARTS_ATTR.AGI
			},
			{
				4,
				VPartsSelectWin.VPARTS_ATTR.HP
			},
			{
				5,
				VPartsSelectWin.VPARTS_ATTR.CRT
			},
			{
				6,
				VPartsSelectWin.VPARTS_ATTR.CRT_DMG
			},
			{
				7,
				VPartsSelectWin.VPARTS_ATTR.ANM
			},
			{
				8,
				VPartsSelectWin.VPARTS_ATTR.ANM_REST
			},
			{
				9,
				VPartsSelectWin.VPARTS_ATTR.HIT
			},
			{
				10,
				VPartsSelectWin.VPARTS_ATTR.AVOID
			},
			{
				11,
				VPartsSelectWin.VPARTS_ATTR.GUARD
			}
		};

		private static readonly Dictionary<int, VPartsSelectWin.VPARTS_EFFECT> dicVPartsEffect = new Dictionary<int, VPartsSelectWin.VPARTS_EFFECT>
		{
			{
				4,
				VPartsSelectWin.VPARTS_EFFECT.HP
			},
			{
				1,
				VPartsSelectWin.VPARTS_EFFECT.ATK
			},
			{
				2,
				VPartsSelectWin.VPARTS_EFFECT.DEF
			},
			{
				3,
				VPartsSelectWin.VPARTS_EFFECT.AGI
			},
			{
				5,
				VPartsSelectWin.VPARTS_EFFECT.CTR
			},
			{
				6,
				VPartsSelectWin.VPARTS_EFFECT.CTR_DMG
			},
			{
				7,
				VPartsSelectWin.VPARTS_EFFECT.ANM
			},
			{
				8,
				VPartsSelectWin.VPARTS_EFFECT.ANM_REST
			}
		};

		/// <summary>
		/// Values without an entry, such as NONE, yield 0, because a failed TryGetValue leaves the
		/// default in result.
		/// </summary>
		public static int ArenaDefAttr(VPartsSelectWin.VPARTS_ATTR attr)
		{
			int result = 0;
			if (VPartsSelectWin.Conv.VPartsAttrDir.TryGetValue(attr, out result))
			{
				return result;
			}
			return result;
		}

		/// <summary>
		/// An unknown id yields NONE, because a failed TryGetValue sets result to the enum default,
		/// which is NONE.
		/// </summary>
		public static VPartsSelectWin.VPARTS_ATTR VpartsAttr(int arenadefAttr)
		{
			VPartsSelectWin.VPARTS_ATTR result = VPartsSelectWin.VPARTS_ATTR.NONE;
			if (VPartsSelectWin.Conv.dicVPartsAttr.TryGetValue(arenadefAttr, out result))
			{
				return result;
			}
			return result;
		}

		/// <summary>
		/// Effects use the same scheme: HP maps to 4, and an unmapped value such as NONE gives 0.
		/// Ids 1 to 8 line up with the attribute ids.
		/// </summary>
		public static int ArenaDefParamType(VPartsSelectWin.VPARTS_EFFECT eff)
		{
			int result = 0;
			if (VPartsSelectWin.Conv.VPartsEffectDir.TryGetValue(eff, out result))
			{
				return result;
			}
			return result;
		}

		public static VPartsSelectWin.VPARTS_EFFECT VpartsEffect(int arenadefParamType)
		{
			VPartsSelectWin.VPARTS_EFFECT result = VPartsSelectWin.VPARTS_EFFECT.NONE;
			if (VPartsSelectWin.Conv.dicVPartsEffect.TryGetValue(arenadefParamType, out result))
			{
				return result;
			}
			return result;
		}
	}

	/// <summary>
	/// Values are used as indexes into toggleAttr, so the order here decides which toggle slot each
	/// attribute uses.
	/// </summary>
	public enum VPARTS_ATTR
	{
		NONE,
		HP,
		ATK,
		AGI,
		DEF,
		HIT,
		CRT,
		CRT_DMG,
		ANM_REST,
		ANM,
		AVOID,
		GUARD
	}

	/// <summary>
	/// Values are used as indexes into toggleEffect, so the order here decides which toggle slot
	/// each effect uses.
	/// </summary>
	public enum VPARTS_EFFECT
	{
		NONE,
		HP,
		ATK,
		DEF,
		AGI,
		CTR,
		CTR_DMG,
		ANM,
		ANM_REST
	}

	/// <summary>
	/// Kind of event passed to OnAction. The toggle kinds are sent only after the matching current
	/// field has been updated.
	/// </summary>
	public enum Action
	{
		CLICK_BUTTON_LEFT,
		CLICK_BUTTON_RIGHT,
		CHANGED_TOGGLE_ATTRIBUTE,
		CHANGED_TOGGLE_EFFECT
	}
}
