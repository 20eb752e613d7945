/*
 * Ranking window with three tabs: around the player, the paged whole ranking and the reward list.
 * It fetches no data itself and reports user actions through OnViewAction. The owner answers by
 * calling a Draw overload, which resets the scroll list, sets cell sizes and row prefab, writes
 * the rank header and binds rows lazily through ReplaceDelegate. Page arrows change NowPage and
 * queue a delayed action that Update fires after a frame countdown. RefreshArrowBtn recomputes
 * arrow state from tab, page, enabled flag and the last rankingCount, and runs after each of them
 * changes.
 */
using UnityEngine;


public class EventRankingView : WindowBase
{
	
	/// <summary>
	/// 1ページ一覧100
	/// </summary>
	public const int NUM_PER_PAGE = 100;

	
	/// <summary>
	/// タブの状態
	/// </summary>
	public enum TAB
	{
		ARROUND_MINE,		//自分周辺
		SELECT_RANKING_PAGE,//ランキング順
		REWARD_LIST			//報酬一覧
	} 
	


	[SerializeField] UILabel textRanking;			//自分の順位：ラベル
	[SerializeField] UILabel textTabMine;			//自分周辺：ラベル
	[SerializeField] UILabel textTabRanking;		//ランキング：ラベル
	[SerializeField] UILabel textRewardList;		//報酬一覧：ラベル
	[SerializeField] UIToggle tabMine;				//自分周辺：トグル
	[SerializeField] UIToggle tabRanking;			//ランキング：トグル
	[SerializeField] UIToggle tabRewardList;		//報酬一覧：トグル
	/// <summary>
	/// Row prefabs swapped into the shared scroll list by SetRankingScrollList and
	/// SetRewardScrollList.
	/// </summary>
	[SerializeField] UnityEngine.GameObject panelEventRankingContainer; //順位画面ランキング項目
	[SerializeField] UnityEngine.GameObject rewardListScrollItem;		//報酬一覧項目
	[SerializeField] NGUIScrollPanel scrollList;	//リスト：一覧
	[SerializeField] UIEventListener btnBack;		//戻る：ボタン
	[SerializeField] UIEventListener btnNext;		//進む
	/// <summary>
	/// Grid cell sizes for ranking and reward rows. Each height also becomes the scroll list's item
	/// size when that layout is applied.
	/// </summary>
	[SerializeField] int UIGRID_RANKING_CONTAINER_WIDTH = 200;
	[SerializeField] int UIGRID_RANKING_CONTAINER_HIGHT = 113;
	[SerializeField] int UIGRID_REWARD_CONTAINER_WIDTH = 200;
	[SerializeField] int UIGRID_REWARD_CONTAINER_HIGHT = 165;

	/// <summary>
	/// 行動通知
	/// </summary>
	public delegate void EventViewAction(EventRankingView.ACTION action);

	/// <summary>
	/// 行動通知先
	/// </summary>
	public EventRankingView.EventViewAction OnViewAction;
	
	/// <summary>
	/// ページ
	/// </summary>
	int nowPage = 0;
	
	/// <summary>
	/// 有効状態確認
	/// </summary>
	bool isEnable = true;
	
	/// <summary>
	/// ページ
	/// </summary>
	public int NowPage{
		get{ return nowPage; }
		// Every page change goes through this setter, so the arrow buttons are refreshed at once.
		private set
		{
			nowPage = value;
			RefreshArrowBtn();
		}
	}
	/// <summary>
	/// 行動条件
	/// </summary>
	public enum ACTION
	{
		INVALID = 0,		//無効かつ未実行
		SELECT_MINE_RANKING,//選択中の順位
		SELECT_WHOLE_RANKING,//選択時の全体ランキング
		CLICK_CHANGE_PAGE,	//クリック時ページ遷移
		CHANGE_PAGE_WHOLE_RANKING,//ページ遷移時の全体ランキング
		FRIEND_OFFER,		//フレンド申請
		CLOSED,				//終了状態
		SELECT_REWARD_LIST   //報酬リスト選択
	}
	/// <summary>
	/// 直前に押したコンテナのインデックス
	/// </summary>
	int latestTapIndex = -1;
	

