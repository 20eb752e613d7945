/*
 * Holds the login-stamp state received from the server in static fields and turns it into what the
 * login and home screens show. UpdateLoginData stores a login response, records the server time in
 * m_synchroTime and counts logins, while OverwriteLoginStampData refreshes only the stamp fields
 * from a stamp list response. The Get methods read m_stamp to return title images, per-day comment
 * strings, voice cues and the distance to the next highlighted day. IsDateChangedFromLastLogin
 * compares the current server date with m_synchroTime, and HelpPrizeCheck shows the stored help
 * reward once and then clears it.
 */
using System;
using System.Collections.Generic;

public class LoginContext {
	/// <summary>
	/// Server time of the last login update; IsDateChangedFromLastLogin compares only its year,
	/// month and day with the current server date.
	/// </summary>
	public static DateTime m_synchroTime = DateTime.Now;
	public static bool m_stampDone = false;

	/// <summary>
	/// This and m_awakeLoginFlag are one-shot: IsDateChangedFromLastLogin reports a date change
	/// once for each, clears it, and skips the time comparison on that call.
	/// </summary>
	public static bool m_tutorialLogin = false;
	public static bool m_awakeLoginFlag = false;	//覚醒ログインしたか否か
	/// <summary>
	/// Raised by every UpdateLoginData call and set back to 0 when IsDateChangedFromLastLogin sees
	/// a later date.
	/// </summary>
	public static int m_login_count_today = 0;		//本日のログイン回数

	public static SSvLoginStamp m_stamp = null;		// ログインスタンプ
	public static SSvHelpPrize m_help_prize = null;	// ヘルプのスタンプ

	/// <summary>
	/// 連続ログインスタンプ機能オフ
	/// </summary>
	public static void DisableStampDone()
	{
		// Later UpdateLoginData calls set the flag again from their arguments.
		m_stampDone = false;
	}

	/// <summary>
	/// ログイン中の連続ログインスタンプ情報更新
	/// </summary>
	/// <param name="is_stamp_done">関連情報更新実施フラグ</param>
	/// <param name="stamp">ダイアログ表示：ログインスタンプ</param>
	/// <param name="help_prize">フッターのリワード</param>
	public static void UpdateLoginData(
		bool is_stamp_done,
		bool is_awake_stamp_done,
		SSvLoginStamp stamp,
		SSvHelpPrize help_prize)
	{
		// A non-positive server time is skipped, so m_synchroTime keeps its last value, initially
		// the local time when the static fields were set up.
		if (TimeManager.CurrentTime > 0) {
			m_synchroTime = TimeUtil.ServerTime2DateTime(TimeManager.CurrentTime, true);
		}

		// Marked done only when both the continuous and the awake stamp are done; either flag
		// false leaves it false.
		m_stampDone = is_stamp_done && is_awake_stamp_done;
		m_stamp = stamp;
		m_help_prize = help_prize;
		m_login_count_today++;
	}

	/// <summary>
	/// ログイン中の連続ログインスタンプ情報更新
	/// </summary>
	/// <param name="stamp_list_res">ダイアログ表示：ログインスタンプ</param>
	public static void OverwriteLoginStampData(GameLoginStampListResponse stamp_list_res)
	{
		// A null response leaves all stored stamp data as it was; otherwise an existing m_stamp is
		// changed in place, so fields not copied here keep their earlier values.
		if (stamp_list_res != null)
		{
			if(m_stamp == null)
			{
				m_stamp = new SSvLoginStamp();
			}

			m_stamp.is_comeback = stamp_list_res.is_comeback;
			m_stamp.day_continue = stamp_list_res.day_continue;
			m_stamp.day_total = stamp_list_res.day_total;
			m_stamp.continue_stamp_image = stamp_list_res.continue_stamp_image;
			m_stamp.awake_stamp_image = stamp_list_res.awake_stamp_image;
			m_stamp.continue_stamp_detail = stamp_list_res.continue_stamp_detail;
			m_stamp.stamp_total = stamp_list_res.stamp_total;
			m_stamp.awake_stamp_detail = stamp_list_res.awake_stamp_detail;
			m_stamp.continue_stamp_day = stamp_list_res.continue_stamp_day;
			m_stamp.awake_stamp_day = stamp_list_res.awake_stamp_day;
			m_stamp.special_stamp = stamp_list_res.special_stamp;
		}
	}

	/// <summary>
	/// 連続ログインタイトル取得
	/// </summary>
	/// <returns>タイトル</returns>
	public static string GetContinueLoginTitleName()
	{
		// The empty string, not null, is returned when no stamp has been received.
		string title_name = string.Empty;

		if (m_stamp != null)
		{
			// ログインスタンプ
			title_name = m_stamp.continue_stamp_image;
		}

		return title_name;
	}

