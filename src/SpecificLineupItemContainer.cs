/*
 * Displays one card in a lineup list with its stats, ability and feature icons, and opens the
 * card's full detail on a long press. Init stores the values and draws them through SetupData.
 * Awake hooks up press and drag handling, and Update times the press; a drag beyond the threshold
 * cancels it.
 */
using UnityEngine;

public class SpecificLineupItemContainer : MonoBehaviour
{
	/// <summary>
	/// This is a squared distance, so movement of more than 4 units in one drag event cancels the
	/// long press.
	/// </summary>
	public const float DragDeltaSqr = 16f;
	
	#region UI Parts

	[SerializeField] private UITexture unitTex;
	[SerializeField] private UILabel unitName;
	
	[SerializeField] private UILabel unitTotalPower;
	[SerializeField] private UILabel unitHp;
	[SerializeField] private UILabel unitAtk;
	[SerializeField] private UILabel unitDef;
	[SerializeField] private UILabel unitAgi;

	[	SerializeField] private UILabel abilityName;
	[SerializeField] private UILabel abilityDetail;
	[SerializeField] private UITexture abilityTex;
	[SerializeField] private GameObject specificIcon;
	[SerializeField] private UILabel unlockLv;
	[SerializeField] private UIEventListener clickPress;

    [SerializeField] private UIWidget liveIcon;
    [SerializeField] private UIWidget lateBloomer;
    [SerializeField] private UIWidget voiceIcon;
	[SerializeField] private UISprite sprIconAttentionAbility;
	#endregion

	private int bid;
    private int cardType;
	private string cardName;
	private int totalPower;
	private int hp;
	private int atk;
	private int def;
	private int agi;
	private bool isSpecific;
	private int abilityID;
	private int abilityUnLockLv;
    private bool isLateBloomer;
    private bool isLive2D;
    private bool isVoice;

	private bool isPressed;
	private float pressTime;

	private bool isVs;

	#region MonoBehaviour methods

	void Awake()
	{
		unlockLv.gameObject.SetActive(false);

		// The press handler only records up or down; the timing happens in Update.
		clickPress.onPress = delegate (GameObject self, bool isPressed) { this.isPressed = isPressed; };
		clickPress.onDrag = OnLongPressCancle;
		sprIconAttentionAbility.gameObject.SetActive(false);
	}

	void Update()
	{
		// While the card is held, time adds up each frame. Reaching IconBaseManager.LongPressTime
		// opens the detail once and clears the press, so a finger still held needs a new press to
		// open it again.
		if (isPressed)
		{
			pressTime += Time.deltaTime;
			if (pressTime >= IconBaseManager.LongPressTime)
			{
				pressTime = 0f;
				isPressed = false;
				ShowCardDetail();
			}
		}
		else
		{
			// Releasing at any point resets the timer, so a short tap never opens the detail.
			pressTime = 0f;
		}
	}

	#endregion

	#region Public methods
	
	/// <summary>
	/// Returns itself so a caller can chain calls on the newly set-up container.
	/// </summary>
	public SpecificLineupItemContainer Init(int baseID, int cardType, string cardName, int totalPower, int hp, int atk, int def, int agi, bool isSpecific, int abilityID, int abilityUnLockLv, bool isLateBloomer, bool isLive2D, bool voice, bool attentionAbilityIocn, bool isVs)
	{
		this.bid = baseID;
        this.cardType = cardType;
		this.cardName = cardName;
		this.totalPower = totalPower;
		this.hp = hp;
		this.atk = atk;
		this.def = def;
		this.agi = agi;
		this.isSpecific = isSpecific;
		this.abilityID = abilityID;
		this.abilityUnLockLv = abilityUnLockLv;
        this.isLive2D = isLive2D;
        this.isVoice = voice;
        this.isLateBloomer = isLateBloomer;
		this.isVs = isVs;
		this.sprIconAttentionAbility.gameObject.SetActive(attentionAbilityIocn);
		SetupData();
		return this;
	}

	private void SetupData()
	{
		unitName.text = this.cardName;
		unitTotalPower.text = this.totalPower.ToString();
		unitAtk.text = this.atk.ToString();
		unitHp.text = this.hp.ToString();
		unitDef.text = this.def.ToString();
		unitAgi.text = this.agi.ToString();

		TextureLoader.SetID(this.unitTex, TextureUtil.Path.UNIT_ICON, this.bid, null, false);
		IconBaseManager.SetEffect(this.unitTex.transform, this.bid, true, true, false);
		specificIcon.gameObject.SetActive(this.isSpecific);

		// Arena ability data is used when isVs is set and regular ability data otherwise; if no
		// data is found, the previous ability texts and icon stay as they were.
		SSvSkillUnitBaseData abilityInfo = isVs? DataContext.GetSkillUnitArenaBaseData(this.abilityID, true) : DataContext.GetSkillUnitBaseData(this.abilityID, true);
		if (abilityInfo != null)
		{
			this.abilityName.text = abilityInfo.name;
			this.abilityDetail.text = abilityInfo.detail;
			TextureLoader.SetBasename(abilityTex, TextureUtil.Path.ABILITY_ICON, abilityInfo.icon, null, false);
		}

		// An unlock level above 0 shows the localized unlock label, for example 30 filled into
		// ABILITY_UNLOCK; 0 or less hides the label.
		if (this.abilityUnLockLv > 0)
		{
			this.unlockLv.gameObject.SetActive(true);
			unlockLv.text = string.Format(Localization.Get("ABILITY_UNLOCK"), this.abilityUnLockLv);
		}
		else
		{
			this.unlockLv.gameObject.SetActive(false);
		}

        // Features the card lacks are drawn dark grey (0.2 in each channel) instead of being
        // hidden.
        lateBloomer.color = isLateBloomer ? Color.white : new Color(0.2f, 0.2f, 0.2f);
        liveIcon.color = isLive2D ? Color.white : new Color(0.2f, 0.2f, 0.2f);
        voiceIcon.color = isVoice ? Color.white : new Color(0.2f, 0.2f, 0.2f);
	}

	private void ShowCardDetail()
	{
		SeManager.PlaySE(SECommonDef.WINDOW_OPEN, false);
        CardDetailManager.ShowCardMaxDetail(cardType, bid, null, null, false);
	}

	private void OnLongPressCancle(GameObject self, Vector2 delta)
	{
		
		if (delta.sqrMagnitude > DragDeltaSqr)
		{
			pressTime = 0f;
			isPressed = false;
		}
	}

	#endregion
}
