/*
 * Drives the quest-selection screen. It fills the header labels, bars and badges, switches between
 * quest tabs, and slides groups of UI objects between default and target positions. Each tab
 * handler except raid fetches its quest list from the server once through ConnectManager and
 * passes it to MissionSelectionController. It then calls ResetUI, which slides the lists back,
 * clears the scroll panels and finally invokes the matching tab callback such as tabStory.
 * MoveStart starts the movements and stores a polling function in proc; Update runs it every frame
 * until nothing moves, then releases the touch blocker and fires the completion callback. Init and
 * AddTabEvent wire up the buttons and tabs, and raidCount, set through RaidNotificationInfo,
 * decides where the raid tab is placed.
 */
#define RECORD_ACTION_LOG

using System;
using System.Collections;
using System.Collections.Generic;
using Tutorial;
using UnityEngine;

public class MissionSelectionView: SingletonBase<MissionSelectionView>
{
	/// <summary>
	/// Sets how MoveStart treats each selected object. DEFAULT and TARGET call the set-position
	/// methods without animating, while MOVE_TARGET and MOVE_DEFAULT start an animated transform.
	/// </summary>
	public enum TransformerType
	{
		DEFAULT,
		TARGET,
		MOVE_TARGET,
		MOVE_DEFAULT,
	}

	/// <summary>
	/// Bit flags whose bit index is the index into groupTransformer.m_objs that MoveStart acts on.
	/// For example, EPISODE_LIST = 8 is bit 3, so it selects m_objs[3]; DEFAULT = 1+2+4+8 = 15
	/// selects indices 0 to 3, and ALL = 128-1 = 127 selects indices 0 to 6.
	/// </summary>
	public enum MoveTransListType
	{
		USER_PROFILE		= 1 << 0,
		TAB					= 1 << 1,
		EPISODE_DESCRIPTION	= 1 << 2,
		EPISODE_LIST		= 1 << 3,
		CHARA_SELECT_LIST	= 1 << 4,
		EVENT               = 1 << 5,
		RAID                = 1 << 6,
		DEFAULT				= USER_PROFILE | TAB | EPISODE_DESCRIPTION | EPISODE_LIST,
		ALL					= (1 << 7) - 1,
	}

	/// <summary>
	/// INVALID and NONE match no toggle, so TabLight turns every tab off for them.
	/// </summary>
	public enum TabType
	{
		INVALID,
		STORY,
		CHALLENGE,
		CHARACTER,
		EVENT,
		RAID,
		YOUBI,
		NONE,
	}

	// クエストリストのパネルの表示工程数
	public const int MaxQuestPanelSize = 390;

	public bool debugShowTouchVisible;
	public GameObject debugTouchVisibleObj;

	// エリア選択用のコールバック関数(つながりよくないかも)
	public Action tabStory;
	public Action tabChallenge;
	public Action tabChara;
	public Action tabEvent;
	public Action tabYoubi;
	public Action tabRaid;

	// マイページへのボタンのコールバックを設定
	public Action backAction;

	// クエスト選択ボタン押下時のアクション
	public Action btnActionUnitQuest;

	// 特定編成でのイベントクエスト攻略ボタン押下時のアクション
	public Action<int> btnActionSpecificLineup;

	// ヘッダボタンのデリゲート
	public UIEventListener myPageBtn;
	public UIEventListener statusBtn;
	public UIEventListener chapterSelectBtn;
	public UIEventListener backBtn;

	// 触れないようにするオブジェクト
	[SerializeField]
	private Transform touchActive;

	// 動かすオブジェクト
	[SerializeField]
	private ObjectGroupTransformer groupTransformer;

	// タブ
	[Serializable]
	struct TabList
	{
		public UIToggle storyTab;
		public UIToggle challengeTab;
		public UIToggle charaTab;
		public UIToggle eventTab;
		public UIToggle raidTab;
		public UIToggle youbiTab;
	}
	[SerializeField]
	private TabList tab;

	// ユーザプロフィール
	[Serializable]
	struct UserProfile
	{
		public UILabel rank;		// ランク
		public UILabel remainingExp;// あとＮpで次のランク
		public UILabel stamina;		// スタミナ
		public UILabel recoveryTime;// 次の回復時間
		public UIProgressBar staminaBar;
		public UIProgressBar expBar;
	}
	[SerializeField]
	private UserProfile profile;

	// エピソードの説明欄
	[Serializable]
	struct EpisodeDescription
	{
		public UILabel txt;
		public BoxCollider collider;
		public UISprite bg;
		public UIScrollBar scrollBar;
	}
	[SerializeField]
	private EpisodeDescription decription;

	// キャラクエストの確認ボタンリスト
	[Serializable]
	struct CharaQuestListInfo
	{
		public UILabel charaQuestName;
		public NGUIScrollPanel panel;
	}
	[SerializeField]
	private CharaQuestListInfo charaQuestList;

