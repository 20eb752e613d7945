/*
 * Singleton component that holds the server state of a "gekitai" map event while its screens are
 * open. It fetches the event, the per-detail bonus, reward, mission and recommended data through
 * one connector, caches each response, and clears those caches when the selected detail or the
 * battle result changes. GoBattle sends the chosen team and stores the result. It then turns that
 * result's log into BattleData segments, and BattleData is published only after every queued
 * cut-in asset has loaded. The chosen team is saved to indexed preference keys on destroy and read
 * back lazily through CardList.
 */
using UnityEngine;
using System.Collections.Generic;
using Heaven;

/// <summary>
/// 撃滅マップイベントに関するデータ
/// </summary>
public class DefeatEventData : MonoBehaviour
{
	/// <summary>撃滅マップイベント</summary>
	public SSvGekitaiEvent Event { get; private set; }
	/// <summary>撃滅マップイベントメニューレスポンス</summary> 
	public GameGekitaiEventResponse EventResponse { get; private set; }

	/// <summary>エントリー中の詳細データ</summary>
	public SSvGekitaiEventDetail Entry { get; private set; }
	/// <summary>選択中の詳細データ</summary>
	public SSvGekitaiEventDetail Detail { get; private set; }

	/// <summary>ボーナス情報取得リスポンス</summary>
	public GameGekitaiEntryBonusResponse BonusInfo { get; private set; }
	/// <summary>撃滅マップ詳細リザルトレスポンス</summary>
	public GameGekitaiPlayResponse Result { get; private set; }
	/// <summary>バトルリザルト(報酬)レスポンス</summary>
	public GameGekitaiBattleResultRewardInfoResponse Reward { get; private set; }

	/// <summary>撃滅マップ戦闘情報（撃滅バトルメイン）</summary>
	public List<DefeatBattleMain.BattleData> BattleData { get; private set; }

	/// <summary>選択済みデータ</summary>
	public List<SSvCard> CardList
	{
		get
		{
			// Loaded from the saved preference keys on the first read only. After that, the cached
			// list or one set by SetCardList is returned, so later saves are not re-read.
			if (cardList == null)
			{
				cardList = GetSaveCardList();
			}
			return cardList;
		}
	}

	/// <summary>最新のカードリスト</summary>
	private List<SSvCard> cardList;

	/// <summary>
	/// 【撃滅】カードリストの全データ 【カードUID SSvGekitaiCard】
	/// </summary>
	public Dictionary<long, SSvGekitaiCard> GekitaiCardList;

	/// <summary>
	/// 撃滅のスキルボーナス一覧データ
	/// </summary>
	public Dictionary<string, SSvGekitaiSkillBonusDetail[]> Ability;

	// 撃滅の世界戦線マップでは１回の編成で復帰可能なユニットは２０体のみ
	private const int TeamUnitMax = 20;

	/// <summary>
	/// Cleared by InitEvent, so the mission list is fetched again after each event refresh.
	/// </summary>
	private GameGekitaiMissionListResponse Mission;

	/// <summary>
	/// Cleared when the selected detail changes, after UpdateDetailUser, and whenever
	/// GetSupplyingTime drops an expired unit, so the next GetRecommendedCardList call asks the
	/// server again.
	/// </summary>
	private List<SSvCard> Recommended;

	/// <summary>ユニット再出撃の時間</summary>
	private Dictionary<long, long> SupplyInfo;

	/// <summary>
	/// 通信制御クラス
	/// </summary>
	private ConnectBase connector = new ConnectBase();

	#region UI関連
	private const string m_PATH_DEFEAT_BONUS_WIN = "Assets/Design/MenuUI/MenuFlow/RepulsionEvent/Prefab/panel_re_window_bonus.prefab"; // ボーナス一覧ウィンドウのパス
	private const string m_PATH_DEFEAT_REWARD_WIN = "Assets/Design/MenuUI/MenuFlow/RepulsionEvent/Prefab/repulsion_event_reward_window.prefab"; // 報酬一覧ウィンドウのパス
	private const string m_PATH_DEFEAT_MISSION_WIN = "Assets/Design/MenuUI/MenuFlow/Map/Event/Prefab/panel_event_reward_window.prefab"; // ミッションウィンドウのパス
	/// <summary>
	/// Lets only one reward, bonus or mission window open at a time. It is set before the request,
	/// and cleared on a request error or by CloseWindow.
	/// </summary>
	private bool open_dialog;
	/// <summary>
	/// Starts true, so ClearUnitCache reports true once per instance.
	/// </summary>
	private bool clear_unit_cache = true;

	/// <summary>
	/// Row 0 is passed to the mission window title and row 1 to the reward window title.
	/// </summary>
	private readonly string[][] reward_key = new string[][] {
		new string[]{ "DEFEAT_MISSION_TITLE", "DEFEAT_MISSION_TEXT", "DEFEAT_NOW_POINT" },
		new string[]{ "DEFEAT_REWARD_TITLE", "DEFEAT_REWARD_TEXT", "DEFEAT_NOW_POINT" },
	};
	/// <summary>
	/// Preference key holding the last event flag already acknowledged.
	/// </summary>
	private static readonly string open_key = "defeat_event_open";
	#endregion

	/// <summary>最後に押したカードリストのセーブキー</summary>
	public static readonly string SAVE_KEY = "defeat_team_formation_key";

