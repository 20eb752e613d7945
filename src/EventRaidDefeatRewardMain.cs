/*
 * Runs the reward sequence shown after a raid boss is defeated, as an additive scene.
 * CreateAdditiveScene loads the scene and calls Initialize, which stores the boss and the rank
 * from before the scene and asks the data component for the reward record. On success the steps
 * chain through closing callbacks: coin dialog, an optional friend-request dialog, the raid-point
 * dialog, one window per defeat reward, and an optional rare-boss animation followed by treasure
 * chests. Each dialog clears and rebuilds the same UI group, so only one is open at a time. Exit
 * hands the server's updated raid and chain-boss info to the end delegate and removes the scene.
 */
using System;
using System.Collections;
using UnityEngine;
using Heaven.Linq;

/// <summary>
/// レイド討伐後の報酬等シーン
/// </summary>
public class EventRaidDefeatRewardMain : SingletonBase<EventRaidDefeatRewardMain>
{
	public delegate void DelegateEndScene(bool isGetReward, SSvRaidInfo newRaidInfo, SSvRaidBossInfo newRaidBossInfo);

	/// <summary>
	/// 終了シーン
	/// </summary>
	private DelegateEndScene OnEndScene;

	/// <summary>
	/// こまごました通信関係
	/// </summary>
	private EventRaidDefeatRewardData data = null;

	/// <summary>
	/// シーン開始時のボス情報
	/// </summary>
	private SSvRaidBossInfo bossInfo = null;

	/// 処理制御
	private string m_groupName = string.Empty;
	private Procedure m_proc = new Procedure();

	/// <summary>
	/// シーン開始前のレイド順位
	/// </summary>
	private int nowRanking = 0;

	/// <summary>
	/// シーン開始後のレイド順位
	/// </summary>
	private int newRanking = 0;

	/// <summary>
	/// タッチブロッカーのdepth
	/// </summary>
	private int depthRejectPanel = 0;


	/// <summary>
	/// 加算シーン用生成メソッド
	/// </summary>
	/// <param name="raidBoss">レイドボス情報</param>
	/// <param name="dlgtEnd">終了シーン</param>
	public static EventRaidDefeatRewardMain CreateAdditiveScene(SSvRaidBossInfo raidBoss, int nowRanking, EventRaidDefeatRewardMain.DelegateEndScene dlgtEnd)
	{
		// Initialize sends the request only if OnSingletonAwake has already added the data
		// component, because it checks data for null.
		EventRaidDefeatRewardMain result = SceneManager.LoadAdditiveWithAttachCurrentScene(SceneManager.SceneList.EventRaidGetReward).GetComponent<EventRaidDefeatRewardMain>();
		result.Initialize(raidBoss, nowRanking);
		result.OnEndScene = dlgtEnd;
		return result;
	}

	/// <summary>
	/// Update関数
	/// </summary>
	void Update()
	{
		// 処理制御
		m_proc.Execute();
	}

	void SendMessageBack()
	{

	}

	// シーン開始時
	protected override void OnSingletonAwake()
	{
		m_groupName = "EventRaidDefeatRewardMain";
		// タッチブロッカーの設定
		UIManager.BeginGroup(m_groupName + "touch");
		// The touch blocker goes in its own "touch" group, so the dialogs' ClearGroup(m_groupName)
		// calls leave it in place. Its depth is stored so the treasure chest windows can be placed
		// one level above it.
		UIPanel panel = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Resources/Prefabs/Common/panel_touch_reject.prefab")).GetComponent<UIPanel>();
		UIManager.EndGroup();
		depthRejectPanel = panel.depth;

		// こまごました初期化
		data = gameObject.AddComponent<EventRaidDefeatRewardData>();
	}

