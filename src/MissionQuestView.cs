/*
 * Drives one quest cell in the mission selection list. Setup reads a quest record and fills in the
 * labels, sprites, reward icon, special-rule icons and skip button, and greys out the cell when
 * the quest is locked. Setup also stores follow-up callbacks in clearAnimAction, dropAnimAction,
 * checkNewQuestAction and checkNewContentsAction, which other code invokes later; each one clears
 * itself after it runs. The first-clear sequence plays the clear-mark and effect animations, waits
 * for both through proc (driven by Update), opens a reward window, and then runs dropAnimAction or
 * sends a new-quest notice. Fields such as questId, clearStatus, rankStatus and compStatus are set
 * in Setup and read later by the click handlers and LoadNextRewardTex, so Setup must run first.
 */
#define RECORD_ACTION_LOG

using UnityEngine;
using System;
using Tutorial;

public class MissionQuestView : MonoBehaviour {

	/// <summary>
	/// Time in seconds, not frames: ShowFirstClearAnim adds Time.deltaTime until this much time has
	/// passed after both animations finish.
	/// </summary>
	private const float WaitFrame = 0.25f;

	public Action													clearAnimAction;
	public Action													dropAnimAction;
	public Action													checkNewQuestAction;
	public Action													checkNewContentsAction;
	
	public UIEventListener											selectBtn;
	public UIEventListener	battleSkip;
	
	[SerializeField]
	private GameObject												clearMark;
	[SerializeField]
	private GameObject												newMark;
	[SerializeField]
	private UnityEngine.Animation									effect;
	[SerializeField]
	private UILabel													title;
	[SerializeField]
	private UILabel													info;
	[SerializeField]
	private UILabel													stamina;
	[SerializeField]
	private UILabel													difficulty;
	[SerializeField]
	private UITexture												rewardTex;
	[SerializeField]
	private UISprite												rewardHint;
	[SerializeField]
	private GameObject												rewardFinished;

	[SerializeField]
	private UISprite[]												changeSprite;
	/// <summary>
	/// SetSprite looks up the key as (int)TabType. Each name array is read by index in step with
	/// changeSprite, so it needs at least as many entries as changeSprite has elements.
	/// </summary>
	private Tuple<int, string[]>[] changeSpriteDef = new Tuple<int, string[]>[]
	{
		new Tuple<int, string[]>(1,		new string[] { "chapter_tabicon_story",	"chapter_btn_story",	"chapter_btn_story_frame",	"chapter_btn_story_frame",	"chapter_btn_story_frame",	"chapter_btn_story_frame" }),
		new Tuple<int, string[]>(2,		new string[] { "chapter_tabicon_challenge",	"chapter_btn_challenge",	"chapter_btn_challenge_frame",	"chapter_btn_challenge_frame",	"chapter_btn_challenge_frame",	"chapter_btn_challenge_frame" }),
		new Tuple<int, string[]>(3,		new string[] { "chapter_tabicon_character",	"chapter_btn_character",	"chapter_btn_character_frame",	"chapter_btn_character_frame",	"chapter_btn_character_frame",	"chapter_btn_character_frame" }),
		new Tuple<int, string[]>(4,		new string[] { "chapter_tabicon_event",		"chapter_btn_event",		"chapter_btn_event_frame",		"chapter_btn_event_frame",		"chapter_btn_event_frame",		"chapter_btn_event_frame" }),
		new Tuple<int, string[]>(6,		new string[] { "chapter_tabicon_day_of_week", "chapter_btn_day_of_week",	"chapter_btn_day_of_week_frame", "chapter_btn_day_of_week_frame", "chapter_btn_day_of_week_frame", "chapter_btn_day_of_week_frame" }),
	};

	/// <summary>
	/// Text colour used by CellDisable and by locked titles in place of white.
	/// </summary>
	private readonly Color txtGrayout = new Color(0.35f, 0.35f, 0.35f, 1f);

	[SerializeField]
	private UISprite												cellCover;
	
	[SerializeField]
	private UISprite												infoCellCover;

	[SerializeField]
	private GameObject												rootCampaignInfo;
	[SerializeField]
	private UILabel													textCampaignExpire;
	[SerializeField]
	private UILabel													textCampaignName;

	[SerializeField]
	private GameObject                                              passPortLock;

	[Serializable]
	public class DropDataInspector
	{
		public UITexture	tex;
		public Animation	anim;
		public GameObject	tex_bg;
	}
	
	/** ビューデータアサインタイプ：キャラ */
	[Serializable]
	public class DispTypeChara {
		public GameObject	obj;
		public UILabel		itemName;
		public GameObject	itemObj;
		public UITexture	itemTex;
		public GameObject	abilityObj;
		public UITexture	abilityTex;
	}
	
	/** ビューデータアサインタイプ：ノーマル */
	[Serializable]
	public class DispTypeNormal {
		public GameObject				obj;
		public DropDataInspector[]		dropList;
		public UISprite					rank;
		public UIEventListener			infoBtn;
	}

    /** ビューデータアサインタイプ：ストーリーのみ可視制御パーツ */
    [Serializable]
    public class DispTypeNormalStoryOnlyParts
    {
        public GameObject[]   hide_parts;
        public GameObject[]   disp_parts;

        /// <summary>
        /// hide_parts follow the flag and disp_parts get the opposite; a null array is skipped.
        /// StoryMode passes its normal_mode argument, so normal quests show hide_parts and story
        /// quests show disp_parts.
        /// </summary>
        public void SetActive(bool active)
        {
            if (hide_parts != null)
            {
                foreach (var go in hide_parts)
                {
                    go.SetActive(active);
                }
            }
            if (disp_parts != null)
            {
                foreach (var go in disp_parts)
                {
                    go.SetActive(!active);
                }
            }
        }
    }

