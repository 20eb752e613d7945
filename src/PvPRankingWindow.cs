/*
 * Singleton dialog listing PvP rankings with three tabs: everyone, around the player, and rewards.
 * Open replaces any previous instance, loads the prefab into a UI group, wires view and data
 * model, and calls Initialize, which picks the first tab, starts loading it and enables tab and
 * page events only after the window finishes opening. LoadInfoList sends the request for a tab,
 * and the callbacks fill the matching scroll panel. Paging on the All tab debounces its request
 * through a frame countdown run from Update. Closing reports resultMsg to the caller and clears
 * the group.
 */
using System;
using UnityEngine;

/// <summary>
/// ランキング一覧画面の Window.
/// </summary>
public class PvPRankingWindow : SingletonBase<PvPRankingWindow>
{
	/// <summary>
	/// Passed to the close callback so the caller can tell a normal close from one forced by the
	/// ranking period ending.
	/// </summary>
	public enum CLOSED_MESSAGE
	{      
	    NONE,                                   // エラー無し.
		ERROR_REGULATION_FINISHED,              // ランキング終了済みによる閉じるエラー.
	}
	
	/// <summary>
	/// The group used to delete prefab at once
	/// </summary>
	private const string Group = "pvp_ranking";
	private const string WinPrefabPath = "Assets/Design/MenuUI/MenuFlow/PvP/PvpMenu/Prefab/panel_pvp_ranking.prefab";

	/// <summary>
	/// クローズ時にコールされるメソッドを入れる
	/// </summary>
	private Action<CLOSED_MESSAGE> closeAction = null;

	/// <summary>
	/// Viewデータ用
	/// </summary>
	private PvPRankingView view = null;
	
	/// <summary>
	/// Viewが保持するお客さんのデータ
	/// </summary>
	private PvPRankingDataModel datamodel = null;

	/// <summary>
	/// Viewが保持する表示タイプ
	/// </summary>
	private PvPRankingView.TabType type = PvPRankingView.TabType.All;

	/// <summary>
	/// コストのリミットを受け取って保持する.
	/// </summary>
	private int cost = 0;

	private CLOSED_MESSAGE resultMsg = CLOSED_MESSAGE.NONE;	// 終了メッセージ.

	/// <summary>
	/// request frame enabled
	/// </summary>
	private int waitFrame = -1;

	/// <summary>
	/// Holds the live window so Open can destroy it and the error dialog callback can close it.
	/// </summary>
	public static PvPRankingWindow m_inst = null;
    
    /// <summary>
    /// Initially called on awake.
    /// </summary>
    protected override void OnSingletonAwake()
    {}
    
    /// <summary>
    /// Raises the destroy event.
    /// </summary>
    protected override void OnSingletonDestroy()
    {
        //  Destroy prefab which is loaded
        //  生成したプレハブを逐一消すのがめんどくさいのでグループを再生成する.
        UIManager.ClearGroup(Group);
    }