	protected override void OnSingletonDestroy()
	{
		base.OnSingletonDestroy();

		// Both groups are cleared here: the current dialog group and the touch blocker group.
		UIManager.ClearGroup(m_groupName);
		UIManager.ClearGroup(m_groupName + "touch");
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="bossInfo"></param>
	void Initialize(SSvRaidBossInfo bossInfo, int nowRanking)
	{
		this.bossInfo = bossInfo;
		this.nowRanking = nowRanking;

		// サーバーから報酬を受け取る
		if (data != null)
		{
			// The server answer arrives in ResponseGetReward, which starts the dialog chain, or in
			// ErrorHandlerResponseGetReward, which ends the scene with no reward.
			data.RequestRecorad(
				bossInfo.boss_id,
				ResponseGetReward,
				ErrorHandlerResponseGetReward);
		}
	}

	/// <summary>
	/// 獲得報酬を見せるダイアログ
	/// </summary>
	private void DialogReward()
	{
		UIManager.ClearGroup(m_groupName);
		UIManager.BeginGroup(m_groupName);
		{
			// ダイアログ
			EventRaidGotRewardDialog view = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_result.prefab")).GetComponent<EventRaidGotRewardDialog>();
			// The OK button only closes the view; the next step is chosen in ClosedDelegate when
			// the window finishes closing.
			view.Init(this.bossInfo, data.response.coin, delegate()
			{
				view.Close();
			});
			view.ClosedDelegate = delegate(WindowBase wb)
			{
				// The friend-request step appears only when bossInfo.own is 1 and the helper list
				// is non-null and non-empty; otherwise the raid-point dialog comes next.
				if (bossInfo.own == 1 && data.AnyHelpAttacker != null && data.AnyHelpAttacker.Length > 0)
				{
					DialogFriendRequest();
				}
				else
				{
					DialogRankingPoint();
				}
			};
		}
		UIManager.EndGroup();
	}

	/// <summary>
	/// 助けた人にフレ申請を出すかどうかのダイアログ
	/// </summary>
	private void DialogFriendRequest()
	{
		UIManager.ClearGroup(m_groupName);
		UIManager.BeginGroup(m_groupName);
		{
			// ダイアログ
			EventRaidRequestFriendDialog view = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_helpfriend_window.prefab")).GetComponent<EventRaidRequestFriendDialog>();
			// This handler covers closing without sending a request, for example with the back
			// button, and moves on to the raid-point dialog.
			view.ClosedDelegate = delegate(WindowBase wb)
			{
				DialogRankingPoint();
			};
			view.Init(data.AnyHelpAttacker, delegate()
			{
				// The request path clears ClosedDelegate before closing, so DialogRankingPoint is
				// not started here. It is reached later through ResponseFriendOffer or
				// ErrorHandlerResponseFriendOffer, after the request completes.
				view.ClosedDelegate = null;
				view.Close();

				// 助けた人にフレ申請を出す
				int[] ids = data.AnyHelpAttacker.Select(a => a.uid);
				data.RequestFriendOffer(ids, ResponseFriendOffer, ErrorHandlerResponseFriendOffer);
			});
		}
		UIManager.EndGroup();
	}

	/// <summary>
	/// レイドポイントのダイアログ
	/// </summary>
	private void DialogRankingPoint()
	{
		UIManager.ClearGroup(m_groupName);
		UIManager.BeginGroup(m_groupName);
		{
			// ダイアログ
			EventRaidRankingPtDialog view = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load("Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_result_pt.prefab")).GetComponent<EventRaidRankingPtDialog>();
			// newRanking was filled from the response in ResponseGetReward before the chain
			// started, so the dialog compares the rank before the scene with the server's new
			// rank.
			view.Init(this.bossInfo, data.response.pt, nowRanking, newRanking, delegate()
			{
				view.Close();
			});
			view.ClosedDelegate = delegate(WindowBase wb)
			{
				DialogDefeatReward();
			};
		}
		UIManager.EndGroup();
	}

	/// <summary>
	/// レイド討伐報酬のダイアログ
	/// </summary>
	private void DialogDefeatReward()
	{
		// Defeat rewards come first and hand off to the rare reward themselves; if there are none,
		// the rare reward is checked directly, and otherwise the scene ends with getReward true.
		if (data.response.reward != null && 0 < data.response.reward.Length)
		{
			// レイド討伐報酬
			OpenDefeatReward(data.response.reward, 0);
		}
		else if (data.response.reward_rare != null)
		{
			// レアボス報酬
			CreateRareBossRewardGetAppear();
		}
		else
		{
			// 終了
			Exit(true);
		}

		// This runs after whichever branch was taken and removes the closed raid-point dialog's
		// group.
		UIManager.ClearGroup(m_groupName);
	}

	/// <summary>
	/// レイド討伐報酬
	/// </summary>
	private void OpenDefeatReward(SSvRaidRewardList[] rewards, int index)
	{
		// The reward list is walked recursively: each window's button callback opens index + 1,
		// and entries with prize_type NONE are skipped at once. For example [A, NONE, B] shows A,
		// skips 1, shows B, then index 3 falls through to the rare-reward check or Exit.
		if (rewards != null && index < rewards.Length)
		{
			if (rewards[index].prize_type != ItemDetailData.PrizeType.NONE)
			{
				SSvRaidRewardList prize = rewards[index];
				GetRewardWin.OpenWin(
					prize.prize_type,
					prize.prize_id,
					prize.prize_num,
					Localization.Get("EVENT_RAID_DEFEAT_REWARD_MESSAGE").Replace("[num]", prize.pt.ToString()),
					Localization.Get("REWARD_ADD_PRESENTBOX"),
					Localization.Get("EVENT_RAID_DEFEAT_REWARD_BUTTON"),
					(() => OpenDefeatReward(rewards, index + 1)),
					null);
			}
			else
			{
				OpenDefeatReward(rewards, index + 1);
			}
		}
		else if (data.response.reward_rare != null)
		{
			// レアボス報酬
			CreateRareBossRewardGetAppear();
		}
		else
		{
			// 終了
			Exit(true);
		}
	}

