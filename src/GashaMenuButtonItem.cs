/// <summary>
/// Drives one gacha draw button. SetAction stores the gacha entry, draw count, group data and the
/// tap and long-press callbacks, fills the cost, yield, discount, remaining-count and step labels,
/// and then enables or disables the button through SetBtnActive. Enabling depends on IsGashaValid,
/// which checks the drawable count from GashaMenuPanel and the entry's draw limit. Start wires the
/// tap handler, Update turns a held press into one long-press callback, and the percentage button
/// opens the probability view for the stored entry.
/// </summary>
public class GashaMenuButtonItem : UnityEngine.MonoBehaviour
{
	#region Serialize

	[UnityEngine.SerializeField] private UIEventListener m_btn;
	[UnityEngine.SerializeField] private UIEventListener m_percentage;
	[UnityEngine.SerializeField] private UITexture m_tex_consume_icon;
	[UnityEngine.SerializeField] private UILabel m_txt_consume_num;
	[UnityEngine.SerializeField] private UILabel m_txt_get_num;
	[UnityEngine.SerializeField] private UnityEngine.GameObject m_obj_paid_only_mark;
	[UnityEngine.SerializeField] private UnityEngine.GameObject m_obj_bargain_mark;
	[UnityEngine.SerializeField] private UILabel m_txt_remain_num;
	[UnityEngine.SerializeField] private UILabel m_txt_step_now;
	[UnityEngine.SerializeField] private UILabel m_txt_step_now_2;
	[UnityEngine.SerializeField] private UILabel m_txt_step_name;
	[UnityEngine.SerializeField] private UnityEngine.GameObject m_obj_bargain_origin_strikethrough;
	[UnityEngine.SerializeField] private UILabel m_txt_bargain_original;
	[UnityEngine.SerializeField] private TweenScale m_tween_bargain_cost_text;

	#endregion

	#region Private property

	/// <summary>
	/// Set by SetAction and read by SetBtnActive and OnClickPercentage, so SetAction must run
	/// before either of them.
	/// </summary>
	private GashaMenuPanel.GashaGroupData groupData;
	/// <summary>
	/// Gacha情報
	/// </summary>
	private SSvGachaList m_gasha_info;

	/// <summary>
	/// ガチャボタンアクション(tap)
	/// </summary>
	private System.Action<SSvGachaList> m_btn_action;

	/// <summary>
	/// ガチャボタンアクション(longpress)
	/// </summary>
	private System.Action<SSvGachaList> m_btn_longpress;


	/// <summary>
	/// 引いた回数
	/// </summary>
	private int m_draw_cnt;

	/// <summary>
	/// longpressの精密度調整に使う.
	/// タッチ中はtrue
	/// </summary>
	private bool isPressed;

	/// <summary>
	/// pressTimeの積算用(Time.deltaTimeで積算)
	/// </summary>
	private float pressTime;

	#endregion

	#region Unity methods

	private void Start()
	{
		m_btn.onClick = (btn_obj) =>
			{
				// Taps do nothing until SetAction has supplied both an entry and a callback.
				if (m_btn_action != null
				    && m_gasha_info != null) {
					//ガチャトップで「アイテムをつかう」をタップ
					Heaven.ToolLog.SetLogAction(LogActionDef.GASHA_EXEC_BUTTON);
					m_btn_action(m_gasha_info);
				}
			};
	}

	private void Update()
	{
		//longpress判定
		if (isPressed) {
			pressTime += UnityEngine.Time.deltaTime;
			// Time accumulates only while isPressed is true. Reaching the threshold clears the
			// flag, so the long-press callback fires once rather than on every later frame.
			if (pressTime >= IconBaseManager.LongPressTime) {
				pressTime = 0;
				isPressed = false;
				if (m_btn_longpress != null) {
					m_btn_longpress(m_gasha_info);
				}
			}
		} else {
			// Releasing before the threshold discards the partial time, so each press is timed
			// from zero.
			pressTime = 0;
		}
	}

	#endregion



	#region Private method