    /**	コンテナサイズ*/
	[Serializable]
	public class ContainerSize {
		public GameObject mSize;
		public GameObject sSize;
	}

	[Serializable]
	public class SpecialRule {
		public GameObject root;
		public UISprite[] sprRuleIcon;
	}

	/// <summary>
	/// Cached in Awake before any resize, so ResizeCellCover always grows the cover from its
	/// original height rather than from an already grown one.
	/// </summary>
	private float defaultCoverSizeY;
	private float infoSizeY;

	[SerializeField]
	private DispTypeNormal		normalType;
	[SerializeField]
	private DispTypeChara		charaType;
	[SerializeField]
	private ContainerSize		conSize;

	[SerializeField]
	private SpecialRule			specialRule;

	/// <summary>
	/// Snapshot handed to the info-button callback. dropStatus receives compStatus, meaning all
	/// four drop slots are already obtained.
	/// </summary>
	public class InfoData
	{
		public int		questID;
		public int		clearStatus;
		public int		rankStatus;
		public bool		dropStatus;
		public bool		storyMode;

		public InfoData( int _questID, int _clearStatus, int _rankStatus, bool _dropStatus, bool _storyMode )
		{
			questID 	= _questID;
			clearStatus = _clearStatus;
			rankStatus 	= _rankStatus;
			dropStatus 	= _dropStatus;
			storyMode   = _storyMode;
		}
	}

	private Action<int, int>						onClickAction;
	private Action<InfoData>						infoBtnAction;
	/// <summary>
	/// Maps rankStatus 0 to 4 onto rank icons through Array.Find in Setup. LoadNextRewardTex treats
	/// rank 4 as the last rank with nothing further to earn.
	/// </summary>
	private Tuple<int, string>[]					rankSpriteDef = new Tuple<int, string>[] 
	{
		new Tuple<int, string>(0, "icon_rank_blank"),
		new Tuple<int, string>(1, "icon_rank_c"),
		new Tuple<int, string>(2, "icon_rank_b"),
		new Tuple<int, string>(3, "icon_rank_a"),
		new Tuple<int, string>(4, "icon_rank_s"),
	};

	/// <summary>
	/// Polled every frame by Update. ShowFirstClearAnim puts its wait-then-reward step in proc.Func
	/// and sets the field back to null once that step has run.
	/// </summary>
	private Procedure proc = new Procedure();
	private int			    questId;
	private int			    questBaseId;
	private int			    questType;
	private int			    needStamina;
	private int				clearStatus;
	private int				rankStatus;
	private bool			compStatus;
	private bool			unLocked;

	private bool			cellDisable_;
	/// <summary>
	/// Setting the value shows or hides both covers and switches the text labels between white and
	/// grey. The info cover is left alone for quest type 3, which uses the character layout. Start
	/// reassigns the stored value so the visuals match it after Awake has hidden the covers.
	/// </summary>
	private bool			CellDisable
	{
		get { return cellDisable_; }
		set { 
			cellDisable_ = value;
			cellCover.gameObject.SetActive( cellDisable_ );
			if ( questType != 3)
				infoCellCover.gameObject.SetActive( cellDisable_ );
			Color col = ( !value ) ? Color.white : txtGrayout;
			info.color = col;
			stamina.color = col;
			difficulty.color = col;
			textCampaignName.color = col;
			textCampaignExpire.color = col;
			charaType.itemName.color = col;
		}
	}

	private enum SizeDef
	{
		S,
		M,
	}

	/// <summary>
	/// Write-only switch: exactly one of the two size containers stays active.
	/// </summary>
	private SizeDef							SetSize
	{
		set
		{
			switch( value )
			{
			case SizeDef.S:
				conSize.sSize.gameObject.SetActive( true );
				conSize.mSize.gameObject.SetActive( false );
				break;
			case SizeDef.M:
				conSize.sSize.gameObject.SetActive( false );
				conSize.mSize.gameObject.SetActive( true );
				break;
			}
		}
	}

    /// <summary>
    /// story_mode is written only by StoryMode, which Setup calls last.
    /// </summary>
    public bool IsStoryMode {
        get { return story_mode; }
    }
    [SerializeField]
    private DispTypeNormalStoryOnlyParts hide_parts;
    /** クエストストーリー */
    private bool                            story_mode;

	// Use this for initialization
	private void Awake () {
		// Height is read before Setup or ResizeCellCover changes it. infoSizeY is the campaign
		// block's bounds height, children included, minus 12. Example: bounds 52 gives infoSizeY
		// 40.
		defaultCoverSizeY = cellCover.height;
		Bounds infoSize = NGUIMath.CalculateRelativeWidgetBounds( rootCampaignInfo.transform, true );
		infoSizeY = infoSize.size.y - 12f;
		rewardFinished.SetActive( false );
		rewardHint.gameObject.SetActive( false );
		rewardTex.gameObject.SetActive( false );

		cellCover.gameObject.SetActive( false );
		infoCellCover.gameObject.SetActive( false );

	    // Optional parts start hidden; Setup decides later whether to show them.
	    remainCount.root.SetActive( false );
		specialRule.root.SetActive( false );
		battleSkip.gameObject.SetActive( false );
	}

