/*
 * Drives one card icon in a list. It loads the card texture and shows the frame, lock,
 * limit-break, pilot face, sort value, cost and overlay effects, and it handles click and
 * long-press. Setup(SSvCard) works out whether the pilot chip is designated to the card, then
 * forwards to the long Setup. That overload resets the overlay flags, turns overlays on by card
 * type, applies the lock state and ends by calling SetIconDepth. Gray-out always ends in SetColor,
 * which hides overlays while grayed and restores them from per-effect state flags. Update runs the
 * long-press Procedure and the supply countdown each frame, and OpenDetail's close callback
 * refreshes the lock, sort text and effects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SortAndFilterDef;

/// <summary>
/// SetEffect finds its owner through the icon texture's parent, so this component is expected on
/// the parent of cardIcon. Setup always reads a UIEventListener from cardIcon.
/// </summary>
public class IconBaseManager : MonoBehaviour
{
	/// <summary>
	/// Frame state for the icon. Values are looked up in IconTypeDir. SetUpInit, Locked and None
	/// have no entry there, so SetIconTypeCore hides the frame sprite for them.
	/// </summary>
	public enum IconType
	{
		SetUpInit = -1,
		Unselectable,		// 未選択でグレーアウト
		SelectedNum,		// 選択済み（数字）
		Selected,			// 選択済み（Max）
		Team,
		Base,
		NotSell,
		NameUsed,
		Locked,
		NotEvolve,
		CostOver,
		Selecting,			// 未選択で通常表示
		NotReinforce,		//編成不可
		BaseUnselectableFromCrossOmega,
		//以下、枠無し専用
		None,				// 枠無し（グレーアウトしない）
	};

	/// <summary>
	/// Badge drawn by SetIconUniq. None has no entry in IconUniqDir, so choosing it hides the badge
	/// sprite.
	/// </summary>
	public enum IconUniq
	{
		None,
		LimitedBreak,
		OmegaAwake,
		LimitAndOmega,
		CrossOmegaCombin,
		CrossOmegaCombinAwakeOmega,
	};

	/// <summary>
	/// Frame sprite per IconType. Several types share one sprite name, and any type missing from
	/// this table hides selectTextBg instead of changing its sprite.
	/// </summary>
	public readonly Dictionary<IconType, string> IconTypeDir = new Dictionary<IconType, string>
	{
		{ IconType.Unselectable,		"unit_icon_noselect" },
		{ IconType.Selected,			"unit_icon_select" },
		{ IconType.SelectedNum,			"cmnwind_detail_waku_o" },
		{ IconType.Team,				"unit_icon_organization" },
		{ IconType.Base,				"unit_icon_base" },
		{ IconType.NotSell,				"unit_icon_no_sell" },
		{ IconType.NameUsed,			"unit_icon_no_organization" },
		{ IconType.NotEvolve,			"unit_icon_no_evolve" },
		{ IconType.CostOver,			"unit_icon_cost_over" },
		{ IconType.Selecting,			"unit_icon_selecting" },
		{ IconType.NotReinforce,		"unit_icon_noselect" },
		{ IconType.BaseUnselectableFromCrossOmega, "unit_icon_noselect" },
	};
	/// <summary>
	/// Invoked from OpenDetail's close callback with the card's uniq_id and the lock state returned
	/// by the detail screen.
	/// </summary>
	private Action<long, int> onCloseAction;

    [SerializeField]
	private UITexture cardIcon;
	[SerializeField]
	private UILabel selectText;
    [SerializeField]
    private UISprite limitIcon;
    [SerializeField]
    private UISprite selectTextBg;
    [SerializeField]
    private UISprite sprIconUniq;
    [SerializeField]
    private UILabel sortText;
    [SerializeField]
    private GameObject lockIcon;
    [SerializeField]
    private GameObject specificIcon;
    [SerializeField]
    private UITexture pilotElementTex;
    [SerializeField]
    private GameObject supplyIcon;//補給中アイコン
    [SerializeField]
    private UILabel supplyText;
    [SerializeField]
    private GameObject omegaSkillEffect;
    [SerializeField]
    private GameObject crossOmegaSkillEffect;//クロスオメガエフェクト
    [SerializeField]
    private GameObject taikiEffect;
    [SerializeField]
    private GameObject shipActionEffect;
    [SerializeField]
    private GameObject designatedEffect;//勲章着用中エフェクト
    [SerializeField]
    private GameObject itemIcon;

    [SerializeField]
    private GameObject sprDark;

    [SerializeField]
    private UILabel txtCost;

    [SerializeField]
    private UILabel sortTextCost;
    [SerializeField]
    private UISprite sprCost;
    [SerializeField]
    private UITexture[] texCost;

    /// <summary>
    /// Tint that SetColor applies to the icon, pilot face, limit sprite and specific widget while
    /// grayed; otherwise they are set to white.
    /// </summary>
    public Color grayOutColor = Color.gray;

	private int cardType;
	private int cardBID;
	public int CardType {
		get { return cardType; }
	}
	public int CardBID {
		get { return cardBID; }
	}

	private long cardUID;
	public long CardUID {
		get { return cardUID; }
	}

	private int cardUserID;

	private SSvCard card;
	public SSvCard CardData {
		get { return card; }
	}

	private UnitSortType currentSortType;

	/// <summary>
	/// iconType is the frame currently shown. iconType_setup is the frame last requested through
	/// SetIconType, kept so SetLockType can restore it after a lock change.
	/// </summary>
	private IconType iconType					= IconType.SetUpInit;
	private IconType  iconType_setup			= IconType.SetUpInit;
	public IconType GetIconType {
		get { return iconType; }
	}

	private IconUniq iconUniq = IconUniq.None;
	public IconUniq GetIconUniq {
		get { return iconUniq; }
	}

	/// <summary>
	/// grayOutType is the applied gray-out; grayOutType_setup is the caller's request from
	/// SetIconType, used again when the lock state changes.
	/// </summary>
	private bool grayOutType				= false;
	private bool grayOutType_setup			= false;
	public bool GrayOutType {
		// Either source grays the icon. For example, grayOutType false with selectMaxGrayOut true
		// still reports true.
		get { return grayOutType || selectMaxGrayOut; }
	}

	/// <summary>
	/// SetSelectMaxGrayOut only stores this value; SelectMaxGrayOut stores it and repaints
	/// immediately.
	/// </summary>
	private bool selectMaxGrayOut			= false;

	/// <summary>
	/// -1 means no selection number; SetIconTypeCore hides selectText in that case.
	/// </summary>
	private int selectIdx					= -1;
	public int GetSelectIdx {
		get { return selectIdx; }
	}

	public readonly Dictionary<IconUniq, string> IconUniqDir = new Dictionary<IconUniq, string>
	{
		{ IconUniq.LimitedBreak,				"unit_icon_limited_break" },
		{ IconUniq.OmegaAwake,					"unit_icon_evolve_omega" },
		{ IconUniq.LimitAndOmega,				"unit_icon_evolve_limitbreak_omega" },
		{ IconUniq.CrossOmegaCombin,			"unit_icon_crossomega" },
		{ IconUniq.CrossOmegaCombinAwakeOmega,	"unit_icon_crossomega_omega" },
	};

	public class TextStateDisp
	{
		public string bgSprite;
		public string frameSprite;

		public TextStateDisp(string bg,string frame)
		{
			bgSprite = bg;
			frameSprite = frame;
		}
	}

	/// <summary>
	/// Limit-break sprite by limit level 1 to 4, with 100 used for any card carrying a bonus
	/// (medal). The medal key wins over the level, so limit 3 with a medal reads key 100.
	/// </summary>
	public static readonly Dictionary<int, string> LimitTypeDir = new Dictionary<int, string>
	{
		{ 1,		"card_detail_limit_break_a" },
		{ 2,		"card_detail_limit_break_b" },
		{ 3,		"card_detail_limit_break_c" },
		{ 4,		"card_detail_limit_break_d" },
		{ 100,		"card_detail_limit_break_medal" },
	};
	/// <summary>
	/// Seconds a press must be held before the detail opens. The field is static, so it is shared
	/// by every icon.
	/// </summary>
	public static float LongPressTime		= 0.5f;
	private float longPressCounter			= 0;

	/// <summary>
	/// Executed every Update. Its Func is installed when a press starts and cleared on release, on
	/// movement or after the detail opens.
	/// </summary>
	private Procedure proc					= new Procedure();
	private bool lockStateFlag				= false;
	public bool LockStateFlag {
		get { return lockStateFlag; }
	}
    private bool showLockIcon				= true;

	private bool isPvp						= false;
	/// <summary>
	/// While true, UpdateSupply polls the defeat event each frame.
	/// </summary>
	private bool isSupplying				= false;	//被撃破イベント補給中。専用のSetterしか使わないこと
    /// <summary>
    /// These flags record whether each overlay should be visible, so SetColor can bring an overlay
    /// back after gray-out has hidden its GameObject.
    /// </summary>
    private bool omegaSkillEffectState;//オメガスキル所有（UI更新用表示フラグ管理）
    private bool crossOmegaSkillEffectState;//クロスオメガフィニッシャー所持（UI更新用表示フラグ管理）
    private bool taikiEffectState;//泰姫巨馬判定（UI更新用表示フラグ管理）
    private bool shipActionEffectState;//オメガ艦（UI更新用表示フラグ管理）
    private bool designatedEffectState;//指名有効（UI更新用表示フラグ管理）
    /// <summary>
    /// Cached overlay textures, re-layered by SetIconDepth. The cross-omega overlay has several
    /// textures, one for each child.
    /// </summary>
    private UITexture texOmegaSkillEffect;
    private UITexture[] texCrossOmegaSkillEffect;
    private UITexture texTaikiEffect;
    private UITexture texShipActionEffect;
    private UITexture texDesignatedEffect;
    private Action<bool, long> belong_team_change_delegate = null;

	/// <summary>
	/// Label that SortText writes to. It starts as sortText, and SetVcost switches it to
	/// sortTextCost.
	/// </summary>
	private UILabel dispSort;
	/// <summary>
	/// When set, clicks report this card instead of the one captured by Setup. Nothing in this
	/// class clears it once set.
	/// </summary>
	private AppendCardInfoData m_appendCardInfo;
	/// <summary>
	/// Scratch data reused by SetSortInfo. It is created in Awake so it exists before any sort
	/// value is computed.
	/// </summary>
	private CardUtilData workInstance;

    /// <summary>
    /// Stays -1 until SetVcost runs with a cost label assigned.
    /// </summary>
    public int Vcost { get; private set; }

	/// <summary>
	/// Static helper that toggles named overlay children under an icon texture. It first hides the
	/// cross-omega, omega, taiki and designated children, then re-enables each one that the unit
	/// base data and flags allow; captain ids go to SetShipActionEffect. Overlays are placed at the
	/// icon depth plus 3, so icon depth 10 gives 13. Without a UITexture the depth is -1, and the
	/// depth &gt; 0 checks then skip re-layering.
	/// </summary>
	public static void SetEffect(Transform tex, int bid, bool omega_awake = false, bool isCrossOmega = false, bool isDesignated = false)
	{
		// Null when the texture's parent has no manager. In that case only the child GameObjects
		// are toggled and no state flags or colors change.
		var mOwner = tex.parent.GetComponent<IconBaseManager>();
		var crossOmegaEffects = tex.Find("crossomega_effects");
		var crossOmegaEffect = crossOmegaEffects == null ? null : crossOmegaEffects.gameObject;
		if (crossOmegaEffect)
		{
			crossOmegaEffect.SetActive(false);
		}

		var omegaEffects = tex.Find("omegaskill_effects");
		var taikiEffects = tex.Find("taiki_effects");
        var designatedEffects = tex.Find("tex_onlyframe");//勲章装着時画像
        var omegaEffect = omegaEffects == null ? null : omegaEffects.gameObject;
		var taikiEffect = taikiEffects == null ? null : taikiEffects.gameObject;
        var designatedEffect = designatedEffects == null ? null : designatedEffects.gameObject;

        if (omegaEffect)
		{
			omegaEffect.SetActive(false);
		}
		if (taikiEffect)
		{
			taikiEffect.SetActive(false);
		}
        if (designatedEffect)
        {
            designatedEffect.SetActive(false);
        }

        var unitBase = DataContext.GetUnitBaseData(bid, true);
		var captainBase = (SSvCaptainBaseData)null;

		var unitIcon = tex.GetComponent<UITexture>();
		var depth = (unitIcon != null) ? (unitIcon.depth + 3) : (-1);	//intの拡張のほうにはnullがないため、ここでは-1で計算を無効にするように指定

		if (unitBase != null)
		{
			// The cross-omega overlay needs the caller's flag, a cross-omega finisher in the base
			// data and the child object.
			if (isCrossOmega && StructDefExtentions.HasCrossOmegaFinisher(unitBase) && crossOmegaEffect)
			{
				crossOmegaEffect.SetActive(true);

				var texList = crossOmegaEffect.transform.GetComponentsInChildren<UITexture>();
				if (texList != null && depth > 0)
				{
					foreach (var tex_ in texList)
					{
						tex_.depth = depth;
					}
				}
			}

			// The omega overlay needs a nonzero skl_f_omega in the base data and the caller's
			// omega_awake flag.
			if (unitBase.skl_f_omega > 0 && omega_awake && omegaEffect)
			{
				omegaEffect.SetActive(true);

				var texOmegaEffect = omegaEffect.transform.GetChild(0).GetComponent<UITexture>();
				if (texOmegaEffect != null && depth > 0)
				{
					texOmegaEffect.depth = depth;
				}
			}

			// Units whose grow_type is 2 get the taiki overlay whatever flags are passed.
			if (unitBase.grow_type == 2 && taikiEffect)
			{
				taikiEffect.SetActive(true);

				UITexture texTaikiEffect = taikiEffect.GetComponent<UITexture>();
				if (texTaikiEffect != null && depth > 0)
				{
					texTaikiEffect.depth = depth;
				}
			}

			// A designated card only activates the GameObject here; the SetColor call at the end
			// sees it active and sets designatedEffectState. A non-designated card clears only the
			// owner's flag, because the object was already hidden above.
			if (isDesignated)
			{
				if (designatedEffect)
				{
					designatedEffect.SetActive(true);
				}
			}
			else if(mOwner != null)
			{
				mOwner.designatedEffectState = false;
			}
		}
		else if (DataContext.IsCaptainBaseData(bid) && ((captainBase = DataContext.GetCaptainBaseData(bid)) != null))
		{
			SetShipActionEffect(captainBase, tex, omegaEffect, depth);
		}

		// Re-applies the owner's gray-out. Because SetColor records any active overlay as wanted,
		// the overlays enabled above survive later gray-out toggles.
		if(mOwner != null)
		{
			mOwner.SetColor(mOwner.GrayOutType);
		}
	}

	/// <summary>
	/// Shows the "shipaction_effects" child only for action captains, and also enables the omega
	/// overlay. If that child is missing, the method returns before touching the omega overlay.
	/// </summary>
	private static void SetShipActionEffect(SSvCaptainBaseData captainBase, Transform baseTex, GameObject omegaEffect, int baseDepth)
	{
		var shipActionEffect = baseTex.Find("shipaction_effects");
		if (shipActionEffect == null)
		{
			return;
		}

		bool isCaptainActionEffect = StructDefExtentions.IsAction(captainBase);
		shipActionEffect.gameObject.SetActive(isCaptainActionEffect);
		if (! isCaptainActionEffect)
		{
			return;
		}

		UITexture shipActionTex = shipActionEffect.gameObject.GetComponent<UITexture>();
		if (shipActionTex != null && baseDepth > 0)
		{
			shipActionTex.depth = baseDepth;
		}

		if (omegaEffect)
		{
			omegaEffect.SetActive(true);

			var texOmegaEffect = omegaEffect.transform.GetChild(0).GetComponent<UITexture>();
			if (texOmegaEffect != null && baseDepth > 0)
			{
				texOmegaEffect.depth = baseDepth;
			}
		}
	}
	
	/**
	 * 限界解放とパイロット交換の情報変更
	 */
	public static void setLimitBreakAndPilotChange(UISprite sprLimit ,UITexture texPilot, int limit_break , bool is_medal , int pilot_element_bid)
	{
		// Static version of the limit and pilot logic in Setup for widgets without a manager. With
		// limit_break above 0 the sprite is shown, but a level with no table entry, such as 5
		// without a medal, keeps whatever sprite name it had. A pilot id of 0 or less hides the
		// face and drops its texture.
		if(limit_break > 0){
			sprLimit.gameObject.SetActive(true);
			string limitSprName = string.Empty;
			if (LimitTypeDir.TryGetValue(is_medal? 100:limit_break, out limitSprName))
			{
				sprLimit.spriteName = limitSprName;
			}
		}
		else{
			sprLimit.gameObject.SetActive(false);
		}
		
		//パイロットフェイス
		if(pilot_element_bid > 0){
			texPilot.gameObject.SetActive(true);
			TextureLoader.SetID(texPilot,TextureUtil.Path.PILOT_ELEMENT_FACE,pilot_element_bid,null,true);
		}
		else{
			texPilot.gameObject.SetActive(false);
			texPilot.mainTexture = null;
		}
	}

	/// <summary>
	/// Runs before Setup. It hides the optional parts and caches the overlay textures that
	/// SetIconDepth re-layers.
	/// </summary>
	private void Awake()
	{
		this.dispSort = this.sortText;

		// 先に初期化
		workInstance = new CardUtilData();

		if (sortTextCost != null) {
			sortTextCost.gameObject.SetActive (false);
		}

		// The converter is static and is assigned when the first icon wakes, then shared by every
		// SetSortInfo call.
		if (IconBaseManager.cardConverter == null)
		{
			IconBaseManager.cardConverter = CardUtilData.SSvCardConverter<SSvCard>;
		}
		if (limitIcon != null)
		{
			limitIcon.gameObject.SetActive(false);
		}
		if (lockIcon != null)
		{
			lockIcon.gameObject.SetActive(false);
		}
		if (specificIcon != null)
		{
			specificIcon.gameObject.SetActive(false);
		}
		if (itemIcon != null)
		{
			itemIcon.SetActive(false);
		}

        if (crossOmegaSkillEffect)
        {
            // GetComponentsInChildren skips inactive children by default, so the textures are
            // collected before the overlay root is deactivated.
            texCrossOmegaSkillEffect = crossOmegaSkillEffect.transform.GetComponentsInChildren<UITexture>();
            crossOmegaSkillEffect.SetActive(false);
            this.crossOmegaSkillEffectState = false;
        }
        if (omegaSkillEffect)
        {
            // Assumes the omega overlay has at least one child, whose UITexture is the one that
            // gets layered.
            texOmegaSkillEffect = omegaSkillEffect.transform.GetChild(0).GetComponent<UITexture>();
            omegaSkillEffect.SetActive(false);
            this.omegaSkillEffectState = false;
        }
        if (taikiEffect)
        {
            texTaikiEffect = taikiEffect.GetComponent<UITexture>();
            taikiEffect.SetActive(false);
            this.taikiEffectState = false;
        }
		if (shipActionEffect != null)
		{
            texShipActionEffect = shipActionEffect.GetComponent<UITexture>();
            shipActionEffect.SetActive(false);
            this.shipActionEffectState = false;
        }
		if(designatedEffect != null)
		{
			texDesignatedEffect = designatedEffect.GetComponent<UITexture>();
			designatedEffect.SetActive(false);
			this.designatedEffectState = false;
        }
        // 初期化
        Vcost = -1;
	}

	/// <summary>
	/// Runs the long-press check first, then the supply timer, once per frame.
	/// </summary>
	private void Update()
	{
		if (proc != null)
		{
			proc.Execute();
		}
		if (isSupplying)
		{
			UpdateSupply();
		}
	}

	/// <summary>
	/// Ends supplying when the defeat-unit scene is not loaded or the remaining time is zero or
	/// less. Otherwise it writes the remaining time as hours, minutes and seconds.
	/// </summary>
	private void UpdateSupply()
	{
		var data = GetDefeatEventData();

		if (data == null)
		{
			SetSupply(false);
			return;
		}

		var time = data.GetSupplyingTime(cardUID);

		if (time <= 0)
		{
			SetSupply(false);
			return;
		}

		supplyText.text = TimeUtil.Time2String(time, TimeUtil.TIME_TYPE.HHMMSS);
	}

	/// <summary>
	/// Keeps the per-frame polling and the icon's visibility in step; supplyIcon must be assigned.
	/// </summary>
	public void SetSupply(bool flg)
	{
		isSupplying = flg;
		supplyIcon.SetActive(flg);
	}

	/// <summary>
	/// Adds the component to the card texture's GameObject, not to this one.
	/// </summary>
	public void AddComponent<T>() where T : Component
	{
		this.cardIcon.gameObject.AddComponent<T>();
	}

	// PT役職表示用である情報を追加する際はここへ追記する
	// (カード自体の情報だと思われるからType,bidなどとまとめたほうがメンテナンス的にきれいかも)
	public void AppendCardInfo(SSvCard card_){
		m_appendCardInfo = new AppendCardInfoData();
		m_appendCardInfo.card = card_;
	}
	private class AppendCardInfoData{
		public SSvCard card;
		public AppendCardInfoData(){
			this.card = null;
		}
	}

	/// <summary>
	/// Works out whether the card's pilot chip is personalized to this card, then forwards to the
	/// full Setup with dragging and max-detail turned off. When userId is -1, that overload
	/// re-reads the card from the user's list, so the list's values replace the fields passed from
	/// here.
	/// </summary>
	public void Setup(SSvCard card, Action<SSvCard, IconBaseManager> onClickCardDel = null, bool longPress = true, Action<long, int> onCloseAction = null, bool lockStateFlag=false, bool showLockIcon = true, int userId = -1, SSvInventoryPilotChip pilotChip_ = null)
	{
		this.card = card;
		bool is_medal = card.bns1 > 0 || card.bns2 > 0 || card.bns3 > 0;
		bool isDesignated = false;
		if (pilotChip_ == null)
		{
			if (card.p_chip_bid != 0)
			{
				// A uid of 0 means no specific chip instance is recorded. In that case, any owned
				// chip with the same base id that is personalized to this card's bid counts as
				// designated.
				int key = card.p_chip_uid;
				if (key == 0)
				{
					List<SSvInventoryPilotChip> tempList = UserInfo.Inst.PilotChipList.FindAll(t => t.b_id == card.p_chip_bid);
					foreach (var pilot in tempList)
					{
						if (pilot.personalize_id == card.bid)
						{
							isDesignated = true;
							break;
						}
					}
				}
				else
				{
					var pilotChip = UserInfo.Inst.PilotChipList.Find(t => t.u_id == card.p_chip_uid);
					if (pilotChip != null && pilotChip.personalize_id == card.bid)
					{
						isDesignated = true;
					}

				}
			}
		}
		else
		{
			if (pilotChip_.personalize_id == card.bid)
			{
				isDesignated = true;
			}
         }


        Setup(card.type, card.bid, card.uniq_id, card.limit, card.p_chip_bid, userId, onClickCardDel, card.is_lock, longPress, is_medal, onCloseAction, lockStateFlag, showLockIcon ,
            false,
            false,
            StructDefExtentions.HasOmegaFinisher(card),
            StructDefExtentions.HasCrossOmegaFinisher(card),
			isDesignated
		);
    }

	/**
	 * ソート表示を無効化(ステータス排他対応)
	 */
	public void DisableTxtSort()
	{
		if (sortText == null)
		{
			return;
		}

		this.sortText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Only turns the designated overlay on, never off. It matches the chip by the card field's
	/// p_chip_uid; that field is set by Setup(SSvCard) and OpenDetail, not by the full Setup.
	/// </summary>
	public void RenewDesignatedEffect(bool is_card_owner_)
	{
		if (!is_card_owner_)
		{
			return;
		}

		if(card != null && UserInfo.Inst.PilotChipList != null)
		{
			var pilotChip = UserInfo.Inst.PilotChipList.Find(t => t.u_id == card.p_chip_uid);
			if (pilotChip != null && pilotChip.personalize_id == card.bid)
			{
				if (designatedEffect != null)
				{
					designatedEffect.gameObject.SetActive(true);
					designatedEffectState = true;
				}
			}
		}
	}

	/// <summary>
	/// Full setup. It stores ids and callbacks, resets the overlays, turns overlays on by card
	/// type, sets the limit sprite, pilot face, lock and card texture, wires the click and
	/// long-press handlers, and finally re-layers the widgets.
	/// </summary>
	public void Setup(int cardType, int cardId, long uniqId, byte limit_break , int pilot_element_bid, int userId, Action<SSvCard, IconBaseManager> onClickCardDel = null, int locked = 0, bool longPress = true , bool is_medal = false,
		Action<long, int> onCloseAction = null, bool lockStateFlag = false, bool showLockIcon = true, bool addDragComponent = false, bool maxDetail = false, bool omegaAwake = false, bool crossOmega = false, bool isDesignated = false)
	{
		this.SortText = string.Empty;
		this.cardType = cardType;
		this.cardBID = cardId;
		this.cardUID = uniqId;
		this.cardUserID = userId;
		this.onCloseAction = onCloseAction;
		this.lockStateFlag = lockStateFlag;
		this.showLockIcon = showLockIcon;
		SSvCard card = null;
		// For the player's own cards (userId -1) with a real uid, current values from the card
		// list replace the passed limit, pilot, medal and omega arguments.
		if(userId == -1 && uniqId!=-1) {
			// もしカードデータ存在するなら引っ張っておく。
			card = UserInfo.Inst.CardList.Find(t => t.uniq_id==uniqId);
			if(card != null) {
				limit_break = card.limit; // 0~4
				pilot_element_bid = card.p_chip_bid;
				is_medal = card.bns1 > 0 || card.bns2 > 0 || card.bns3 > 0;
				omegaAwake = StructDefExtentions.HasOmegaFinisher(card);
				crossOmega = StructDefExtentions.HasCrossOmegaFinisher(card);
			}
		}

        // Clears every overlay flag and hides every overlay first, so an icon reused for another
        // card shows nothing stale.
        this.omegaSkillEffectState = false;
        this.taikiEffectState = false;
        this.shipActionEffectState = false;
        this.crossOmegaSkillEffectState = false;
        this.designatedEffectState = false;

        if (this.crossOmegaSkillEffect) { this.crossOmegaSkillEffect.SetActive(false); }
        if (this.omegaSkillEffect) { this.omegaSkillEffect.SetActive(false); }
        if (this.taikiEffect) { this.taikiEffect.SetActive(false); }
        if (this.shipActionEffect) { this.shipActionEffect.SetActive(false); }
        if (this.designatedEffect) { this.designatedEffect.SetActive(false); }

        SSvCaptainBaseData captainData = null;

		// Action captains get both the ship-action and omega overlays.
		if (cardType == (int)global::CardType.CAPTAIN)
		{
			var captainBase = DataContext.GetCaptainBaseData(cardBID);
			captainData = captainBase;

			if (captainBase != null && StructDefExtentions.IsAction(captainData))
			{
				if (this.shipActionEffect != null)
				{
					shipActionEffect.SetActive(true);
					this.shipActionEffectState = true;
				}

				if (this.omegaSkillEffect)
				{
					this.omegaSkillEffect.SetActive(true);
					this.omegaSkillEffectState = true;
				}
			}
		}

        if (cardType == (int)global::CardType.UNIT)
        {
            var unitBase = DataContext.GetUnitBaseData(cardBID);
            if (crossOmega && crossOmegaSkillEffect)
            {
                this.crossOmegaSkillEffect.SetActive(true);
                this.crossOmegaSkillEffectState = true;
            }
            if (omegaAwake && omegaSkillEffect)
            {
                this.omegaSkillEffect.SetActive(true);
                this.omegaSkillEffectState = true;
            }
            if (unitBase.grow_type == 2 && taikiEffect)
            {
                this.taikiEffect.SetActive(true);
                this.taikiEffectState = true;
            }

			// In the defeat-unit-select scene, the specific icon marks event bonus units and
			// switches its texture; elsewhere it marks units with the specific ability.
			var defeatEventData = GetDefeatEventData();

			if (defeatEventData == null)
			{
                this.specificIcon.SetActive(unitBase.IsSpecificAbility(StructDefExtentions.SpecificType));
            }
            else
            {
				bool bonusFlg = defeatEventData.IsBonus(cardBID);

				if (bonusFlg == true)
				{
					TextureLoader.SetBasename(this.specificIcon.GetComponent<UITexture>(), TextureUtil.Path.ABILITY_ICON, "sp01_base");
				}

				this.specificIcon.SetActive(bonusFlg);
            }

			// Without an explicit designation, the card field's pilot chip is checked instead.
			if (isDesignated)
			{
				if (designatedEffect != null)
				{
                    designatedEffect.gameObject.SetActive(true);
					this.designatedEffectState = true;
                }
			}
			else
			{
				RenewDesignatedEffect(true);
			}
		}
		else
		{
			this.specificIcon.SetActive(false);
		}

		// The limit sprite is only set for units, and it is shown only if IsUnitLimitBreakOK
		// allows it. Other card types with a limit above 0 leave the sprite as it was.
		if(limit_break > 0){
			if(cardType==(int)global::CardType.UNIT){
				limitIcon.gameObject.SetActive(StructDefExtentions.IsUnitLimitBreakOK(cardId));
				string limitSprName = string.Empty;
				if (LimitTypeDir.TryGetValue((is_medal? 100:limit_break), out limitSprName))
				{
					limitIcon.spriteName = limitSprName;
				}
			}
		}
		else{
			limitIcon.gameObject.SetActive(false);
		}
		//パイロットフェイス
		if (pilotElementTex != null) {
			if(pilot_element_bid > 0){
				pilotElementTex.gameObject.SetActive(true);
				TextureLoader.SetID(pilotElementTex,TextureUtil.Path.PILOT_ELEMENT_FACE,pilot_element_bid,null,true);
			}
			else{
				pilotElementTex.gameObject.SetActive(false);
				pilotElementTex.mainTexture = null;
			}
		}
		// Applied after the overlay flags are set, so the SetColor call it may trigger hides or
		// keeps the right overlays.
		SetLockType(locked);

        // ロード完了時に暗くしとくかチェックは貼る側でやる
        switch (cardType)
        {
            case (int)global::CardType.UNIT: TextureLoader.SetID(cardIcon, TextureUtil.Path.UNIT_ICON, cardBID); break;
            case (int)global::CardType.CAPTAIN: TextureLoader.SetID(cardIcon, TextureUtil.Path.CAPTAIN_ICON, cardBID); break;
            case (int)global::CardType.MANNING: TextureLoader.SetID(cardIcon, TextureUtil.Path.SUPPORT_ICON, cardBID); break;
            case (int)global::CardType.REINFORCE: TextureLoader.SetID(cardIcon, TextureUtil.Path.REINFORCE_ICON, cardBID); break;
        }

        // コールバック無しでロングプレス許可しないときは場合は
		// 枠もとれば判定ももう不要なのでコライダー自体無効にする
        if ((onClickCardDel == null) && !(longPress))
        {
			cardIcon.GetComponent<BoxCollider>().enabled = false;
        }

        // Replaces any earlier handler. It reports the local card found in the card list, which is
        // null for other users' cards, unless AppendCardInfo has supplied one.
        cardIcon.GetComponent<UIEventListener>().onClick
			= delegate(GameObject self)
		{
			if (onClickCardDel != null)
			{
				if (m_appendCardInfo == null) {
					onClickCardDel (card, this);
				} else if (m_appendCardInfo != null) {
					onClickCardDel (m_appendCardInfo.card, this);
				}
			}
		};


		if (addDragComponent)
		{
			cardIcon.gameObject.AddComponentOnce<UIDragScrollView>();
        }

		// A press records the icon's position and installs a per-frame check. Moving more than
		// 0.01 units or a finger move cancels it; otherwise time adds up until LongPressTime
		// passes, roughly 30 frames at 60 fps for 0.5 seconds. The scroll view is sent a release
		// first so it stops dragging before the detail opens.
		if (longPress)
		{
			cardIcon.GetComponent<UIEventListener>().onPress
				= delegate(GameObject self, bool isPressed)
			{
				if (isPressed)
				{
					var cardPos = transform.position;
					proc.Func = delegate()
					{
						if (Vector3.Distance(transform.position, cardPos) > 0.01f
							|| MenuUIExtentions.IsFingerMoved())
						{
							proc.Func = null;
							longPressCounter = 0;
						}

						if ((longPressCounter += Time.deltaTime) > LongPressTime)
						{
							var dragScrollView = self.GetComponent<UIDragScrollView>();
							if (dragScrollView != null)
							{
								dragScrollView.SendMessage("OnPress", false);
							}
							if (maxDetail)
							{
								OpenMaxDetail();
							}
							else
							{
								OpenDetail();
							}
							longPressCounter = 0;
							proc.Func = null;
						}
					};
				}
				else
				{
					proc.Func = null;
					longPressCounter = 0;
				}
			};
		}

		// Re-layers every child widget relative to the card texture's current depth.
		SetIconDepth(this.cardIcon.depth);
	}

	/// <summary>
	/// Also writes the new chip id into the card object held here, which may be the same object
	/// stored in the user's card list.
	/// </summary>
	public void UpdatePilotFace(int p_chip_bid)
	{
		if(card != null)
		{
			card.p_chip_bid = p_chip_bid;
		}

		if (pilotElementTex != null)
		{
			if (p_chip_bid > 0)
			{
				pilotElementTex.gameObject.SetActive(true);
				TextureLoader.SetID(pilotElementTex, TextureUtil.Path.PILOT_ELEMENT_FACE, p_chip_bid, null, true);
			}
			else
			{
				pilotElementTex.gameObject.SetActive(false);
				pilotElementTex.mainTexture = null;
			}
		}
	}

	public void UpdateDesignatedEffect(bool isEnable_)
	{
		if(this.designatedEffect != null)
		{
			designatedEffect.SetActive(isEnable_);
			this.designatedEffectState = isEnable_;
        }
	}

	/// <summary>
	/// Shows the lock icon for lock types above 0 when showLockIcon allows it. The frame is
	/// re-applied only when the current type is None, Locked or SelectedNum. Lock types 1 and 2
	/// pick the sprite and force gray-out when lockStateFlag is set. Re-applying the frame resets
	/// selectIdx to -1, which hides the selection number.
	/// </summary>
	public void SetLockType(int lockType)
	{
		if (lockIcon == null)
		{
			return;
		}
		lockIcon.SetActive(lockType > 0 && this.showLockIcon);

		if (iconType == IconType.None || iconType == IconType.Locked || iconType == IconType.SelectedNum )
		{
			switch (lockType)
			{
				case 1:
					lockIcon.GetComponent<UISprite>().spriteName = "icon_rock";
					SetIconTypeCore(iconType_setup, lockStateFlag ? true : grayOutType_setup);
					break;
				case 2:
					lockIcon.GetComponent<UISprite>().spriteName = "icon_rock_favorite";
					SetIconTypeCore(iconType_setup, lockStateFlag ? true : grayOutType_setup);
					break;
				default:
					// An unlocked card that is not currently Locked only gets its requested
					// gray-out back; a Locked frame is reset to the requested frame as well.
					if (IconType.Locked != iconType)
					{
						SetIconGrayOut(grayOutType_setup);
					}
					else
					{
						SetIconTypeCore(iconType_setup, grayOutType_setup);
					}

					break;
			}
		}
	}

	// 外部から必要に応じてロックタイプを切り替える
	public void UpdateLockType(int lockType, bool force_grayOut = false)
	{
		if (lockIcon == null)
		{
			return;
		}
		lockIcon.SetActive(lockType > 0 && this.showLockIcon);

		switch (lockType)
		{
			case 1:
				lockIcon.GetComponent<UISprite>().spriteName = "icon_rock";
				SetIconGrayOut(lockStateFlag ? true : grayOutType_setup);
				break;
			case 2:
				lockIcon.GetComponent<UISprite>().spriteName = "icon_rock_favorite";
				SetIconGrayOut(lockStateFlag ? true : grayOutType_setup);
				break;
			default:
				SetIconGrayOut(lockStateFlag ? force_grayOut : grayOutType_setup );
				break;
		}
	}

	//カード枠
	public void SetIconType(IconType type, bool grayOut = false, int selectIdx = -1)
	{
		iconType_setup = type;
		grayOutType_setup = grayOut;
		SetIconTypeCore(type, grayOut, selectIdx);
	}

	/// <summary>
	/// Gray-out is applied first, then the number, then the frame sprite; the frame is hidden for
	/// types missing from IconTypeDir.
	/// </summary>
	private void SetIconTypeCore(IconType type, bool grayOut, int selectIdx = -1)
	{
		iconType = type;
		this.selectIdx = selectIdx;

		SetIconGrayOut(grayOut);

		string typeSpriteName = null;
		if (selectIdx != -1)
		{
			selectText.gameObject.SetActive(true);
			selectText.text = selectIdx.ToString();
		}
		else
		{
			selectText.gameObject.SetActive(false);
		}
		if (IconTypeDir.TryGetValue(type, out typeSpriteName))
		{
			selectTextBg.gameObject.SetActive(true);
			selectTextBg.spriteName = typeSpriteName;
			selectTextBg.MakePixelPerfect();
		}
		else
		{
			selectTextBg.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Stores the request but repaints with the combined value, so a select-max gray-out stays in
	/// effect.
	/// </summary>
	private void SetIconGrayOut(bool grayOut)
	{
		grayOutType = grayOut;
		SetColor(GrayOutType);
	}

	public void SetSelectMaxGrayOut(bool grayOut)
	{
		selectMaxGrayOut = grayOut;
	}

	public void SelectMaxGrayOut(bool grayOut)
	{
		selectMaxGrayOut = grayOut;
		SetColor(GrayOutType);
	}

	/// <summary>
	/// Stores the badge and shows its sprite, or hides the sprite for None.
	/// </summary>
	public void SetIconUniq(IconUniq icon)
	{
		iconUniq = icon;
		string typeSpriteName = null;
		if (IconUniqDir.TryGetValue(icon, out typeSpriteName))
		{
			sprIconUniq.gameObject.SetActive(true);
			sprIconUniq.spriteName = typeSpriteName;
			sprIconUniq.MakePixelPerfect();
		}
		else
		{
			sprIconUniq.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Write-only. The text goes to whichever label dispSort currently points at.
	/// </summary>
	protected string SortText
	{
		set
		{
			if (dispSort != null)
			{
				dispSort.text = value;
			}
		}
	}

	public void DisableSortText()
	{
		if (sortText == null)
		{
			return;
		}
		sortText.gameObject.SetActive(false);
	}


	/// <summary>
	/// Uses whichever of the listed sort types SortAndFilterContext reports as active.
	/// </summary>
	public void SetSortInfo(SSvCard card, List<UnitSortType> sortType)
	{
		SetSortInfo(card, SortAndFilterContext.GetActiveUnitSort(sortType));
	}

	/// <summary>
	/// Shows "-" when the card cannot be converted or the sort type has no value function. The sort
	/// type is kept so OpenDetail can refresh the value later.
	/// </summary>
	public void SetSortInfo(SSvCard card, UnitSortType sortType)
	{
		currentSortType = sortType;
		var func = CardListUtil.GetCalcValueFuncPtr(sortType);
		var str = "-";

		// const前提でこの挙動ではダメなので、一旦初期化してから代入
		// (参照渡しされるので、const化を入れるデグレが怖いし)
		workInstance.Init();

		if (IconBaseManager.cardConverter(workInstance, card) && func != null)
		{
			str = func(workInstance,true).ToString();
		}

		SortText = str;
	}

	/// <summary>
	/// Shows the cost label's parent and records Vcost, but only when txtCost is assigned. The sort
	/// text then moves from sortText into sortTextCost, and dispSort stays redirected there for
	/// later SetSortInfo calls.
	/// </summary>
	public void SetVcost(int cost,bool hideLevel = false)
	{
        if (txtCost != null)
		{
            txtCost.text = cost.ToString();

            txtCost.transform.parent.gameObject.SetActive(true);

            Vcost = cost;

            if (sortTextCost != null && sortText != null)
			{
				var tempString = dispSort.text;
				this.sortTextCost.gameObject.SetActive(true);
				this.sortText.text = string.Empty;
				this.dispSort = this.sortTextCost;
				SortText = tempString;
			}

            // Applied after the sort text is moved so the hidden level stays on the cost label.
            if (hideLevel && sortTextCost != null)
            {
                sortTextCost.text = "Lv.??";
            }
		}
	}

	/// <summary>
	/// The close callback first returns if the icon was destroyed; Unity's == null is true for
	/// destroyed objects. For the player's own cards it re-reads the card, drops the selection when
	/// the card becomes locked (outside the listed scenes), updates the lock display, writes the
	/// lock back to the card, then refreshes the sort text and effects. onCloseAction is called for
	/// any owner.
	/// </summary>
	public void OpenDetail()
	{
		// 自分が非公開ならそもそも反応させない
		if(!this.gameObject.activeSelf) return;

		SeManager.PlaySE(SECommonDef.SELECT, false);
		CardDetailManager detailManager = CardDetailManager.ShowCardDetail(cardType, cardUID, cardUserID, null, lockState =>
			{
				if (this == null){ return; }

				if (cardUserID == -1 || cardUserID == PlayerContext.userID)
				{
					bool existLockStateOriginalUnSelectable = false;

					var listCard  = UserInfo.Inst.CardList.Find(t => t.uniq_id == cardUID);
					if (listCard != null)
					{
						card = listCard; //毎回引いてくるように
					}

					if (BelongingsListManager.Instance != null && BelongingsListManager.Instance.UnitListController != null)
					{

                        if (lockState > 0)
						{
							switch (SceneManager.CurrentScene.name)
							{
								case "user_party_window":
								case "defeat_unit_select":
								case "friend_list":
									// シーンによっては無視する
									break;
								default:
									BelongingsListManager.Instance.UnitListController.RemoveSelect(this, cardUID);
									break;
							}
						}

						BelongingsListManager.Instance.UnitListController.UpdateDetailLockState(cardUID, lockState);

						// ボディカードが編成不可状態ならこの要素を暗くたらなくてはならない
						if (BelongingsListManager.Instance.UnitListController.ExistLockStateOriginalUnSelectable(cardUID))
						{
							existLockStateOriginalUnSelectable = true;
						}
					}

					// 統合ロックのいずれかにかかっていパターンがあるのでチェックを挟む
					UpdateLockType(lockState, existLockStateOriginalUnSelectable);

					if (cardUserID == -1 && card != null)
					{
						card.is_lock = (byte)lockState;
					}

					SetSortInfo(card, currentSortType);

					if(card != null)
					{
						bool isDesignated = false;
						var pilotChip = UserInfo.Inst.PilotChipList.Find(t => t.u_id == card.p_chip_uid);
						if (pilotChip != null)
						{
							isDesignated = (pilotChip.personalize_id == card.bid);
						}
						SetEffect(this.cardIcon.transform, card.bid, card.skl_omega != 0, StructDefExtentions.HasCrossOmegaFinisher(card), isDesignated);
					}
				}

				// コールバックの挙動も分岐させておく
				if (onCloseAction != null)
				{
					onCloseAction(card.uniq_id, lockState);
				}
			}, pilotElementTex);

		if(detailManager != null)
		{
			detailManager.SetBelongTeamChangeDelegate(this.belong_team_change_delegate);
		}
	}


	/// <summary>
	/// Opens the detail by base id, so it shows no per-copy data.
	/// </summary>
	public void OpenMaxDetail()
	{
		SeManager.PlaySE(SECommonDef.SELECT, false);
		CardDetailManager.ShowCardMaxDetail(cardType, cardBID);
	}

	/// <summary>
	/// Fixed depth offsets keep the overlays in order above the card texture. With base 20: pilot
	/// 21, limit 22, specific, omega and action overlays 23, sort 25, frame 27, cost labels 28,
	/// selection number 30. Cross-omega textures count up from 24, and cost textures count down
	/// from 27. pilotElementTex, limitIcon and specificIcon must be assigned.
	/// </summary>
	public void SetIconDepth(int tgt_depth)
	{
        this.cardIcon.depth = tgt_depth;
        this.pilotElementTex.depth = tgt_depth + 1;
		this.limitIcon.depth = tgt_depth + 2;

		var uiWidget = this.specificIcon.GetComponent<UIWidget>();
		if (uiWidget != null)
		{
			uiWidget.depth = tgt_depth + 3;
		}

        if (this.sortText != null)
        {
            var sprList = this.sortText.GetComponentsInChildren<UISprite>();
            if(sprList != null)
            {
                for(int i = 0; i < sprList.Length; ++i) { sprList[i].depth = tgt_depth + 4; }
            }

            this.sortText.depth = tgt_depth + 5;
        }
        if (this.selectText != null) {
            var sprList = this.selectText.GetComponentsInChildren<UISprite>();
            if (sprList != null) {
                for (int i = 0; i < sprList.Length; ++i) { sprList[i].depth = tgt_depth + 4; }
            }

            this.selectText.depth = tgt_depth + 10;
        }
        if (this.selectTextBg != null) { this.selectTextBg.depth = tgt_depth + 7; }

        // オメガオーバーレイ
        if (this.texOmegaSkillEffect != null) { this.texOmegaSkillEffect.depth = tgt_depth + 3; }

        // クロスオメガオーバーレイ
        if (this.texCrossOmegaSkillEffect != null)
        {
            for(int i=0; i < texCrossOmegaSkillEffect.Length; ++i)
            {
                texCrossOmegaSkillEffect[i].depth = tgt_depth + 4 + i;
            }
        }

        // 泰再巨馬オーバーレイ
        if (this.texTaikiEffect != null)
		{
			var sprList = this.texTaikiEffect.GetComponentsInChildren<UITexture>();
			for (int  i = 0; i < sprList.Length; ++i) { sprList[i].depth = tgt_depth + 4; }
			this.texTaikiEffect.depth = tgt_depth + 3;
        }

		// オメガ艦オーバーレイ
		if (this.texShipActionEffect != null)
		{
			var sprList = this.texShipActionEffect.GetComponentsInChildren<UITexture>();
			for (int  i = 0; i < sprList.Length; ++i) { sprList[i].depth = tgt_depth + 4; }
			this.texShipActionEffect.depth = tgt_depth + 3;
		}

        if(this.texDesignatedEffect != null)
        {
            this.texDesignatedEffect.depth = tgt_depth + 5;
                 
        }

        if (txtCost != null)
        {
            txtCost.depth = tgt_depth + 8;
        }

        if (sortTextCost != null)
        {
            sortTextCost.depth = tgt_depth + 8;
        }

        if (sprCost != null)
        {
            sprCost.depth = tgt_depth + 8;
        }

        if (texCost != null)
        {
            int depth = tgt_depth + 7;
            for (var i = 0; i < texCost.Length; ++i)
            {
                texCost[i].depth = depth;
                depth--;
            }
        }
	}

	/// <summary>
	/// Tints the main widgets without changing the gray-out state or overlays; the next SetColor
	/// call overwrites this tint.
	/// </summary>
	public void ChangeIconColor(Color tgt_color)
	{
        this.cardIcon.color = this.pilotElementTex.color = limitIcon.color = tgt_color;

		var uiWidget = this.specificIcon.GetComponent<UIWidget>();
		if (uiWidget != null)
		{
			uiWidget.color = tgt_color;
		}
	}

	/// <summary>
	/// Nothing in this class deactivates the dark sprite again.
	/// </summary>
	public void SetIconDark()
	{
		this.sprDark.SetActive(true);
	}

	/// <summary>
	/// Hides the lock icon's parent object, along with anything else under it.
	/// </summary>
	public void HideState()
	{
		if (lockIcon != null)
		{
			this.lockIcon.transform.parent.gameObject.SetActive(false);
		}
	}

	public void SetBelongTeamChangeDelegate(Action<bool, long> _belong_team_change_delegate)
	{
		this.belong_team_change_delegate = _belong_team_change_delegate;
	}

	/// <summary>
	/// Shared by all icons; assigned once in Awake.
	/// </summary>
	private static CardUtilData.Converter<SSvCard> cardConverter = null;
	/// <summary>
	/// Any overlay that is active when this runs is recorded as wanted, then shown only while not
	/// grayed. For example, with omegaSkillEffectState true, SetColor(true) hides the overlay and
	/// SetColor(false) shows it again. Dropping an overlay for good needs its flag cleared, as
	/// Setup and UpdateDesignatedEffect do.
	/// </summary>
	private void SetColor(bool grayOut)
	{
		this.cardIcon.color = this.pilotElementTex.color = limitIcon.color = (grayOut) ? grayOutColor : Color.white;

		var uiWidget = this.specificIcon.GetComponent<UIWidget>();
		if (uiWidget != null)
		{
			uiWidget.color = (grayOut) ? grayOutColor : Color.white;
		}

		//クロスオメガスキル
		if (crossOmegaSkillEffect)
		{
			if (crossOmegaSkillEffect.activeSelf)
			{
				this.crossOmegaSkillEffectState = true;
			}

			crossOmegaSkillEffect.SetActive(!grayOut && crossOmegaSkillEffectState);
        }

        //オメガスキル
        if (omegaSkillEffect)
        {
            if (omegaSkillEffect.activeSelf)
            {
                this.omegaSkillEffectState = true;
            }

            omegaSkillEffect.SetActive(!grayOut && this.omegaSkillEffectState);
        }
        
        //泰再巨馬
        if (taikiEffect)
        {
			if (taikiEffect.activeSelf)
			{
				this.taikiEffectState = true;
			}

            taikiEffect.SetActive(! grayOut && this.taikiEffectState);
        }
        
		//オメガ艦

		if (shipActionEffect)
		{
			if (shipActionEffect.activeSelf)
			{
				this.shipActionEffectState = true;
			}

			shipActionEffect.SetActive(! grayOut && this.shipActionEffectState);
		}

		//指名エフェクト
		if(designatedEffect)
		{
			if (designatedEffect.activeSelf)
			{
				this.designatedEffectState = true;
			}

			designatedEffect.SetActive(!grayOut && designatedEffectState);
		}
    }

	/// <summary>
	/// Returns null outside the defeat-unit-select scene. Supplying then stops, and the specific
	/// icon falls back to the ability check.
	/// </summary>
	private DefeatEventData GetDefeatEventData()
	{
		//シーン判定
		if (!SceneManager.IsExistScene(SceneManager.SceneList.DefeatUnitSelect))
		{
			return null;
		}

		return DefeatEventData.Instance;
	}
}