	// 通知(ストーリー)
	[SerializeField]
	private NotificationContext.BadgeInfo storyNotificationInfo;

	[SerializeField]
	private NotificationContext.BadgeInfo challengeNotificationInfo;

	[SerializeField]
	private NotificationContext.BadgeInfo charaNotificationInfo;

	[SerializeField]
	private NotificationContext.BadgeInfo eventNotificationInfo;

	[SerializeField]
	private NotificationContext.BadgeInfo youbiNotificationInfo;

	[SerializeField]
	private NotificationContext.BadgeInfo raidNotificationInfo;


	// ストーリー、キャラクエストの選択中のチャプターのラベル
	[SerializeField]
	private UILabel chapterSelectLabel;

	// ストーリー、キャラクエストのテクスチャの設定
	[SerializeField]
	private UITexture defaultBgTex;

	[SerializeField]
	private UITexture episodeBgTex;

	// クエストパネル、拘束してないので、
	// 普通の制約つけたスクロールパネルにしてる
	[SerializeField]
	private NGUIScrollPanel panel;

	// クエストパネル、拘束してないので、
	// 普通の制約つけたスクロールパネルにしてる
	[SerializeField]
	private NGUIScrollPanel raidScrollList;

	public readonly Color TabGrayOutColor = new Color( 0.5f, 0.5f, 0.5f, 1 );
	public float questFadeSpeed = 2;
	public float TexBgFadeInSpeed = 2;
	public float TexBgFadeOutSpeed = 2;
	public float openTime = 10;
	public float panelMoveTime = 10;

	//! イベントタブ
	[SerializeField]
	private EventTopView eventTopView;

	//! 経験値2倍フィーバー
	[SerializeField]
	private UILabel   txtExpUp;
	[SerializeField]
	private UILabel   txtExpUpTime;
	[SerializeField]
	private LimitTimeCounter counterExpUp;

	//! クエスト
	[SerializeField]
	private UIEventListener btnUnitQuest;
	public long startUpCampaignEndTime;

	/// <summary>
	/// Last value given to RaidNotificationInfo. RefreshShowRaidTab brings the raid tab into place
	/// only when this is above zero.
	/// </summary>
	private int raidCount;
	private static UIEventListener.VoidDelegate efc;

	/// <summary>
	/// Starts at STORY, so the story handler does nothing until another tab has been made current.
	/// The tab handlers compare against this field but never change it themselves.
	/// </summary>
	private TabType currentTabType = TabType.STORY;
	/// <summary>
	/// Tabs whose quest list has already been requested. A handler sends the request only when Add
	/// returns true, and removes the tab again when the request fails, so the next visit retries.
	/// </summary>
	private HashSet<TabType> addedTabType = new HashSet<TabType>();
	/// <summary>
	/// Holds the function that Update runs every frame; MoveStart stores its wait-for-movement
	/// check here.
	/// </summary>
	protected Procedure proc = new Procedure();

	/// <summary>
	/// Shows the EXP-up campaign counter and labels only while startUpCampaignEndTime is still in
	/// the future by TimeManager.CurrentTime; otherwise it just hides the counter object.
	/// </summary>
	public void SetExpUpEndTime()
	{
		bool show = this.startUpCampaignEndTime > TimeManager.CurrentTime;
		this.counterExpUp.gameObject.SetActive(show);
		if (show)
		{
			this.txtExpUp.text = Localization.Get("QUEST_SELECTION_TXT_EXP_UP_DETAIL");
			string _startTime = TimeUtil.Date2String(TimeUtil.ServerTime2DateTime(this.startUpCampaignEndTime), TimeUtil.DATE_TYPE.DATETIME);
			// Fills the [time] and [rank] placeholders of the localized text; the rank is the
			// fixed value 25.
			this.txtExpUpTime.text = Localization.Get("QUEST_SELECTION_TXT_EXP_UP_TIME").Replace("[time]", _startTime)
				.Replace("[rank]", 25.ToString());
			// The counter receives the end time multiplied by 1000, and its expiry callback hides
			// the counter object.
			this.counterExpUp.SetTimeByDeadend(this.startUpCampaignEndTime * 1000L, () => 
			{
				//期間内のデータを受け取った後に期間が切れた時は文言等が残ったままになってしまうので、
				//オブジェクト自体を非表示にする
				this.counterExpUp.gameObject.SetActive(false);
		 	});
		}
	}

	/// <summary>
	/// Stops the counter without restarting it, hides it and empties both labels. Every tab handler
	/// except story calls it when switching tabs.
	/// </summary>
	public void DisableExpUpEndTime()
	{
		this.counterExpUp.ResetTimeCounter(false);
		this.counterExpUp.gameObject.SetActive(false);
		this.txtExpUp.text = string.Empty;
		this.txtExpUpTime.text = string.Empty;
	}
	public Transform TouchEvent
	{
		get
		{
			return this.touchActive;
		}
	}