	private void Start () {
		CellDisable = cellDisable_;
		// Clicks on a locked cell are ignored. Otherwise the selection is logged, then questId and
		// the stamina cost read in Setup are passed on.
		selectBtn.onClick = (go) => {
			if (!unLocked) {
				return;
			}
			Heaven.ToolLog.SetLogAction(LogActionDef.QUEST_SELECT_QUEST);
			if (onClickAction != null) {
				onClickAction(questId, needStamina);
			}
		};
	}

	private OpenContents.Connect m_openContentsConnector = new OpenContents.Connect();
	/// <summary>
	/// Steps whatever per-frame function proc holds, such as the first-clear wait loop.
	/// </summary>
	private void Update () {
		if (proc != null) {
			proc.Execute();
		}
	}

	// Initialize
	public void Setup(MissionSelectionDataInfo.ShowQuestListInfo info, bool isAppeardRaid, Action<int, int> onClick, Action<InfoData> infoClick, Action battleSkipClick) {
		// Base stamina and level are written first. A campaign stamina value may overwrite the
		// stamina label further down, while needStamina keeps the base cost.
		stamina.text = info.questData.baseData.stamina.ToString();
		difficulty.text = info.questData.baseData.lv.ToString();
		
		needStamina = info.questData.baseData.stamina;
		onClickAction = onClick;
		infoBtnAction = infoClick;
		
		this.questType = info.questData.baseData.type;
		this.questBaseId = info.questData.baseData.id;
		// The tab type picks both the sprite set and the layout: the character layout for
		// CHARACTER, the normal layout for the other four tabs listed.
		MissionSelectionView.TabType tabType = MissionSelectionController.ConvQuestType2TabType(info.questData.baseData.type);
		SetSprite((int)tabType);
		
		charaType.obj.SetActive(tabType == MissionSelectionView.TabType.CHARACTER);
		normalType.obj.SetActive(
			tabType == MissionSelectionView.TabType.STORY ||
			tabType == MissionSelectionView.TabType.CHALLENGE ||
			tabType == MissionSelectionView.TabType.EVENT ||
			tabType == MissionSelectionView.TabType.YOUBI
		);
		
		// A quest counts as unlocked only when its player data record exists. All reads of
		// questData.data in this branch depend on that.
		unLocked = (info.questData.data != null);
		if (unLocked) {
			title.color = Color.white;
			title.text = info.questData.baseData.name;
			
			questId = info.questData.data.qid;
            clearStatus = info.questData.data.status;
            rankStatus = info.questData.data.rank;
			// True only when all four drop flags equal 1. Example: t1..t4 = 1,1,0,1 gives false.
			compStatus = (info.questData.data.t1 == 1 && info.questData.data.t2 == 1 
							&& info.questData.data.t3 == 1 && info.questData.data.t4 == 1);

			// A campaign stamina value of 0 or more replaces the shown cost. A null campaign or a
			// negative value keeps the base stamina.
			if (info.questData.campaignAp != null && info.questData.campaignAp.ap >= 0)
			{
				stamina.text = info.questData.campaignAp.ap.ToString();
			}
			
			// On a first clear the marks are not set here. Instead a one-shot clearAnimAction is
			// stored, which plays the clear animation when invoked.
			if (info.questFirstClear) {
				if (info.questData.baseData.prize_type == GameDef.PRIZE_TYPE_PILOT_CHIP) {
					clearAnimAction = () => {
						// For pilot-chip prizes the new-item flag comes from the static
						// battle-result field rather than from the drop data, and the skin flag
						// stays false.
						int is_new_u = PickupGashaIntroduction.BattleResultIsPilotNewFirstClear;
						bool is_new_ps = false;
						ShowFirstClearAnim(info.questData.baseData.prize_type, info.questData.baseData.prize_id, info.questData.baseData.prize_num, 
							is_new_u, is_new_ps, info.RemainClearLimited >= 0);
						clearAnimAction = null;
					};
				}
				else
				{
					clearAnimAction = () =>
					{
						int is_new_u = 0;
						bool is_new_ps = false;
						// Uses the first clear entry when drop data is present; otherwise the
						// flags stay 0 and false.
						if (info.questDropData != null && info.questDropData.clear != null && info.questDropData.clear.Length > 0)
						{
							is_new_u = info.questDropData.clear[0].is_new_u;
							is_new_ps = (info.questDropData.clear[0].is_new_ps == 1);
						}
						ShowFirstClearAnim(info.questData.baseData.prize_type, info.questData.baseData.prize_id, info.questData.baseData.prize_num, 
							is_new_u, is_new_ps, info.RemainClearLimited >= 0);
						clearAnimAction = null;
					};
				}
			} else {
				// Status 1 shows the clear mark and -1 shows the new mark; any other value shows
				// neither.
				clearMark.SetActive(clearStatus == 1);
				newMark.SetActive(clearStatus == -1);

				// For clear-limited quests (remaining count 0 or more) the mark sprites are kept
				// only while clears remain. Example: 0 remaining hides them, 2 keeps them.
				if (info.RemainClearLimited >= 0)
				{
					UISprite sprite = clearMark.GetComponent<UISprite>();
					if (sprite)
					{
						sprite.enabled = (info.RemainClearLimited > 0);
					}
					sprite = clearMark.GetComponentInChildren<UISprite>();
					if (sprite)
					{
						sprite.enabled = (info.RemainClearLimited > 0);
					}
				    
					sprite = newMark.GetComponentInChildren<UISprite>();
					if (sprite)
					{
						sprite.enabled = (info.RemainClearLimited > 0);
					}
				}
			}
		} else {
			
			// Locked character quests with an opening level show a yellow title formatted with
			// that level; other locked quests show the plain name in grey.
			if ( info.questData.baseData.type == GameDef.QUEST_TYPE_CHARACTER && info.questData.charaQuestBase.open_lv > 0) {
				title.color = Color.yellow;
				title.text = string.Format( Localization.Get( "QUEST_SELECT_CHARA_LOCKED_TITLE" ), info.questData.charaQuestBase.open_lv );
			} else {
				title.color = txtGrayout;
				title.text = info.questData.baseData.name;
			}

			if (info.questData.campaignAp != null && info.questData.campaignAp.ap >= 0)
			{
				stamina.text = info.questData.campaignAp.ap.ToString();
			}

			// Applies the covers and grey text through the CellDisable setter.
			CellDisable = true;
		}
		
		// An appeared raid takes priority over campaign info. Both use the M container and the
		// enlarged cover.
		if (info.questData.baseData.type == GameDef.QUEST_TYPE_RAID && isAppeardRaid) {
			rootCampaignInfo.SetActive(true);
			textCampaignExpire.text = Localization.Get("EVENT_RAID_QUEST_VIEW_RAID_APPEARD");
			textCampaignName.text = string.Empty;
			SetSize = SizeDef.M;
		} else if (info.questData.campaignInfo != null) {
			rootCampaignInfo.SetActive(true);
			// The long literal makes the multiplication use 64-bit arithmetic before the value
			// reaches TimeUtil.
			DateTime endDate = TimeUtil.GetDateTime(info.questData.campaignInfo.end_ms * 1000L, true);
			textCampaignExpire.text = TimeUtil.Date2String(endDate, TimeUtil.DATE_TYPE.DATETIME_S) + Localization.Get("EVENT_CAMPAIGN_EXPIRE_UNTIL");
			textCampaignName.text = info.questData.campaignInfo.name;
			SetSize = SizeDef.M;
		} else {
			rootCampaignInfo.SetActive(false);
			conSize.mSize.SetActive(true);
			SetSize = SizeDef.S;
		}
		
		// Must follow the rootCampaignInfo activation above, because ResizeCellCover reads its
		// activeSelf.
		ResizeCellCover();
		
		if (info.questData.baseData.type == GameDef.QUEST_TYPE_CHARACTER) {
			// A positive skill_id shows the ability icon and skill name; missing skill data leaves
			// both empty. Otherwise the prize icon and "name×count" are shown, e.g. "×3" for a
			// prize_num of 3.
			if (info.questData.charaQuestBase != null && info.questData.charaQuestBase.skill_id > 0) {
				charaType.itemObj.SetActive(false);
				charaType.abilityObj.SetActive(true);
				SSvSkillUnitBaseData skillData = DataContext.GetSkillUnitBaseData(info.questData.charaQuestBase.skill_id);
				string abilityIcon = skillData == null ? string.Empty : skillData.icon;
				TextureLoader.SetBasename(charaType.abilityTex, TextureUtil.Path.ABILITY_ICON, abilityIcon);
				charaType.itemName.text = skillData == null ? string.Empty : skillData.name;
			} else {
				charaType.itemObj.SetActive(true);
				charaType.abilityObj.SetActive(false);
				ItemContext.LoadTexture(charaType.itemTex, info.questData.baseData.prize_type, info.questData.baseData.prize_id);
				charaType.itemName.text = ItemContext.GetPrizeName(info.questData.baseData.prize_type, info.questData.baseData.prize_id);
				charaType.itemName.text += string.Format("×{0}", info.questData.baseData.prize_num);
			}
		} else {
			 // Becomes true only when drop results contain a completion entry. LoadNextRewardTex
			 // then keeps showing the completion reward until that animation has played.
			 bool dropCompAnim = false;
			
			if (unLocked) {
				// The handler reads the fields when clicked, not when Setup ran, so it reports
				// whatever they hold at that moment.
				normalType.infoBtn.onClick = (go) => {
					if (infoBtnAction != null) {
						infoBtnAction(new InfoData(questId, clearStatus, rankStatus, compStatus, this.IsStoryMode));
					}
				};
				
				normalType.rank.spriteName = Array.Find(rankSpriteDef, t => t.Item1 == rankStatus).Item2;
				
				SSvQuestDropBaseData dropData = DataContext.GetQuestDropBaseData(questBaseId);
				
				if (dropData != null) {
					// Slot icons come from the base drop table; the t1..t4 flags decide which
					// slots are visible.
					ItemContext.LoadTexture(normalType.dropList[0].tex, dropData.type1, dropData.id1);
					ItemContext.LoadTexture(normalType.dropList[1].tex, dropData.type2, dropData.id2);
					ItemContext.LoadTexture(normalType.dropList[2].tex, dropData.type3, dropData.id3);
					ItemContext.LoadTexture(normalType.dropList[3].tex, dropData.type4, dropData.id4);
				}

				normalType.dropList[0].tex.gameObject.SetActive(info.questData.data.t1 == 1);
				normalType.dropList[1].tex.gameObject.SetActive(info.questData.data.t2 == 1);
				normalType.dropList[2].tex.gameObject.SetActive(info.questData.data.t3 == 1);
				normalType.dropList[3].tex.gameObject.SetActive(info.questData.data.t4 == 1);

				normalType.dropList[0].tex_bg.gameObject.SetActive(info.questData.data.t1 == 1);
				normalType.dropList[1].tex_bg.gameObject.SetActive(info.questData.data.t2 == 1);
				normalType.dropList[2].tex_bg.gameObject.SetActive(info.questData.data.t3 == 1);
				normalType.dropList[3].tex_bg.gameObject.SetActive(info.questData.data.t4 == 1);

				// Results are sorted by drop_id so DropAnimStart opens slots in ascending order.
				// drop_id is 1-based: drop_id 3 maps to dropList[2]. New drops are hidden here so
				// their container animation can reveal them.
				if( info.questDropData != null && info.questDropData.drop != null && info.questDropData.drop.Length > 0 ) {
					Array.Sort( info.questDropData.drop, ((SSvQuestResultPrize x, SSvQuestResultPrize y) => { return x.drop_id - y.drop_id; }) );

					for( int i = 0; i < info.questDropData.drop.Length; i++ ) {
						bool is_new = info.questDropData.drop[i].is_new == 1;
						normalType.dropList[info.questDropData.drop[i].drop_id - 1].tex.gameObject.SetActive( !is_new );
						normalType.dropList[info.questDropData.drop[i].drop_id - 1].tex_bg.gameObject.SetActive( !is_new );
					}

					// The comp entry with drop_id 0 is the completion prize; finding it turns on
					// the completion branch below.
					SSvQuestResultPrize dropComp = Array.Find( info.questDropData.comp, t => t.drop_id == 0 );
					dropCompAnim = dropComp != null;

					// After every new-drop animation has played: with no completion prize, send
					// the new-quest notice. For a new card-type prize, play the card panel, then
					// open the reward window, and return. For a new pilot chip, run the pilot-chip
					// sequence. In every other case, open the reward window directly.
					dropAnimAction = () => {
						ShowDropCompeAnim( info.questDropData, () => {
							if ( dropCompAnim == false ) {
								NewQuestNotification();
							} else {
								if (dropComp.type == GameDef.PRIZE_TYPE_CARD_UNIT
								    || dropComp.type == GameDef.PRIZE_TYPE_CARD_CAPTAIN
								    || dropComp.type == GameDef.PRIZE_TYPE_CARD_SUPPORT
								    || dropComp.type == GameDef.PRIZE_TYPE_CARD_REINFORCE)
								{
									if (dropComp.is_new_u == 1 || dropComp.is_new_ps == 1)
									{
										CardObtainView.CallCardObtainAnimationPanel(dropComp.id,
										                                            () =>
										                                            {
											CardObtainView.ActivePilotChipSkinNewMark(dropComp.is_new_ps == 1);
										}
										, () =>
										{
											PopDropCompWin(dropComp);
										});
										return;
									}
								}
								if (dropComp.type == GameDef.PRIZE_TYPE_PILOT_CHIP && dropComp.is_new_u == 1) {
									ExecPilotChipObtain(dropComp.id, () =>
									{
										LoadNextRewardTex(false);
										NewQuestNotification();
									}, () =>
                                    {
                                        PopDropCompWin(dropComp);
                                    });
								} else {
									PopDropCompWin(dropComp);
								}
                            }
						} );
						dropAnimAction = null;
					};
				} else if (info.checkNewQuest) {
					// Stored only when there were no drop results to animate, so the new-quest
					// check is not run twice.
					checkNewQuestAction = () => {
						NewQuestNotification();
						checkNewQuestAction = null;
					};
				}
				// The bonus lookup is keyed by the player quest id, while the drop and rank
				// lookups use questBaseId.
				SSvQuestBonusBaseData bonusData = DataContext.GetQuestBonusBaseData(this.questId);
				clearRankReward.SetActive(bonusData != null);
			}

			// Also runs for locked cells. There clearStatus keeps its earlier value (0 for a new
			// component), so the first-clear reward icon is shown.
			LoadNextRewardTex( dropCompAnim );
		}
		
		// One-shot action; it runs only if something invokes it later.
		if (OpenContents.Manager.IsNotice) {
			checkNewContentsAction = () => {
				NewContentsNotification();
				checkNewContentsAction = null;
			};
		}
		// The remaining-clear row appears only for limited quests; "[remain]" is replaced with the
		// count, e.g. 3.
		remainCount.root.SetActive( info.RemainClearLimited >= 0 );
		remainCount.txtRemain.text = Localization.Get("QUEST_SELECT_QUEST_ITEM_REMAIN_CLEAR_COUNT").Replace("[remain]", info.RemainClearLimited.ToString());

		// Active rules are packed into icon slots from index 0 in a fixed order. Rule, friend,
		// failure, PvP and no-continue rules can all be active at once, so sprRuleIcon must have
		// that many slots.
		int specialRuleIconCnt = 0;
		if( UtilityQuestBase.BattleSpRule( ref info.questData.baseData, global::UtilityQuestBase.SpRuleType.LIMIT_BATTLE_UNIT_NUM ) ) {
			specialRule.sprRuleIcon[specialRuleIconCnt].spriteName = UtilityQuestBase.GetSpRuleIcon(global::UtilityQuestBase.SpRuleType.LIMIT_BATTLE_UNIT_NUM, info.questData.baseData.btl_cnt);
			specialRuleIconCnt++;
		}
		if( UtilityQuestBase.BattleSpRule( ref info.questData.baseData, global::UtilityQuestBase.SpRuleType.FRIEND_OFF ) ) {
			specialRule.sprRuleIcon[specialRuleIconCnt].spriteName = UtilityQuestBase.GetSpRuleIcon( global::UtilityQuestBase.SpRuleType.FRIEND_OFF, 0 );
			specialRuleIconCnt++;
		}
		if( UtilityQuestBase.BattleSpRule( ref info.questData.baseData, global::UtilityQuestBase.SpRuleType.BATTLE_FAILED_RULE ) ) {
			specialRule.sprRuleIcon[specialRuleIconCnt].spriteName = UtilityQuestBase.GetSpRuleIcon(global::UtilityQuestBase.SpRuleType.BATTLE_FAILED_RULE, info.questData.baseData.rule );
			specialRuleIconCnt++;
		}
		if( UtilityQuestBase.BattleSpRule( ref info.questData.baseData, global::UtilityQuestBase.SpRuleType.PVP_NONE_CORE ) ) {
			specialRule.sprRuleIcon[specialRuleIconCnt].spriteName = UtilityQuestBase.GetSpRuleIcon(global::UtilityQuestBase.SpRuleType.PVP_NONE_CORE, info.questData.baseData.rule );
			specialRuleIconCnt++;
		}
		if( UtilityQuestBase.BattleSpRule( ref info.questData.baseData, global::UtilityQuestBase.SpRuleType.PVP_FULL_AUTO ) ) {
			specialRule.sprRuleIcon[specialRuleIconCnt].spriteName = UtilityQuestBase.GetSpRuleIcon(global::UtilityQuestBase.SpRuleType.PVP_FULL_AUTO, info.questData.baseData.rule );
			specialRuleIconCnt++;
		}
		if (info.questData.baseData.con == 1) {
			specialRule.sprRuleIcon[specialRuleIconCnt].spriteName = "icon_sprule_no_continue";
			specialRuleIconCnt++;
		}

		// Slots beyond the used count are disabled. The whole block is hidden when no rule
		// applies.
		for( int i=0; i<specialRule.sprRuleIcon.Length; i++ ) {
			specialRule.sprRuleIcon[i].enabled = i < specialRuleIconCnt;
		}
		specialRule.root.SetActive( specialRuleIconCnt > 0 );

		// Unlocked quests: skip 1 enables the button with its callback; -1 shows it with the pass
		// lock and the switch turned off; 0 hides both. Any other value leaves the state from
		// Awake or from an earlier Setup.
		if (info.questData.data != null) {
			if (info.questData.data.skip == 1) {
				passPortLock.gameObject.SetActive(false);
				battleSkip.gameObject.SetActive(true);
				battleSkip.onClick = (self) => {
					if (battleSkipClick != null) {
						battleSkipClick();
					}
				};
			} else if (info.questData.data.skip == -1) {
                passPortLock.gameObject.SetActive(true);
				battleSkip.gameObject.SetActive(true);
				battleSkip.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
			} else if (info.questData.data.skip == 0) {
				passPortLock.gameObject.SetActive(false);
				battleSkip.gameObject.SetActive(false);
			}
		} else if (info.questData.data == null) {
			// Locked quests show the locked skip button only when p_flg is 1.
			if(info.questData.baseData.p_flg == 1) {
				passPortLock.gameObject.SetActive(true);
				battleSkip.gameObject.SetActive(true);
				battleSkip.gameObject.GetComponent<NGUIWidgetSwitch>().SetActive(false, false);
			} else {
				passPortLock.gameObject.SetActive(false);
				battleSkip.gameObject.SetActive(false);
			}
		}

		// A positive enemy_id counts as normal mode; zero or less puts the cell in story mode.
		this.StoryMode(info.questData.baseData.enemy_id > 0);
	}