	/// <summary>
	/// Returns true when ev_flg is positive and differs from the stored value, and remembers ev_flg
	/// so the next Init persists it. For example, with 3 stored and ev_flg 4, this returns true and
	/// keeps 4. After Init has saved 4, a call with 4 returns false. The call itself writes
	/// nothing.
	/// </summary>
	public static bool isFirstTime(int ev_flg)
	{
		if (ev_flg <= 0) return false;
		int n = SystemFunction.LoadInt(open_key, 0);
		if (n != ev_flg) event_flg = ev_flg;
		return (n != ev_flg);

	}

	/// <summary>
	/// Static, so a value found by isFirstTime survives until an instance's Init saves it. Zero
	/// means nothing is pending.
	/// </summary>
	private static int event_flg;
	private static void SaveEventFlg()
	{
		// Skipping non-positive values keeps a missing flag from overwriting the stored one.
		if (event_flg <= 0) return;
		SystemFunction.SaveInt(open_key, event_flg);
		event_flg = 0;
	}

	public bool ClearUnitCache
	{
		get
		{
			// Read-and-reset: the first read returns true and every later read on this instance
			// returns false.
			bool flg = clear_unit_cache;
			clear_unit_cache = false;
			return flg;
		}
	}

	#region 初期化
	public static DefeatEventData Instance { get; private set; }

	private bool duplicate;

	private void Awake()
	{
		// Only the first instance initialises. A later one is marked and destroyed in Start, and
		// leaves Instance pointing at the first.
		if (Instance == null)
		{
			Instance = this;
			Init();
		}
		else
		{
			duplicate = true;
		}
	}

	private void Start()
	{
		if (duplicate)
		{
			Destroy(gameObject);
		}

		// Paired with BattleFinalize in OnDestroy. A duplicate also runs both, because Start
		// continues after Destroy is requested.
		SeManager.BattleInitialize();
	}

	private void Update()
	{
		// Checked every frame, so once MyPage exists the object is destroyed, which in turn saves
		// the team in OnDestroy.
		if (SceneManager.IsExistScene(SceneManager.SceneList.MyPage))
		{ // マイページにもどったときにイベントがおわってる
			Destroy(gameObject);
		}
	}

	private void OnDestroy()
	{
		// The team is written before pending requests are cancelled.
		SaveCardList();
		connector.Abort();

		SeManager.BattleFinalize();
	}

	/// <summary>
	/// イベントデータ初期化
	/// </summary>
	public void Init()
	{
		// The pending flag is saved first. The event request is asynchronous, so Event and Entry
		// are filled later in InitEvent. Detail is reset without clearing its caches, because
		// Detail is null at this point and SetDetail short-circuits.
		SaveEventFlg();
		GetEvent();
		SetDetail(null);
	}

	/// <summary>
	/// 受け取ったレスポンスの値からイベントデータを初期化
	/// </summary>
	/// <param name="resp"></param>
	private void InitEvent(GameGekitaiEventResponse resp)
	{
		// Entry becomes the first detail whose user gauge is above zero and whose entry flag is
		// set. It stays null when none matches, which OpenDetail treats as a first entry.
		EventResponse = resp;
		Event = resp.event_data;
		Entry = null;
		foreach (var d in resp.detail_list)
		{
			var u = d.detail_user;
			if (u.gauge_now <= 0) continue;
			if (u.is_entry > 0)
			{ // エントリー中
				Entry = d;
				break;
			}
		}

		// 新しいボーナスを受け取ったタイミングでまた参照するかも
		Mission = null;

		// The card and bonus dictionaries are requested only while still null, so a failed request
		// is retried on the next event refresh.
		if (GekitaiCardList == null)
			GetUserGekitaiCardList();
		if (Ability == null)
			GetAbilityBonusList();
	}

	/// <summary>
	/// 詳細データセット
	/// </summary>
	/// <param name="dt"></param>
	private void SetDetail(SSvGekitaiEventDetail dt)
	{
		// Per-detail caches are dropped when no detail was selected or the detail id changes. With
		// Detail null the comparison is skipped, so dt may be null only then.
		if (Detail == null || dt.detail_base.detail_id != Detail.detail_base.detail_id)
		{ // 詳細情報が変わったらリザルトもリセットする(てか、同じものは選べんからいいけど・・・)
			Result = null;
			Reward = null;
			BonusInfo = null;
			Recommended = null;
		}
		Detail = dt;
	}

	/// <summary>
	/// バトルリザルトより、詳細情報の変更を行う
	/// </summary>
	public void UpdateDetailUser()
	{
		// Needs a Result from GoBattle. Reward and Recommended are dropped so the updated user
		// state is fetched afresh.
		Detail.detail_user = Result.detail_user;
		Reward = null;
		Recommended = null;
	}

	public void SetCardList(List<SSvCard> list)
	{
		cardList = list;
	}
	#endregion

	#region 撃滅イベント通信処理

	private bool request;

	/// <summary>
	/// イベント情報(初期化時に必要)を取得
	/// </summary>
	public void GetEvent()
	{
		// Blocks overlapping event requests. The flag is cleared on completion, success or not,
		// and in the error handler.
		if (request) return;

		request = true;
		EventResponse = null;
		connector.Request(
			GameGekitaiEventRequest.Create(),
			(bool success, ServerWebResponse resp) =>
			{
				if (success && resp is GameGekitaiEventResponse)
				{
					InitEvent(resp as GameGekitaiEventResponse);
				}
				request = false;
			},
			connectCommonError: true,
			errorMessageHandler: (resp) => {
				request = false;
				ErrorHandlerResponse(resp);
				return true;
			}
		);
	}