	/// <summary>
	/// レアボス報酬の登場演出生成
	/// </summary>
	private void CreateRareBossRewardGetAppear()
	{
		// The coroutine is started by its string name, so renaming ShowRareBossRewardGet would
		// break this call without a compile error.
		EventRaidRareBossRewardGetAppearView.Show(() => StartCoroutine("ShowRareBossRewardGet"));
	}

	/// <summary>
	/// レアボス報酬
	/// </summary>
	private IEnumerator ShowRareBossRewardGet()
	{
		// 報酬が無いなら終わり
		if (data.response.reward_rare == null)
		{
			// 終了
			Exit(true);
			yield break;
		}

		// 1つずつ開ける
		foreach (SSvRaidRewardRare rare in data.response.reward_rare)
		{
			// 閉じたかフラグ
			bool closed = false;
			// The chest sound is delayed 0.5 s through Invoke by method name, timed against the
			// chest window opening.
			Invoke("PlaySEShowRareBossRewardGet", 0.5f);
			// Each chest window is placed at depthRejectPanel + 1, so it sits above the touch
			// blocker. Its close callback sets closed, and the loop below polls once per frame, so
			// the chests open one after another.
			TreasureChestOpenView.OpenWin(
				rare.prize_type,
				rare.prize_id,
				rare.prize_num,
				rare.box_type,
				() => closed = true,
				true, depthRejectPanel + 1);

			// 閉じるまで待つ
			while (closed == false)
			{
				yield return new WaitForEndOfFrame();
			}
		}

		// 終了
		Exit(true);
	}
	private void PlaySEShowRareBossRewardGet()
	{
		SeManager.PlaySE(SECommonDef.OPEN_CONTAINER, false);
	}

	/// <summary>
	/// 終了処理まとめ
	/// </summary>
	private void Exit(bool getReward)
	{
		if (OnEndScene != null)
		{
			SSvRaidInfo newRaidInfo = null;
			if (getReward)
			{
				// The updated raid info is passed only when getReward is true; the error path
				// sends null.
				newRaidInfo = data.response.raid_info;
			}
			SSvRaidBossInfo newRaidBossInfo = data.response.chain_boss_info;
			// A chain boss with boss_id 0 is treated as no boss.
			if (newRaidBossInfo != null && newRaidBossInfo.boss_id == 0)
			{
				// ボス情報が無い場合も初期値で返ってくるのでnullにしておく
				newRaidBossInfo = null;
			}

			OnEndScene(getReward, newRaidInfo, newRaidBossInfo);
		}

		// シーン終了
		SceneManager.RemoveScene(this.name);
	}


	/// <summary>
	/// サーバーからレイドの報酬を受け取るのが成功した
	/// </summary>
	private void ResponseGetReward(bool success, ServerWebResponse resp)
	{
		if (success)
		{
			//同名のメンバがあるので参照を(object)で切っておく
			var response = (object)resp as GameRaidRecordResponse;
			
			// The new rank comes from the response's raid_info.raid_rank; when success is false
			// this method does nothing.
			newRanking = response.raid_info.raid_rank;
			DialogReward();
		}
	}

	/// <summary>
	/// サーバーからレイドの報酬を受け取るのが失敗した
	/// </summary>
	private bool ErrorHandlerResponseGetReward(ServerWebResponse resp)
	{
		NetworkExceptionDialog.Request(
			NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, resp.exception,
			() => {
				bool getReward = false;
				// A failed reward request closes the scene through Exit(false) after the user
				// dismisses the network error dialog.
				Exit(getReward);
			});
		return true;
	}

	/// <summary>
	/// サーバーから助けてくれた人にフレ申請を送るのが成功した
	/// </summary>
	private void ResponseFriendOffer(bool success, ServerWebResponse resp)
	{
		if (success)
		{
			// A successful friend offer resumes the chain at the raid-point dialog.
			DialogRankingPoint();
		}
	}

	/// <summary>
	/// サーバーから助けてくれた人にフレ申請を送るのが失敗した
	/// </summary>
	private bool ErrorHandlerResponseFriendOffer(ServerWebResponse resp)
	{
		NetworkExceptionDialog.Request(
			NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, resp.exception,
			() => DialogRankingPoint());
		return true;
	}
}
