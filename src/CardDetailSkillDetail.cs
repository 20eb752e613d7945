/*
 * Drives one row in a card-detail skill list, which shows either a finisher skill or a mind entry.
 * Awake caches the switch and collider on this object. Init finds the child swipe and condition
 * objects once, wiring each swipe child to forward a release to the onClick listener. SetSkillData
 * sets the omega flag first, then the level, name and detail through property setters. It calls
 * SetSkill to switch to skill mode with the attribute icon and role-based mana cost, and applies a
 * range display. SetMind instead switches to mind mode with an exp bar and lock level.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardDetailSkillDetail : MonoBehaviour {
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

	[System.Serializable]
	public class MindInfoClass
	{
		public GameObject obj;
		public UILabel skillUnLockLv;
	}
	[SerializeField] private SkillInfoClass skillInfo;
	[SerializeField] private MindInfoClass mindInfo;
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

	#endregion Serialize

	private NGUIWidgetSwitch widgetSwitch;
	private BoxCollider collider;
	/// <summary>
	/// Init finds this by name under this transform; once nullSwipe is set, later Init calls return
	/// at once.
	/// </summary>
	private GameObject nullSwipe;
	private GameObject sprCondiion;
	private bool omega_skill;
	[SerializeField] private UILabel[] omega_color_chg;


	/// <summary>
	/// Levels 6 and up show the max object, with the omega or max text, and leave only "Lv." in the
	/// level label. Lower levels print the number, so 3 becomes "Lv.3". The setter reads
	/// omega_skill, which must be set before assigning, as SetSkillData does.
	/// </summary>
	public int SkillLv
	{
		set
		{
			if (value >= 6)
			{
				UILabel obj = objSkillLvMax.GetComponent<UILabel>();
				obj.text = omega_skill ? Localization.Get("CARD_DETAIL_OMEGA") : Localization.Get("CARD_DETAIL_MAX"); 
				objSkillLvMax.SetActive(true);
				skillLv.text = "Lv.";
			}
			else
			{
				objSkillLvMax.SetActive(false);
				skillLv.text = string.Format( "Lv.{0}", value );
			}
			if (omega_skill) {
				skillName.color = skillLv.color = Color.yellow;
			}
			else {
				skillName.color = skillLv.color = Color.white;
			}
		}
	}

	public string SkillName
	{
		set
		{
			skillName.text = value;
		}
	}

	public string SkillDetail
	{
		set
		{
			skillDetail.text = value;
		}
	}

	public UIEventListener Button
	{
		get
		{
			return onClick;
		}
	}

	/// <summary>
	/// SetSkillData uses widgetSwitch, collider, sprCondiion and nullSwipe without null checks, so
	/// these component lookups and Init's child lookups must have found them first.
	/// </summary>
	void Awake()
	{
		widgetSwitch = this.gameObject.GetComponent<NGUIWidgetSwitch>();
		collider = this.gameObject.GetComponent<BoxCollider>();
		Init();
	}

	public void SetSkillData(SSvSkillFinisherBaseData baseData, int role, int lv ,bool enable, bool omega, bool swipe) 
	{

		omega_skill = omega;
		SkillLv = lv;
		SkillName = baseData.name;
		SkillDetail = baseData.detail;

		SetSkill(baseData, baseData.attr, role);
		SetNormalRangeType(baseData.range);

		// The enable flag drives the widget switch, while the collider is turned on either way.
		// The condition sprite appears only for a disabled skill, and the swipe cover follows the
		// swipe flag.
		widgetSwitch.SetActive(enable, false);
		collider.enabled = true;
		sprCondiion.SetActive(!enable);
		nullSwipe.SetActive(swipe);

		// Only an enabled omega skill recolors these labels, and nothing here sets them back.
		if (omega && enable) {
			
			foreach(UILabel label in omega_color_chg) {
				label.color = Color.yellow;
			}
		}
	}

	public void SetSkillData(SSvSkillFinisherArenaBaseData baseData, int role, int lv ,bool enable, bool omega, bool swipe) 
	{
		omega_skill = omega;
		SkillLv = lv;
		SkillName = baseData.name;
		SkillDetail = baseData.detail;

		SetSkill(baseData, baseData.attr, role);
		SetPvpRangeType(baseData.ip, PVPUISkillRangeManager.RangeType.SKILL_FINISHER, baseData.type == 14 || baseData.type == 19 || baseData.type == 20 || baseData.type == 7);

		widgetSwitch.SetActive(enable, false);
		collider.enabled = true;
		sprCondiion.SetActive(!enable);
		nullSwipe.SetActive(swipe);

		if (omega && enable) {

			foreach(UILabel label in omega_color_chg) {
				label.color = Color.yellow;
			}
		}
	}

	/// <summary>
	/// Switches the row to skill mode: it hides the mind block and exp bar, shows the level label
	/// and zeroes the progress bar. Role picks the mana sprite. An empty sprite name hides the cost
	/// sprite, but the cost number is still written. A null baseData leaves the cost parts
	/// unchanged.
	/// </summary>
	public void SetSkill(SSvSkillFinisherBaseData baseData, int attr, int role) 
	{
		skillInfo.obj.SetActive(true);
		mindInfo.obj.SetActive(false);
		objExp.SetActive(false);
		skillLv.gameObject.SetActive(true);
		prigressbarExp.value = 0f;

		string attrName = GetSkillAttrName(attr);
		skillInfo.attr.gameObject.SetActive(attrName != string.Empty);
		skillInfo.attr.spriteName = attrName;

		if (baseData != null) {
			string spriteName = StructDefExtentions.GetManaCostSpriteNameByRole(role);
			if(spriteName != string.Empty) {
				skillInfo.sprSkillCost.spriteName = spriteName;
				skillInfo.sprSkillCost.gameObject.SetActive(true);
			} else {
				skillInfo.sprSkillCost.gameObject.SetActive(false);
			}
			skillInfo.numSkillCost.text = baseData.cost.ToString();
		}
	}

	/// <summary>
	/// Arena counterpart of the overload above, with identical steps.
	/// </summary>
	public void SetSkill(SSvSkillFinisherArenaBaseData baseData, int attr, int role) 
	{
		skillInfo.obj.SetActive(true);
		mindInfo.obj.SetActive(false);
		objExp.SetActive(false);
		skillLv.gameObject.SetActive(true);
		prigressbarExp.value = 0f;

		string attrName = GetSkillAttrName(attr);
		skillInfo.attr.gameObject.SetActive(attrName != string.Empty);
		skillInfo.attr.spriteName = attrName;

		if (baseData != null) {
			string spriteName = StructDefExtentions.GetManaCostSpriteNameByRole(role);
			if(spriteName != string.Empty) {
				skillInfo.sprSkillCost.spriteName = spriteName;
				skillInfo.sprSkillCost.gameObject.SetActive(true);
			} else {
				skillInfo.sprSkillCost.gameObject.SetActive(false);
			}
			skillInfo.numSkillCost.text = baseData.cost.ToString();
		}
	}

	/// <summary>
	/// mindInfo.obj is activated and then set to isLock, so the block ends visible only when
	/// locked, and the unlock level is written only in that case. The exp bar shows unless
	/// disable_exp is true, and takes expBar as its value.
	/// </summary>
	public void SetMind(int unlockLv, bool isLock, float expBar, bool disable_exp = false){
		skillInfo.obj.SetActive(false);
		mindInfo.obj.SetActive(true);

		objExp.SetActive(!disable_exp);

		skillLv.gameObject.SetActive(false);
		prigressbarExp.value = expBar;

		if(isLock) {
			mindInfo.skillUnLockLv.text = unlockLv.ToString();
		}
		mindInfo.obj.SetActive(isLock);

		Init(); // 先頭の行で初期化すると上層UIから呼ばれるタイミングで参照してしまい意図した通りの動作にならないため
	}
	public void SetNormalRangeType(string range_type) {
		if (skillRange != null) {
			TextureLoader.SetBasename( skillRange, TextureUtil.Path.SKILL_RANGE, range_type );
		}
	}

	public void SetPvpRangeType(int skillRangeBit, PVPUISkillRangeManager.RangeType rangeType, bool isMindBuff)
	{
		if (pvpSkillRange != null)
		{
			pvpSkillRange.SetRange(skillRangeBit, rangeType, isMindBuff);
		}
	}

	/// <summary>
	/// Active wins over locked. Active gives the active button sprite; otherwise a locked row gets
	/// the plain green base and an unlocked row the green button.
	/// </summary>
	public void SetContainerActive(bool isActive, bool isLock) {
		sprContainer.spriteName = isActive ? "cmnbtn_cont_base_green_active_btn"
			: (isLock ? "cmnbtn_cont_base_green"
			: "cmnbtn_cont_base_green_btn");
	}

	void  Init(){		

		// If null_swipe is absent, nullSwipe stays null and every call repeats the lookups,
		// including the condition label setup.
		if (nullSwipe != null) return;
		Transform swipe = this.transform.Find("null_swipe");
		if (swipe != null)
		{
			nullSwipe = swipe.gameObject;
			List<GameObject> swipe_image = nullSwipe.GetChildList();

			foreach(GameObject obj in swipe_image){
				// Each pass that reaches here adds a new listener to every child. The guard above
				// limits this to one pass once null_swipe has been found.
				UIEventListener Listener = obj.AddComponent<UIEventListener>();

				// On release, sends the onClick listener a zero drag and then a release, with this
				// row as sender, so taps on the swipe cover still reach the row's handlers.
				Listener.onPress = delegate(GameObject go, bool pressed) {
					if (!pressed) {
						Button.onDrag(this.gameObject, Vector2.zero);
						Button.onPress(this.gameObject, false);
					}
				};

			}
			
			// Both child objects start hidden, and SetSkillData shows them as its flags require.
			if (nullSwipe != null) nullSwipe.SetActive(false);
		}
		Transform cond = this.transform.Find("spr_condition");
		if (cond != null)
		{
			sprCondiion = cond.gameObject;
			// The first child is read as the condition text label and gets a localized omega
			// message.
			Transform child = sprCondiion.transform.GetChild(0);
			if(child != null){
				UILabel label = child.GetComponent<UILabel>();
				if(label != null){
					label.text = Localization.Get("UNIT_DETAIL_SKILL_WINDOW_TXT_OMEGA");
				}
			} 
			if (sprCondiion != null) sprCondiion.SetActive(false);
		
		}

	}

	private string GetSkillAttrName(int attr) 
	{
		switch (attr) 
		{
		// NONE and ATTACK get no icon, while BEAM and SONIC share the beam icon.
		case (int)MasterDataTable.skill_finisher_attr.NONE:       return string.Empty;
		case (int)MasterDataTable.skill_finisher_attr.ATTACK:     return string.Empty;
		case (int)MasterDataTable.skill_finisher_attr.BEAM:       return "card_detail_icon_beam";
		case (int)MasterDataTable.skill_finisher_attr.SONIC:      return "card_detail_icon_beam";
		default:                                                  return string.Empty;
		}
	}

	private void SetManaType(UISprite sprite, int type)
	{
		var name = BattleData.BattleDataUtil.GetManaSpriteName(type);
		if(string.IsNullOrEmpty(name)) {
			name = "mana_waku_lightblue";
		}
		sprite.spriteName = name;
	}
}