	/// <summary>
	/// 最後に押したコンテナのインデックス
	/// </summary>
	public int LatestTapIndex{ get { return latestTapIndex; } }
	/// <summary>
	/// タブのトグル
	/// </summary>
	public EventRankingView.TAB NowTab
	{
		// Checked in the order ranking, then around-me. When neither toggle is on, or both are
		// missing, the reward list is assumed.
		get 
		{
			if(tabRanking!=null && tabRanking.value)
			{
				return EventRankingView.TAB.SELECT_RANKING_PAGE;
			}
			
			if(tabMine!=null && tabMine.value)
			{
				return EventRankingView.TAB.ARROUND_MINE;
			}

			return EventRankingView.TAB.REWARD_LIST;
		}
	}
	
	/// <summary>
	/// 行動のUPDATE用
	/// </summary>
	ACTION uiAction = ACTION.INVALID;
	/// <summary>
	/// Frames left before uiAction is delivered; 0 means nothing is queued. The page arrows set it
	/// to 10.
	/// </summary>
	int waitActionFrame = 0;
	/// <summary>
	/// ランキング規模
	/// </summary>
	int rankingCount = 0;
	
	protected override void Start()
	{
		base.Start();

		//	自分周辺
		if(tabMine)
		{
			tabMine.onChange.Add(new EventDelegate(delegate() {
				// The click sound is enabled only while this tab is not selected, so tapping the
				// tab already shown makes no sound.
				tabMine.GetComponent<EventSound.EventSound>().enabled = !tabMine.value;

				// onChange also fires when the tab is switched off. Only switching on clears the
				// list and asks the owner for data.
				if(tabMine.value && OnViewAction!=null)
				{
					scrollList.ClearItem();
					OnViewAction(EventRankingView.ACTION.SELECT_MINE_RANKING);
				}

				RefreshArrowBtn();
			}));
		}

		//	ランキング一覧
		if(tabRanking)
		{
			tabRanking.onChange.Add(new EventDelegate(delegate(){
				tabRanking.GetComponent<EventSound.EventSound>().enabled = !tabRanking.value;

				if(tabRanking.value && OnViewAction!=null)
				{
					scrollList.ClearItem();
					OnViewAction(EventRankingView.ACTION.SELECT_WHOLE_RANKING);
				}

				RefreshArrowBtn();
			}));
		}

		//	報酬一覧
		if(tabRewardList)
		{
			tabRewardList.onChange.Add(new EventDelegate(delegate(){
				tabRewardList.GetComponent<EventSound.EventSound>().enabled = !tabRewardList.value;

				if(tabRewardList.value && OnViewAction!=null)
				{
					scrollList.ClearItem();
					OnViewAction(EventRankingView.ACTION.SELECT_REWARD_LIST);
				}
				RefreshArrowBtn();
			}));
		}
		
		//	進む
		if (btnNext)
		{
			btnNext.onClick = delegate(UnityEngine.GameObject go)
			{
				// There is no upper clamp here. The next arrow is only shown while NowPage is
				// below the last page index, as set in RefreshArrowBtn.
				this.NowPage++;
				
				if (this.OnViewAction != null)
				{
					this.OnViewAction(EventRankingView.ACTION.CLICK_CHANGE_PAGE);
				}
				// CLICK_CHANGE_PAGE is reported at once, and CHANGE_PAGE_WHOLE_RANKING follows ten
				// frames later through Update. Clicking again within that time restarts the
				// countdown, so the delayed action fires once, after the last click.
				PoolAction(EventRankingView.ACTION.CHANGE_PAGE_WHOLE_RANKING);
			};
		}
		
		//	戻る
		if (btnBack)
		{
			btnBack.onClick = delegate(UnityEngine.GameObject go)
			{
				NowPage--;
				
				// Clamped so the page never drops below 0; each assignment through NowPage also
				// refreshes the arrows.
				if (NowPage < 0)
				{
					NowPage = 0;
				}
				
				if (OnViewAction != null)
				{
					OnViewAction(EventRankingView.ACTION.CLICK_CHANGE_PAGE);
				}
				PoolAction(EventRankingView.ACTION.CHANGE_PAGE_WHOLE_RANKING);
			};
		}
		
	}