	/** 新しい任務が現れました */
	public void NewQuestNotification() {
		// Closes any open reward window, then asks the selection screen to show quests newly
		// opened by this questId.
		GetRewardWin.Close();
		SingletonBase<MissionSelectionMain>.Instance.SendMessage("ShowNewQuest", questId);
	}

	public void NewContentsNotification() {
		GetRewardWin.Close();
		SingletonBase<MissionSelectionMain>.Instance.SendMessage("ShowNewContents");
	}

	/** パイロットチップ取得演出 */
	public void ExecPilotChipObtain(int pilot_chip_id, Action on_success, Action on_fail) {
		// The pilot icon animation on the selection screen runs this callback. It shows the
		// chip-obtain panel and then the pickup intro before on_success. Missing chip data skips
		// the panel and runs the intro before on_fail.
		Action callback = () => {
			SSvPilotChipBaseData basicData = DataContext.GetPilotChipBaseData(pilot_chip_id);
			if (basicData != null) {
				PilotChipObtain.ShowPilotChipObtain(basicData, () => PlayBattleResultPickupGashaIntro(on_success));
			} else {
				PlayBattleResultPickupGashaIntro(on_fail);
			}
		};
		SingletonBase<MissionSelectionMain>.Instance.SendMessage("PlayPilotIconAnim", callback);
	}
	private void PlayBattleResultPickupGashaIntro(Action on_finish) {
		PickupGashaIntroduction pickupIntro = null;
		// The intro plays only when a result gasha id is set and an instance exists; otherwise
		// on_finish runs at once, and a null on_finish is skipped.
		if (PickupGashaIntroduction.BattleResultResGGID > 0) {
			pickupIntro = PickupGashaIntroduction.GetInstance();
			if (pickupIntro != null) {
				pickupIntro.StartAnim(PickupGashaIntroduction.PICK_GASHA_INTRO_TYPE.PILOT_PARTS, on_finish);
				return;
			}
		}
		if (pickupIntro == null) {
			if (on_finish != null)
				on_finish();
		}
	}