	/// <summary>
	/// ボタンupdate
	/// </summary>
	/// <param name="gasha_info"></param>
	/// <param name="draw_count"></param>
	/// <param name="action"></param>
	public void SetAction(SSvGachaList gasha_info, int draw_count, System.Action<SSvGachaList> action, GashaMenuPanel.GashaGroupData groupData, System.Action<SSvGachaList> longPress)
	{
		this.groupData = groupData;

		m_gasha_info = gasha_info;
		m_btn_action = action;
		m_btn_longpress  = longPress;
		m_draw_cnt = draw_count;

		if (m_gasha_info != null)
		{
			// Both stone types share one icon, the item type loads the icon for g1_id, and any
			// other type clears the texture.
			switch( m_gasha_info.g1_type )
			{
				case (int)GashaMenuPanel.ConsumeType.StonePaid:	// 石
				case (int)GashaMenuPanel.ConsumeType.StoneFree:	// 石
					TextureLoader.Set(m_tex_consume_icon, TextureUtil.Path.OTHER, "stone.png", null, false);
					break;
				case (int)GashaMenuPanel.ConsumeType.Item:	// アイテム
					TextureLoader.Set(m_tex_consume_icon, TextureUtil.Path.ITEM_ICON, TextureUtil.GetFilename(TextureUtil.Path.ITEM_ICON, m_gasha_info.g1_id));
					break;
				default:
					m_tex_consume_icon.mainTexture = null;
					break;
			}

			m_obj_paid_only_mark.SetActive(m_gasha_info.g1_type == (int)GashaMenuPanel.ConsumeType.StonePaid);

			// A discount applies whenever g1_dis_cnt is positive, and then g1_dis_pt replaces the
			// normal cost. GetConsumeNum may afterwards change both the cost and the card count by
			// reference.
			int g1_num = (m_gasha_info.g1_dis_cnt > 0 ? m_gasha_info.g1_dis_pt : m_gasha_info.g1_num);      //1回引くための値
			int card_num = m_gasha_info.card_num;

			// 消費数とアイテム取得数を取得
			GashaMenuPanel.GetConsumeNum(m_gasha_info, ref g1_num, ref card_num);

			m_txt_consume_num.text = g1_num.ToString();
			m_txt_get_num.text = card_num.ToString();

			m_obj_bargain_mark.SetActive(m_gasha_info.g1_dis_cnt > 0);

			bool discounted = m_gasha_info.g1_dis_cnt > 0;

			if (m_obj_bargain_origin_strikethrough != null)
			{
				m_obj_bargain_origin_strikethrough.SetActive(discounted);
			}

			if (m_txt_bargain_original != null)
			{
				// The struck-through original price shows the raw g1_num, not the value adjusted
				// by GetConsumeNum.
				m_txt_bargain_original.text = discounted ? m_gasha_info.g1_num.ToString() : string.Empty;
				m_txt_bargain_original.gameObject.SetActive(discounted);
			}

			if (m_tween_bargain_cost_text != null)
			{
				// Resetting first makes a reused button restart the pulse from its start pose
				// instead of resuming mid-tween.
				m_tween_bargain_cost_text.ResetToBeginning();
				m_tween_bargain_cost_text.enabled = discounted;
			}

			if (m_txt_remain_num != null)
			{
				m_txt_remain_num.gameObject.SetActive(m_gasha_info.limit_cnt > 0);
				// Remaining draws are clamped at zero: a limit of 3 with 5 draws shows 0, not -2.
				m_txt_remain_num.text = Localization.Get("GASHA_MAIN_BTN_REMAIN")
					.Replace("[num]", UnityEngine.Mathf.Max(m_gasha_info.limit_cnt - m_draw_cnt, 0).ToString());
			}

			if (m_txt_step_now != null)
			{
				// When sg_cnt is positive, exactly one of the two step labels shows: this one when
				// there is no draw limit, the second one when a limit is present.
				m_txt_step_now.gameObject.SetActive(m_gasha_info.sg_cnt > 0 && !(m_gasha_info.limit_cnt > 0));
				m_txt_step_now.text = m_gasha_info.sg_cnt.ToString();

				if (m_txt_step_now_2 != null)
				{
					m_txt_step_now_2.text = m_txt_step_now.text;
					m_txt_step_now_2.gameObject.SetActive(m_gasha_info.sg_cnt > 0 && m_gasha_info.limit_cnt > 0);
				}
			}

			if (m_txt_step_name != null)
			{
				m_txt_step_name.text = m_gasha_info.name;
			}

			SetBtnActive(true);
			// Only entries whose prob equals 1 show the percentage button and get its click
			// handler.
			if (gasha_info.prob == 1)
			{
				this.m_percentage.gameObject.SetActive(true);
				m_percentage.onClick = OnClickPercentage;
			}
			else
			{
				this.m_percentage.gameObject.SetActive(false);
			}
		}
		else
		{
			// With no entry, every label is blanked and hidden so that values from a previous
			// entry do not remain on screen.
			m_obj_paid_only_mark.SetActive(false);
			m_txt_consume_num.text = string.Empty;
			m_txt_get_num.text = string.Empty;
			m_obj_bargain_mark.SetActive(false);

			if (m_obj_bargain_origin_strikethrough != null)
			{
				m_obj_bargain_origin_strikethrough.SetActive(false);
			}

			if (m_txt_bargain_original != null)
			{
				m_txt_bargain_original.text = string.Empty;
				m_txt_bargain_original.gameObject.SetActive(false);
			}

			if (m_tween_bargain_cost_text != null)
			{
				m_tween_bargain_cost_text.ResetToBeginning();
				m_tween_bargain_cost_text.enabled = false;
			}

			if (m_txt_remain_num != null)
			{
				m_txt_remain_num.gameObject.SetActive(false);
				m_txt_remain_num.text = string.Empty;
			}

			if (m_txt_step_now != null)
			{
				m_txt_step_now.gameObject.SetActive(false);
				m_txt_step_now.text = string.Empty;
			}

			if (m_txt_step_now_2 != null)
			{
				m_txt_step_now_2.gameObject.SetActive(false);
				m_txt_step_now_2.text = string.Empty;
			}

			if (m_txt_step_name != null)
			{
				m_txt_step_name.text = string.Empty;
			}

			SetBtnActive(false);
		}
	}

