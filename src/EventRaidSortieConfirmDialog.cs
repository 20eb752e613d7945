/*
 * Builds a raid sortie confirmation window with a boss summary, a scrolling list of participants
 * and one of three button layouts. Awake creates the boss summary item under rootBossInfo and
 * wires the single and two-button layouts to forward clicks to whichever callbacks are stored in
 * the onClick fields at click time. Callers then fill in the boss and the participant list and
 * pick a layout with one of the SetPattern methods, each of which shows one button root and hides
 * the other two. SetBossInfo depends on Awake having run, because bossInfo is only assigned there.
 */
using System;
using UnityEngine;

public partial class EventRaidSortieConfirmDialog : WindowBase
{
	/// <summary>
	/// Component on the boss summary instance created in Awake; it is null until Awake runs.
	/// </summary>
	private EventRaidBossListItem bossInfo;

	[SerializeField]
	private GameObject instObjBossInfo;

	[SerializeField]
	private Transform rootBossInfo;

	[SerializeField]
	private NGUIScrollPanel scrollList;

	[SerializeField]
	private PartsBpCounter bpCounter;

	[SerializeField]
	private GameObject rootBtnDouble;

	[SerializeField]
	private UIEventListener btnL;

	[SerializeField]
	private UILabel textBtnLTitle;

	[SerializeField]
	private UIEventListener btnR;

	[SerializeField]
	private UILabel textBtnRTitle;

	[SerializeField]
	private UILabel textBtnRExplain;

	[SerializeField]
	private GameObject rootBtnCenter;

	[SerializeField]
	private UIEventListener btnC;

	[SerializeField]
	private UILabel textBtnCTitle;

	[SerializeField]
	private GameObject rootBtnTriple;

	[SerializeField]
	private UIEventListener btnTripleL;

	[SerializeField]
	private UILabel textBtnTripleLTitle;

	[SerializeField]
	private UIEventListener btnTripleC;

	[SerializeField]
	private UILabel textBtnTripleCTitle;

	[SerializeField]
	private UIEventListener btnTripleR;

	[SerializeField]
	private UILabel textBtnTripleRTitle;

	[SerializeField]
	private UILabel textBtnTripleRExplain;

	[SerializeField]
	private UILabel textUnder;

	[SerializeField]
	private UILabel textBtnTripleUnderL;

	[SerializeField]
	private UILabel textBtnTripleUnderR;

	/// <summary>
	/// These callbacks are read when a button is clicked, not when it is wired, so a later
	/// SetPattern call changes what the buttons do without rewiring them.
	/// </summary>
	private Action onClickLeft;

	private Action onClickRight;

	private Action onClickCenter;

	/// <summary>
	/// BP costs recorded by the SetPattern methods.
	/// </summary>
	private int useBpNormalAttack;

	private int useBpFullAttack;

	private int useBpBonusAttack;

	/// <summary>
	/// Draws the boss with the NORMAL background pattern onto the summary instance created in
	/// Awake.
	/// </summary>
	public void SetBossInfo(SSvRaidBossInfo raidboss)
	{
		bossInfo.Draw(EventRaidBossListItem.BG_PATTERN.NORMAL, raidboss);
	}

	/// <summary>
	/// Rebuilds the participant list from scratch on every call; a null or empty array leaves the
	/// list empty and sets no replace delegate. The scroll panel reuses row objects and calls
	/// ReplaceDelegate to fill a row with the entry at index next.
	/// </summary>
	public void SetParticipantList(SSvAttacker[] infolist)
	{
		scrollList.ClearItem();
		if (infolist != null && infolist.Length > 0)
		{
			scrollList.StartLoad(infolist.Length);
			scrollList.ReplaceDelegate = delegate(int prev, int next, GameObject go)
			{
				// Leaves a row untouched when its index is past the end of the array; with 3
				// attackers, index 3 is skipped.
				if (next < infolist.Length)
				{
					// The row prefab must have children named txt_name and txt_nb, each with a
					// UILabel. If either is missing, Find returns null and the GetComponent call
					// throws.
					UILabel component = go.transform.Find("txt_name").GetComponent<UILabel>();
					component.text = infolist[next].name;
					component = go.transform.Find("txt_nb").GetComponent<UILabel>();
					// The [damage] placeholder becomes the attacker's damage, so a damage of 1500
					// is shown as 1500 inside the localized text.
					component.text = Localization.Get("EVENT_RAID_SORTIE_CONFIRM_USER_DAMAGE").Replace("[damage]", infolist[next].damage.ToString());
				}
			};
		}
	}

