/*
 * Shows one featured unit's portrait, name, stats, ability and feature badges in a gacha lineup,
 * and opens that unit's full detail view on a long press. Init stores the values passed in and
 * calls SetupData, which pushes them into the serialized UI widgets once. Awake wires the listener
 * so press state lands in isPressed and drag deltas go to OnLongPressCancle. Update then times the
 * press against IconBaseManager.LongPressTime and calls ShowCardDetail when the threshold is
 * reached.
 */
using UnityEngine;

public class GashaLineUpPickUpContainer : MonoBehaviour
{
    /// <summary>
    /// Compared with the squared length of each single drag delta, so no square root is needed.
    /// </summary>
    public const float DragDeltaSqr = 16.0f; // 移動量調査用（閾値4px*4px）
    
	[SerializeField]private UITexture 			unitTex;
	[SerializeField]private UILabel 			unitName;
	[SerializeField]private UILabel 			unitTotalPower;
 	[SerializeField]private UILabel 			unitHp;
	[SerializeField]private UILabel 			unitAtk;
	[SerializeField]private UILabel 			unitDef;
	[SerializeField]private UILabel 			unitAgi;
	[SerializeField]private UILabel 			abilityName;
	[SerializeField]private UILabel 			abilityDetail;
	[SerializeField]private UITexture 			abilityTex;
	[SerializeField]private GameObject 			specificIcon;
	[SerializeField]private UILabel 			unlockLv;
	[SerializeField]private UIEventListener		clickPress;
    [SerializeField] private UIWidget liveIcon;
    [SerializeField] private UIWidget lateBloomer;
    [SerializeField] private UIWidget voiceIcon;

    // ユニット
    private int bid;
	// カテゴリタイプ
	private int cardType;
	// ユニット名
	private string cardName;
	// 総合力
	private int totalPower;
	// HP
	private int hp;
	// 攻撃力
	private int atk;
	// 防御力
	private int def;
	// 速力
	private int agi;
	// 専用スキルを持つか
	private bool isSpecific;
	// 能力ID
	private int abilityID;
	// 能力発動条件レベル
	private int abilityUnLockLv;
	// 晩成型かどうか
	private bool isLateBloomer;

	private bool isLive2D;

	private bool isVoice;

	// 押されているかどうか
	private bool isPressed;
	// 長押し用時間
	private float pressTime;
	
	private void Awake()
	{
		// Stays hidden until SetupData finds a positive unlock level.
		unlockLv.gameObject.SetActive( false );
		// Press and release only toggle the flag; all timing happens in Update.
		clickPress.onPress = (self, isPressed) =>
		{
			this.isPressed = isPressed;
		};
        clickPress.onDrag = OnLongPressCancle;
	}

	private void Update()
	{
		if(isPressed)
		{
			// Each held frame adds its frame time. For example, if LongPressTime were 0.5 s, about
			// 30 frames held at 60 fps open the detail.
			pressTime += Time.deltaTime;
			if(pressTime >= IconBaseManager.LongPressTime)
			{
				// Both fields are reset before showing the detail, so it opens once per press and
				// not on every later frame.
				pressTime = 0;
				isPressed = false;
				ShowCardDetail();
			}
		}
		else
		{
			// A release or a cancelled press restarts the count from zero, so separate short taps
			// never add up.
			pressTime = 0;
		}
	}

	/// <summary>
	/// Returns itself so a caller can chain Init after creating the object. The boolean parameters
	/// come in a different order from GashaLineUpUnitContainer.Init, so match arguments by position
	/// with care.
	/// </summary>
	public GashaLineUpPickUpContainer Init( int baseID, int cardType, string cardName, int totalPower, int hp, int atk, int def, int agi, bool isSpecific, int abilityID, int abilityUnLockLv, bool isLateBloomer,bool isLive2D,bool voice  )
	{
		bid = baseID;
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
        isVoice = voice;
		this.isLateBloomer = isLateBloomer;

		SetupData();
		return this;
	}

	private void SetupData()
	{
		unitName.text = cardName;
		unitTotalPower.text = totalPower.ToString();
		unitAtk.text = atk.ToString();
		unitHp.text = hp.ToString();
		unitDef.text = def.ToString();
		unitAgi.text = agi.ToString();
		TextureLoader.SetID(unitTex, TextureUtil.Path.UNIT_ICON, bid);
		IconBaseManager.SetEffect(unitTex.transform, bid, true, true);
		specificIcon.gameObject.SetActive( isSpecific );

		// Looks up the ability by abilityID. When nothing is found, the name, detail and icon keep
		// whatever they showed before.
		var data = DataContext.SearchSkillUnit(this.abilityID, false);
		if (data != null)
		{
			abilityName.text = data.name;
			abilityDetail.text = data.detail;
		}

		if (data != null)
		{
			TextureLoader.SetBasename(abilityTex, TextureUtil.Path.ABILITY_ICON, data.icon);
		}

		// For example, abilityUnLockLv 30 fills the localized ABILITY_UNLOCK pattern's {0} with
		// 30; a level of 0 or less hides the label.
		if( abilityUnLockLv > 0 )
		{
			unlockLv.gameObject.SetActive( true );
		    unlockLv.text = string.Format(Localization.Get("ABILITY_UNLOCK"), abilityUnLockLv );
		}
		else
		{
			unlockLv.gameObject.SetActive( false );
		}


		// Feature badges always stay visible and are dimmed to dark grey (0.2 per channel) when
		// the unit lacks the feature.
		lateBloomer.color = isLateBloomer ? Color.white : new Color(0.2f, 0.2f, 0.2f, 1f);
        
        

	    liveIcon.color = isLive2D ? Color.white : new Color(0.2f, 0.2f, 0.2f, 1f);

		voiceIcon.color = isVoice ? Color.white : new Color(0.2f, 0.2f, 0.2f, 1f);


	}

	private void ShowCardDetail()
	{
		SeManager.PlaySE( SECommonDef.WINDOW_OPEN, false );

		// Opens the max-level detail chosen by the stored card type and base id.
		CardDetailManager.ShowCardMaxDetail(this.cardType, this.bid);
	}
    
    /// <summary>
    /// ドラッグの移動量を取得し 閾値を超えていたら 長押しをキャンセルする
    /// </summary>
    private void OnLongPressCancle(GameObject self, Vector2 delta)
    {
        // For example, a drag step of (3, 3) gives 18 > 16 and cancels the press, while (2, 3)
        // gives 13 and the press continues. The check is per event, so many small steps never
        // cancel it.
        if(delta.sqrMagnitude > DragDeltaSqr)
        {
            pressTime = 0;
            isPressed = false;
        }
    }
}
