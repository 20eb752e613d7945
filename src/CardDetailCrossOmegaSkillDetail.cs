/*
 * Fills a card-detail panel for a cross omega finisher skill from either regular or arena skill
 * data. Each SetSkillData overload writes the level, a localized heading chosen by the overload,
 * and the description. It then hands off to the matching private SetSkill to show the attribute
 * icon and mana cost, and to a range helper. Regular data loads a range texture by name, while
 * arena data passes a range bit value to the PvP range widget. Both overloads finish by turning
 * every label in omega_color_chg yellow.
 */
using UnityEngine;

public class CardDetailCrossOmegaSkillDetail : MonoBehaviour {
	#region Serialize

	[System.Serializable]
	public class SkillInfoClass
	{
		public GameObject obj;
		public GameObject[] skillCost;
		public UISprite attr;
		public UISprite sprSkillCost;
		public UILabel numSkillCost;
	}
	[SerializeField] private SkillInfoClass skillInfo;
	[SerializeField] private UILabel skillLv;
	[SerializeField] private UILabel skillName;
	[SerializeField] private UILabel skillDetail;
	[SerializeField] private UITexture skillRange;
	[SerializeField] private PVPUISkillRangeManager pvpSkillRange;
 	[SerializeField] private UIEventListener onClick;


	[SerializeField] private GameObject objExp;
 	[SerializeField] private UIProgressBar prigressbarExp;
 	[SerializeField] private UISprite sprContainer;
 	[SerializeField] private UISprite sprIconBeam;
 	[SerializeField] private UISprite sprIconFlight;
 	[SerializeField] private GameObject objSkillLvMax;

	private NGUIWidgetSwitch widgetSwitch;
	private BoxCollider collider;
	private GameObject nullSwipe;
	private GameObject sprCondiion;
	private bool omega_skill;
	[SerializeField] private UILabel[] omega_color_chg;
	#endregion Serialize

	/// <summary>
	/// The level text written here ends up hidden, because SetSkill deactivates the skillLv object
	/// right after.
	/// </summary>
	public void SetSkillData(SSvSkillFinisherBaseData baseData, int role, int lv ,bool awake, bool omega, bool swipe) 
	{
		omega_skill = omega;
		skillLv.text = lv.ToString();
		skillName.text = Localization.Get("CARD_DETAIL_UNIT_CROSS_OMEGA_SKILL_NOMAL");

		skillDetail.text = baseData.detail;

		SetSkill(baseData, baseData.attr, role);
		SetNormalRangeType(baseData.range);

		// Nothing in this class changes these labels to another color, so they stay yellow on any
		// later call.
		foreach(UILabel label in omega_color_chg) {
			label.color = Color.yellow;
		}

	}

	public void SetSkillData(SSvSkillFinisherArenaBaseData baseData, int role, int lv ,bool enable, bool omega, bool swipe) 
	{
		omega_skill = omega;
		skillLv.text = lv.ToString();
		skillName.text = Localization.Get("CARD_DETAIL_UNIT_CROSS_OMEGA_SKILL_VS");

		skillDetail.text = baseData.detail;

		SetSkill(baseData, baseData.attr, role);
		// The range bits come from baseData.ip, and the last argument is true only when the arena
		// skill type is 7, 14, 19 or 20.
		SetPvpRangeType(baseData.ip, PVPUISkillRangeManager.RangeType.SKILL_FINISHER, baseData.type == 14 || baseData.type == 19 || baseData.type == 20 || baseData.type == 7);

		foreach(UILabel label in omega_color_chg) {
			label.color = Color.yellow;
		}

	}

	/// <summary>
	/// Shows the skill info block and hides the level label. The attribute icon is set before the
	/// null check, so a null baseData still updates the icon but leaves the cost text as it was.
	/// </summary>
	private void SetSkill(SSvSkillFinisherBaseData baseData, int attr, int role) 
	{
		skillInfo.obj.SetActive(true);
		skillLv.gameObject.SetActive(false);

		string attrName = GetSkillAttrName(attr);
		skillInfo.attr.gameObject.SetActive(attrName != string.Empty);
		skillInfo.attr.spriteName = attrName;

		if (baseData == null) {
			return;
		}

		// The cost sprite is the fixed all-color mana sprite whatever the role, and the number
		// beside it is the skill's cost.
		string spriteName = "mana_all_color";
		if(spriteName != string.Empty) {
			skillInfo.sprSkillCost.spriteName = spriteName;
			skillInfo.sprSkillCost.gameObject.SetActive(true);
		} else {
			skillInfo.sprSkillCost.gameObject.SetActive(false);
		}
		skillInfo.numSkillCost.text = baseData.cost.ToString();
	}

	/// <summary>
	/// Same steps as the regular overload, reading cost from arena data. Overload resolution picks
	/// it when the arena SetSkillData passes its data.
	/// </summary>
	private void SetSkill(SSvSkillFinisherArenaBaseData baseData, int attr, int role) 
	{
		skillInfo.obj.SetActive(true);
		skillLv.gameObject.SetActive(false);

		string attrName = GetSkillAttrName(attr);
		skillInfo.attr.gameObject.SetActive(attrName != string.Empty);
		skillInfo.attr.spriteName = attrName;

		if (baseData == null) {
			return;
		}

		string spriteName = "mana_all_color";
		if(spriteName != string.Empty) {
			skillInfo.sprSkillCost.spriteName = spriteName;
			skillInfo.sprSkillCost.gameObject.SetActive(true);
		} else {
			skillInfo.sprSkillCost.gameObject.SetActive(false);
		}
		skillInfo.numSkillCost.text = baseData.cost.ToString();
	}

	/// <summary>
	/// Skipped when no texture is assigned, so a panel without a range texture still fills.
	/// </summary>
	private void SetNormalRangeType(string rangeType) {
		if (skillRange != null) {
			TextureLoader.SetBasename( skillRange, TextureUtil.Path.SKILL_RANGE, rangeType );
		}
	}

	private void SetPvpRangeType(int skillRangeBit, PVPUISkillRangeManager.RangeType rangeType, bool isMindBuff)
	{
		if (pvpSkillRange != null)
		{
			pvpSkillRange.SetRange(skillRangeBit, rangeType, isMindBuff);
		}
	}

	/// <summary>
	/// BEAM and SONIC share the beam icon. Any other value yields an empty name, which the callers
	/// use to hide the icon.
	/// </summary>
	private static string GetSkillAttrName(int attr) 
	{
		switch (attr) 
		{
		case (int)MasterDataTable.skill_finisher_attr.BEAM:       return "card_detail_icon_beam";
		case (int)MasterDataTable.skill_finisher_attr.SONIC:      return "card_detail_icon_beam";
		default:                                                  return string.Empty;
		}
	}
}