	/** ストーリーモード更新 */
	public void StoryMode(bool normal_mode) {
		// The argument means normal mode, so story_mode stores its inverse.
		this.story_mode = !normal_mode;

		if (hide_parts != null) {
			hide_parts.SetActive (normal_mode);
		}
	}

	/// 次クリアした時もらえる報酬を取得する＋専用ボタン
	private void LoadNextRewardTex(bool dropCompAnim) {
		// Picks the next reward in priority order: first-clear prize until cleared, then rank
		// reward below rank 4, then completion reward while slots are incomplete or a completion
		// animation is pending, otherwise the finished marker. isUpdateAble is false for story
		// quests, so their hint stays hidden and the finished marker shows. Example: cleared, rank
		// 2, enemy_id 0 loads the rank texture but shows rewardFinished.
		SSvQuestBaseData  questData = DataContext.GetQuestBaseData(this.questBaseId, false);
		bool isUpdateAble = questData != null && questData.enemy_id > 0;
		if (clearStatus != 1) {
			if (questData != null)
			{
				ItemContext.LoadTexture(this.rewardTex, questData.prize_type, questData.prize_id);
			}
			rewardHint.spriteName = "icon_reward_first";
			rewardHint.gameObject.SetActive(true);
			rewardTex.gameObject.SetActive(true);
		} else if (rankStatus != 4) {
			SSvQuestRankBaseData rankData = DataContext.GetQuestRankBaseData(questBaseId);
			if (rankData != null) {
				ItemContext.LoadTexture(rewardTex, rankData.p_type, rankData.p_id);
				rewardHint.spriteName = "icon_reward_s";
				rewardHint.gameObject.SetActive(isUpdateAble);
				rewardTex.gameObject.SetActive(isUpdateAble);
				rewardFinished.SetActive(!isUpdateAble);
			} else {
				// Missing rank data falls back to the finished state instead of leaving a stale
				// texture.
				rewardTex.mainTexture = null;
				rewardHint.gameObject.SetActive(false);
				rewardTex.gameObject.SetActive(false);
				rewardFinished.SetActive(true);
			}
		} else if (!this.compStatus || dropCompAnim) {
			SSvQuestDropBaseData dropData = DataContext.GetQuestDropBaseData(questBaseId);
			if (dropData != null) {
				ItemContext.LoadTexture(rewardTex, dropData.type_c, dropData.id_c);
				rewardHint.spriteName = "icon_reward_comp";
				rewardHint.gameObject.SetActive(isUpdateAble);
				rewardTex.gameObject.SetActive(isUpdateAble);
				rewardFinished.SetActive(!isUpdateAble);
			} else {
				rewardTex.mainTexture = null;
				rewardHint.gameObject.SetActive(false);
				rewardTex.gameObject.SetActive(false);
				rewardFinished.SetActive(true);
			}
		} else {
			rewardTex.mainTexture = null;
			rewardHint.gameObject.SetActive(false);
			rewardTex.gameObject.SetActive(false);
			rewardFinished.SetActive(true);
		}
	}
	