	/// <summary>
	/// ガチャが引ける状態か
	/// </summary>
	/// <returns></returns>
	public bool IsGashaValid()
	{
		if (m_gasha_info != null)
		{
			int drawable_count = GashaMenuPanel.GetDrawableCount(m_gasha_info);
			bool isPaid = (m_gasha_info.g1_type == (int)GashaMenuPanel.ConsumeType.StonePaid || m_gasha_info.g1_type == (int)GashaMenuPanel.ConsumeType.StoneFree);

			//無料テン数判定
			if (m_gasha_info.g2_type == (int)GashaMenuPanel.ConsumeType.Free) {
				// For free-ten entries a count of 1 is not enough, while for other types any count
				// above 0 passes. Stone-consuming entries skip the count check entirely.
				if (drawable_count <= 1 && isPaid == false) {
					return false;
				}
			} else {
				//石・アイテム判定
				if (drawable_count <= 0 && isPaid == false) {
					return false;	// 個数0
				}
			}

			// For example, limit_cnt 3 with m_draw_cnt 3 leaves 0 draws, so the entry is invalid.
			// A limit of 0 skips this check.
			if (m_gasha_info.limit_cnt > 0
				&& (m_gasha_info.limit_cnt - m_draw_cnt) < 1)
			{
				return false;	// 回数制限に達している
			}
			return true;
		}

		return false;
	}

	/// <summary>
	/// ボタンステータス変更
	/// </summary>
	/// <param name="state"></param>
	public void SetBtnActive(bool state)
	{
		// Passing true still disables the button when the entry is invalid, so callers cannot
		// switch an undrawable entry on.
		var is_valid = IsGashaValid() && state;
		// ボタン
		this.GetComponent<UnityEngine.BoxCollider>().enabled = is_valid;
		this.GetComponent<NGUIWidgetSwitch>().SetActive(is_valid, false);
		// 割合表示
		if (this.groupData.step_max > 1)
		{
			m_percentage.GetComponent<UnityEngine.BoxCollider>().enabled = is_valid;
			m_percentage.GetComponentInChildren<UIWidget>().color = is_valid ? UnityEngine.Color.white : UnityEngine.Color.gray;
		}
		else
		{
			m_percentage.GetComponent<UnityEngine.BoxCollider>().enabled = true;
			m_percentage.GetComponentInChildren<UIWidget>().color = UnityEngine.Color.white;
		}
		// ガチャボタン中段をオレンジ色に変更
		if (is_valid && m_obj_paid_only_mark.activeSelf) {
			m_obj_paid_only_mark.GetComponent<UILabel>().color = new UnityEngine.Color(0.99f, 1f, 0.54f);
		}
	}


	/// <summary>
	/// ボタン背景色セット
	/// </summary>
	public void SetBtnBgSpr(string spr_name)
	{
		var sp = this.GetComponent<UISprite>();
		if (sp != null)
		{
			sp.spriteName = spr_name;
		}
	}
	#endregion

	#region Callback

	/// <summary>
	/// 割合詳細ボタン押下時のコールバック
	/// </summary>
	private void OnClickPercentage(UnityEngine.GameObject obj)
	{
		//ガチャトップで「パーセンテージ」をタップ
		Heaven.ToolLog.SetLogAction(LogActionDef.GASHA_GET_RATIO);
		GashaProbability.Open(m_gasha_info, this.groupData);
	}

	#endregion
}