	/// <summary>
	/// チーム編成を保存し、マイページを経由して撃滅マップ戦闘へ移動するためのリザルト(GameGekitaiPlayResponse)を取得する
	/// /game/gekitai/play
	/// </summary>
	/// <param name="card_list"></param>
	public void GoBattle(List<SSvCard> card_list, System.Action dlg)
	{
		// Result and BattleData are cleared first, so callers can wait for BattleData to turn
		// non-null for this battle.
		SetCardList(card_list);
		Result = null;
		BattleData = null;

		var uid_list = new List<long>();
		foreach (var c in card_list)
		{
			uid_list.Add(c.uniq_id);
	    }
	    
	    
		connector.Request(
			GameGekitaiPlayRequest.Create(Event.gekitai_id, Detail.detail_base.detail_id, uid_list.Count, uid_list.ToArray()),
			(bool bl, ServerWebResponse resp) =>
			{
				// Success is judged by the response code, not by the callback's flag.
				if (resp.res == 0)
				{
					Result = resp as GameGekitaiPlayResponse;

					if (Result != null && Result.unit_info_list != null && Event != null)
					{
						bool flg = false;
						// A stored event id that differs from this event cancels the old alarms
						// and forces a reschedule. Otherwise a reschedule happens only when
						// EnableNextGekitaiSetUp returns true.
						if (Event.gekitai_id != LocalPushContext.LoadGekitaiEventID())
						{
							flg = true;
							LocalPushManager.GekitaiCansel();//別のイベントIDが存在しているのでキャンセル
						}
						if (!flg)
						{//次のアラームがセットされていなければセットする
							flg = LocalPushManager.EnableNextGekitaiSetUp();
						}
						if (flg)
						{
							// The default is kept when the unit list is empty. Otherwise lt
							// becomes the smallest restart_time, for example 120 from times 300
							// and 120. If CurrentTime + 120 passes term_en, lt becomes 0.
							int lt = 21600;
							if (Result.unit_info_list != null && Result.unit_info_list.Length > 0)
							{
								lt = int.MaxValue;
								foreach (var u in Result.unit_info_list)
								{
									lt = Mathf.Min(u.restart_time, lt);
								}
								if (TimeManager.CurrentTime + lt > Event.term_en) //撃滅期間終了後ならば0とする
								{
									lt = 0;
								}
							}
							LocalPushContext.SaveGekitaiEventID(Event.gekitai_id);
							LocalPushManager.UpdateGetkitaiTimeMax(lt);
						}
					}
					// Clearing SupplyInfo makes the next RequestPartySelect fetch fresh restart
					// times. The reward call fills the Reward cache only if it is empty.
					SupplyInfo = null;
					RequestRewardInfo(null, null);

					// dlg runs before the battle data is built, so BattleData is still null inside
					// it.
					if (dlg != null) dlg();

					MakeBatttleData(Result.result_info_list);
				}
			},
			connectCommonError: true,
			errorMessageHandler: ErrorHandlerResponse
		);
	}

	/// <summary>
	/// 撃滅バトル演出データ生成
	/// </summary>
	/// <param name="info"></param>
	private void MakeBatttleData(SSvGekitaiResultInfo[] info)
	{
		// Splits the result log into segments. A separator entry closes the current segment and
		// opens a new one. The 10005 entry closes the last segment and stops. A segment still open
		// when the log ends without that entry is not added.
		var data = new List<DefeatBattleMain.BattleData>();

		var battle = new DefeatBattleMain.BattleData();
		// Only the first segment gets the helper units; segments created later start without them.
		battle.friends = Instance.Result.help_unit_list;
		foreach (var i in info)
		{

			//区切りタイプ
			if (i.text1_id == 10003)
			{
				data.Add(battle);
				battle = new DefeatBattleMain.BattleData();
			}
			else if (i.text1_id == 10004)
			{
				battle.StartEnemyAttack();
			}
			else if (i.text1_id == 10005)
			{
				data.Add(battle);
				break;
			}

			// A missing message id falls back to "{0}", so the text is the bare parameter.
			var bd1 = System.Array.Find(DataContext.msg_gekitai_base, (b) => { return b.id == i.text1_id; });
			var bd2 = System.Array.Find(DataContext.msg_gekitai_base, (b) => { return b.id == i.text2_id; });

			string fmt1 = bd1 == null ? "{0}" : bd1.message;
			string fmt2 = bd2 == null ? "{0}" : bd2.message;

			string text1 = string.Format(fmt1, i.param1_str);
			string text2 = string.Format(fmt2, i.param2_str);

			// The branches are exclusive and checked in order, so an entry that matches an earlier
			// damage check never reaches the skill or cut-in handling.
			if (i.text1_id == 20006)
			{
				battle.damage_enemy = i.param2_str;
			}
			else if (i.text2_id == 50003)
			{
				battle.damage_enemy = i.param2_str;
			}
			else if (i.text1_id == 20007)
			{
				battle.damage_player = i.param2_str;
			}
			else if (i.info_type == 3)
			{ // スキル
				var b = System.Array.Find(DataContext.skill_gekitai, (g) => { return g.id == i.base_id; });
				if (b != null)
				{
					// A skill with this release condition closes the enemy-attack phase opened by
					// StartEnemyAttack.
					if (b.cond1_type == (int)SkillGekitai.COND1.PILOT_BE_RELESED)
					{
						battle.EndEnemyAttack();
					}
					battle.AddAbility(new DefeatBattleMain.AbilityInfo(b.icon, string.Format("{0} {1}", text2, b.name)));

					if (b.icon == "heal_base")
					{
						// prm1_val is truncated to int for the heal amount.
						battle.heal = (int)b.prm1_val;
					}
				}
			}
			else if (i.text2_id == 50001 || (i.text1_id >= 20002 && i.text1_id <= 20005))
			{ // パイロットスキル or オメガスキル
				// Units missing from GekitaiCardList get no cut-in. getCutInData also queues the
				// assets the cut-in needs.
				var d = getCutInData(i.uniq_id);
				if (d != null)
				{
					battle.AddCutIn(d);
				}			
			}
		}

		// When DownloadStart returns false, loading waits at once. Otherwise it waits in the
		// completion callback, after the queued downloads.
		if (!AssetBundleDownload.Instance.DownloadStart((e) =>
		{
			StartCoroutine(LoadWait(data));
		}))
		{
			StartCoroutine(LoadWait(data));
		}
	}