	private void PopDropCompWin(SSvQuestResultPrize dropComp) {
		// Closing the window with OK refreshes the next-reward icon, now past the completion
		// stage, and sends the new-quest notice.
		GetRewardWin.OpenWin(dropComp.type, dropComp.id, dropComp.num, 
			Localization.Get( "QUEST_SELECT_GET_DROP_COMP" ),
			Localization.Get( "REWARD_ADD_POSSESSION" ),
			Localization.Get( "QUEST_SELECT_GET_BUTTON_OK" ),
			() => {
			LoadNextRewardTex(false);
			NewQuestNotification();
		},
			null
		);
	}

	private void SetSprite(int type) {
		// Looks up sprite names by tab type and assigns them by index onto changeSprite.
		string[] sprNames = Array.Find(changeSpriteDef, t => t.Item1 == type).Item2;
		for (int i = 0; i < changeSprite.Length; i++) {
			changeSprite[i].spriteName = sprNames[i];
		}
	}

	/// <summary>
	/// Shows the clear mark, with its sprites hidden for clear-limited quests, and starts the mark
	/// and effect animations with the clear sound. A per-frame check in proc.Func waits for both to
	/// finish plus WaitFrame. It then opens the ability window for quest type 3 with a skill, the
	/// card panel for new prize types 1 or 4, the pilot-chip sequence for new type 9, or else the
	/// first-clear window.
	/// </summary>
	private void ShowFirstClearAnim(int prizeType, int prizeId, int prizeNum, int isNew, bool IsNewPilotChipSkin, bool isClearLimited) {
		bool clearAnimFinished = false;
		bool effectAnimFinished = false;
		
		float delayCount = 0.0f;
		clearMark.SetActive(true);

		UISprite sprite = clearMark.GetComponent<UISprite>();
		if (sprite)
		{
			sprite.enabled = !isClearLimited;
		}
		sprite = clearMark.GetComponentInChildren<UISprite>();
		if (sprite)
		{
			sprite.enabled = !isClearLimited;
		}
		clearAnimFinished = false;
		AnimationController controller = clearMark.AddComponentOnce<AnimationController>();
		controller.PlayAnim(
			0, 
			-1f, 
			null,
			(self) => {
				clearAnimFinished = true;
			},
			true,
			1f);
		effectAnimFinished = false;
		
		AnimationController effectController = effect.gameObject.AddComponentOnce<AnimationController>();
		SeManager.PlaySE(SECommonDef.QUEST_CLEAR, false);
		effectController.PlayAnim(
			0, 
			-1f, 
			null,
			(self) => {
				effectAnimFinished = true;
			},
			true,
			1f);
		proc.Func = () => {
			if (!clearAnimFinished || !effectAnimFinished) {
				return;
			}
			// The delay counts only after both animations finish. At 60 fps (about 0.0167 s per
			// frame) it passes after about 15 frames.
			if ((delayCount += Time.deltaTime) < WaitFrame) {
				return;
			}
			
			bool getAbility = false;
			if (this.questType == 3) {
				SSvQuestUnitBaseData ub = DataContext.GetUnitQuestBasedataQID(this.questId);
				if (ub != null && ub.skill_id != 0) {
					getAbility = true;
				}
			}

			if( !getAbility ) {
				if( prizeType == 1 || prizeType == 4) {
					if (isNew == 1 || IsNewPilotChipSkin)
					{
						CardObtainView.CallCardObtainAnimationPanel(prizeId,
						                                            () =>
						                                            {
							CardObtainView.ActivePilotChipSkinNewMark(IsNewPilotChipSkin);
						}
						, () =>
						{
							PopFirstClearWin(prizeType, prizeId, prizeNum);
						});
					}
					else
					{
						PopFirstClearWin(prizeType, prizeId, prizeNum);
					}
				} else if( prizeType == 9 && isNew == 1 ) {
						// Success continues with the pending drop animation, or the new-quest
						// notice when there is none. Failure falls back to the plain first-clear
						// window.
						ExecPilotChipObtain(prizeId, () =>
						{
							if (this.dropAnimAction != null) {
								dropAnimAction();
							} else {
								NewQuestNotification();
							}
						}, () =>
						{
							PopFirstClearWin(prizeType, prizeId, prizeNum);
						});
				} else {
					PopFirstClearWin(prizeType, prizeId, prizeNum);
				}
			} else {
				PopGetAbilityWin(() => {
					NewQuestNotification();
				});
			}
			// Clears the per-frame step so the reward step runs only once.
			proc.Func = null;
		};
	}