	public TabType CurrentTabType
	{
		get
		{
			return this.currentTabType;
		}
		set
		{
			this.currentTabType = value;
		}
	}

	/// <summary>
	/// True while any object in the group transformer is still moving; MoveStart's wait polls this
	/// each frame.
	/// </summary>
	public bool TransIsMoving
	{
		get
		{
			return this.groupTransformer.IsAnyObjMoving_cb();
		}
	}

	public string Rank
	{
		set
		{
			this.profile.rank.text = value;
		}
	}

	public string Stamina
	{
		set
		{
			this.profile.stamina.text = value;
		}
	}

	public string RemainingExp
	{
		set
		{
			this.profile.remainingExp.text = value;
		}
	}

	public string RecoveryTime
	{
		get
		{
			return this.profile.recoveryTime.text;
		}
		set
		{
			this.profile.recoveryTime.text = value;
		}
	}

	public float ExpBar
	{
		set
		{
			this.profile.expBar.value = value;
		}
	}

	public float StaminaBar
	{
		get
		{
			return this.profile.staminaBar.value;
		}
		set
		{
			this.profile.staminaBar.value = value;
		}
	}

	/// <summary>
	/// Besides setting the text, an empty or null value disables the description collider, and the
	/// scroll bar is always reset to 0.
	/// </summary>
	public string DecriptionTxt
	{
		set
		{
			this.decription.txt.text = value;
			this.decription.collider.enabled = !string.IsNullOrEmpty(value);
			this.decription.scrollBar.value = 0.0f;
		}
	}

	/// <summary>
	/// A value of 0 clears the episode background. Any other value is loaded by TextureLoader as an
	/// ID under the QUEST_BG path.
	/// </summary>
	public int SetBgTex
	{
		set
		{
			if( value == 0 )
			{
				this.episodeBgTex.mainTexture = null;
			}
			else
			{
				TextureLoader.SetID( episodeBgTex, TextureUtil.Path.QUEST_BG, value );
			}
		}
	}

	public string SetDefaultTex
	{
		set
		{
			TextureLoader.SetBasename( defaultBgTex, TextureUtil.Path.QUEST_BG, value );
		}
	}

	public string ChapterSelectLabel
	{
		set
		{
			this.chapterSelectLabel.text = value;
		}
	}

	/// <summary>
	/// Grows with the UI root height above 640; for example, a manualHeight of 720 gives 390 + 80 =
	/// 470, and 600 gives 350.
	/// </summary>
	public int QuestPanelSize
	{
		get
		{
			return MaxQuestPanelSize + (int)( NGUIRootCustom.Inst.UIRoot.manualHeight - 640 );
		}
	}

	public int StoryNotificationInfo
	{
		set
		{
			NotificationContext.SetBadgeNum( storyNotificationInfo, value );
		}
	}

	public int ChallengeNotificationInfo
	{
		set
		{
			NotificationContext.SetBadgeNum( challengeNotificationInfo, value );
		}
	}

	public int CharaNotificationInfo
	{
		set
		{
			NotificationContext.SetBadgeNum( charaNotificationInfo, value );
		}
	}

	public int EventNotificationInfo
	{
		set
		{
			NotificationContext.SetBadgeNum( eventNotificationInfo, value );
		}
	}

	public int YoubiNotificationInfo
	{
		set
		{
			NotificationContext.SetBadgeNum( youbiNotificationInfo, value );
		}
	}

	/// <summary>
	/// Keeps the count for RefreshShowRaidTab as well as setting the badge. Setting it does not
	/// move the raid tab by itself.
	/// </summary>
	public int RaidNotificationInfo
	{
		set
		{
			this.raidCount = value;
			NotificationContext.SetBadgeNum( raidNotificationInfo, this.raidCount );
		}
	}

	public NGUIScrollPanel Panel
	{
		get
		{
			return this.panel;
		}
	}

	public NGUIScrollPanel RaidScrollList
	{
		get
		{
			return this.raidScrollList;
		}
	}

	public NGUIScrollPanel CharaQuestPanel
	{
		get
		{
			return this.charaQuestList.panel;
		}
	}

	public string CharaQuestName
	{
		set
		{
			this.charaQuestList.charaQuestName.text = value;
		}
	}

	public EventTopView EventView
	{
		get { return this.eventTopView; }
	}

	public bool IsEventTop { get; set; }