	/// <summary>
	/// 期間限定連続ログインタイトル取得
	/// </summary>
	/// <returns>タイトル</returns>
	public static string GetSpecialLoginTitleName(int idx_ = 0)
	{
		string title_name = string.Empty;

		// The length test keeps idx_ inside special_stamp; with no stamp, no special entries or
		// too few of them, the empty string is returned.
		if (m_stamp != null && m_stamp.special_stamp != null && m_stamp.special_stamp.Length > idx_)
		{
			// ログインスタンプ
			title_name = m_stamp.special_stamp[idx_].special_stamp_image;
		}

		return title_name;
	}

	/// <summary>
	/// 覚醒ログインタイトル取得
	/// </summary>
	/// <returns>タイトル</returns>
	public static string GetAwakeLoginTitleName()
	{
		string title_name = string.Empty;

		if (m_stamp != null)
		{
			// ログインスタンプ
			title_name = m_stamp.awake_stamp_image;
		}

		return title_name;
	}

	/// <summary>
	/// 連続ログインスタンプ取得
	/// </summary>
	/// <returns>今日のコメント,明日のコメント,</returns>
	public static List<SSvLoginStampDetail> GetContinuousLoginStampDetail(
		ref string msg_today,
		ref string msg_next,
		ref string cue_today,
		ref string voice_today,
		ref int medama_next)
	{
		// medama_next is always reset, but msg_today, msg_next, cue_today and voice_today are
		// written only when a matching day entry exists, so callers otherwise keep the values they
		// passed in.
		medama_next = 0;
		// A new list is returned even without data, so callers can iterate it; adding or removing
		// items in it leaves the array in m_stamp unchanged.
		List<SSvLoginStampDetail> stamp_continue = new List<SSvLoginStampDetail>();
		if (m_stamp != null && m_stamp.continue_stamp_detail != null) {
			stamp_continue.AddRange(m_stamp.continue_stamp_detail);
		}

		// The day is 1-based, so day N selects index N-1 and day 0 skips all comment lookup.
		if (stamp_continue != null && m_stamp != null && m_stamp.continue_stamp_day > 0 &&
			stamp_continue.Count > (m_stamp.continue_stamp_day - 1)) {

			// 本日のコメント
			if (stamp_continue[m_stamp.continue_stamp_day - 1] != null) {
				msg_today = stamp_continue[m_stamp.continue_stamp_day - 1].msg_today;
				cue_today = stamp_continue[m_stamp.continue_stamp_day - 1].cue_sheet;
				voice_today = stamp_continue[m_stamp.continue_stamp_day - 1].voice;
			}

			// 明日のコメント
			if (stamp_continue[m_stamp.continue_stamp_day - 1] != null) {
				msg_next = stamp_continue[m_stamp.continue_stamp_day - 1].msg_next;

				// 次コメントが指定されていない場合
				if (msg_next == string.Empty) {
					msg_next = stamp_continue[m_stamp.continue_stamp_day - 1].msg_tomorrow;
				}
			}

			// まめだ
			// ※またログインしてのコメントが配置されてるので１日目
			for (int i = m_stamp.continue_stamp_day; i < stamp_continue.Count; i++) {
				if (stamp_continue[i] != null && stamp_continue[i].medama == 1) {
					medama_next = i - m_stamp.continue_stamp_day + 1;
					break;
				}
			}

		}

		return stamp_continue;
	}

	/// <summary>
	/// 累計ログインスタンプ取得
	/// </summary>
	/// <returns>条件</returns>
	public static List<SSvLoginStampTotal> GetTotalLoginStampDetail(
		ref int day_after,
		ref string msg_next,
		ref string cue_today,
		ref string voice_today)
	{
		List<SSvLoginStampTotal> stamp_total = new List<SSvLoginStampTotal>();
		if (m_stamp != null && m_stamp.stamp_total != null) {
			stamp_total.AddRange(m_stamp.stamp_total);
		}

		if (stamp_total != null) {
			if (stamp_total.Count > 1)
			{
				// Sorting by day descending and removing from index 9 on keeps the nine largest
				// day milestones; the second sort returns them to ascending order. Example: days 1
				// to 12 keep 4 to 12.
				stamp_total.Sort((x, y) => y.day - x.day);				// 逆降順

				// 配列先頭から9個だけ抽出
				for (int i = stamp_total.Count - 1; i >= 9; i--)
				{
					stamp_total.RemoveAt(i);
				}

				stamp_total.Sort((x, y) => x.day - y.day);		// 順降順
			}

			// Picks the first kept milestone at or above the total login days. Example: days 5,
			// 10, 15 with day_total 7 give index 1 and day_after 3. If day_total is past every
			// milestone, the ref values stay as passed in. With m_stamp null the list is empty, so
			// this loop never reads m_stamp.
			int sub_index = -1;
			for (int i = 0; i < stamp_total.Count; i++) {
				if (m_stamp.day_total <= stamp_total[i].day) {
					sub_index = i;
					break;
				}
			}

			if (sub_index > -1 && stamp_total[sub_index] != null) {
				day_after = stamp_total[sub_index].day - m_stamp.day_total;
				// Cue and voice are set only on the day a milestone is reached exactly.
				if (day_after == 0) {
					cue_today = stamp_total[sub_index].cue_sheet;
					voice_today = stamp_total[sub_index].voice;
				}
			}
		}
		return stamp_total;
	}
	