	private System.Collections.IEnumerator LoadWait(List<DefeatBattleMain.BattleData> data)
	{
		// BattleData stays null until no asset bundle load is in progress, so consumers can poll
		// it.
		yield return new WaitWhile(() => AssetBundleLoad.Instance.IsLoad);
		BattleData = data;
	}

	/// <summary>
	/// カットイン演出に使用するデータの作成
	/// </summary>
	/// <param name="uid"></param>
	/// <returns></returns>
	private DefeatBattleMain.CutInData getCutInData(long uid)
	{
		var list = Instance.GekitaiCardList;
		// Null when the unit is not among the event cards, so the caller adds no cut-in.
		if (!list.ContainsKey(uid))
		{
			return null;
		}

		var card = list[uid];

		SSvUnitBaseData u = DataContext.GetUnitBaseData(card.bid);

		var d = new DefeatBattleMain.CutInData();

		d.uniq_id = uid;
		d.card_id = card.bid;

		d.jobType = global::BattleData.BattleDataUtil.GetJobType(u.role);

		d.pilotName = u.p_nick;
		d.skillName = string.Empty;
		d.skillText = string.Empty;
		d.pilotTextureName = u.img_p;
		d.pilotLive2dName = u.live2d;
		d.movieName = u.movie;

		d.voice_id = 0;
		d.voice_name = string.Empty;
		d.omega = false;
		int f = card.btl_finish;
		var s = DataContext.GetSkillFinisherBaseData(f);
		d.skillName = s.name;

		// Picks the saying matching the finisher's slot, for example skl_f2s when f equals skl_f2.
		// Any finisher that matches neither of the first two slots uses skl_f3s.
		int voice_id = f == u.skl_f1 ? u.skl_f1s : f == u.skl_f2 ? u.skl_f2s : u.skl_f3s;

		int chip_id = card.p_chip_bid;
		// The pilot chip in the currently selected team takes precedence over the one on the
		// server card.
		if (cardList != null)
		{
			var selected = cardList.Find((t) => t.uniq_id == uid);
			if (selected != null)
			{
				chip_id = selected.p_chip_bid;
			}
		}
		var p = DataContext.GetPilotChipBaseData(chip_id,true);
		if (p != null)
		{
			d.pilotLive2dName = p.live2d;
			d.pilotTextureName = p.image;
			// The card's own image and Live2D names override the chip's when they are not empty.
			if (!string.IsNullOrEmpty(card.image))
			{
				d.pilotTextureName = card.image;
			}
			if (!string.IsNullOrEmpty(card.live2d))
			{
				d.pilotLive2dName = card.live2d;
			}
			// Chips with voice enabled supply the voice id. When chip detail data exists for this
			// unit, they also supply the serif for the matching finisher slot and a cue name such
			// as "skill_12_34" for unit 12 and finisher 34.
			if (p.voice == 1)
			{
				d.voice_id = p.pilot_chip_id;

				var finisher = DataContext.GetSkillFinisherBaseData(f);

				var b = DataContext.GetPilotChipDetailBaseData(p.pilot_chip_id, u.id);
				if (b != null)
				{
					d.voice_id = p.pilot_chip_id;
					if (finisher.id == u.skl_f1)
					{
						voice_id = b.serif1_id;
					}
					if (finisher.id == u.skl_f2)
					{
						voice_id = b.serif2_id;
					}
					if (finisher.id == u.skl_f3)
					{
						voice_id = b.serif3_id;
					}

					d.voice_name = string.Format("skill_{0}_{1}", u.id, finisher.id);
				}
			}
		}

		var saying = DataContext.GetSayingBaseData(voice_id);
		if (saying != null)
		{
			// A non-empty saying is wrapped in 『』, and an empty one leaves skillText empty.
			d.skillText = string.IsNullOrEmpty(saying.say) ? string.Empty : "『" + saying.say + "』";
		}


		// Every asset the cut-in may use is queued before the data is returned, so LoadWait covers
		// them.
		AddDownloadList(global::BattleData.AssetInfo.File(TextureUtil.GetFileFullPath(TextureUtil.Path.PILOT_CUTIN_L, d.pilotTextureName)));
		AddDownloadList(global::BattleData.AssetInfo.File(AssetPathUtil.PilotToLive2dModelPath(d.pilotLive2dName)));
		AddDownloadList(global::BattleData.AssetInfo.File(AssetPathUtil.PilotToLive2dTexturePath(d.pilotLive2dName)));
		AddDownloadList(global::BattleData.AssetInfo.File(AssetPathUtil.PilotToLive2dMotionPath(d.pilotLive2dName)));
		// カットインムービー
		AddDownloadList(global::BattleData.AssetInfo.File(AssetPathUtil.CutinMovieNameToFullPath(d.movieName)));

		// オメガスキル用ムービー
		if (s != null && !s.omega_movie.IsNullOrEmpty())
		{
			int[] omega_index = s.ToMovieIndex();
			// Multiple indexes queue one continuation movie each; otherwise the single omega movie
			// is queued.
			if (omega_index != null && omega_index.Length > 0) // 複数ファイルある場合のケアする必要がある
			{
				for (int ii = 0; ii < omega_index.Length; ii++)
				{
					int movieIndex = omega_index[ii];
					AddDownloadList(global::BattleData.AssetInfo.File(AssetPathUtil.CutinMovieContinueNameToFullPath(s.omega_movie, movieIndex)));
				}
			}
			else
			{
				AddDownloadList(global::BattleData.AssetInfo.File(AssetPathUtil.CutinMovieNameToFullPath(s.omega_movie)));
			}
		}

		// ボイス用CueSheet
		if (d.voice_id > 0)
		{
			AddDownloadList(global::BattleData.AssetInfo.File(AssetPathUtil.PilotChipIDToCueSheetPath(d.voice_id)));
		}
		return d;
	}