	/// <summary>
	/// Runs once on singleton creation, before Init and AddTabEvent wire any handlers.
	/// </summary>
	protected override void OnSingletonAwake()
	{
		// Records every group object's current position as its default. The wait stored in proc
		// then finishes on the first Update where nothing is moving.
		MoveStart( TransformerType.DEFAULT, MoveTransListType.ALL );
		// 検証用なので非表示にしておく
		this.storyNotificationInfo.obj.SetActive( false );
		this.challengeNotificationInfo.obj.SetActive( false );
		this.charaNotificationInfo.obj.SetActive( false );
		this.eventNotificationInfo.obj.SetActive( false );
		this.raidNotificationInfo.obj.SetActive( false );
		// Passing true moves the raid tab to its parked position regardless of raidCount.
		RefreshShowRaidTab( true );

		this.chapterSelectBtn.gameObject.SetActive( false );

		if(this.debugTouchVisibleObj != null)
		{
			this.debugTouchVisibleObj.SetActive(this.debugShowTouchVisible);
		}
	}

	/// <summary>
	/// Turns the Main panel's event mask back on and drops any pending movement wait, so no
	/// onFinished callback runs after destruction.
	/// </summary>
	protected override void OnSingletonDestroy()
	{
		UIManager.EventMaskSwitch( PanelType.Main, true );
		this.proc.Func = null;
	}

	/// <summary>
	/// Polls proc each frame; this is what completes the movement waits set by MoveStart.
	/// </summary>
	void Update()
	{
		if( this.proc != null )
		{
			this.proc.Execute();
		}
	}

