/*
 * Runs the gacha menu screen. It fetches the top listing through one GachaConnector and splits it
 * into per-tab lists of GashaGroupData. It drops groups that are used up or hidden, and shows the
 * selected group as a sliding row of banners with draw buttons built from prefabs. A draw goes
 * from the confirmation dialog in OnDrawBtnClicked to the exec request; its callback applies the
 * returned balances, advances local draw and step state and hands the cards to
 * GashaMenuAnimationPlayer, and OnAnimPlayEnd then chains the return slide and the result dialogs.
 * Each frame Update pumps a pending top request, the delayed 3D banner swap, the gate motion and a
 * deadend watcher that refetches the listing once the earliest group end time passes. m_data
 * aliases one tab list and m_index_in_current_group indexes it.
 */
#define RECORD_ACTION_LOG

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Unity view component. Start wires the input handlers and the menu bar. Update must keep running,
/// or pending top requests, gate motion and deadend checks never progress.
/// </summary>
public class GashaMenuPanel : ObjectGroupTransformerBaseView {

	/// <summary>
	/// Inspector-assigned currency widgets. They show the paid CP balance, the free CP balance and
	/// the owned count of whatever item the current draw button consumes.
	/// </summary>
	[System.Serializable]
	public class GashaMenuUiResource
	{
		[SerializeField]
		public UITexture m_tex_cp;
		/// <summary>
		/// Shows UserInfo.Inst.CpAccounting, and m_txt_free_cp shows CPFree. OnUpdateCP writes both
		/// labels directly whenever the CP event fires.
		/// </summary>
		public UILabel m_txt_cp;
		public UILabel m_txt_free_cp;

		[SerializeField]
		public UITexture m_tex_item;

		[SerializeField]
		public UILabel m_txt_item;

		/// <summary>
		/// A value of 0 means no secondary item. UpdateResourceDraw only adds this item's count
		/// when the id is positive.
		/// </summary>
		private int m_item_id_2 = 0;
		private int m_item_id = (int)GameDefine.ITEM_ID.CP;

		/// <summary>
		/// The ids are stored and the count redrawn only inside the icon-load callback. Until the
		/// new icon arrives, the label keeps showing the previous item's count.
		/// </summary>
		public void SetItemType(int item_id,int item_id_2)
		{
			TextureLoader.Set(m_tex_item,TextureUtil.Path.ITEM_ICON,TextureUtil.GetFilename(TextureUtil.Path.ITEM_ICON,item_id),
			delegate()
			{
				if(m_tex_item != null)
				{
					m_tex_item.SetDirty();
				}

				m_item_id = item_id;
				m_item_id_2 = item_id_2;
				UpdateResourceDraw();
			});
		}

		/// <summary>
		/// Sums the main and secondary items, so a gacha with a fallback item shows the combined
		/// stock. For example, 3 of the main item plus 5 of the fallback shows 8, matching how
		/// GetDrawableCount counts.
		/// </summary>
		public void UpdateResourceDraw()
		{
			m_txt_cp.text = UserInfo.Inst.CpAccounting.ToString();
			m_txt_free_cp.text = UserInfo.Inst.CPFree.ToString();
			int iOwned = UserInfo.Inst.GetItemCount(m_item_id);
			if( 0 < m_item_id_2 ) iOwned += UserInfo.Inst.GetItemCount(m_item_id_2);
			m_txt_item.text = iOwned.ToString();
			
		}
	}

	// ガシャ回数ボーナスの残り回数表示
	[System.Serializable]
	public class GashaCountDown
	{
		/// <summary>
		/// One digit-display root per bonus type. SetGroupID picks m_obj[type - 1] for types 1 to
		/// 3, so the array needs an entry for every type the server sends.
		/// </summary>
		[SerializeField]
		private GameObject[] m_obj; // 数字の親

		/// <summary>
		/// Digit objects for the ones, tens and hundreds places, taken from whichever layout
		/// SetGroupID shows. A null array means that place is not drawn.
		/// </summary>
		private GameObject[] m_number0; // 一ケタ
		private GameObject[] m_number1; // 二ケタ
		private GameObject[] m_number2; // 三ケタ

		/// <summary>
		/// Remaining bonus count per group id. Init fills it and UpdateData refreshes it; the type
		/// used to pick a layout comes from data instead.
		/// </summary>
		private Dictionary<int, int> m_count_bonus_remain; // ガシャ回数ボーナスの残り回数
		/// <summary>
		/// The server array itself, kept so SetGroupID can look up each group's type. UpdateData
		/// replaces matching entries in place.
		/// </summary>
		private SSvGroupGachaData[] data;

		public GashaCountDown()
		{
		}

		/// <summary>
		/// Rebuilds the count map from the array. A null array leaves an empty map and null data,
		/// after which SetGroupID hides everything.
		/// </summary>
		public void Init(SSvGroupGachaData[] count_bonus_remain)
		{
			data = count_bonus_remain;

			m_count_bonus_remain = new Dictionary<int, int>();
			if (count_bonus_remain == null)
			{
				return;
			}
			// Dictionary.Add throws if two entries share a gg_id, so each group must appear once
			// in the array.
			for (int i = 0; i < count_bonus_remain.Length; i++) {
				SSvGroupGachaData gg = count_bonus_remain[i];
				m_count_bonus_remain.Add (gg.gg_id, gg.cnt);
			}
		}

		/// <summary>
		/// Hides every digit root first, so every early return leaves nothing shown. A display
		/// appears only for a group whose type is 1 to 3 and whose remaining count is 1 to 999.
		/// </summary>
		public void SetGroupID(int id)
		{
			for (int i = 0; i < m_obj.Length; i++) {
				m_obj [i].SetActive (false);
			}
			if (data == null)
			{
				return;
			}
			SSvGroupGachaData gg = System.Array.Find(data, (SSvGroupGachaData x)=> { return x.gg_id == id; });
			// A type of 0 or above 3 has no matching root in m_obj, so nothing is shown for it.
			if (gg == null || gg.type == 0 || gg.type > 3)
			{
				return;
			}
			GameObject o = m_obj [gg.type - 1];
			int count = m_count_bonus_remain.ContainsKey(id) ? m_count_bonus_remain [id] : 0;
			if (count == 0)
			{
				return;
			}
			// Counts from 1000 up do not fit three digits, and the root stays hidden.
			bool valid = 0 < count && count < 1000;
			o.SetActive (valid);
			if (valid)
			{
				// Worked example for 125: c0 = 5, c1 = 12 and c2 = 1, and the three-digit branch
				// then reduces c1 to 2. For 47: c0 = 7 and c1 = 4, so the two-digit layout is
				// picked, and c2 = 0 is not drawn because m_number2 is null.
				int c0 = count % 10;
				int c1 = count / 10;
				int c2 = count / 100;

				// 数字の表示ON/OFF
				Transform[] keta_tzs = {
				   o.transform.Find("null_nums_1keta"),
				   o.transform.Find("null_nums_2keta"),
				   o.transform.Find("null_nums_3keta") };
				// All three layouts are switched off before exactly one is switched back on below.
				for (int keta = 0; keta < keta_tzs.Length; keta++)
				{
					Transform tz = keta_tzs [keta];
					if (tz != null)
					{
						tz.gameObject.SetActive (false);
					}
				}
				// ２ケタ目以降の位取り
				if (c1 == 0) {
					// Single digit, counts 1 to 9. This layout keeps its digit objects directly
					// under null_nums. The two- and three-digit layouts nest 1keta, 2keta and
					// 3keta groups under null_nums.
					Transform tz = keta_tzs[0];
					if (tz == null) {
						return;
					}
					tz.gameObject.SetActive (true);
					m_number0 = getNumbers (tz, "null_nums");
					m_number1 = null;
					m_number2 = null;
				} else if (c1 > 9) {
					// c1 above 9 means the count is 100 or more.
					Transform tz = keta_tzs[2];
					if (tz == null) {
						return;
					}
					Transform keta = tz.Find("null_nums");
					if (keta == null) {
						return;
					}
					tz.gameObject.SetActive (true);
					m_number0 = getNumbers (keta, "1keta");
					m_number1 = getNumbers (keta, "2keta");
					m_number2 = getNumbers (keta, "3keta");
					// Keeps only the tens digit for display, e.g. 12 becomes 2 for a count of 125.
					c1 %= 10;
				} else {
					Transform tz = keta_tzs[1];
					if (tz == null) {
						return;
					}
					Transform keta = tz.Find("null_nums");
					if (keta == null) {
						return;
					}
					tz.gameObject.SetActive (true);
					m_number0 = getNumbers (keta, "1keta");
					m_number1 = getNumbers (keta, "2keta");
					m_number2 = null;
				}

				// ガシャ回数ボーナスの残り回数
				setNumber (m_number0, c0);
				setNumber (m_number1, c1);
				setNumber (m_number2, c2);
			}
		}

		/// <summary>
		/// Finds the named child and returns its GetChildren result. A missing child gives null,
		/// which setNumber treats as "do not draw this place".
		/// </summary>
		private GameObject[] getNumbers(Transform t, string name)
		{
			Transform keta = t.Find (name);
			if (keta == null) {
				return null;
			}
			return keta.gameObject.GetChildren();
		}

		/// <summary>
		/// Activates only the child whose name is the digit as text. For num 7, the object named
		/// "7" is shown and its siblings are hidden.
		/// </summary>
		private void setNumber(GameObject[] nums, int num)
		{
			if (nums == null) {
				return;
			}
			string sNum = num.ToString ();
			for (int i = 0; i < nums.Length; i++) {
				GameObject n = nums [i];
				n.SetActive (n.name == sNum);
			}
		}

		/// <summary>
		/// Applies one group's fresh count after a draw. A group id not already in the map is not
		/// added to it, so SetGroupID reads 0 for that group, although its data entry is still
		/// replaced.
		/// </summary>
		public void UpdateData(SSvGroupGachaData count_bonus_remain)
		{
			int id = count_bonus_remain.gg_id;
			if (m_count_bonus_remain.ContainsKey (id)) {
				m_count_bonus_remain [id] = count_bonus_remain.cnt;
			}
			if (data == null) {
				return;
			}
			for (int i = 0; i < data.Length; i++) {
				if (data [i].gg_id == id) {
					data [i] = count_bonus_remain;
					break;
				}
			}
		}
	}


	/// <summary>
	/// UI group name used with BeginGroup when the ticket window is instantiated.
	/// </summary>
	private const string m_groupName = "gasha_menu";

	/// <summary>
	/// Prefab path and object names. OnBtnTicketClick_cb and OnUpdate_ReqTopConnect use the names
	/// to find open windows with UIManager.GetUIObject, and the deadend refresh waits while any of
	/// the three windows is open.
	/// </summary>
	private const string m_PATH_PREF_PICKUP_WIN = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaMenu/Prefab/panel_gasha_contents_window.prefab";
	private const string m_NAME_PREF_PICKUP_WIN = "panel_gasha_contents_window";
	private const string m_PATH_PREF_TICKET_WIN = "Assets/Design/MenuUI/MenuFlow/Gasha/GashaMenu/Prefab/panel_gasha_ticket_window.prefab";
	private const string m_NAME_PREF_TICKET_WIN = "panel_gasha_ticket_window";
	private const string m_NAME_PREF_OMAKE_WIN = "panel_gasha_omake_select_window";

	// ---------------------------------------------
	// 通常のガシャ画面
	[SerializeField]
	private Transform m_topMenuParent;
	[SerializeField]
	private Transform m_bottomMenuParent;

	[SerializeField]
	private UIEventListener m_btnLineUp;

	[SerializeField]
	private UIEventListener m_btnOmake;

	[SerializeField]
	private UIEventListener m_btnPurchase;

	[SerializeField]
	private UIEventListener m_btnTicket;

	/// <summary>
	/// Shown only when the current tab's list is empty (see ShowCurrentGashaGroup).
	/// </summary>
	[SerializeField]
	public GameObject m_txt_gashaNotExist;
	/// <summary>
	/// Highlight that UpdateTabFocus moves to the selected tab's local position. Pickup mode hides
	/// it.
	/// </summary>
	[SerializeField]
	public GameObject m_obj_tabLight;

	/// <summary>
	/// These four listeners are the tabs. m_tabGashaPaid is the one paired with GACHA_TAB.SAKABA by
	/// SetTabBtnActive and UpdateTabFocus.
	/// </summary>
	[SerializeField]
	private UIEventListener m_tabGashaLimited;
	[SerializeField]
	private UIEventListener m_tabGashaPaid;
	[SerializeField]
	private UIEventListener m_tabGashaFriend;
	[SerializeField]
	private UIEventListener m_tabGashaEvent;
	
	/// <summary>
	/// The CP bubble shows "!" when the top response's cs_cnt is positive. The event and friend
	/// bubbles show counts from UpdateAllBubbleDraw.
	/// </summary>
	[SerializeField]
	public UICounterBubble m_cp_bubble;
	[SerializeField]
	public UICounterBubble m_event_bubble;
	[SerializeField]
	public UICounterBubble m_friend_bubble;

	[SerializeField]
	public GashaMenuUiResource m_ui_resource;

	/// <summary>
	/// Bonus countdown for the selected group. SetGashaData seeds it from each top response, and
	/// the exec callback updates it.
	/// </summary>
	[SerializeField]
	private GashaCountDown m_count_down;

	[SerializeField]
	public UILabel m_txt_news;
	
	/// <summary>
	/// The gate wall. MoveFrontGateIn and MoveFrontGateOut move it, and m_gate_proc polls it until
	/// it stops.
	/// </summary>
	[SerializeField]
	public ObjectGroupTransformer m_trans_wall;

	[SerializeField]
	private UIEventListener m_cbHistoryBtn;
	// --------------
	// ピックアップガシャ画面
	private const string m_sprname_wall_special = "gashamenu_mainbtn_limit";

	/// <summary>
	/// Mirrors the news text while in pickup mode; SetCurrentNews writes both labels.
	/// </summary>
	[SerializeField]
	private UILabel m_txt_msg_pickup_mode;

	/// <summary>
	/// Countdown shown only on the pickup tab, fed from the selected group's deadend.
	/// </summary>
	[SerializeField]
	private LimitTimeCounter m_counter_time_limit;

	/// <summary>
	/// Set only by SetActivePickupGashaUI. While true, SetTabBtnActive leaves the tabs alone and
	/// CalcDeadend looks only at pickup groups.
	/// </summary>
	private bool m_is_pickup_mode = false;

	/// <summary>
	/// End-time counter shown for any group with is_end_disp set and a nonzero deadend.
	/// </summary>
	[SerializeField]
	private GameObject m_parent_end_time;
	[SerializeField]
	private LimitTimeCounter m_counter_end_time;

	/// <summary>
	/// The two lists are toggled in opposite directions by SetActivePickupGashaUI.
	/// </summary>
	[SerializeField]
	private List<GameObject> m_obj_pickup_ui = new List<GameObject>();

	[SerializeField]
	private List<GameObject> m_obj_normal_ui = new List<GameObject>();

	/// <summary>
	/// Wall sprites recolored with one of the two colors below when switching modes.
	/// </summary>
	[SerializeField]
	private List<UISprite> m_spr_wall_bg = new List<UISprite>();

	[SerializeField]
	private Color m_color_wall_normal = new Color(0.71f,0.64f,0.64f);

	[SerializeField]
	private Color m_color_wall_special = new Color(1.00f,0.35f,0.35f);

	// ---------------------------------------------
	private System.Action m_force_top_req;
	/// <summary>
	/// Callback given to RequestTopData. It is kept until callback_WaitRequestGachaTop succeeds,
	/// then invoked once and cleared; a failed request leaves it stored.
	/// </summary>
	private System.Action m_on_top_req_finish;

	/// <summary>
	/// Read from the gasha_tab scene argument. ExecInitCommandIfExist maps each value to a tab
	/// number, and both NONE and LIMIT give 2.
	/// </summary>
	public enum INIT_COMMAND
	{
		NONE,
		LIMIT,
		SAKABA,
		FRIEND,
		EVENT,
		PICKUP,
	}

	/// <summary>
	/// What a draw costs (g1_type / g2_type, GameDef.GACHA_POINT_TYPE_*).
	/// </summary>
	public enum ConsumeType
	{
		/// <summary>
		/// The draw-cost logic in this class compares g1_type with literal numbers and
		/// GameDefine.GACHA_TYPE, not with these members.
		/// </summary>
		Free = GameDef.GACHA_POINT_TYPE_FREE,
		Item = GameDef.GACHA_POINT_TYPE_ITEM,
		StoneFree = GameDef.GACHA_POINT_TYPE_CP,
		StonePaid = GameDef.GACHA_POINT_TYPE_CP_BUY,
	}

	/// <summary>
	/// The default group comes from the gasha_default_group argument. callback_WaitRequestGachaTop
	/// uses it once and then resets it to 0.
	/// </summary>
	private INIT_COMMAND m_init_command = INIT_COMMAND.NONE;
	private int m_init_command_param = 0;

	/// <summary>
	/// One connector for the top, lineup and exec requests. Its IsConnecting flag holds back queued
	/// requests, and its m_res* fields hold the last responses, which the callbacks read.
	/// </summary>
	private GachaConnector m_UpdateConnector = new GachaConnector();

	/// <summary>
	/// One banner of a tab: all list entries sharing a ggid, built by ParseResponseData. g_pri
	/// orders groups within a tab, and pri tracks the lowest pri2 seen. The values 32767 and -1
	/// mean "not set yet".
	/// </summary>
	public class GashaGroupData
	{
		public int ggid = -1;
		public int g_pri = 32767;
		public int pri = 32767;
		public int sakaba_id = -1;
		public int unit_list_req_gid = -1;
		public string banner_img_name = string.Empty;
		public int banner_attach_card_icon = 0;
		public List<SSvGachaList> gasha_contents = new List<SSvGachaList>();
		/// <summary>
		/// Starts true and is reset by SetupNewTmpGroup from the group's first entry;
		/// AddAdditiveToTmpGroup clears it if any entry has nd 0.
		/// </summary>
		public bool hide_flag = true;

		/// <summary>
		/// sgid is nonzero for step-up groups. step_now counts the steps already done, so
		/// SetBtnDraw treats the entry with sg_cnt == step_now + 1 as the current step.
		/// </summary>
		public int sgid = 0;
		public int step_max = 0;
		public int step_now = 0;

		/// <summary>
		/// Same clock as TimeManager.CurrentTime. The counters receive these values multiplied by
		/// 1000.
		/// </summary>
		public long starttime = 0;
		public long deadend = 0;
		public bool is_end_disp = false;

		public SSvGachaStepupInfo step_info = null;