	protected override void Update()
	{
		base.Update();
		
		//	Updateで予約行動
		if (0 < waitActionFrame)
		{
			waitActionFrame --;

			// The action is sent on the frame the counter reaches 0 and is then reset to INVALID,
			// so each queued action is delivered once.
			if (waitActionFrame == 0 && uiAction != ACTION.INVALID)
			{
				if (OnViewAction != null)
				{
					OnViewAction(uiAction);
				}
				uiAction = ACTION.INVALID;
			}
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	/// <summary>
	/// Overwrites any pending action and restarts the countdown. With the default of 10, it fires
	/// on the tenth Update after this call.
	/// </summary>
	private void PoolAction(ACTION action, int waitActionFrame = 10)
	{
		this.waitActionFrame = waitActionFrame;
		uiAction = action;
	}

	/// <summary>
	/// リストを消す
	/// </summary>
	public void ClearListItem()
	{
		scrollList.ClearItem();
	}
	
	//　ランキング：一覧
	public void Draw(int MyRank, SSvRaidRankingList[] list, int rankingCount)
	{
		// Stored for RefreshArrowBtn, which turns it into a page count at the end of this method.
		this.rankingCount = rankingCount;
		
		scrollList.ClearItem();
		// Runs before StartLoad below, switching the grid and item prefab to the ranking layout.
		SetRankingScrollList();

		// A rank of 0 or less shows the not-ranked message instead of the number.
		if (MyRank <= 0) {
			textRanking.text = Localization.Get("EVENT_COMMON_RANKING_MESSAGE_NOT_RANK");
		} else {
			textRanking.text = Localization.Get("EVENT_COMMON_RANKING_MESSAGE").Replace("[ranking]", MyRank.ToString());
		}
		
		if (list!=null)
		{
			int focusIndex = 0;
			// On the around-me tab the list opens at the player's own row, found by uid. If the
			// player is absent it opens at the top.
			if (NowTab == TAB.ARROUND_MINE) {
				// 自分周辺の順位画面なら自分からスタートするように初期値設定
				focusIndex = Heaven.Linq.HeavenLinqForArray.FirstIndex(list, a => a.uid == PlayerContext.userID);
				if (focusIndex < 0) {
					focusIndex = 0;
				}
			}
			
			scrollList.StartLoad(list.Length, focusIndex, false, false);
			scrollList.ReplaceDelegate = delegate(int prev, int next, GameObject obj)
			{
				// An index past the end yields a null item, which is still passed to the row's
				// Draw.
				SSvRaidRankingList listitem = next < list.Length ? list[next] : null;
				EventRankingListItem item = obj.GetComponent<EventRankingListItem>();
				if (item)
				{
					item.Draw(listitem, delegate(GameObject tapObj){
                        // Taps are ignored while the view is disabled or the window is opening or
                        // closing.
                        if( isEnable && !IsClosing && !IsOpening )
				        {
							// Stored before the confirm dialog so the owner can read
							// LatestTapIndex when FRIEND_OFFER arrives; it is the row's index
							// within this list.
							latestTapIndex = next;

							CommonDialog.ShowYesNoDialog(Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_TITLE"),
							                             Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_MESSAGE").Replace("[user_name]", listitem.name),
							                             Localization.Get("OTHER_BUTTON_CANCEL"),
							                             Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_BTN_R"),
							                             delegate{
								// Cancel only closes the dialog. Confirm closes it and then
								// reports FRIEND_OFFER.
								CommonDialog.ClosePeekDialog();
							}, delegate{
								CommonDialog.ClosePeekDialog();
								if (OnViewAction != null)
								{
									OnViewAction(EventRankingView.ACTION.FRIEND_OFFER);
								}
							});
						}
					});
				}
			};
		}
		
		RefreshArrowBtn();
	}
	// ギガンテス戦：一覧
	public void Draw(int MyRank, SSvTouhaRankingList[] list, int rankingCount)
	{
		// Same steps as the overload above, for a different row type.
		this.rankingCount = rankingCount;
		
		scrollList.ClearItem();
		SetRankingScrollList();

		if (MyRank <= 0) {
			textRanking.text = Localization.Get("EVENT_COMMON_RANKING_MESSAGE_NOT_RANK");
		} else {
			textRanking.text = Localization.Get("EVENT_COMMON_RANKING_MESSAGE").Replace("[ranking]", MyRank.ToString());
		}
		
		if (list!=null)
		{
			int focusIndex = 0;
			if (NowTab == TAB.ARROUND_MINE) {
				// 自分周辺の順位画面なら自分からスタートするように初期値設定
				focusIndex = Heaven.Linq.HeavenLinqForArray.FirstIndex(list, a => a.uid == PlayerContext.userID);
				if (focusIndex < 0) {
					focusIndex = 0;
				}
			}
			
			scrollList.StartLoad(list.Length, focusIndex, false, false);
			scrollList.ReplaceDelegate = delegate(int prev, int next, GameObject obj)
			{
				SSvTouhaRankingList listitem = next < list.Length ? list[next] : null;
				EventRankingListItem item = obj.GetComponent<EventRankingListItem>();
				if (item)
				{
					item.Draw(listitem, delegate(GameObject tapObj){
						if( isEnable && !IsClosing && !IsOpening )
						{
							latestTapIndex = next;

							CommonDialog.ShowYesNoDialog(Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_TITLE"),
							                             Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_MESSAGE").Replace("[user_name]", listitem.name),
							                             Localization.Get("OTHER_BUTTON_CANCEL"),
							                             Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_BTN_R"),
							                             delegate{
								CommonDialog.ClosePeekDialog();
							}, delegate{
								CommonDialog.ClosePeekDialog();
								if (OnViewAction != null)
								{
									OnViewAction(EventRankingView.ACTION.FRIEND_OFFER);
								}
							});
						}
					});
				}
			};
		}
		
		RefreshArrowBtn();
	}

	public void HideRewardList()
	{
		// Only hides the toggle. NowTab still falls back to REWARD_LIST whenever neither other
		// toggle is on.
		tabRewardList.gameObject.SetActive( false );
	}

	/// <summary>
	/// 戦団ファイト：一覧
	/// </summary>
	public void Draw(int MyRank, SSvGekitaiPointRanking[] list, int rankingCount)
	{
		// Same steps as the two overloads above, for point-ranking rows.
		this.rankingCount = rankingCount;
		
		scrollList.ClearItem();
		SetRankingScrollList();

		if (MyRank <= 0) {
			textRanking.text = Localization.Get("EVENT_COMMON_RANKING_MESSAGE_NOT_RANK");
		} else {
			textRanking.text = Localization.Get("EVENT_COMMON_RANKING_MESSAGE").Replace("[ranking]", MyRank.ToString());
		}
		
		if (list!=null)
		{
			int focusIndex = 0;
			if (NowTab == TAB.ARROUND_MINE) {
				// 自分周辺の順位画面なら自分からスタートするように初期値設定
				focusIndex = Heaven.Linq.HeavenLinqForArray.FirstIndex(list, a => a.uid == PlayerContext.userID);
				if (focusIndex < 0) {
					focusIndex = 0;
				}
			}
			
			scrollList.StartLoad(list.Length, focusIndex, false, false);
			scrollList.ReplaceDelegate = delegate(int prev, int next, GameObject obj)
			{
				SSvGekitaiPointRanking listitem = next < list.Length ? list[next] : null;
				EventRankingListItem item = obj.GetComponent<EventRankingListItem>();
				if (item)
				{
					item.Draw(listitem, delegate(GameObject tapObj){
						if( isEnable && !IsClosing && !IsOpening )
						{
							latestTapIndex = next;

							CommonDialog.ShowYesNoDialog(Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_TITLE"),
							                             Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_MESSAGE").Replace("[user_name]", listitem.name),
							                             Localization.Get("OTHER_BUTTON_CANCEL"),
							                             Localization.Get("EVENT_COMMON_RANKING_FRIEND_OFFER_BTN_R"),
							                             delegate{
								CommonDialog.ClosePeekDialog();
							}, delegate{
								CommonDialog.ClosePeekDialog();
								if (OnViewAction != null)
								{
									OnViewAction(EventRankingView.ACTION.FRIEND_OFFER);
								}
							});
						}
					});
				}
			};
		}
		
		RefreshArrowBtn();
	}

	/// <summary>
	/// 報酬一覧：一覧
	/// </summary>
	public void Draw(SSvEventRankingReward[] list)
	{
		// With -1, RefreshArrowBtn computes (-1 + 99) / 100 = 0 pages, so the next arrow stays
		// disabled and hidden on the reward tab.
		rankingCount = -1;
		textRanking.text = Localization.Get("EVENT_COMMON_RANKING_MESSAGE_REWARD_LIST");


		scrollList.ClearItem();
		SetRewardScrollList();
		
		if (list!=null)
		{
			scrollList.StartLoad(list.Length, 0, false, false);
			scrollList.ReplaceDelegate = delegate(int prev, int next, GameObject obj)
			{
				SSvEventRankingReward listitem = next < list.Length ? list[next] : null;
				EventRankingRewardListItem item 
					= obj.GetComponent<EventRankingRewardListItem>();
				if (item != null)
				{
					item.SetUp(listitem);
				}
			};
		}
		
		RefreshArrowBtn();
	}

	private void SetRankingScrollList()
	{
		// Sizes are written into the grid on every call, because ranking and reward rows share
		// this one scroll panel.
		UIGrid grid = scrollList.GetComponentInChildren<UIGrid>();
		grid.cellWidth = UIGRID_RANKING_CONTAINER_WIDTH;
		grid.cellHeight = UIGRID_RANKING_CONTAINER_HIGHT;
		
		scrollList.ScrollItemSize = UIGRID_RANKING_CONTAINER_HIGHT;
		
		scrollList.ItemPrefab = panelEventRankingContainer;
	}

	private void SetRewardScrollList()
	{
		UIGrid grid = scrollList.GetComponentInChildren<UIGrid>();
		grid.cellWidth = UIGRID_REWARD_CONTAINER_WIDTH;
		grid.cellHeight = UIGRID_REWARD_CONTAINER_HIGHT;
		
		scrollList.ScrollItemSize = UIGRID_REWARD_CONTAINER_HIGHT;
		
		scrollList.ItemPrefab = rewardListScrollItem;
	}

	public void SetEnable(bool bl, bool withEscape = false)
	{
		// Disabling turns off the three tab toggles, the row taps and the arrows. Locked is set
		// only when withEscape is true, but enabling always clears it.
		isEnable = bl;
		if(tabMine)				tabMine.enabled = bl;
		if(tabRanking)			tabRanking.enabled = bl;
		if(tabRewardList)		tabRewardList.enabled = bl;
		if(!bl)
		{
			if (withEscape)
			{
				Locked = true; // 通信中はUID検索でもESCさせない
			}
		}
		else
		{
			Locked = false;
		}
		
		RefreshArrowBtn();
	}
	
	private void RefreshArrowBtn()
	{
		if (btnBack)
		{
			UIButton[] lst = btnBack.GetComponents<UIButton>();
			// The back arrow needs a page above 0 and an enabled view, and is shown only on the
			// whole-ranking tab.
			bool btnIsEnable = NowPage > 0 && isEnable;
			if (lst != null) {
				foreach (UIButton btn in lst) {
					btn.isEnabled = btnIsEnable;
					// Visual state is set together with isEnabled so the button looks right at
					// once.
					btn.state = btn.isEnabled ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
				}
			}
			btnBack.gameObject.SetActive(NowTab == TAB.SELECT_RANKING_PAGE && btnIsEnable);
		}
		
		if (btnNext)
		{
			UIButton[] lst = btnNext.GetComponents<UIButton>();
			bool btnIsEnable = false;
			if (lst != null) {
				// Ceiling division: 250 entries give (250 + 99) / 100 = 3 pages, so next is
				// enabled only on pages 0 and 1. A count of 0 gives 0 pages and keeps it off.
				int pageNum = (rankingCount + NUM_PER_PAGE - 1) / NUM_PER_PAGE;
				btnIsEnable = NowPage < (pageNum-1) && isEnable;
				
				foreach (UIButton btn in lst) {
					btn.isEnabled = btnIsEnable;
					btn.state = btn.isEnabled ? UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
				}
			}
			// Outside the whole-ranking tab the arrow is hidden, not just disabled.
			btnNext.gameObject.SetActive(NowTab == TAB.SELECT_RANKING_PAGE && btnIsEnable);
		}
	}
}
