/*
 * Drives a reinforcement window for one inventory part. It draws the part's current values beside
 * the server's estimate, the gold cost and the gold and CP success rates, each with a time-limited
 * campaign variant, and turns button clicks into ACTION callbacks for its owner. Campaign entries
 * sit in static fields, so every instance reads the same ones, and the SetCampaign methods must
 * fill them before Init draws the rates. A single reinforce plays through PlayResult and its
 * coroutine, which hand SHOW_RESULT and END back to the caller. A multi-step reinforce arrives in
 * ShowContinuousEnhancedResult and is stacked in step order. EnhancedResult replays it one result
 * per run, then writes preResult back into the inventory through UpdateCacheAndUI, which calls
 * Init again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VPartsReinforceView : VPartsDetailView
{
	//-----------------------------------キャンペーン-------------------------------------
	private static SSvCampaignList campaign_gold = null;
	private static SSvCampaignList campaign_success_gold = null;
	private static SSvCampaignList campaign_success_cp = null;
	//------------------------------------------------------------------------------------
	
    /// <summary>
    //  Actionの種類
    /// </summary>
    public enum ACTION
    {
        INVALID,            // 無効値
        CLOSE_START,        // 閉じるアニメ開始時
        CLOSED,             // 閉じ終わり
        CLICK_REINFORCE,    // 強化ボタンクリック
		CLICK_REINFORCE_CP, // 強化ボタンクリック(CP強化用)
        CLICK_SELL,         // 売却ボタンクリック
    }

    /// <summary>
    //  Actionのデリゲートメソッド
    /// </summary>
    public delegate void DelegateVpartsReinforceAction(ACTION action);
    /// <summary>
    /// Receives CLICK_* actions only while isClosing is false, and CLOSED once the window has
    /// finished closing. If it is null, a reinforce click only logs its action.
    /// </summary>
    public DelegateVpartsReinforceAction OnAction = null;

	public delegate void DelegateEstimateInfoAfterMultiReinforce(GameArenaPartsStrengthSelectResponse resp);
	/// <summary>
	/// Invoked at the end of ShowContinuousEnhancedResult with the prediction response from the
	/// multi-step selection, right after playback has been started.
	/// </summary>
	public DelegateEstimateInfoAfterMultiReinforce OnUpdateEstimate = null;

    /// <summary>
    /// Speed that ShowAnim is given for every effect during multi-step playback, so those
    /// animations run seven times faster than in PlayResult, which uses speed 1.
    /// </summary>
    private const float EFFECT_RESULT_SPEED = 7f;

    /// <summary>
    //  エフェクト再生結果タイプ
    /// </summary>
    public enum PLAY_RESULT
    {
        SHOW_RESULT,    // 結果表示
        END,            // 終了
    }

    /// <summary>
    //  メインエフェクト表示タイプ
    /// </summary>
    public enum MAIN_EFF_DISPLAY
    {
        /// <summary>
        /// These integer values double as indices into objMainEffFlag. SUPER_ENFORCE lights element
        /// 1, and NONE (-1) matches no index, so every main flag is hidden.
        /// </summary>
        NONE = -1,    //表示なし
        SUPER_ENFORCE = 1,    //上昇値1.5倍表示
        MAX,
    }

    /// <summary>
    //  サブエフェクト表示タイプ
    /// </summary>
    public enum SUB_EFF_DISPLAY
    {
        /// <summary>
        /// These values index objSubEffFlag the same way: OPEN lights 0, ENFORCE 1 and
        /// SUPER_ENFORCE 2, and NONE lights none.
        /// </summary>
        NONE = -1,    //表示なし
        OPEN,         //ステータス開放 
		ENFORCE,      //上昇値1.5倍表示
        SUPER_ENFORCE,//上昇値2倍表示
        MAX,
    }

    [SerializeField]
	private WindowBase windowBase = null;

    [SerializeField]
	private GameObject objVpartsResource = null;

    [SerializeField]
	private BoxCollider btnWindowBack = null;

    [SerializeField]
	private UIEventListener btnExecReinforce = null;
    
	[SerializeField]
	private UIEventListener btnExecConReinforce = null;
	
	[SerializeField]
	private UIEventListener btnExecUseCp = null;
	
	[SerializeField]
	private UIEventListener btnSell = null;

    [SerializeField]
	private UILabel txtMainEffAfter = null;

    [SerializeField]
	private UILabel txtMainEffCenter = null;
    
	[SerializeField]
	private UILabel txtGoldCost = null;
    
	[SerializeField]
	private UILabel txtGoldOwned = null;

    [SerializeField]
	private UILabel txtEnforceEstimate = null;

	[SerializeField]
	private UILabel txtEnforceEstimate_CP = null;

    [SerializeField]
	private List<GameObject> objMainEffFlag = null;

    [SerializeField]
	private List<GameObject> objSubEffFlag = null;

    [SerializeField]
	private UILabel txtInfo = null;
	
	[SerializeField]
	private UILabel txtGoldCostSale = null;
	
	[SerializeField]
	private GameObject objEnforceCampaignFlag = null;
	
	[SerializeField]
	private GameObject objEnforceCampaignFlag_CP = null;

	[SerializeField]
	private UILabel txtValMain = null;

	/// <summary>
	/// The three sub label lists are indexed 0 to 3 in step with the s1 to s4 fields. Multi-step
	/// playback indexes them directly, so each list needs at least four entries.
	/// </summary>
	[SerializeField]
	private List<UILabel> txtLabelSubNum = null;

	[SerializeField]
	private List<UILabel> txtLabelSub = null;

	[SerializeField]
	private List<UILabel> txtValSub = null;

	/// <summary>
	/// Moved onto the value label of the sub slot being opened before AnimSubOpenExecEffect plays,
	/// so the effect appears over that slot.
	/// </summary>
	[SerializeField]
	private Transform transSubOpenEffect = null;

	[SerializeField]
	private Animation AnimSubOpenExecEffect = null;

	[SerializeField]
	private Animation AnimEnforceExecCertainlySuccess = null;

	[SerializeField]
	private Animation AnimEnforceExecSuccess = null;

	[SerializeField]
	private Animation AnimEnforceLvMax = null;

	[SerializeField]
	private Animation AnimEnforceMainEffect = null;

	[SerializeField]
	private Animation AnimEnforceExecFail = null;
	
	/// <summary>
	/// Set when the close animation starts and never cleared in this class. Every click handler
	/// checks it, so no click is forwarded during or after closing.
	/// </summary>
	private bool isClosing = false;
	
	public bool IsClosing
	{
		get
		{
			return isClosing;
		}
	}
	
	/// <summary>
	/// Toggles the sell button's GameObject, while SetEnable toggles its NGUIWidgetSwitch, so both
	/// have to allow the button for it to show as usable.
	/// </summary>
	public bool ShowSellButton
	{
		set
		{
			if(btnSell != null)
			{
				btnSell.gameObject.SetActive(value);
			}
		}
	}
	
	/// <summary>
	/// Last value given to SetEnable, and read only there, where it is combined with btnGoldEnable
	/// and btnCPEnable.
	/// </summary>
	private bool viewEnable = true;

	// 残高が足りなくて強化できないとき(ボタンを押させないように)
	private bool btnGoldEnable = true;
	/// <summary>
	/// Init recomputes both flags only when it gets a non-null part. btnCPEnable depends on the
	/// level alone, not on any balance.
	/// </summary>
	private bool btnCPEnable = true;

	private Procedure proc = new Procedure();

	/// <summary>
	/// A matching gold-discount entry replaces the stored one only when its end_ms exceeds what
	/// GetCampaignGoldEndtime returns. With an empty slot that value is 0, so the first match with
	/// a positive end_ms is taken. A null list, or a list with no match, keeps the previous entry.
	/// </summary>
	public static void SetCampaignGold(SSvCampaignList[] c_list)
	{
		if(c_list != null)
		{
			for(int i = 0; i < c_list.Length; i++)
			{
				if(c_list[i] != null && c_list[i].ctype == CampaignDef.CAMPAIGN_TYPE_VPARTS_STRENGTH_GOLD_DOWN && c_list[i].end_ms > GetCampaignGoldEndtime())
				{
					campaign_gold = c_list[i];
				}
			}
		}
	}
	/// <summary>
	/// Returns 0 when no campaign is stored. Init compares this against TimeManager.CurrentTime
	/// multiplied by the same 1000.
	/// </summary>
	public static long GetCampaignGoldEndtime()
	{
		long ret = (campaign_gold !=null) ? campaign_gold.end_ms*1000L : 0L;
		return ret;
	}
	/// <summary>
	/// Returns the campaign's param while TimeManager.CurrentTime is below end_ms, and 1 otherwise.
	/// Init treats any value below 1 as an active discount; a param of 0.8 shows a sale of (1 -
	/// 0.8) × 100 = 20.
	/// </summary>
	public static float GetCampaignGoldSaleRatio()
	{
		float ret = (campaign_gold != null && TimeManager.CurrentTime < campaign_gold.end_ms) ? campaign_gold.param : 1f;
		return ret;
	}

	/// <summary>
	/// This filters ctype 13 entries, which are kept apart from the ctype 11 gold sale, to pick
	/// the gold success-rate offer.
	/// </summary>
	public static void SetCampaignSuccessGold(SSvCampaignList[] c_list)
	{
		// Uses the same replacement rule as SetCampaignGold, but for the gold success-up type and
		// its own slot.
		if(c_list != null)
		{
			for(int i = 0; i < c_list.Length; i++)
			{
				if(c_list[i] != null && c_list[i].ctype == CampaignDef.CAMPAIGN_TYPE_VPARTS_STRENGTH_SUCCESS_UP && c_list[i].end_ms > GetCampaignSuccessGoldEndtime())
				{
					campaign_success_gold = c_list[i];
				}
			}
		}
	}
	public static long GetCampaignSuccessGoldEndtime()
	{
		long ret = (campaign_success_gold !=null) ? campaign_success_gold.end_ms*1000L : 0L;
		return ret;
	}
	public static float GetCampaignSuccessGoldRatio()
	{
		float ret = (campaign_success_gold != null && TimeManager.CurrentTime < campaign_success_gold.end_ms) ? campaign_success_gold.param : 1f;
		return ret;
	}
	/// <summary>
	/// Uses the same selection rule for the CP success-up type, kept in its own slot so the gold
	/// and CP rates can follow different campaigns.
	/// </summary>
	public static void SetCampaignSuccessCP(SSvCampaignList[] c_list)
	{
		if(c_list != null)
		{
			for(int i = 0; i < c_list.Length; i++)
			{
				if(c_list[i] != null && c_list[i].ctype == CampaignDef.CAMPAIGN_TYPE_VPARTS_CP_STRENGTH_SUCCESS_UP && c_list[i].end_ms > GetCampaignSuccessCPEndtime())
				{
					campaign_success_cp = c_list[i];
				}
			}
		}
	}
	public static long GetCampaignSuccessCPEndtime()
	{
		long ret = (campaign_success_cp !=null) ? campaign_success_cp.end_ms*1000L : 0L;
		return ret;
	}
	public static float GetCampaignSuccessCPRatio()
	{
		float ret = (campaign_success_cp != null && TimeManager.CurrentTime < campaign_success_cp.end_ms) ? campaign_success_cp.param : 1f;
		return ret;
	}
	/// <summary>
	/// The result effects start hidden and are shown only when played. From the first frame of the
	/// close animation, the CloseStart hook locks the view and sets isClosing, which blocks the
	/// click handlers.
	/// </summary>
	private void Awake()
	{
		AnimEnforceExecFail.gameObject.SetActive(false);
		AnimEnforceExecSuccess.gameObject.SetActive(false);
		AnimEnforceExecCertainlySuccess.gameObject.SetActive(false);
		AnimSubOpenExecEffect.gameObject.SetActive(false);

        windowBase.CloseStart = delegate()
        {
			// 閉じアニメの開始
            SetEnable(false);
			isClosing = true;
        };

    }

	/// <summary>
	/// Wires the fixed buttons; the multi-reinforce button is wired in Init because its handler
	/// needs the part. Each reinforce handler logs its action before checking isClosing, so a click
	/// during closing is logged but not forwarded.
	/// </summary>
	private void Start ()
    {
        windowBase.ClosedDelegate = delegate(WindowBase wb)
        {
			// ウィンドウを閉じ終わったあと
            if (OnAction != null)
            {
                OnAction(ACTION.CLOSED);
            }
        };

        if (btnExecReinforce)
        {
            btnExecReinforce.onClick = delegate (GameObject go)
            {
				Heaven.ToolLog.SetLogAction(LogActionDef.VPARTS_REINFORCEMENT_WITH_MONEY);
                if (OnAction != null && isClosing == false)
                {
                    OnAction(ACTION.CLICK_REINFORCE);
                }
            };
        }

		if (btnExecUseCp)
        {
            btnExecUseCp.onClick = delegate (GameObject go)
            {
				Heaven.ToolLog.SetLogAction(LogActionDef.VPARTS_REINFORCEMENT_WITH_CP);
                if (OnAction != null && isClosing == false)
                {
                    OnAction(ACTION.CLICK_REINFORCE_CP);
                }
            };
        }

		if(btnSell)
		{
			btnSell.onClick = delegate (GameObject go)
			{
				if(OnAction != null && isClosing == false)
				{
					OnAction(ACTION.CLICK_SELL);
				}
			};
		}
    }
    
	private void Update()
	{
		// Runs whatever step proc currently holds, once per frame, and skips frames where it holds
		// none.
		if (proc.Func != null)
		{
			proc.Func();
		}
	}

	private void OnDestroy()
    {
        
    }
    
    /// <summary>
    /// Redraws the main value after a successful reinforce and does nothing on failure. Below the
    /// max level, the after label shows the estimate's m_up_val and txtValMain shows vparts_data's
    /// current m_val. At the max level, only the centre label is shown, with the current value.
    /// </summary>
    public void DrawVPartsInfoMainUp(SSvInventoryArenaParts vparts_data, GameArenaPartsStrengthSelectResponse estimateInfo, int openSubEffectIndex, bool is_success)
    {
		if(is_success)
		{
	        // VPartsのデータ
	        txtMainEffAfter.text = DataContext.GetVPartsSubEffectName(vparts_data.m_type, estimateInfo.m_up_val);
			// 15未満はメインに表記して15でだけ中央の表記にする
			if(vparts_data.lv < ArenaDef.V_PARTS_MAX_LV)
			{
				txtMainEffAfter.text = txtMainEffAfter.text;
				txtMainEffCenter.text = string.Empty;

				// 上昇前に補正
				txtValMain.text = "[c9fff3]" + DataContext.GetVPartsSubEffectName(vparts_data.m_type, vparts_data.m_val);
			}
			else
			{
				// 15まで行くと上昇分の表示はいらない
				txtMainEffAfter.text = string.Empty;
				txtMainEffCenter.text = "[c9fff3]" + DataContext.GetVPartsSubEffectName(vparts_data.m_type, vparts_data.m_val);
				
				// 上に上がることはなく強化値をそのままLv15のときの値を表示するため
				txtValMain.text = string.Empty;
			}

			
			// 表示タイプで調整
			txtMainEffAfter.gameObject.SetActive(vparts_data.lv < ArenaDef.V_PARTS_MAX_LV);
			// For any level, exactly one of the two labels is active.
			txtMainEffCenter.gameObject.SetActive(vparts_data.lv >= ArenaDef.V_PARTS_MAX_LV);
		}
    }
    /// <summary>
    /// After a success, plays the sub-slot open effect and then redraws everything from the
    /// estimate. A negative openSubEffectIndex asks the method to find the slot itself, which it
    /// does only when the part has exactly four subs.
    /// </summary>
    public void DrawVPartsInfoSubUp(SSvInventoryArenaParts vparts_data, GameArenaPartsStrengthSelectResponse estimateInfo, int openSubEffectIndex, bool is_success)
    {
        if(is_success)
		{
	        if (openSubEffectIndex < 0 && vparts_data.sub != null && vparts_data.sub.Length == 4)
	        {
	            // Position i of this array pairs with sub[i], and the first slot whose estimated
	            // value is larger than its current s_val is taken. For example, current values
	            // 3,4,5,6 against estimates 3,4,7,6 pick index 2.
	            float[] valArray = { estimateInfo.s1_val, estimateInfo.s2_val, estimateInfo.s3_val, estimateInfo.s4_val };
	
	            for (int i = 0; i < vparts_data.sub.Length; i++)
	            {
	                if (vparts_data.sub[i] != null && vparts_data.sub[i].s_val < valArray[i])
	                {
	                    openSubEffectIndex = i;
	
	                    transSubOpenEffect.localPosition = txtValSub[i].transform.localPosition;
	                    break;
	                }
	            }
	        }
	
	        if (openSubEffectIndex >= 0)
	        {
				AnimSubOpenExecEffect.gameObject.SetActive(true);
	            AnimSubOpenExecEffect[AnimSubOpenExecEffect.clip.name].speed = 1;
	            AnimSubOpenExecEffect[AnimSubOpenExecEffect.clip.name].time = 0;
	            AnimSubOpenExecEffect.Play();
				SeManager.PlaySE(SECommonDef.PLAYER_LEVEL_UP, false);
	        }
	        
			// Must come after the comparison above, because it overwrites vparts_data's main and
			// sub values with the estimate's.
			UpdateEstimateParamDraw(vparts_data, estimateInfo);
		}
    }
    
	/// <summary>
	/// Sets up the window for a part and its estimate. With a null part nothing is drawn, and the
	/// gold and CP buttons get the enable states left by the previous call. When parts is not null,
	/// estimateInfo must not be null either, since UpdateEstimateParamDraw reads its fields before
	/// the null check. is_countdown chooses between SetCounter and SetValue for the owned-gold
	/// label; UpdateCacheAndUI passes false.
	/// </summary>
	public void Init(SSvInventoryArenaParts parts, GameArenaPartsStrengthSelectResponse estimateInfo, bool is_countdown, bool showSellButton = false)
    {
        if (parts != null)
        {
			this.parts = parts;
            UpdateEstimateParamDraw(parts, estimateInfo);

			bool insufficient_gold = false;
			
            if(estimateInfo != null)
			{
	            // Below the max level, the estimate's current values are kept in preResult as the
	            // baseline that EnhancedResult compares the first multi-step result against.
	            if(parts.lv < ArenaDef.V_PARTS_MAX_LV)
				{
					// 多段用の待避
					this.preResult = new SSvArenaPartsStrength()
					{
						idx = 0,
						lv = parts.lv,
						m_val = estimateInfo.m_val,
						s1_type = estimateInfo.s1_type,
						s1_val = estimateInfo.s1_val,
						s2_type = estimateInfo.s2_type,
						s2_val = estimateInfo.s2_val,
						s3_type = estimateInfo.s3_type,
						s3_val = estimateInfo.s3_val,
						s4_type = estimateInfo.s4_type,
						s4_val = estimateInfo.s4_val,
					};

					// The multi-reinforce button exists only below the max level. Its click opens
					// the level selection with ShowContinuousEnhancedResult as the result
					// callback.
					btnExecConReinforce.GetComponent<NGUIWidgetSwitch>().SetActive(true);
					btnExecConReinforce.onClick = delegate (GameObject go)
			        {
						Heaven.ToolLog.SetLogAction(LogActionDef.VPARTS_REINFORCEMENT_MULTITIMES);
			            if (OnAction != null && isClosing == false)
			            {
							// 強化選択のダイアログを表示
							VPartsSelectEnhanceLevel.Open(
								parts, 
								new System.Action<VPartsSelectEnhanceLevel.ResultInfos>
								(ShowContinuousEnhancedResult)
								);
			            }
			        };
				}
				else
				{
					btnExecConReinforce.GetComponent<NGUIWidgetSwitch>().SetActive(false);
				}

				// The estimate's gold balance replaces the user's cached gold before any cost is
				// compared with it.
				UserInfo.Inst.Gold = estimateInfo.gold;

				// 消費金額キャンペーン
				float gold_sale_ratio = GetCampaignGoldSaleRatio();
				{
					// DrawCostMoney also sets insufficient_gold. It runs synchronously below,
					// before btnGoldEnable is computed from that flag.
					System.Action<bool>	DrawCostMoney = delegate(bool is_campaign)
					{
						int need_gold = is_campaign ? estimateInfo.cpn_n_gold : estimateInfo.n_gold;

						// Shows the discount as a whole percentage, so a ratio of 0.75 shows 25.
						// The sale label is hidden at the max level or without a campaign.
						txtGoldCostSale.text = is_campaign ? ((1.0f - gold_sale_ratio) * 100.0f).ToString("F0") : "0";
						txtGoldCostSale.gameObject.SetActive(is_campaign && parts.lv < ArenaDef.V_PARTS_MAX_LV);

						insufficient_gold = UserInfo.Inst.Gold < need_gold;
						// The cost is wrapped in markup when the balance falls short; for example,
						// 900 gold against a need of 1000 is insufficient.
						txtGoldCost.text = insufficient_gold ? "[ff0000]" + need_gold.ToString() + "[-]" : need_gold.ToString();

						if(is_countdown)
						{
							txtGoldOwned.GetComponent<UICountdownLabel>().SetCounter(UserInfo.Inst.Gold);
						}
						else
						{
							txtGoldOwned.GetComponent<UICountdownLabel>().SetValue(UserInfo.Inst.Gold);
						}
					};
					
					// While the ratio is below 1, the discounted cost is drawn, and a
					// LimitTimeCounter on the sale label gets the campaign end together with a
					// callback that redraws the regular cost.
					if(gold_sale_ratio < 1.0f)
					{
						DrawCostMoney(true);
						LimitTimeCounter ltc = txtGoldCostSale.gameObject.AddComponentOnce<LimitTimeCounter>();
						if(ltc != null){
							ltc.SetTimeByDeadend(GetCampaignGoldEndtime(), 
												() => { 
													DrawCostMoney(false); }
												);
						}
					}
					else
					{
						DrawCostMoney(false);
					}
				}
				
				// 強化成功率キャンペーン
				{
					System.Action<bool> DrawSuccessRateGold = delegate(bool is_campaign)
					{
						int success_rate = is_campaign ? estimateInfo.cpn_prob : estimateInfo.prob;
						txtEnforceEstimate.text = success_rate.ToString();
						// A rate of exactly 100 gets its own colour and outline pair; every other
						// rate uses the other pair.
						txtEnforceEstimate.color = (success_rate == 100) ? Color.red : Color.yellow;
						txtEnforceEstimate.effectColor = (success_rate == 100) ? Color.yellow : Color.black;
						objEnforceCampaignFlag.SetActive(is_campaign);
					};
					
					// Both sides are multiplied by 1000, so this compares CurrentTime with end_ms.
					// With no campaign stored, the end time is 0 and the regular rate is drawn.
					if(TimeManager.CurrentTime*1000L < GetCampaignSuccessGoldEndtime())
					{
						DrawSuccessRateGold(true);
						LimitTimeCounter ltc = objEnforceCampaignFlag.AddComponentOnce<LimitTimeCounter>();
						if(ltc != null){
							ltc.SetTimeByDeadend(GetCampaignSuccessGoldEndtime(), 
												() => { 
													DrawSuccessRateGold(false); }
												);
						}
					}
					else
					{
						DrawSuccessRateGold(false);
					}
				}
				
				
				// CP強化成功率キャンペーン
				{
					System.Action<bool> DrawSuccessCPRate = delegate(bool is_campaign)
					{
						
						int success_rate_CP = is_campaign ? estimateInfo.cpn_cp_prob : estimateInfo.cp_prob;
						txtEnforceEstimate_CP.text = success_rate_CP.ToString();
						txtEnforceEstimate_CP.color = (success_rate_CP == 100) ? Color.red : Color.yellow;
						txtEnforceEstimate_CP.effectColor = (success_rate_CP == 100) ? Color.yellow : Color.black;
						objEnforceCampaignFlag_CP.SetActive(is_campaign);
					};
					
					// Same pattern for the CP rate, its label and its campaign flag.
					if(TimeManager.CurrentTime*1000L< GetCampaignSuccessCPEndtime())
					{
						DrawSuccessCPRate(true);
						LimitTimeCounter ltc = objEnforceCampaignFlag_CP.AddComponentOnce<LimitTimeCounter>();
						if(ltc != null){
							ltc.SetTimeByDeadend(GetCampaignSuccessCPEndtime(), 
												() => { 
													DrawSuccessCPRate(false); }
												);
						}
					}
					else
					{
						DrawSuccessCPRate(false);
					}
				}
			}

            // At the max level, the rate labels and the after label are hidden and both reinforce
            // buttons are disabled. The gold button is also disabled whenever the balance falls
            // short.
            txtEnforceEstimate.gameObject.SetActive(parts.lv < ArenaDef.V_PARTS_MAX_LV);
			txtEnforceEstimate_CP.gameObject.SetActive(parts.lv < ArenaDef.V_PARTS_MAX_LV);
			
            txtMainEffAfter.gameObject.SetActive(parts.lv < ArenaDef.V_PARTS_MAX_LV);
			
			btnGoldEnable = !insufficient_gold && parts.lv < ArenaDef.V_PARTS_MAX_LV;
			btnCPEnable = parts.lv < ArenaDef.V_PARTS_MAX_LV;

#region 新サブ効果解放アニメ
			int next_level = parts.lv + 1;
            MAIN_EFF_DISPLAY main_display_type = MAIN_EFF_DISPLAY.NONE;
            SUB_EFF_DISPLAY sub_display_type = SUB_EFF_DISPLAY.NONE;
			if(parts.lv < ArenaDef.V_PARTS_MAX_LV)
			{
				// Level 14 gives a next level of 15, so the main flag is SUPER_ENFORCE, and
				// because 15 is also in the open list the sub flag becomes OPEN or ENFORCE as
				// well. Level 11 gives 12, which selects the sub SUPER_ENFORCE flag.
				if(next_level == 15)
				{
					main_display_type = MAIN_EFF_DISPLAY.SUPER_ENFORCE;
				}
				
				if(next_level == 12)
				{
					sub_display_type = SUB_EFF_DISPLAY.SUPER_ENFORCE;
				}
				else if(next_level == 3 || next_level == 5 || next_level == 7 || next_level == 9 || next_level == 15)
				{
					// parts.sub is not null here, because UpdateEstimateParamDraw has just
					// replaced it with an array. For example, level 4 with two subs gives a next
					// level of 5 and OPEN, and the effect moves onto txtValSub[2], the first empty
					// slot. With four subs, ENFORCE is shown instead.
					if(parts.sub.Length < 4)
					{
						sub_display_type = SUB_EFF_DISPLAY.OPEN;

						// 解放予定のstatusの座標にEffect移動
						if (parts.sub.Length < txtValSub.Count && transSubOpenEffect != null && txtValSub[parts.sub.Length] != null){
							transSubOpenEffect.localPosition = txtValSub[parts.sub.Length].transform.localPosition;
	                    }
					}
					else
					{
						sub_display_type = SUB_EFF_DISPLAY.ENFORCE;
					}
				}
			}

            // Replaces the all-hidden flag state that UpdateEstimateParamDraw set at the start of
            // Init.
            SetEnforceFlagObjState(main_display_type, sub_display_type, parts.lv >= ArenaDef.V_PARTS_MAX_LV);
#endregion
        }

        // Runs even when parts is null, reapplying the previous enable states. Unlike SetEnable,
        // it does not combine them with viewEnable.
        btnExecReinforce.GetComponent<NGUIWidgetSwitch>().SetActive(btnGoldEnable);
		btnExecUseCp.GetComponent<NGUIWidgetSwitch>().SetActive(btnCPEnable);
    }

    /// <summary>
    /// NGUIが有効であるならば表示：単純にオープンアニメ：DeckTopControll.cs参照
    /// </summary>
    public void Open()
    {
        // Unity's object test treats a missing or destroyed windowBase as false, so the call is
        // skipped.
        if (windowBase)
        {
            windowBase.Open();
        }
    }

    /// <summary>
    /// NGUIが有効であるならば非表示：単純にクローズアニメ：DeckTopControll.cs参照
    /// </summary>
    public void Close()
    {
        if (windowBase)
        {
            windowBase.Close();
        }
    }

    /// <summary>
    /// Locks the window and the back collider, and drives all four button switches. The
    /// multi-reinforce and sell switches also follow btnGoldEnable, so a short gold balance
    /// disables selling as well.
    /// </summary>
    public void SetEnable(bool isEnable)
    {
        viewEnable = isEnable;
        windowBase.Locked = !viewEnable;
        btnWindowBack.enabled = viewEnable;
        btnExecReinforce.GetComponent<NGUIWidgetSwitch>().SetActive(viewEnable && btnGoldEnable);
        btnExecUseCp.GetComponent<NGUIWidgetSwitch>().SetActive(viewEnable && btnCPEnable);
        btnExecConReinforce.GetComponent<NGUIWidgetSwitch>().SetActive(viewEnable && btnGoldEnable);
        btnSell.GetComponent<NGUIWidgetSwitch>().SetActive(viewEnable && btnGoldEnable);
    }
    
    /// <summary>
    /// 強化用の演出を再生する
    /// </summary>
    public void PlayResult(bool isReinforceSuccess, int successPercent, int openSubEffectIndex, bool is_max_lv, Action<PLAY_RESULT> eventFuncMain, Action<PLAY_RESULT> eventFuncSub)
    {
        // Picks the failure effect unless the reinforce succeeded; on success, a successPercent of
        // exactly 100 picks the certain-success effect. eventFuncMain is also kept in resultEvent.
        Animation animExecEffect = AnimEnforceExecFail;

        if (isReinforceSuccess)
        {
            animExecEffect = (successPercent == 100) ? 
							 AnimEnforceExecCertainlySuccess : AnimEnforceExecSuccess;
        }
		resultEvent = eventFuncMain;
		// Cleared before the effect starts and before CoroutinePlayResult begins polling
		// IsShowResult.
		VPartsReinforceAnimationEvent.ClearFlag();
		
        // With no effect to play, the caller gets END at once and never SHOW_RESULT, and
        // eventFuncSub is not called.
        if (animExecEffect)
        {
            animExecEffect.gameObject.SetActive(true);
            animExecEffect[animExecEffect.clip.name].speed = 1;
            animExecEffect[animExecEffect.clip.name].time = 0;
            animExecEffect.Play();

            StartCoroutine(CoroutinePlayResult(isReinforceSuccess, animExecEffect, is_max_lv, eventFuncMain, eventFuncSub));
        }
        else
        {
            if (eventFuncMain != null)
            {
                eventFuncMain(PLAY_RESULT.END);
            }
        }
    }
    private System.Action<PLAY_RESULT> resultEvent = null;

    /// <summary>
    /// On success: waits until the animation event flag allows results, plays the main effect and
    /// level-up sound, and sends main SHOW_RESULT. After the main effect it sends sub SHOW_RESULT,
    /// waits for any sub-open effect, and pauses 0.2 s. It plays the max-level effect when
    /// is_max_lv, waits, and pauses 0.2 s again. A failure skips straight to waiting for the result
    /// animation. END then goes to eventFuncMain, and the result and sub-open effects are hidden.
    /// </summary>
    private System.Collections.IEnumerator CoroutinePlayResult(
                                            bool isReinforceSuccess, 
											Animation resultAnim, bool is_max_lv, 
											Action<PLAY_RESULT> eventFuncMain, 
											Action<PLAY_RESULT> eventFuncSub
                                            )
    {
		// 挙動をそろえてアニメーションイベントに移動
		while(VPartsReinforceAnimationEvent.IsShowResult == false)
		{
			yield return null;
		}
        
        if (isReinforceSuccess)
        {
            AnimEnforceMainEffect.gameObject.SetActive(true);
            AnimEnforceMainEffect[AnimEnforceMainEffect.clip.name].speed = 1;
            AnimEnforceMainEffect[AnimEnforceMainEffect.clip.name].time = 0;
            AnimEnforceMainEffect.Play();
            SeManager.PlaySE(SECommonDef.PLAYER_LEVEL_UP, false);

            if (eventFuncMain != null)
            {
                eventFuncMain(PLAY_RESULT.SHOW_RESULT);
            }

            while (AnimEnforceMainEffect.isPlaying)
            {
                yield return null;
            }

            if (eventFuncSub != null)
            {
                eventFuncSub(PLAY_RESULT.SHOW_RESULT);
            }

			// Lets a sub-open effect started by the SHOW_RESULT handler, such as the one in
			// DrawVPartsInfoSubUp, finish before the max-level effect.
			while (AnimSubOpenExecEffect.isPlaying)
            {
                yield return null;
            }

            yield return new WaitForSeconds(0.2f);
			
            if (is_max_lv)
            {
                AnimEnforceLvMax.gameObject.SetActive(true);
                AnimEnforceLvMax[AnimEnforceLvMax.clip.name].time = 0;
                AnimEnforceLvMax.Play();
                SeManager.PlaySE(SECommonDef.UNIT_LEVEL_UP, false);
            }

            //演出終了待ち
            while (AnimEnforceLvMax.isPlaying)
            {
                yield return null;
            }

            yield return new WaitForSeconds(0.2f);
        }
        
        while (resultAnim.isPlaying)
        {
            yield return null;
        }

        if (eventFuncMain != null)
        {
            eventFuncMain(PLAY_RESULT.END);
        }
        
        resultAnim.gameObject.SetActive(false);
        AnimSubOpenExecEffect.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Shows only the flag whose index equals the enum value, skipping null lists and elements.
    /// Then it picks one info text by priority: max level, main super enforce, sub super enforce,
    /// sub enforce, sub open, and otherwise normal.
    /// </summary>
    private void SetEnforceFlagObjState(MAIN_EFF_DISPLAY main_display_type, SUB_EFF_DISPLAY sub_display_type, bool is_lv_max)
    {
        if (objMainEffFlag != null)
        {
            for (int i = 0; i < objMainEffFlag.Count; i++)
            {
                if (objMainEffFlag[i] != null)
                {
                    objMainEffFlag[i].SetActive(i == (int)main_display_type);
                }
            }
        }

        if (objSubEffFlag != null)
        {
            for (int i = 0; i < objSubEffFlag.Count; i++)
            {
                if (objSubEffFlag[i] != null)
                {
                    objSubEffFlag[i].SetActive(i == (int)sub_display_type);
                }
            }
        }
        
        string strInfo = string.Empty;

        if (is_lv_max)
        {
            strInfo = Localization.Get("VPARTS_ENFORCE_CONFIRM_TXT_INFO_LV_MAX");
        }
        else if (main_display_type == MAIN_EFF_DISPLAY.SUPER_ENFORCE)
        {
            strInfo = Localization.Get("VPARTS_ENFORCE_CONFIRM_TXT_INFO_MAIN_SUPER_ENFORCE");
        }
        else if (sub_display_type == SUB_EFF_DISPLAY.SUPER_ENFORCE)
        {
            strInfo = Localization.Get("VPARTS_ENFORCE_CONFIRM_TXT_INFO_SUB_SUPER_ENFORCE");
        }
        else if (sub_display_type == SUB_EFF_DISPLAY.ENFORCE)
        {
            strInfo = Localization.Get("VPARTS_ENFORCE_CONFIRM_TXT_INFO_SUB_ENFORCE");
        }
        else if (sub_display_type == SUB_EFF_DISPLAY.OPEN)
        {
            strInfo = Localization.Get("VPARTS_ENFORCE_CONFIRM_TXT_INFO_SUB_OPEN");
        }
        else
        {
            strInfo = Localization.Get("VPARTS_ENFORCE_CONFIRM_TXT_INFO_NORMAL");
        }

        txtInfo.text = strInfo;
        // Hides the info label when the localized text is empty.
        txtInfo.gameObject.SetActive(strInfo != string.Empty);
    }
    
    /// <summary>
    /// Copies the estimate's main type and value into vparts_data and rebuilds its sub array,
    /// keeping a slot only when both its type and value are non-zero. Slots are packed together: if
    /// s1 and s3 are set and s2 is empty, the array has two elements with s3's data at index 1.
    /// Then it draws the part and the main labels by level, and hides every flag.
    /// </summary>
    private void UpdateEstimateParamDraw(SSvInventoryArenaParts vparts_data, GameArenaPartsStrengthSelectResponse estimateInfo)
    {
        vparts_data.m_type = estimateInfo.m_type;
        vparts_data.m_val = estimateInfo.m_val;

        //sub
        List<SSvSubParts> list = new List<SSvSubParts>();

        if (estimateInfo.s1_type != 0 && estimateInfo.s1_val != 0)
        {
            list.Add(new SSvSubParts() { s_type = estimateInfo.s1_type, s_val = estimateInfo.s1_val });
        }

        if (estimateInfo.s2_type != 0 && estimateInfo.s2_val != 0)
        {
            list.Add(new SSvSubParts() { s_type = estimateInfo.s2_type, s_val = estimateInfo.s2_val });
        }

        if (estimateInfo.s3_type != 0 && estimateInfo.s3_val != 0)
        {
            list.Add(new SSvSubParts() { s_type = estimateInfo.s3_type, s_val = estimateInfo.s3_val });
        }

        if (estimateInfo.s4_type != 0 && estimateInfo.s4_val != 0)
        {
            list.Add(new SSvSubParts() { s_type = estimateInfo.s4_type, s_val = estimateInfo.s4_val });
        }

        vparts_data.sub = list.ToArray();

        DrawVPartsInfo(vparts_data);

        // VPartsのデータ
        txtMainEffAfter.text = DataContext.GetVPartsSubEffectName(vparts_data.m_type, estimateInfo.m_up_val);
		// 15まで行くと上昇分の表示はいらない
		if(vparts_data.lv < ArenaDef.V_PARTS_MAX_LV)
		{
			txtMainEffAfter.text = txtMainEffAfter.text;
			txtMainEffCenter.text = string.Empty;
			
			// 上昇前に補正
			txtValMain.text = "[c9fff3]" + DataContext.GetVPartsSubEffectName(vparts_data.m_type, vparts_data.m_val);

		} 
		else
		{
			txtMainEffAfter.text = string.Empty;
			txtMainEffCenter.text = "[c9fff3]" + DataContext.GetVPartsSubEffectName(vparts_data.m_type, vparts_data.m_val);
			
			// 上に上がることはなく強化値をそのままLv15のときの値を表示するため
			txtValMain.text = string.Empty;
		}

		txtMainEffAfter.gameObject.SetActive(vparts_data.lv < ArenaDef.V_PARTS_MAX_LV);
		txtMainEffCenter.gameObject.SetActive(vparts_data.lv >= ArenaDef.V_PARTS_MAX_LV);

		// Init overrides this hidden state right afterwards; other callers leave the flags hidden.
		SetEnforceFlagObjState(MAIN_EFF_DISPLAY.NONE, SUB_EFF_DISPLAY.NONE, vparts_data.lv >= ArenaDef.V_PARTS_MAX_LV);
    }
	
	/// <summary>
	/// The on-screen gold is parsed as the starting balance, so its label must hold a plain integer
	/// or int.Parse throws. Steps are sorted by idx in descending order, so the stack pops the
	/// lowest idx first: idx 3,1,2 sorts to 3,2,1 and pops 1, 2, 3. With skipEffect the stack is
	/// empty and preResult becomes the highest-idx step, so playback goes straight to the
	/// write-back.
	/// </summary>
	private void ShowContinuousEnhancedResult(VPartsSelectEnhanceLevel.ResultInfos info)
	{
		this.errCode = info.errorType;
		this.predictionRes = info.predictionRes;
		this.goldCache = int.Parse(txtGoldOwned.text);

		if(SingletonBase<VPartsReinforceMain>.Instance.OnExecReinforce != null)
		{
			SingletonBase<VPartsReinforceMain>.Instance.OnExecReinforce(true, info.unit);
		}


		System.Array.Sort(info.passage, delegate(SSvArenaPartsStrength x, SSvArenaPartsStrength y){
			return (x.idx > y.idx) ? -1 : 1;
		});

		if(info.skipEffect)
		{
			this.resultStack = new Stack<SSvArenaPartsStrength>();
			this.preResult = info.passage[0];
		}
		else
		{
			this.resultStack = new Stack<SSvArenaPartsStrength>(info.passage);
		}

		// Locks the window and its buttons while the steps play.
		SetEnable(false);
		// Started by name so that EnhancedResult can stop and restart itself by the same name.
		StartCoroutine("EnhancedResult");

		if(this.OnUpdateEstimate != null)
		{
			this.OnUpdateEstimate(info.predictionRes);
		}
	}
	
	/// <summary>
	/// nextResult is the next successful step still on the stack and currentResult is the step
	/// being played. preResult is the last successful state, which every step is drawn against.
	/// </summary>
	private SSvArenaPartsStrength nextResult = null;
	private SSvArenaPartsStrength currentResult = null;
	private SSvArenaPartsStrength preResult = null;
	private Stack<SSvArenaPartsStrength> resultStack = null;
	// クリティカルで演出前の金額を保持している
	private int goldCache = 0;
	// 中間のエラーは覚えておいて最後でダイアログを出力
	private int errCode = 0;
	/// <summary>
	/// Estimate for the state after the run. It supplies the final rates and cost and is passed to
	/// Init during the write-back.
	/// </summary>
	private GameArenaPartsStrengthSelectResponse predictionRes = null;
	/// <summary>
	/// Part given to Init. Its m_type names the main values, and its uniq_id finds the inventory
	/// entry to update.
	/// </summary>
	private SSvInventoryArenaParts parts = null;
	/// <summary>
	/// Each run handles one popped step and then restarts itself by name, so the steps play in
	/// sequence without a loop. The run that finds the stack empty writes back and resets the
	/// state.
	/// </summary>
	private IEnumerator EnhancedResult()
	{
		// 後始末
		if(resultStack.Count == 0)
		{
			// LvMAXだったらダイアログ
			int preLv = preResult.lv;
			UpdateCacheAndUI(predictionRes, (beforeLV)=>
			{
				if(preLv != beforeLV
					&& preLv != 15)
				{
					CommonDialog.ShowOKDialog(null, 
								string.Format(Localization.Get("VPARTS_ENFORCE_RESULT_LV_MESSAGE"), preResult.lv),
							   	Localization.Get("VPARTS_ENFORCE_RESULT_LV_OK"));
				}
			});
			yield return null;


			if(preResult.lv == ArenaDef.V_PARTS_MAX_LV)
			{
				AnimEnforceLvMax.gameObject.SetActive(true);
	            SeManager.PlaySE(SECommonDef.UNIT_LEVEL_UP, false);
			}
			// These resets come after UpdateCacheAndUI because it reads predictionRes for Init and
			// errCode to choose its dialog.
			this.goldCache = UserInfo.Inst.Gold;
			this.predictionRes = null;
			this.errCode = 0;
			this.resultStack.Clear();

			this.nextResult = null;
			this.currentResult = null;
			StopCoroutine("EnhancedResult");
			yield return null;
		}
		else
		{
			// Stack.ToArray lists items in pop order, so Find picks the next success that will
			// play, skipping any failures in between.
			currentResult = resultStack.Pop();

			if(resultStack.Count > 0 
				&& System.Array.Exists(resultStack.ToArray(), t => t.flg == 1))
			{
				nextResult = System.Array.Find(resultStack.ToArray(), t => t.flg == 1);
			}
			else
			{
				nextResult = null;
			}

			// Draws the baseline before this step's effect plays.
			SetBeforeInfo();
			// effect
			Animation animExecEffect = ShowAnim(currentResult.flg == 1 
					? this.AnimEnforceExecSuccess 
					: this.AnimEnforceExecFail,
					EFFECT_RESULT_SPEED);

			
			while(animExecEffect.isPlaying)
			{
				yield return null;
			}

			if(currentResult.flg == 1)
			{
				// While another success is pending, the rate labels show this step's prob and
				// cp_prob times 0.01, so a prob of 8000 shows 80. For the last success they show
				// predictionRes rates, and the CP label uses cpn_cp_prob when the response lists a
				// success-up campaign.
				if(nextResult != null)
				{
					float normal = currentResult.prob*(float)0.01;
					txtEnforceEstimate.text = normal.ToString();
		            txtEnforceEstimate.color = normal < 100 ? Color.yellow : Color.red;
		            txtEnforceEstimate.effectColor = normal < 100 ? Color.black : Color.yellow;

					txtEnforceEstimate_CP.text = (currentResult.cp_prob*(float)0.01).ToString();
				}
				else
				{
					// 今はキャンペーンは一つしか有効にならないので単純比較
					if(predictionRes.c_list != null 
						&& System.Array.Exists(predictionRes.c_list, t => t.ctype == CampaignDef.CAMPAIGN_TYPE_VPARTS_STRENGTH_SUCCESS_UP))
					{
						float campaign = predictionRes.prob;
						txtEnforceEstimate.text = campaign.ToString();
			            txtEnforceEstimate.color = campaign < 100 ? Color.yellow : Color.red;
			            txtEnforceEstimate.effectColor = campaign < 100 ? Color.black : Color.yellow;

						txtEnforceEstimate_CP.text = predictionRes.cpn_cp_prob.ToString();
					}
					else
					{
						float normal = predictionRes.prob;
						txtEnforceEstimate.text = normal.ToString();
			            txtEnforceEstimate.color = normal < 100 ? Color.yellow : Color.red;
			            txtEnforceEstimate.effectColor = normal < 100 ? Color.black : Color.yellow;

						txtEnforceEstimate_CP.text = predictionRes.cp_prob.ToString();
					}
				}

	            txtEnforceEstimate.gameObject.SetActive(currentResult.lv < ArenaDef.V_PARTS_MAX_LV);
				txtEnforceEstimate_CP.gameObject.SetActive(currentResult.lv < ArenaDef.V_PARTS_MAX_LV);

				vpartsContainer.iconVParts.Level = currentResult.lv;
				vpartsContainer.txtSubEffectNum.text = GetSubEffectNum(currentResult).ToString();

				// トータル効果
				if(preResult.m_val != currentResult.m_val)
				{
					// Plays only when this step changed m_val compared with preResult. The after
					// label then shows the next pending success's value, or the predicted m_up_val
					// when no success is pending.
					Animation animmainEffect = ShowAnim(this.AnimEnforceMainEffect, EFFECT_RESULT_SPEED);

					txtValMain.text = "[c9fff3]" + DataContext.GetVPartsSubEffectName(parts.m_type, this.currentResult.m_val);
					if(nextResult != null)
					{
						if(nextResult.flg == 1)
						{
							txtMainEffAfter.text = DataContext.GetVPartsSubEffectName(parts.m_type, this.nextResult.m_val);
						}
					}
					else
					{
						txtMainEffAfter.text = DataContext.GetVPartsSubEffectName(this.parts.m_type, predictionRes.m_up_val);
					}

					while(animmainEffect.isPlaying)
					{
						yield return null;
					}
				}

				// サブ1
				if(preResult.s1_type != currentResult.s1_type ||
					preResult.s1_val != currentResult.s1_val)
				{
					//開放演出
					transSubOpenEffect.localPosition = txtValSub[0].transform.localPosition;
					// Each sub slot whose type or value differs from preResult gets the open
					// effect moved over it and replayed. A slot whose new type is 0 gets the
					// effect without relabelling.
					Animation subEffectAnim = ShowAnim(this.AnimSubOpenExecEffect, EFFECT_RESULT_SPEED);

					if(currentResult.s1_type != 0)
					{
						this.SetSubInfo( txtLabelSubNum[0],
							 txtLabelSub[0],
							  txtValSub[0], 
							  currentResult.s1_type,
							  currentResult.s1_val);
					}

					while(subEffectAnim.isPlaying){
						yield return null;
					}
				}
				// サブ2
				if(preResult.s2_type != currentResult.s2_type ||
					preResult.s2_val != currentResult.s2_val)
				{
					//開放演出
					transSubOpenEffect.localPosition = txtValSub[1].transform.localPosition;
					Animation subEffectAnim = ShowAnim(this.AnimSubOpenExecEffect, EFFECT_RESULT_SPEED);

					if(currentResult.s2_type != 0)
					{
						this.SetSubInfo( txtLabelSubNum[1],
							 txtLabelSub[1],
							  txtValSub[1], 
							  currentResult.s2_type,
							  currentResult.s2_val);
					}
					while(subEffectAnim.isPlaying){
						yield return null;
					}
				}
				// サブ3
				if(preResult.s3_type != currentResult.s3_type ||
					preResult.s3_val != currentResult.s3_val)
				{
					//開放演出
					transSubOpenEffect.localPosition = txtValSub[2].transform.localPosition;
					Animation subEffectAnim = ShowAnim(this.AnimSubOpenExecEffect, EFFECT_RESULT_SPEED);

					if(currentResult.s3_type != 0)
					{
						this.SetSubInfo( txtLabelSubNum[2],
							 txtLabelSub[2],
							  txtValSub[2], 
							  currentResult.s3_type,
							  currentResult.s3_val);
					}
					while(subEffectAnim.isPlaying){
						yield return null;
					}
				}

				// サブ4
				if(preResult.s4_type != currentResult.s4_type ||
					preResult.s4_val != currentResult.s4_val)
				{
					//開放演出
					transSubOpenEffect.localPosition = txtValSub[3].transform.localPosition;
					Animation subEffectAnim = ShowAnim(this.AnimSubOpenExecEffect, EFFECT_RESULT_SPEED);

					if(currentResult.s4_type != 0)
					{
						this.SetSubInfo( txtLabelSubNum[3],
							 txtLabelSub[3],
							  txtValSub[3], 
							  currentResult.s4_type,
							  currentResult.s4_val);
					}
					while(subEffectAnim.isPlaying){
						yield return null;
					}
				}

				// インフォメーション
				txtInfo.text = NextVpartsInfo(currentResult);

				// preResult advances only on success, so a failed step leaves the baseline
				// unchanged.
				preResult = currentResult;
			}

			// X回目の分の支払い金額
			goldCache -= currentResult.use_gold;
			txtGoldOwned.text = goldCache.ToString();

			// 次が待っている場合とそうでない場合の支払い金額
			if(nextResult != null)
			{
				// 次回の支払い予定表示にする
				txtGoldCost.text = nextResult.use_gold.ToString();
			}
			else
			{
				// With no success pending, the next cost comes from predictionRes, using the
				// discounted cost when its campaign list includes the gold-down type.
				int nextCost = 0;
				if(predictionRes.c_list != null
					&& System.Array.Exists(predictionRes.c_list, t => t.ctype == CampaignDef.CAMPAIGN_TYPE_VPARTS_STRENGTH_GOLD_DOWN))
				{
					nextCost = predictionRes.cpn_n_gold;
				}
				else
				{
					nextCost = predictionRes.n_gold;
				}

				txtGoldCost.text = nextCost.ToString();
			}

			// こんな風にループを回さずに2回目の処理。
			StopCoroutine("EnhancedResult");
			StartCoroutine("EnhancedResult");
		}
	}
	/// <summary>
	/// Activates the animation and plays it at the given speed without resetting its time, unlike
	/// PlayResult. It returns the same animation so callers can poll isPlaying.
	/// </summary>
	private Animation ShowAnim(Animation anim, float speed = 1.0f)
	{
	    anim.gameObject.SetActive(true);
		anim[anim.clip.name].speed = speed;
		anim.Play();
		return anim;
	}

	/// <summary>
	/// Draws preResult's level, sub count, main value and sub values next to the rates of the step
	/// about to play. Sub slots whose type is 0 are left as they were.
	/// </summary>
	private void SetBeforeInfo()
	{
		// 次に強化するステータス
		float normal = currentResult.prob*(float)0.01;
		txtEnforceEstimate.text = normal.ToString();
        txtEnforceEstimate.color = normal < 100 ? Color.yellow : Color.red;
        txtEnforceEstimate.effectColor = normal < 100 ? Color.black : Color.yellow;

		txtEnforceEstimate_CP.text = (currentResult.cp_prob*(float)0.01).ToString();

        vpartsContainer.txtSubEffectNum.text = GetSubEffectNum(preResult).ToString();
		
		vpartsContainer.iconVParts.Level = preResult.lv;
		txtValMain.text = DataContext.GetVPartsSubEffectName(parts.m_type, preResult.m_val);

		// トータル効果
		if(currentResult.flg == 1)
		{
			// トータル強化
			txtMainEffAfter.text = DataContext.GetVPartsSubEffectName(parts.m_type, this.currentResult.m_val);
		}

		// サブ枠の一覧
		if(preResult.s1_type != 0)
		{
			SetSubInfo( txtLabelSubNum[0],
			 txtLabelSub[0],
			  txtValSub[0], 
			  preResult.s1_type,
			  preResult.s1_val);
		}

		if(preResult.s2_type != 0)
		{
			SetSubInfo( txtLabelSubNum[1],
			 txtLabelSub[1],
			  txtValSub[1],
			  preResult.s2_type,
			  preResult.s2_val);
		}
		
		if(preResult.s3_type != 0)
		{
			SetSubInfo( txtLabelSubNum[2],
			 txtLabelSub[2],
			  txtValSub[2],
			  preResult.s3_type,
			  preResult.s3_val);
		}
		
		if(preResult.s4_type != 0)
		{
			SetSubInfo( txtLabelSubNum[3],
			 txtLabelSub[3],
			  txtValSub[3],
			  preResult.s4_type,
			  preResult.s4_val);
		}
	}

	/// <summary>
	/// Both prefixes are stripped before the prefix is added again, so repeated calls on the same
	/// number label keep exactly one prefix.
	/// </summary>
	private void SetSubInfo(UILabel numLabel,
							 UILabel typeLabel,
							 UILabel valLabel, 
							 int type, 
							 float val)
	{
		//表示
		numLabel.text = "[c9fff3]" + numLabel.text.Replace("[c9fff3]", string.Empty).Replace("[386057]", string.Empty);
		numLabel.effectColor = new Color(0.16f, 0.54f, 0.38f);
		numLabel.color = Color.white;
		typeLabel.text = "[c9fff3]" + DataContext.GetVPartsSubEffectName(type, -1, false);
		valLabel.text = "[c9fff3]" + DataContext.GetVPartsSubEffectName(type, val);
	}

	/// <summary>
	/// Counts sub slots with a non-zero type; values are not checked, so a set type with value 0
	/// still counts.
	/// </summary>
	private int GetSubEffectNum(SSvArenaPartsStrength info)
	{
		int num = 0;
		if(info.s1_type != 0) num += 1;
		if(info.s2_type != 0) num += 1;
		if(info.s3_type != 0) num += 1;
		if(info.s4_type != 0) num += 1;
		
		return num;
	}

    /// <summary>
    /// Uses the same level rules as Init, but decides between opening and enforcing by
    /// GetSubEffectNum(info) instead of a sub array, and has no max-level case.
    /// </summary>
    private string NextVpartsInfo(SSvArenaPartsStrength info)
    {
        int nextLevel = info.lv + 1;

        if (nextLevel == 15)
        {
            return Localization.Get("VPARTS_ENFORCE_CONFIRM_TXT_INFO_MAIN_SUPER_ENFORCE");
        }
        else if (nextLevel == 12)
        {
            return Localization.Get("VPARTS_ENFORCE_CONFIRM_TXT_INFO_SUB_SUPER_ENFORCE");
        }
        else if (nextLevel == 3 || nextLevel == 5 || nextLevel == 7 || nextLevel == 9 || nextLevel == 15)
        {
            return GetSubEffectNum(info) == 4 ?
				Localization.Get("VPARTS_ENFORCE_CONFIRM_TXT_INFO_SUB_ENFORCE") : Localization.Get("VPARTS_ENFORCE_CONFIRM_TXT_INFO_SUB_OPEN");
        }

        return Localization.Get("VPARTS_ENFORCE_CONFIRM_TXT_INFO_NORMAL");
    }
	
	/// <summary>
	/// Finds the user's inventory entry with the part's uniq_id and writes preResult's level, main
	/// value and subs into it. The entry must exist, since its level is read at once. An empty
	/// rebuilt sub list leaves the entry's old subs in place. Init then redraws from the entry and
	/// partsStrengthInfo, and the other screens refresh their gold.
	/// </summary>
	private void UpdateCacheAndUI(GameArenaPartsStrengthSelectResponse partsStrengthInfo, System.Action<int> onFinish)
	{
		SSvInventoryArenaParts findParts = UserInfo.Inst.VPartsList.Find(t=>t.uniq_id == parts.uniq_id);
		int beforeLV = findParts.lv; 
		findParts.lv = this.preResult.lv;
		findParts.m_val = this.preResult.m_val;
		// サブステータスの一覧を作り直す
		List<SSvSubParts> _list = new List<SSvSubParts>();
		if(this.preResult.s1_type != 0)
		{
			SSvSubParts sub = new SSvSubParts()
			{
				s_type = this.preResult.s1_type,
				s_val = this.preResult.s1_val,
			};
			_list.Add(sub);
		}
		
		if(this.preResult.s2_type != 0)
		{
			SSvSubParts sub = new SSvSubParts()
			{
				s_type = this.preResult.s2_type,
				s_val = this.preResult.s2_val,
			};
			_list.Add(sub);
		}
		
		if(this.preResult.s3_type != 0)
		{
			SSvSubParts sub = new SSvSubParts()
			{
				s_type = this.preResult.s3_type,
				s_val = this.preResult.s3_val,
			};
			_list.Add(sub);
		}

		if(this.preResult.s4_type != 0)
		{
			SSvSubParts sub = new SSvSubParts()
			{
				s_type = this.preResult.s4_type,
				s_val = this.preResult.s4_val,
			};
			_list.Add(sub);
		}

		if(_list != null && _list.Count>0)
		{
			findParts.sub = _list.ToArray();
		}

		Init(findParts, partsStrengthInfo, false);

		if(SingletonBase<MyPageController>.Instance != null)
		{
			SingletonBase<MyPageController>.Instance.UpdateMyPageGoldDraw();
		} 
		
		if(SingletonBase<EnhancedSynthesizationMain>.Instance != null)
		{
			SingletonBase<EnhancedSynthesizationMain>.Instance.UpdateGoldDraw();
		}
		if(BelongingsListManager.Instance)
		{
			BelongingsListManager.Instance.NowTypeNum = UserInfo.Inst.Gold;
		}
		
		// errCode 2 and 1 each show an OK dialog with their own message, and start WaitTap and
		// call onFinish from that dialog's callback. Any other code does both at once. When a
		// dialog is shown, ReinforceParts is set before those callbacks run.
		switch(errCode)
		{
		case 2:
			CommonDialog.ShowOKDialog(null,Localization.Get("V_PARTS_AUTO_ENHANCE_ERR_MAX_MESSAGE") ,
					Localization.Get("V_PARTS_AUTO_ENHANCE_BUTTON"),
					null,
					()=>{
						StartCoroutine(SingletonBase<VPartsReinforceMain>.Instance.WaitTap());
						onFinish(beforeLV); });
			break;
		case 1:
			CommonDialog.ShowOKDialog(null,Localization.Get("V_PARTS_AUTO_ENHANCE_ERR_GOLD_MESSAGE") ,
					Localization.Get("V_PARTS_AUTO_ENHANCE_BUTTON"),
					null,
					()=>{
						StartCoroutine(SingletonBase<VPartsReinforceMain>.Instance.WaitTap());
						onFinish(beforeLV); });
			break;
		default:
			StartCoroutine(SingletonBase<VPartsReinforceMain>.Instance.WaitTap());
			onFinish(beforeLV);
			break;
		}

		if(SingletonBase<VPartsReinforceMain>.Instance != null)
		{
			SingletonBase<VPartsReinforceMain>.Instance.ReinforceParts = findParts;
		}
	}
}
