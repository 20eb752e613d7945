/*
 * Runs the quest selection screen. Setup stores the datamodel and view, reads one-shot scene
 * arguments left by a battle or another screen, and picks the starting tab. For most tabs it
 * requests that tab's quest list before loading an episode list into a recycling scroll panel.
 * Opening and closing an episode goes through the pEpisodeState setter, which blocks input, locks
 * the panel and records the rows below the opened one so they can slide. After a battle, results
 * play back through nested callbacks: unlock notices, raid boss appearance, point rewards, icon
 * animations and finally opening the newly unlocked episode. The raid tab has its own boss list,
 * sortie dialog and BP checks, and event BGM is cleared when the tab or the fever time no longer
 * matches it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Heaven;
using Heaven.Linq;

/// <summary>
/// One instance per scene through SingletonBase; most members assume Setup has already assigned
/// view and datamodel.
/// </summary>
public class MissionSelectionController : SingletonBase<MissionSelectionController>
{
	/// <summary>
	/// Target for the automatic open after a list loads. questID 0 means nothing to open, and the
	/// -1 fields mean unresolved. EpisodeInit and SetupAutoOpenQuestInfo fill the IDs, and the
	/// panel's ReplaceDelegate fills episodeView when it builds the matching row.
	/// </summary>
	public class AutoOpenQuestInfo
	{
		public int type = -1;
		public int chapterID = -1;
		public int episodeID = -1;
		public int questID = 0;
		public MissionEpisodeView episodeView = null;

		public AutoOpenQuestInfo() {}

		public void Clear()
		{
			this.type = -1;
			this.chapterID = -1;
			this.episodeID = -1;
			this.questID = 0;
			this.episodeView = null;
		}
	}

	/// <summary>
	/// The episode row that is open or opening. obj is the row GameObject whose name
	/// GetShiftEpisode parses as an index, and bannerID is read later by SetEventTopView.
	/// </summary>
	public class SelectedEpisodeInfo
	{
		public GameObject obj = null;
		public MissionEpisodeView view = null;
		public int type = 0;
		public int chapterID = 0;
		public int episodeID = 0;
		public int bannerID = 0;

		public SelectedEpisodeInfo() {}
	}

	/// <summary>
	/// Post-battle results consumed by the notification chain. The unlock* fields point at the
	/// episode to open once the notices finish, and both lists are drained one element per step by
	/// ShowUnLoadQuestNotification.
	/// </summary>
	public class ResultInfo
	{
		public int unlockQuestType = -1;
		public int unlockQuestChapterID = -1;
		public int unlockEpisodeID = -1;
		public int unlockQuestID = 0;
		public bool firstClear = false;
		public MissionSelectionDataInfo.DropData dropData = null;
		public List<int> unLockQuestIDList = new List<int>();
		public List<SSvQuestUnitOpen> unLockUnitQuestList = new List<SSvQuestUnitOpen>();
		public MissionEpisodeView unlockEpisodeView = null;

		public ResultInfo() {}

		public void Clear()
		{
			unlockQuestType = -1;
			unlockQuestChapterID = -1;
			unlockEpisodeID = -1;
			unlockQuestID = 0;
			firstClear = false;
			dropData = null;
			unLockQuestIDList.Clear();
			unLockUnitQuestList.Clear();
			unlockEpisodeView = null;
		}
	}

	// タブタイプ. Storyのみ参照する. 他の値はSC画面外でStoryタブへ戻す事があるので参照してもStoryになるとは限らない
	private static MissionSelectionView.TabType bufferTabType_ = MissionSelectionView.TabType.STORY;
	/// <summary>
	/// Static, so the value survives reloads of this scene. The setter silently drops any value not
	/// in its list, so RAID and INVALID are never remembered and a raid tab with no bosses can fall
	/// back to the last non-raid tab.
	/// </summary>
	public static MissionSelectionView.TabType BufferTabType
	{
		get { return MissionSelectionController.bufferTabType_; }
		private set
		{
			if (value == MissionSelectionView.TabType.STORY ||
				value == MissionSelectionView.TabType.CHALLENGE ||
				value == MissionSelectionView.TabType.CHARACTER ||
				value == MissionSelectionView.TabType.YOUBI ||
				value == MissionSelectionView.TabType.EVENT
			)
			{
				MissionSelectionController.bufferTabType_ = value;
			}
		}
	}


	private MissionSelectionDatamodel datamodel;
	private MissionSelectionView view;

	/// <summary>
	/// OPEN_START and CLOSE_START are transient: their setter branches end by assigning ANIM, so a
	/// read right afterwards returns ANIM until the animation callback sets OPENED or CLOSED.
	/// </summary>
	public enum EpisodeState
	{
		OPEN_START,
		OPENED,
		CLOSE_START,
		CLOSED,
		ANIM
	}

	// エピソード表示状態
	private const int EPISODE_STATUS_SOME_NOTCLEAR = 0;
	/// <summary>
	/// The three display statuses form a precedence: SOME_NOTCLEAR (0) overrides SOME_UNLOCKED (1),
	/// which overrides the default CLEAR (2) in the ReplaceDelegate loop.
	/// </summary>
	private const int EPISODE_STATUS_SOME_UNLOCKED = 1;
	private const int EPISODE_STATUS_CLEAR = 2;

	private EpisodeState episodeState = EpisodeState.CLOSED;
	/// <summary>
	/// Rows whose index is greater than the opened row's, captured at OPEN_START.
	/// beforeEpisodePosList and afterEpisodePosList below are parallel to it by index.
	/// </summary>
	private GameObject[] shiftEpisodeList;
	private List<Vector3> beforeEpisodePosList = new List<Vector3>();
	private List<Vector3> afterEpisodePosList = new List<Vector3>();
	private Vector3 beforePanelPos;
	/// <summary>
	/// Holds the panel's scroll ability captured in onLoadedItem; CLOSED re-enables scrolling only
	/// when this is true.
	/// </summary>
	private bool scrollable;
	private int currentChapterID;
	/// <summary>
	/// Base-data IDs of the quests in the open episode. The first one is written as "quest_id" when
	/// leaving for event detail or a banner, so returning reopens the same episode. It is cleared
	/// by CLOSED and by Load.
	/// </summary>
	private List<int> openedQuestList = new List<int>(16);	// ID数で切るから16を指定
	private AutoOpenQuestInfo autoOpenInfo = new AutoOpenQuestInfo();
	private SelectedEpisodeInfo selectEpisode = new SelectedEpisodeInfo();
	private ResultInfo resultInfo = new ResultInfo();

	/// <summary>
	/// While true, entering OPENED or CLOSED leaves touch blocked. Result playback sets it, and
	/// ResetAllAction or the raid reward chain clears it.
	/// </summary>
	public bool IsPlayingAnim { get; set; }

	private EpisodeState pEpisodeState
	{
		get 
		{ 
			return this.episodeState; 
		}

		set 
		{ 
			// The field is stored before the switch because the OPEN_START and CLOSE_START
			// branches reassign the property, which runs this setter again with ANIM.
			this.episodeState = value;

			switch (this.episodeState) 
			{
				case EpisodeState.ANIM:
				{
					// Stops scrolling and row recycling while rows are being moved, so the panel
					// does not replace a row mid-animation.
					this.view.Panel.IsScroll = false;
					this.view.Panel.ReplaceLock = true;
				}break;

				case EpisodeState.OPEN_START:
				{
					this.TouchEvent = false;
					if (this.view.CurrentTabType == MissionSelectionView.TabType.CHARACTER)
					{
						this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_DEFAULT, MissionSelectionView.MoveTransListType.CHARA_SELECT_LIST);
					}
					else if (this.view.CurrentTabType == MissionSelectionView.TabType.EVENT ||
									this.view.CurrentTabType == MissionSelectionView.TabType.YOUBI ||
									this.view.CurrentTabType == MissionSelectionView.TabType.RAID)
					{
						// For event-like tabs the event header slides out, is redrawn for the
						// selected episode's type, then slides back in.
						this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_DEFAULT, MissionSelectionView.MoveTransListType.EVENT, ()=>
						{
							this.SetEventTopView();
							this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_TARGET, MissionSelectionView.MoveTransListType.EVENT);
						});
					}

					// EVENT and YOUBI hide the description because the event top view occupies
					// that area; RAID keeps it visible but gets no story text below.
					bool descTxtActive = (this.view.CurrentTabType != MissionSelectionView.TabType.EVENT &&
										 this.view.CurrentTabType != MissionSelectionView.TabType.YOUBI);
					this.view.ShowDescription( descTxtActive );

					if( this.view.CurrentTabType == MissionSelectionView.TabType.STORY ||
						this.view.CurrentTabType == MissionSelectionView.TabType.CHALLENGE ||
						this.view.CurrentTabType == MissionSelectionView.TabType.CHARACTER)
					{
						this.view.DecriptionTxt = SystemFunction.ParseNewLine( this.datamodel.GetEpisodeInfo(this.selectEpisode.type, this.selectEpisode.chapterID, this.selectEpisode.episodeID).story );
					}

					// Resting positions must be recorded before anything moves; CloseEpisode snaps
					// rows back to these values at the end.
					this.shiftEpisodeList = this.GetShiftEpisode(this.selectEpisode.obj);
					this.beforeEpisodePosList.Clear();

					foreach (GameObject episode in this.shiftEpisodeList)
					{
						this.beforeEpisodePosList.Add(episode.transform.localPosition);
					}

					// Restored by the SpringPanel call in CloseEpisode.
					this.beforePanelPos = this.view.Panel.transform.localPosition;
					this.view.chapterSelectBtn.gameObject.SetActive(false);
					this.pEpisodeState = EpisodeState.ANIM;
				}break;

				case EpisodeState.OPENED:
				{ 
					// During result playback the chain that set IsPlayingAnim re-enables touch
					// itself, so this branch leaves it blocked.
					if (!this.IsPlayingAnim) 
					{
						this.TouchEvent = true;
					}

					// The panel stays frozen while an episode is open, so the list cannot scroll
					// away from it.
					this.view.Panel.IsScroll = false;
					this.view.Panel.ReplaceLock = true;
				}break;

				case EpisodeState.CLOSE_START:
				{
					this.TouchEvent = false;
					if (this.view.CurrentTabType == MissionSelectionView.TabType.CHARACTER)
					{
						this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_TARGET, MissionSelectionView.MoveTransListType.CHARA_SELECT_LIST);
					}
					else if (this.view.CurrentTabType == MissionSelectionView.TabType.EVENT ||
								this.view.CurrentTabType == MissionSelectionView.TabType.RAID)
					{
						if (this.datamodel.IsRaidMainTerm)
						{
							this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_DEFAULT, MissionSelectionView.MoveTransListType.EVENT, ()=>
							{
								// During the raid main term the header is redrawn as type 8 rather
								// than the selected episode's own type.
								this.SetEventTopView(8);
								this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_TARGET, MissionSelectionView.MoveTransListType.EVENT);
							});
						}
						else
						{
							this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_DEFAULT, MissionSelectionView.MoveTransListType.EVENT);
						}
					}

					this.view.ShowDescription( false );

					// Records the shifted (opened) positions; CloseEpisode's offset callback
					// animates the rows from these toward their resting places.
					this.afterEpisodePosList.Clear();
					foreach (GameObject episode in this.shiftEpisodeList)
					{
						this.afterEpisodePosList.Add(episode.transform.localPosition);
					}

					this.pEpisodeState = EpisodeState.ANIM;
				}break;

				case EpisodeState.CLOSED:
				{
					if (!this.IsPlayingAnim)
					{
						this.TouchEvent = true;
					}

					if (this.scrollable)
					{
						this.view.Panel.IsScroll = true;
					}

					this.view.Panel.ReplaceLock = false;
					// The chapter button returns only on the two tabs that have chapter selection.
					this.view.chapterSelectBtn.gameObject.SetActive( this.view.CurrentTabType == MissionSelectionView.TabType.STORY ||
																	 this.view.CurrentTabType == MissionSelectionView.TabType.CHALLENGE );

					// Emptied so a stale quest ID is not passed as "quest_id" by a later event
					// detail or banner action.
					openedQuestList.Clear();
				}break;
			}
		}
	}

	/// <summary>
	/// Write-only. true unblocks input: backLock goes false and the blocking object is hidden.
	/// false does the reverse. It touches view, so it cannot be used before Setup.
	/// </summary>
	public bool TouchEvent
	{
		set
		{
			this.backLock = !value;
			this.view.TouchEvent.gameObject.SetActive(!value);
		}
	}

	private bool backLock = false;
	/// <summary>
	/// Read by whatever handles the back action. It is true while touch is blocked and also while
	/// Launcher setup is still pending after Setup.
	/// </summary>
	public bool BackLock { get { return this.backLock; } }


	private OpenContents.Manager m_openContents = new OpenContents.Manager();
	private bool checkResultInfo;
	private bool isShowReview;
	private long battledRaidBoss;
	private SSvTouhaRewardList[] touhaRewardList;


	/// <summary>
	/// Does nothing until Setup has assigned the datamodel, and then polls only while the raid tab
	/// is shown with at least one boss. Each frame the model drops expired bosses; when one was
	/// removed the badge is refreshed and either the raid panes leave (last boss gone) or the list
	/// reloads from the top.
	/// </summary>
	void Update()
	{
		if (this.datamodel != null && this.datamodel.RaidCount > 0)
		{
			if (this.view.CurrentTabType == MissionSelectionView.TabType.RAID)
			{

				if (this.datamodel.RemoveExpireRaidBoss())
				{
					this.view.RaidNotificationInfo = this.datamodel.RaidCount;

					if (this.datamodel.RaidCount == 0)
					{
						// Uses the same flag pair that LoadRaidBossList moves in with MOVE_TARGET;
						// after the move the remembered tab is lit again, and it is never RAID.
						this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_DEFAULT, (MissionSelectionView.MoveTransListType)( (1<<5)|(1<<6) ), ()=>
						{
							this.view.TabLight(MissionSelectionController.BufferTabType);
						});
					}
					else
					{
						this.view.RaidScrollList.ClearItem();
						this.view.RaidScrollList.StartLoad(this.datamodel.RaidCount, 0, true, true, NGUIScrollPanel.Alignment.HEAD);
					}

					// The remembered raid BGM boss may have just expired, so the BGM check is
					// repeated.
					this.CheckEventBGM( this.view.CurrentTabType );
				}

			}
		}
	}


	/// <summary>
	/// Removes the two additive raid scenes that may still be loaded, stops the stamina and fever
	/// coroutines and clears both static managers, so nothing outlives the screen.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		SceneManager.RemoveScene( "event_raid_appear" );
		SceneManager.RemoveScene( "event_raid_get_defeat_reward" );
		
		this.StopAllCoroutines();
		Launcher.Manager.Clear();
		OpenContents.Manager.Clear();

	}

	/// <summary>
	/// Maps quest type to tab: 1 STORY, 2 CHALLENGE, 3 CHARACTER, 4 YOUBI, 9 RAID. Every other
	/// value, including the -1 of a cleared AutoOpenQuestInfo, becomes EVENT. Callers comparing
	/// against EVENT therefore also check chapter and episode, which stay -1 on a cleared record.
	/// </summary>
	public static MissionSelectionView.TabType ConvQuestType2TabType(int quest_type)
	{
		if(quest_type == 1)
		{
			return MissionSelectionView.TabType.STORY;
		}
		else if(quest_type == 2)
		{
			return MissionSelectionView.TabType.CHALLENGE;
		}
		else if(quest_type == 3)
		{
			return MissionSelectionView.TabType.CHARACTER;
		}
		else if(quest_type == 9)
		{
			return MissionSelectionView.TabType.RAID;
		}
		else if(quest_type == 4)
		{
			return MissionSelectionView.TabType.YOUBI;
		}

		return MissionSelectionView.TabType.EVENT;
	}


	/// <summary>
	/// Order matters here. view and datamodel are assigned before anything that dereferences them,
	/// view.Init runs before EpisodeInit wires tab handlers and starts loading, and touch stays
	/// blocked until a load or the result chain enables it.
	/// </summary>
	public void Setup(MissionSelectionDatamodel msDatamodel, MissionSelectionView msView)
	{
		this.view = msView;
		this.datamodel = msDatamodel;

		this.TouchEvent = false;

		// The flag is consumed at once. The boss is taken out of the model so the result chain can
		// later bring it back with RestoreRaidBoss and play its appearance, and IsPlayingAnim
		// keeps touch blocked until then.
		if (BattleDataManager.appear_raid_boss == true)
		{
			BattleDataManager.appear_raid_boss = false;
			this.IsPlayingAnim = true;
			this.datamodel.TmpRemoveRaidBoss();
		}

		this.view.StoryNotificationInfo = this.datamodel.StoryNotificationNum;
		// Challenge and character badges read 0 while the tutorial still seals quests.
		this.view.ChallengeNotificationInfo = Tutorial.TutorialSealedManager.IsSealedQuest() ? 0 : this.datamodel.ChallengeNotificationNum;
		this.view.CharaNotificationInfo = Tutorial.TutorialSealedManager.IsSealedQuest() ? 0 : this.datamodel.CharaNotificationNum;
		this.view.EventNotificationInfo = this.datamodel.EventNotificationNum;
		this.view.YoubiNotificationInfo = this.datamodel.YoubiNotificationNum;
		this.view.RaidNotificationInfo = this.datamodel.RaidCount;

		if (!Tutorial.TutorialManager.IsTutorial)
		{
			m_openContents.Setup();

			OpenContents.Manager.Connector.RequestGameContentsReleaseList( (isSuccess_)=>
			{
				if (isSuccess_ && OpenContents.Manager.Connector.ResponseGameContentsReleaseList != null)
				{
				}
			});
		}

		this.view.Init();

		this.UserStatusInit();
		this.EpisodeInit();

		this.CheckFeverEnd();

		// backLock is set directly so the back action waits for Launcher setup without showing the
		// touch blocker. The callback releases it whether or not setup succeeded.
		this.backLock = true;
		Launcher.Manager.Setup( (isSuccess_)=>
		{
			this.backLock = false;
		});

		Launcher.Manager.SetOpenBtnColliderSize( new Vector3(120f, 190f, 0f), Vector3.zero );
	}

	/// <summary>
	/// Stops the countdown and shows a full bar with a zero timer. When current stamina exceeds the
	/// maximum, the NGUI colour tags draw the number in yellow. Any open BattleSkipWin is updated
	/// as well.
	/// </summary>
	public void StaminaFull()
	{
		StopCoroutine("UpdateStaminaTime");
		view.StaminaBar = 1;
		view.Stamina = string.Format((UserInfo.Inst.CurrentStamina > UserInfo.Inst.MaxStamina ? "[ffff00]{0}[-]/{1}" : "{0}/{1}"), UserInfo.Inst.CurrentStamina, UserInfo.Inst.MaxStamina);
		view.RecoveryTime = TimeUtil.Time2String(0, TimeUtil.TIME_TYPE.MMSS);

		if (BattleSkipWin.Inst != null)
			BattleSkipWin.Inst.UpdateApInfo(view.RecoveryTime, view.StaminaBar);
	}

	/// <summary>
	/// The coroutine is stopped and started by name. StopCoroutine(string) only stops coroutines
	/// started through the string overload, which is how this one is started.
	/// </summary>
	public void UpdateStanima()	
	{
		view.StaminaBar = UserInfo.Inst.StaminaBarValue;
		StopCoroutine("UpdateStaminaTime");
		StartCoroutine("UpdateStaminaTime");
	}

	private void UserStatusInit()
	{
		view.Rank = UserInfo.Inst.Rank.ToString();
		view.RemainingExp = UserInfo.Inst.RemainingExp.ToString();
		view.ExpBar = UserInfo.Inst.UserExpBarValue;
		view.statusBtn.onClick = (GameObject go) =>
		{
			Heaven.ToolLog.SetLogAction( LogActionDef.COMMON_USER_INFO );

			UserInfoWin.OpenWin(null);
		};

		this.UpdateStanima();
	}


	/// <summary>
	/// Animates the bar from its current value toward full over MaxStaminaTime. Per time unit the
	/// bar rises by missing stamina over the remaining time, divided by the maximum. For example,
	/// max 100, current 40 and 3600 units left give roughly 60/3600/100, about 0.000167 per unit
	/// (before the truncating integer division), so about 0.6 is added by endTime.
	/// </summary>
	private IEnumerator UpdateStaminaTime()
	{
		long startTime = TimeManager.CurrentTime;
		long endTime = TimeManager.CurrentTime + UserInfo.Inst.MaxStaminaTime;
		// Equal start and end means no recovery time remains. This branch also keeps
		// MaxStaminaTime from being a divisor when it is zero.
		if (startTime != endTime)
		{
			float increase = ((UserInfo.Inst.MaxStamina - UserInfo.Inst.CurrentStamina) * 1000 / UserInfo.Inst.MaxStaminaTime) * 0.001f;
			float increaseBar = increase / UserInfo.Inst.MaxStamina;
			float startBarValue = view.StaminaBar;

			while (TimeManager.CurrentTime < endTime)
			{
				long lapseTime = TimeManager.CurrentTime - startTime;
				// The label re-reads the live stamina values on each tick, while the bar is
				// interpolated locally from startBarValue.
				view.Stamina = string.Format("{0}/{1}", UserInfo.Inst.CurrentStamina, UserInfo.Inst.MaxStamina);
				view.StaminaBar = startBarValue + (lapseTime * increaseBar);

				long remainTime = endTime - TimeManager.CurrentTime;
				view.RecoveryTime = TimeUtil.Time2String(remainTime, TimeUtil.TIME_TYPE.MMSS);

				if (BattleSkipWin.Inst != null)
					BattleSkipWin.Inst.UpdateApInfo(view.RecoveryTime, view.StaminaBar);

				// Ticks once a second; when the clock passes endTime the loop ends and StaminaFull
				// sets the final state.
				yield return new WaitForSeconds(1.0f);
			}
			this.StaminaFull();
		}
		else
		{
			this.StaminaFull();
		}
	}
	
	/// <summary>
	/// Resolves the start tab from the remembered tab, scene arguments and rank limits. It also
	/// consumes each one-shot argument by removing it, so a later reload does not replay it. It
	/// then wires the tab callbacks and either starts the list at once (STORY, RAID) or first
	/// requests that tab's quests from the server.
	/// </summary>
	private void EpisodeInit()
	{
		MissionSelectionView.TabType StartTabType = MissionSelectionController.BufferTabType;

		object tabType;
		if ( SceneManager.CurrentScene.args != null &&
			SceneManager.CurrentScene.args.TryGetValue("tab_type", out tabType) )
		{
			MissionSelectionView.TabType oldTabType = StartTabType;
			// The argument is unboxed straight to TabType, so whoever writes "tab_type" must store
			// a TabType value.
			StartTabType = (MissionSelectionView.TabType)tabType;

			if (StartTabType == MissionSelectionView.TabType.INVALID)
			{
				// INVALID falls back to the previous tab, or to STORY when that was INVALID too.
				StartTabType = oldTabType == MissionSelectionView.TabType.INVALID
									? MissionSelectionView.TabType.STORY
									: oldTabType;
			}

			if (StartTabType == MissionSelectionView.TabType.RAID && this.datamodel.RaidCount == 0)
			{
				// RAID with no bosses falls back to the previous tab, or to EVENT when that was
				// also RAID. For example, old STORY with argument RAID and no bosses starts on
				// STORY.
				StartTabType = (oldTabType == MissionSelectionView.TabType.RAID)
									? MissionSelectionView.TabType.EVENT
									: oldTabType;
			}

			// Goes through the filtering setter, so a RAID value here is not remembered.
			MissionSelectionController.BufferTabType = StartTabType;
		}

		// Seeds the chapter. STORY and CHALLENGE use progress chapters for quest types 1 and 2;
		// the rest use chapter 1. SetupAutoOpenQuestInfo later overwrites it, or clears it to -1,
		// which Load treats as pick-a-default.
		switch (StartTabType)
		{
			case MissionSelectionView.TabType.STORY:	this.autoOpenInfo.chapterID = this.datamodel.GetProgressChapterID(1);	break;
			case MissionSelectionView.TabType.CHALLENGE:this.autoOpenInfo.chapterID = this.datamodel.GetProgressChapterID(2);	break;
			case MissionSelectionView.TabType.CHARACTER:
			case MissionSelectionView.TabType.EVENT:
			case MissionSelectionView.TabType.RAID:
			case MissionSelectionView.TabType.YOUBI:
				this.autoOpenInfo.chapterID = 1;
				break;
		}

		// シーン戻しの結果情報を反映
		if ( SceneManager.CurrentScene.args != null )
		{
			object checkResultObj;
			if (SceneManager.CurrentScene.args.TryGetValue("pass_result", out checkResultObj))
			{
				// Both flags come from the same argument: true means this scene was reached from a
				// battle with results to show.
				this.isShowReview = this.checkResultInfo = (bool)checkResultObj;

				// 戻りシーンじゃないならクリアする
				if (!this.checkResultInfo)
				{
					// SaveQuestList is static and survives scene changes, so outside a result
					// return it is emptied to avoid replaying old notifications.
					MissionSelectionDatamodel.SaveQuestList.Clear();
				}

				// レイドボス全滅報酬
				this.battledRaidBoss = BattleDataManager.raid_boss_id;
				BattleDataManager.raid_boss_id = 0;

				// 東方PT報酬
				this.touhaRewardList = BattleDataManager.touha_pt_reward;
				BattleDataManager.touha_pt_reward = null;

				// Removed so a later reload of this scene is not treated as a result return.
				SceneManager.CurrentScene.args.Remove("pass_result");
			}
			else
			{
				MissionSelectionDatamodel.SaveQuestList.Clear();
			}


			// 冒険再生画面など外部画面がURL指定で戻ってきた時の画面選択用パラメータがある場合それを使用する
			object autoOpenQuestID;
			if ( SceneManager.CurrentScene.args.TryGetValue("quest_id", out autoOpenQuestID) )
			{
				string data = (string)autoOpenQuestID;
				if ( !string.IsNullOrEmpty(data) )
				{
					// The argument is a numeric string, and int.Parse throws on anything else. The
					// tab follows the quest's base-data type, so a quest ID can override the tab
					// chosen above.
					this.autoOpenInfo.questID = int.Parse((string)autoOpenQuestID);
					StartTabType = MissionSelectionController.ConvQuestType2TabType(DataContext.GetQuestBaseData(autoOpenInfo.questID).type);

					// コイツが来た時はレイドボスがあるので、レイドイベントがない時は相当前予定のものなので戻す
					if(StartTabType == MissionSelectionView.TabType.RAID &&
					   this.datamodel.RaidCount <= 0)
					{
						this.autoOpenInfo.questID = 0;
						StartTabType = MissionSelectionController.BufferTabType;
					}
				}
				SceneManager.CurrentScene.args.Remove("quest_id");
			}


			object firstClear;
			if ( SceneManager.CurrentScene.args.TryGetValue("first_clear", out firstClear) )
			{
				this.resultInfo.firstClear = (bool)firstClear;

				if( this.resultInfo.firstClear )
				{
					// A first clear makes OPENED and CLOSED keep touch blocked until the result
					// chain ends.
					this.IsPlayingAnim = true;
				}
				SceneManager.CurrentScene.args.Remove("first_clear");
			}


			object dropList;
			if ( SceneManager.CurrentScene.args.TryGetValue("drop_list", out dropList) )
			{
				this.resultInfo.dropData = (MissionSelectionDataInfo.DropData)dropList;

				// Only a drop list with at least one entry triggers the blocking animation; a null
				// or empty list is stored but changes nothing else.
				if( this.resultInfo.dropData != null &&
					this.resultInfo.dropData.drop != null &&
					this.resultInfo.dropData.drop.Length > 0 )
				{
					this.IsPlayingAnim = true;
				}

				SceneManager.CurrentScene.args.Remove("drop_list");
			}


			object unlockQuestID;
			if ( SceneManager.CurrentScene.args.TryGetValue("unlock_quest_id", out unlockQuestID) )
			{
				// Quest IDs and unit-quest openings are appended to separate lists;
				// ShowUnLoadQuestNotification drains quest IDs first, then unit quests.
				MissionSelectionDataInfo.UnlockQuest unlockQuest = (MissionSelectionDataInfo.UnlockQuest)unlockQuestID;

				if(unlockQuest != null && unlockQuest.unlockIds != null && unlockQuest.unlockIds.Length > 0)
				{
					foreach(int questID in unlockQuest.unlockIds)
					{
						resultInfo.unLockQuestIDList.Add(questID);
					}
				}
				if(unlockQuest != null && unlockQuest.unlockUnitQuest != null && unlockQuest.unlockUnitQuest.Length > 0)
				{
					foreach(var unitQuestOpen in unlockQuest.unlockUnitQuest)
					{
						resultInfo.unLockUnitQuestList.Add(unitQuestOpen);
					}
				}

				SceneManager.CurrentScene.args.Remove("unlock_quest_id");
			}
		}
		else
		{
			MissionSelectionDatamodel.SaveQuestList.Clear();
		}


		// チュートリアル用封印状態の表示
		if(!this.checkResultInfo)
		{
			// On a result return the seal display is refreshed later, by ResetAllAction at the end
			// of the chain.
			Tutorial.TutorialSealedManager.ShowUnlockQuest();
		}

		// ランク制限がかかっている（デバック等で起動数値を変更された場合に限る）奴はここで抑制しとく
		if(StartTabType == MissionSelectionView.TabType.CHARACTER &&
		   UserInfo.Inst.Rank < 1)
		{
			// CHARACTER requires rank 1 or higher and CHALLENGE rank 5 or higher; below that the
			// screen opens on STORY.
			StartTabType = MissionSelectionView.TabType.STORY;
		}
		if(StartTabType == MissionSelectionView.TabType.CHALLENGE &&
		   UserInfo.Inst.Rank < 5)
		{
			StartTabType = MissionSelectionView.TabType.STORY;
		}

		// Story and challenge buttons open the progress chapter and the other list tabs open the
		// last chapter; event and youbi both read quest type 4 here. Raid goes through its own
		// loader.
		this.view.tabStory = () => { Load( MissionSelectionView.TabType.STORY, datamodel.GetProgressChapterID(1) ); };
		this.view.tabChallenge = () => { Load( MissionSelectionView.TabType.CHALLENGE, datamodel.GetProgressChapterID(2) ); };
		this.view.tabChara = () => { Load( MissionSelectionView.TabType.CHARACTER, datamodel.GetLastChapterID(3) ); };
		this.view.tabEvent = () => { Load( MissionSelectionView.TabType.EVENT, datamodel.GetLastChapterID(4) ); };
		this.view.tabRaid = () => { this.LoadRaidBossList(); };
		this.view.tabYoubi = () => { Load( MissionSelectionView.TabType.YOUBI, datamodel.GetLastChapterID(4) ); };
		this.view.btnActionUnitQuest = () =>
		{
			Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_BUTTON_UNIT_QUEST );

			SeManager.PlaySE(SECommonDef.BUTTON_OK);
			SceneManager.ReturnToScene(SceneManager.SceneList.UnitQuest);
		};

		// キャラクター未解放ならタブを禁用状態に
		if(datamodel.CharaQuestNum <= 0)
		{
			// A tab with no quests is grayed out, using the counts known before any list request
			// below.
			this.view.TabGrayOut( MissionSelectionView.TabType.CHARACTER );
		}

		// イベント未解放ならタブを禁用状態に
		if(datamodel.EventQuestNum <= 0)
		{
			this.view.TabGrayOut( MissionSelectionView.TabType.EVENT );
		}

		// 曜日イベント未解放ならタブを禁用状態に
		if(datamodel.YoubiQuestNum <= 0)
		{
			this.view.TabGrayOut( MissionSelectionView.TabType.YOUBI );
		}

		this.view.TabLight( StartTabType );
		this.view.AddTabEvent();
		// STORY is registered at once; a requested tab is registered only after its list arrives.
		this.view.SetAddedTabType( MissionSelectionView.TabType.STORY );

		// Every tab other than STORY and RAID needs its list from the server first. The request
		// type is CHALLENGE 2, CHARACTER 3, EVENT 4, YOUBI 6.
		if( StartTabType != MissionSelectionView.TabType.STORY && StartTabType != MissionSelectionView.TabType.RAID)
		{
			int quest_tab_type = 1;
			switch(StartTabType)
			{
				case MissionSelectionView.TabType.CHALLENGE: { quest_tab_type = 2; }		break;
				case MissionSelectionView.TabType.CHARACTER: { quest_tab_type = 3; }		break;
				case MissionSelectionView.TabType.EVENT: { quest_tab_type = 4; }			break;
				case MissionSelectionView.TabType.YOUBI: { quest_tab_type = 6; }			break;
				default: break;
			}

// パーティ同期のチュートリアルバトルの説明で画面が飛んだ時にクエスト取得のインジケーターが消えなくなったので追加
			SystemFunction.ShowIndicator(true, true);
			// The indicator is hidden whatever the outcome. StartQuestList runs only on success
			// with a response, so a failed request leaves the list unloaded and touch still
			// blocked from Setup.
			ConnectManager.RequestMissionSelection((bool success)=>
			{
				SystemFunction.ShowIndicator(false, true);
				GameQuestListResponse response = ConnectManager.Response<GameQuestListResponse>();
				if( success && response != null )
				{
					this.AddQuestList(response.list, response.c_list, response.ap_list, StartTabType);
					// Event and youbi responses also refresh the event data, which re-checks the
					// fever BGM timer.
					if (quest_tab_type == 4)
					{
						this.UpdateEventData(response);
					}
					else if (quest_tab_type == 6)
					{
						this.UpdateYoubiData(response);
					}

					this.view.SetAddedTabType( StartTabType );

					this.StartQuestList( StartTabType );

					// tap_x との整合性を合わせる為にplayerのStatusそのものを更新
					LocalPushManager.UpdateUserStatus( response.user );
				}
			},	null, quest_tab_type, 0);
		}
		else
		{
			this.StartQuestList( StartTabType );
		}
	}

	/// <summary>
	/// Resolves type, chapter and episode only when the quest is unlocked. Otherwise Clear also
	/// resets questID to 0, so a locked quest is never auto-opened.
	/// </summary>
	private void SetupAutoOpenQuestInfo()
	{
		if(this.datamodel.GetQuestUnLockStatus(this.autoOpenInfo.questID))
		{
			this.autoOpenInfo.type = this.datamodel.GetQuestType(this.autoOpenInfo.questID);
			this.autoOpenInfo.chapterID = this.datamodel.GetChapterID(this.autoOpenInfo.questID);
			this.autoOpenInfo.episodeID = this.datamodel.GetEpisodeID(this.autoOpenInfo.questID);
		}
		else
		{
			this.autoOpenInfo.Clear();
		}
	}

	/// <summary>
	/// Pairs each unlocked quest with its type and prefers the first whose type equals the
	/// auto-open type. Example: unlocks [(2,205),(1,110)] with auto-open type 1 select 110 and fill
	/// type, chapter, episode and quest. With no match, FindNewQuestEpisodeIdx scans types from 1
	/// and fills only unlockQuestID and unlockEpisodeID.
	/// </summary>
	private void SetupUnlockQuestInfo()
	{
		List<Tuple<int, int>> questIdList = new List<Tuple<int, int>>();
		foreach (int questId in this.resultInfo.unLockQuestIDList)
		{
			questIdList.Add(new Tuple<int, int>(this.datamodel.GetQuestType(questId), questId));
		}

		Tuple<int, int> found = Array.Find(questIdList.ToArray(), t => t.Item1 == this.autoOpenInfo.type);
		if (found != null)
		{
			this.resultInfo.unlockQuestType = this.datamodel.GetQuestType(found.Item2);
			this.resultInfo.unlockQuestChapterID = this.datamodel.GetChapterID(found.Item2);
			this.resultInfo.unlockEpisodeID = this.datamodel.GetEpisodeID(found.Item1, found.Item2);
			this.resultInfo.unlockQuestID = found.Item2;
		}
		else
		{
			this.resultInfo.unlockEpisodeID = this.FindNewQuestEpisodeIdx(1, questIdList.ToArray());
		}

		// 特定クエスト解放の場合は解除フラグを通知対象からも外す
		if (this.checkResultInfo && this.resultInfo.unlockQuestID > 0)
		{
			this.datamodel.QuestPop(this.resultInfo.unlockQuestID);
		}
	}

	/// <summary>
	/// Closing step of every result chain: forgets the auto-open target and all results, releases
	/// the animation flag and refreshes the tutorial seal display.
	/// </summary>
	private void ResetAllAction()
	{
		this.autoOpenInfo.Clear();
		this.resultInfo.Clear();
		this.IsPlayingAnim = false;

		Tutorial.TutorialSealedManager.ShowUnlockQuest();
	}

	/// <summary>
	/// Recursively tries quest types index, index+1, ... up to 19. The first match sets
	/// unlockQuestID and returns its episode ID; reaching 20, as with an empty list, returns -1
	/// without touching unlockQuestID.
	/// </summary>
	private int FindNewQuestEpisodeIdx(int index, Tuple<int, int>[] list)
	{
		if(index == 20) return -1; // 最後まで見つからなければエラー

		Tuple<int, int> found = Array.Find(list, t => t.Item1 == index);
		if (found == null)
		{
			return this.FindNewQuestEpisodeIdx( ++index, list );
		}
		else
		{
			this.resultInfo.unlockQuestID = found.Item2;
			return this.datamodel.GetEpisodeID(found.Item1, found.Item2);
		}
	}

	/// <summary>
	/// Central list loader. It resolves a -1 chapter, remembers the tab, picks the background,
	/// wires the chapter button, the loaded-items hook and the row builder, and then starts the
	/// panel at a computed index. An onLoad that returns true takes over after loading and
	/// suppresses the auto-open.
	/// </summary>
	private void Load( MissionSelectionView.TabType tabType, int chapterID, Func<bool> onLoad = null, bool checkChildReset = true )
	{		
		int loadQuestType = -1;

		// bgm対応
		this.CheckEventBGM( tabType );

		// -1 means choose a default. EVENT and YOUBI use chapter 1, while CHARACTER and CHALLENGE
		// ask the model. Anything still -1, including STORY and RAID, falls back to the last story
		// chapter and lights the STORY tab.
		if( chapterID == -1 )
		{
			if (tabType == MissionSelectionView.TabType.EVENT ||
				tabType == MissionSelectionView.TabType.YOUBI)
			{
				chapterID = 1;
			}
			else if( tabType == MissionSelectionView.TabType.CHARACTER )
			{
				loadQuestType = 3;
				chapterID = datamodel.GetLastChapterID(3);
			}
			else if( tabType == MissionSelectionView.TabType.CHALLENGE )
			{
				loadQuestType = 3;
				chapterID = datamodel.GetProgressChapterID(2);
			}

			if( chapterID == -1 )
			{
				tabType = MissionSelectionView.TabType.STORY;
				chapterID = datamodel.GetLastChapterID(1);
				this.view.TabLight( tabType );
			}
		}

		// The filtering setter means loading RAID through here would not change the remembered
		// tab.
		MissionSelectionController.BufferTabType = tabType;
		this.view.CurrentTabType = tabType;

		if (this.view.CurrentTabType == MissionSelectionView.TabType.STORY )
		{
			this.view.SetExpUpEndTime();
		}
		else
		{
			this.view.DisableExpUpEndTime();
		}

		// Written to the field, not the property, so none of the setter's side effects run while
		// the list is rebuilt.
		this.episodeState = EpisodeState.CLOSED;
		this.openedQuestList.Clear();

		if( tabType == MissionSelectionView.TabType.STORY )
		{
			// Without a latest story quest, the background comes from the last story-type entry in
			// the quest table; otherwise from the latest quest's episode.
			if(this.datamodel.latestStoryInfo.questID == -1)
			{
				SSvQuestBaseData firstProgress = Array.FindLast( DataContext.quest, t => t.type == GameDef.QUEST_TYPE_STORY );
				this.view.SetDefaultTex = string.Format( "{0}", DataContext.GetQuestStoryBaseData( firstProgress.story_id ).bg );
			}
			else
			{
				this.view.SetDefaultTex = string.Format( "{0}", this.datamodel.GetEpisodeInfo( this.datamodel.latestStoryInfo.questID ).bgID );
			}
		}
		else
		{
			// Other tabs use "default_" plus the tab's enum value capped at 4, so every tab whose
			// value is 4 or more shares one texture.
			this.view.SetDefaultTex = string.Format("default_{0}", Mathf.Min(4, (int)tabType));
		}

		this.currentChapterID = chapterID;
		if( tabType == MissionSelectionView.TabType.STORY ||
			tabType == MissionSelectionView.TabType.CHALLENGE )
		{
			this.view.chapterSelectBtn.gameObject.SetActive(true);
			this.view.ChapterSelectLabel = Localization.Get("QUEST_SELECT_CHAPTER_SELECT_BUTTON_CHAPTER");

			int questType = 1;
			if( tabType == MissionSelectionView.TabType.CHALLENGE )
			{
				questType = 2;

				loadQuestType = questType;
			}

			// questType is captured per load. Choosing a chapter hides an open description, slides
			// the episode list out and reloads the picked chapter on the same tab once it is off
			// screen.
			this.view.chapterSelectBtn.onClick = (GameObject go) =>
			{
				Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_BUTTON_CHAPTER );

				MissionChapterSelection.Open(Localization.Get("QUEST_SELECT_CHAPTER_SELECT_TITLE_CHAPTER"), 
											 this.currentChapterID, 
											 this.datamodel.GetChapterInfo(questType), 
											 (selectID) =>
				{
					if(this.pEpisodeState == EpisodeState.OPENED ||
					   this.pEpisodeState == EpisodeState.OPEN_START)
					{
						this.view.ShowDescription( false );
					}

					// 単に読み込み直すだけだと画面が悪いので一度下にフレームアウトさせる
					this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_DEFAULT, MissionSelectionView.MoveTransListType.EPISODE_LIST, ()=>
					{
						this.Load(tabType, selectID);
					});
				});
			};
		}

		// Runs when the panel has built its rows. Only the character tab keeps its side list, and
		// only the raid-term event tab adds the event header to the slide-in.
		this.view.Panel.onLoadedItem = () =>
		{
			this.scrollable = this.view.Panel.IsScroll;

			int out_LoadType = (int)MissionSelectionView.MoveTransListType.EPISODE_LIST;
			if (tabType != MissionSelectionView.TabType.CHARACTER)
			{
				this.view.CharaQuestPanel.ClearItem();
			}
			if( tabType == MissionSelectionView.TabType.CHARACTER )
			{
				this.SetCharaQuestList(chapterID, checkChildReset);
				out_LoadType |= (int)MissionSelectionView.MoveTransListType.CHARA_SELECT_LIST;
			}
			else if (tabType == MissionSelectionView.TabType.EVENT && this.datamodel.IsRaidMainTerm)
			{
				this.SetEventTopView(8);
				out_LoadType |= (int)MissionSelectionView.MoveTransListType.EVENT;
			}

			this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_TARGET, (MissionSelectionView.MoveTransListType)out_LoadType, ()=>
			{
				this.view.Panel.ReplaceLock = false;

				// A true result means the caller handles the next step, so neither the auto-open
				// nor the touch release happens here.
				if(onLoad != null && onLoad())
				{
					return;
				}

				// episodeView was captured by the ReplaceDelegate while the rows were built;
				// nextIndex below positions the panel so that row is among them.
				if(this.autoOpenInfo.questID != 0)
				{
					this.OpenEpisode( this.autoOpenInfo.episodeView.gameObject, 
									 this.autoOpenInfo.type, 
									 this.autoOpenInfo.chapterID, 
									 this.autoOpenInfo.episodeID );

					// 個別ラインナップ解放オープン
					this.SetSpecificLineup(this.autoOpenInfo.type,
											this.autoOpenInfo.chapterID,
											this.autoOpenInfo.episodeID );
				}
				else
				{
					this.TouchEvent = true;
				}
			});
		};

		// Maps the panel index to an episode. CHARACTER and YOUBI use the index directly, EVENT
		// asks the event-tab listing, and story and challenge count from the end. Example: with 5
		// episodes, index 0 is array index 4 and index 4 is array index 0.
		this.view.Panel.ReplaceDelegate = (prev, next, go) =>
		{
			MissionEpisodeView episodeView = go.GetComponent<MissionEpisodeView>();
			if(episodeView == null) return;

			int episodeID = -1;
			int quest_type = 1;

			if(tabType == MissionSelectionView.TabType.CHARACTER)
			{
				episodeID = this.datamodel.GetEpisodeIdByArrayIndex(3, chapterID, next);
				quest_type = 3;
			}
			else if (tabType == MissionSelectionView.TabType.EVENT)
			{
				episodeID = this.datamodel.GetEpisodeIdAtEventTab(next);
				quest_type = this.datamodel.GetQuestTypeAtEventTab(next);
			}
			else if (tabType == MissionSelectionView.TabType.RAID)
			{
				// レイドの時はここにこない
			}
			else if (tabType == MissionSelectionView.TabType.YOUBI)
			{
				episodeID = this.datamodel.GetEpisodeIdByArrayIndex(4, chapterID, next);
				quest_type = 4;
			}
			else
			{
				if(tabType == MissionSelectionView.TabType.CHALLENGE)
				{
					quest_type = 2;
				}

				int episodeIdx = this.datamodel.GetEpisodeNum(quest_type, chapterID) - 1 - next;
				episodeID = this.datamodel.GetEpisodeIdByArrayIndex(quest_type, chapterID, episodeIdx);
			}

			// Rows are recycled, so the click handler is rebound each time with this row's IDs.
			episodeView.isEvent.onClick = (GameObject self) =>
			{
				this.OpenEpisode(self, quest_type, chapterID, episodeID);
			};

			MissionDataInfo.MissionEpisodeData data = datamodel.GetEpisodeInfo(quest_type, chapterID, episodeID);

			episodeView.SetColor(quest_type, data.unLock);
			episodeView.SetCampaignData( data.campaign );

			if(tabType == MissionSelectionView.TabType.CHARACTER)
			{
				MissionDataInfo.MissionCharaQuestCategory categoryData = datamodel.GetCharaQuestCategory(3, chapterID, episodeID);
				episodeView.SetInfoChara(categoryData);
			}
			else
			{
				episodeView.SetInfoNormal(data.title, data.name, data.unLock);
			}
			
			episodeView.NewQuestNum = this.datamodel.GetNoPlayQuestNum(quest_type, chapterID, episodeID);

			// エピソード未クリア状態
			// タイムイベント開放から、クエストクリアする度に項目増加チェックを行う事で、次々と続けて未クリアが続くようにする
			int episodeStatus = EPISODE_STATUS_CLEAR;
			// Example: quest statuses [1, 0, 1] give SOME_UNLOCKED, and [0, -1] give
			// SOME_NOTCLEAR. Quests with other statuses leave the value unchanged.
			List<MissionDataInfo.MissionQuestData> questData = datamodel.GetQuestInfos(quest_type,chapterID,episodeID);
			if(questData != null)
			{
				for(int i =0;i<questData.Count;i++)
				{
					if(questData[i].data != null && questData[i].data.status == -1)
					{
						episodeStatus = EPISODE_STATUS_SOME_NOTCLEAR;
					}
					else if(questData[i].data == null || 
							questData[i].data.status == 0 ||
							questData[i].data.status == 2)
					{
						if(episodeStatus != EPISODE_STATUS_SOME_NOTCLEAR)
						{
							episodeStatus = EPISODE_STATUS_SOME_UNLOCKED;
						}
					}
				}
			}

			// 未クリアがあるならアンロック状況は表示しない
			if(data.unLock)
			{
				// An unlocked, fully cleared episode gets an empty four-slot icon set; every other
				// case, locked ones included, gets the model's notice icons.
				if(episodeStatus == EPISODE_STATUS_CLEAR)
				{
					episodeView.SetIconType(new int[4], null);
				}
				else
				{
					episodeView.SetIconType( this.datamodel.GetEpisodeNoticeInfo(quest_type, chapterID, episodeID),
											 this.datamodel.GetQuestBaseDataID(quest_type, chapterID, episodeID).ToArray() );
				}
			}
			else
			{
				episodeView.SetIconType( this.datamodel.GetEpisodeNoticeInfo(quest_type, chapterID, episodeID),
										 this.datamodel.GetQuestBaseDataID(quest_type, chapterID, episodeID).ToArray() );
			}

			// バトルタイプ用
			List<MissionDataInfo.MissionQuestData> quest = datamodel.GetQuestInfos(quest_type, chapterID, episodeID);
			// Battle type comes from the episode's first quest, or 0 when it has none.
			episodeView.BattleType = quest != null && quest.Count > 0 ? quest[0].baseData.battle_type : 0;

			// 表示状態をステート化させて状態保存する
			episodeView.ChangeEpisodeStatus = episodeStatus;

			// Captures the auto-open row. After a first clear that leaves the episode fully
			// cleared, its notice icons are kept instead of the empty set.
			if( ConvQuestType2TabType(this.autoOpenInfo.type) == tabType &&
				this.autoOpenInfo.chapterID == chapterID &&
				this.autoOpenInfo.episodeID == episodeID)
			{
				this.autoOpenInfo.episodeView = episodeView;

				// もしクエスト初クリアが来てるなら見た目チェック
				if((episodeStatus == EPISODE_STATUS_CLEAR)&&
					this.checkResultInfo &&
					this.resultInfo.firstClear)
				{
					this.autoOpenInfo.episodeView.SetIconType( this.datamodel.GetEpisodeNoticeInfo(quest_type, chapterID, episodeID),
																this.datamodel.GetQuestBaseDataID(quest_type, chapterID, episodeID).ToArray() );
				}
			}

			// Captures the unlock target's row for OpenNewQuestEpisode; it is only found if that
			// episode is in the list being built.
			if( ConvQuestType2TabType(this.resultInfo.unlockQuestType) == tabType &&
				this.resultInfo.unlockQuestChapterID == chapterID &&
				this.resultInfo.unlockEpisodeID == episodeID)
			{
				this.resultInfo.unlockEpisodeView = episodeView;
			}
		};

		int endIndex = 0;
		int nextIndex = 0;

		if(tabType == MissionSelectionView.TabType.EVENT)
		{
			// Event tab start index: the auto-open episode's position, or 0 when there is none or
			// it is not found (negative). The quest type at that index decides which lineup is
			// checked.
			endIndex = this.datamodel.GetEpisodeNumEventTab();
			nextIndex = this.autoOpenInfo.episodeID > 0 ? this.datamodel.GetEpisodeIndexByIdAtEventTab( this.autoOpenInfo.episodeID ) : 0;
			if(nextIndex < 0)
			{
				nextIndex = 0;
			}

			// オープン判定に使いたいので、イベントタブでの情報更新は最後に開いたエピソードの情報を反映させる
			int nextQuestTypeAtEventTab = this.datamodel.GetQuestTypeAtEventTab( nextIndex );
			if( nextQuestTypeAtEventTab > 0 )
			{
				loadQuestType = nextQuestTypeAtEventTab;
			}
		}
		else
		{
			int quest_type = 1;

			if (tabType == MissionSelectionView.TabType.CHALLENGE)
			{
				quest_type = 2;
			}
			else if(tabType == MissionSelectionView.TabType.CHARACTER)
			{
				quest_type = 3;
			}
			else if (tabType == MissionSelectionView.TabType.RAID)
			{
				quest_type = 9;
			}
			else if (tabType == MissionSelectionView.TabType.YOUBI)
			{
				quest_type = 4;
			}

			// endIndex is the episode count. The start index follows the reversed order, except
			// CHARACTER auto-open, which uses the position directly.
			endIndex = this.datamodel.GetEpisodeNum(quest_type, chapterID);
			loadQuestType = quest_type;
			if(this.autoOpenInfo.questID != 0) 
			{
				if(quest_type == 3)
				{
					nextIndex = this.datamodel.GetEpisodeIndexById(this.autoOpenInfo.type, this.autoOpenInfo.chapterID, this.autoOpenInfo.episodeID);
				}
				else
				{
					nextIndex = endIndex - 1 - this.datamodel.GetEpisodeIndexById(this.autoOpenInfo.type, this.autoOpenInfo.chapterID, this.autoOpenInfo.episodeID);
				}
			}
			else if(tabType == MissionSelectionView.TabType.STORY)
			{
				if(datamodel.StoryQuestAllClear)
				{
					nextIndex = 0;
				}
				else
				{
					// Example: 8 episodes with last story index 5 start at 2. When the chapter is
					// not the ongoing one the expression is 8-1-8, so -1 is passed.
					nextIndex = endIndex - 1 - (datamodel.IsOngoingStoryQuest(chapterID) ? datamodel.GetLastStoryEpisodeIdx() : endIndex);
				}
			}
			else if(tabType == MissionSelectionView.TabType.CHALLENGE)
			{
				if(datamodel.ChallengeQuestAllClear)
				{
					nextIndex = 0;
				}
				else
				{
					nextIndex = datamodel.GetLastClearChallengeEpisodeIndex(chapterID);
				}

				// Reversed afterwards, so an all-clear challenge chapter starts at endIndex-1,
				// unlike story, which starts at 0.
				nextIndex = endIndex - 1 - nextIndex;
			}
		}

		// Without an episode ID, SetSpecificLineup searches the whole chapter.
		this.SetSpecificLineup(loadQuestType, chapterID);

		// Cleared before loading so the rows are rebuilt through the delegates assigned above.
		this.view.Panel.ClearItem();
		this.view.Panel.StartLoad(endIndex, nextIndex);
	}

	/// <summary>
	/// Ignored while animating, and story or challenge episodes that are still locked do not open.
	/// It builds one display entry per quest, and first clear, drops and the result flag apply only
	/// to the quest matching autoOpenInfo.questID. A closed list opens directly; an open one closes
	/// first and then reopens if needed.
	/// </summary>
	private void OpenEpisode( GameObject go, int type, int chapter, int episode, bool clickSame = false, bool resetAll = false )
	{
		if(this.episodeState == EpisodeState.ANIM)
		{
			return;
		}

		MissionDataInfo.MissionEpisodeData episodeData = this.datamodel.GetEpisodeInfo(type, chapter, episode);
		if(type == 1 && episodeData.unLock == false)
		{
			// 封印
			return;
		}
		if(type == 2 && episodeData.unLock == false)
		{
			// 封印
			return;
		}

		this.selectEpisode.type = type;
		this.selectEpisode.chapterID = chapter;
		this.selectEpisode.episodeID = episode;
		this.selectEpisode.bannerID = 0;

		// クエスト情報
		List<MissionSelectionDataInfo.ShowQuestListInfo> infos = new List<MissionSelectionDataInfo.ShowQuestListInfo>();
		foreach(MissionDataInfo.MissionQuestData questData in this.datamodel.GetQuestInfos(type, chapter, episode))
		{
			// The campaign AP is -1 when absent and the campaign end is 0 when absent. The play
			// count is passed only when p_cnt is positive and play data exists; otherwise -1.
			infos.Add(
				new MissionSelectionDataInfo.ShowQuestListInfo(
					questData,
					questData.data != null && questData.data.qid == this.autoOpenInfo.questID ? resultInfo.firstClear : false,
					questData.data != null && questData.data.qid == this.autoOpenInfo.questID ? resultInfo.dropData : null,
					questData.data != null && questData.data.qid == this.autoOpenInfo.questID && checkResultInfo,
					questData.campaignAp != null ? questData.campaignAp.ap : -1,
					questData.campaignInfo != null ? questData.campaignInfo.end_ms : 0,
					this.view.startUpCampaignEndTime,
					questData.baseData.p_cnt > 0 && questData.data != null ? questData.data.r_cnt : -1
				)
			);

			// Overwritten on every pass, so the banner of the last quest in the episode wins.
			this.selectEpisode.bannerID = questData.baseData.bn;
		}

		int forcusQuest = 0;

		// The focus quest is taken from the auto-open target and reset, so later manual opens do
		// not refocus it.
		if (autoOpenInfo.questID >= 0)
		{
			forcusQuest = autoOpenInfo.questID;
			autoOpenInfo.questID = 0;
		}	
		// On the event tab no quest is focused.
		if( this.view.CurrentTabType == MissionSelectionView.TabType.EVENT)
		{
			// 潜入ボタンが来てencepisodeだけが発動したならec選択なので強制間接true
			forcusQuest = 0;
		}

		// 先に初クリアアクションだけは消化させておく
		if( this.resultInfo.firstClear )
		{
			// Cleared only after being copied into the entries above, so reopening the episode
			// does not replay the first-clear effect.
			this.resultInfo.firstClear = false;
		}

		if( this.episodeState == EpisodeState.CLOSED )
		{
			this.selectEpisode.obj = go;
			OpenEpisode( infos.ToArray(), forcusQuest, this.datamodel.GetEpisodeInfo(type, chapter, episode), resetAll );
		} 
		else if( this.episodeState == EpisodeState.OPENED )
		{
			// 選択された物が前回と違う場合は切替演出挿入。開きっぱで再度クリックは切替演出しない
			this.CloseEpisode( this.datamodel.GetEpisodeInfo(type, chapter, episode), ()=>
			{
				// Clicking the open row again just closes it; clickSame, used by the result
				// chains, forces it to reopen.
				if( this.selectEpisode.obj != go || clickSame )
				{
					this.selectEpisode.obj = go;
					OpenEpisode( infos.ToArray(), forcusQuest, this.datamodel.GetEpisodeInfo(type, chapter, episode), resetAll );
				}
			} );
		}
	}

	private void OpenEpisode( MissionSelectionDataInfo.ShowQuestListInfo[] questDatas, int forcusQuest, MissionDataInfo.MissionEpisodeData episodeData, bool resetAll = false )
	{
		// OPEN_START captures the rows to shift and their positions, then moves the state to ANIM.
		this.pEpisodeState = EpisodeState.OPEN_START;
		SeManager.PlaySE(SECommonDef.QUEST_MENU_OPEN);

		this.view.SetBgTex = episodeData.bgID;
		if (episodeData.bgID > 0)
		{
			this.view.ShowEpisodeTexBg(true);
		}

		bool isLock = true;
		// A fever end time is passed only when a fever item is held.
		long feverEndTime = this.datamodel.EventTouha.feverItem > 0 ? this.datamodel.EventTouha.feverTime : 0;
		// True when any raid boss has a positive own value.
		bool haveBoss = this.datamodel.RaidBossList.FirstIndex( (a)=>{ return a.own > 0; } ) >= 0;

		this.openedQuestList.Clear();
		foreach (MissionSelectionDataInfo.ShowQuestListInfo questData in questDatas)
		{
			this.openedQuestList.Add(questData.questData.baseData.id);
		}

		// The caller must have stored selectEpisode.obj before this call.
		this.selectEpisode.view = this.selectEpisode.obj.GetComponent<MissionEpisodeView>();
		this.selectEpisode.view.Init( questDatas, forcusQuest, this.view.openTime, this.view.QuestPanelSize, feverEndTime, datamodel.EventTouha.feverItem, this.datamodel.EventTouha.feverEnergyAdd, haveBoss );

		// 開くのに合わせて親をスライドしたのでそれに合わせて取り外す
		this.selectEpisode.view.OpenQuest( ( offset ) =>
		{			
			// Each row below the opened one moves by the opening offset from its resting y,
			// keeping them just under the growing episode.
			for( int n = 0 ; n < this.shiftEpisodeList.Length ; n++ )
			{
				this.shiftEpisodeList[n].transform.SetLocalPositionY(
					this.beforeEpisodePosList[n].y - offset.y
				);
			}
		}, () =>
		{
			// The open animation finishes before result playback is reset, so the highlighted
			// entries stay visible while it plays.
			if (resetAll)
			{
				this.ResetAllAction();
			}

			// チュートリアル条件などを回避して　1バージョンで　1回だけ表示する対応
			// ＊　ストーリー解放して　クエストを押された時
			// ＊　バージョンは制御しない
			if (!Tutorial.TutorialManager.IsTutorial && this.isShowReview)
			{
				// The review prompt is asked for only on result returns outside the tutorial.
				ReviewDialogManager reviewDialog = SingletonBase<ReviewDialogManager>.Instance;
				reviewDialog.ShowReview_OnceCurrentVersion( this.datamodel.IsShowReviewDialog );
			}

			this.pEpisodeState = EpisodeState.OPENED;
		}, () => {return isLock;});

		// その他のボタンを寄せると共に、今開いてるクエストが縦幅の最大数以上になるなら、より中央に位置するようにSpringPanelで調整をかける
		SpringPanel.Begin(this.view.Panel.gameObject, this.selectEpisode.obj.transform.localPosition * -1, this.view.panelMoveTime).onFinished = () =>
		{
			isLock = false;
		};
	}

	private void CloseEpisode( MissionDataInfo.MissionEpisodeData episodeData, Action onFinished = null )
	{
		// CLOSE_START records the currently shifted positions and moves to ANIM.
		this.pEpisodeState = EpisodeState.CLOSE_START;
		SeManager.PlaySE(SECommonDef.QUEST_MENU_CLOSE);

		this.view.SetBgTex = episodeData.bgID;
		if (episodeData.bgID > 0)
		{
			this.view.ShowEpisodeTexBg(false);
		}

		this.selectEpisode.view.CloseQuest( ( offset ) =>
		{			
			for( int n = 0 ; n < this.shiftEpisodeList.Length ; n++ )
			{
				this.shiftEpisodeList[n].transform.SetLocalPositionY(
					this.afterEpisodePosList[n].y - offset.y
				);
			}
		}, () =>
		{ 
			// CLOSED is set before the rows snap back and before onFinished runs, so a reopen
			// started from onFinished sees the closed side effects already done, and the list it
			// fills is not emptied afterwards.
			this.pEpisodeState = EpisodeState.CLOSED;

			for(int idx = 0; idx < this.shiftEpisodeList.Length; ++idx )
			{
				this.shiftEpisodeList[idx].transform.SetLocalPositionY(
					this.beforeEpisodePosList[idx].y
				);
			}

			if (onFinished != null)
				onFinished();
		} );

		// その他のボタンを寄せると共に、今開いてるクエストが縦幅の最大数以上になるなら、より中央に位置するようにSpringPanelで調整をかける
		SpringPanel.Begin(this.view.Panel.gameObject, this.beforePanelPos, this.view.panelMoveTime);
	}

	/// <summary>
	/// Row names must be integer indexes, since int.Parse throws otherwise. Example: opening row
	/// "3" among rows 0 to 6 returns rows 4, 5 and 6.
	/// </summary>
	private GameObject[] GetShiftEpisode(GameObject go)
	{
		int targetIndex = int.Parse(go.gameObject.name);
		List<GameObject> backEpisodeList = new List<GameObject>();
		BetterList<Transform> episodeList = this.view.Panel.Grid.GetChildList();

		foreach (Transform episode in episodeList)
		{
			int episodeIndex = int.Parse(episode.gameObject.name);

			if (episodeIndex > targetIndex)
			{
				backEpisodeList.Add(episode.gameObject);
			}
		}
		
		return backEpisodeList.ToArray();
	}

	private void StartQuestList(MissionSelectionView.TabType StartTabType)
	{
		/// プッシュ通知処理
		if (this.checkResultInfo && this.autoOpenInfo.questID != 0)
		{
			// Saves the push notification state when results come back with an auto-open target.
			this.datamodel.SaveQuestPush();
		}

		// The auto-open target is resolved first because SetupUnlockQuestInfo matches against its
		// type.
		this.SetupAutoOpenQuestInfo();
		this.SetupUnlockQuestInfo();

		// Flags for the panes that slide in. For a raid start the last flag is replaced, and a
		// first clear uses TARGET instead of MOVE_TARGET.
		int moveType = 1|2|4|(1<<3);
		if (StartTabType == MissionSelectionView.TabType.RAID)
		{
			if (this.datamodel.RaidCount > 0)
			{
				this.LoadRaidBossList();
				moveType = 1|2|4|(1<<6);
			}
			else
			{
				// With no raid bosses the remembered tab is put back in the local variable; no
				// list is loaded in this branch.
				StartTabType = MissionSelectionController.BufferTabType;
			}
		}
		else
		{
			this.Load( StartTabType, this.autoOpenInfo.chapterID );
		}

		if (this.resultInfo.firstClear)
		{
			this.view.MoveStart(MissionSelectionView.TransformerType.TARGET, (MissionSelectionView.MoveTransListType)moveType);
		}
		else
		{
			this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_TARGET, (MissionSelectionView.MoveTransListType)moveType);
		}
	}

	public void AddQuestList( SSvQuestList[] questListAdd, SSvCampaignList[] addCampaignList, SSvCampaignApList[] addApCampaignList, MissionSelectionView.TabType tabType )
	{
		switch( tabType )
		{
			// The response length is kept as the tab's quest count before the lists are merged
			// into the model.
			case MissionSelectionView.TabType.STORY: 		{ this.datamodel.StoryQuestNum			= questListAdd.Length; }	   	break;
			case MissionSelectionView.TabType.CHALLENGE: 	{ this.datamodel.ChallengeQuestNum		= questListAdd.Length; }    	break;
			case MissionSelectionView.TabType.CHARACTER:	{ this.datamodel.CharaQuestNum			= questListAdd.Length; }    	break;
			case MissionSelectionView.TabType.EVENT:		{ this.datamodel.EventQuestNum			= questListAdd.Length; }    	break;
			case MissionSelectionView.TabType.YOUBI:		{ this.datamodel.YoubiQuestNum			= questListAdd.Length; }    	break;
		}

		this.datamodel.AddQuestList( questListAdd, addCampaignList, addApCampaignList );
	}

	public void UpdateEventData( GameQuestListResponse response )
	{
		this.datamodel.UpdateEventData( response );

		this.CheckFeverEnd();
	}

	public void UpdateYoubiData(GameQuestListResponse response)
	{
		this.datamodel.UpdateYoubiData( response );

		this.CheckFeverEnd();
	}



	private void ShowNewQuest( int clearQuestID )
	{
		// Result chain: every unlock notice, then restoring the specific-unlock display and the
		// saved notice list, then either a raid appearance or point rewards, the icon animation
		// and opening the new episode.
		this.ShowUnLoadQuestNotification(0, () =>
		{
			{
				// 特定クエスト解放の場合は表示状態を退避させた物に差し替えておく
				if (this.resultInfo.unlockQuestID > 0 && !this.datamodel.QuestPush())
				{
					// If QuestPush reports nothing pushed, the specific unlock target is dropped
					// so OpenNewEpisodeStart will not try to open it.
					this.resultInfo.unlockQuestID = 0;
				}

				// 解除通知リストを戻す
				this.datamodel.SaveQuestPop();
			}

			SSvRaidBossInfo restoreRaidBoss = this.datamodel.RestoreRaidBoss(null);
			if (restoreRaidBoss != null)
			{
				// レイド開放
				this.RaidBossAppear(restoreRaidBoss);
			}
			else
			{
				// Touch is blocked during the reward windows and then set back to what it was
				// before, read as the inverse of backLock.
				bool isTouchEvent = !this.backLock;
				this.TouchEvent = false;
				this.CheckTouhaReward(
					()=>
					{
						this.TouchEvent = isTouchEvent;

						// チュートリアルで出てくるのを防ぐ意味合いでここからタブを操作不可に
						this.view.SetTabEnabled(false);

						// Tabs stay disabled while the icon animation plays, so a tab switch
						// cannot interrupt the chain.
						autoOpenInfo.episodeView.PlayIconAnim(
							() =>
							{
								this.view.SetTabEnabled(true);
								this.OpenNewEpisodeStart( this.autoOpenInfo.questID );
							}
						);
					},
					this.touhaRewardList,
					0);
			}

			// チュートリアル完了通知
			Tutorial.TutorialGashaMain.QuestOpenFinish = true;
		});
	}


	private void ShowNewContents()
	{
		var funcs = new System.Collections.Generic.Dictionary<int, Action>();
		// Registers one handler under key 3; when the release view request ends, the Challenge tab
		// is lit and selected.
		funcs.Add( 3, ()=>OpenContents.Manager.RequestGameContentsReleaseView(3, OnFinishedRequestContentsReleaseView) );

		OpenContents.Manager.StartNotice( null, funcs );
	}

	private void OnFinishedRequestContentsReleaseView(bool isSuccess_)
	{
		this.view.TabLight(MissionSelectionView.TabType.CHALLENGE);
		this.view.OnChangeTabChallenge();
	}

	private void RaidBossAppear( SSvRaidBossInfo appearBoss )
	{
		Action bossAppearFunc = ()=>
		{
			int BossEnemyId = appearBoss.boss_param.boss_eneid;
			int BossLevel = appearBoss.boss_param.lv;
			// Any nonzero type counts as a reraise.
			bool IsReraise = (appearBoss.type == 0 ? false : true);
			string MovType = appearBoss.mov;

			EventRaidBossAppear.CreateAdditiveScene
			(BossEnemyId,BossLevel,IsReraise,MovType,
				new EventRaidBossAppear.DelegateEndScene(()=>
				{
					// チュートリアル条件などを回避して　1バージョンで　1回だけ表示する対応
					// ＊　ストーリー解放して　クエストを押された時
					// ＊　バージョンは制御しない
					if (!Tutorial.TutorialManager.IsTutorial && this.isShowReview)
					{
						ReviewDialogManager reviewDialog = SingletonBase<ReviewDialogManager>.Instance;
						reviewDialog.ShowReview_OnceCurrentVersion( this.datamodel.IsShowReviewDialog );
					}

					this.TouchEvent = true;
				})
			);

			// On the raid tab the list is reloaded in place; elsewhere the other panes slide away,
			// RAID is lit and the result state is reset.
			if(this.view.CurrentTabType == MissionSelectionView.TabType.RAID)
			{
				this.view.RaidScrollList.ClearItem();
				this.view.RaidNotificationInfo = this.datamodel.RaidCount;
				this.view.RaidScrollList.StartLoad(this.datamodel.RaidCount, 0, true, true, NGUIScrollPanel.Alignment.HEAD);
			}
			else
			{
				this.view.MoveStart(MissionSelectionView.TransformerType.DEFAULT, (MissionSelectionView.MoveTransListType)( (1<<3)|(1<<4)|(1<<5)|(1<<6) ));
				this.view.RaidNotificationInfo = this.datamodel.RaidCount;
				this.view.TabLight(MissionSelectionView.TabType.RAID);
				this.ResetAllAction();
			}
		};

		// When a different episode was unlocked, its icon animation plays first with tabs
		// disabled, and the boss appears afterwards.
		if( this.autoOpenInfo.episodeID != this.resultInfo.unlockEpisodeID && this.resultInfo.unlockEpisodeID != -1 )
		{
			this.TouchEvent = false;
			this.view.SetTabEnabled(false);

			this.autoOpenInfo.episodeView.PlayIconAnim(
				() =>
				{
					this.view.SetTabEnabled(true);
					bossAppearFunc();
				});
		}
		else
		{
			bossAppearFunc();
		}
	}


	/**
	* ピロトアイコン切替アニメーション
	*/
	public void PlayPilotIconAnim(Action on_anim_end = null)
	{
		// Needs autoOpenInfo.episodeView, which exists only after the auto-open row was built.
		this.autoOpenInfo.episodeView.PlayPilotIconAnim(on_anim_end);
	}


	private void ShowUnLoadQuestNotification(int index, Action onFinished)
	{
		if (this.resultInfo.unLockQuestIDList.Count > 0)
		{
			// Every recursive call passes index 0, so each step takes the head of the list and
			// removes one entry.
			int questID = this.resultInfo.unLockQuestIDList[index];
			SSvQuestBaseData tmpBaseData = DataContext.GetQuestBaseData(questID);

			// チュートリアル完結複数解放の場合はストーリー通知気味にしない
			if (tmpBaseData.type != GameDef.QUEST_TYPE_STORY)
			{
				// When the head is not a story quest, the loop keeps the last story quest in the
				// list. Example: [205 challenge, 110 story, 111 story] shows 111 first.
				foreach (int id in this.resultInfo.unLockQuestIDList)
				{
					if (DataContext.GetQuestBaseData(id).type == GameDef.QUEST_TYPE_STORY)
					{
						questID = id;
						tmpBaseData = DataContext.GetQuestBaseData(questID);
					}
				}
			}

			this.resultInfo.unLockQuestIDList.Remove(questID);


			// Quests of a type outside every branch below are removed without a notice.
			if( tmpBaseData.type == GameDef.QUEST_TYPE_CHALLENGE )
			{
				UnlockNotice.ShowQuestUnlock(Localization.Get("NOTICE_UNLOCK_QUEST_TITLE"),
											Localization.Get("NOTICE_UNLOCK_QUEST_MESSAGE"),
											new int[]{ questID }, ()=>
				{
					ShowUnLoadQuestNotification(0, onFinished);
				});
			}
			else if (tmpBaseData.type == GameDef.QUEST_TYPE_STORY)
			{
				// チャレンジがあったら一緒に表示
				int challengeQuestID = 0;
				foreach (int id in this.resultInfo.unLockQuestIDList)
				{
					if (DataContext.GetQuestBaseData(id).type == GameDef.QUEST_TYPE_CHALLENGE)
					{
						challengeQuestID = id;
						// The loop breaks right after the removal, so enumeration never continues
						// over the modified list. Only the first challenge is paired with the
						// story notice; a challengeQuestID of 0 means none was found.
						this.resultInfo.unLockQuestIDList.Remove(challengeQuestID);
						break;
					}
				}

				UnlockNotice.ShowQuestUnlock(Localization.Get("NOTICE_UNLOCK_QUEST_TITLE"),
											 Localization.Get("NOTICE_UNLOCK_QUEST_MESSAGE"),
											 new int[]{ questID, challengeQuestID }, ()=>
				{
					ShowUnLoadQuestNotification(0, onFinished);
				});
			}
			else if (tmpBaseData.type == GameDef.QUEST_TYPE_TOUHA ||
					 tmpBaseData.type == GameDef.QUEST_TYPE_TOUHA_BONUS ||
					 tmpBaseData.type == GameDef.QUEST_TYPE_RAID ||
					 tmpBaseData.type == GameDef.QUEST_TYPE_RAID_BONUS ||
					 tmpBaseData.type == GameDef.QUEST_TYPE_KOURIN ||
					 tmpBaseData.type == GameDef.QUEST_TYPE_KOURIN_BONUS)
			{
				UnlockNotice.ShowQuestUnlock(Localization.Get("NOTICE_UNLOCK_QUEST_TITLE"),
											 Localization.Get("NOTICE_UNLOCK_QUEST_MESSAGE"),
											 new int[]{ questID }, ()=>
				{
					ShowUnLoadQuestNotification(0, onFinished);
				});
			}
			else
			{
				ShowUnLoadQuestNotification(0, onFinished);
			}
		}
		else if (this.resultInfo.unLockUnitQuestList != null && this.resultInfo.unLockUnitQuestList.Count > 0)
		{
			// Unit quests are shown only after every quest ID has been consumed; each one shows
			// the unit notice, then its ability notice, then recurses.
			SSvQuestUnitOpen openUnitQuest = this.resultInfo.unLockUnitQuestList[index];
			this.resultInfo.unLockUnitQuestList.Remove(openUnitQuest);
			if (openUnitQuest != null)
			{
				UnlockNotice.ShowUnitQuestUnlock(Localization.Get("NOTICE_UNLOCK_UNIT_QUEST_TITLE"),
											Localization.Get("NOTICE_UNLOCK_UNIT_QUEST_MESSAGE"),
											openUnitQuest.uid, openUnitQuest.did, 
											()=>
											{
												UnlockAbilityNotification(openUnitQuest.uid,
																		  openUnitQuest.did,
																		  ()=>
																		  {
																		  	ShowUnLoadQuestNotification(0, onFinished);
																		  });
											});
			}
			else
			{
				ShowUnLoadQuestNotification(0, onFinished);
			}
		}
		else if (onFinished != null)
		{
			// The chain ends here once both lists are empty.
			onFinished();
		}
	}

	private void UnlockAbilityNotification(int unitId, int dramaId, Action onFinished)
	{
		// The ability window opens only when the unit quest for this drama exists and has a
		// nonzero skill_id; otherwise the chain continues at once.
		SSvQuestUnitBaseData baseData = GetUnitQuestDramaSkill(unitId, dramaId);

		if (baseData != null)
		{
			OpenRewardWindow( baseData, onFinished );
		}
		else if(onFinished != null)
		{
			onFinished();
		}
	}

	private void OpenRewardWindow( SSvQuestUnitBaseData baseData, Action onFinished )
	{
		// スキル使用所
		if(baseData != null && baseData.skill_id != 0)
		{
			SkillNotice.ShowGetAbility(Localization.Get("NOTICE_ABILITY_TITLE"),
										baseData.unit_id,
										baseData.skill_id,
										0,
										onFinished);
		}
		else if(onFinished != null)
		{
			onFinished();
		}
	}
	// 開放したユニットクエストからスキルリストを戻すところ
	private SSvQuestUnitBaseData GetUnitQuestDramaSkill(int unitId, int dramaId)
	{
		// Returns null when the unit has no unit-quest data or none of its entries has the drama
		// ID.
		SSvQuestUnitBaseData[] unitQuestData = DataContext.GetUnitQuestBasedata(unitId);
		if (unitQuestData == null)
		{
			return null;
		}
		// 目的のドラマデータを探す
		return Array.Find(unitQuestData, a => a.drama_id == dramaId );
	}

	private void OpenNewEpisodeStart( int clearQuestID )
	{
		// Opens the unlock target only when it is fully resolved: quest above 0, episode 0 or more
		// and chapter above 0. The fallback of SetupUnlockQuestInfo leaves the chapter at -1, so
		// it does not pass this check.
		if( this.resultInfo.unlockQuestID > 0 && this.resultInfo.unlockEpisodeID >= 0 && this.resultInfo.unlockQuestChapterID > 0 )
		{
			// For unlock types 5 and 8 on another episode, or the same type in another chapter,
			// the list slides out and the target's tab and chapter are loaded with an onLoad that
			// opens it and returns true. Otherwise its row is already loaded and is opened
			// directly.
			if( ( this.resultInfo.unlockQuestType == 5
				|| this.resultInfo.unlockQuestType == 8 )
				&& this.autoOpenInfo.episodeID != this.resultInfo.unlockEpisodeID )
			{
				// 解放されたクエストのタブに遷移して、遷移完了したら解放したクエストを開く
				this.view.MoveStart( MissionSelectionView.TransformerType.MOVE_DEFAULT, MissionSelectionView.MoveTransListType.EPISODE_LIST, ()=>
				{
					this.Load( MissionSelectionController.ConvQuestType2TabType(this.resultInfo.unlockQuestType), 
							   this.resultInfo.unlockQuestChapterID,
							   () => 
							   {
							   		this.OpenNewQuestEpisode();
									return true;
							   });
				});
			}
			else if( this.autoOpenInfo.type == this.resultInfo.unlockQuestType &&
					 this.autoOpenInfo.chapterID != this.resultInfo.unlockQuestChapterID)
			{
				// 解放されたクエストの章に遷移して、遷移完了したら解放したクエストを開く
				this.view.MoveStart( MissionSelectionView.TransformerType.MOVE_DEFAULT, MissionSelectionView.MoveTransListType.EPISODE_LIST, ()=>
				{
					this.Load( MissionSelectionController.ConvQuestType2TabType(this.resultInfo.unlockQuestType), 
							   this.resultInfo.unlockQuestChapterID,
							   () => 
							   {
							   		this.OpenNewQuestEpisode();
									return true;
							   });
				});
			}
			else
			{
				OpenNewQuestEpisode();
			}
		}
		else if( this.view.CurrentTabType == MissionSelectionView.TabType.CHARACTER )
		{
			// A character episode with no quests left is closed and the list reloaded. The chapter
			// is kept if the model still has it, or the last one is used, and checkChildReset
			// false forces the side list to rebuild.
			if(datamodel.GetQuestNum( autoOpenInfo.type, autoOpenInfo.chapterID, autoOpenInfo.episodeID ) == 0)
			{
				this.CloseEpisode( this.datamodel.GetEpisodeInfo(clearQuestID), ()=>
				{
					this.ResetAllAction();
					this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_DEFAULT, (MissionSelectionView.MoveTransListType)( (1<<3)|(1<<4) ), ()  =>
					{
						// 参照してる物が無くなる可能性がある
						int nextChapterId = this.datamodel.HasChapter(3, this.currentChapterID)
											? this.currentChapterID
											: datamodel.GetLastChapterID(3);
						// ロード　
						this.Load( this.view.CurrentTabType, nextChapterId, null, false);
					});
				} );
				return;
			}
			else
			{
				// Otherwise the same episode is reopened (clickSame) so it shows the new state,
				// and resetAll ends the chain after the open.
				OpenEpisode( this.autoOpenInfo.episodeView.gameObject, autoOpenInfo.type, autoOpenInfo.chapterID, autoOpenInfo.episodeID, true, true );

				// 個別ラインナップ解放オープン
				this.SetSpecificLineup(this.autoOpenInfo.type,
										this.autoOpenInfo.chapterID,
										this.autoOpenInfo.episodeID );
			}
		}
		else if( this.view.CurrentTabType == MissionSelectionView.TabType.EVENT)
		{
			// On the event tab with no saved quests, the episode is closed and chapter 1 reloaded;
			// otherwise touch is released and the results reset.
			if(datamodel.SaveQuestNum == 0)
			{
				this.CloseEpisode( this.datamodel.GetEpisodeInfo(clearQuestID), ()=>
				{
					this.ResetAllAction();
					this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_DEFAULT, MissionSelectionView.MoveTransListType.EPISODE_LIST, ()=>
					{
						// ロード　
						this.Load( this.view.CurrentTabType, 1);
					});
				} );
				return;
			}
			else
			{
				this.TouchEvent = true;
				this.ResetAllAction();
			}
		}
		else
		{
			this.TouchEvent = true;
			this.ResetAllAction();
		}
	}

	private void OpenNewQuestEpisode()
	{
		// Uses the row captured by the ReplaceDelegate; it is null if the target episode was not
		// among the loaded rows.
		MissionEpisodeView episodeView = this.resultInfo.unlockEpisodeView;
		int autoOpenQuestType = this.resultInfo.unlockQuestType;
		int autoOpenChapter = this.resultInfo.unlockQuestChapterID;
		int autoOpenEpisode = this.resultInfo.unlockEpisodeID;

		episodeView.NewQuestNum = this.datamodel.GetNoPlayQuestNum( autoOpenQuestType, autoOpenChapter, autoOpenEpisode );
		// In the same chapter the row was built while still locked, so its colour and text are
		// redrawn as unlocked.
		if( this.autoOpenInfo.type == autoOpenQuestType && 
			this.autoOpenInfo.chapterID == autoOpenChapter &&
			this.autoOpenInfo.episodeID != autoOpenEpisode)
		{
			episodeView.SetColor( autoOpenQuestType, true );
			MissionDataInfo.MissionEpisodeData data = datamodel.GetEpisodeInfo(autoOpenQuestType, autoOpenChapter, autoOpenEpisode);
			episodeView.SetInfoNormal(data.title, data.name, true);
		}

		// clickSame forces a reopen even for the current row, and resetAll clears the results once
		// the open animation ends.
		this.OpenEpisode( episodeView.gameObject, autoOpenQuestType, autoOpenChapter, autoOpenEpisode, true, true );
		this.SetSpecificLineup(autoOpenQuestType,
								autoOpenChapter,
								autoOpenEpisode );		
	}

	/// 報酬チェックしてやってく機能
	private void CheckTouhaReward(Action endFunc, SSvTouhaRewardList[] rewardList, int showIndex = 0)
	{
		// Shows the rewards one window at a time, with each close advancing the index. Example:
		// two rewards open index 0, then 1, then endFunc. A null list goes straight to endFunc.
		if (rewardList != null && showIndex < rewardList.Length)
		{
			// The message's "[num]" placeholder is replaced with the reward's point value.
			GetRewardWin.OpenWin(rewardList[showIndex].prize_type,
								 rewardList[showIndex].prize_id,
								 rewardList[showIndex].prize_num,
								 Localization.Get("EVENT_TOUHA_POINT_REWARD_MESSAGE").Replace("[num]", rewardList[showIndex].pt.ToString()),
								 Localization.Get("REWARD_ADD_PRESENTBOX"),
								 Localization.Get("EVENT_TOUHA_POINT_REWARD_BUTTON"),
								 ()=>
								 {
								 	this.CheckTouhaReward(endFunc, rewardList, showIndex + 1);
								 });
		}
		else
		{
			endFunc();
		}
	}

	/// キャラクター表示
	private void SetCharaQuestList(int chapter, bool checkChildReset = true)
	{
		// A non-empty side list is kept when checkChildReset is true, so reloading the same tab
		// keeps its position; passing false rebuilds it.
		if (checkChildReset && this.view.CharaQuestPanel.Grid.GetChildList().size > 0)
		{
			return;
		}

		List<MissionDataInfo.MissionChapterInfo> charaInfos = this.datamodel.GetChapterInfo(3);
		MissionDataInfo.MissionChapterInfo chara = charaInfos.Find((a) => { return a.ID == chapter; });

		this.view.CharaQuestName = chara.Name;
		this.view.CharaQuestPanel.ReplaceDelegate = (prev, next, go) =>
		{
			MissionSelectCharaContainer parts = go.GetComponent<MissionSelectCharaContainer>();

			parts.Setup(charaInfos[next].Name,
						charaInfos[next].ID,
						this.datamodel.GetUnreadCharaQuestNum(3, charaInfos[next].ID),
						next,
				(index, title_id)=>
				{
					this.view.CharaQuestName = charaInfos[index].Name;

					// 既読処理
					SystemFunction.ShowIndicator(true, true);
					// Sends the read request for the picked title and slides the list out at the
					// same time; the chapter reload does not wait for the response.
					ConnectManager.RequestMissionSelection((bool success)=>
					{
						SystemFunction.ShowIndicator(false, true);
						GameQuestListResponse response = ConnectManager.Response<GameQuestListResponse>();
						if ( response != null )
						{
							// tap_x との整合性を合わせる為にplayerのStatusそのものを更新
							LocalPushManager.UpdateUserStatus( response.user );
						}
					}, null, 5, title_id);

					view.MoveStart(MissionSelectionView.TransformerType.MOVE_DEFAULT, MissionSelectionView.MoveTransListType.EPISODE_LIST, ()=>
					{
						this.Load(MissionSelectionView.TabType.CHARACTER, charaInfos[index].ID);
					});
				});
		};

		// One side row per character chapter, starting from the first.
		this.view.CharaQuestPanel.ClearItem();
		this.view.CharaQuestPanel.StartLoad(charaInfos.Count, 0);
	}


	private void SetEventTopView(int forceSettingType = -1)
	{
		EventDetailMain.TYPE eventType = EventDetailMain.TYPE.INVALID;
		SSvBannerBaseData bannerAction = null;
		// start and end stay at the current time unless a branch below supplies event times.
		DateTime start = DateTime.Now;
		DateTime end = start;

		// A forceSettingType of 0 or more replaces the selected episode's type.
		int checkType = this.selectEpisode.type;
		if (forceSettingType >= 0)
		{
			checkType = forceSettingType;
		}

		if (checkType == 4)
		{
			MissionDataInfo.EventData info = this.datamodel.EventDayOfWeek;

			// The selected episode's banner is used, falling back to the weekly event's banner.
			bannerAction = DataContext.GetBannerDataFromID( this.selectEpisode.bannerID );
			if( bannerAction == null )
			{
				bannerAction = info.banner;
			}

			string imageName = string.Empty;
			int actionType = 0;
			if (bannerAction != null)
			{
				imageName = bannerAction.image;
				actionType = bannerAction.action_type;
			}

			this.view.EventView.DrawWeeklyEvent( imageName, actionType != 0, info.startTime, info.endTime );
			this.view.EventView.SetFeverTime( EventTopView.FEVER_TYPE.INVALID, 0, 0 );
		}
		else if (checkType == 6 ||
				 checkType == 7 ||
				 checkType == 14 ||
				 checkType == 5)
		{
			// Types 5, 6, 7 and 14 share the touha data; 7 draws DrawProEpilog and the others
			// DrawTouha with the fever display.
			eventType = EventDetailMain.TYPE.TOUHA;
			bannerAction = this.datamodel.EventTouha.banner;
			start = this.datamodel.EventTouha.startTime;
			end = this.datamodel.EventTouha.endTime;

			string imageName = string.Empty;
			int actionType = 0;
			if (bannerAction != null)
			{
				imageName = bannerAction.image;
				actionType = bannerAction.action_type;
			}

			if (checkType == 7)
			{
				this.view.EventView.DrawProEpilog(EventTopView.EVENT_TYPE.TOUHA, imageName, actionType != 0, start, end, this.datamodel.EventTouha.chip, this.datamodel.EventTouha.enableChipTrader);
				this.view.EventView.SetFeverTime( EventTopView.FEVER_TYPE.INVALID, 0, 0 );
			}
			else if (checkType == 6 ||
					 checkType == 14 ||
					 checkType == 5)
			{
				this.view.EventView.DrawTouha(imageName,
											  actionType != 0,
											  start,
											  end,
											  this.datamodel.EventTouha.rank,
											  this.datamodel.EventTouha.pt,
											  this.datamodel.EventTouha.nextpt,
											  this.datamodel.EventTouha.rewardType,
											  this.datamodel.EventTouha.rewardid,
											  this.datamodel.EventTouha.badge,
											  this.datamodel.EventTouha.chip,
											  this.datamodel.EventTouha.enableChipTrader);

				EventTopView.FEVER_TYPE fever_type = EventTopView.FEVER_TYPE.INVALID;
				// feverType 1 maps to NORMAL and 2 to GREAT; anything else hides the fever
				// display.
				if( datamodel.EventTouha.feverType == 1 ) {
					fever_type = EventTopView.FEVER_TYPE.NORMAL;
				}
				else if( datamodel.EventTouha.feverType == 2 ) {
					fever_type = EventTopView.FEVER_TYPE.GREAT;
				}
				this.view.EventView.SetFeverTime( fever_type, datamodel.EventTouha.feverTime, datamodel.ServerTm );
			}		
		}
		else if (checkType == 10 ||
				 checkType == 11 ||
				 checkType == 8 ||
				 checkType == 15 ||
				 checkType == 9)
		{
			// Types 8, 9, 10, 11 and 15 share the raid data; 11 draws DrawProEpilog and the others
			// DrawRaid.
			eventType = EventDetailMain.TYPE.RAID;
			start = this.datamodel.EventRaid.startTime;
			end = this.datamodel.EventRaid.endTime;
			bannerAction = this.datamodel.EventRaid.banner;

			string imageName = string.Empty;
			int actionType = 0;
			if (bannerAction != null)
			{
				imageName = bannerAction.image;
				actionType = bannerAction.action_type;
			}

			if (checkType == 11)
			{
				this.view.EventView.DrawProEpilog(EventTopView.EVENT_TYPE.RAID, imageName, actionType != 0, start, end, this.datamodel.EventRaid.chip, this.datamodel.EventRaid.enableChipTrader);
			}
			else if (checkType == 8 ||
					 checkType == 15 ||
					 checkType == 9 ||
					 checkType == 10)
			{
				this.view.EventView.DrawRaid(imageName, actionType != 0,
											  start,
											  end,
											  this.datamodel.EventRaid.rank,
											  this.datamodel.EventRaid.pt,
											  this.datamodel.EventRaid.nextpt,
											  this.datamodel.EventRaid.rewardType,
											  this.datamodel.EventRaid.rewardid,
											  this.datamodel.EventRaid.badge,
											  this.datamodel.EventRaid.chip,
											  this.datamodel.EventRaid.enableChipTrader);
			}

			this.view.EventView.SetFeverTime( EventTopView.FEVER_TYPE.INVALID, 0, 0 );
		}
		else if (checkType == 12 || 
				 checkType == 16 )
		{
			// Types 12 and 16 take image and times from the selected episode's banner; only 16
			// enables the trader and chip count. A type outside every group draws nothing here,
			// but the description and actions below are still reset.
			bannerAction = DataContext.GetBannerDataFromID( this.selectEpisode.bannerID );
			string imageName = string.Empty;
			int actionType = 0;
			if (bannerAction != null)
			{
				imageName = bannerAction.image;
				actionType = bannerAction.action_type;
				start = TimeUtil.GetDateTime(bannerAction.start, true);
				end = TimeUtil.GetDateTime(bannerAction.end, true);
			}

			int chipCount = 0;
			EventTopView.EVENT_TYPE eventTopType = EventTopView.EVENT_TYPE.INVALID;

			bool isTrader = (checkType != 12);
			bool enableChip = false;

			if (checkType == 16)
			{
				chipCount = this.datamodel.EventKourin.chip;
				enableChip = this.datamodel.EventKourin.enableChipTrader;
				eventTopType = EventTopView.EVENT_TYPE.KOURIN;
			}

			this.view.EventView.DrawKourin( imageName,
											actionType != 0,
											start,
											end, 
											isTrader,
											chipCount,
											enableChip,
											eventTopType );

			this.view.EventView.SetFeverTime( EventTopView.FEVER_TYPE.INVALID, 0, 0 );
		}


		this.view.DecriptionTxt = null;
		// Detail and banner actions store EVENT and the first opened quest in the scene arguments,
		// so returning reopens this tab and episode. Trader buttons leave without storing
		// arguments.
		this.view.EventView.OnViewAction = (act) =>
		{
			if(act == EventTopView.ACTION.BTN_DETAIL)
			{
				// For the touha and raid play types, detail opens EventDetail with the event type
				// chosen above; for 7 and 11 it runs the banner action instead.
				if(checkType == 5 ||
					checkType == 14 ||
					checkType == 8 ||
					checkType == 15 ||
					checkType == 9 ||
					checkType == 6 ||
					checkType == 10)
				{
					Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_EVENT_DETAIL );

					SceneManager.CurrentScene.args = new System.Collections.Generic.Dictionary<string, object>();
					SceneManager.CurrentScene.args["tab_type"] = MissionSelectionView.TabType.EVENT;
					if( this.openedQuestList.Count > 0 ) {
						SceneManager.CurrentScene.args["quest_id"] = this.openedQuestList[0].ToString();
					}
					SceneManager.ReturnToScene(SceneManager.SceneList.EventDetail, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
											   new KeyValuePair<string, object>("event_type", eventType) );
				}
				else if (checkType == 7 ||
						checkType == 11)
				{
					SceneManager.CurrentScene.args = new System.Collections.Generic.Dictionary<string, object>();
					SceneManager.CurrentScene.args["tab_type"] = MissionSelectionView.TabType.EVENT;
					if( this.openedQuestList.Count > 0 ) {
						SceneManager.CurrentScene.args["quest_id"] = this.openedQuestList[0].ToString();
					}
					BannerAction.DoBannreAction(bannerAction);
				}
			}
			else if (act == EventTopView.ACTION.BTN_BANNER)
			{
				SceneManager.CurrentScene.args = new System.Collections.Generic.Dictionary<string, object>();
				SceneManager.CurrentScene.args["tab_type"] = MissionSelectionView.TabType.EVENT;
				if( this.openedQuestList.Count > 0 ) {
					SceneManager.CurrentScene.args["quest_id"] = this.openedQuestList[0].ToString();
				}
				BannerAction.DoBannreAction(bannerAction);
			} 
			else if (act == EventTopView.ACTION.BTN_TRADER_KOURIN)
			{
				Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_CHIP_TRADER_KOURIN );

				SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
												new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.KourinChip) );
			}
			else if (act == EventTopView.ACTION.BTN_TRADER_TOUHA)
			{
				Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_CHIP_TRADER_TOUHA );

				SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
												new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.TouhaChip) );
			}
			else if (act == EventTopView.ACTION.BTN_TRADER_RAID)
			{
				Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_CHIP_TRADER_RAID );

				SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
												new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.RaidChip) );
			}
		};
		// Refreshes the lineup button for checkType, which may be the forced 8 rather than the
		// episode's real type.
		this.SetSpecificLineup(checkType,
								this.selectEpisode.chapterID,
								this.selectEpisode.episodeID );
	}



	private void LoadRaidBossList()
	{
		// The current tab is set to RAID, but BufferTabType is left alone, since its setter would
		// ignore RAID.
		this.view.CurrentTabType = MissionSelectionView.TabType.RAID;

		this.CheckEventBGM( this.view.CurrentTabType );

		this.view.CharaQuestPanel.ClearItem();
		// Expired bosses are pruned before counting.
		this.datamodel.RemoveExpireRaidBoss();

		this.view.RaidNotificationInfo = this.datamodel.RaidCount;

		// With no bosses the raid panes slide out and the remembered tab is lit again.
		if (this.datamodel.RaidCount == 0)
		{
			this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_DEFAULT, (MissionSelectionView.MoveTransListType)( (1<<5)|(1<<6) ), ()=>
			{
				this.view.TabLight(MissionSelectionController.BufferTabType);
			});
			return;
		}
		else
		{
			// Mathf.Min(4, 5) is 4, so the raid tab uses "default_4".
			this.view.SetDefaultTex = string.Format("default_{0}", Mathf.Min(4, 5));
			this.view.IsEventTop = true;
			this.view.chapterSelectBtn.gameObject.SetActive(false);
			this.view.RaidScrollList.ClearItem();
			this.view.RaidScrollList.StartLoad(this.datamodel.RaidCount, 0);

			this.view.RaidScrollList.ReplaceDelegate = (prev, next, go) =>
			{
				EventRaidBossListItem eventRaidBossListItem = go.GetComponent<EventRaidBossListItem>();
	
				eventRaidBossListItem.onClick = () =>
				{
					// そういえばラインナップ見れて機能をクラッシュさせていた事があった関係で追加対応
					MissionSortieCheck.Inst.SetCheckCardLimit().CheckStart(() =>
					{
		 			  	// next is captured per row. A smashed boss opens its defeat reward;
		 			  	// otherwise the sortie dialog opens, after the sortie check has passed.
		 			  	if (datamodel.RaidBossList[next].smashed > 0)
			 			{
							Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_SELECT_DEFEATED_RAID );
			 			  	this.GetRaidBossDefeatReward(datamodel.RaidBossList[next]);
			 			}
			 			else
			 			{
							Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_SELECT_QUEST );
			 				this.SortieRaidBoss(datamodel.RaidBossList[next]);
			 			}
		 			});
				};

				SSvRaidBossInfo target = this.datamodel.RaidBossList[next];
				EventRaidBossListItem.BG_PATTERN bgType = EventRaidBossListItem.BG_PATTERN.BOSS;
				if (target.smashed > 0)
				{
					bgType = EventRaidBossListItem.BG_PATTERN.CLEARD;
				}
				eventRaidBossListItem.Draw(bgType, target);
			};

			this.TouchEvent = true;

			// Stops at the first unsmashed boss whose lineup button shows. If none qualifies the
			// button is not updated here.
			foreach (SSvRaidBossInfo raidbossInfo in this.datamodel.RaidBossList)
			{
				if (raidbossInfo.smashed == 0)
				{
					if (this.SetSpecificLineupRaidBoss(raidbossInfo) == true)
					{
						break;
					}
				}
			}
		}

		this.view.DecriptionTxt = null;
		// Assumes the raid event banner is present; the header is drawn with the current raid
		// stats.
		this.view.EventView.DrawRaid(this.datamodel.EventRaid.banner.image, this.datamodel.EventRaid.banner.action_type != 0,
									 this.datamodel.EventRaid.startTime,
									 this.datamodel.EventRaid.endTime,
									 this.datamodel.EventRaid.rank,
									 this.datamodel.EventRaid.pt,
									 this.datamodel.EventRaid.nextpt,
									 this.datamodel.EventRaid.rewardType,
									 this.datamodel.EventRaid.rewardid,
									 this.datamodel.EventRaid.badge,
									 this.datamodel.EventRaid.chip,
									 this.datamodel.EventRaid.enableChipTrader);
		this.view.EventView.SetFeverTime( EventTopView.FEVER_TYPE.INVALID, 0, 0 );
		this.view.EventView.OnViewAction = (act) =>
		{
			if(act == EventTopView.ACTION.BTN_DETAIL)
			{
				Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_EVENT_DETAIL );

				SceneManager.CurrentScene.args = new System.Collections.Generic.Dictionary<string, object>();
				SceneManager.CurrentScene.args["tab_type"] = MissionSelectionView.TabType.RAID;
				if( this.openedQuestList.Count > 0 ) 
				{
					SceneManager.CurrentScene.args["quest_id"] = this.openedQuestList[0].ToString();
				}
				SceneManager.ReturnToScene(SceneManager.SceneList.EventDetail, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
												new KeyValuePair<string, object>("event_type", EventDetailMain.TYPE.RAID) );
			}
			else if (act == EventTopView.ACTION.BTN_BANNER)
			{
				Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_EVENT_BANNER );

				SceneManager.CurrentScene.args = new System.Collections.Generic.Dictionary<string, object>();
				SceneManager.CurrentScene.args["tab_type"] = MissionSelectionView.TabType.RAID;
				if( this.openedQuestList.Count > 0 ) 
				{
					SceneManager.CurrentScene.args["quest_id"] = this.openedQuestList[0].ToString();
				}
				BannerAction.DoBannreAction(this.datamodel.EventRaid.banner);
			}
			else if (act == EventTopView.ACTION.BTN_TRADER_KOURIN)
			{
				Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_CHIP_TRADER_KOURIN );

				SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
												new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.KourinChip) );
			}
			else if (act == EventTopView.ACTION.BTN_TRADER_TOUHA)
			{
				Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_CHIP_TRADER_TOUHA );

				SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
												new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.TouhaChip) );
			}
			else if (act == EventTopView.ACTION.BTN_TRADER_RAID)
			{
				Heaven.ToolLog.SetLogAction( LogActionDef.QUEST_CHIP_TRADER_RAID );

				SceneManager.ReturnToScene(SceneManager.SceneList.ChipTrader, SceneManager.Type.Object, true, 0.3f, true, true, false, true,
												new KeyValuePair<string, object>("trader_type", CommonTrader.TraderType.RaidChip) );
			}
		};

		///////////
		// ダメージレイド報酬表示
		if (battledRaidBoss > 0)
		{
			// The battled boss ID is consumed even when no matching smashed boss is found.
			int checkIndex = this.datamodel.RaidBossList.FirstIndex((a) => {
				return a.boss_id == this.battledRaidBoss && a.smashed > 0;
			});
			this.battledRaidBoss = 0;

			if (checkIndex >= 0)
			{
				SSvRaidBossInfo bossInfo = this.datamodel.RaidBossList[checkIndex];

				//　与ダメージ0でレイド突入はありえないので　0ガード念のため
				if( bossInfo.attacker.FirstIndex( (a)=>{ return a.uid == PlayerContext.userID && a.damage > 0; } ) >= 0 )
				{
					// The reward is shown only if the player has an attacker entry with positive
					// damage; otherwise touch is released.
					this.TouchEvent = false;
					this.IsPlayingAnim = true;
					this.GetRaidBossDefeatReward( bossInfo );
				}
				else
				{
					this.TouchEvent = true;
				}
			}
		}
		//////////

		// 通常表示モード
		this.view.MoveStart( MissionSelectionView.TransformerType.MOVE_TARGET, (MissionSelectionView.MoveTransListType)( (1<<5)|(1<<6) ));
	}

	private void GetRaidBossDefeatReward( SSvRaidBossInfo raidBoss )
	{
		this.TouchEvent = false;

		// The defeat reward scene is additive. Its end callback reports whether a reward was
		// taken, the updated raid info, and a newly appeared boss or null.
		EventRaidDefeatRewardMain.CreateAdditiveScene
		(raidBoss,this.datamodel.EventRaid.rank,
			new EventRaidDefeatRewardMain.DelegateEndScene(
				(getReward, raidInfo, newRaidInfo)=>
				{
					// Only the discoverer who is still on event BGM changes it: BGM is cleared
					// when no new raid appeared, otherwise it follows the new boss's ID.
					if( raidBoss.discoverer == PlayerContext.userID && 
						BgmManager.IsEventBGM(BGMType.NONE) )
					{
						// もしイベントBGMに復帰するならuniqDataを次に出現したレイドのIDをセット
						// もしイベント復帰しないなら（クリア or それ以外）EventBGMクリア
						if(newRaidInfo == null)
						{
							this.ClearEventBGM();
						}
						else
						{
							EventBGM.uniqData = newRaidInfo.boss_id;
						}
					}

					this.ShowUnLoadQuestNotification(0,()=>
					{
						// 今出させればいいのは東方
						// 囮個別の時のラグを防ぐ為に判定とれたら再度参照する
						SSvRaidBossInfo restoreRaidBoss = this.datamodel.RestoreRaidBoss(newRaidInfo);

						// restoreRaidBoss is fetched after the notices so it reflects the newly
						// appeared boss as well.
						if (getReward)
						{
							//　報酬受け取り全消去
							this.ResetAllAction();

							// 取った報酬を次へ
							this.datamodel.GotRewardData(raidBoss.boss_id);

							// レイドランク等の再セットアップ　(リクエストはもう走っているはずなのでそこから受け取る
							this.datamodel.EventRaid.rank = raidInfo.raid_rank;
							this.datamodel.EventRaid.pt = raidInfo.raid_defeate_cnt;
							this.datamodel.EventRaid.nextpt = raidInfo.raid_defeate_next;
							// The times are scaled by 1000 in long arithmetic, so large values
							// cannot overflow int.
							this.datamodel.EventRaid.startTime = TimeUtil.GetDateTime(raidInfo.raid_st * 1000L, true);
							this.datamodel.EventRaid.endTime = TimeUtil.GetDateTime(raidInfo.raid_en * 1000L, true);
							this.datamodel.EventRaid.rewardType = raidInfo.raid_reward_type;
							this.datamodel.EventRaid.rewardid = raidInfo.raid_reward_id;
							this.datamodel.EventRaid.badge = raidInfo.raid_g_cnt;

							this.view.EventView.DrawRaid(this.datamodel.EventRaid.banner.image, this.datamodel.EventRaid.banner.action_type != 0,
														this.datamodel.EventRaid.startTime,
														this.datamodel.EventRaid.endTime,
														this.datamodel.EventRaid.rank,
														this.datamodel.EventRaid.pt,
														this.datamodel.EventRaid.nextpt,
														this.datamodel.EventRaid.rewardType,
														this.datamodel.EventRaid.rewardid,
														this.datamodel.EventRaid.badge,
														this.datamodel.EventRaid.chip,
														this.datamodel.EventRaid.enableChipTrader);

							// With no bosses left the raid panes slide out. The list is reloaded
							// only when no boss appearance follows, because RaidBossAppear reloads
							// it itself.
							this.view.RaidNotificationInfo = this.datamodel.RaidCount;
							if(this.datamodel.RaidCount == 0)
							{
								this.view.MoveStart(MissionSelectionView.TransformerType.MOVE_DEFAULT, (MissionSelectionView.MoveTransListType)( (1<<5)|(1<<6) ), 
									()=>{this.view.TabLight(MissionSelectionController.BufferTabType);});
							}
							else if(restoreRaidBoss == null)
							{
								this.view.RaidScrollList.ClearItem();
								this.view.RaidScrollList.StartLoad(this.datamodel.RaidCount, 0, true, true, NGUIScrollPanel.Alignment.HEAD);

								this.TouchEvent = true;
							}
						}
						else
						{
							this.TouchEvent = true;
						}

						// The animation flag is released before RaidBossAppear, which ends by
						// enabling touch from its own scene callback.
						this.IsPlayingAnim = false;
						if (restoreRaidBoss != null)
						{
							this.TouchEvent = false;
							// レイド開放
							this.RaidBossAppear(restoreRaidBoss);
						}
					});
				})
		);
	}

	/// レイド編成ダイアログ
	private void SortieRaidBoss( SSvRaidBossInfo raidBoss)
	{
		// Opens the sortie dialog locked; touch and the dialog unlock only after its open
		// animation, and each close destroys the dialog object.
		this.TouchEvent = false;

		UIManager.BeginGroup("mission_selection");
		EventRaidSortieConfirmDialog dialog = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_friend_window.prefab")).GetComponent<EventRaidSortieConfirmDialog>();
		dialog.Open(SECommonDef.NONE, true);
		dialog.Locked = true;
		UIManager.EndGroup();

		dialog.OpenedDelegate = (wb) =>
		{
			this.TouchEvent = true;
			dialog.Locked = false;
		};
		dialog.ClosedDelegate = (wb) =>
		{
			UIManager.RemoveUIObject(dialog.gameObject);
		};

		bool IsFirstAttack = false;

		// Finds the player's attacker entry; damage -1 on it, for a boss the player does not own,
		// is what makes the first-attack bonus eligible.
		SSvAttacker checkAttacker = raidBoss.attacker.FirstOrDefault( (a) => { return a.uid == PlayerContext.userID; } );
		if ( raidBoss.own == 0 )
		{
			if( checkAttacker != null && checkAttacker.damage == -1 )
			{
				if( this.datamodel.HelpFirstBonus() )
				{
					IsFirstAttack = true;
				}
			}
		}

		// The three decide actions map to attack-info indexes 0, 1 and 2. Each replaces
		// ClosedDelegate so the BP check runs only after the dialog has been removed.
		Action decideButtonFunc = () =>
		{
			dialog.Close(SECommonDef.NONE, true);
			this.TouchEvent = false;
			dialog.ClosedDelegate = (wb) =>
			{
				UIManager.RemoveUIObject(dialog.gameObject);

				this.ChangeSceneRaidAttack_Check(this.datamodel.GetRaidAttackBp(0), 0, raidBoss);
			};
		};

		Action decideButtonFunc2 = () =>
		{
			dialog.Close(SECommonDef.NONE, true);
			this.TouchEvent = false;
			dialog.ClosedDelegate = (wb) =>
			{
				UIManager.RemoveUIObject(dialog.gameObject);

				this.ChangeSceneRaidAttack_Check(this.datamodel.GetRaidAttackBp(1), 1, raidBoss);
			};
		};

		Action decideButtonFunc3 = () =>
		{
			dialog.Close(SECommonDef.NONE, true);
			this.TouchEvent = false;
			dialog.ClosedDelegate = (wb) =>
			{
				UIManager.RemoveUIObject(dialog.gameObject);

				this.ChangeSceneRaidAttack_Check(this.datamodel.GetRaidAttackBp(2), 2, raidBoss);
			};
		};

		// ファーストアタックを挿入すべきか
		if ( IsFirstAttack == true )
		{
			// The first-bonus pattern offers all three attacks; HP and attack figures come from
			// the index-2 attack info.
			SSvRaidAttackInfo infoNormalC_Card = this.datamodel.GetRaidAttackInfo(1);
			SSvRaidAttackInfo infoNormalQC_Card = this.datamodel.GetRaidAttackInfo(2);
			SSvRaidAttackInfo infoFirstAttack = this.datamodel.GetRaidAttackInfo(0);
			int cost1C = infoNormalC_Card.bp;
			int cost4C = infoNormalQC_Card.bp;
			int costFirst = infoFirstAttack.bp;
			int times1C = infoNormalC_Card.time;
			int times4C = infoNormalQC_Card.time;
			int timesFirst = infoFirstAttack.time;
			float bossHp = infoNormalQC_Card.hp;
			float playerAtk = infoNormalQC_Card.atk;

			dialog.SetPatternFirstBonus2(costFirst, timesFirst, cost1C, times1C, cost4C, times4C, playerAtk, bossHp, decideButtonFunc, decideButtonFunc2, decideButtonFunc3);
		}
		// ノーマル2種
		else
		{
			// The normal pattern offers only attacks 1 and 2.
			SSvRaidAttackInfo infoNormalC_Card = this.datamodel.GetRaidAttackInfo(1);
			SSvRaidAttackInfo infoNormalQC_Card = this.datamodel.GetRaidAttackInfo(2);
			int cost1C = infoNormalC_Card.bp;
			int cost4C = infoNormalQC_Card.bp;
			int times1C = infoNormalC_Card.time;
			int times4C = infoNormalQC_Card.time;
			float bossHp = infoNormalQC_Card.hp;
			float playerAtk = infoNormalQC_Card.atk;

			dialog.SetPatternNormal(cost1C, times1C, cost4C, times4C, playerAtk, bossHp, decideButtonFunc2, decideButtonFunc3);
		}

		// 参加者
		dialog.SetBossInfo(raidBoss);

		// Participants exclude zero user IDs and entries with damage -1.
		SSvAttacker[] participantList = raidBoss.attacker.Where( (a)=>{ return a.uid > 0 && a.damage >= 0; } );
		dialog.SetParticipantList(participantList);
	}

	private void ChangeSceneRaidAttack_Check(int useBp, int info_type, SSvRaidBossInfo raidBoss)
	{
		this.TouchEvent = false;

		// An expired boss stops the attack with a message and releases touch when dismissed.
		if (raidBoss.validtime < TimeManager.CurrentTime)
		{
			CommonDialog.ShowOKDialog(Localization.Get("EVENT_EXPIRE_TIME_TITLE"), 
									Localization.Get("EVENT_EXPIRE_TIME_MESSAGE"), 
									Localization.Get("EVENT_EXPIRE_TIME_BTN"), 
									null, 
									() =>
			{
				this.TouchEvent = true;
			});
			return;
		}

		int crrentBp = UserInfo.Inst.CurrentBp;
		if (crrentBp < useBp)
		{
			// 回復ポットかiAP使える状況か
			int bpRecover = UserInfo.Inst.PotPower;
			int bpRecoverMini = UserInfo.Inst.BpRecover1;

			// With BP short, an item dialog opens when any recovery item is held; otherwise a shop
			// prompt opens, whose shop path stores RAID as the return tab.
			if (bpRecover + bpRecoverMini > 0)
			{
				UIManager.BeginGroup("mission_selection");
				EventRaidUseBpRecoverDialog dialog = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_item_window.prefab")).GetComponent<EventRaidUseBpRecoverDialog>();
				UIManager.EndGroup();

				dialog.Open(SECommonDef.NONE, true);
				dialog.Locked = true;

				dialog.OpenedDelegate = (wb) =>
				{
					this.TouchEvent = true;
					dialog.Locked = false;
				};
				dialog.ClosedDelegate = (wb) =>
				{
					UIManager.RemoveUIObject(dialog.gameObject);
				};

				dialog.SetItemCount(bpRecoverMini, bpRecover);

				dialog.onClickItem = (itemdef) =>
				{
					dialog.Close(SECommonDef.NONE, true);
					
					int nowItemCount = 0;
					// Item def 2 maps to the PotPower count and 400 to the BpRecover1 count; any
					// other def passes 0.
					if (itemdef == 2)
					{
						nowItemCount = bpRecover;
					}
					else if (itemdef == 400)
					{
						nowItemCount = bpRecoverMini;
					}

					this.TouchEvent = false;
					dialog.ClosedDelegate = (wb) =>
					{
						UIManager.RemoveUIObject(dialog.gameObject);

						// まとめて回復確認画面用
						this.ConfirmUseItem(itemdef, nowItemCount, useBp, info_type, raidBoss);
					};
				};
			}
			else
			{
				string dialogTitle = Localization.Get("EVENT_RAID_LACK_BP_TITLE");
				string dialogMessage = Localization.Get("EVENT_RAID_LACK_BP_SUBTITLE");
				string dialogBuyButtonKey = Localization.Get("EVENT_RAID_LACK_BP_BUY_ITEM");
				string dialogCancelButtonKey = Localization.Get("EVENT_RAID_LACK_BP_BUY_ITEM_BTN_NO");
				
				CommonDialog.ShowYesNoSub(dialogTitle, dialogMessage,
										dialogBuyButtonKey, ButtonColor.Red,
										dialogCancelButtonKey, null,
										ButtonColor.Blue, Localization.Get("EVENT_RAID_LACK_BP_BUY_ITEM_BTN_GOTO_SHOP"),
										() =>
				{
					SceneManager.CurrentScene.args = new Dictionary<string, object>();
					SceneManager.CurrentScene.args["tab_type"] = (object)MissionSelectionView.TabType.RAID;

					CommonDialog.ClosePeekDialog(true);
					SceneManager.ReturnToScene(SceneManager.SceneList.Goods);
				},
										() =>
				{
					this.TouchEvent = true;
				}
										);
			}
		}
		else
		{
			this.ChangeSceneTeamSelect(useBp, info_type, raidBoss);
		}
	}

	private void ConfirmUseItem(int itemdef, int itemcount, int useBp, int info_type, SSvRaidBossInfo raidBoss)
	{
		this.TouchEvent = true;
		// The first callback re-runs the BP check without using an item. The second uses the item,
		// rechecks BP on success and releases touch on failure, so this loop repeats until BP
		// suffices or the player stops.
		ChooseItemUseItemWin.OpenUseItemWin(itemdef, itemcount, ()=>
		{
			this.TouchEvent = true;
			CommonDialog.ClosePeekDialog(false);
			this.ChangeSceneRaidAttack_Check(useBp, info_type, raidBoss);
		},()=>
		{
			CommonDialog.ClosePeekDialog(false);
			this.TouchEvent = false;
			this.BpRecovery(itemdef, (success)=>
			{
				if (success)
				{
					this.ChangeSceneRaidAttack_Check(useBp, info_type, raidBoss);
				}
				else
				{
					this.TouchEvent = true;
				}
			});
		});
	}

	private void BpRecovery(int itemDef, Action<bool> dlgt)
	{
		UserInfo.Inst.RecoverBp(1, itemDef, dlgt);
	}

	private void ChangeSceneTeamSelect(int useBp, int info_type, SSvRaidBossInfo raidBoss)
	{
		//　編成画面に飛ぶので、その際に自分が発見者かどうかを渡しておく
		int checkIndex = 0;
		// checkIndex becomes -1 only when the player owns the boss and has an attacker entry with
		// damage -1; otherwise it stays 0.
		if (raidBoss.own > 0)
		{
			int myId_index = raidBoss.attacker.FirstIndex((a) => { return a.uid == PlayerContext.userID && a.damage == -1; });
			if (myId_index >= 0)
			{
				checkIndex = -1;
			}
		}

		// Stores RAID as the return tab, then passes the battle parameters positionally, with
		// quest type 9, the BP cost, the boss ID and the attack index.
		SceneManager.CurrentScene.args = new Dictionary<string, object>();
		SceneManager.CurrentScene.args["tab_type"] = (object)MissionSelectionView.TabType.RAID;
		SceneMessenger.ClearMsgMissionBattle();
		SceneMessenger.SaveMsgMissionBattle(raidBoss.quest_id,
											checkIndex,
											9,
											false,
											string.Empty,
											string.Empty,
											-1,
											-1,
											false,
											true,
											useBp,
											raidBoss.boss_id,
											-1,
											0,
											info_type,
											raidBoss.own);

		SceneManager.ReturnToScene(SceneManager.SceneList.TeamConfirmation, SceneManager.Type.Object, false);

		// レイドBGM変更処理
		if (EventBGM.uniqData > 0)
		{
			// レイドBOSS挑戦する場合、自分が違うボスを見てる状態なので、クリア変数を使って切り分け
			if (raidBoss.discoverer != PlayerContext.userID)
			{
				this.ClearEventBGM();
			}
		}
	}

	// ビジュアルを切り替えるタイミング
	private void CheckEventBGM( MissionSelectionView.TabType tabType)
	{
		// Raid BGM is cleared when leaving the raid tab, or on the raid tab when its remembered
		// boss is no longer listed. Touha BGM is cleared whenever the tab is not EVENT.
		bool isClearBGM = false;
		if (EventBGM.eventType == EventBGM.EventType.RAID)
		{
			if (tabType != MissionSelectionView.TabType.RAID)
			{
				isClearBGM = true;
			}
			else
			{
				// イベントをまたぎ　レイドBGMは記憶しているところにレイドボスはもうない　クリアならプールに残ってる。
				if (this.datamodel.RaidBossList.FirstOrDefault( (a)=>{ return( a.boss_id == EventBGM.uniqData ); } ) == null)
				{
					isClearBGM = true;
				}
			}
		}
		// レイドしか持たないので、タブ判定のみでOUT
		else if (EventBGM.eventType == EventBGM.EventType.TOUHA && tabType != MissionSelectionView.TabType.EVENT)
		{
			isClearBGM = true;
		}

		if (isClearBGM)
		{
			this.ClearEventBGM();
		}
	}

	/// 例外なくBGM解放したい時
	private void ClearEventBGM()
	{
		// Clears event BGM and restarts the scene's normal BGM.
		EventBGM.ClearEventBGM();
		BgmManager.StartOnSceneChange(SceneManager.CurrentScene.name);
	}

	/// フィーバー終了を受けてBGMでもどす
	private void CheckFeverEnd()
	{
		// イベントBGMに入ってないなら終了時にBGM戻す判定もいらない
		if (!BgmManager.IsEventBGM(BGMType.NONE))
		{
			return;
		}

		// Runs only while event BGM is playing, a touha fever end time is set and the BGM is
		// touha. The watcher is restarted by name so its argument can be passed.
		if (this.datamodel.EventTouha.feverTime > 0 &&
			EventBGM.eventType == EventBGM.EventType.TOUHA)
		{
			this.StopCoroutine("Coroutine_CheckFeverEnd");
			this.StartCoroutine("Coroutine_CheckFeverEnd", this.datamodel.EventTouha.feverTime);
		}
	}

	private IEnumerator Coroutine_CheckFeverEnd( long endFeverTime )
	{
		// Polls once per frame until the fever end time.
		while (TimeManager.CurrentTime < endFeverTime)
		{
			yield return null;
		}

		// The BGM may have changed while waiting, so it is cleared only if it is still touha.
		if (EventBGM.eventType == EventBGM.EventType.TOUHA)
		{
			// EventBGMクリア
			this.ClearEventBGM();
		}
	}

	/** 個別パーティ解禁ボタン */
	private void SetSpecificLineup(int quest_type,
									 int chapterID,
									 int episodeID = -1)
	{
		// With an episode, its first quest decides the lineup button; with none, or an empty
		// episode, the chapter's candidates are searched in order and the first enabled one wins.
		// Example: candidates [301 off, 302 on] show the button for 302.
		bool show = false;
		int  quest_id = -1;

		// エピソードIDから検索
		if (episodeID >= 0)
		{
			List<int> list = this.datamodel.GetQuestBaseDataID(quest_type, chapterID, episodeID);
			quest_id = (list.Count > 0) ? list[0] : -1;
		}

		// 該当クエストが在る場合
		if (quest_id >= 0)
		{
			show = this.datamodel.EnableSpecificLineup(quest_id);
		}
		else
		{
			// クエスト一覧から該当するものを検索
			List<MissionDataInfo.MissionQuestData> quest = this.datamodel.FindSpecificLineupData(quest_type, chapterID);
			if (quest != null)
			{
				foreach (MissionDataInfo.MissionQuestData q in quest)
				{
					// そのエピの1話目から調べて見つかればそこで終了
					if (this.datamodel.EnableSpecificLineup(q.baseData.id) == true)
					{
						quest_id = q.baseData.id;
						show = true;
						break;
					}
				}
			}
		}

		// クエストが見つからないか、個別パーティを配布してない場合は非表示
		this.SetSpecificLineupCallback(show, quest_id);
	}

	/** 個別パーティ解禁ボタン（レイドボス） */
	private bool SetSpecificLineupRaidBoss(SSvRaidBossInfo raidboss_info)
	{
		// Shows the button when the boss has sp equal to 1 and returns whether it did; it never
		// hides the button.
		bool show = false;

		// 個別パーティを配布してない場合は表示しない
		if ( raidboss_info != null && raidboss_info.sp == 1 )
		{
			show = true;
			this.SetSpecificLineupCallback(show, raidboss_info.quest_id);
		}
		
		return show;
	}

	/** 個別パーティ解禁ボタン（呼び出し側） */
	private void SetSpecificLineupCallback(bool show, int quest_id)
	{
		// 非表示の場合はコールバックを指定しなくてもいい
		Action<int> func = null;
		// A hidden button gets no callback; a shown one opens SpecificLineupWindow for the quest
		// ID.
		if (show == true)
		{
			func = this.SetSpecificLineupCallbackAction;
		}
		this.view.ShowSpecificLineupButton(show, quest_id, func);
	}

	/** 個別パーティ解禁ボタンタップ */
	private void SetSpecificLineupCallbackAction(int quest_id)
	{
		SpecificLineupWindow.Open(quest_id, null);
	}
}