		/// <summary>
		/// Advances the step with wrap-around: with step_max 3, step_now 2 becomes 3 and wraps to
		/// 0. A nextStep other than -1 replaces the result outright. Only entries whose sgid equals
		/// tgt_sgid get their sg_now updated, and non-step groups (step_max 0) are left untouched.
		/// </summary>
		public void AddStepNow(int tgt_sgid, int nextStep = -1)
		{
			if( 0 < ggid && 0 < step_max && gasha_contents != null)
			{
				step_now++;
				if( step_now >= step_max )
				{
					step_now -= step_max;
				}
				if (nextStep != -1) {
					step_now = nextStep;
				}
				for( int i=0; i<gasha_contents.Count; i++ )
				{
					if( gasha_contents[i] != null && gasha_contents[i].sgid == tgt_sgid )
					{
						gasha_contents[i].sg_now = step_now;
					}
				}
			}
		}

		/// <summary>
		/// Uses up one discounted draw locally, so the next cost (g1_dis_pt while g1_dis_cnt &gt;
		/// 0, otherwise g1_num) is right until the next top refresh. The count never drops below 0.
		/// </summary>
		public void MinusDiscountCount(int tgt_gasha_id)
		{
			if( 0 < ggid && gasha_contents != null)
			{
				for( int i=0; i<gasha_contents.Count; i++ )
				{
					if (gasha_contents[i] != null && gasha_contents[i].id == tgt_gasha_id && 0 < gasha_contents[i].g1_dis_cnt)
					{
						gasha_contents[i].g1_dis_cnt -= 1;
					}
				}
			}
		}
	}

	/// <summary>
	/// The draw in flight. It is created when the player confirms, and cleared after the result
	/// dialogs close or when the exec request fails. The deadend refresh waits while it is set.
	/// </summary>
	public class GashaRequestData
	{
		public SSvGachaList gasha = null;
		public bool is_sent_present_box = false;
		
		public int cp_get = 0;
		public List<SSvGachaItem> item_get_list = new List<SSvGachaItem>();


		/// <summary>
		/// Finds gains by comparing the response with local balances minus the cost, so it must run
		/// before the exec callback overwrites the UserInfo counts. For a CP gacha: owning 500,
		/// cost 300 and response cp 250 gives cp_get = 250 - (500 - 300) = 50.
		/// </summary>
		public void CalcItemObtain(GameGachaExecResponse res)
		{
			cp_get = 0;
			item_get_list = new List<SSvGachaItem>();

			if (gasha != null && res != null)
			{
				int pay_cost = gasha.g1_dis_cnt > 0 ? gasha.g1_dis_pt : gasha.g1_num; // 指定したガシャの支払額を取得
				int got_card = gasha.card_num; // 指定したガシャのカード獲得数を取得
				GetConsumeNum(gasha, ref pay_cost, ref got_card); // 支払額と獲得カード数を修正する場合がある処理

				// ガシャタイプ毎に必要な判定
				// CPと、CPアイテム（いずれも＋値は獲得要素となる）
				if (gasha.g1_type == 3 || gasha.g1_type == 5)
				{
					cp_get = res.cp - (UserInfo.Inst.Cp - pay_cost); // 獲得CPを取得する
				}
				// アイテム(追加アイテム対応)
				else if (gasha.g1_type == 2)
				{
					int disp_get_num = 0;
					int minus_value = 0;
					if (res.item != null)
					{
						foreach (var i in res.item)
						{
							disp_get_num = 0;
							minus_value = 0;

							if( i != null )
							{
								if( i.item_id == gasha.g1_id )
								{
									// Only the paying item has its cost removed, and never more
									// than was owned. Owning 12 with cost 5 and a response count
									// of 9 gives 9 - (12 - 5) = 2 gained. Owning 4 with cost 5
									// removes 4, so a response count of 10 counts fully.
									minus_value = Mathf.Min(pay_cost, UserInfo.Inst.GetItemCount(i.item_id));
								}
								disp_get_num = i.cnt - (UserInfo.Inst.GetItemCount(i.item_id) - minus_value);

								// Only positive differences are listed; items whose count only
								// fell are left out.
								if( 0 < disp_get_num )
								{
									item_get_list.Add(new SSvGachaItem() {
										item_id = i.item_id, cnt = disp_get_num
									});
								}
							}
						}
					}
				}
			}
		}

	}

	public bool IsConnecting { get { return m_UpdateConnector == null ? false : m_UpdateConnector.IsConnecting; } }

	/// <summary>
	/// Lists are replaced by ParseResponseData and then pruned in place. m_data is a reference to
	/// one of them, not a copy.
	/// </summary>
	private List<GashaGroupData> m_data_limited = new List<GashaGroupData>();
	private List<GashaGroupData> m_data_sakaba = new List<GashaGroupData>();
	private List<GashaGroupData> m_data_friend = new List<GashaGroupData>();
	private List<GashaGroupData> m_data_event = new List<GashaGroupData>();
	private List<GashaGroupData> m_data_pickup = new List<GashaGroupData>();
	private List<GashaGroupData> m_data;

	/// <summary>
	/// Caches from the last top response. The lineup window uses m_pickup, and GetCurrentGashaMsg
	/// uses m_gasha_comment.
	/// </summary>
	private SSvGachaPickup[] m_pickup = null;
	private List<SSvGachaSakabaList> m_sakaba = null;
	private List<SSvGachaCntList> m_draw_cnt = null;
	private SSvGachaCommentList[] m_gasha_comment = null;

	/// <summary>
	/// Tab numbers follow the click handlers and ExecInitCommandIfExist: friend 1, limited 2, event
	/// 3, sakaba 4, pickup 5.
	/// </summary>
	private int m_current_tab = 2; // 初期値はLIMITED
	private GashaRequestData m_gasha_requesting = null;
	private SSvOmakeList[] m_gasha_requesting_omake = null;

	/// <summary>
	/// Holds the gate-motion poll installed by MoveFrontGateIn or MoveFrontGateOut; Update executes
	/// it every frame.
	/// </summary>
	private Procedure m_gate_proc = new Procedure();

	/// <summary>
	/// Index into m_data; -1 until a group is shown.
	/// </summary>
	private int m_index_in_current_group = -1;


	/// <summary>
	/// Local mirror of the server draw counts, so pruning and buttons react without a refetch.
	/// Results clamp at 0: count 2 plus -5 stores 0, and a new id with a negative delta starts at
	/// 0. Ids of 0 or below are ignored.
	/// </summary>
	private void AddDrawCount(int gasha_id, int cnt_plus)
	{
		if (0 < gasha_id) {
			if (m_draw_cnt == null) {
				m_draw_cnt = new List<SSvGachaCntList> ();
			}
			if (m_draw_cnt != null) {
				int idx = -1;
				for (int i = 0; i < m_draw_cnt.Count; i++) {
					if (m_draw_cnt [i].id == gasha_id) {
						idx = i;
						break;
					}
				}
				if (0 <= idx && idx < m_draw_cnt.Count) {
					m_draw_cnt [idx].cnt += cnt_plus;
					m_draw_cnt [idx].cnt = (0<m_draw_cnt[idx].cnt)?m_draw_cnt[idx].cnt:0;
				} else {
					m_draw_cnt.Add (new SSvGachaCntList () {
						id = gasha_id,
						cnt = (0<=cnt_plus)?cnt_plus:0,
					});
				}
			}
		}
	}