	/// <summary>
	/// 期間限定ログインスタンプ取得
	/// </summary>
	/// <returns>今日のコメント,明日のコメント,</returns>
	public static List<SSvLoginStampDetail> GetSpecialLoginStampDetail(
		ref string msg_today,
		ref string msg_next,
		ref string cue_today,
		ref string voice_today,
		ref int medama_next,
		int idx_ = 0)
	{
		// Unlike GetContinuousLoginStampDetail, both messages are cleared first, so callers get
		// empty strings when idx_ has no entry or the day is 0; cue_today and voice_today are
		// still left as passed in.
		medama_next = 0;
		msg_today = string.Empty;
		msg_next = string.Empty;
		List<SSvLoginStampDetail> stamp_continue = new List<SSvLoginStampDetail>();
		// idx_ selects one limited-time stamp set; its special_stamp_day and detail list drive the
		// same day lookup and forward scan used for the continuous stamp.
		if (m_stamp != null && m_stamp.special_stamp != null && m_stamp.special_stamp.Length > idx_ && 
			m_stamp.special_stamp[idx_].special_stamp_detail != null) {
			stamp_continue.AddRange(m_stamp.special_stamp[idx_].special_stamp_detail);
		}

		// This reads special_stamp[idx_] again, only when the entry exists.
		if (stamp_continue != null && m_stamp != null && m_stamp.special_stamp != null &&
			m_stamp.special_stamp.Length > idx_ && m_stamp.special_stamp[idx_].special_stamp_day > 0 &&
			stamp_continue.Count > (m_stamp.special_stamp[idx_].special_stamp_day - 1)) {

			// 本日のコメント
			if (stamp_continue[m_stamp.special_stamp[idx_].special_stamp_day - 1] != null)
			{
				msg_today = stamp_continue[m_stamp.special_stamp[idx_].special_stamp_day - 1].msg_today;
				cue_today = stamp_continue[m_stamp.special_stamp[idx_].special_stamp_day - 1].cue_sheet;
				voice_today = stamp_continue[m_stamp.special_stamp[idx_].special_stamp_day - 1].voice;
			}

			// 明日のコメント
			if (stamp_continue[m_stamp.special_stamp[idx_].special_stamp_day - 1] != null)
			{
				msg_next = stamp_continue[m_stamp.special_stamp[idx_].special_stamp_day - 1].msg_next;

				// 次コメントが指定されていない場合
				if (msg_next == string.Empty)
				{
					msg_next = stamp_continue[m_stamp.special_stamp[idx_].special_stamp_day - 1].msg_tomorrow;
				}
			}

			// まめだ
			// ※またログインしてのコメントが配置されてるので１日目
			for (int i = m_stamp.special_stamp[idx_].special_stamp_day; i < stamp_continue.Count; i++) {
				if (stamp_continue[i] != null && stamp_continue[i].medama == 1) {
					medama_next = i - m_stamp.special_stamp[idx_].special_stamp_day + 1;
					break;
				}
			}

		}

		return stamp_continue;
	}