	private void AddDownloadList(BattleData.AssetInfo info)
	{
		var dd = ABD.GetDataFullPath(info.DataName);
		// Unknown paths are skipped. When AddDownload returns false, the bundle is loaded directly
		// and loading starts.
		if (dd != null && !AssetBundleDownload.Instance.AddDownload(dd, true))
		{
			AssetBundleLoad.Instance.AddLoad(dd);
			AssetBundleLoad.Instance.LoadStart();
		}
	}
	#endregion

	#region 復帰ユニットの取得関連
	/// <summary>
	/// 復帰待ち中か(cardInfo.uniq_id)
	/// </summary>
	/// <returns>true:復帰待ち中 / false:それ以外</returns>
	public bool IsSupplying(long uid)
	{
		// False both for unknown units (-1) and for expired ones (0 or less).
		return GetSupplyingTime(uid) > 0;
	}

	/// <summary>
	/// uidのユニットが出撃するまでの経過時間を秒数で取得
	/// </summary>
	/// <param name="uid"></param>
	/// <returns>uidが不正な場合は-1を返し、経過時間の残りが0以下の場合はその値を返す</returns>
	public long GetSupplyingTime(long uid)
	{
		long time = -1;
		if (SupplyInfo == null) return time;

		if (SupplyInfo.ContainsKey(uid))
		{
			// This read has a side effect. For example, with 1000 stored and CurrentTime 900 it
			// returns 100. At CurrentTime 1000 it returns 0, removes the entry and clears
			// Recommended, so the next call returns -1.
			time = SupplyInfo[uid] - TimeManager.CurrentTime;
			if( time <= 0 )
            {
				SupplyInfo.Remove(uid);//死亡判定になるユニットは派遣出来なくなるのでリストから外しておく
				Recommended = null; // キャッシュクリア
			}
		}
		return time;
	}

	/// <summary>
	/// 出撃可能フラグ設定
	/// </summary>
	/// <param name="list"></param>
	private void SetSupplyInfo(SSvGekitaiUnitInfo[] list)
	{
		// The restart moment is last_time plus restart_time. Dictionary.Add throws if a uid
		// appears twice.
		SupplyInfo = new Dictionary<long, long>();
		foreach (var u in list)
		{
			SupplyInfo.Add(u.uid, u.last_time + u.restart_time);
		}
	}

	#endregion

	#region カードリスト取得
	/// <summary>
	/// 編成画面用にユニットの復活時間情報を取得する
	/// </summary>
	public void RequestPartySelect(System.Action dlg, System.Action err = null)
	{
		// When times are already cached, dlg runs synchronously and no request is sent. Both Event
		// and Detail must be set.
		if (SupplyInfo != null)
		{
			if (dlg != null) dlg();
			return;
		}

		connector.Request(
			GameGekitaiPartySelectRequest.Create(Event.gekitai_id, Detail.detail_base.detail_id),
			(bool success, ServerWebResponse resp) =>
			{
				if (success && resp is GameGekitaiPartySelectResponse)
				{ //OKの場合
					GameGekitaiPartySelectResponse r = resp as GameGekitaiPartySelectResponse;

					// 復活までの時間をセット
					SetSupplyInfo(r.unit_info_list);

					if (dlg != null) dlg();
				}
			},
			connectCommonError: true,
			errorMessageHandler: (resp) =>
			{
				if (err != null) err();
				ErrorHandlerResponse(resp);
				return true;
			}
		);
	}
	#endregion

	#region 詳細関連操作