	/// <summary>
	/// Assigns the button handlers with '=', replacing earlier ones, so calling Init again does not
	/// stack them.
	/// </summary>
	public void Init()
	{
		this.myPageBtn.onClick = (GameObject go) =>
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_MYPAGE);
			SceneManager.ReturnToScene(
				SceneManager.SceneList.MyPage, SceneManager.Type.Object, true, 0.3f, true, true, false, true
			);
		};
		// 戻るボタンでシーンスタックを戻す
		this.backBtn.onClick = (GameObject self) =>
		{
			Heaven.ToolLog.SetLogAction(LogActionDef.COMMON_BACK);
			if( this.backAction != null )
			{
				this.backAction.Invoke();
			}
		};
		// 遷移ボタンでクエスト遷移
		this.btnUnitQuest.onClick = (GameObject self) =>
		{
			if (this.btnActionUnitQuest != null) this.btnActionUnitQuest.Invoke();
		};

		// Tutorial flags can hide the my-page and back buttons; Init never turns them back on.
		if( Tutorial.TutorialManager.IsHideMyPage )
		{
			this.myPageBtn.gameObject.SetActive(false);
		}
		if( Tutorial.TutorialManager.IsHideBackPage )
		{
			this.backBtn.gameObject.SetActive(false);
		}

		#region Tutorial
		TutorialSealedManager.SealedUnitQuest();
		#endregion
	}

	// 各クエストタブ毎のイベントを追加
	public void AddTabEvent()
	{
		// ストーリー
		EventDelegate.Add( this.tab.storyTab.onChange, () =>
		{
			// Acts only when the toggle turns on and the tab is not already current. The previous
			// tab's off-event and a repeated tap therefore do nothing.
			if( this.tab.storyTab.value )
			{
				if( this.currentTabType != TabType.STORY )
				{
					ShowSpecificLineupButton(false);
					Heaven.ToolLog.SetLogAction(LogActionDef.QUEST_TAB_STROY);
					SeManager.PlaySE(SECommonDef.BUTTON_OK);
					// First visit: show the indicator and request the list. Later visits reuse the
					// stored lists and only reset the UI.
					if( addedTabType.Add( TabType.STORY ) == true )
					{
						SystemFunction.ShowIndicator( true, true );

						// The tab is passed to the request as its int value, for example STORY =
						// 1.
						ConnectManager.RequestMissionSelection( ( bool success ) =>
						{
							SystemFunction.ShowIndicator( false, true );
							var userInfo = ConnectManager.Response<GameQuestListResponse>();

							// On failure or a null response, the indicator is hidden but ResetUI
							// is not run. The tab is also removed from addedTabType, so a later
							// visit to this tab sends the request again.
							if( success && userInfo != null )
							{
								// Stores the three lists from the response under this tab before
								// the UI is reset and the tab callback runs.
								MissionSelectionController.Instance.AddQuestList
								(
									userInfo.list, userInfo.c_list, userInfo.ap_list, TabType.STORY
								);

								// UIのリセットとタブ移動
								ResetUI( () =>
								{
									if( this.tabStory != null )
									{
										this.tabStory.Invoke();
									}
								} );

								LocalPushManager.UpdateUserStatus(userInfo.user);

							}
							else
							{
								addedTabType.Remove( TabType.STORY );
							}
						}, null, (int)TabType.STORY, 0 );
					}
					else
					{
						// UIのリセットとタブ移動
						ResetUI( () =>
						{
							if( this.tabStory != null )
							{
								this.tabStory.Invoke();
							}
						} );
					}
				}
			}
		} );

		// チャレンジ
		EventDelegate.Add( this.tab.challengeTab.onChange, OnChangeTabChallenge );

		// キャラ
		EventDelegate.Add( this.tab.charaTab.onChange, () =>
		{
			// Same fetch-once flow as the story tab, but it also clears the EXP-up display first.
			if( this.tab.charaTab.value )
			{
				if( this.currentTabType != TabType.CHARACTER )
				{
					ShowSpecificLineupButton(false);
					DisableExpUpEndTime();
					Heaven.ToolLog.SetLogAction(LogActionDef.QUEST_TAB_CHARA);
					SeManager.PlaySE(SECommonDef.BUTTON_OK);
					if( addedTabType.Add( TabType.CHARACTER ) == true )
					{
						SystemFunction.ShowIndicator( true, true );

						ConnectManager.RequestMissionSelection( ( bool success ) =>
						{
							SystemFunction.ShowIndicator( false, true );
							var userInfo = ConnectManager.Response<GameQuestListResponse>();

							if( success && userInfo != null )
							{
								MissionSelectionController.Instance.AddQuestList
								(
									userInfo.list, userInfo.c_list, userInfo.ap_list, TabType.CHARACTER
								);

								// UIのリセットとタブ移動
								ResetUI( () =>
								{
									if( this.tabChara != null )
									{
										this.tabChara.Invoke();
									}
								} );

								LocalPushManager.UpdateUserStatus(userInfo.user);
							}
							else
							{
								addedTabType.Remove( TabType.CHARACTER );
							}
						}, null, (int)TabType.CHARACTER, 0 );
					}
					else
					{
						// UIのリセットとタブ移動
						ResetUI( () =>
						{
							if( this.tabChara != null )
							{
								this.tabChara.Invoke();
							}
						} );
					}
				}
			}
		} );
		// イベント
		EventDelegate.Add( this.tab.eventTab.onChange, () =>
		{
			// Same flow, but the response also goes to UpdateEventData before the UI is reset.
			if( this.tab.eventTab.value )
			{
				if( this.currentTabType != TabType.EVENT )
				{
					ShowSpecificLineupButton(false);
					DisableExpUpEndTime();
					Heaven.ToolLog.SetLogAction(LogActionDef.QUEST_TAB_EVENT);
					SeManager.PlaySE(SECommonDef.BUTTON_OK);
					if( addedTabType.Add( TabType.EVENT ) == true )
					{
						SystemFunction.ShowIndicator( true, true );

						ConnectManager.RequestMissionSelection( ( bool success ) =>
						{
							SystemFunction.ShowIndicator( false, true );
							var response = ConnectManager.Response<GameQuestListResponse>();

							if( success && response != null )
							{
								#region EventController
								MissionSelectionController.Instance.AddQuestList
								(
									response.list, response.c_list, response.ap_list, TabType.EVENT
								);
								MissionSelectionController.Instance.UpdateEventData(response);
								#endregion

								// UIのリセットとタブ移動
								ResetUI( () =>
								{
									if( this.tabEvent != null )
									{
										this.tabEvent.Invoke();
									}
								} );

								LocalPushManager.UpdateUserStatus(response.user);
							}
							else
							{
								addedTabType.Remove( TabType.EVENT );
							}
						}, null, (int)TabType.EVENT, 0 );
					}
					else
					{
						// UIのリセットとタブ移動
						ResetUI( () =>
						{
							if( this.tabEvent != null )
							{
								this.tabEvent.Invoke();
							}
						} );
					}
				}
			}
		} );
		// 曜日
		EventDelegate.Add( this.tab.youbiTab.onChange, () =>
		{
			if( this.tab.youbiTab.value )
			{
				if( this.currentTabType != TabType.YOUBI )
				{
					ShowSpecificLineupButton(false);
					DisableExpUpEndTime();
					Heaven.ToolLog.SetLogAction(LogActionDef.QUEST_TAB_EVENT);
					SeManager.PlaySE(SECommonDef.BUTTON_OK);
					if( addedTabType.Add( TabType.YOUBI ) == true )
					{
						SystemFunction.ShowIndicator( true, true );

						ConnectManager.RequestMissionSelection( ( bool success ) =>
						{
							SystemFunction.ShowIndicator( false, true );
							var response = ConnectManager.Response<GameQuestListResponse>();

							if( success && response != null )
							{
								MissionSelectionController.Instance.AddQuestList
								(
									response.list, response.c_list, response.ap_list, TabType.YOUBI
								);
								// YOUBI responses are additionally passed to UpdateYoubiData.
								MissionSelectionController.Instance.UpdateYoubiData(response);

								// UIのリセットとタブ移動
								ResetUI( () =>
								{
									if( this.tabYoubi != null )
									{
										this.tabYoubi.Invoke();
									}
								} );

								LocalPushManager.UpdateUserStatus(response.user);
							}
							else
							{
								addedTabType.Remove( TabType.YOUBI );
							}
						}, null, (int)TabType.YOUBI, 0 );
					}
					else
					{
						// UIのリセットとタブ移動
						ResetUI( () =>
						{
							if( this.tabYoubi != null )
							{
								this.tabYoubi.Invoke();
							}
						} );
					}
				}
			}
		} );

		//レイド
		EventDelegate.Add(this.tab.raidTab.onChange, () =>
		{
			// The raid tab fetches nothing. It only resets the UI and then calls tabRaid.
			if (this.tab.raidTab.value)
			{
				if (this.currentTabType != TabType.RAID)
				{
					ShowSpecificLineupButton(false);
					DisableExpUpEndTime();
					Heaven.ToolLog.SetLogAction(LogActionDef.QUEST_TAB_RAID);
					SeManager.PlaySE(SECommonDef.BUTTON_OK);

					// UIのリセットとタブ移動
					ResetUI(() =>
					{
						if (this.tabRaid != null)
						{
							tabRaid.Invoke();
						}
					});
				}
			}
			// Runs whenever the raid toggle is on, even when RAID was already current.
			if (this.tab.raidTab.value)
			{
				RefreshShowRaidTab(true);
			}
		});

		this.eventTopView.Setup();
	}

	/// <summary>
	/// Marks a tab as loaded so that its handler skips the server request and goes straight to
	/// ResetUI.
	/// </summary>
	public void SetAddedTabType( TabType tabType )
	{
		this.addedTabType.Add( tabType );
	}

	/// <summary>
	/// Public handler for the challenge toggle, following the same flow as the inline handlers.
	/// Called directly, it does nothing unless the challenge toggle is on.
	/// </summary>
	public void OnChangeTabChallenge()
	{
		if( this.tab.challengeTab.value )
		{
			if( this.currentTabType != TabType.CHALLENGE )
			{
				ShowSpecificLineupButton(false);
				DisableExpUpEndTime();
				Heaven.ToolLog.SetLogAction(LogActionDef.QUEST_TAB_CHALLENGE);
				SeManager.PlaySE(SECommonDef.BUTTON_OK);
				if( addedTabType.Add( TabType.CHALLENGE ) == true )
				{
					SystemFunction.ShowIndicator( true, true );

					ConnectManager.RequestMissionSelection( ( bool success ) =>
					{
						SystemFunction.ShowIndicator( false, true );
						var userInfo = ConnectManager.Response<GameQuestListResponse>();

						if( success && userInfo != null )
						{
							MissionSelectionController.Instance.AddQuestList
							(
								userInfo.list, userInfo.c_list, userInfo.ap_list, TabType.CHALLENGE
							);

							// UIのリセットとタブ移動
							this.ResetUI( () =>
							{
								if( this.tabChallenge != null )
								{
									this.tabChallenge.Invoke();
								}
							} );

							LocalPushManager.UpdateUserStatus(userInfo.user);
						}
						else
						{
							addedTabType.Remove( TabType.CHALLENGE );
						}
					}, null, (int)TabType.CHALLENGE, 0 );
				}
				else
				{
					// UIのリセットとタブ移動
					this.ResetUI( () =>
					{
						if( this.tabChallenge != null )
						{
							this.tabChallenge.Invoke();
						}
					} );
				}
			}
		}
	}

	// 指定したタブを光らせる
	public void TabLight( TabType type )
	{
		// Turns on at most one toggle, the one matching type, and turns all the others off.
		this.tab.storyTab.value = type == TabType.STORY;
		this.tab.challengeTab.value = type == TabType.CHALLENGE;
		this.tab.charaTab.value = type == TabType.CHARACTER;
		this.tab.eventTab.value = type == TabType.EVENT;
		this.tab.raidTab.value = type == TabType.RAID;
		this.tab.youbiTab.value = type == TabType.YOUBI;
	}

	// 指定したタブをグレー表示に
	public void TabGrayOut( TabType type )
	{
		UIToggle tgl = null;
		// Only STORY, CHALLENGE, CHARACTER, EVENT and YOUBI are mapped. Any other value leaves tgl
		// null when GetComponentsInChildren is called on it.
		switch( type )
		{
			case TabType.STORY:		tgl = this.tab.storyTab;		break;
			case TabType.CHALLENGE:	tgl = this.tab.challengeTab;	break;
			case TabType.CHARACTER:	tgl = this.tab.charaTab;		break;
			case TabType.EVENT:		tgl = this.tab.eventTab;		break;
			case TabType.YOUBI:		tgl = this.tab.youbiTab;		break;
		}

		// tgl以下の子オブジェクトのUIWidgetを灰色に
		var widgets = tgl.GetComponentsInChildren<UIWidget>();
		foreach( var w in widgets )
		{
			// Widgets with these two names keep their color; all other child widgets turn gray.
			if( w.name == "txt_sealed" ||
				w.name == "spr_back" )
			{
				continue;
			}
			w.color = this.TabGrayOutColor;
		}

		// tgl以下の子オブジェクトのBoxColliderのenabledをfalseに
		var colliders = tgl.GetComponentsInChildren<BoxCollider>();
		foreach( var c in colliders )
		{
			c.enabled = false;
		}
		// Hiding the active sprite removes the lit look even while the toggle's value is true.
		tgl.activeSprite.alpha = 0;
	}

	// タブのコライダーをまとめて切る
	public void SetTabEnabled( bool enable )
	{
		// Sets the enabled flag of the six UIToggle components, not of their colliders.
		this.tab.storyTab.enabled = enable;
		this.tab.challengeTab.enabled = enable;
		this.tab.charaTab.enabled = enable;
		this.tab.eventTab.enabled = enable;
		this.tab.raidTab.enabled = enable;
		this.tab.youbiTab.enabled = enable;
	}

	public void ShowDescription( bool disp )
	{
		if( disp )
		{
			// Both fades are stopped by name before one starts, so they never run together.
			// Stopping by name works only because the coroutines are also started by name.
			this.StopCoroutine( "NoShowDescriptionStart" );
			this.StopCoroutine( "ShowDescriptionStart" );
			this.StartCoroutine( "ShowDescriptionStart" );
		}
		else
		{
			this.StopCoroutine( "ShowDescriptionStart" );
			this.StopCoroutine( "NoShowDescriptionStart" );
			this.StartCoroutine( "NoShowDescriptionStart" );
		}
	}

	public void ShowDefaultTexBg( bool disp )
	{
		if( disp )
		{
			// TweenAlpha.Begin takes a duration, so a larger TexBgFadeInSpeed or TexBgFadeOutSpeed
			// gives a slower fade.
			TweenAlpha.Begin( this.defaultBgTex.gameObject, this.TexBgFadeInSpeed, 1 );
		}
		else
		{
			TweenAlpha.Begin( this.defaultBgTex.gameObject, this.TexBgFadeOutSpeed, 0 );
		}
	}

	public void ShowEpisodeTexBg( bool disp )
	{
		if( disp )
		{
			TweenAlpha.Begin( this.episodeBgTex.gameObject, this.TexBgFadeInSpeed, 1 );
		}
		else
		{
			TweenAlpha.Begin( this.episodeBgTex.gameObject, this.TexBgFadeOutSpeed, 0 );
		}
	}

	public void MoveStart( TransformerType moveType, MoveTransListType transListType, Action onFinished = null )
	{
		TouchEvent.gameObject.SetActive( true );

		// Bit i of transListType selects m_objs[i]. For example, RAID = 64 has only bit 6 set, so
		// only m_objs[6] moves; bits at or beyond m_objs.Count are never checked.
		for( int i = 0; i < this.groupTransformer.m_objs.Count; i++ )
		{
			// 移動対象の場合
			if( (((int)transListType >> i) & 0x01) > 0 )
			{
				switch( moveType )
				{
					// 現在の位置を待機位置にする
					case TransformerType.DEFAULT:
						this.groupTransformer.m_objs[i].SetPosToDefault_cb();
						break;

					// 現在の位置を移動位置にする
					case TransformerType.TARGET:
						this.groupTransformer.m_objs[i].SetPosToTarget_cb();
						break;

					// 現在の位置から移動位置に遷移
					case TransformerType.MOVE_TARGET:
						this.groupTransformer.m_objs[i].TransformToTarget_cb( true );
						break;

					// 現在の位置から待機位置に遷移
					case TransformerType.MOVE_DEFAULT:
						this.groupTransformer.m_objs[i].TransformToDefault_cb( true );
						break;
				}
			}
		}

		// 移動完了を待つ
		this.proc.Func = () =>
		{
			// Only one wait is held at a time. A later MoveStart replaces this function, so an
			// earlier onFinished is dropped if a new move starts before the first one ends.
			if( TransIsMoving == false )
			{
				// Cleared before onFinished runs, so onFinished can call MoveStart again and
				// install a new wait.
				this.proc.Func = null;

				if( SingletonBase<MissionSelectionController>.Instance != null )
				{
					// The touch blocker stays active after the move while the controller is still
					// playing an animation.
					TouchEvent.gameObject.SetActive( SingletonBase<MissionSelectionController>.Instance.IsPlayingAnim );
				}
				else
				{
					TouchEvent.gameObject.SetActive( false );
				}

				if( onFinished != null )
				{
					onFinished.Invoke();
				}
			}
		};

		if( moveType == TransformerType.TARGET ||
			moveType == TransformerType.MOVE_TARGET )
		{
			// RAID is tested first, so a mask containing both RAID and EPISODE_LIST refreshes with
			// true. DEFAULT and MOVE_DEFAULT never touch the raid tab.
			if(((int)transListType & (int)MoveTransListType.RAID ) > 0 )
			{
				RefreshShowRaidTab(true);
			}
			else if( ((int)transListType & (int)MoveTransListType.EPISODE_LIST ) > 0 )
			{
				RefreshShowRaidTab(false);
			}
		}
	}


	// 特定編成でのイベントクエスト攻略ボタンの表示設定
	public void ShowSpecificLineupButton( bool show, int quest_id = -1 , Action<int> callback = null)
	{
		// Without an event view, the call is ignored.
		if( this.eventTopView != null )
		{
			this.eventTopView.ShowSpecificLineupButton( show, quest_id, callback );
		}
	}

	IEnumerator ShowDescriptionStart()
	{
		// Always starts from 0, so restarting the fade-in makes the description jump to invisible
		// first.
		float alpha = 0;
		SetAlphaToBg(alpha);
		yield return null;

		while(alpha < 1)
		{
			// With questFadeSpeed 2, alpha reaches 1 after about 0.5 seconds at any frame rate.
			alpha += this.questFadeSpeed * Time.deltaTime;
			SetAlphaToBg(alpha);
			yield return null;
		}
		// The last step can overshoot 1, so the final value is set exactly.
		SetAlphaToBg(1);
	}

	IEnumerator NoShowDescriptionStart()
	{
		// Starts from the current alpha, so a fade-out that interrupts a fade-in continues without
		// a jump.
		float alpha = this.decription.bg.alpha;
		SetAlphaToBg(alpha);
		yield return null;

		while(alpha > 0)
		{
			alpha -= this.questFadeSpeed * Time.deltaTime;
			SetAlphaToBg(alpha);
			yield return null;
		}
		SetAlphaToBg(0);
		// Emptying the text also disables the description collider and resets the scroll bar.
		this.DecriptionTxt = string.Empty;
	}

	void SetAlphaToBg( float alpha )
	{
		this.decription.bg.alpha = alpha;
		this.decription.txt.alpha = alpha;
		this.decription.scrollBar.alpha = alpha;
	}

	/// <summary>
	/// Order matters: the description and backgrounds fade out first, then the lists slide back.
	/// Only after the movement finishes are both scroll panels cleared, the default background
	/// faded in and onFinished called.
	/// </summary>
	void ResetUI( Action onFinished )
	{
		// 説明を非表示
		ShowDescription( false );
		// エリア選択ボタンを非表示
		this.chapterSelectBtn.gameObject.SetActive( false );
		// 背景画像の非表示
		ShowDefaultTexBg( false );
		ShowEpisodeTexBg( false );

		// The mask is 8+16+32+64 = 120, so m_objs[3] to m_objs[6] move. Because the type is
		// MOVE_DEFAULT, MoveStart does not refresh the raid tab here.
		MoveStart
		(
			TransformerType.MOVE_DEFAULT,
			MoveTransListType.EPISODE_LIST | MoveTransListType.CHARA_SELECT_LIST | MoveTransListType.EVENT | MoveTransListType.RAID,
			() =>
			{
				// スクロールパネルのクリア
				this.panel.ClearItem();
				this.raidScrollList.ClearItem();

				// 背景画像の表示
				ShowDefaultTexBg( true );
				// コールバックの実行
				if( onFinished != null )
				{
					onFinished.Invoke();
				}
			}
		);
	}

	/// <summary>
	/// Places the raid tab by shifting its x by 2000. When raidCount &gt; 0 and the argument is
	/// false, a tab below -1000 is moved back up; in every other case, a tab above -1000 is moved
	/// down. For example, at x = 0 a call with true gives -2000, and repeating that call changes
	/// nothing.
	/// </summary>
	private void RefreshShowRaidTab(bool isOnRaidTab)
	{
		bool showNotice = this.raidCount > 0 && ! isOnRaidTab;
		if (showNotice)
		{
			// The -1000 threshold makes each shift apply at most once, so repeated calls do not
			// keep moving the tab.
			if(this.tab.raidTab.transform.localPosition.x  < -1000)
			{
				this.tab.raidTab.transform.localPosition += new Vector3(2000, 0, 0);
			}

		}
		else
		{
			if(this.tab.raidTab.transform.localPosition.x  > -1000)
			{
				this.tab.raidTab.transform.localPosition -= new Vector3(2000, 0, 0);
			}
		}
	}
}
