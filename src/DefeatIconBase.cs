/*
 * Shows one unit as an icon: card art, level, limit break badge, bonus mark and pilot change face.
 * Player cards also get up to four ability icons and a supply wait overlay. The Set overloads fill
 * it from a player card, a bare unit id or a helper unit. Off hides the parts again, and Change
 * switches between the card view and the ability view. While supplying, Update polls the remaining
 * supply time each frame and clears the overlay once it reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class DefeatIconBase : MonoBehaviour
{
    public long uniq_id { get; private set; }

	[SerializeField] private UITexture cardIcon;
	[SerializeField] private UISprite limitIcon;
	[SerializeField] private GameObject specificIcon;
    [SerializeField] private UITexture tex_pilotchange;
	[SerializeField] private UILabel levelText;
	[SerializeField] private GameObject supplyWait;
	
	// アビリティアイコン用
	[SerializeField] private GameObject abilityIcon;
	[SerializeField] private UITexture[] ability;
	
	
	readonly string[] limit_icon = new string[]{ "card_detail_limit_break_e", "card_detail_limit_break_a", "card_detail_limit_break_b", "card_detail_limit_break_c", "card_detail_limit_break_d", "card_detail_limit_break_medal" };
	const int limit_max = 4;
	/// <summary>
	/// Set by every Set overload and cleared by Off; Awake hides an icon that was never set, and
	/// Change does nothing while this is false.
	/// </summary>
	bool show;

	/// <summary>
	/// False shows the card view; true shows the ability view.
	/// </summary>
	bool mode;

	// 補給
	bool wait;
	public bool Supplying { get { return wait; } }
	
	// Use this for initialization
	void Awake () {
		cardIcon.GetComponent<Collider>().enabled = false;
		
		if(!show){ Off(); }
	}
	
	// Update is called once per frame
	void Update () {
		if(wait){
			DefeatEventData u = DefeatEventData.Instance;
			long time = u.GetSupplyingTime(uniq_id);
			if(time <= 0) {
                if (supplyWait != null) supplyWait.SetActive(false);
				wait = false;
            }
		}
	}
	
	/**
	 * カード情報
	 */
	public bool Set(SSvCard card, List<Tuple<string, bool>> icons, bool bonus, System.Action dlg = null)
	{
		uniq_id = card.uniq_id;
		
		TextureLoader.SetID(cardIcon, TextureUtil.Path.UNIT_ICON, card.bid, dlg, true);
		levelText.text = string.Format("Lv.{0}", card.lv );

		specificIcon.SetActive(bonus);
		
		int limit = card.limit;
        // Any card bonus above zero picks the medal badge (index 5); otherwise limit is clamped to
        // 0..4, so limit 7 gives 4 and limit -1 gives 0.
        int num = (card.bns1 > 0 || card.bns2 > 0 || card.bns3 > 0) ? limit_max + 1 : limit < 0 ? 0 : limit_max < limit ? limit_max : limit;
		limitIcon.spriteName = limit_icon[num];
		limitIcon.gameObject.SetActive(true);
		
		if (card.p_chip_bid > 0)
		{
			TextureLoader.SetID(tex_pilotchange, TextureUtil.Path.PILOT_ELEMENT_FACE, card.p_chip_bid, null, true);
			tex_pilotchange.gameObject.SetActive(true);
		}
		else
		{
			tex_pilotchange.gameObject.SetActive(false);
		}
        cardIcon.gameObject.SetActive(true);
        levelText.gameObject.SetActive(true);

		// Ability icons and supply state change only when a list is passed; with null, the
		// returned wait is the value left from earlier.
		if(icons != null)
		{
			wait = DefeatEventData.Instance.IsSupplying(uniq_id);
            if (supplyWait != null) supplyWait.SetActive(wait);
			
			int cnt = 0;
			foreach(Tuple<string, bool> n in icons)
			{
				UITexture ic = ability[cnt];
				// Each ability icon uses its name with a _base suffix and is tinted gray when its
				// flag is false.
				TextureLoader.SetBasename(ic, TextureUtil.Path.ABILITY_ICON, n.Item1+"_base", dlg, false);
				ic.color = n.Item2?Color.white:Color.gray;
				ic.enabled = true;
				++cnt;
			}
			// Slots after the given icons, up to the fourth, are disabled.
			for(; cnt < 4; ++cnt) { ability[cnt].enabled = false; }
		}
		
        show = true;
		mode = false;
		return wait;
	}

    /// <summary>
    /// Only the card art is set; the level, badges, uniq_id and mode keep their earlier values.
    /// </summary>
    public void Set(int id)
    {
        TextureLoader.SetID(cardIcon, TextureUtil.Path.UNIT_ICON, id, null, false);
        cardIcon.gameObject.SetActive(true);

        show = true;
    }

	public void Set(SSvGekitaiHelpUnit card)
	{
		// Helpers use their user id as uniq_id, which SetSkillGlow compares against.
		uniq_id = card.user_id;
		
		TextureLoader.SetID(cardIcon, TextureUtil.Path.UNIT_ICON, card.bid, null, false);
		levelText.text = string.Format("Lv.{0}", card.lv );

		bool bonus = DefeatEventData.Instance.IsBonus(card.bid);
		specificIcon.SetActive(bonus);
		
		int limit = card.limit;
        // A helper picks the medal badge when bonus equals 1; otherwise it uses the same clamped
        // limit as a card.
        int num = card.bonus == 1 ? limit_max + 1 : limit < 0 ? 0 : limit_max < limit ? limit_max : limit;
		limitIcon.spriteName = limit_icon[num];
		limitIcon.gameObject.SetActive(true);
		
		if (card.p_chip_bid > 0)
		{
			TextureLoader.SetID(tex_pilotchange, TextureUtil.Path.PILOT_ELEMENT_FACE, card.p_chip_bid, null, true);
			tex_pilotchange.gameObject.SetActive(true);
		}
		else
		{
			tex_pilotchange.gameObject.SetActive(false);
		}
        cardIcon.gameObject.SetActive(true);
        levelText.gameObject.SetActive(true);

        show = true;
		// Unlike the card overload, this also activates the whole object.
		gameObject.SetActive(true);
	}

	public void Off()
	{
		cardIcon.gameObject.SetActive(false);
		levelText.gameObject.SetActive(false);
		specificIcon.SetActive(false);
		tex_pilotchange.gameObject.SetActive(false);
		limitIcon.gameObject.SetActive(false);
        if (abilityIcon != null) abilityIcon.SetActive(false);
        if (supplyWait != null) supplyWait.SetActive(false);

		show = false;
	}

	public void Change()
	{
		// Has an effect only after a Set and before Off.
		if(!show) return;
		
		mode = !mode;
		
		cardIcon.gameObject.SetActive(!mode);
		levelText.gameObject.SetActive(!mode);
        if (abilityIcon != null) abilityIcon.SetActive(mode);
	}
}