	private void PopFirstClearWin(int prizeType, int prizeId, int prizeNum) {
		// OK continues with the drop animation when one is pending, otherwise it sends the
		// new-quest notice. The tutorial wait flag is cleared right after the window opens.
		GetRewardWin.OpenWin(prizeType, prizeId, prizeNum, 
			Localization.Get( "QUEST_SELECT_GET_FIRST_CLEAR" ),
			Localization.Get( "REWARD_ADD_POSSESSION" ),
			Localization.Get( "QUEST_SELECT_GET_BUTTON_OK" ),
			() => {
			if (this.dropAnimAction != null) {
				dropAnimAction();
			} else {
				NewQuestNotification();
			}
		},
			null
		);
		Tutorial.TutorialMenuBase.IsFirstWait = false;
	}

	/** 能力を得たウィンドウを表示 */
	private void PopGetAbilityWin(Action onFinished) {
		// Falls through to onFinished when the quest has no unit data or skill, so the chain still
		// continues.
		SSvQuestUnitBaseData ub = DataContext.GetUnitQuestBasedataQID(this.questId);
		if (ub != null && ub.skill_id != 0) {
			SkillNotice.ShowGetAbility(
				Localization.Get("NOTICE_ABILITY_TITLE"),
				ub.unit_id,
				ub.skill_id,
				0,
				onFinished);
		} else {
			if (onFinished != null)
				onFinished();
		}
	}