	/// <summary>
	/// 詳細を開く時にイベントデータをセットして詳細ダイアログを開く
	/// </summary>
	/// <param name="data"></param>
	public void OpenDetail(SSvGekitaiEventDetail data)
	{
		SetDetail(data);
		// No active entry means this is a first entry, which the team-formation button confirms
		// before moving on.
		bool first = Entry == null;
		
		DefeatDetailDialog.Open(data, first
			, () => // 報酬登録
			{
				Heaven.ToolLog.SetLogAction((int)ActionLog.DefeatDetailReward);
				OpenRewardWindow();
			}, () => // ボーナス登録
			{
				Heaven.ToolLog.SetLogAction((int)ActionLog.DefeatDetailBonus);
				OpenBonusWindow();
			}, () => // ランキング登録
			{
				Heaven.ToolLog.SetLogAction((int)ActionLog.DefeatDetailRanking);
				OpenRankingWindow();
			}, () => //「チームを編成する」登録
			{
				if (first)
				{
					string str = string.Format(Localization.Get("DEFEAT_DETAIL_FIRST_CONFIRMATION"), data.detail_base.seiryoku_name);
					CommonDialog.ShowYesNoDialog(null, str, Localization.Get("DEFEAT_BUTTON_CANCEL"), Localization.Get("DEFEAT_BUTTON_OK"), null, GoTeamFormation);
				}
				else
				{
					GoTeamFormation();
				}
			}
		);
	}

	private void GoTeamFormation()
	{
		Heaven.ToolLog.SetLogAction((int)ActionLog.DefeatDetailEncount);
		// 強化画面を消す
		ChangeEnhanced();

		// チーム編成へ移動
		SceneManager.ReturnToScene(SceneManager.SceneList.DefeatTeamFormation);

	}

	#endregion

	#region 報酬・ボーナス・ミッション・ランキング関連

	/// <summary>
	/// GameGekitaiMissionListResponse
	/// /game/gekitai/mission_list
	/// ・報酬一覧とポイント情報、記録ポイントを取得する
	/// ・レスポンスで取得した各ポイント情報を元にバーの表示倍率を確定する
	/// </summary>
	/// <param name="dlg"></param>
	/// <param name="err"></param>
	private void RequestMissionList(System.Action<GameGekitaiMissionListResponse> dlg, System.Action err)
	{
		if (Mission != null)
		{
			// The cache lives until InitEvent clears it.
			if (dlg != null) dlg(Mission);
			return;
		}

		connector.Request(
			GameGekitaiMissionListRequest.Create(Event.gekitai_id),
			(bool success, ServerWebResponse resp) =>
			{
				if (success && resp is GameGekitaiMissionListResponse)
				{
					Mission = resp as GameGekitaiMissionListResponse;
					if (dlg != null) dlg(Mission);
				}
			},
			connectCommonError: true,
			errorMessageHandler: (resp) =>
			{
				if (err != null) err();
				ErrorHandlerResponse(resp);
				return true;
			}
		);
	}