	/// <summary>
	/// 覚醒ログインスタンプ取得
	/// </summary>
	/// <returns>スタンプ詳細リスト</returns>
	public static List<SSvLoginStampDetail> GetAwakeLoginStampDetail(
		ref string msg_today,
		ref string msg_next,
		ref string cue_today,
		ref string voice_today,
		ref int medama_next)
	{
		// Same lookup as GetSpecialLoginStampDetail, driven by awake_stamp_day and
		// awake_stamp_detail instead of one special set.
		medama_next = 0;
		msg_today = string.Empty;
		msg_next = string.Empty;
		List<SSvLoginStampDetail> stamp_awake = new List<SSvLoginStampDetail>();
		if (m_stamp != null && m_stamp.awake_stamp_detail != null) {
			stamp_awake.AddRange(m_stamp.awake_stamp_detail);
		}

		if (stamp_awake != null && m_stamp != null && m_stamp.awake_stamp_day > 0 &&
			stamp_awake.Count > (m_stamp.awake_stamp_day - 1)) {

			// 本日のコメント
			if (stamp_awake[m_stamp.awake_stamp_day - 1] != null)
			{
				msg_today = stamp_awake[m_stamp.awake_stamp_day - 1].msg_today;
				cue_today = stamp_awake[m_stamp.awake_stamp_day - 1].cue_sheet;
				voice_today = stamp_awake[m_stamp.awake_stamp_day - 1].voice;
			}

			// 明日のコメント
			if (stamp_awake[m_stamp.awake_stamp_day - 1] != null)
			{
				msg_next = stamp_awake[m_stamp.awake_stamp_day - 1].msg_next;

				// 次コメントが指定されていない場合
				if (msg_next == string.Empty)
				{
					msg_next = stamp_awake[m_stamp.awake_stamp_day - 1].msg_tomorrow;
				}
			}

			// まめだ
			// ※またログインしてのコメントが配置されてるので１日目
			for (int i = m_stamp.awake_stamp_day; i < stamp_awake.Count; i++) {
				if (stamp_awake[i] != null && stamp_awake[i].medama == 1) {
					medama_next = i - m_stamp.awake_stamp_day + 1;
					break;
				}
			}

		}

		return stamp_awake;
	}

	/// <summary>
	/// 前回ログイン時からの日付が変わっているかどうかを調べる
	/// </summary>
	/// <returns>true 日付が変わっている</returns>
	public static bool IsDateChangedFromLastLogin() {
		// 初回ログインの場合
		if (m_tutorialLogin) {
			m_tutorialLogin = false;
			return true;
		}
		// 覚醒してからのログインの場合
		if (m_awakeLoginFlag) {
			m_awakeLoginFlag = false;
			return true;
		}
		// Reached only when neither one-shot flag was set.
		DateTime now_time = TimeUtil.ServerTime2DateTime(TimeManager.CurrentTime, true);

		// Packs a date as year * 512 + month * 32 + day. Day stays below 32 and month * 32 + day
		// is at most 12 * 32 + 31 = 415, below 512, so packed values order like the dates
		// themselves and one > test catches a later day, month or year.
		int unit = 512; // 9
		int unit1 = 32; // 5
		int unit2 = 1; // 1

		// ここでの年、月、日はインクリメンタルオフセットだけを抜き出している為、比較にはこのオフセット数値を用いる
		// 前回ログイン時から日付が変わっている場合
		int login_count = (m_synchroTime.Year * unit) + (m_synchroTime.Month * unit1) + (m_synchroTime.Day * unit2);
		int now_count = (now_time.Year * unit) + (now_time.Month * unit1) + (now_time.Day * unit2);
		// Only a later date counts. m_synchroTime is not updated here, so repeated calls on the
		// new day keep returning true until UpdateLoginData stores a new time.
		if (now_count > login_count) {
			m_login_count_today = 0;
			return true;
		}
		return false;
	}

	/// <summary>
	/// ヘルプ情報クリア
	/// </summary>
	public static void ResetHelperInfo() {
		m_help_prize = null;
	}

	/// <summary>
	/// ホームへ遷移時、ヘルプリワードチェックと表示
	/// </summary>
	public static void HelpPrizeCheck(Action onClose = null) {
		// ResetHelperInfo runs right after ShowOKDialog, so one stored prize is shown once and a
		// second call only runs onClose.
		if (m_help_prize != null) {
			// サーバーから配布されたリワードを表示する
			List<string> helper_name_list = new List<string>();
			// A null name array still gives a one-element list holding an empty string, so the
			// dialog receives at least one name.
			if (m_help_prize.user_name != null) {
				helper_name_list.AddRange(m_help_prize.user_name);
			} else {
				// サーバーがNULLを送信した時のAndroidでのエラー回避
				helper_name_list.Add(String.Empty);
			}
			// onClose goes to the dialog on this path; without a prize it is invoked at once in
			// the else branch.
			LoginHelperWindow.ShowOKDialog(helper_name_list, m_help_prize.help_cnt, m_help_prize.coin_num, onClose);
			ResetHelperInfo();
		}
		else if (onClose != null) {
			onClose();
		}
	}
}