    /// <summary>
    /// ここでは初期化を行っていく
	/// UI配置処理からコールされる
	/// type: ラインナップの初期位置(すべて or 自分)
	/// rookie: ルーキー戦か否か
	/// rookie_end_tm: ルーキー戦なら期間表示用
	/// onStart: なんかイベント走らせたい時用に
	/// onClosed: クローズ時にやりたい処理をクローザーに渡しとく
    /// </summary>
    private void Initialize(PvPRankingView.TabType type, bool rookie, long rookie_end_tm, Action onStart = null, Action<CLOSED_MESSAGE> onClosed = null)
    {
        // Stored and invoked by onClickClose with the final result.
        closeAction = onClosed;

		if (onStart != null)
		{
			onStart();
		}

		// The first tab's data is requested before the window opens, but tabs and arrows stay
		// inert until OpenedDelegate runs.
		view.CurrentType = type;
		LoadInfoList(type, rookie);
		view.SetUp(type, rookie, rookie_end_tm);

		// 最初はタブのイベント押させたくないのでWindowOpenイベントを一回まつ
		view.WinBase.OpenedDelegate = (WindowBase win) =>
			{
                // 押せるように変更
				view.TouchEvent = true;
				// タブイベントを追加
				view.AddTabEvent();
				// ViewにそれぞれのTabに対応したオブジェクトを登録しています
				view.tabRankingAll	= () => { LoadInfoList(PvPRankingView.TabType.All); };
				view.tabRankingSelf	= () => { LoadInfoList(PvPRankingView.TabType.Self); };
				view.tabReward		= () => { LoadInfoList(PvPRankingView.TabType.Reward); };

				// Paging only applies to the All tab. The arrows are recomputed from the model:
				// with MaxPage 3 and NowPage 0, prev is off and next is on.
				view.btnPrev = () => {
					if (this.type == PvPRankingView.TabType.All)
					{
						datamodel.SetPrevPage();
						view.SetArrowState(datamodel.MaxPage > 1 && datamodel.NowPage > 0,
											datamodel.MaxPage > 1 && datamodel.NowPage < datamodel.MaxPage - 1);
	                    // The request waits for the countdown, so quick repeated clicks send one
	                    // request for the last page chosen.
	                    SetPoolRquest();
					}
				};
				view.btnNext = () => {
					if (this.type == PvPRankingView.TabType.All)
					{
						datamodel.SetNextPage();
						view.SetArrowState(datamodel.MaxPage > 1 && datamodel.NowPage > 0,
											datamodel.MaxPage > 1 && datamodel.NowPage < datamodel.MaxPage - 1);
                        SetPoolRquest();
					}
				};
			};
        // Open時にタッチをスルーさせる
		// そのためにtrueにしてます
		view.WinBase.Open(SECommonDef.NONE, true);
	}

	/// <summary>
	/// Raises the open event.
	/// </summary>
	public static void Open(PvPRankingView.TabType type, int cost_limit, bool rookie, long rookie_end_tm, Action onStartAction, Action<CLOSED_MESSAGE> onCloseAction)
	{
		// The old instance is destroyed at once so nothing still references it when the new one is
		// made.
		if (m_inst != null && m_inst.gameObject != null)
		{
			// Destroy前に参照しているとエラーが出るので先に消す。
			DestroyImmediate( m_inst.gameObject );
		}

		// Everything instantiated between BeginGroup and EndGroup belongs to the group that
		// ClearGroup removes on close or destroy.
		UIManager.BeginGroup (Group);
		UnityEngine.Object obj = ResourceLoader.Load(WinPrefabPath);
		if (obj != null)
		{
			GameObject win = UIManager.Instantiate (PanelType.Dialog, obj);
			if (win != null)
			{
				var window = win.GetComponent<PvPRankingWindow>();
				var view = win.GetComponent<PvPRankingView>();
                // Both components are needed; otherwise the new object is destroyed and nothing
                // opens.
                if (window != null && view != null)
                {
					m_inst = window;
					m_inst.view = view;
					m_inst.view.TurmEnd = string.Empty;
					m_inst.datamodel = new PvPRankingDataModel();

                    // Window close goes through onClickClose, which reports the result and clears
                    // the group.
                    m_inst.view.WinBase.ClosedDelegate += m_inst.onClickClose;
					m_inst.view.SetArrowState(false, false);
                    m_inst.cost = cost_limit;
					m_inst.Initialize(type, rookie, rookie_end_tm, onStart:onStartAction, onClosed:onCloseAction);
				}
				else
				{
					DestroyImmediate (win);
				}
			}
		}
		UIManager.EndGroup ();
	}

    /// <summary>
    /// now request load table
    /// リクエスト走らせる
    /// </summary>
    private void Update()
    {
        // Runs the paging countdown each frame.
        WaitRequestAllRanking();
    }
    
    private void SetPoolRquest() {
        // Restarts a 10-frame countdown. The All list is cleared right away unless a request is
        // already under way.
        waitFrame = 10;
        if(!datamodel.IsConnecting) {
            view.RankingAllData.panel.ClearItem();
        }
    }
    
    private void WaitRequestAllRanking() {
        // -1 means idle. From 10 it counts down to 0 on the tenth frame and loads the All list;
        // the next frame it reaches -1 and stops.
        if(waitFrame >= 0) {
            waitFrame--;
            if(waitFrame == 0) {
                LoadInfoList(PvPRankingView.TabType.All);
            }
        }
    }