	/// <summary>
	/// ミッション画面を表示
	/// </summary>
	public void OpenMissionWindow(GameObject go)
	{
		if (open_dialog) return;

		open_dialog = true;

		GameObject dlgObj = null;

		// gekitai_event_id: 撃滅期間のid
		RequestMissionList((resp) => // GameGekitaiMissionListResponse
			{

				dlgObj = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_PATH_DEFEAT_MISSION_WIN));

				var dlg = dlgObj.GetComponentInChildren<EventRewardListDialog>();
				dlg.ClosedDelegate = (wb) =>
				{
					CloseWindow(dlgObj);
				};
				int sum = 0;
				// The points of every detail are summed, each cast to int before adding.
				foreach (var det in EventResponse.detail_list)
				{
					sum += (int)det.detail_user.pt_total;
				}
				dlg.DrawDefeatTitle(sum, reward_key[0], resp.pt_border);
				dlg.OpenedDelegate = (w) =>
				{
					dlg.DrawList(resp.mission_list); // ミッションの一覧生成
				};
				dlg.Open();
			}, () =>
			{
				open_dialog = false;
			}
		);
	}

	private void RequestRewardInfo(System.Action<GameGekitaiBattleResultRewardInfoResponse> dlg, System.Action err)
	{
		// Filled here or by the GoBattle prefetch. It is cleared by SetDetail when the detail
		// changes and by UpdateDetailUser.
		if (Reward != null)
		{
			if (dlg != null) dlg(Reward);
			return;
		}

		connector.Request(
			GameGekitaiBattleResultRewardInfoRequest.Create(Event.gekitai_id, this.Detail.detail_base.detail_id),
			(bool success, ServerWebResponse resp) =>
			{
				if (success && resp is GameGekitaiBattleResultRewardInfoResponse)
				{ //OKの場合
					Reward = resp as GameGekitaiBattleResultRewardInfoResponse;
					if (dlg != null) dlg(Reward);
				}
			},
			connectCommonError: true,
			errorMessageHandler: (resp) =>
			{
				if (err != null) err();
				ErrorHandlerResponse(resp);
				return true;
			}
		);
	}

	public void OpenRewardWindow()
	{
		if (open_dialog) return;

		open_dialog = true;

		GameObject dlgObj = null;
		RequestRewardInfo((resp) =>
		{
			dlgObj = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_PATH_DEFEAT_REWARD_WIN));

			var dlg = dlgObj.GetComponentInChildren<DefeatRewardListDialog>();
			dlg.ClosedDelegate = (wb) =>
			{
				CloseWindow(dlgObj);
			};
			// The reward window gets 0 points and -1 as the border value, unlike the mission
			// window.
			dlg.DrawDefeatTitle(0, reward_key[1], -1);
			dlg.OpenedDelegate = (w) =>
			{
				dlg.DrawList(resp.reward_list); // 報酬の一覧生成
			};
			dlg.Open();
		}, () =>
		{
			open_dialog = false;
		}
		);
	}

	/// <summary>
	/// ボーナスの解放条件によって現在のリーダーがボーナス獲得条件を満たしているか
	/// </summary>
	/// <param name="bid">ユニットID(unit_id)</param>
	/// <returns>true:獲得可能 / false:不可</returns>
	public bool IsBonus(int bid)
	{
		// Requires BonusInfo from RequestBonusInfo. Returns true when the unit's title matches any
		// listed title, and false when the unit id is not in the unit table.
		foreach (var title in BonusInfo.title_list)
		{
			var unit = System.Array.Find(DataContext.unit, (u) => { return u.id == bid; });
			if (unit != null && unit.title == title.title_id)
				return true;
		}

		return false;
	}

	public void RequestBonusInfo(System.Action<GameGekitaiEntryBonusResponse> dlg = null, System.Action err = null)
	{
		if (BonusInfo != null)
		{
			if (dlg != null) dlg(BonusInfo);
			return;
		}

		connector.Request(
			GameGekitaiEntryBonusRequest.Create(Event.gekitai_id, Detail.detail_base.detail_id),
			(bool success, ServerWebResponse resp) =>
			{
				if (success && resp is GameGekitaiEntryBonusResponse)
				{ //OKの場合
					BonusInfo = resp as GameGekitaiEntryBonusResponse;
					if (dlg != null) dlg(BonusInfo);
				}
			},
			connectCommonError: true,
			errorMessageHandler: (resp) =>
			{
				if (err != null) err();
				ErrorHandlerResponse(resp);
				return true;
			}
		);
	}

	/// <summary>
	/// ボーナス登録状況の確認
	/// </summary>
	public void OpenBonusWindow()
	{
		if (open_dialog) return;

		open_dialog = true;

		GameObject dlgObj = null;

		RequestBonusInfo((resp) =>
		{
			dlgObj = UIManager.Instantiate(PanelType.Dialog, ResourceLoader.Load(m_PATH_DEFEAT_BONUS_WIN));
			var dlg = dlgObj.GetComponentInChildren<DefeatBonusDialog>();
			dlg.ClosedDelegate = (wb) =>
			{
				CloseWindow(dlgObj);
			};

			// The detail's name is passed first, then the title list.
			dlg.SetData(Detail.detail_base.seiryoku_name);
			dlg.SetData(resp.title_list);

		}, () =>
		{
			open_dialog = false;
		});
	}
	private void CloseWindow(GameObject obj)
	{
		// Clearing the flag lets the next window open.
		UIManager.RemoveUIObject(obj);

		open_dialog = false;
	}

	/// <summary>
	/// ランキング画面を表示
	/// </summary>
	private void OpenRankingWindow()
	{
		// The ranking scene is loaded additively and then given the event and detail ids.
		var list = SceneManager.LoadAdditive("defeat_ranking");

		var comp = list.GetComponent<DefeatRankingMain>();

		comp.SetID(Event.gekitai_id, Detail.detail_base.detail_id);
	}

	private void ChangeEnhanced()
	{
		CommonDialog.ClosePeekDialog(true);
	}
	#endregion

	#region チーム編成保存

	/// <summary>
	/// 選択中のカードリストを保存
	/// </summary>
	private void SaveCardList()
	{
		// Up to TeamUnitMax uids are written in team order, and the remaining slots are deleted so
		// a shorter team leaves no stale uids. For example, 3 cards write slots 00 to 02 and
		// delete 03 to 19. Nothing happens while cardList is null.
		if (cardList != null)
		{
			int idx = 0;
			foreach (var u in cardList)
			{
				SystemFunction.SaveString(getSaveKey(idx), u.uniq_id.ToString());
				++idx;
				if (idx >= TeamUnitMax) break;
			}

			//残り分はキーを削除
			for (; idx < TeamUnitMax; ++idx)
			{
				SystemFunction.DeleteKey(getSaveKey(idx));
			}
		}
	}

	/// <summary>
	/// セーブデータを元にカードリストを取得する
	/// </summary>
	/// <returns></returns>
	private List<SSvCard> GetSaveCardList()
	{
		var list = new List<long>();
		for (int idx = 0; idx < TeamUnitMax; ++idx)
		{
			// Empty slots are skipped; long.Parse throws on a malformed stored value.
			var str = SystemFunction.LoadString(getSaveKey(idx), null);
			if (string.IsNullOrEmpty(str)) continue;
			list.Add(long.Parse(str));
		}
		return GetCardList(list);
	}

	private List<SSvCard> GetCardList(List< long > uid)
	{
		// An empty uid list returns an empty list without filtering the user's cards.
		if (uid.Count < 1)
		{
			return new List<SSvCard>();
		}

		var group = new List<FilterGroup>();
		var filter = FilterGroup.SpecificFilter(uid);
		if (filter != null)
		{
			group.Add(filter);
		}
		return CardListUtil.Filter(DispInfo.ShowTarget.UNIT, UserInfo.Inst.CardList, group);
	}

	private string getSaveKey(int id)
	{
		// The index comes after SAVE_KEY, padded to two digits, so index 5 gives
		// "defeat_team_formation_key_05".
		return string.Format("{1}_{0:D2}", id, SAVE_KEY);
	}

	/// <summary>
	/// 推薦ユニット編成データのリストを取得
	/// </summary>
	/// <param name="dlg"></param>
	public void GetRecommendedCardList(System.Action<List<SSvCard>> dlg)
	{
		if (Recommended != null)
		{
			if (dlg != null) dlg(Recommended);
			return;
		}

		connector.Request(
			GameGekitaiAutoPartySelectRequest.Create(Event.gekitai_id, Detail.detail_base.detail_id),
			(bool success, ServerWebResponse resp) =>
			{
				// Recommended uids are resolved against the user's card list through the same
				// filter as the saved team.
				if (success && resp is GameGekitaiAutoPartySelectResponse)
				{
					var g = resp as GameGekitaiAutoPartySelectResponse;
					var uid = new List<long>();
					uid.AddRange(g.unit_list);
					Recommended = GetCardList(uid);
					if (dlg != null) dlg(Recommended);
				}
			},
			connectCommonError: true,
			errorMessageHandler: ErrorHandlerResponse
		);
	}

	/// <summary>
	/// カードを復帰させるときに、カードによって復活に必要な時間が変わるので、その情報を取得する
	/// </summary>
	public void GetUserGekitaiCardList()
	{
		connector.Request(
			GameUserGekitaiCardListRequest.Create(),
			(bool success, ServerWebResponse resp) =>
			{
				if (success && resp is GameUserGekitaiCardListResponse)
				{
					// The dictionary is replaced only on success. Dictionary.Add throws if a
					// uniq_id repeats.
					GekitaiCardList = new Dictionary<long, SSvGekitaiCard>();
					var r = resp as GameUserGekitaiCardListResponse;

					foreach (var t in r.list)
					{
						GekitaiCardList.Add(t.uniq_id, t);
					}
				}
			},
			connectCommonError: true,
			errorMessageHandler: ErrorHandlerResponse
		);
	}

	/// <summary>
	/// 各ボーナス情報取得
	/// </summary>
	public void GetAbilityBonusList()
	{
		connector.Request(
			GameGekitaiSkillBonusRequest.Create(),
			(bool success, ServerWebResponse resp) =>
			{
				if (success && resp is GameGekitaiSkillBonusResponse)
				{
					// Keyed by key_skill, each entry holding that skill's bonus details; a
					// repeated key throws on Add.
					Ability = new Dictionary<string, SSvGekitaiSkillBonusDetail[]>();
					var r = resp as GameGekitaiSkillBonusResponse;

					foreach (var t in r.skill_list)
					{
						Ability.Add(t.key_skill, t.detail_list);
					}
				}
			},
			connectCommonError: true,
			errorMessageHandler: ErrorHandlerResponse
		);
	}
	#endregion

	/// <summary>
	/// Passed to every request, directly or after a caller's own cleanup such as resetting
	/// open_dialog or the request flag.
	/// </summary>
	private bool ErrorHandlerResponse(ServerWebResponse resp)
	{
		if (resp.res == 20002 || resp.res == 20004 || resp.res == 20005 || resp.res == 20006)
		{
			NetworkExceptionDialog.Request(NetworkExceptionDialog.CALLER_ID.WEBACCESS_NORMAL, resp.exception, () =>
			{
				// Error 20002 returns to Title after the network dialog closes; 20004, 20005 and
				// 20006 return to MyPage. Any other code yields false so the common error handling
				// takes over.
				SceneManager.SceneList dest = resp.res == 20002 ? SceneManager.SceneList.Title : SceneManager.SceneList.MyPage;

				SceneManager.ReturnToScene(dest);
			});
			return true;
		}

		return false;
	}

	/// <summary>
	/// ボイス関連の操作
	/// </summary>
	public float PlayVoice(int id, string name)
	{
		string cue_sheet = AssetPathUtil.PilotChipIDToCueSheetName(id);
		// Returns 0 when the cue sheet is not loaded or has no cue list.
		var sheet = CriAtom.GetCueSheet(cue_sheet);
		if (sheet != null)
		{
			var list = sheet.acb.GetCueInfoList();
			if (list != null)
			{
				var voice = new List<VoiceData>();
				foreach (var q in list)
				{
					// Every cue whose name contains name is collected and played in name order.
					// The return value is their total length. For example, cues of 1500 ms and 800
					// ms return 2.3 seconds.
					if (!q.name.IsNullOrEmpty() && q.name.IndexOf(name) >= 0)
					{
						voice.Add(new VoiceData(q.name, q.length));
					}
				}
				if (voice.Count > 0)
				{
					voice.Sort((v0, v1) =>
					{
						return v0.name.CompareTo(v1.name);
					});
					StartCoroutine(PlayVoice(cue_sheet, voice));
				}
				float time = 0;
				foreach (var v in voice)
				{
					time += v.time;
				}
				return time;
			}
		}

		return 0;
	}

	public class VoiceData
	{
		public VoiceData(string _name, long _length)
		{
			name = _name;
			// Cue lengths are in milliseconds, so 1500 becomes 1.5 seconds.
			time = _length * 0.001f;
		}
		public string name;
		public float time;
	}
	private System.Collections.IEnumerator PlayVoice(string cueSheetName, List<VoiceData> list)
	{
		foreach (var seq in list)
		{
			VoiceManager.Play(cueSheetName, seq.name);
			// Waiting for each cue's length plays the cues one after another without overlap.
			yield return new WaitForSeconds(seq.time);

		}
	}
}