	private void ShowDropCompeAnim( MissionSelectionDataInfo.DropData dropData, Action onFinished = null ) {
		// Starts at slot 0. onFinished runs after the last drop, or immediately when the drop
		// array is empty.
		DropAnimStart( 0, dropData, onFinished );
	}

	private void DropAnimStart( int index, MissionSelectionDataInfo.DropData dropData, Action onFinished ) {
		// Recursive walk: a new drop plays its container sound and animation and moves to the next
		// index when the animation ends. A drop that is not new moves on at once.
		if( index == dropData.drop.Length ) {
			if( onFinished != null ) onFinished();
			return;
		}

		bool isNew = ( dropData.drop[ index ].is_new == 1 );
		
		if( isNew ) {
			SeManager.PlaySE( SECommonDef.OPEN_CONTAINER, false );

			AnimationController controller = normalType.dropList[ dropData.drop[ index ].drop_id - 1].anim.gameObject.AddComponentOnce<AnimationController>();
			if( controller != null ) {
				controller.PlayAnim(
					0, 
					-1f, 
					null,
					( go ) => { 
						DropAnimStart( ++index, dropData, onFinished );
					},
					true,
					1f
				);
			}
		} else {
			DropAnimStart( ++index, dropData, onFinished );
		}
	}

	private void ResizeCellCover() {
		// With campaign info shown, the cover grows by infoSizeY and moves down by half of it so
		// it spans both parts. Example: default 100 and info 40 give height 140 at y -20.
		if (rootCampaignInfo.activeSelf) {
			cellCover.height = (int)(defaultCoverSizeY + infoSizeY);
			cellCover.transform.SetLocalPositionY(-infoSizeY / 2f);
		} else {
			cellCover.height = (int)defaultCoverSizeY;
			cellCover.transform.SetLocalPositionY(0);
		}
		
		// The collider is kept 10 units taller than the cover, e.g. 150 for a height of 140.
		BoxCollider collider = cellCover.GetComponent<Collider>() as BoxCollider;
		if (collider) {
			Vector3 size = collider.size;
			size.y = cellCover.height + 10;
			collider.size = size;
		}
	}

	#region リメイク用：周回
    [Serializable]
    public class RemainClearCount {
        public GameObject root;
        public UILabel txtRemain;
    } 
    [SerializeField]
    private RemainClearCount remainCount;
    [SerializeField]
    private GameObject clearRankReward;
	#endregion
}