    /// <summary>
    /// Loads the info list.
    /// </summary>
    /// <param name="type">All or Self.</param>
    private void LoadInfoList(PvPRankingView.TabType type, bool rookie = false) {

        // Stored before the request so callbackRankingList and the arrow handlers pick the panel
        // for this tab.
        this.type = type;

        // targetのNGUIパネルを先にセットしておく
        NGUIScrollPanel targetPanel = null;
		// Self reuses the All container object, and only the reward tab swaps containers.
		switch(this.type)
		{
		case PvPRankingView.TabType.All:
			targetPanel = view.RankingAllData.panel;
			view.RewardData.obj.SetActive(false);
			view.RankingAllData.obj.SetActive(true);
			break;
		case PvPRankingView.TabType.Self:
			targetPanel = view.RankingSelfData.panel;
			view.RewardData.obj.SetActive(false);
			view.RankingAllData.obj.SetActive(true);
			break;
		case PvPRankingView.TabType.Reward:
			targetPanel = view.RewardData.panel;
			view.RewardData.obj.SetActive(true);
			view.RankingAllData.obj.SetActive(false);
			break;
		}
		targetPanel.ClearItem();

		// 報酬タブだったら報酬リクエスト投げて終了する
		if (type == PvPRankingView.TabType.Reward)
        {
			// 報酬リクエスト処理
			// データあるなら通信しないで終了
			if (!rookie)
			{
				// A reward response already held is reused without a new request.
				if (datamodel.RespRankingReward == null)
				{
					datamodel.RequestGameRankingRewardInfo(callbackRankingReward, ErrorMessageHandler);
				}
				else
				{
					callbackRankingReward(true);
				}
			}
			else
			{
				if (datamodel.RespRookieReward == null)
				{
					datamodel.RequestGameRookieRewardInfo(callbackRookieReward, ErrorMessageHandler);
				}
				else
				{
					callbackRookieReward(true);
				}
			}
        }
        else if (type == PvPRankingView.TabType.Self)
        {
			// 一位はどれだけ先があるかわとないので0, 0で投げます
			datamodel.RequestGameRankingList(0, 0, callbackRankingList, ErrorMessageHandler);
        }
        else
        {
			// Requests 100-entry pages counted from 1: page 0 asks for 1 to 101, page 2 for 201 to
			// 301.
			int start = datamodel.NowPage * 100 + 1;
			int end = start + 100;
			datamodel.RequestGameRankingList(start, end, callbackRankingList, null);
		}
    }
    