	/// <summary>
	/// Unknown ids and a null list both read as 0 draws.
	/// </summary>
	private int GetDrawCount(int gasha_id)
	{
		if (m_draw_cnt != null) {
			foreach( var pair in m_draw_cnt ) {
				if( pair.id == gasha_id )
				{
					return pair.cnt;
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// Last state computed by SetGashaBtnTouchState after the forced-off check.
	/// </summary>
	private bool m_is_btn_enable = false;

	public bool IsBtnActive { get { return m_is_btn_enable; } }

	/// <summary>
	/// How many times the cost fits into the balance, by integer division. A cost of 0 or less
	/// returns 1, and unknown types return 0. Type 3 divides UserInfo.Cp, type 5 divides
	/// CpAccounting, and type 2 divides the sum of the g1_id and g2_id items: 7 items at cost 3
	/// gives 2.
	/// </summary>
	public static int GetDrawableCount(SSvGachaList gasha)
	{
		if (gasha != null)
		{
			int pay_cost = gasha.g1_dis_cnt > 0 ? gasha.g1_dis_pt : gasha.g1_num; // 指定したガシャの支払額を取得
			if( pay_cost <= 0)
				return 1;
			
			// ガシャタイプ毎に必要な判定
			if (gasha.g1_type == 3)
			{
				return (UserInfo.Inst.Cp / pay_cost); // CPガシャの引ける回数を取得
			}
			else if (gasha.g1_type == 5)
			{
				return (UserInfo.Inst.CpAccounting / pay_cost); // CPガシャの引ける回数を取得
			}
			else if (gasha.g1_type == 2)
			{
				int have_item_cnt = UserInfo.Inst.GetItemCount(gasha.g1_id);
				if( 0 < gasha.g2_id ) have_item_cnt += UserInfo.Inst.GetItemCount(gasha.g2_id);
				return (have_item_cnt / pay_cost); // アイテムガシャの引ける回数を取得
			}
		}
		return 0;
	}

	/// <summary>
	/// Overwrites both refs; a null gasha leaves them as they were. For g2_type 4 the draw count
	/// follows the balance: drawable 6 with g1_num 100 costs 600 for 6 cards, while drawable 0, 1
	/// or 12 falls back to 10 draws costing 1000.
	/// </summary>
	public static void GetConsumeNum(SSvGachaList gasha, ref int consume_num, ref int get_card)
	{
		if (gasha != null)
		{
			consume_num = gasha.g1_dis_cnt > 0 ? gasha.g1_dis_pt : gasha.g1_num; // 指定したガシャの支払額を取得
			get_card = gasha.card_num; // 指定したガシャの獲得カードを取得

			int drawable = GetDrawableCount (gasha);
			if (gasha.g2_type == 4) { // おまかせガシャは、引き数によって消費する数が変わる処理
				int max_draw = 10; // おまかせは10回引きまで
				if (10 < drawable || drawable <= 1) { // 回数が10回を超えるか1回以下の場合
					consume_num = max_draw * gasha.g1_num; // 引き回数は10回固定で処理する
					get_card = max_draw; // カード排出数も固定で10
				} else {
					consume_num = drawable * gasha.g1_num; // 引ける回数分の支払額を処理する
					get_card = drawable; // カード排出数も引ける回数で処理する
				}
			}
		}
	}

	// -------------------------------------------------------------

	#region BUTTON_CALLBACK


	void Start () {
		// Each listener is wired only if assigned in the Inspector, so an unassigned tab simply
		// has no handler.
		if(m_tabGashaPaid != null)
		{
			m_tabGashaPaid.onClick = OnTabPaidClick_cb;
		}

		if(m_tabGashaLimited != null)
		{
			m_tabGashaLimited.onClick = OnTabLimitedClick_cb;
		}

		if(m_tabGashaEvent != null)
		{
			m_tabGashaEvent.onClick = OnTabEventClick_cb;
		}

		if(m_tabGashaFriend != null)
		{
			m_tabGashaFriend.onClick = OnTabFriendClick_cb;
		}
		
		if(m_btnLineUp != null)
		{
			m_btnLineUp.onClick = OnBtnLineUpClick_cb;
		}
		if(m_btnPurchase != null)
		{
			m_btnPurchase.onClick = OnBtnPurchaseClick_cb;
		}

		if(m_btnOmake != null)
		{
			m_btnOmake.onClick = OnBtnOmakeClick_cb;
		}

		if(m_btnTicket != null)
		{
			m_btnTicket.onClick = OnBtnTicketClick_cb;
		}

		if(m_ArrowBtnLeft != null)
		{
			m_ArrowBtnLeft.onClick = OnClickBtnLeft_cb;
		}
		if(m_ArrowBtnRight != null)
		{
			m_ArrowBtnRight.onClick = OnClickBtnRight_cb;
		}

		if(m_FingerColliderFlick != null)
		{
			m_FingerColliderFlick.onDrag = OnFingerFlick_cb;
		}

		// Logs the CP history action and opens CpOrderWin.
		m_cbHistoryBtn.onClick = delegate(GameObject self)
		{
			Heaven.ToolLog.SetLogAction((uint)Heaven.ToolLog.ACTION.GASYA_CPHISTORY);
			CpOrderWin.Open();
		};

		// Global gesture events. OnDestroy removes both subscriptions; without that, the static
		// events would keep calling into a destroyed view.
		FingerGestures.OnFingerDown += OnFingerDown_cb;
		FingerGestures.OnFingerUp += OnFingerUp_cb;
		
		int id_of_top_bar_sub_message = 25; // ガシャ

		// Reads m_init_command as set by ExecInitCommandIfExist. If that has not run before Start,
		// it is still NONE and the default message id is used.
		if (m_init_command == INIT_COMMAND.PICKUP)
		{
			id_of_top_bar_sub_message = 26; // ピックアップガシャ
		}

		// The first callback is the back action and the second returns to MyPage. Both call
		// ExitView first, so the 3D banner and animation data are released before the scene
		// changes.
		MenuBarManager.CreateMenuBar		// メニューバーの生成
		(
			m_topMenuParent,
			m_bottomMenuParent,
			Localization.Get("GASHA_TITLE"),
			Localization.Get("TOP_BAR_SUB_MESSAGE_GASYA"),
			()=>{
				ExitView();
				// BGMが鳴らないのは仕様
				SeManager.PlaySE (SECommonDef.BUTTON_OK, false);

				// When the scene was opened with awake_bonus true, back goes to MyPage like the
				// home action instead of calling BackScene.
				bool awake_bonus = false;
				object awake_bonus_obj;
				if (SceneManager.CurrentScene.args != null && SceneManager.CurrentScene.args.TryGetValue("awake_bonus", out awake_bonus_obj))
				{
					awake_bonus = (bool)awake_bonus_obj;
				}
				if (awake_bonus)
				{
					SceneManager.ReturnToScene(
						SceneManager.SceneList.MyPage
						, SceneManager.Type.Object
						, true, 0.3f, true
						, true, false, true
						);
				}
				else
				{
					SceneManager.BackScene(); // ガシャ選択画面へ戻る
				}
			},
			()=>{
				ExitView();
				SceneManager.ReturnToScene
				(
					SceneManager.SceneList.MyPage
					, SceneManager.Type.Object
					, true, 0.3f, true
					, true, false, true
				);
			},
			id_of_top_bar_sub_message
		);
		
		// Paired with the removal in OnDestroy.
		UserInfo.Inst.onUpdateCP += OnUpdateCP;
	}

	/// <summary>
	/// The queued top request is tried first each frame, so it goes out on the first frame the
	/// connector is idle.
	/// </summary>
	protected override void Update()
	{
		if( m_force_top_req != null )
		{
			m_force_top_req();
		}

		OnUpdateWaitCenterBanner3D();
		UpdateDeadend();

		if (m_gate_proc != null)
		{
			m_gate_proc.Execute();
		}

		pro.Execute ();
	}
	
	/// <summary>
	/// Aborts a live request so its callback does not touch destroyed objects. It also detaches the
	/// global handlers and clears the Procedure functions, which releases the closures that capture
	/// this view.
	/// </summary>
	protected override void OnDestroy()
	{
		// 時間切れカウンターのクリア
		if(m_counter_time_limit != null){
			m_counter_time_limit.ResetTimeCounter (false);
		}

		if (m_UpdateConnector != null && m_UpdateConnector.IsConnecting) {
			m_UpdateConnector.Abort ();
		}

		FingerGestures.OnFingerDown -= OnFingerDown_cb;
		FingerGestures.OnFingerUp -= OnFingerUp_cb;

		SetDeadendUpdateState(null);

		if (m_gate_proc != null)
		{
			m_gate_proc.Func = null;
		}
		UserInfo.Inst.onUpdateCP -= OnUpdateCP;

		pro.Func = null;

		_Destroy (); // 3Dバナー系のクリア
	}

	/// <summary>
	/// Queues a top request rather than sending it. The delegate runs each Update until the
	/// connector is idle, then disables buttons, stores on_req_end and sends. Returns false if a
	/// request is already queued, and the caller's callback is then dropped.
	/// </summary>
	public bool RequestTopData(System.Action on_req_end = null)
	{
		if( m_force_top_req != null )
		{
			return false;
		}

		m_force_top_req = delegate()
		{
			if( true == m_UpdateConnector.IsConnecting )
			{
				// do nothing.
			}
			else
			{
				SetAllBtnActive(false);

				// GameGachaTop発行
				m_on_top_req_finish = on_req_end;
				m_UpdateConnector.RequestGameGachaTop(0,callback_WaitRequestGachaTop);

				m_force_top_req = null;
			}
		};

		return true;
	}

	/// <summary>
	/// 初期コマンドが存在する場合は実行する
	/// </summary>
	public void ExecInitCommandIfExist()
	{
		// Must run before the first top response is shown, because it sets the m_current_tab that
		// ShowCurrentGashaGroup reads.
		if ( SceneManager.CurrentScene.args != null ) {
			object command;
			if (SceneManager.CurrentScene.args.TryGetValue ("gasha_tab", out command)) {
				m_init_command = (INIT_COMMAND)command;
			}
			if (SceneManager.CurrentScene.args.TryGetValue ("gasha_default_group", out command)) {
				m_init_command_param = (int)command;
			}
		}

		// Maps each command to the same tab numbers the tab click handlers use.
		switch( m_init_command )
		{
			case INIT_COMMAND.NONE		: m_current_tab = 2; break;
			case INIT_COMMAND.LIMIT		: m_current_tab = 2; break;
			case INIT_COMMAND.SAKABA	: m_current_tab = 4; break;
			case INIT_COMMAND.FRIEND	: m_current_tab = 1; break;
			case INIT_COMMAND.EVENT		: m_current_tab = 3; break;
			case INIT_COMMAND.PICKUP	: m_current_tab = 5; break;
		}
		
		SetLogCurrentTab();
		// Only the PICKUP command shows the pickup layout; every other command shows the tabs.
		SetActivePickupGashaUI(m_init_command == INIT_COMMAND.PICKUP);
	}

	/// <summary>
	/// Setting IsCurrentScene false makes late texture callbacks, slide callbacks, button-state
	/// changes and the deadend refresh stop acting on this screen.
	/// </summary>
	public void ExitView()
	{
		Exit3DBanner();
		if (GashaMenuAnimationPlayer.m_instance != null)
		{
			GashaMenuAnimationPlayer.m_instance.ClearAnimData();
		}

		GashaMenuMain.IsCurrentScene = false;
	}

	/// <summary>
	/// Passing true does not guarantee enabled controls: gacha buttons and tabs are still forced
	/// off once the deadend passes (IsForceBtnOff).
	/// </summary>
	public void SetAllBtnActive( bool is_active )
	{
		SetGashaBtnTouchState(is_active);
		SetBannerChangeTouchable(is_active);
		SetTabBtnActive(is_active);
	}

	/// <summary>
	/// Every tab handler follows this pattern: lock input, switch m_current_tab, show the first
	/// group (0 asks for no particular ggid), log the tab, unlock.
	/// </summary>
	public void OnTabLimitedClick_cb(GameObject btn_obj = null)
	{
		SetAllBtnActive(false);
		
		m_current_tab = 2;
		m_index_in_current_group = 0;
		ShowCurrentGashaGroup(0);
		SetLogCurrentTab();

		SetAllBtnActive(true);
	}
	/// <summary>
	/// This tab shows the sakaba list, tab 4.
	/// </summary>
	public void OnTabPaidClick_cb(GameObject btn_obj = null)
	{
		SetAllBtnActive(false);
		
		m_current_tab = 4;
		m_index_in_current_group = 0;
		ShowCurrentGashaGroup(0);
		SetLogCurrentTab();

		SetAllBtnActive(true);
	}
	public void OnTabFriendClick_cb(GameObject btn_obj = null)
	{
		SetAllBtnActive(false);
		
		m_current_tab = 1;
		m_index_in_current_group = 0;
		ShowCurrentGashaGroup(0);
		SetLogCurrentTab();

		SetAllBtnActive(true);
	}
	public void OnTabEventClick_cb(GameObject btn_obj = null)
	{
		SetAllBtnActive(false);
		
		m_current_tab = 3;
		m_index_in_current_group = 0;
		ShowCurrentGashaGroup(0);
		SetLogCurrentTab();

		SetAllBtnActive(true);
	}

	// ラインナップボタンを押したときの処理
	private bool m_isWaitingLineup = false;

	/// <summary>
	/// Needs a positive unit_list_req_gid. For step-up groups SetBtnDraw sets it to the current
	/// step's gacha id, so the lineup follows the step. m_isWaitingLineup stays true until the
	/// lineup callback or the lineup window's close callback clears it.
	/// </summary>
	public void OnBtnLineUpClick_cb(GameObject btn_obj = null)
	{
		if (IsConnecting || m_data == null) {
			return;
		}

		if (m_index_in_current_group > -1 && m_index_in_current_group < m_data.Count && 0 < m_data[m_index_in_current_group].unit_list_req_gid)
		{
			Heaven.ToolLog.SetLogAction((uint)Heaven.ToolLog.ACTION.GASYA_LINEUP_OPEN);
			m_isWaitingLineup = true; // ラインナップ取得中は別の処理を呼び出さないようにする
			SetAllBtnActive(false);
			m_UpdateConnector.RequestGameGachaList(m_data[m_index_in_current_group].unit_list_req_gid, callback_WaitRequestGachaLineup);
		}
	}

	/// <summary>
	/// Opens only if at least one item-paid gacha in the group is affordable, and reuses a ticket
	/// window already open under the same name. Draws from the window go through OnDrawBtnClicked;
	/// its close callback re-enables the launcher and the buttons.
	/// </summary>
	public void OnBtnTicketClick_cb(GameObject btn_obj = null)
	{
		List<SSvGachaList> gasha_tickets = GetValidTicketGashaListIfExist();
		if (gasha_tickets != null)
		{
			Heaven.ToolLog.SetLogAction((uint)Heaven.ToolLog.ACTION.GASYA_COIN_OPEN);
			GameObject window = UIManager.GetUIObject(m_NAME_PREF_TICKET_WIN);
			if (window == null)
			{
				UIManager.BeginGroup(m_groupName);
				window = UIManager.Instantiate(PanelType.Main, ResourceLoader.Load(m_PATH_PREF_TICKET_WIN)) as GameObject;
				UIManager.EndGroup();
			}

			if (window != null)
			{
				GashaMenuTicketWindow ctrl = window.GetComponent<GashaMenuTicketWindow>();
				if (ctrl != null)
				{
					Launcher.Manager.SetOpenEnable(false);
					SetAllBtnActive(false);
					ctrl.InitTicketWindow( gasha_tickets, OnDrawBtnClicked, delegate() {
						Launcher.Manager.SetOpenEnable(true);
						SetAllBtnActive(true);
					}, m_data[m_index_in_current_group] );
				}
			}
		}
	}

	/// <summary>
	/// The button's sprite name, set by SetOmakeBtnSprite, decides its role. The step-up sprite
	/// opens the step description: a web page when step_info.url is non-empty, otherwise the
	/// built-in list. Any other sprite opens the bonus list.
	/// </summary>
	public void OnBtnOmakeClick_cb(GameObject btn_obj = null)
	{
		if (((UnityEngine.Component)m_btnOmake).GetComponent<UISprite>().spriteName == "gashamenu_btn_stepup")
		{
			Heaven.ToolLog.SetLogAction((uint)Heaven.ToolLog.ACTION.GASYA_GARA_OPEN);
			if( m_data[m_index_in_current_group].step_info.url != string.Empty )
			{
				WebViewWin.Open(Localization.Get("GASHA_MAIN_WEBVIEW_STEPUP_TITLE"),
				                m_data[m_index_in_current_group].step_info.url,
				                delegate() {
					SetAllBtnActive(false);
				}, delegate() {
					SetAllBtnActive(true);
				});
			}
			else
			{
				GashaStepupDescriptionList.Manager.Setup(m_data[m_index_in_current_group].step_info);
			}
		}
		else
		{
			// Collects gachas of a non-step group that define a bonus list and are either in a
			// cursor slot (pri2 1 or 2) or affordable now. They are sorted by id ascending before
			// the window opens.
			List<SSvGachaList> omake_gashas = null;
	
			if ((m_data != null) && (m_index_in_current_group > -1 && m_index_in_current_group < m_data.Count))
			{
				GashaGroupData ggd = m_data[m_index_in_current_group];
				if (ggd != null && ggd.gasha_contents != null && ggd.step_max == 0)
				{
					foreach (var g in ggd.gasha_contents)
					{
						if (g != null)
						{
							if (0 < g.omake_list_cnt.Length ||
							    0 < g.omake_list_rate.Length)
							{
								// おまけ設定があり、カーソル枠か引けるガシャなら表示対象にする
								bool isDrawableGasha = (g.pri2 == 1 || g.pri2 == 2) || 0 < GashaMenuPanel.GetDrawableCount(g);
								if (isDrawableGasha)
								{
									if (omake_gashas == null)
									{
										omake_gashas = new List<SSvGachaList>();
									}
									omake_gashas.Add(g);
								}
							}
						}
					}
				}
			}
			if (omake_gashas != null)
			{
				Heaven.ToolLog.SetLogAction((uint)Heaven.ToolLog.ACTION.GASYA_OMAKE_OPEN);
				omake_gashas.Sort(delegate(SSvGachaList a, SSvGachaList b) {
					return a.id - b.id;
				});
				SetAllBtnActive(false);
				GashaMenuOmakeWindow.Open(omake_gashas, delegate() {
					SetAllBtnActive(true);
				});
			}
		}

	}

	/// <summary>
	/// Loads the purchase scene additively and leaves buttons off until it ends. Its end callback
	/// unhooks itself, refreshes balances and bubbles, re-enables buttons and removes the scene.
	/// </summary>
	public void OnBtnPurchaseClick_cb(GameObject btn_obj = null)
	{
		Heaven.ToolLog.SetLogAction((uint)Heaven.ToolLog.ACTION.GASYA_CP_OPEN);
		SetAllBtnActive(false);

		PurchaseCpMain purchaeCpScene = SceneManager.LoadAdditive("purchase_cp").GetComponent<PurchaseCpMain>();
		purchaeCpScene.OnEndScene = delegate(int cp) {

			purchaeCpScene.OnEndScene = null;

			m_ui_resource.UpdateResourceDraw();
			UpdateAllBubbleDraw();
			SetAllBtnActive(true);
			SceneManager.RemoveScene("purchase_cp");
		};
	}

	/// <summary>
	/// Builds and shows the confirmation dialog; nothing is sent until the player answers yes. Does
	/// nothing while another dialog is on top, or for ids of 0 or below.
	/// </summary>
	public void OnDrawBtnClicked(SSvGachaList gasha_to_req)
	{
		if (UIManager.GetPeekDialog() != null)
		{
			// ダイアログ開いてたら処理しない
			return;
		}

		if( gasha_to_req != null )
		{
			if( gasha_to_req != null )
			{
				if (0 < gasha_to_req.id)
				{
					SetAllBtnActive(false);
					string press_draw_gasha_msg = Localization.Get("GASHA_MAIN_DIALOG_DRAW_GASHA_REQUEST");
					// Placeholder name kept for cost types the switch does not list.
					string consume_item_name = "???";
					int cost_item_owned = 0;
					int cost_num_total = 0;
					int got_card_num = 0;
					bool is_cp = false;
					switch( gasha_to_req.g1_type )
					{
						case (int)GameDefine.GACHA_TYPE.CP		: consume_item_name = Localization.Get("CP"); cost_item_owned = UserInfo.Inst.Cp; break;
						case (int)GameDefine.GACHA_TYPE.CP_PAID	: consume_item_name = Localization.Get("CP_PAID"); press_draw_gasha_msg = Localization.Get("GASHA_MAIN_DIALOG_DRAW_GASHA_REQUEST_PAID_ONLY"); cost_item_owned = UserInfo.Inst.CpAccounting; break;
						case (int)GameDefine.GACHA_TYPE.ITEM	: consume_item_name = ItemContext.GetItemName(gasha_to_req.g1_id); cost_item_owned = UserInfo.Inst.GetItemCount(gasha_to_req.g1_id); if (0 < cost_item_owned) { is_cp = UserInfo.Inst.IsDeadend(gasha_to_req.g1_id); } break;
						default					: break;
					}
					// The total comes from GetConsumeNum, so a g2_type 4 gacha shows its
					// balance-dependent count and cost.
					GetConsumeNum(gasha_to_req, ref cost_num_total, ref got_card_num);
					press_draw_gasha_msg =	press_draw_gasha_msg.Replace("[cost_type]", consume_item_name)
											.Replace("[owned]", cost_item_owned.ToString())
											.Replace("[cost_num]", cost_num_total.ToString())
											.Replace("[draw_count]", got_card_num.ToString());

					// 指定アイテムが足りず、追加消費アイテムがある場合は差し引いて書き換えて表示する
					if (gasha_to_req.g1_type == (int)GameDefine.GACHA_TYPE.ITEM && 0 < gasha_to_req.g2_id && cost_item_owned < cost_num_total)
					{
						// Reached only for item gachas with a fallback item when the main item
						// alone falls short. With 0 owned, the message names only the fallback
						// item for the full cost. With 3 owned of a cost of 5 and 4 fallback
						// items, it splits into 3 main and 2 fallback. If even the sum falls
						// short, the standard message stays.
						string consume_item_name_2 = ItemContext.GetItemName(gasha_to_req.g2_id);
						int cost_item_owned_2 = UserInfo.Inst.GetItemCount (gasha_to_req.g2_id);
						if (cost_item_owned == 0)
						{
							press_draw_gasha_msg =	Localization.Get("GASHA_MAIN_DIALOG_DRAW_GASHA_REQUEST").Replace("[cost_type]", consume_item_name_2)
													.Replace("[cost_num]", cost_num_total.ToString());
						}
						else if (cost_num_total <= cost_item_owned + cost_item_owned_2)
						{
							press_draw_gasha_msg =	Localization.Get("GASHA_MAIN_DIALOG_DRAW_GASHA_REQUEST2").Replace("[cost_type]", consume_item_name)
													.Replace("[cost_num]", cost_item_owned.ToString())
													.Replace("[cost_type2]", consume_item_name_2)
													.Replace("[cost_num2]", (cost_num_total - cost_item_owned).ToString());
						}

						if (!is_cp)
						{
							is_cp = UserInfo.Inst.IsDeadend(gasha_to_req.g2_id);
						}
					}

					// A CP-consumption hint for the gacha type is appended on a new line.
					press_draw_gasha_msg += "\n";
					press_draw_gasha_msg += CpConsumeCommon.GetCpConsumeHintGasha(gasha_to_req.g1_type );

					GameObject dlgGo = null;
					// Callbacks in order: no, yes, then a close callback. dlgGo is captured by all
					// three and is assigned before any of them can run.
					dlgGo = CommonDialog.ShowYesNoDialog(
						null,
						press_draw_gasha_msg,
						Localization.Get("GASHA_MAIN_TXT_DRAW_GASHA_REQUEST_NO"),
						Localization.Get("GASHA_MAIN_TXT_DRAW_GASHA_REQUEST_YES"),
						delegate (){
							dlgGo.GetComponent<CommonDialog>().Close( false );
							// Buttons come back only when no ticket window is open, because that
							// window re-enables them itself when it closes.
							SetAllBtnActive( UIManager.GetUIObject(m_NAME_PREF_TICKET_WIN) == null );
						},
						// はいリクエスト
						delegate() {
							dlgGo.GetComponent<CommonDialog>().Close( false );

							// ■チケット確認中にボタン押した場合は閉じる
							GameObject ticket_win_ui = UIManager.GetUIObject(m_NAME_PREF_TICKET_WIN);
							if( ticket_win_ui != null )
							{
								GashaMenuTicketWindow win = ticket_win_ui.GetComponent<GashaMenuTicketWindow>();
								if( win != null )
								{
									win.ClearCancelAction();
									win.OnClosePressed(null);
								}
							}

							// Clears any leftover request state before a new one is built.
							m_gasha_requesting = null;
							m_gasha_requesting_omake = null;
							if (GashaMenuAnimationPlayer.m_instance != null)
							{
								GameObject.DestroyImmediate(GashaMenuAnimationPlayer.m_instance.gameObject);
							}
							// A fresh animation player is created each time. The request is sent
							// only if one exists; otherwise nothing is sent and m_gasha_requesting
							// stays null.
							GashaMenuAnimationPlayer.InitAnimPrefab();
							if (GashaMenuAnimationPlayer.m_instance != null)
							{
								m_gasha_requesting = new GashaRequestData() {gasha = gasha_to_req};
								int draw_type = m_gasha_requesting.gasha.g2_type == 4 ? 2 : 1; // おまかせガシャを引いた場合は2を、そうでない場合は1を送る

								m_UpdateConnector.RequestGameGachaExec(m_gasha_requesting.gasha.id, draw_type, callback_WaitRequestGachaExec, ErrorHandler_RequestGashaDraw);
								// The launcher stays hidden through the animation; OnAnimPlayEnd
								// shows it again.
								Launcher.Manager.SetDisp(false);
								Launcher.Manager.SetOpenEnable(true);
							}
						},
						delegate() {
							dlgGo.GetComponent<CommonDialog>().Close( false );
							// While a request is running, closing the dialog leaves the buttons
							// off.
							if( true == m_UpdateConnector.IsConnecting )
							{
								// do nothing.
							}
							else
							{
								SetAllBtnActive( UIManager.GetUIObject(m_NAME_PREF_TICKET_WIN) == null );
							}
						},
						null,
						false
						,null
						,false
						);
				}
			}
		}
	}

	/// <summary>
	/// Runs after the draw animation: close the gate, show the drawn group's banner, block touches,
	/// slide the window in, then show the bonus dialog and then the present-box dialog. Buttons
	/// come back and the request data is cleared only after the last dialog closes.
	/// </summary>
	public void OnAnimPlayEnd()
	{
		MoveFrontGateIn(false, delegate() {
			if (GashaMenuAnimationPlayer.m_instance != null)
			{
				GameObject.DestroyImmediate(GashaMenuAnimationPlayer.m_instance.gameObject);
			}
			
			// Reselects by the drawn gacha's ggid. If pruning removed that group,
			// ShowCurrentGashaGroup falls back to the first group.
			int set_group_id = 0;
			if (m_gasha_requesting != null && m_gasha_requesting.gasha != null)
			{
				set_group_id = m_gasha_requesting.gasha.ggid;
			}

			// 一旦演出終わったらガシャ画面に戻る
			ShowCurrentGashaGroup(set_group_id);

			// Kept off until the result dialogs finish, even though ShowCurrentGashaGroup has
			// rebuilt the buttons.
			SetAllBtnActive(false);

			Tutorial.TutorialGashaMain.DoorIn = true;

			// A touch-reject panel covers the screen during the slide and dialogs; the last
			// callback removes it.
			GameObject rejectObj = null;
			UIGroup uiGroup = this.GetComponent<UIGroup>();
			if(uiGroup) {
				UIManager.BeginGroup( uiGroup.Group );
				rejectObj = UIManager.Instantiate( PanelType.Main , ResourceLoader.Load("Assets/Resources/Prefabs/Common/panel_touch_reject.prefab")) as GameObject;
				UIManager.EndGroup();
			}

			MoveWindowIn(false, delegate() {
				// If the screen was left during the slide, the dialogs, the panel removal and the
				// request reset are all skipped.
				if (GashaMenuMain.IsCurrentScene == false)
				{
					return;
				}

				SetLogCurrentTab ();

				m_trans_wall.SetAllPosToDefault_cb ();
				OpenOmakeObtainWindowIfAny(delegate() {
					OpenResultWindowPresentBox(delegate() {
						// 2000000 is the same id ParseResponseData admits when the sakaba list is
						// empty; for it the tutorial DoorOut flag is set as well.
						if ( m_gasha_requesting.gasha.id == 2000000 ) {
							Tutorial.TutorialGashaMain.DoorOut = true;
							SetAllBtnActive ( true );
						}else{
							SetAllBtnActive ( true );
						}//if
						// 演出終了後はリクエストデータを削除しておく
						if(rejectObj != null) {
							UIManager.RemoveUIObject(rejectObj);
						}
						m_gasha_requesting = null;
						m_gasha_requesting_omake = null;
					});
				});
				// The launcher reappears as soon as the dialogs start, not after they close.
				Launcher.Manager.SetDisp(true);
			} );
		});
	}

	#endregion BUTTON_CALLBACK
	#region GASHA_FUNCTION

	/// <summary>
	/// Replaces every cached part of the top response and rebuilds all tab lists, but does not
	/// prune them. m_data still refers to the previous list until ShowCurrentGashaGroup reassigns
	/// it, so callers prune and then show.
	/// </summary>
	private void SetGashaData(GameGachaResponse top_res)
	{
		// さかば情報は解析時に再設定する
		m_sakaba = null;
		// ピックアップ情報を保持する
		m_pickup = top_res.pickup;
		
		// ガシャコメントを保持する
		m_gasha_comment = top_res.gacha_c;

		// ガシャ回数を同期する
		m_draw_cnt = null;
		// A missing gacha_cnt leaves m_draw_cnt null, so every draw count reads 0 until
		// AddDrawCount creates a new list.
		if (top_res.gacha_cnt != null)
		{
			m_draw_cnt = new List<SSvGachaCntList>();
			m_draw_cnt.AddRange(top_res.gacha_cnt);
		}

		// Any positive cs_cnt shows "!"; otherwise the bubble text is cleared.
		if( m_cp_bubble != null ){
			if (0 < top_res.cs_cnt){
				m_cp_bubble.SetBubbleString("!");
			}else{
				m_cp_bubble.SetBubbleString(string.Empty);
			}
		}

		m_count_down.Init (top_res.count_bonus_remain);

		// ガシャデータのセット
		ParseResponseData(ref m_data_limited, (int)GameDefine.GACHA_TAB.LIMITED ,top_res);
		// The sakaba pass fills m_sakaba, which SetupNewTmpGroup reads for sakaba_id. The limited
		// pass above runs with m_sakaba still null; the passes after this one see it filled.
		ParseResponseData(ref m_data_sakaba, (int)GameDefine.GACHA_TAB.SAKABA ,top_res);
		ParseResponseData(ref m_data_friend, (int)GameDefine.GACHA_TAB.FRIEND ,top_res);
		ParseResponseData(ref m_data_event, (int)GameDefine.GACHA_TAB.EVENT ,top_res);
		ParseResponseData(ref m_data_pickup, (int)GameDefine.GACHA_TAB.PICKUP ,top_res);

		// Runs on the unpruned lists, so a group that DeleteEndedGroupData later removes can still
		// set the earliest deadend.
		CalcDeadend();
	}

	/// <summary>
	/// Points m_data at the current tab's list, then selects the group whose ggid equals
	/// force_show_group. If force_show_group is 0 or below, or no group matches, it selects index
	/// 0. A tab number outside the five cases leaves m_data unchanged.
	/// </summary>
	private void ShowCurrentGashaGroup(int force_show_group = 0)
	{
		switch( m_current_tab )
		{
			case (int)GameDefine.GACHA_TAB.LIMITED		: m_data = m_data_limited; break;
			case (int)GameDefine.GACHA_TAB.SAKABA		: m_data = m_data_sakaba; break;
			case (int)GameDefine.GACHA_TAB.FRIEND		: m_data = m_data_friend; break;
			case (int)GameDefine.GACHA_TAB.EVENT		: m_data = m_data_event; break;
			case (int)GameDefine.GACHA_TAB.PICKUP		: m_data = m_data_pickup; break;
		}

		m_ui_resource.UpdateResourceDraw();
		UpdateAllBubbleDraw();

		// 表示更新
		if(m_data.Count > 0 )
		{
			// A successful match below replaces this default.
			m_index_in_current_group = 0;
			if( 0 < force_show_group )
			{
				for( int i=0; i<m_data.Count; i++ )
				{
					if( m_data[i].ggid == force_show_group )
					{
						m_index_in_current_group = i;
						break;
					}
				}
			}

			m_txt_gashaNotExist.SetActive(false);
			SetBannerDraw();
			OnGashaChange();
		}
		else
		{
			// For an empty list the index keeps its old value, so any code that reads m_data at it
			// must check the range first.
			m_txt_gashaNotExist.SetActive(true);
			ClearAllBtns();
			ClearBannerDraw();
			if(m_current_tab == (int)GameDefine.GACHA_TAB.PICKUP && m_counter_time_limit != null && m_counter_time_limit.gameObject != null)
			{
				m_counter_time_limit.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Rebuilds buttons and timers for the selected group. It runs after a tab or group change and
	/// at the end of every banner slide.
	/// </summary>
	private void OnGashaChange()
	{
		// ガシャボタンの設定
		SetBtnDraw();

		// ピックアップガシャのみ
		if(m_current_tab == (int)GameDefine.GACHA_TAB.PICKUP && m_counter_time_limit != null)
		{
			// Stays false when no group is selected, which hides the pickup countdown.
			bool is_active = false;

			// 時間切れカウンター設定
			if (m_data != null && (m_index_in_current_group > -1 && m_index_in_current_group < m_data.Count) && m_data[m_index_in_current_group] != null)
			{
				is_active = true;
				m_counter_time_limit.SetTimeFormatter (string.Empty
				                                       , "00"
				                                       , "00"
				                                       , "00");
				m_counter_time_limit.SetTimeDisplayFormat (
					Localization.Get("LIMIT_TIME_COUNTER_GASHA_DISPLAY_FORMAT_MORE_THAN_A_DAY"),
					Localization.Get("LIMIT_TIME_COUNTER_GASHA_DISPLAY_FORMAT_MORE_THAN_AN_HOUR"),
					Localization.Get("LIMIT_TIME_COUNTER_GASHA_DISPLAY_FORMAT_LESS_THAN_AN_HOUR")			
				);
	
				// Deadends use the TimeManager clock; the counter takes the value times 1000.
				m_counter_time_limit.SetTimeByDeadend(m_data[m_index_in_current_group].deadend * 1000L);
			}
			
			if(m_counter_time_limit.gameObject != null)
			{
				m_counter_time_limit.gameObject.SetActive (is_active);
			}
		}

		m_count_down.SetGroupID (m_data[m_index_in_current_group].ggid);

		m_parent_end_time.SetActive(false);
		// The end-time counter appears only when the group asks for it and has a real deadend.
		if( m_data != null
		    && (m_index_in_current_group > -1 && m_index_in_current_group < m_data.Count)
		    && m_data[m_index_in_current_group] != null
		    && m_data[m_index_in_current_group].is_end_disp
		    && m_data[m_index_in_current_group].deadend != 0)
		{
			m_parent_end_time.SetActive(true);
			m_counter_end_time.SetTimeFormatter (string.Empty
			                                       , "00"
			                                       , "00"
			                                       , "00");
			m_counter_end_time.SetTimeDisplayFormat (
				Localization.Get("LIMIT_TIME_COUNTER_GASHA_DISPLAY_FORMAT_MORE_THAN_A_DAY"),
				Localization.Get("LIMIT_TIME_COUNTER_GASHA_DISPLAY_FORMAT_MORE_THAN_AN_HOUR"),
				Localization.Get("LIMIT_TIME_COUNTER_GASHA_DISPLAY_FORMAT_LESS_THAN_AN_HOUR")			
				);
			
			m_counter_end_time.SetTimeByDeadend(m_data[m_index_in_current_group].deadend * 1000L);	
		}

		// おまけ・ガラボタン共通化対応
		if (0 < m_data [m_index_in_current_group].sgid)
		{
			// ステップアップ説明がある場合はボタンを表示し、そうでなければ消す
			if (m_data [m_index_in_current_group].step_info != null)
			{
				((UnityEngine.Component)m_btnOmake).gameObject.SetActive(true);
			}
			else
			{
				((UnityEngine.Component)m_btnOmake).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// The current tab's switch stays on even when is_active is false, so the selected tab never
	/// looks disabled. Other tabs are on only when input is enabled and their list is non-empty:
	/// once the deadend passes, only the current tab stays lit.
	/// </summary>
	private void SetTabBtnActive(bool is_active)
	{
		// ピックアップUIはタブUIを触らない
		if (m_is_pickup_mode) {
			return;
		}

		// ボタンを無効化していたら、タブも無効化する
		is_active = is_active && !IsForceBtnOff();

		bool limited_btn = (0 < m_data_limited.Count && is_active) || m_current_tab == (int)GameDefine.GACHA_TAB.LIMITED;
		bool sakaba_btn = (0 < m_data_sakaba.Count && is_active) || m_current_tab == (int)GameDefine.GACHA_TAB.SAKABA;
		bool friend_btn = (0 < m_data_friend.Count && is_active) || m_current_tab == (int)GameDefine.GACHA_TAB.FRIEND;
		bool event_btn = (0 < m_data_event.Count && is_active) || m_current_tab == (int)GameDefine.GACHA_TAB.EVENT;

		// ボタンのタブの強制無効化
		((UnityEngine.Component)m_tabGashaLimited).GetComponent<NGUIWidgetSwitch> ().SetActive (limited_btn);
		((UnityEngine.Component)m_tabGashaPaid).GetComponent<NGUIWidgetSwitch> ().SetActive (sakaba_btn);
		((UnityEngine.Component)m_tabGashaFriend).GetComponent<NGUIWidgetSwitch> ().SetActive (friend_btn);
		((UnityEngine.Component)m_tabGashaEvent).GetComponent<NGUIWidgetSwitch> ().SetActive (event_btn);

		// 選択中タブは、ハイライトのON/OFFだけ調整
		UpdateTabFocus (ref m_tabGashaLimited, (int)GameDefine.GACHA_TAB.LIMITED, "gashamenu_swithbtn_tit_limit_on", "gashamenu_swithbtn_tit_limit_off");
		UpdateTabFocus (ref m_tabGashaPaid, (int)GameDefine.GACHA_TAB.SAKABA, "gashamenu_swithbtn_tit_paid_on", "gashamenu_swithbtn_tit_paid_off");
		UpdateTabFocus (ref m_tabGashaFriend, (int)GameDefine.GACHA_TAB.FRIEND, "gashamenu_swithbtn_tit_friend_on", "gashamenu_swithbtn_tit_friend_off");
		UpdateTabFocus (ref m_tabGashaEvent, (int)GameDefine.GACHA_TAB.EVENT, "gashamenu_swithbtn_tit_event_on", "gashamenu_swithbtn_tit_event_off");

		// The event tab is hidden entirely when it has no groups, unless it is the current tab.
		m_tabGashaEvent.gameObject.SetActive (0 < m_data_event.Count || m_current_tab == (int)GameDefine.GACHA_TAB.EVENT);

	}

	/// <summary>
	/// For the selected tab, disables its collider so a second click does nothing, and moves
	/// m_obj_tabLight over it. Other tabs only get the off sprite; their colliders are left as they
	/// were.
	/// </summary>
	private void UpdateTabFocus(ref UIEventListener tabTransform, int tabTypeOfTransform, string sprname_focus, string sprname_defocus)
	{
		if (tabTypeOfTransform == m_current_tab && m_current_tab != (int)GameDefine.GACHA_TAB.NONE)
		{
			((Component)tabTransform).GetComponent<BoxCollider> ().enabled = false;
			((Component)tabTransform).transform.GetChild(0).GetComponent<UISprite>().spriteName = sprname_focus;

			m_obj_tabLight.gameObject.SetActive (true);
			m_obj_tabLight.transform.localPosition = tabTransform.transform.localPosition;
		}
		else
		{
			((Component)tabTransform).transform.GetChild(0).GetComponent<UISprite>().spriteName = sprname_defocus;
		}
	}

	/// <summary>
	/// UI切り替え
	/// </summary>
	public void SetActivePickupGashaUI(bool is_active)
	{
		// Pickup mode hides the tabs and the tab light, swaps the two object lists and recolors
		// the wall. The event tab follows the same rule as in SetTabBtnActive.
		m_obj_tabLight.gameObject.SetActive (!is_active);
		((Component)m_tabGashaLimited).gameObject.SetActive (!is_active);
		((Component)m_tabGashaPaid).gameObject.SetActive (!is_active);
		((Component)m_tabGashaFriend).gameObject.SetActive (!is_active);
		((Component)m_tabGashaEvent).gameObject.SetActive (!is_active && (0 < m_data_event.Count || m_current_tab == (int)GameDefine.GACHA_TAB.EVENT));

		for (int i = 0; i < m_obj_pickup_ui.Count; i ++) {
			if(m_obj_pickup_ui[i] != null){
				m_obj_pickup_ui [i].SetActive (is_active);
			}
		}

		for (int i = 0; i < m_obj_normal_ui.Count; i ++) {
			if(m_obj_normal_ui[i] != null){
				m_obj_normal_ui [i].SetActive (!is_active);
			}
		}

		// Special color in pickup mode, normal color otherwise.
		Color setColor = is_active ? m_color_wall_special : m_color_wall_normal;
		for (int i = 0; i < m_spr_wall_bg.Count; i++) {
			if(m_spr_wall_bg[i] != null){
				m_spr_wall_bg[i].color = setColor;
			}
		}

		// Set last; CalcDeadend reads it on the next top response.
		m_is_pickup_mode = is_active;
	}

	/// <summary>
	/// Lists, one per line, each bonus with a nonzero type, a positive num and a non-empty name.
	/// on_close runs from the dialog or at once when there is nothing to show, so the chain in
	/// OnAnimPlayEnd continues either way.
	/// </summary>
	private void OpenOmakeObtainWindowIfAny(System.Action on_close = null)
	{
		string get_omake_display = string.Empty;
		if ( m_gasha_requesting != null && m_gasha_requesting_omake != null
		    && m_gasha_requesting.gasha != null && 0 < m_gasha_requesting_omake.Length )
		{
			foreach( var om in m_gasha_requesting_omake )
			{
				if( om != null && om.type != 0 && 0 < om.num && om.name != string.Empty )
				{
					get_omake_display += "\n" + om.name;
				}
			}
		}

		bool is_oepn_win = false;
		if( get_omake_display != string.Empty )
		{
			CommonDialog.ShowOKDialog( Localization.Get("GASHA_ANIM_DIALOG_TITLE_BONUS_SENT_TO_BOX")
			                         , Localization.Get("GASHA_ANIM_DIALOG_INFO_BONUS_SENT_TO_BOX") + get_omake_display
			                         , Localization.Get("GASHA_ANIM_DIALOG_BTN_BONUS_SENT_TO_BOX")
			                         , null
			                         , delegate() {
											CommonDialog.ClosePeekDialog(false);
											if (on_close != null)
											{
												on_close();
											}
			                         }
			                         , null
			                         , false
			                         , null
			                         );
			is_oepn_win = true;
		}

		if (!is_oepn_win && on_close != null)
		{
			on_close();
		}
	}

	/// <summary>
	/// Shown when the exec response reported cards sent to the present box; otherwise on_close runs
	/// at once.
	/// </summary>
	private void OpenResultWindowPresentBox(System.Action on_close = null)
	{
		bool is_oepn_win = false;
		if ( m_gasha_requesting != null && m_gasha_requesting.is_sent_present_box)
		{
			CommonDialog.ShowOKDialog( string.Empty
			                         , Localization.Get("GASHA_CHIP_TRADE_ITEM_TXT_CARD_SENT_TO_PRESENTBOX")
			                         , "OK"
			                         , null
			                         , delegate() {
											CommonDialog.ClosePeekDialog(false);
											if (on_close != null)
											{
												on_close();
											}
			                         }
			                         , null
			                         , false
			                         , null
			                         );

			is_oepn_win = true;
		}

		if (!is_oepn_win && on_close != null)
		{
			on_close();
		}
	}

	/// <summary>
	/// Given to the animation player. It opens the special-offer scene whenever an exec response is
	/// stored, and clears offer when that scene ends.
	/// </summary>
	private void OpenLimitedPurchaseWindowIfAny(System.Action on_close = null)
	{
		bool is_oepn_win = false;
		if (m_UpdateConnector != null && m_UpdateConnector.m_resGameGachaExec != null)
		{
			PurchaseCpMain purchaeCpScene = PurchaseCpMain.CreateAdditiveSceneSpecialOffer(m_UpdateConnector.m_resGameGachaExec.offer, delegate(int cp) {
				m_UpdateConnector.m_resGameGachaExec.offer = null;

				m_ui_resource.UpdateResourceDraw();

				if (on_close != null)
				{
					on_close();
				}
			}, null );

			is_oepn_win = true;
		}

		if (!is_oepn_win && on_close != null)
		{
			on_close();
		}
	}

	/// <summary>
	/// Returns the item-paid entries of the current group other than the two cursor slots, or null
	/// when there are none. Affordability is not checked here.
	/// </summary>
	private List<SSvGachaList> GetCurrentGashaGroupTicketList()
	{
		List<SSvGachaList> ret = null;

		if (m_data != null && (m_index_in_current_group > -1 && m_index_in_current_group < m_data.Count) && m_data[m_index_in_current_group].gasha_contents != null)
		{
			foreach (var c in m_data[m_index_in_current_group].gasha_contents) {
				if (c.pri2 == (int)GameDefine.GASHA_ID_IN_GROUP.CURSOR_RIGHT) { // 通常枠
					continue;
				} else if (c.pri2 == (int)GameDefine.GASHA_ID_IN_GROUP.CURSOR_LEFT) { // おまけ枠
					continue;
				} else {
					if (c.g1_type == (int)GameDefine.GACHA_TYPE.ITEM) {
						if (ret == null) {
							ret = new List<SSvGachaList>();
						}
						ret.Add (c);
					}
				}
			}
		}

		return ret;
	}

	/// <summary>
	/// Keeps only entries with at least one affordable draw, and returns null when none remain.
	/// SetGashaBtnTouchState uses this for the ticket button's enabled state, while SetBtnDraw uses
	/// the unfiltered list for its visibility.
	/// </summary>
	private List<SSvGachaList> GetValidTicketGashaListIfExist()
	{
		List<SSvGachaList> ret = GetCurrentGashaGroupTicketList();
		if (ret != null)
		{
			// Walks backwards so RemoveAt does not shift entries that are still to be checked.
			for (int i = (ret.Count - 1); i > -1; i--)
			{
				if (ret[i] != null)
				{
					if( GetDrawableCount(ret[i]) < 1 )
					{
						ret.RemoveAt(i);
					}
				}
				else
				{
					ret.RemoveAt(i);
				}
			}
			
			if (ret != null && 0 < ret.Count)
			{
				return ret;
			}
		}

		return null;
	}

	/// <summary>
	/// The sprite name doubles as the mode flag that OnBtnOmakeClick_cb reads.
	/// </summary>
	private void SetOmakeBtnSprite(bool is_omake)
	{
		((Component)m_btnOmake).GetComponent<UISprite>().spriteName = is_omake ? "gashamenu_btn_omake" : "gashamenu_btn_stepup";
	}

	/// <summary>
	/// The friend bubble shows Dp divided by 200 in whole steps: 650 shows 3.
	/// </summary>
	private void UpdateAllBubbleDraw()
	{
		// ともだちガシャのバブル表示
		m_friend_bubble.SetBubbleCount(UserInfo.Inst.Dp / 200);

		// イベントガシャチケットの枚数取得
		UpdateEventBubbleDraw();
	}

	/// <summary>
	/// Finds the cheapest g1_num among event entries paid with the event chip item, and shows how
	/// many times the owned chips cover it. With costs 5 and 3 and 10 chips, it shows 3. With no
	/// such entry it shows 0.
	/// </summary>
	private void UpdateEventBubbleDraw()
	{
		int gasha_count_of_chip_event = 0;
		if (m_data_event != null)
		{
			foreach (var g in m_data_event)
			{
				if (g.gasha_contents != null)
				{
					foreach (var c in g.gasha_contents)
					{
						if (c.g1_type == (int)GameDefine.GACHA_TYPE.ITEM && c.g1_id == (int)GameDefine.ITEM_ID.CHIP_EVENT_GACHA)
						{
							if (c.g1_num < gasha_count_of_chip_event || 0 == gasha_count_of_chip_event)
							{
								gasha_count_of_chip_event = c.g1_num;
							}
						}
					}
				}
			}
		}
		// The count is guarded against a zero divisor.
		m_event_bubble.SetBubbleCount((0 < gasha_count_of_chip_event) ? ((int)(UserInfo.Inst.GetItemCount((int)GameDefine.ITEM_ID.CHIP_EVENT_GACHA) / gasha_count_of_chip_event)) : 0);
	}

	/// <summary>
	/// Ended-group removal runs on every tab before hidden-group removal. Both change the lists in
	/// place, including the one m_data refers to.
	/// </summary>
	private void DeleteEndedGroupData()
	{
		DeleteEndedGroupDataInData(ref m_data_limited);
		DeleteEndedGroupDataInData(ref m_data_sakaba);
		DeleteEndedGroupDataInData(ref m_data_friend);
		DeleteEndedGroupDataInData(ref m_data_event);
		DeleteEndedGroupDataInData(ref m_data_pickup);
		DeleteHidableGroupDataInData(ref m_data_limited);
		DeleteHidableGroupDataInData(ref m_data_sakaba);
		DeleteHidableGroupDataInData(ref m_data_friend);
		DeleteHidableGroupDataInData(ref m_data_event);
		DeleteHidableGroupDataInData(ref m_data_pickup);
	}

	/// <summary>
	/// Removes a group only when every non-null entry has a positive limit_cnt that its draw count
	/// has reached; for step-up groups only the last step's entry can keep it. With limit 3, every
	/// entry drawn 3 times removes the group, and one entry at 2 keeps it. A group with no non-null
	/// entries is removed.
	/// </summary>
	private void DeleteEndedGroupDataInData(ref List<GashaGroupData> tgt_data)
	{
		if (tgt_data != null)
		{
			bool is_check_ok = true;
			for (int i = tgt_data.Count - 1; i > -1; i--)
			{
				is_check_ok = true;
				if (tgt_data[i] != null && tgt_data[i].gasha_contents != null)
				{
					foreach (var g in tgt_data[i].gasha_contents)
					{
						if (g != null)
						{
							// An entry with limit_cnt 0 keeps the group whatever its draw count.
							if (g.limit_cnt == 0) {
								is_check_ok = false;
								break;
							}

							// Only an entry with sg_cnt equal to step_max can keep a step-up group
							// by being under its limit.
							if (0 < tgt_data [i].step_max) {
								// ステップアップの場合は最終ステップのガシャで回数上限を判定する
								if (GetDrawCount(g.id) < g.limit_cnt && g.sg_cnt == tgt_data[i].step_max) { 
									is_check_ok = false;
									break;
								}
							} else {
								if (GetDrawCount(g.id) < g.limit_cnt)
								{
									is_check_ok = false;
									break;
								}
							}
						}
					}
				}
				
				if (is_check_ok)
				{
					tgt_data.RemoveAt(i);
				}
			}
		}

		// A null list becomes empty, so callers can always read Count.
		if (tgt_data == null)
		{
			tgt_data = new List<GashaGroupData>();
		}
	}

	/// <summary>
	/// A group with hide_flag is removed unless some entry is still affordable; for a step-up
	/// cursor-right entry, only the current step counts. Unaffordable DELETE_IF_NOT_DRAWABLE
	/// entries met before that are dropped. Groups without hide_flag are always kept, but lose such
	/// entries outside the cursor-right slot. A null group or null contents is removed.
	/// </summary>
	private void DeleteHidableGroupDataInData(ref List<GashaGroupData> tgt_data)
	{
		if (tgt_data != null)
		{
			bool is_check_ok = true;
			for (int i = tgt_data.Count - 1; i > -1; i--)
			{
				is_check_ok = true;
				if (tgt_data [i] != null && tgt_data[i].gasha_contents != null)
				{
					if (tgt_data [i].hide_flag)
					{
						for (int j = tgt_data [i].gasha_contents.Count - 1; j > -1; j--) {
							if (tgt_data [i].gasha_contents [j] != null) {
								//カーソル枠ならガチャを引ける場合などを判定
								if (tgt_data [i].gasha_contents [j].pri2 == (int)GameDefine.GASHA_ID_IN_GROUP.CURSOR_RIGHT) {
									if (0 < tgt_data [i].step_max) {
										// The current step is the one with sg_cnt == step_now + 1,
										// as in SetBtnDraw.
										if (tgt_data [i].gasha_contents [j].sg_cnt == tgt_data [i].step_now + 1 && (GetDrawableCount (tgt_data [i].gasha_contents [j]) > 0)) {
											is_check_ok = false;
											break;
										}
									} else {
										if (GetDrawableCount (tgt_data [i].gasha_contents [j]) > 0) {
											is_check_ok = false;
											break;
										}
									}
								} else {
									//上記以外は消せるガチャ枠の場合を判定
									if (GetDrawableCount(tgt_data[i].gasha_contents[j]) > 0)
									{
										is_check_ok = false;
										break;
									}
									else
									{
										if (tgt_data [i].gasha_contents [j].nd == (int)GameDefine.NEXT_NOT_DRAW.DELETE_IF_NOT_DRAWABLE) {
											tgt_data [i].gasha_contents.RemoveAt (j);
										}
									}
								}
							}
						}
					}
					else
					{
						// Groups without hide_flag are never removed here.
						is_check_ok = false;
						
						for( int j= tgt_data[i].gasha_contents.Count-1; j>-1; j-- )
						{
							if( tgt_data[i].gasha_contents[j] != null &&
								tgt_data[i].gasha_contents[j].pri2 != (int)GameDefine.GASHA_ID_IN_GROUP.CURSOR_RIGHT &&
								GetDrawableCount(tgt_data[i].gasha_contents[j]) < 1 &&
								tgt_data[i].gasha_contents[j].nd == (int)GameDefine.NEXT_NOT_DRAW.DELETE_IF_NOT_DRAWABLE )
							{
								tgt_data[i].gasha_contents.RemoveAt(j);
							}
						}
					}
				}
				
				if (is_check_ok)
				{
					tgt_data.RemoveAt(i);
				}
			}
		}
		
		if (tgt_data == null)
		{
			tgt_data = new List<GashaGroupData>();
		}
	}

	/// <summary>
	/// Picks a random comment among those for the selected ggid, or falls back to the fixed telop
	/// message when there are none.
	/// </summary>
	private string GetCurrentGashaMsg()
	{
		List<string> cand = new List<string>();

		if (m_data != null && m_gasha_comment != null && (m_index_in_current_group > -1 && m_index_in_current_group < m_data.Count))
		{
			foreach (var gc in m_gasha_comment)
			{
				if (gc != null && gc.ggid == m_data[m_index_in_current_group].ggid)
				{
					cand.Add(gc.comment);
				}
			}
		}

		if (0 < cand.Count)
		{
			// Random.Range with int arguments excludes the upper bound, so every index from 0 to
			// Count - 1 can be picked.
			return cand[UnityEngine.Random.Range(0, cand.Count)];
		}

		return DataContext.GetTelopMessageText (1, true); // 1固定デフォルトメッセージ
	}

	/// <summary>
	/// Writes both the normal and the pickup news labels.
	/// </summary>
	private void SetCurrentNews( string msg )
	{
		if (m_txt_news != null)
		{
			m_txt_news.text = msg;
		}
		if(m_txt_msg_pickup_mode.text != null)
		{
			m_txt_msg_pickup_mode.text = msg;
		}
	}

	/// <summary>
	/// Moves the wall back to its default at speed 16. Installs a poll in m_gate_proc that calls
	/// onFinish once nothing is moving. A second gate move replaces the poll, so the earlier
	/// onFinish never runs.
	/// </summary>
	private void MoveFrontGateIn( bool is_reset_pos, System.Action onFinish = null )
	{
		m_trans_wall.SetMoveSpeed ( 16f );
		if (is_reset_pos) {
			m_trans_wall.SetAllPosToTarget_cb();
		}
		m_trans_wall.TransformAllToDefault_cb(true);

		// Update executes this each frame; it clears itself before calling onFinish, so onFinish
		// runs once.
		m_gate_proc.Func = delegate()
		{
			if (m_trans_wall != null && !m_trans_wall.IsAnyObjMoving_cb()) {
				m_gate_proc.Func = null;
				if( onFinish != null )
				{
					onFinish();
				}
			}
		};
	}

	/// <summary>
	/// Same polling scheme as MoveFrontGateIn, but at speed 4 and towards the target positions.
	/// </summary>
	private void MoveFrontGateOut( bool is_reset_pos, System.Action onFinish = null )
	{
		m_trans_wall.SetMoveSpeed ( 4f );
		if (is_reset_pos) {
			m_trans_wall.SetAllPosToDefault_cb();
		}
		m_trans_wall.TransformAllToTarget_cb(true);

		m_gate_proc.Func = delegate()
		{
			if (m_trans_wall != null && !m_trans_wall.IsAnyObjMoving_cb())
			{
				m_gate_proc.Func = null;
				if( onFinish != null )
				{
					onFinish();
				}
			}
		};
	}
	#endregion GASHA_FUNCTION
	#region FUNCTION_RESPONSE_SET

	/// <summary>
	/// Filters the list to this tab; for sakaba, only ids named by top_res.sakaba pass. Sorts by
	/// ggid descending and folds neighboring entries with the same ggid into one group. A group is
	/// kept only if it has started and is more than 3 clock units from its deadend: with deadend
	/// 1000 it is kept at 996 and dropped at 997. Groups end up sorted by sakaba_id descending for
	/// sakaba, otherwise by g_pri ascending.
	/// </summary>
	private void ParseResponseData(ref List<GashaGroupData> tgt_cache, int tab_type, GameGachaResponse top_res)
	{
		List<SSvGachaList> cand_data = new List<SSvGachaList>();
		if (tab_type == (int)GameDefine.GACHA_TAB.SAKABA)
		{
			// Without a sakaba list, m_sakaba stays null (SetGashaData reset it) and the sakaba
			// tab gets no candidates.
			if(top_res.sakaba != null){
				m_sakaba = new List<SSvGachaSakabaList>();
				m_sakaba.AddRange(top_res.sakaba);
			}

			// An empty sakaba list admits only the entry with id 2000000.
			if (m_sakaba != null)
			{
				if (0 < m_sakaba.Count)
				{
					// さかば指定の商品リストに存在するガシャだけを候補にする
					List<int> cand = new List<int>();
					foreach (var s in top_res.sakaba) {
						if (s.ids != null) {
							cand.AddRange(s.ids);
						}
					}

					foreach (var s in top_res.list)
					{
						if (s.type == tab_type)
						{
							if (cand.Contains(s.id))
							{
								cand_data.Add(s);
							}
						}
					}
        		}
				else
				{
					// 指定が空だったら、チュートリアル用の特別枠を表示する
					foreach (var s in top_res.list)
					{
						if (s.type == tab_type && s.id == 2000000)
						{
							cand_data.Add(s);
						}
					}
				}
			}
		}
		else
		{
			foreach (var s in top_res.list)
			{
				if (s.type == tab_type)
				{
					cand_data.Add(s);
				}
			}
		}

		// Assigns a new list through ref; anything still holding the old list, such as m_data,
		// keeps the old one.
		tgt_cache = new List<GashaGroupData>();

		// Starts with ggid -1, so the first entry with a positive ggid seeds it below.
		GashaGroupData tmp_group = new GashaGroupData();

		// グループID降順でソートする
		cand_data.Sort(delegate(SSvGachaList x, SSvGachaList y){ return (y.ggid - x.ggid); });

		// Merges one entry into the group being built. It raises step_max to the largest sg_cnt,
		// takes banner and lineup id from the entry with the smallest pri2, keeps the latest
		// start, and clears hide_flag if any entry has nd 0. Entries with id 0 or below join
		// contents but change none of these fields.
		System.Action<SSvGachaList> AddAdditiveToTmpGroup = delegate(SSvGachaList new_item)
		{
			tmp_group.gasha_contents.Add(new_item);
			if (0 < new_item.id)
			{
				// ステップの最大数を更新
				if (new_item.sg_cnt > tmp_group.step_max)
				{
					tmp_group.step_max = new_item.sg_cnt;
				}

				// より優先度の高い要素を選ぶ（優先度は単に小さい方が優先）
				if (tmp_group.pri > new_item.pri2 )
				{
					tmp_group.unit_list_req_gid = new_item.id;
					tmp_group.banner_img_name = new_item.image;
					tmp_group.pri = new_item.pri2;
				}

				// より大きい開始時間を採用
				if (new_item.start > tmp_group.starttime)
				{
					tmp_group.starttime = new_item.start;
				}

				// 一つでも消さないフラグのガシャがあれば、グループは消さない
				if( new_item.nd == 0 )
				{
					tmp_group.hide_flag = false;
				}
			}
		};
		
		// Seeds the group from its first entry in sorted order. ggid, g_pri, sgid, step_now,
		// deadend and is_end_disp come only from this entry; later entries of the same ggid leave
		// them unchanged.
		System.Action<SSvGachaList> SetupNewTmpGroup = delegate(SSvGachaList new_item)
		{
			tmp_group.ggid = new_item.ggid;
			tmp_group.g_pri = new_item.pri1;
			tmp_group.pri = new_item.pri2;
			tmp_group.banner_img_name = new_item.image;
			tmp_group.banner_attach_card_icon = 0;
			tmp_group.unit_list_req_gid = new_item.id;

			tmp_group.sgid = new_item.sgid;
			tmp_group.step_now = new_item.sg_now;
			tmp_group.step_max = new_item.sg_cnt;

			tmp_group.starttime = new_item.start;

			tmp_group.deadend = (0 < new_item.end) ? new_item.end : 0;
			tmp_group.is_end_disp = (0 < new_item.end_disp) ? true : false;

			// hide_flag starts true only when the seed entry is DELETE_IF_NOT_DRAWABLE; any later
			// nd 0 entry clears it.
			tmp_group.hide_flag = ( new_item.nd == (int)GameDefine.NEXT_NOT_DRAW.DELETE_IF_NOT_DRAWABLE ) ? true : false;

			tmp_group.step_info = null;
			// Expects stepup_info to be non-null. A group whose sgid matches no entry gets
			// step_info null, and OnGashaChange then hides the bonus button for it when it is a
			// step-up group.
			for( int i=0; i<top_res.stepup_info.Length; i++ )
			{
				if( tmp_group.sgid == top_res.stepup_info[i].sgid )
				{
					tmp_group.step_info = top_res.stepup_info[i];
					break;
				}
			}

			if (new_item.type == (int)GameDefine.GACHA_TAB.PICKUP)
			{
				// ピックアップガシャの場合は終了時間を特別に設定
				long pickup_end = TimeManager.CurrentTime + new_item.r_time;
				if (pickup_end < tmp_group.deadend || tmp_group.deadend == 0) {
					tmp_group.deadend = pickup_end;
				}

				// ピックアップガシャでピックアップバナー設定
				if (m_pickup != null) {
					for (int i = 0; i < m_pickup.Length; i++) {
						// The first pickup record for this gacha id with a positive bid sets the
						// card icon shown on the banner.
						if (m_pickup [i] != null && m_pickup [i].bid > 0 &&
							m_pickup [i].gid == new_item.id) {
							tmp_group.banner_attach_card_icon = m_pickup [i].bid;
							break;
						}
					}
				}
			}

			// The first sakaba record listing this entry's id sets sakaba_id; it stays -1 when
			// none does.
			if (m_sakaba != null)
			{
				for (int j = 0; j < m_sakaba.Count; j++)
				{
					if (m_sakaba [j] != null && m_sakaba [j].ids != null)
					{
						foreach (var id in m_sakaba[j].ids)
						{
							if (id == new_item.id) {
								tmp_group.sakaba_id = m_sakaba [j].id;
								break;
							}
						}
						if (tmp_group.sakaba_id != -1)
						{
							break;
						}
					}
				}
			}

			// The seed entry is merged as well, so it is part of contents.
			AddAdditiveToTmpGroup(new_item);
		};
	
		// グループIDによるグループ分け
		foreach (var s in cand_data)
		{
			// Entries with a ggid of 0 or below never form or join a group.
			if (s.ggid > 0)
			{
				if (tmp_group.ggid < 1)
				{ // 最初の有効な要素で初期化してしまう
					SetupNewTmpGroup(s);
				}
				else
				{
					if (tmp_group.ggid == s.ggid)
					{ // グループが一致したらグループのリストに登録
						AddAdditiveToTmpGroup(s);
					}
					else
					{ // 違うグループだったら前のグループを保存して新しいグループに上書き
						// A group within its period is stored when the next ggid differs. Its entries
						// are sorted by pri2 in ascending order first.
						tmp_group.gasha_contents.Sort(delegate(SSvGachaList x, SSvGachaList y){ return (x.pri2 - y.pri2); });
						// Uses the same 3-unit margin and start check as the final group below.
						bool prev_over_dead_end = (tmp_group.deadend > 0) && (TimeManager.CurrentTime >= tmp_group.deadend - 3);
						if( prev_over_dead_end == false && TimeManager.CurrentTime >= tmp_group.starttime )
						{
							tgt_cache.Add (tmp_group);
						}
						// 一時データを初期化
						tmp_group = new GashaGroupData();
						SetupNewTmpGroup(s);
					}
				}
			}
		}
		
		// 途中で途切れてたら末尾のデータを登録
		if (tmp_group.ggid > 0)
		{
			bool over_dead_end = (tmp_group.deadend > 0) && (TimeManager.CurrentTime >= tmp_group.deadend - 3);
			if( over_dead_end == false ) // 終了間際にデッドエンドを迎えた場合などの対策
			{
				if( TimeManager.CurrentTime >= tmp_group.starttime )
				{
					tgt_cache.Add(tmp_group); // 期間外のデータは表示に追加しない
				}
			}
		}

		// Both comparators subtract the keys to order the groups.
		if (tgt_cache.Count > 0)
		{
			if (tab_type == (int)GameDefine.GACHA_TAB.SAKABA)
			{
				// さかばIdで降順
				tgt_cache.Sort(delegate(GashaGroupData x, GashaGroupData y) { return y.sakaba_id - x.sakaba_id; });
			}
			else
			{
				// 表示優先度で優先度昇順
				tgt_cache.Sort(delegate(GashaGroupData x, GashaGroupData y ) { return x.g_pri - y.g_pri; });
			}
		}
	}

	#endregion FUNCTION_RESPONSE_SET
	#region REQUEST_CALLBACK
	/// <summary>
	/// Picks the group to show before SetGashaData replaces the lists: a ggid from the scene
	/// arguments wins once, otherwise the ggid on screen, so a refresh stays on the same banner if
	/// it still exists. On failure nothing here runs: the stored callback stays and the buttons are
	/// not re-enabled.
	/// </summary>
	private void callback_WaitRequestGachaTop(bool success)
	{
		if ( success )
		{
			if (m_UpdateConnector.m_resGameGachaTop != null)
			{
				int set_group_id = 0;
				if (m_init_command_param != 0)
				{
					set_group_id = m_init_command_param;
					m_init_command_param = 0;
				}
				else if (m_data != null && (m_index_in_current_group > -1 && m_index_in_current_group < m_data.Count) && m_data[m_index_in_current_group] != null)
				{
					set_group_id = m_data[m_index_in_current_group].ggid;
				}

				SetGashaData(m_UpdateConnector.m_resGameGachaTop);

				// Pruning runs before showing, so ended or hidden groups never appear after a
				// refresh.
				DeleteEndedGroupData();

				ShowCurrentGashaGroup(set_group_id);

				// Runs before buttons are re-enabled; the deadend refresh passes OpenDeadendWindow
				// here.
				if( m_on_top_req_finish != null )
				{
					m_on_top_req_finish ();
					m_on_top_req_finish = null;
				}
				SetAllBtnActive(true);
			}
		}
	}

	/// <summary>
	/// On failure, or with no response or data, the flag and the buttons are restored at once. With
	/// a response and a valid index they wait for the lineup window's close callback.
	/// </summary>
	private void callback_WaitRequestGachaLineup(bool success)
	{
		if( success )
		{
			if( m_UpdateConnector.m_resGameGachaList != null && m_data != null )
			{
				if (m_index_in_current_group > -1 && m_index_in_current_group < m_data.Count)
				{
					GashaLineUp.Open(m_data[m_index_in_current_group].unit_list_req_gid, m_pickup, m_UpdateConnector.m_resGameGachaList, delegate() {
						SetAllBtnActive( true );
						m_isWaitingLineup = false;
					});
				}
			}
			else
			{
				SetAllBtnActive( true );
				m_isWaitingLineup = false;
			}
		}
		else
		{
			// タイムアウトなど
			SetAllBtnActive( true );
			m_isWaitingLineup = false;
		}
	}

	/// <summary>
	/// CalcItemObtain compares the response with local balances, so it runs before the UserInfo
	/// counts are overwritten. Then local draw, discount and step state advance, the lists are
	/// pruned, and the animation is set up.
	/// </summary>
	private void callback_WaitRequestGachaExec(bool success)
	{
		if( success )
		{
			if (m_UpdateConnector.m_resGameGachaExec != null)
			{
				// リクエスト説明用の情報を保持しておく
				if(m_gasha_requesting != null)
				{
					// The bonus list is stored only when get_cards_pb is present.
					if (m_UpdateConnector.m_resGameGachaExec.get_cards_pb != null)
					{
						m_gasha_requesting.is_sent_present_box = m_UpdateConnector.m_resGameGachaExec.get_cards_pb.Length > 0;
						m_gasha_requesting_omake = m_UpdateConnector.m_resGameGachaExec.omake;
					}
					// アイテム獲得情報を取得する
					m_gasha_requesting.CalcItemObtain(m_UpdateConnector.m_resGameGachaExec);
				}

				// レスポンスに従ってアイテム持ち数を変更。
				UserInfo.Inst.CpAccounting = m_UpdateConnector.m_resGameGachaExec.cp_buy;
				// Free CP is derived: cp 1200 with cp_buy 700 gives 500 free.
				UserInfo.Inst.CPFree = m_UpdateConnector.m_resGameGachaExec.cp - m_UpdateConnector.m_resGameGachaExec.cp_buy;
				
				if( m_UpdateConnector.m_resGameGachaExec.item != null)
				{
					foreach( var it in m_UpdateConnector.m_resGameGachaExec.item )
					{
						if( it != null )
						{
							// Item counts are set to the absolute values from the response, not
							// adjusted by a difference.
							UserInfo.Inst.SetItemCount(it.item_id, it.cnt);
						}
					}
				}

				m_ui_resource.UpdateResourceDraw();
				UpdateAllBubbleDraw();

				// 引いたガシャIDのガシャ回数を加算する
				AddDrawCount(m_gasha_requesting.gasha.id, 1);
				m_data[m_index_in_current_group].MinusDiscountCount(m_gasha_requesting.gasha.id);
				m_data[m_index_in_current_group].AddStepNow(m_gasha_requesting.gasha.sgid, m_UpdateConnector.m_resGameGachaExec.sg_next);

				// Pruning may remove the drawn group; OnAnimPlayEnd reselects by ggid and
				// otherwise falls back to the first group.
				DeleteEndedGroupData();

				m_count_down.UpdateData( m_UpdateConnector.m_resGameGachaExec.count_bonus_remain );

				// とりあえず受け取ってきたカードを見れる状態にしておく
				if (GashaMenuAnimationPlayer.m_instance != null)
				{
					Heaven.ToolLog.SetLogAction((uint)Heaven.ToolLog.ACTION.GASYA_DRAW_ANIMATION);
					GashaMenuAnimationPlayer.m_instance.SetAnimData(
						m_UpdateConnector.m_resGameGachaExec.get_cards,			// ガシャの1枚目の排出カード
						m_UpdateConnector.m_resGameGachaExec.get_prize,			// ガシャの結果カード
						m_UpdateConnector.m_resGameGachaExec.get_cards_pb,		// ガシャの2枚目以降の排出合計
						ExitView,												// バナーの終了カメラワーク用コールバック
						OnAnimPlayEnd,											// 演出終了時のコールバック
						OpenLimitedPurchaseWindowIfAny);						// 限定購入用コールバック

					// The wall is reset to its default before the window slides out; the door-open
					// callback below moves it to its target.
					m_trans_wall.SetAllPosToDefault_cb ();
					
					MoveWindowOut( false, delegate() {

						if( GashaMenuMain.IsCurrentScene == false )
						{
							return;
						}

						if (GashaMenuMain.IsCurrentScene && GashaMenuAnimationPlayer.m_instance != null)
						{
							GashaMenuAnimationPlayer.m_instance.StartAnimPlay();
							MoveFrontGateOut(false);
							// The gate opens while the animation starts; when the door opens, the
							// wall is snapped to its target.
							GashaMenuAnimationPlayer.m_instance.OpenDoor( delegate() { m_trans_wall.SetAllPosToTarget_cb(); } );
						}
					});
				}
			}
		}
		else
		{
			// 失敗時はリクエスト情報を破棄する
			m_gasha_requesting = null;
		}
	}

	/// <summary>
	/// Returns true for the cases that show their own dialog here (tutorial recovery and CP
	/// shortage) and false otherwise. The remaining codes trigger a top refresh, which re-enables
	/// buttons when it succeeds.
	/// </summary>
	private bool ErrorHandler_RequestGashaDraw(ServerWebResponse response)
	{
		// チュートリアル
		if (Tutorial.TutorialManager.IsTutorial)
		{
			// These two codes get the recovery dialog only during the tutorial; outside it they
			// fall through to the checks below.
			if (response.res == 10003 || response.res == 40009)
			{
				CommonDialog.ShowOKDialog(null
				                          , Localization.Get("GASHA_TUTORIAL_ERROR_RECOVER")
				                          , Localization.Get("TITLE_LABEL_CONFIRM_YES")
				                          , delegate() { CommonDialog.ClosePeekDialog(false); Tutorial.TutorialGashaMain.GashaErrorRecoverFlag = true;}
				                          , null
				                          , null
				                          , false
				                          , null
				                          );
				return true;
			}
		}

		// Reloads the consumable counts; buttons come back whether or not that reload succeeds,
		// and are redrawn only if it does.
		if (response.res == 40012) // リクエストデータの数量不正
		{
			// 最新のアイテム情報を取得して、更新する
			UserInfo.Inst.UpdateConsumeList(delegate(bool bl)
			                                {
				if(bl)
				{
					m_ui_resource.UpdateResourceDraw();
					SetBtnDraw();
				}
				SetAllBtnActive(true);
			});

			return false;
		}
		else if (response.res == 10003) // リクエストデータの数量不足（CP）
		{
			// The launcher was hidden when the request was sent, so it is shown again before the
			// dialog.
			Launcher.Manager.SetDisp(true);

			string item_name_top = Localization.Get("CP");
			if (m_gasha_requesting != null && m_gasha_requesting.gasha != null && m_gasha_requesting.gasha.g1_type == (int)GameDefine.GACHA_TYPE.CP_PAID)
			{
				item_name_top = Localization.Get("CP_PAID");
			}
			CommonDialog.ShowYesNoDialog(
				null,
				Localization.Get("GASHA_MAIN_DIALOG_INSUDFFICIENT_CP")
					.Replace("[cost_type1]",item_name_top  )
					.Replace("[cost_type2]",Localization.Get("CP")),
				Localization.Get("GASHA_MAIN_TXT_BUY_CP_NO"),
				Localization.Get("GASHA_MAIN_TXT_BUY_CP_YES"),
				delegate() {
					CommonDialog.ClosePeekDialog(false);
				},
				// CP購入画面へ送る
				delegate() {
					CommonDialog.ClosePeekDialog(false);
					// Yes opens the CP purchase flow right away.
					OnBtnPurchaseClick_cb();
				},
				delegate() {
					SetAllBtnActive( true );
				},
				null,
				false,
				null,
				false
			);
			return true;
		}
		else if(response.res == 40011) // デッドエンドチェック
		{
			// Both this code and every unlisted one refetch the top data.
			RequestTopData();
		}
		else // データ不正
		{
			// 最新レスポンスを取得してタブの整合性を取る
			RequestTopData();
		}

		return false;
	}

	#endregion REQUEST_CALLBACK
	#region GLOBAL_ACTION
	/// <summary>
	/// Only m_txt_cp is null-checked; m_txt_free_cp is written in the same branch.
	/// </summary>
	private void OnUpdateCP()
	{
		if(m_ui_resource != null && m_ui_resource.m_txt_cp != null)
		{
			m_ui_resource.m_txt_cp.text = UserInfo.Inst.CpAccounting.ToString ();
			m_ui_resource.m_txt_free_cp.text = UserInfo.Inst.CPFree.ToString ();
		}
	}

	/// <summary>
	/// Logs one action per tab number; unknown numbers log nothing.
	/// </summary>
	private void SetLogCurrentTab()
	{
		switch( m_current_tab )
		{
			case (int)GameDefine.GACHA_TAB.LIMITED		: Heaven.ToolLog.SetLogAction((uint)Heaven.ToolLog.ACTION.GASYA_LIMITED_DRAW); break;
			case (int)GameDefine.GACHA_TAB.SAKABA		: Heaven.ToolLog.SetLogAction((uint)Heaven.ToolLog.ACTION.GASYA_SAKABA_DRAW); break;
			case (int)GameDefine.GACHA_TAB.FRIEND		: Heaven.ToolLog.SetLogAction((uint)Heaven.ToolLog.ACTION.GASYA_FRIEND_DRAW); break;
			case (int)GameDefine.GACHA_TAB.EVENT		: Heaven.ToolLog.SetLogAction((uint)Heaven.ToolLog.ACTION.GASYA_EVENT_DRAW); break;
			case (int)GameDefine.GACHA_TAB.PICKUP		: Heaven.ToolLog.SetLogAction((uint)Heaven.ToolLog.ACTION.GASYA_PICKUP_DRAW); break;
		}
	}
	#endregion GLOBAL_ACTION
	#region BANNER
	/// <summary>
	/// Banner prefab, instantiated under m_trans_banner_parent for each slot.
	/// </summary>
	[SerializeField]
	private GameObject m_obj_inst_banner;
	[SerializeField]
	private Transform m_trans_banner_parent;

	/// <summary>
	/// バナーの位置
	/// </summary>
	private enum BANNER_POS
	{
		/// <summary>
		/// The values index m_basic_pos_banner, so that list holds the five anchors in this order.
		/// NONE and MAX bound the loop in ClearBannerDraw.
		/// </summary>
		NONE			= -1,
		CENTER	 /* 0 */,
		LEFT	 /* 1 */,
		RIGHT	 /* 2 */,
		OUTSIDE_LEFT /* 3 */,
		OUTSIDE_RIGHT /* 4 */,	// 左右のバナーの裏側に回っていく演出のためのバナー
		MAX				// 5
	}

	/// <summary>
	/// Anchor transforms per BANNER_POS. CreateBannerItem places new banners at their local
	/// positions, and MoveBanner animates towards them.
	/// </summary>
	[SerializeField]
	private List<Transform> m_basic_pos_banner;

	[SerializeField]
	private UIEventListener m_ArrowBtnLeft;

	[SerializeField]
	private UIEventListener m_ArrowBtnRight;

	/// <summary>
	/// The live 3D banner, if any. Its texture replaces the center banner's flat image until
	/// Clear3DBannerIfExist or Exit3DBanner destroys it.
	/// </summary>
	private GashaBannerView m_active3DBanner = null;

	/// <summary>
	/// Seconds of frame time to wait after a slide before the center banner switches to 3D.
	/// </summary>
	private const float m_3D_BANNER_START_WAIT = 1.8f;
	private float m_3d_banner_wait_counter = m_3D_BANNER_START_WAIT;
	private bool m_is_flipping = false;
	/// <summary>
	/// Set at the end of a slide; cleared once the 3D load has been started or a new slide begins.
	/// </summary>
	private bool m_waiting_3d_banner_flag = false;

	[SerializeField]
	private UIEventListener m_FingerColliderFlick;

	/// <summary>
	/// One banner per slot; the slide code reassigns these as banners move between anchors.
	/// </summary>
	private GashaMenuBannerItem m_banner_center = null;
	private GashaMenuBannerItem m_banner_left = null;
	private GashaMenuBannerItem m_banner_right = null;
	private GashaMenuBannerItem m_banner_outside_left = null;
	private GashaMenuBannerItem m_banner_outside_right = null;

	[SerializeField]
	private RoundMarkController m_roundMark;

	/// <summary>
	/// An out-of-range position returns null, and MoveBanner and CreateBannerItem then do nothing.
	/// </summary>
	private Transform GetBannerBasicTrans( BANNER_POS pos )
	{
		if( m_basic_pos_banner != null && 0 <= (int)pos && (int)pos < m_basic_pos_banner.Count )
		{
			return m_basic_pos_banner[(int)pos];
		}

		return null;
	}

	private GashaMenuBannerItem GetBannerItem(BANNER_POS pos)
	{
		switch( pos )
		{
			case BANNER_POS.CENTER			: return m_banner_center;
			case BANNER_POS.LEFT			: return m_banner_left;
			case BANNER_POS.RIGHT			: return m_banner_right;
			case BANNER_POS.OUTSIDE_LEFT	: return m_banner_outside_left;
			case BANNER_POS.OUTSIDE_RIGHT	: return m_banner_outside_right;
		}

		return null;
	}

	

	private void SetBannerItem(BANNER_POS pos, GashaMenuBannerItem banner_item)
	{
		switch( pos )
		{
			case BANNER_POS.CENTER			: m_banner_center = banner_item; break;
			case BANNER_POS.LEFT			: m_banner_left = banner_item; break;
			case BANNER_POS.RIGHT			: m_banner_right = banner_item; break;
			case BANNER_POS.OUTSIDE_LEFT	: m_banner_outside_left = banner_item; break;
			case BANNER_POS.OUTSIDE_RIGHT	: m_banner_outside_right = banner_item; break;
		}
	}
	
	/// <summary>
	/// Counts the wait down with Time.deltaTime, then reloads the center banner in 3D mode. While
	/// the screen is inactive or a lineup is loading, it holds at zero and retries each frame.
	/// </summary>
	private void OnUpdateWaitCenterBanner3D()
	{
		if (m_waiting_3d_banner_flag)
		{
			if( 0 < m_3d_banner_wait_counter )
			{
				m_3d_banner_wait_counter -= Time.deltaTime;
			}
			else
			{
				if (GashaMenuMain.IsCurrentScene == false || m_isWaitingLineup)
				{
					return;
				}
				if (m_banner_center != null)
				{
					Clear3DBannerIfExist();
					OverwriteBannerTexture(m_banner_center.m_banner_tex, m_data[m_index_in_current_group].banner_img_name, true);
				}

				m_waiting_3d_banner_flag = false;
				m_3d_banner_wait_counter = m_3D_BANNER_START_WAIT;
			}
		}
	}

	/// <summary>
	/// Unlike Clear3DBannerIfExist, it releases the asset through GashaAssetDownloader.ExitBanner,
	/// and does so only when a 3D banner exists.
	/// </summary>
	public void Exit3DBanner()
	{
		if( m_active3DBanner != null )
		{
			GameObject.Destroy (m_active3DBanner.gameObject);
			m_active3DBanner = null;

			GashaAssetDownloader.ExitBanner();
		}
	}

	#region BUTTON_ACTION
	/// <summary>
	/// The left arrow shows the previous group, so the banners move right.
	/// </summary>
	public void OnClickBtnLeft_cb(GameObject leftBtnObj = null)
	{
		// -1
		BannerSlideRight();
		EndFlickJudgement(); // ボタン押しても強制的に横フリック終了
	}

	public void OnClickBtnRight_cb(GameObject rightBtnObj = null)
	{
		// +1
		BannerSlideLeft();
		EndFlickJudgement(); // ボタン押しても強制的に横フリック終了
	}

	/// <summary>
	/// After a finger-down, the first drag event only arms flipping. Later drag events compare the
	/// touch x with the finger-down x and slide once the gap passes 10 either way; the slide calls
	/// EndFlickJudgement, so each press moves at most one banner. Dragging right shows the previous
	/// group.
	/// </summary>
	private void OnFingerFlick_cb(GameObject obj,Vector2 direction)
	{
		// 押しながらのフリックで位置変更
		if( m_is_flipping )
		{
			if(((Component)m_FingerColliderFlick).GetComponent<BoxCollider> ().enabled && FingerGestures.Touches.Count > 0 &&
				FingerGestures.Touches[0] != null )
			{
				float flick_width = FingerGestures.Touches[0].Position.x - m_x_pos_finger_down;
				if (flick_width > 10)
				{
					OnClickBtnLeft_cb();
				}
				else if (flick_width < -10)
				{
					OnClickBtnRight_cb();
				}
			}
			else
			{
				EndFlickJudgement();
			}
		}
		else
		{
			if( m_x_pos_finger_down != m_FINGER_FLICK_POS_NONE )
			{
				m_is_flipping = true;
			}
		}
	}

	/// <summary>
	/// Stored as an int and compared against the sentinel m_FINGER_FLICK_POS_NONE.
	/// </summary>
	private void OnFingerDown_cb(int fingerIndex, Vector2 fingerPos)
	{
		m_x_pos_finger_down = (int)fingerPos.x;
	}
	private void OnFingerUp_cb(int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		EndFlickJudgement();										// 離したらフリック判定は中止
	}
	private void EndFlickJudgement()
	{
		m_is_flipping = false;										// 離したらフリック処理は中断
		m_x_pos_finger_down = m_FINGER_FLICK_POS_NONE;				// 押したときのXPos情報はリセット
	}
	#endregion BUTTON_ACTION
	/// <summary>
	/// Controls the arrows and the flick area together.
	/// </summary>
	public void SetBannerChangeTouchable( bool is_active )
	{
		((Component)m_ArrowBtnLeft).GetComponent<BoxCollider> ().enabled = is_active;
		((Component)m_ArrowBtnRight).GetComponent<BoxCollider> ().enabled = is_active;
		((Component)m_FingerColliderFlick).GetComponent<BoxCollider> ().enabled = is_active;
	}

	/// <summary>
	/// Rebuilds the left, center and right banners around the current index with wrap-around: 4
	/// groups at index 0 put index 3 on the left and 1 on the right. Only the center banner is
	/// loaded in 3D. Arrows, round marks and touch are enabled only for more than one group.
	/// </summary>
	public void SetBannerDraw()
	{
		ClearBannerDraw();
		
		if (m_data != null)
		{
			AddBanner(BANNER_POS.CENTER, m_index_in_current_group, true);
			if( m_data.Count > 1 )
			{
				// With 2 groups, left and right both show the other group: at index 0, both
				// resolve to 1.
				AddBanner(BANNER_POS.LEFT, (m_index_in_current_group-1) < 0 ? m_index_in_current_group + m_data.Count - 1 : m_index_in_current_group - 1, false);
				AddBanner(BANNER_POS.RIGHT, (m_index_in_current_group+1) >= m_data.Count ? m_index_in_current_group - m_data.Count + 1 : m_index_in_current_group + 1, false);
			}
			((Component)m_ArrowBtnRight).gameObject.SetActive(m_data.Count > 1);
			((Component)m_ArrowBtnLeft).gameObject.SetActive(m_data.Count > 1);
			
			m_roundMark.InitContainers(m_data.Count);
			m_roundMark.SetLightFocus(m_index_in_current_group);
			((Component)m_roundMark).gameObject.SetActive(m_data.Count > 1);
			SetBannerChangeTouchable(m_data.Count > 1);
		}
		else
		{
			((Component)m_roundMark).gameObject.SetActive(false);
			SetBannerChangeTouchable(false);
		}
		
		SetCurrentNews(GetCurrentGashaMsg());
	}

	/// <summary>
	/// The loop starts at NONE, for which GetBannerItem returns null, so only the five real slots
	/// are affected.
	/// </summary>
	public void ClearBannerDraw()
	{
		for (BANNER_POS i = BANNER_POS.NONE; i < BANNER_POS.MAX; i++)
		{
			RemoveBannerItemIfExist(i);
		}

		ClearAllBtns();
	}

	/// <summary>
	/// Returns true only when the banner was created and its texture load started; the slide code
	/// uses this to decide whether to move the new banner in.
	/// </summary>
	private bool AddBanner(BANNER_POS tgt_banner, int index_in_current_group, bool is_3d)
	{
		RemoveBannerItemIfExist(tgt_banner);

		if (index_in_current_group > -1 && index_in_current_group < m_data.Count)
		{
			GashaMenuBannerItem banner_item = CreateBannerItem(tgt_banner, index_in_current_group);
			if (banner_item != null)
			{
				// バナーにアタッチアイコンを表示する
				if (m_data[index_in_current_group].banner_attach_card_icon > 0)
				{
					banner_item.AttachCardIcon (m_data[index_in_current_group].banner_attach_card_icon);
				}
				if (banner_item.m_banner_tex != null)
				{
					OverwriteBannerTexture(banner_item.m_banner_tex, m_data[index_in_current_group].banner_img_name, is_3d);
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// The slot field still refers to the destroyed object. Unity's overloaded null check makes
	/// later != null tests on it false, and the slide code also nulls or reassigns it.
	/// </summary>
	private void RemoveBannerItemIfExist(BANNER_POS banner_pos)
	{
		GashaMenuBannerItem tgt_to_del = GetBannerItem(banner_pos);
		if( tgt_to_del != null )
		{
			GameObject.DestroyImmediate (tgt_to_del.gameObject);
			if (banner_pos == BANNER_POS.CENTER)
			{
				Clear3DBannerIfExist();
			}
		}
	}
	
	#region BANNER_MOVE
	/// <summary>
	/// Shifts every slot one step. Left moves to OUTSIDE_LEFT and is destroyed on arrival, center
	/// moves left, and right moves to center, whose arrival calls OnBannerSlideEnd. A new banner
	/// for index + 1 is created at OUTSIDE_RIGHT and moved to RIGHT.
	/// </summary>
	private void BannerSlideLeft()
	{
		if (m_index_in_current_group > -1 && m_index_in_current_group < m_data.Count && m_data.Count > 1)
		{
			if (UIManager.GetPeekDialog() != null)
			{
				// ダイアログ開いてたら処理しない
				return;
			}

			OnBannerSlideStart ();

			// Wraps around: with 3 groups, index 2 becomes 0.
			m_index_in_current_group++;
			if (m_index_in_current_group >= m_data.Count)
			{
				m_index_in_current_group -= m_data.Count;
			}

			m_roundMark.SetLightFocus(m_index_in_current_group);
			
			// 左の左が存在したら
			if (m_banner_outside_left != null)
			{
				// 削除して
				RemoveBannerItemIfExist(BANNER_POS.OUTSIDE_LEFT);
				m_banner_outside_left = null;
			}

			// 左バナーの移動
			MoveBanner(BANNER_POS.LEFT, BANNER_POS.OUTSIDE_LEFT, delegate()
			{ // 左の左は消失させる
				if (m_banner_outside_left != null)
				{
					RemoveBannerItemIfExist(BANNER_POS.OUTSIDE_LEFT);
					m_banner_outside_left = null;
				}
			});
			// Fields are reassigned after each move starts; the arrival callbacks read the fields,
			// not the moved objects.
			m_banner_outside_left = m_banner_left;

			
			// 真中のバナーを移動
			MoveBanner(BANNER_POS.CENTER, BANNER_POS.LEFT);
			m_banner_left = m_banner_center;


			// 右のバナーを引き継がせる
			// 右のバナーを移動
			MoveBanner(BANNER_POS.RIGHT, BANNER_POS.CENTER, () => OnBannerSlideEnd());
			m_banner_center = m_banner_right;
			
			// If AddBanner fails, the right slot stays empty until the next full redraw.
			m_banner_right = null;
			// 一番右のバナーをセット
			if (AddBanner(BANNER_POS.OUTSIDE_RIGHT, (m_index_in_current_group + 1) >= m_data.Count ? m_index_in_current_group - m_data.Count + 1 : m_index_in_current_group + 1, false))
			{
				MoveBanner(BANNER_POS.OUTSIDE_RIGHT, BANNER_POS.RIGHT);
				m_banner_right = m_banner_outside_right;
				m_banner_outside_right = null;
			}
		}
	}

	/// <summary>
	/// Mirror of BannerSlideLeft: index - 1 with wrap, and the new banner comes in from
	/// OUTSIDE_LEFT.
	/// </summary>
	private void BannerSlideRight()
	{
		if (m_index_in_current_group > -1 && m_index_in_current_group < m_data.Count && m_data.Count > 1)
		{
			if (UIManager.GetPeekDialog() != null)
			{
				// ダイアログ開いてたら処理しない
				return;
			}

			OnBannerSlideStart ();

			m_index_in_current_group--;
			if (m_index_in_current_group < 0)
			{
				m_index_in_current_group += m_data.Count;
			}

			m_roundMark.SetLightFocus(m_index_in_current_group);
			
			// 右の右が存在したら
			if (m_banner_outside_right != null)
			{
				// 削除して
				RemoveBannerItemIfExist(BANNER_POS.OUTSIDE_RIGHT);
				m_banner_outside_right = null;
			}

			// 右バナーの移動
			MoveBanner(BANNER_POS.RIGHT, BANNER_POS.OUTSIDE_RIGHT, delegate()
			{ // 右の右は消失させる
				if (m_banner_outside_right != null)
				{
					RemoveBannerItemIfExist(BANNER_POS.OUTSIDE_RIGHT);
					m_banner_outside_right = null;
				}
			});
			m_banner_outside_right = m_banner_right;

			
			// 真中のバナーを移動
			MoveBanner(BANNER_POS.CENTER, BANNER_POS.RIGHT);
			m_banner_right = m_banner_center;


			// 左のバナーを引き継がせる
			// 左のバナーを移動
			MoveBanner(BANNER_POS.LEFT, BANNER_POS.CENTER, () => OnBannerSlideEnd());
			m_banner_center = m_banner_left;
			
			m_banner_left = null;
			// 一番左のバナーをセット
			if (AddBanner(BANNER_POS.OUTSIDE_LEFT, (m_index_in_current_group - 1) < 0 ? m_index_in_current_group + m_data.Count - 1 : m_index_in_current_group - 1, false))
			{
				MoveBanner(BANNER_POS.OUTSIDE_LEFT, BANNER_POS.LEFT);
				m_banner_left = m_banner_outside_left;
				m_banner_outside_left = null;
			}
		}
	}

	/// <summary>
	/// Locks buttons and tabs and hides the lineup, ticket and bonus buttons. Reverts the old
	/// center banner from 3D to its flat texture, and cancels the pending 3D swap until
	/// OnBannerSlideEnd rearms it.
	/// </summary>
	private void OnBannerSlideStart()
	{
		SetGashaBtnTouchState(false);
		SetTabBtnActive(false);

		// ボタン非表示
		((UnityEngine.Component)m_btnLineUp).gameObject.SetActive(false);
		((UnityEngine.Component)m_btnTicket).gameObject.SetActive(false);
		((UnityEngine.Component)m_btnOmake).gameObject.SetActive(false);

		// 中央バナーの3D表示を止めて通常画像に戻す
		if (m_banner_center != null)
		{
			Clear3DBannerIfExist();
			OverwriteBannerTexture(m_banner_center.m_banner_tex, m_data[m_index_in_current_group].banner_img_name, false);
		}
		
		m_3d_banner_wait_counter = m_3D_BANNER_START_WAIT;
		m_waiting_3d_banner_flag = false;

		SetCurrentNews(string.Empty);
		
		if( m_counter_time_limit != null ){
			m_counter_time_limit.ResetTimeCounter (false);
		}

		SeManager.PlaySE( SECommonDef.SWIPE, false );
	}

	/// <summary>
	/// Called when the incoming banner reaches the center. Rearms the 3D wait, rebuilds buttons for
	/// the new index and restores input.
	/// </summary>
	private void OnBannerSlideEnd()
	{
		m_3d_banner_wait_counter = m_3D_BANNER_START_WAIT;
		m_waiting_3d_banner_flag = true;
		OnGashaChange();
		SetGashaBtnTouchState(true);
		SetTabBtnActive(true);

		SetCurrentNews(GetCurrentGashaMsg());
	}

	/// <summary>
	/// If the banner or the target anchor is missing, nothing moves and on_finish is not called.
	/// </summary>
	private void MoveBanner(BANNER_POS banner_item, BANNER_POS tgt_pos, System.Action on_finish = null)
	{
		GashaMenuBannerItem tgt_banner = GetBannerItem(banner_item);
		if (tgt_banner != null)
		{
			Transform tgt_trans = GetBannerBasicTrans(tgt_pos);
			if( tgt_trans != null ){
				tgt_banner.TransformTo( tgt_trans, on_finish);
			}
		}
	}

	#endregion BANNER_MOVE

	/// <summary>
	/// Flat mode loads only the banner texture. 3D mode loads it, then asks GashaAssetDownloader
	/// for the 3D asset; if a GashaBannerView comes out of it, the view's texture replaces the flat
	/// one. An empty name clears the texture. Each callback first checks IsCurrentScene, so a late
	/// load after ExitView does nothing.
	/// </summary>
	private void OverwriteBannerTexture(UITexture to_img, string banner_name, bool is_3d)
	{
		if( to_img != null )
		{
			if( banner_name != string.Empty ){
				if( is_3d ){
					Clear3DBannerIfExist();

					TextureLoader.Set(to_img,TextureUtil.Path.GASHA_BANNER,TextureUtil.GetFilename(TextureUtil.Path.GASHA_BANNER,banner_name),
					delegate() {

						if( GashaMenuMain.IsCurrentScene == false )
						{
							return;
						}

						if( to_img == null )
						{
							return;
						}

						to_img.transform.localScale = Vector3.one;

						bool success_path = GashaAssetDownloader.StartDownloadLoad(banner_name, delegate()
						{
							string special_banner_path = AssetPathUtil.GashaBanner3DNameToFullPath (banner_name);
							
							Object instObj = ResourceLoader.Load (special_banner_path);
							if (instObj != null)
							{
								GameObject banner3DObj = Object.Instantiate (instObj) as GameObject;
								
								m_active3DBanner = banner3DObj == null ? null : banner3DObj.GetComponent<GashaBannerView> ();
								
								if (m_active3DBanner != null)
								{
									m_active3DBanner.transform.localPosition = new Vector3(-100,-100,0);
									m_active3DBanner.Init ();
									m_active3DBanner.Play ();

									// From here on the center banner shows the 3D view's texture
									// instead of the loaded image.
									to_img.mainTexture = m_active3DBanner.BannerTexture;
								}

							}
						});

						to_img.SetDirty ();
					},false);
					

				}else{
					TextureLoader.Set(to_img,TextureUtil.Path.GASHA_BANNER,TextureUtil.GetFilename(TextureUtil.Path.GASHA_BANNER,banner_name),
					delegate() {

						if( GashaMenuMain.IsCurrentScene == false )
						{
							return;
						}

						if( to_img != null )
						{
							to_img.SetDirty ();
						}
					},false);
				}
			}else{
				// 画像を削除
				to_img.mainTexture = null;
			}
		}
	}

	/// <summary>
	/// Instantiates the banner prefab under m_trans_banner_parent at the anchor's local position
	/// and registers it in the slot. A prefab without GashaMenuBannerItem is destroyed and null is
	/// returned.
	/// </summary>
	private GashaMenuBannerItem CreateBannerItem(BANNER_POS banner_pos, int index)
	{
		Transform parentTrans = GetBannerBasicTrans (banner_pos);
		if (parentTrans != null)
		{
			RemoveBannerItemIfExist (banner_pos);

			// インスタンスを生成
			GameObject bannerObj = GameObject.Instantiate (m_obj_inst_banner) as GameObject;
			
			if (bannerObj != null)
			{
				bannerObj.name = ("gashamenu_banner_" + index.ToString());
				bannerObj.transform.parent = m_trans_banner_parent;
				bannerObj.transform.localPosition = parentTrans.localPosition;
				
				GashaMenuBannerItem banner_tex =  bannerObj.GetComponent<GashaMenuBannerItem>();
				if (banner_tex != null)
				{
					banner_tex.UpdateScale(); // スケールが不正とのことなので修正対応
					// 位置ごとのバナーとして登録
					SetBannerItem(banner_pos, banner_tex);
					return banner_tex;
				}

				GameObject.DestroyImmediate (bannerObj);
			}
		}
		return null;
	}

	/// <summary>
	/// Aborts pending asset loads and unloads the banner asset even when no 3D view exists.
	/// </summary>
	private void Clear3DBannerIfExist()
	{
		if (m_active3DBanner != null)
		{
			GameObject.Destroy (m_active3DBanner.gameObject);
			m_active3DBanner = null;
		}
		GashaAssetDownloader.Abort (); // アセット系のロード待ちしている項目を止める
		GashaAssetDownloader.UnloadBanner (); // バナーを解放する
	}

	#endregion BANNER
	#region BTN

	private UnityEngine.Transform GetBtnTrans(BTN_POS btn_pos)
	{
		BtnObjCtrl btn_obj = GetBtnCtrl(btn_pos);
		if( btn_obj != null )
		{
			return btn_obj.trans_parent;
		}
		return null;
	}

	private void SetBtnScript(BTN_POS btn_pos, GashaMenuButtonItem scr)
	{
		BtnObjCtrl btn_obj = GetBtnCtrl(btn_pos);
		if( btn_obj != null )
		{
			btn_obj.btn_script = scr;
		}
	}

	[SerializeField]
	private GameObject m_obj_inst_normal_btn;
	[SerializeField]
	private GameObject m_obj_inst_stepup_btn;

	[SerializeField]
	private BtnObjCtrl m_btn_pos_l;
	[SerializeField]
	private BtnObjCtrl m_btn_pos_c;
	[SerializeField]
	private BtnObjCtrl m_btn_pos_r;
	[SerializeField]
	private BtnObjCtrl m_btn_step_prev;
	[SerializeField]
	private BtnObjCtrl m_btn_step_next;
	[SerializeField]
	private GameObject m_obj_stepup_arrow_prev;
	[SerializeField]
	private GameObject m_obj_stepup_arrow_next;
	/// <summary>
	/// Pairs an anchor set in the Inspector with the button script created under it at runtime.
	/// btn_script is not serialized, and ClearBtn sets it to null.
	/// </summary>
	[System.Serializable]
	public class BtnObjCtrl
	{
		[SerializeField]
		public Transform trans_parent = null;
		/// <summary>
		/// Null until AddBtn binds a button; both helpers below skip the call when it is null.
		/// </summary>
		[System.NonSerialized]
		public GashaMenuButtonItem btn_script = null;

		public void SetDisableColor(Color col)
		{
			if (btn_script != null)
			{
				((Component)btn_script).GetComponent<NGUIWidgetSwitch>().AllDisabledColor = col;
			}
		}

		public void SetBtnActive(bool state)
		{
			if( btn_script != null )
			{
				btn_script.SetBtnActive(state);
			}
		}
	}

	/// <summary>
	/// Picks the prefab in GetBtnBaseObj; NONE gives no prefab, so AddBtn creates nothing.
	/// </summary>
	private enum BTN_TYPE
	{
		NONE = 0,
		NORMAL = 1,
		STEPUP = 2
	}
	/// <summary>
	/// Picks the anchor in GetBtnCtrl; NONE gives null.
	/// </summary>
	private enum BTN_POS
	{
		NONE = 0,
		LEFT = 1,
		CENTER = 2,
		RIGHT = 3,
		STEPUP_PREV = 4,
		STEPUP_NEXT = 5,
	}

	private GameObject GetBtnBaseObj(BTN_TYPE btn_typ)
	{
		switch( btn_typ )
		{
			case BTN_TYPE.NORMAL	: return m_obj_inst_normal_btn;
			case BTN_TYPE.STEPUP	: return m_obj_inst_stepup_btn;
		}
		return null;
	}

	private BtnObjCtrl GetBtnCtrl(BTN_POS btn_pos)
	{
		switch( btn_pos )
		{
			case BTN_POS.LEFT			: return m_btn_pos_l;
			case BTN_POS.CENTER			: return m_btn_pos_c;
			case BTN_POS.RIGHT			: return m_btn_pos_r;
			case BTN_POS.STEPUP_PREV	: return m_btn_step_prev;
			case BTN_POS.STEPUP_NEXT	: return m_btn_step_next;
		}
		return null;
	}

	/// <summary>
	/// ガシャボタン全体の機能制限ON/OFFの切り替え
	/// </summary>
	/// <param name="state">State.</param>
	public void SetGashaBtnTouchState(bool state)
	{
		// Returns before changing anything once the screen has been exited. Otherwise it toggles
		// events on the whole view, then sets each button from state combined with IsForceBtnOff.
		// The ticket button also needs an affordable ticket gacha.
		if( GashaMenuMain.IsCurrentScene == false )
		{
			return;
		}

		if (state) {
			SystemFunction.EnableEvents(this.gameObject);
		}else{
			SystemFunction.DisableEvents (this.gameObject, true);
		}

		// 指定引数とボタン強制無効化条件分岐を論理積したものを無効化で通知する
		state = state && !IsForceBtnOff();

		m_is_btn_enable = state;

		((Collider)((Component)m_btnLineUp).GetComponent<BoxCollider> ()).enabled = state;
		((Component)m_btnLineUp).GetComponent<NGUIWidgetSwitch> ().SetActive (state);
		((Collider)((Component)m_btnPurchase).GetComponent<BoxCollider> ()).enabled = state;
		((Component)m_btnPurchase).GetComponent<NGUIWidgetSwitch> ().SetActive (state);
		
		bool tickIsActive = state;

		if (state) { // 状態が有効の場合のみ、チケット枚数が有効か判定する
			tickIsActive = state && GetValidTicketGashaListIfExist() != null;
		}

		((Collider)((Component)m_btnTicket).GetComponent<BoxCollider> ()).enabled = tickIsActive;
		((Component)m_btnTicket).GetComponent<NGUIWidgetSwitch> ().SetActive (tickIsActive);
		((Collider)((Component)m_btnOmake).GetComponent<BoxCollider> ()).enabled = state;
		((Component)m_btnOmake).GetComponent<NGUIWidgetSwitch> ().SetActive (state);

		// ステップアップの前後ボタンは常に無効
		m_btn_step_prev.SetBtnActive(false);
		m_btn_step_next.SetBtnActive(false);
	}

	/// <summary>
	/// Sentinel meaning no finger is down; EndFlickJudgement restores it.
	/// </summary>
	private const int m_FINGER_FLICK_POS_NONE = -32767;
	int m_x_pos_finger_down = m_FINGER_FLICK_POS_NONE;

	/// <summary>
	/// The only forcing condition is the deadend having passed.
	/// </summary>
	public bool IsForceBtnOff()
	{
		// 設定した期日が過ぎていたら強制無効化
		if (IsDeadendOver())
		{
			return true;
		}

		return false;
	}


	/// <summary>
	/// Also resets the bonus button to its bonus sprite, so a step-up group must set the step-up
	/// sprite again after this.
	/// </summary>
	private void ClearAllBtns()
	{
		SetGashaBtnTouchState(false);
		((Component)m_btnLineUp).gameObject.SetActive(false);
		((Component)m_btnTicket).gameObject.SetActive(false);
		((Component)m_btnOmake).gameObject.SetActive(false);
		SetOmakeBtnSprite(true);

		// ボタンを削除
		ClearBtn(BTN_POS.LEFT);
		ClearBtn(BTN_POS.CENTER);
		ClearBtn(BTN_POS.RIGHT);
		ClearBtn(BTN_POS.STEPUP_PREV);
		ClearBtn(BTN_POS.STEPUP_NEXT);
		m_obj_stepup_arrow_prev.SetActive(false);
		m_obj_stepup_arrow_next.SetActive(false);
	}

	/// <summary>
	/// Destroys children from the last index down, so each GetChild index is still valid;
	/// DestroyImmediate removes them before returning.
	/// </summary>
	private void ClearBtn(BTN_POS btn_pos)
	{
		Transform tgt_parent = GetBtnTrans (btn_pos);
		if( tgt_parent != null )
		{
			int childCount = tgt_parent.childCount;
			Transform tmpChildTransform = null;
			for (int i = childCount-1; i >= 0; i--)
			{
				tmpChildTransform = tgt_parent.GetChild (i);
				GameObject.DestroyImmediate (tmpChildTransform.gameObject);
			}
		}
		SetBtnScript (btn_pos, null);
	}


	/// <summary>
	/// A step-up group (step_max &gt; 0) gets one center button for the current step, plus disabled
	/// previews of the steps before and after it. Other groups get their cursor-right and
	/// cursor-left entries as two buttons, or one centered button when only cursor-right exists.
	/// </summary>
	private void SetBtnDraw()
	{
		// ボタン操作をクリアする
		ClearAllBtns();

		if (m_data != null && (m_index_in_current_group > -1 && m_index_in_current_group < m_data.Count) && (m_data[m_index_in_current_group].gasha_contents != null))
		{
			bool has_omake = false;

			if (0 < m_data [m_index_in_current_group].step_max) {
				SetOmakeBtnSprite(false);
				// ステップアップガシャの場合

				SSvGachaList current = null;
				SSvGachaList next = null;
				SSvGachaList prev = null;
				SSvGachaList max_step = null;
				foreach (var gasha in m_data[m_index_in_current_group].gasha_contents) {
					// Only entries sharing the group's sgid take part.
					if ( gasha.sgid == m_data[m_index_in_current_group].sgid ) {
						// With step_now 1, the entry with sg_cnt 2 is current, 1 is prev and 3 is
						// next.
						if (gasha.sg_cnt == m_data[m_index_in_current_group].step_now + 1) {
							// 現在のステップのガシャ
							current = gasha;
						}
						else if (gasha.sg_cnt == m_data[m_index_in_current_group].step_now) {
							// 一つ前のステップのガシャ
							prev = gasha;
						}
						else if (gasha.sg_cnt == m_data[m_index_in_current_group].step_now + 2) {
							// 次のステップのガシャ
							next = gasha;
						}

						if (gasha.sg_cnt == m_data[m_index_in_current_group].step_max) {
							// 最終ステップのガシャを保持しておく
							max_step = gasha;
						}
					}
				}

				if (current != null)
				{
					m_data [m_index_in_current_group].unit_list_req_gid = current.id; // ラインナップは現在のステップのガシャを表示する

					// The local draw counts of the shown steps are set equal to the last step's
					// count: last step drawn 2 and current drawn 0 adds 2. The previous step then
					// gets one more, giving 3.
					int max_step_count = max_step != null ? GetDrawCount (max_step.id) : 0;
					int remain_count_hosei = 0;
					System.Action<SSvGachaList> ApplyStepGashaDrawed = delegate(SSvGachaList tgt_gasha)
					{
						// 最終ステップの回数に合わせて引いた回数を補正する
						if (tgt_gasha != null)
						{
							remain_count_hosei = max_step_count - GetDrawCount (tgt_gasha.id);
							AddDrawCount (tgt_gasha.id, remain_count_hosei);
						}
					};
					ApplyStepGashaDrawed(current);

					AddBtn(BTN_TYPE.STEPUP, BTN_POS.CENTER, current);
					// Item-paid steps show their item count; any other type shows CP.
					if (current.g1_type == (int)GameDefine.GACHA_TYPE.ITEM) {
						m_ui_resource.SetItemType(current.g1_id, current.g2_id);
					}else{
						m_ui_resource.SetItemType((int)GameDefine.ITEM_ID.CP, 0);
					}

					if (prev != null)
					{
						ApplyStepGashaDrawed(prev);

						AddDrawCount (prev.id, 1); // 前のステップは引いた扱いにする
						AddBtn(BTN_TYPE.STEPUP, BTN_POS.STEPUP_PREV, prev);
						m_btn_step_prev.SetDisableColor(new Color (0.3f, 0.3f, 0.3f, 1f));
						m_btn_step_prev.SetBtnActive(false);
						m_obj_stepup_arrow_prev.SetActive(true);
					}
					if (next != null)
					{
						ApplyStepGashaDrawed(next);

						AddBtn(BTN_TYPE.STEPUP, BTN_POS.STEPUP_NEXT, next);
						m_btn_step_next.SetDisableColor(new Color (0.75f, 0.75f, 0.75f, 1f));
						m_btn_step_next.SetBtnActive(false);
						m_obj_stepup_arrow_next.SetActive(true);
					}
					((Component)m_btnLineUp).gameObject.SetActive(true);
				}
				((Component)m_btnOmake).gameObject.SetActive(true);
				((Component)m_btnTicket).gameObject.SetActive(false);
			}
			else
			{
				SetOmakeBtnSprite(true);
				SSvGachaList gasha_r = null;
				SSvGachaList gasha_l = null;
				foreach (var gasha in m_data[m_index_in_current_group].gasha_contents)
				{
					// Cursor-right sets the resource display and the lineup button; if several
					// entries match, the last one wins.
					if ( gasha.pri2 == (int)GameDefine.GASHA_ID_IN_GROUP.CURSOR_RIGHT) {
						gasha_r = gasha;
						if (has_omake != true)
						{
							has_omake = (gasha_r.omake_list_cnt.Length > 0 || gasha_r.omake_list_rate.Length > 0);
						}

						if (gasha_r.g1_type == (int)GameDefine.GACHA_TYPE.ITEM) {
							m_ui_resource.SetItemType(gasha_r.g1_id, gasha_r.g2_id);
						}else{
							m_ui_resource.SetItemType((int)GameDefine.ITEM_ID.CP, 0);
						}

						((Component)m_btnLineUp).gameObject.SetActive(true);
					}
					else if( gasha.pri2 == (int)GameDefine.GASHA_ID_IN_GROUP.CURSOR_LEFT)
					{
						gasha_l = gasha;
						if (has_omake != true)
						{
							has_omake = (gasha_l.omake_list_cnt.Length > 0 || gasha_l.omake_list_rate.Length > 0);
						}
					}
				}

				// 2本ボタン
				if( gasha_r != null && gasha_l != null )
				{
					// The cursor-right entry goes to the LEFT anchor and the cursor-left entry to
					// the RIGHT anchor.
					AddBtn(BTN_TYPE.NORMAL, BTN_POS.LEFT, gasha_r);
					AddBtn(BTN_TYPE.NORMAL, BTN_POS.RIGHT, gasha_l);
				}
				// 1本ボタン
				else if( gasha_r != null ) 
				{
					AddBtn(BTN_TYPE.NORMAL, BTN_POS.CENTER, gasha_r);
				}
				((Component)m_btnOmake).gameObject.SetActive (has_omake);
			}

			((Component)m_btnTicket).gameObject.SetActive( GetCurrentGashaGroupTicketList () != null);
		}
	}

	/// <summary>
	/// Instantiates the prefab under the anchor, resets its local position and scale, then binds
	/// the gacha, its local draw count and OnDrawBtnClicked. It also passes the current group, so
	/// m_index_in_current_group must be valid.
	/// </summary>
	private void AddBtn(BTN_TYPE btn_type, BTN_POS btn_pos, SSvGachaList gasha_info)
	{
		if (gasha_info == null) {// 表示ボタン要素がない場合更新処理不要
			return;
		}

		GameObject tgt_obj_base = GetBtnBaseObj (btn_type);
		if (tgt_obj_base != null)
		{
			Transform tgt_parent = GetBtnTrans(btn_pos);
			if( tgt_parent != null )
			{
				if( tgt_parent.childCount > 0 )
				{
					ClearBtn(btn_pos);
				}

				GameObject newBtn = GameObject.Instantiate (tgt_obj_base) as GameObject;
				
				// インスタンスがあれば必要な情報だけもったボタンを生成する
				if (newBtn != null)
				{
					newBtn.transform.parent = tgt_parent;
					newBtn.transform.localPosition = Vector3.zero;
					newBtn.transform.localScale = Vector3.one;
					newBtn.name = "gashamenu_btn_" + gasha_info.id;
					
					GashaMenuButtonItem btnMenuItem = newBtn.GetComponent<GashaMenuButtonItem>();
					if (btnMenuItem != null)
					{
						// ボタンスクリプト設定
						SetBtnScript(btn_pos, btnMenuItem);
						
						// Normal buttons on pickup gachas get the special background sprite.
						if (gasha_info.type == (int)GameDefine.GACHA_TAB.PICKUP && btn_type == BTN_TYPE.NORMAL)
						{
							btnMenuItem.SetBtnBgSpr(m_sprname_wall_special);
						}
						
						btnMenuItem.SetAction (gasha_info, GetDrawCount(gasha_info.id), OnDrawBtnClicked, m_data[m_index_in_current_group], null);
					}
				}
			}
		}
	}
	#endregion BTN

	#region BTN_DEADEND

	/// <summary>
	/// Earliest positive deadend among the considered lists; 0 means none.
	/// </summary>
	private long m_deadend_time = 0;
	/// <summary>
	/// Frames to wait before the refresh, 0 to 19, re-rolled by ResetDeadendInfo.
	/// </summary>
	private int m_random_wait_timeplus = 0;
	/// <summary>
	/// Holds the current watcher state function, or null when idle; Update executes it each frame.
	/// </summary>
	private Procedure m_proc_deadend = new Procedure();

	private void UpdateDeadend()
	{
		if (m_proc_deadend != null)
		{
			m_proc_deadend.Execute ();
		}
	}

	/// <summary>
	/// True from one clock unit before m_deadend_time: a deadend of 1000 gives true at 999. Always
	/// false when m_deadend_time is 0.
	/// </summary>
	private bool IsDeadendOver()
	{
		if (0 < m_deadend_time)
		{
			return (TimeManager.CurrentTime >= m_deadend_time - 1);
		}
		return false;
	}

	/// <summary>
	/// 次のデッドエンドを検索する
	/// グループリストには「有効なデータ（スタート時間もデッドエンド日時も期間内のガシャ要素）」のみが入っている前提で動く
	/// </summary>
	private void CalcDeadend()
	{
		// Re-rolls the random wait and picks the smallest positive deadend; in pickup mode only
		// pickup groups count, otherwise the other four tabs. A future deadend arms the watcher. A
		// past one resets the time to 0, and with none found the watcher state is left as it was.
		ResetDeadendInfo();

		System.Action<List<GashaGroupData>> UpdateDeadendTime = delegate(List<GashaGroupData> tgt_cache)
		{
			if (tgt_cache != null)
			{
				foreach( var d in tgt_cache )
				{
					if ( d != null && d.deadend > 0)
					{
						if (0 < m_deadend_time)
						{
							if ( d.deadend < m_deadend_time)
							{
								m_deadend_time = d.deadend;
							}
						}
						else
						{
							m_deadend_time = d.deadend;
						}
					}
				}
			}
		};

		if ( m_is_pickup_mode)
		{
			UpdateDeadendTime(m_data_pickup);
		}
		else
		{
			UpdateDeadendTime(m_data_limited);
			UpdateDeadendTime(m_data_sakaba);
			UpdateDeadendTime(m_data_friend);
			UpdateDeadendTime(m_data_event);
		}

		if (TimeManager.CurrentTime < m_deadend_time)
		{
			SetDeadendUpdateState(OnUpdate_WaitDeadendArrive);
		}
		else
		{
			if (0 < m_deadend_time)
			{
				ResetDeadendInfo();
			}
		}
	}

	/// <summary>
	/// Shown by the deadend refresh once the new top data has been applied.
	/// </summary>
	private void OpenDeadendWindow(System.Action on_close = null)
	{
		CommonDialog.ShowOKDialog(
		              string.Empty
		              , Localization.Get("GASHA_MAIN_WINDOW_TXT_DATA_UPDATE_DUE_TO_DEADEND")
					  , "OK"
		              , delegate() { 
				CommonDialog.ClosePeekDialog(false);
				if (on_close != null)
				{
					on_close();
				}
			}
		              , null
		              , null
					  , false
					  , null
					 );
	}
	#endregion BTN_DEADEND

	private void ResetDeadendInfo()
	{
		m_deadend_time = 0;
		// Random.Range with int arguments excludes 20, so the wait is 0 to 19 frames.
		m_random_wait_timeplus = UnityEngine.Random.Range(0, 20);
	}

	/// <summary>
	/// 終了待ち
	/// </summary>
	private void OnUpdate_WaitDeadendArrive()
	{
		// Watcher state one. Once IsDeadendOver, it disables input, destroys any open ticket
		// window and hands over to OnUpdate_ReqTopConnect.
		if (0 == m_deadend_time)
		{
			return;
		}

		if (IsDeadendOver())
		{
			SetAllBtnActive(false);

			// チケットウインドウを開いてたら閉じる
			GameObject windowObj = UIManager.GetUIObject(m_NAME_PREF_TICKET_WIN);
			if (windowObj != null)
			{
				GameObject.DestroyImmediate(windowObj);
			}

			SetDeadendUpdateState(OnUpdate_ReqTopConnect);
		}
	}
		
	/// <summary>
	/// Watcher state two. It waits until the clock is past deadend + 1, then for the random frames,
	/// then skips each frame while any condition below holds. Finally it queues a top refresh that
	/// shows the deadend notice when done. With deadend 1000 and 5 random frames, nothing is sent
	/// before 1002 plus 5 frames.
	/// </summary>
	private void OnUpdate_ReqTopConnect()
	{
		// 万が一、実際の時間更新が遅れた場合に備えて1秒遅らせる
		if (TimeManager.CurrentTime > (m_deadend_time + 1))
		{
			if (m_random_wait_timeplus > 0)
			{
				// 通知タイミングを分散させるためにランダムなフレーム数待つ
				m_random_wait_timeplus--;
				return;
			}

			if (GashaMenuMain.IsCurrentScene == false)
			{
				// Leaving the screen stops the watcher entirely.
				SetDeadendUpdateState(null);
				return;
			}

			if (IsMoving())
			{
				return;
			}

			if (m_gasha_requesting != null)
			{
				// ガシャ演出を開いてるときは更新できない
				return;
			}

			if (UIManager.GetPeekDialog() != null)
			{
				// ダイアログ開いてたら処理しない
				return;
			}

			// ピックアップガシャが開いてるときは更新できない
			if (UIManager.GetUIObject(m_NAME_PREF_PICKUP_WIN) != null)
			{
				return;
			}
			// チケットウィンドウが開いているときは更新できない
			if (UIManager.GetUIObject(m_NAME_PREF_TICKET_WIN) != null)
			{
				return;
			}
			// おまけウィンドウが開いているときは更新できない
			if (UIManager.GetUIObject(m_NAME_PREF_OMAKE_WIN) != null)
			{
				return;
			}
			if (SingletonBase<WebViewWin>.Instance != null)
			{
				// weviewのウィンドウがあいてたら処理しない
				return;
			}

			if (m_UpdateConnector.IsConnecting)
			{
				// 通信中はできない
				return;
			}

			if (m_force_top_req != null)
			{
				// top強制取得中は別の処理を呼び出さないようにする
				return;
			}

			if (m_isWaitingLineup)
			{
				// ラインナップ取得中は処理しない
				return;
			}

			// RequestTopData returns false while another request is queued; the same checks then
			// run again next frame.
			if (RequestTopData(delegate() { OpenDeadendWindow(); } ))
			{
				// m_deadend_time becomes 0, so state one idles until the refreshed response runs
				// CalcDeadend and sets the next deadend.
				ResetDeadendInfo();
				SetDeadendUpdateState(OnUpdate_WaitDeadendArrive);
			}
		}
	}

	/// <summary>
	/// Passing null stops the watcher; Update skips it while Func is null.
	/// </summary>
	private void SetDeadendUpdateState(System.Action tgt_update_function)
	{
		if( m_proc_deadend != null )
		{
			m_proc_deadend.Func = tgt_update_function;
		}
	}
}