	/// <summary>
	/// Shows the two-button layout, with the normal attack on the left and the full attack on the
	/// right. The center callback is cleared so one left over from an earlier pattern cannot fire.
	/// </summary>
	public void SetPatternNormal(int useBpNormalAttack, int timeNormalAttack, int useBpFullAttack, int timeFullAttack, float fullAttack_AttackCoefficient, float fullAttack_HPCoefficient, Action onClickL, Action onClickR)
	{
		this.useBpNormalAttack = useBpNormalAttack;
		this.useBpFullAttack = useBpFullAttack;
		onClickCenter = null;
		onClickLeft = onClickL;
		onClickRight = onClickR;
		rootBtnCenter.SetActive(false);
		rootBtnDouble.SetActive(true);
		rootBtnTriple.SetActive(false);
		textBtnLTitle.text = Localization.Get("EVENT_RAID_SORTIE_CONFIRM_ATTACK").Replace("[time]", timeNormalAttack.ToString());
		textBtnRTitle.text = Localization.Get("EVENT_RAID_SORTIE_CONFIRM_FULL_ATTACK").Replace("[time]", timeFullAttack.ToString());
		// Both coefficients are formatted with float.ToString, which follows the current culture,
		// so a value of 1.5 can appear as "1,5" under some cultures.
		textBtnRExplain.text = Localization.Get("EVENT_RAID_SORTIE_CONFIRM_FULL_ATTACK_COE").Replace("[hp_coe]", fullAttack_HPCoefficient.ToString()).Replace("[attack_coe]", fullAttack_AttackCoefficient.ToString());
		textUnder.text = Localization.Get("EVENT_RAID_SORTIE_CONFIRM_UNDER_EXPLAIN");
	}

	/// <summary>
	/// Shows only the center button and clears the left and right callbacks, so only onClickButton
	/// can fire.
	/// </summary>
	public void SetPatternFirstBonus(int useBpBonusAttack, int timeAttack, Action onClickButton)
	{
		this.useBpBonusAttack = useBpBonusAttack;
		onClickCenter = onClickButton;
		onClickLeft = null;
		onClickRight = null;
		rootBtnCenter.SetActive(true);
		rootBtnDouble.SetActive(false);
		rootBtnTriple.SetActive(false);
		textBtnCTitle.text = Localization.Get("EVENT_RAID_SORTIE_CONFIRM_ATTACK").Replace("[time]", timeAttack.ToString());
		textUnder.text = Localization.Get("EVENT_RAID_NOT_SUBJECT_TO_MVP");
	}

	/// <summary>
	/// Shows the three-button layout. The triple buttons are bound directly to closures over the
	/// arguments, so each call replaces their handlers. The stored left, right and center callbacks
	/// are left as they were; their buttons are hidden.
	/// </summary>
	public void SetPatternFirstBonus2(int useBpBonusAttack, int timeBonusAttack, int useBpNormalAttack, int timeNormalAttack, int useBpFullAttack, int timeFullAttack, float fullAttack_AttackCoefficient, float fullAttack_HPCoefficient, Action onClickBonusAttack, Action onClickNormalAttack, Action onClickFullAttack)
	{
		this.useBpNormalAttack = useBpNormalAttack;
		this.useBpFullAttack = useBpFullAttack;
		rootBtnCenter.SetActive(false);
		rootBtnDouble.SetActive(false);
		rootBtnTriple.SetActive(true);
		// The null checks let a caller pass null for any action, which makes that button do
		// nothing.
		btnTripleL.onClick = delegate
		{
			if (onClickBonusAttack != null)
			{
				onClickBonusAttack();
			}
		};
		btnTripleC.onClick = delegate
		{
			if (onClickNormalAttack != null)
			{
				onClickNormalAttack();
			}
		};
		btnTripleR.onClick = delegate
		{
			if (onClickFullAttack != null)
			{
				onClickFullAttack();
			}
		};
		textBtnTripleLTitle.text = Localization.Get("EVENT_RAID_SORTIE_CONFIRM_ATTACK").Replace("[time]", timeBonusAttack.ToString());
		textBtnTripleCTitle.text = Localization.Get("EVENT_RAID_SORTIE_CONFIRM_ATTACK").Replace("[time]", timeNormalAttack.ToString());
		textBtnTripleRTitle.text = Localization.Get("EVENT_RAID_SORTIE_CONFIRM_FULL_ATTACK").Replace("[time]", timeFullAttack.ToString());
		textBtnTripleRExplain.text = Localization.Get("EVENT_RAID_SORTIE_CONFIRM_FULL_ATTACK_COE").Replace("[hp_coe]", fullAttack_HPCoefficient.ToString()).Replace("[attack_coe]", fullAttack_AttackCoefficient.ToString());
		textBtnTripleUnderL.text = Localization.Get("EVENT_RAID_NOT_SUBJECT_TO_MVP");
		textBtnTripleUnderR.text = Localization.Get("EVENT_RAID_SORTIE_CONFIRM_UNDER_EXPLAIN");
	}

	/// <summary>
	/// Creates the boss summary item and wires the single and two-button layouts once; those
	/// handlers read the callback fields at click time.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		GameObject val = UnityEngine.Object.Instantiate(instObjBossInfo);
		// Assigning transform.parent keeps the world position, so the local position, scale and
		// rotation are reset afterwards. This places the item at the root's origin whatever the
		// prefab's own transform is.
		val.transform.parent = rootBossInfo;
		val.transform.localScale = Vector3.one;
		val.transform.localPosition = Vector3.zero;
		val.transform.localRotation = Quaternion.identity;
		bossInfo = val.GetComponent<EventRaidBossListItem>();
		// The item's collider is disabled so the boss summary does not take touches inside this
		// dialog.
		if (bossInfo.GetComponent<Collider>() != null)
		{
			bossInfo.GetComponent<Collider>().enabled = false;
		}
		btnC.onClick = delegate
		{
			if (onClickCenter != null)
			{
				onClickCenter();
			}
		};
		btnL.onClick = delegate
		{
			if (onClickLeft != null)
			{
				onClickLeft();
			}
		};
		btnR.onClick = delegate
		{
			if (onClickRight != null)
			{
				onClickRight();
			}
		};
	}
}