    /// <summary>
    /// ランキング期間外（ランキング終了中）エラー処理. exceptionメッセージを表示して、画面を閉じる.
    /// </summary>
	private bool ErrorMessageHandler(ServerWebResponse response)
	{
        // Result codes 16007 and 16008 mean the ranking period has ended. The window records that,
        // shows the exception dialog and closes when it is dismissed. Returning true marks the
        // error as handled here.
        if (response.res == 16007 ||
			response.res == 16008) {
            // ランキング終了フラグをたてて、exception ダイアログ表示.
            resultMsg = CLOSED_MESSAGE.ERROR_REGULATION_FINISHED;
            NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, new ServerWebResponseException(response.exception.Message, response.res), delegate {
                    m_inst.view.WinBase.Close(SECommonDef.NONE, true);
            }, null);
			return true;
        }
		return false;
	}

    /// <summary>
    /// Raises the callback ranking reward event.
    /// </summary>
    /// <param name="success">Success.</param>
	private void callbackRankingReward(bool success)
	{
		if (!success)
		{
			return;
		}

		NGUIScrollPanel targetPanel = view.RewardData.panel;
		// もしグリッド使いたい場合は、リプレースの中でターゲットと次の数字知らせて自分で計算を行えば可能です
		targetPanel.ReplaceDelegate = (int pref, int next, GameObject go) => {
			PvPRankingRewardContainer container = go.GetComponent<PvPRankingRewardContainer>();
			container.SetInfo(datamodel.RespRankingReward.list[next], next, OnClickRank);
		};
		targetPanel.ClearItem();

		// セットの処理
		if (datamodel.RespRankingReward.list != null)
		{
			targetPanel.StartLoad(datamodel.RespRankingReward.list.Length, 0);
		}
		// Only the regular reward response sets the period end; the rookie callback leaves it
		// unchanged.
		view.TurmEnd = datamodel.RespRankingReward.end_tm;
		view.CostLimit = cost;
	}
    
    /// <summary>
    /// Raises the callback rookie reward event.
    /// </summary>
    /// <param name="success">Success.</param>
	private void callbackRookieReward(bool success)
	{
		if (!success)
		{
			return;
		}

		NGUIScrollPanel targetPanel = view.RewardData.panel;
		targetPanel.ReplaceDelegate = (int pref, int next, GameObject go) => {
			PvPRankingRewardContainer container = go.GetComponent<PvPRankingRewardContainer>();
			container.SetInfo(datamodel.RespRookieReward.list[next], next, OnClickRank);
		};
		targetPanel.ClearItem();

		// セットの処理
		if (datamodel.RespRookieReward.list != null)
		{
			targetPanel.StartLoad(datamodel.RespRookieReward.list.Length, 0);
		}
		view.CostLimit = cost;
	}
    
    /// <summary>
    /// Raises the callback ranking list event.
    /// </summary>
    /// <param name="success">Success.</param>
    private void callbackRankingList(bool success)
    {
        if (!success)
        {
			return;
		}

        // AllタブとSelfで変える
        NGUIScrollPanel targetPanel = null;
        // The panel is chosen by the tab stored in LoadInfoList when the request was sent.
        switch(type)
        {
        case PvPRankingView.TabType.All:
            targetPanel = view.RankingAllData.panel;
			break;

		case PvPRankingView.TabType.Self:
			targetPanel = view.RankingSelfData.panel;
            break;
        }
		// ここでリプレース先の処理書いておく
		targetPanel.ReplaceDelegate = (int pref, int next, GameObject go) => {
			PvPRankingContainer container = go.GetComponent<PvPRankingContainer>();
			container.SetInfo(datamodel.ResponseRankingList.list[next], next, OnClickRank);
		};
		targetPanel.ClearItem();
		view.TurmEnd = datamodel.ResponseRankingList.end_tm;

		// グローバル所持しているコスト条件を投げる
		view.CostLimit = cost;
        
		// 選択タブに寄って動作を変える
		if (type == PvPRankingView.TabType.Self)
		{
			// 自分のID探ってセルフのときはそのIDが見える範囲からスタートさせる
			int idx = Array.FindIndex(datamodel.ResponseRankingList.list, a => a.uid == PlayerContext.userID);
			if (idx < 0) {
				idx = 0;
			}

			// 開始位置はセルフだったら各データの行き先の数字をそのまま送ります
			targetPanel.StartLoad(datamodel.ResponseRankingList.list.Length, idx, false, false, NGUIScrollPanel.Alignment.CENTER);
		}
		else
		{
			// The All tab refreshes the arrows from the new page data and starts at the top.
			view.SetArrowState(datamodel.MaxPage > 1 && datamodel.NowPage > 0,
								datamodel.MaxPage > 1 && datamodel.NowPage < datamodel.MaxPage - 1);
			// その他は0をセットする
			targetPanel.StartLoad(datamodel.ResponseRankingList.list.Length, 0);
		}
	}
    
    /// <summary>
    /// クローズ押したとき処理
    /// ここでPanelを壊します
    /// </summary>
    /// <param name="window">Window.</param>
    private void onClickClose(WindowBase window)
    {
        // 元いた場所で聞けるようにしとく
        if (closeAction != null) {
            // Runs before ClearGroup removes the window.
            closeAction(resultMsg);
        }
        // 自分自身を消す
        // ※ closeをオーバーライドしてAction実行しようとしたらPanelごと破棄されたのでWindowBase.Closeの時点で呼んどくしかうまく行かなかった.
		UIManager.ClearGroup(Group);
    }

	/// <summary>
	/// ランキング欄, ランキング戦報酬欄のランキングタップしたときの先テーブルのをクリックを処理するときに
	/// ここでフックしてください
	/// </summary>
    /// <param name="id">単純に二つ行が分かれるので参照するときは比較演算しないとこない気がする</param>
	private void OnClickRank(int id)
	{
	}
}
