/*
 * Drives the unit enhancement (synthesis) screen: one base card icon, a row of material icons,
 * money and exp labels, and a nested stat panel that shows the base card's current values next to
 * predicted ones. Awake creates every icon from a single prefab and Start builds the menu bar.
 * Callers then push data through SetBaseCard, SetPredictiveValue and SetBaseUnitRate, which
 * forward to the UnitDataClass panel. The panel keeps the card last given to SetData, and Reset,
 * the limit display and SetCrossOmegaMaterialMoveTo all read it, so SetData must run first. A
 * cross-omega base swaps sprites, label colours and visible objects through SetCrossOmegaView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#pragma warning disable 0618

public class EnhancedSynthesizationView : ObjectGroupTransformerBaseView
{	
	public Action closeAction;
	public Action backAction;
	public UIEventListener enhancedBtn;
	public UIEventListener autoSelectMaterial;
	public UIEventListener materialRange;

	/// <summary>
	/// Updates the pilot chip face on the base icon and each material icon. An icon showing
	/// unit_to_update gets that unit's current chip id, and an icon showing the robbed unit gets 0.
	/// Because of the else-if, a match on unit_to_update wins over a match on the robbed uid. This
	/// reads BaseIcon and materialIcon, so Awake must have run.
	/// </summary>
	public	void	UpdatePilotChip
				(SSvUnit unit_to_update
				,long 	uid_unit_been_robbed)
	{
		// Icons without an IconBaseManager in their hierarchy are skipped instead of updated.
		IconBaseManager ciBase = BaseIcon.GetComponentInChildren<IconBaseManager>();
		if(ciBase != null)
		{
			if(ciBase.CardUID == unit_to_update.uid)
			{
				ciBase.UpdatePilotFace( unit_to_update.p_chip_bid );
			}else
			if(ciBase.CardUID == uid_unit_been_robbed)
			{// 強奪されてしまったやつのパイロットチップも非表示処理	
				ciBase.UpdatePilotFace( 0 /* 無し */); 
			}
		}
		// materialIcon stays null until Awake assigns it.
		if (materialIcon != null)
		{
			for(int j=0; j < materialIcon.Length; j++)
			{
				if(materialIcon[j] != null)
				{
					IconBaseManager ciMaterial = materialIcon[j].GetComponentInChildren<IconBaseManager>();
					if(ciMaterial != null)
					{
						if(ciMaterial.CardUID == unit_to_update.uid)
						{
							ciMaterial.UpdatePilotFace( unit_to_update.p_chip_bid  );
						}else
						if(ciMaterial.CardUID == uid_unit_been_robbed)
						{// 強奪されてしまったやつのパイロットチップも非表示処理	
							ciMaterial.UpdatePilotFace( 0 /* 無し */);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Both menu parents are handed to MenuBarManager in Start.
	/// </summary>
	[SerializeField]private Transform topMenuParent;
	[SerializeField]private Transform bottomMenuParent;
	[SerializeField]private GameObject iconPrefab;
	[SerializeField]private Transform baseIconParent;
	/// <summary>
	/// Awake creates one material icon per entry, so this array's length sets how many material
	/// slots appear.
	/// </summary>
	[SerializeField]private Transform[] materialIconParent;
	[SerializeField]private UILabel neededMoney;
	[SerializeField]private UILabel money;
	[SerializeField]private UILabel getExp;
	[SerializeField]private GameObject selectMaterialHint;
	[SerializeField]private UnitDataClass unitData;
	/// <summary>
	/// Created in Awake and exposed read-only through BaseIcon and MaterialIcon.
	/// </summary>
	private GameObject baseIcon;
	private GameObject[] materialIcon;
	
	/// <summary>
	/// Parallel arrays: entry i of a name or colour list applies to entry i of the matching sprite
	/// or label list. Targets without a matching entry are left unchanged.
	/// </summary>
	[SerializeField]private UISprite[] crossOmegaBaseSpriteChageList;
	[SerializeField]private UISpriteChangeName[] crossOmegaBaseSpriteChageNameList;
	[SerializeField]private UILabel[] crossOmegaBaseLabelChageList;
	[SerializeField]private UILabelChangeColor[] crossOmegaBaseLabelChageColorList;
	[SerializeField]private GameObject[] crossOmegaBaseGameObjectDispList;
	[SerializeField]private GameObject[] crossOmegaBaseGameObjectHideList;

	/// <summary>
	/// A pair of sprite names, chosen by whether the cross-omega look is on.
	/// </summary>
	[Serializable]
	public class UISpriteChangeName
	{
		public string normal;
		public string crossomega;
	}

	/// <summary>
	/// A pair of colours, chosen the same way as UISpriteChangeName.
	/// </summary>
	[Serializable]
	public class UILabelChangeColor
	{
		public Color normal;
		public Color crossomega;
	}

	/// <summary>
	/// before shows the card's current value, set in SetData; after shows the predicted value, set
	/// in SetPredictiveValue.
	/// </summary>
	[Serializable]
	public class BaseParam
	{	
		public UILabel before;
		public UILabel after;
	}
	
	/// <summary>
	/// Stat panel for the base card. It stores the card from SetData and compares every prediction
	/// against it.
	/// </summary>
	[Serializable]
	public class UnitDataClass
	{
		public enum SkillIndex
		{
			FIRST = 0,
			SECOND = 1,
			THIRD = 2,
		}
		
		[SerializeField]private UILabel robotName;
		[SerializeField]private UILabel weaponName;
		[SerializeField]private UILabel lvMax;
		[SerializeField]private BaseParam lv;
		[SerializeField]private BaseParam hp;
		[SerializeField]private BaseParam atk;
		[SerializeField]private BaseParam def;
		[SerializeField]private BaseParam agi;
		[SerializeField]private BaseParam total;
		/// <summary>
		/// The skill label arrays are indexed 0 to 2 by SetData and SetSkillRate, so each needs at
		/// least three entries.
		/// </summary>
		[SerializeField]private UILabel[] skil;
		[SerializeField]private UILabel[] arenaSkilLv;
		[SerializeField]private UILabel[] skillUpRange;
		[SerializeField]private UILabel[] arenaSkillUpRange;
		[SerializeField]private UILabel baseNeededExp;
		/// <summary>
		/// One sprite per limit-break slot. Slot i counts as filled when i is below the limit.
		/// </summary>
		[SerializeField]private UISprite[] baseLimit;
		[SerializeField]private GameObject limitBreakMask;
		[SerializeField]private UISlider baseExpBar;
		[SerializeField]private UISlider predictiveExpBar;
		[SerializeField]private UILabel baseNextLv;
		[SerializeField]private GameObject[] baseSkillLvMax;
		[SerializeField]private GameObject[] arenaSkillLvMax;
		[SerializeField]private GameObject maxLvIcon;
		[SerializeField]private UILabel[] skill_cx;
		[SerializeField]private UILabel[] skillTo_cx;
		[SerializeField]private UILabel[] arenaSkillLv_cx;
		[SerializeField]private UILabel[] arenaSkillTo_cx;
		[SerializeField]private UISprite[] limitbreakFrameChangeSpriteList;
		[SerializeField]private UISpriteChangeName[] limitbreakFrameChangeSpriteNameList;

		/// <summary>
		/// Slot state: CURRENT for slots already broken, NEXT for slots this synthesis would add,
		/// NULL for empty slots.
		/// </summary>
		public enum RemitBrakeType
		{
			CURRENT,
			NEXT,
			NULL
		}
		
		/// <summary>
		/// NULL maps to an empty name, which makes SetLimiInfo hide the slot sprite.
		/// </summary>
		public readonly Dictionary<RemitBrakeType, string> remitBrakeSpriteName = new Dictionary<RemitBrakeType, string>()
		{
			{RemitBrakeType.CURRENT, "shynsesyzetion_cristal"},
			{RemitBrakeType.NEXT, "unitsynthesize_detail_cristal"},
			{RemitBrakeType.NULL, string.Empty},	
		};
		
		/// <summary>
		/// Set only by SetData. Reset, SetPredictiveValue (through card.limit) and
		/// SetCrossOmegaMaterialMoveTo read it.
		/// </summary>
		SSvCard card;
		/// <summary>
		/// True while the last prediction raised the limit above the card's own; read through
		/// IsLimitBreak.
		/// </summary>
		public bool isLimitBreak = false;
		
		/// <summary>
		/// Restores the max-level and needed-exp labels from the stored card and returns the
		/// material frame sprites to normal. The "after" labels and the limit slots keep their last
		/// preview.
		/// </summary>
		public void Reset()
		{
			lvMax.text = StructDefExtentions.GetMaxLv(card).ToString();
			SSvUnitBaseData gud = DataContext.GetUnitBaseData(card.bid);
			// At max level there is no next row to read, so the needed exp is shown as a dash.
			if (card.lv == StructDefExtentions.GetMaxLv(card))
			{
				baseNeededExp.text = "-";
			}
			else
			{
				// Needed exp is the next level's threshold minus the card's exp. For example, a
				// threshold of 1500 with exp 1200 shows "300".
				baseNeededExp.text = (DataContext.GetPilotCaptainExpTable(gud.exp_type,card.lv + 1).exp - card.exp).ToString();
			}
			SetMaterialLimitBreakDisp(false);
		}
		
		public void SetNeedExp(string exp)
		{
			baseNeededExp.text = exp;
		}
		
		/// <summary>
		/// Rates are capped at 100 before display. A -1 still passes through, since Min(100, -1) is
		/// -1, and SetRage shows it as a dash.
		/// </summary>
		public void SetSkillRate(float f1rate, float f2rate, float f3rate, float fa1rate, float fa2rate, float fa3rate)
		{
			SetRage(skillUpRange[0], Mathf.Min(100, f1rate));
			SetRage(skillUpRange[1], Mathf.Min(100, f2rate));
			SetRage(skillUpRange[2], Mathf.Min(100, f3rate));

			SetRage(arenaSkillUpRange[0], Mathf.Min(100, fa1rate));
			SetRage(arenaSkillUpRange[1], Mathf.Min(100, fa2rate));
			SetRage(arenaSkillUpRange[2], Mathf.Min(100, fa3rate));
		}
		
		/// <summary>
		/// Each limit step above the card's current limit adds 5 to the level cap. With a cap of
		/// 50, card limit 1 and limitValue 3, lvMax shows 60 inside NGUI green colour markup.
		/// </summary>
		public void SetPredictiveValue(SSvCard _card, int lvValue, int totalValue, int hpValue, int atkValue, int defValue, int agiValue, int limitValue, float barValue, bool limitBreakMaterialOK = false)
		{
			predictiveExpBar.value = barValue;
			if(limitValue > _card.limit)
			{
				isLimitBreak = true;
				lvMax.text = string.Format("[00ff00]{0}[-]", StructDefExtentions.GetMaxLv(_card) + (limitValue - _card.limit)*5);
			}
			else
			{
				isLimitBreak = false;
			}
			var isUnitLimitBreakOK = StructDefExtentions.IsUnitLimitBreakOK(_card);
			// A true flag forces the limit slots visible even when the card's own check says no. A
			// false flag keeps the card's own answer.
			if(limitBreakMaterialOK)
			{
				isUnitLimitBreakOK = limitBreakMaterialOK;
			}
			
			SetLimitBreak(isUnitLimitBreakOK, card.limit, limitValue);
			
			// Each "after" label tweens only when the predicted value beats the current one.
			SetParam(lv.after, lvValue, lvValue > _card.lv);
			// The max icon compares against the cap raised by the predicted limit, not the card's
			// current cap.
			maxLvIcon.SetActive(lvValue >= StructDefExtentions.GetMaxLv(_card) + (limitValue - _card.limit)*5);
			SetParam(total.after, totalValue, totalValue > _card.total);
			SetParam(hp.after, hpValue, hpValue > _card.hp);
			SetParam(atk.after, atkValue, atkValue > _card.atk);
			SetParam(def.after, defValue, defValue > _card.def);
			SetParam(agi.after, agiValue, agiValue > _card.agi);

		}
		
		/// <summary>
		/// Slots below card_limit show CURRENT with no tween. Slots from card_limit up to
		/// limitValue show NEXT with the alpha tween on, and the rest are hidden. With card_limit 1
		/// and limitValue 3, slot 0 is current, slots 1 and 2 pulse, and slot 3 onward is hidden.
		/// </summary>
		private void SetLimitBreak(bool isUnitLimitBreakOK, int card_limit, int limitValue)
		{
			for (var i = 0; i < baseLimit.Length; i++)
			{
				if (baseLimit[i].gameObject != null)
				{
					if (i < card_limit)
					{
						SetLimiInfo(baseLimit[i], RemitBrakeType.CURRENT);
						baseLimit[i].GetComponent<TweenAlpha>().enabled = false;
					}
					else if(i < limitValue)
					{
						SetLimiInfo(baseLimit[i], RemitBrakeType.NEXT);
						baseLimit[i].GetComponent<TweenAlpha>().enabled = true;
					}
					else
					{
						SetLimiInfo(baseLimit[i], RemitBrakeType.NULL);
						baseLimit[i].GetComponent<TweenAlpha>().enabled = false;
					}

					// The sprite's parent holds the whole slot, so slots show only when limit
					// break is allowed. The mask covers them otherwise.
					if (baseLimit[i].parent != null)
					{
						baseLimit[i].parent.gameObject.SetActive(isUnitLimitBreakOK);
					}
				}
			}
			
			if(limitBreakMask != null)
			{
				limitBreakMask.SetActive(!isUnitLimitBreakOK);
			}
		}
		
		/// <summary>
		/// A value of -1 means no value. The label shows a dash and every TweenColor under it,
		/// including inactive ones, is stopped and reset to white. Otherwise tweens run only when
		/// tweenAnim is true, and a stopped tween has its widget set back to white so no tint is
		/// left behind.
		/// </summary>
		private void SetParam(UILabel label, int value, bool tweenAnim = false)
		{
			var tweenColors = label.GetComponentsInChildren<TweenColor>(true);
			if (value == -1)
			{
				label.text = "-";
				if (tweenColors != null)
				{
					Array.ForEach(tweenColors, t =>
					{
						t.GetComponent<UIWidget>().color = Color.white;
						t.enabled = false;
					});
				}
			}
			else
			{
				label.text = value.ToString();
				if (tweenColors != null)
				{
					Array.ForEach(tweenColors, t =>
					{
						t.enabled = tweenAnim;
						if (!tweenAnim)
						{
							t.GetComponent<UIWidget>().color = Color.white;
						}
					});
				}
			}
		}
		
		/// <summary>
		/// Fills the "before" labels, skill levels, exp bar and limit slots from the card. It then
		/// calls SetPredictiveValue with the card's own values, so the "after" labels equal the
		/// "before" labels and no tween runs.
		/// </summary>
		public void SetData(SSvCard card)
		{
			this.card = card;
			var isCrossOmegaBase = StructDefExtentions.IsCrossOmegaBase(card);
			SSvUnitBaseData gud = DataContext.GetUnitBaseData(card.bid);
			robotName.text = gud.m_name;
			weaponName.text = gud.w_name;
			lvMax.text = StructDefExtentions.GetMaxLv(card).ToString();
			SetParam(lv.before, card.lv);
			SetParam(hp.before, card.hp);
			SetParam(atk.before, card.atk);
			SetParam(def.before, card.def);
			SetParam(agi.before, card.agi);
			SetParam(total.before, card.total);
			if (isCrossOmegaBase)
			{
				// The cross-omega layout shows from/to pairs. The target values are 0 here, so
				// each "to" label shows the none text until SetCrossOmegaMaterialMoveTo fills it.
				SetCrossOmegaSkillComment(skill_cx[0], skillTo_cx[0], card.f1_lv, gud.skl_f1, 0, 0);
				SetCrossOmegaSkillComment(skill_cx[1], skillTo_cx[1], card.f2_lv, gud.skl_f2, 0, 0);
				SetCrossOmegaSkillComment(skill_cx[2], skillTo_cx[2], card.f3_lv, gud.skl_f3, 0, 0);

				// Arena labels check the same skl_f fields as the normal skills to decide whether
				// a skill exists.
				SetCrossOmegaSkillComment(arenaSkillLv_cx[0], arenaSkillTo_cx[0], card.fa1_lv, gud.skl_f1, 0, 0);
				SetCrossOmegaSkillComment(arenaSkillLv_cx[1], arenaSkillTo_cx[1], card.fa2_lv, gud.skl_f2, 0, 0);
				SetCrossOmegaSkillComment(arenaSkillLv_cx[2], arenaSkillTo_cx[2], card.fa3_lv, gud.skl_f3, 0, 0);
			}
			else
			{
				SetSkillComment(skil[0], baseSkillLvMax[0], card.f1_lv, gud.skl_f1);
				SetSkillComment(skil[1], baseSkillLvMax[1], card.f2_lv, gud.skl_f2);
				SetSkillComment(skil[2], baseSkillLvMax[2], card.f3_lv, gud.skl_f3);

				SetSkillComment(arenaSkilLv[0], arenaSkillLvMax[0], card.fa1_lv, gud.skl_f1);
				SetSkillComment(arenaSkilLv[1], arenaSkillLvMax[1], card.fa2_lv, gud.skl_f2);
				SetSkillComment(arenaSkilLv[2], arenaSkillLvMax[2], card.fa3_lv, gud.skl_f3);
			}
			if (card.lv == StructDefExtentions.GetMaxLv(card))
			{
				baseNeededExp.text = "-";
				baseExpBar.value = 0;
			}
			else
			{
				baseNeededExp.text = (DataContext.GetPilotCaptainExpTable(gud.exp_type, card.lv + 1).exp - card.exp).ToString();
				// The bar is the progress within the current level. With a current-level threshold
				// of 1000, a next threshold of 1500 and exp 1200, the bar is 200/500 = 0.4. The
				// float cast keeps the division from truncating to 0.
				baseExpBar.value = (float) (card.exp - DataContext.GetPilotCaptainExpTable(gud.exp_type, card.lv).exp) /
				                   (DataContext.GetPilotCaptainExpTable(gud.exp_type, card.lv + 1).exp -
				                    DataContext.GetPilotCaptainExpTable(gud.exp_type, card.lv).exp);
			}

			var isUnitLimitBreakOK = StructDefExtentions.IsUnitLimitBreakOK(card);
			for (var i = 0; i < baseLimit.Length; i++)
			{
				if (baseLimit[i].gameObject != null)
				{
					// An earlier preview may have left a slot mid-fade, so the tween is stopped
					// and alpha restored before redrawing.
					baseLimit[i].GetComponent<TweenAlpha>().enabled = false;
					baseLimit[i].alpha = 1;
					if (i < card.limit)
					{
						SetLimiInfo(baseLimit[i], RemitBrakeType.CURRENT);
					}
					else
					{
						SetLimiInfo(baseLimit[i], RemitBrakeType.NULL);
					}

					if (baseLimit[i].parent != null)
					{
						baseLimit[i].parent.gameObject.SetActive(isUnitLimitBreakOK);
					}
				}
			}
			
			if(limitBreakMask != null)
			{
				limitBreakMask.SetActive(!isUnitLimitBreakOK);
			}
			
			// The predictive bar starts at the current exp bar value.
			SetPredictiveValue(card, card.lv, card.total, card.hp, card.atk, card.def, card.agi, card.limit, baseExpBar.value);
			SetMaterialLimitBreakDisp(false);
		}
		
		public bool IsCrossOmegaBase()
		{
			return StructDefExtentions.IsCrossOmegaBase(card);
		}
		
		/// <summary>
		/// A skill level of 6 or more counts as max: the max marker replaces the label. A skl_f of
		/// 0 or less shows a dash.
		/// </summary>
		private void SetSkillComment(UILabel label, GameObject max_go, int f_lv, int skl_f)
		{
			if (f_lv >= 6)
			{
				max_go.SetActive(true);
				label.gameObject.SetActive(false);
			}
			else
			{
				max_go.SetActive(false);
				label.gameObject.SetActive(true);
				label.text = skl_f > 0 ? string.Format(Localization.Get("ENHANCE_SKILL_LV"), f_lv) : "-";
			}
		}
		
		/// <summary>
		/// Both labels are always shown. A level of 6 or more uses the max text, and a skl_f of 0
		/// or less uses the none text.
		/// </summary>
		private void SetCrossOmegaSkillComment(UILabel label, UILabel tolabel, int f_lv, int skl_f, int to_f_lv, int to_skl_f)
		{
			var f_lv_str = f_lv.ToString();
			if (f_lv >= 6)
			{
				f_lv_str = Localization.Get("ENHANCE_SKILL_LV_MAX");
			}
			
			var to_f_lv_str = to_f_lv.ToString();
			if (to_f_lv >= 6)
			{
				to_f_lv_str = Localization.Get("ENHANCE_SKILL_LV_MAX");
			}
			
			label.gameObject.SetActive(true);
			tolabel.gameObject.SetActive(true);

			label.text = skl_f > 0 ? string.Format(Localization.Get("ENHANCE_SKILL_LV"), f_lv_str) : Localization.Get("ENHANCE_SKILL_LV_NONE");
			tolabel.text = to_skl_f > 0 ? string.Format(Localization.Get("ENHANCE_SKILL_LV_TO"), to_f_lv_str) : Localization.Get("ENHANCE_SKILL_LV_NONE");
		}
		
		/// <summary>
		/// -1 shows a dash and 0 shows a formatted 0. Any other rate below 1 uses the RATE_0 text,
		/// and larger rates are truncated, so 37.8 shows 37. The colour tween runs only at 100 or
		/// above, which after SetSkillRate's cap means exactly 100.
		/// </summary>
		private void SetRage(UILabel label, float rate)
		{
			if (rate == -1)
			{
				label.text = "-";
			}
			else if (rate == 0)
			{
				label.text = string.Format(Localization.Get("ENHANCE_UNIT_SKILL_UP_VAULE"), 0);
			}
			else if (rate < 1)
			{
				label.text = Localization.Get("ENHANCE_UNIT_SKILL_RATE_0");
			}
			else
			{
				label.text = string.Format(Localization.Get("ENHANCE_UNIT_SKILL_UP_VAULE"), (int)rate);
			}
			
			if (rate < 100)
			{
				label.GetComponent<TweenColor>().enabled = false;
				label.color = Color.white;
			}
			else
			{
				label.GetComponent<TweenColor>().enabled = true;
			}
		}

		private static Action<TweenColor> srl;
		/// <summary>
		/// An unknown type leaves the sprite untouched. An empty name hides it, and any other name
		/// shows it with that sprite.
		/// </summary>
		private void SetLimiInfo(UISprite limitSprite, RemitBrakeType type)
		{
			var result = string.Empty;
			if (remitBrakeSpriteName.TryGetValue(type, out result))
			{
				if (!string.IsNullOrEmpty(result))
				{
					limitSprite.gameObject.SetActive(true);
					limitSprite.spriteName = result;
				}
				else
				{
					limitSprite.gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Same parallel-array rule as the cross-omega lists. SetData and Reset call this with
		/// false, returning the frames to normal.
		/// </summary>
		public void SetMaterialLimitBreakDisp(bool hasCrossOmega)
		{
			if(limitbreakFrameChangeSpriteList != null && limitbreakFrameChangeSpriteList.Length > 0)
			{
				for(int i=0; i<limitbreakFrameChangeSpriteList.Length ; i++)
				{
					if(limitbreakFrameChangeSpriteList[i] == null)
					{
						continue;
					}

					if(limitbreakFrameChangeSpriteNameList != null 
						&& limitbreakFrameChangeSpriteNameList.Length > i
						&& limitbreakFrameChangeSpriteNameList[i] != null)
					{
						limitbreakFrameChangeSpriteList[i].spriteName = hasCrossOmega ? limitbreakFrameChangeSpriteNameList[i].crossomega : limitbreakFrameChangeSpriteNameList[i].normal;
					}
				}
			}
		}

		/// <summary>
		/// Previews what a cross-omega material would carry onto the stored base card. lvMax turns
		/// green when the material's cap is at least the base's cap. Each "to" label shows the
		/// material's skill level and whether the material has that skill.
		/// </summary>
		public void SetCrossOmegaMaterialMoveTo(SSvCard material)
		{
			SSvUnitBaseData gud = DataContext.GetUnitBaseData(card.bid);
			SSvUnitBaseData mgud = DataContext.GetUnitBaseData(material.bid);

			if(StructDefExtentions.GetMaxLv(card) > StructDefExtentions.GetMaxLv(material))
			{
				lvMax.text = StructDefExtentions.GetMaxLv(material).ToString();
			}
			else
			{
				lvMax.text = string.Format("[00ff00]{0}[-]", StructDefExtentions.GetMaxLv(material));
			}
			SetCrossOmegaSkillComment(skill_cx[0], skillTo_cx[0], card.f1_lv, gud.skl_f1, material.f1_lv, mgud.skl_f1);
			SetCrossOmegaSkillComment(skill_cx[1], skillTo_cx[1], card.f2_lv, gud.skl_f2, material.f2_lv, mgud.skl_f2);
			SetCrossOmegaSkillComment(skill_cx[2], skillTo_cx[2], card.f3_lv, gud.skl_f3, material.f3_lv, mgud.skl_f3);
			
			SetCrossOmegaSkillComment(arenaSkillLv_cx[0], arenaSkillTo_cx[0], card.fa1_lv, gud.skl_f1, material.fa1_lv, mgud.skl_f1);
			SetCrossOmegaSkillComment(arenaSkillLv_cx[1], arenaSkillTo_cx[1], card.fa2_lv, gud.skl_f2, material.fa2_lv, mgud.skl_f2);
			SetCrossOmegaSkillComment(arenaSkillLv_cx[2], arenaSkillTo_cx[2], card.fa3_lv, gud.skl_f3, material.fa3_lv, mgud.skl_f3);

		}
	}
	
	public string NeededMoney 
	{
		set { neededMoney.text = value; }
	}
	
	public string Money 
	{
		set { money.text = value; }
	}
	
	public string GetExp
	{
		set { getExp.text = value; }
	}
	
	public GameObject BaseIcon 
	{
		get { return baseIcon; }
	}
	
	public GameObject[] MaterialIcon
	{
		get { return materialIcon; }
	}
	
	/// <summary>
	/// Shows or hides the prompt to select materials.
	/// </summary>
	public bool DispHint
	{
		set { selectMaterialHint.gameObject.SetActive(value); }
	}
	
	public bool EnhancedBtnActive
	{
		set 
		{
			enhancedBtn.GetComponent<NGUIWidgetSwitch>().SetActive( value, false );
		}
	}
	
	/// <summary>
	/// Returns false when unitData is unset. Otherwise it reflects the last SetPredictiveValue
	/// call.
	/// </summary>
	public bool IsLimitBreak
	{
		get
		{
			if (unitData != null)
			{
				return unitData.isLimitBreak;
			}
			return false;
		}
	}

	/// <summary>
	/// The base icon is parented at the local origin. Material icons also get unit scale, and only
	/// instances that are not null are kept. This must run before UpdatePilotChip, BaseIcon or
	/// MaterialIcon are used.
	/// </summary>
	void Awake()
	{
		baseIcon = Instantiate( iconPrefab ) as GameObject;
		if (baseIcon != null)
		{
			baseIcon.transform.parent = baseIconParent;
			baseIcon.transform.localPosition = Vector3.zero;
		}
		var materials = new List<GameObject>();
		foreach(var parent in materialIconParent)
		{
			var material = Instantiate(iconPrefab) as GameObject;
			if (material != null)
			{
				material.transform.parent = parent;
				material.transform.localPosition = Vector3.zero;
				material.transform.localScale = Vector3.one;
				materials.Add(material);
			}
		}
		if (materials != null)
		{
			materialIcon = materials.ToArray();
		}
	}

	/// <summary>
	/// The delegate held in backAction at this moment is what gets passed, so assign backAction
	/// before Start runs.
	/// </summary>
	void Start()
	{
		MenuBarManager.CreateMenuBar(topMenuParent, bottomMenuParent,
			Localization.Get("ENHANCE_TITLE"),
			Localization.Get("TOP_BAR_SUB_MESSAGE_SYNTHESIZATION"),
			backAction, 
			null,
			35
		);
	}

	/// <summary>
	/// When this view is torn down, it removes the unit card list scene if that scene exists.
	/// </summary>
	protected override void _Destroy()
	{
		if(SceneManager.IsExistScene(SceneManager.SceneList.UnitCardList))
		{
			SceneManager.RemoveScene(SceneManager.SceneList.UnitCardList);
		}

	}
	
	/// <summary>
	/// After resetting the panel, reapplies the cross-omega look from the stored card.
	/// </summary>
	public void ResetBaseCard()
	{
		unitData.Reset();
		SetCrossOmegaView(unitData.IsCrossOmegaBase());
	}
	
	public void SetBaseCard(SSvCard card)
	{
		unitData.SetData(card);
		SetCrossOmegaView(unitData.IsCrossOmegaBase());
	}

	/// <summary>
	/// Unlike SetBaseCard, this leaves the cross-omega look set for the previous card.
	/// </summary>
	public void ChangeBaseCard(SSvCard card)
	{
		unitData.SetData(card);
	}
	
	public void SetBaseUnitRate(float f1rate, float f2rate, float f3rate, float fa1rate, float fa2rate, float fa3rate)
	{
		unitData.SetSkillRate(f1rate, f2rate, f3rate, fa1rate, fa2rate, fa3rate);
	}
	
	/// <summary>
	/// Replaces the needed-exp label with a string the caller has already formatted.
	/// </summary>
	public void RemainingExperience(string exp)
	{
		unitData.SetNeedExp(exp);
	}

	public void SetPredictiveValue(SSvCard card, int lv, int total, int hp, int atk, int def, int agi, int limit, float barValue, bool limitBreakMaterialOK = false)
	{
		unitData.SetPredictiveValue(card, lv, total, hp, atk, def, agi, limit, barValue, limitBreakMaterialOK);
	}
	
	public void MoveIn(Action onFinishedAction = null)
	{
		MoveWindowIn(false, onFinishedAction);
	}

	public void MoveOut(Action onFinishedAction = null)
	{
		MoveWindowOut(false, onFinishedAction);
	}
	
	public void SetMaterialLimitBreakDisp(bool disp)
	{
		unitData.SetMaterialLimitBreakDisp(disp);
	}

	public void SetCrossOmegaMaterialMoveTo(SSvCard material)
	{
		unitData.SetCrossOmegaMaterialMoveTo(material);
	}

	/// <summary>
	/// Applies the cross-omega or normal sprite names and label colours by index. Objects in the
	/// display list are shown only for a cross-omega base, and objects in the hide list only for a
	/// normal base.
	/// </summary>
	private void SetCrossOmegaView(bool hasCrossOmega)
	{
		if(crossOmegaBaseSpriteChageList != null
			&& crossOmegaBaseSpriteChageList.Length > 0)
		{
			for(int i=0;i<crossOmegaBaseSpriteChageList.Length;i++)
			{
				if(crossOmegaBaseSpriteChageList[i] == null)
				{
					continue;
				}

				if(crossOmegaBaseSpriteChageNameList != null 
					&& crossOmegaBaseSpriteChageNameList.Length > i
					&& crossOmegaBaseSpriteChageNameList[i] != null)
				{
					crossOmegaBaseSpriteChageList[i].spriteName = hasCrossOmega ? crossOmegaBaseSpriteChageNameList[i].crossomega : crossOmegaBaseSpriteChageNameList[i].normal;
				}
				
			}
		}

		if(crossOmegaBaseLabelChageList != null 
			&& crossOmegaBaseLabelChageList.Length > 0)
		{
			for(int i=0;i<crossOmegaBaseLabelChageList.Length;i++)
			{
				if(crossOmegaBaseLabelChageList[i] == null)
				{
					continue;
				}

				if(crossOmegaBaseLabelChageColorList != null 
					&& crossOmegaBaseLabelChageColorList.Length > i
					&& crossOmegaBaseLabelChageColorList[i] != null)
				{
					crossOmegaBaseLabelChageList[i].color = hasCrossOmega ? crossOmegaBaseLabelChageColorList[i].crossomega : crossOmegaBaseLabelChageColorList[i].normal;
				}
				
			}
		}

		if(crossOmegaBaseGameObjectDispList != null && crossOmegaBaseGameObjectDispList.Length > 0)
		{
			foreach(var g in crossOmegaBaseGameObjectDispList)
			{
				g.SetActive(hasCrossOmega);
			}
		}

		if(crossOmegaBaseGameObjectHideList != null && crossOmegaBaseGameObjectHideList.Length > 0)
		{
			foreach(var g in crossOmegaBaseGameObjectHideList)
			{
				g.SetActive(!hasCrossOmega);
			}
		}

		// Auto material selection is hidden for a cross-omega base.
		if(autoSelectMaterial != null)
		{
			autoSelectMaterial.gameObject.SetActive(!hasCrossOmega);
		}
	}
}
