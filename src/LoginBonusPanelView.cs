/*
 * Fills a row of stamp slots (m_stamps, with the parallel date labels m_dateMarks) and a dialog
 * for one login bonus panel. One of InitContinuousBonus, InitSpecialBonus or InitTotalBonus runs
 * first. It places the stamps and records today's slot in m_stamp_today, then InitStampIconDatas
 * loads each slot's prize icon and builds the today and next dialog texts from the server entries.
 * ShowDialogMsgToday, PressStamp_Continuous, ShowTitle and ShowCharacterTexture read the state
 * those Init methods leave behind, so they depend on one of them having run.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LoginBonusPanelView : ObjectGroupTransformerBaseView {
	public LoginBonusStampIcon m_dialog_stamp;
	public GameObject m_dialog_stamp_next_mark;
	public LoginBonusStampIcon[] m_stamps;
	public UILabel[] m_dateMarks;
	public Transform m_window_trans;
	public Transform m_next_mark;
	public GameObject m_obj_dialog;
	public UITexture m_titleTex;
	public int m_naviCharaId;
	public UITexture m_naviChara;
	public UILabel m_txt_dialog;
	public UILabel m_txt_count_all;
	public UILabel m_txt_count_latest;
	public GameObject m_obj_timer;
	public UILabel m_txt_timer;
	public UILabel m_txt_end_time;
	public bool m_is_last_day;
	
	/// <summary>
	/// Prize of today's entry, shown in the dialog stamp by the ShowDialog methods; stays null when
	/// no entry matches today.
	/// </summary>
	protected SSvPrizepack m_first_prize;
	protected SSvPrizepack m_next_prize;
	
	
	/// <summary>
	/// Its name is added as an extra line under each prize name in the built messages.
	/// </summary>
	protected SSvPrizepack m_constant_bonus;
	
	protected int m_count_latest = -1;
	
	protected int m_pos_next_mark = -1;
	/// <summary>
	/// Index of today's slot in m_stamps, or -1 until SetTodayMark records one.
	/// </summary>
	protected int m_stamp_today = -1;
	
	public string m_dialog_msg_today = string.Empty;
	protected string m_dialog_msg_next = string.Empty;
	
	private bool m_is_comeback_msg = false;
	
	private string m_title_img = string.Empty;
	
	public UILabel m_txt_cmncombo_next;

	protected override void Update() {
		pro.Execute();
	}

	protected override void OnDestroy() {
		pro.Func = null;
		_Destroy();
	}

	/// <summary>
	/// Both server times become date-time text that fills the [st_time] and [ed_time] placeholders;
	/// nothing happens without the label.
	/// </summary>
	public void SetEndtime(long st_time, long ed_time) {
		if(m_txt_end_time != null) {
			string start_text = TimeUtil.Date2String(TimeUtil.ServerTime2DateTime(st_time, true), TimeUtil.DATE_TYPE.DATETIME);
			string end_text = TimeUtil.Date2String(TimeUtil.ServerTime2DateTime(ed_time, true), TimeUtil.DATE_TYPE.DATETIME);
			m_txt_end_time.text = Localization.Get("LOGIN_BONUS_TXT_END_SPECIAL_BONUS_END_TIME").Replace("[st_time]", start_text).Replace("[ed_time]", end_text);
		}
	}

    /// <summary>
    /// この初期化処理では、日付、スタンプ位置の初期化が行われる。
    /// </summary>
    /// <param name="count_latest">Count_latest.</param>
	public void Init(int count_latest) {
		m_obj_dialog.SetActive(false);
		if(m_dialog_stamp_next_mark != null) {
			m_dialog_stamp_next_mark.SetActive(false);
		}
		// count_latest is a 1-based day while slots are 0-based, so day 3 marks slot 2 as today,
		// and 0 or less resets every slot.
		InitStamps(count_latest-1);
	}

	//---------------------- Init(Continuous) -------------------
	public void InitContinuousBonus(bool is_welcomeback, int count_latest, int count_stamp, string dialog_today, string dialog_tomorrow, string title_img, List<SSvLoginStampDetail> stamp_data, SSvPrizepack constant_bonus, string dateLabelText) {
        // Stamp placement follows count_stamp, while the day label shows count_latest. Init must
        // run before InitStampIconDatas, which reads the m_stamp_today it sets, and
        // m_constant_bonus and the dialog texts must also be set before that call.
        Init(count_stamp);
		//------ ダイアログセット ------
		m_dialog_msg_today = dialog_today.Replace("<BR>","\n");
		m_dialog_msg_next = dialog_tomorrow.Replace("<BR>","\n");
		
		m_constant_bonus = constant_bonus;
		
		m_count_latest = count_latest;
		UpdateDateNumber(dateLabelText);
		
		if(is_welcomeback) {
			// Marks the dialog as a welcome-back one, so InitStampIconDatas builds the today text
			// but does not display it.
			m_is_comeback_msg = true;
			m_title_img = "comeback";
		}
		else {
			m_title_img = title_img;
		}
		
		InitStampIconDatas(stamp_data);
		
		gameObject.SetActive(true);
		m_titleTex.gameObject.SetActive(true);
	}
	
	public void InitTotalBonus(int count_all, int day_after, List<SSvLoginStampTotal> stamp_data) {
		// Unlike the continuous path, slots are placed by matching each entry's day to count_all
		// rather than by position.
		InitStamps(count_all, stamp_data);
		
		if(m_txt_count_all != null && count_all > -1) {
			m_txt_count_all.text = Localization.Get("LOGIN_LABEL_COUNT_ALL").Replace("[num]", count_all.ToString());
		}
		
		InitStampIconDatas(stamp_data, count_all);
		
		if(day_after > 0) { // まだ明日以降ボーナス
			if(m_txt_cmncombo_next != null) {
				m_txt_cmncombo_next.text = Localization.Get("LOGIN_BONUS_TXT_TOTAL_LOGIN_COUNT_BONUS_NEXT").Replace("[num]", day_after.ToString());
			}
		}
		else if(day_after == 0) { // 今日が(何日に関係なく)ボーナスデー
			if(m_txt_cmncombo_next != null) {
				m_txt_cmncombo_next.text = Localization.Get("LOGIN_BONUS_TXT_TOTAL_LOGIN_COUNT_BONUS_GET");
			}
		}
		else { // ボーナスが全部終わった(ボーナスの日数を過ぎた)
			if(m_txt_cmncombo_next != null) {
				// 何も表示しない
				m_txt_cmncombo_next.text = string.Empty;
			}
		}
		
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Initializes the special bonus.    特別ボーナス
	/// </summary>
	/// <param name="count_latest">Count_latest.</param>
	/// <param name="dialog_today">Dialog_today.</param>
	/// <param name="dialog_tomorrow">Dialog_tomorrow.</param>
	/// <param name="title_img">Title_img.</param>
	/// <param name="stamp_data">Stamp_data.</param>
	/// <param name="dateLabelText">Date label text.</param>
	public void InitSpecialBonus(int count_latest, string dialog_today, string dialog_tomorrow, string title_img, List<SSvLoginStampDetail> stamp_data, string dateLabelText) {
		Init (count_latest);
		// m_constant_bonus is not set here, so its name is added only if an earlier
		// InitContinuousBonus on this view set it.
		m_title_img = title_img;
		//------ ダイアログセット ------
		m_dialog_msg_today = dialog_today.Replace("<BR>","\n");
		m_dialog_msg_next = dialog_tomorrow.Replace("<BR>","\n");

		m_count_latest = count_latest;
		UpdateDateNumber(dateLabelText);

		InitStampIconDatas(stamp_data);
		gameObject.SetActive(true);
		m_titleTex.gameObject.SetActive(true);
	}
	public void ShowDialogWelcomeBack() {
		SetDialog(Localization.Get("LOGIN_WELCOME_BACK_DIALOG"));
		
		if(m_first_prize != null) {
			// Unlike ShowDialogMsgToday, the dialog stamp is not cleared first.
			m_dialog_stamp.Init(m_first_prize.p_type, m_first_prize.p_id, m_first_prize.p_num);
		}
		
		m_obj_dialog.SetActive(true);
	}

    public void ShowDialogMsgToday() {
		SetDialog(m_dialog_msg_today);
		
		m_dialog_stamp.ClearStamp();
		
		if(m_first_prize != null) {
			m_dialog_stamp.Init(m_first_prize.p_type, m_first_prize.p_id, m_first_prize.p_num);
		}
		
		m_obj_dialog.SetActive(true);
	}
	
	public void SetDialog(string dialog) {
		m_txt_dialog.text = dialog;
		// Turning the label's object off and on runs its components' OnDisable and OnEnable again
		// with the new text.
		m_txt_dialog.gameObject.SetActive(false);
		m_txt_dialog.gameObject.SetActive(true);
	}
	
	public void SetCount(int count_all, int count_latest) {
		// Both labels must be assigned, because there is no null check here.
		m_txt_count_all.text = count_all.ToString();
		m_txt_count_latest.text = count_latest.ToString();
	}
	
	public void PressStamp_Continuous(bool is_anim=true) {
		SetDialog(m_dialog_msg_next);
		
		// When no today slot was recorded, or it lies past the end of m_stamps, only the dialog
		// text changes.
		if(m_stamps.Length > m_stamp_today && m_stamp_today > -1) {
			if(m_stamps[m_stamp_today] != null) {
				m_stamps[m_stamp_today].PressStamp(is_anim);
			}
			
			if(m_dialog_stamp != null) {
				m_dialog_stamp.PressStamp(is_anim);
			}
			
			// next特記
			// 本日より先のボーナスが残っている場合、（今日の次への遷移）
			if(!m_is_last_day) {
				// Moves the next mark onto the slot after today, and SetNextMark hides it when
				// that index is past the last slot. The dialog's own next mark is shown only when
				// a later slot exists.
				SetNextMark(m_stamp_today+1);
				if(m_stamp_today < m_stamps.Length-1 && m_dialog_stamp_next_mark != null) {
					m_dialog_stamp_next_mark.SetActive(true);
				}
			}
		}
	}
	
	public void ShowTitle() {
		SetTitleTex(m_title_img);
	}
	
	private void SetTitleTex(string title_name) {
		if(title_name != string.Empty) {
			TextureLoader.SetBasename(m_titleTex, TextureUtil.Path.LOGIN_STAMP_TITLE, title_name,
			()=>{
				if(m_titleTex.mainTexture != null)
				{
					m_titleTex.transform.localPosition = Vector3.zero;
					// Centres the widget on the texture's size and lowers it by 32; a 400x100
					// texture gives x -200, y -82, width 400 and height 100.
					m_titleTex.SetRect(
						-m_titleTex.mainTexture.width/2,
						-m_titleTex.mainTexture.height/2-32,
						m_titleTex.mainTexture.width,
						m_titleTex.mainTexture.height);
					m_titleTex.transform.localScale = Vector3.one;
				}
			}, false);
		}
		else {
			m_titleTex.mainTexture = null;
		}
	}
	
	protected void UpdateDateNumber(string dateLabelText) {
		// The [num] placeholder is filled only once m_count_latest is 0 or more, so callers set it
		// first.
		if(m_txt_count_latest != null && m_count_latest > -1) {
			m_txt_count_latest.text = dateLabelText.Replace("[num]", m_count_latest.ToString());
		}
	}
	
	protected bool IsStampHolderExist() {
		if(m_stamps == null) {
			return false;
		}
		if(m_stamps.Length > 0) {
			return true;
		}
		return false;
	}
	
	protected bool IsIconExist(int icon_no) {
		if(IsStampHolderExist() && icon_no < m_stamps.Length && icon_no > -1 && m_stamps[icon_no] != null) {
			return true;
		}
		return false;
	}
	
	protected bool SetNextMark(int icon_no) {
		if(m_stamps != null && m_next_mark != null) {
			// Slot 0 and indexes past the end hide the mark and still return true, and
			// ResetNextMark relies on that to move it back to its resting height.
			if(icon_no < 1 || icon_no > m_stamps.Length-1) {
				m_next_mark.gameObject.SetActive(false);
				return true;
			}
			if(IsIconExist(icon_no)) {
				m_stamps[icon_no].SetIconActive(true);
				// The mark is reparented under the slot so it moves with it, and that slot's date
				// label is hidden. m_dateMarks must have an entry for every index used here.
				m_next_mark.parent = m_stamps[icon_no].transform;
				m_next_mark.localPosition = new Vector3(0.0f,60.0f, 0.0f);
				m_next_mark.gameObject.SetActive(true);
				m_dateMarks[icon_no].gameObject.SetActive(false);
				return true;
			}
		}
		return false;
	}
	
	protected bool SetTodayMark(int icon_no) {
		// Today's index is recorded only when a date label exists at it.
		if(m_dateMarks != null && m_dateMarks.Length > icon_no && m_dateMarks[icon_no] != null) {
			m_stamp_today = icon_no;
			return true;
		}
		return false;
	}
	
	protected void ResetNextMark() {
		if(SetNextMark(-1)) {
			m_next_mark.localPosition = new Vector3(0.0f,55.0f,0.0f);
		}
	}
	
	protected void ResetStamps() {
		// next特記
		ResetNextMark();
		
		if(IsStampHolderExist()) {
			for (int index = 0; index < m_stamps.Length; index++) {
					m_stamps[index].SetIconActive(false);
			}
		}
	}
	/// <summary>
	/// Inits the stamps.
	/// </summary>
	/// <param name="no">dayPos 表示位置</param>
	protected void InitStamps(int no) {
		// スタンプ日付初期化
		if(m_dateMarks != null && m_stamps != null) {
			// Each label is reset to its 1-based position, so slot 0 shows "1".
			for (int index = 0; index < m_dateMarks.Length; index++) {
				if(m_dateMarks[index] != null) {
					ResetNextMark();
					m_dateMarks[index].gameObject.SetActive(true);
					m_dateMarks[index].text = (index+1).ToString();
				}
			}
		}

        if (no < 0) {
			ResetStamps();	// however, ステートの初期化だけはする
		}
		else {
			if(IsStampHolderExist()) {
				// Clamps to the last slot: with 7 slots and no = 9, slots 0 to 5 show a pressed
				// stamp and slot 6 is today.
				if (no > m_stamps.Length - 1) { 
					no = m_stamps.Length - 1;
				}
				for (int i = 0; i < no; i++) {
					m_stamps[i].SetIconActive(false, true);		// greyout
					m_stamps[i].ResetStampSpriteState();
				}
				for (int j = no; j < m_stamps.Length; j++) {// otherwise
					if (j == no) {// 本日分表示
						m_stamps[j].SetIconActive(true);					// そして枠太くする
					}
					else {
						m_stamps[j].SetIconActive(false);			// そして枠太くしない
					}
				}
				
				// スタンプ日付初期化
				SetTodayMark(no);
			}
		}
	}
	
	protected void InitStamps(int total_day, List<SSvLoginStampTotal> stamp_data) {
		// スタンプリセット
		ResetStamps();
		
		// スタンプ日付初期化
		// 本日日付のマーク・スタンプを付ける
		if(m_dateMarks != null && m_stamps != null && stamp_data != null) {
			// Only as many slots as all three sequences share are filled; any further entries or
			// slots stay as ResetStamps left them.
			int stampCount = Mathf.Min(stamp_data.Count, m_dateMarks.Length);
			stampCount = Mathf.Min(stampCount, m_stamps.Length);
			
			if(IsStampHolderExist()) {
				for (int i = 0; i < stampCount; i++) {
					if(stamp_data[i] != null) {
						// 日付表示
						if(m_dateMarks[i] != null) {
							m_dateMarks[i].gameObject.SetActive(true);
							m_dateMarks[i].text = stamp_data[i].day.ToString();
						}
						
						// スタンプ表示
						if(m_stamps[i] != null) {
							
							// With days 5, 10 and 15 and total_day 10, slot 0 is pressed, slot 1
							// is today and slot 2 is left blank. If no entry matches,
							// m_stamp_today keeps its previous value.
							if(stamp_data[i].day == total_day) {
								// 本日分表示
								m_stamps[i].SetIconActive(true);					// そして枠太くする
								SetTodayMark(i);
							}
							else if (stamp_data[i].day < total_day) {
								// 押したスタンプ分表示
								m_stamps[i].SetIconActive(false, true);	// greyout
							}
							else {
								m_stamps[i].SetIconActive(false);			// そして枠太くしない
							}
						}
					}
				}
			}
		}
	}
	
	protected void InitStampIconDatas(List<SSvLoginStampDetail> stamp_data) {
		if(stamp_data != null) {
            // Last day means today's slot is the final server entry, which keeps
            // PressStamp_Continuous from placing a next mark.
            m_is_last_day = (m_stamp_today == stamp_data.Count - 1);
			
			string next_stamp_msg = string.Empty;
			bool is_next_msg = false;
			
			// n日目ボーナスの中身を変更する
			for (int index = 0; index < m_stamps.Length; index++) {
				
				if(index < stamp_data.Count) {
					if(stamp_data[index] != null) {
						
						string const_msg = string.Empty;
						if(m_constant_bonus != null) {
							const_msg = m_constant_bonus.name + "\n";
						}
						
						if(stamp_data[index].pp != null && stamp_data[index].pp.Length > 0) {
							//--- スタンプ ---
							// 配列の種類が決められていないため、とりあえず、先頭のものだけを使用する
							SSvPrizepack current_pp = stamp_data[index].pp[0];
							// A slot gets an icon only for a positive prize id or type 7, whose
							// icon in LoginBonusStampIcon.Init is a fixed file that needs no id.
							if(current_pp.p_id > 0 || current_pp.p_type == 7) {
								m_stamps[index].Init(current_pp.p_type, current_pp.p_id, current_pp.p_num);
							}


							if(index == m_stamp_today) {
								// The caller's dialog_today text only acts as a switch here: when
								// it is non-empty, it is replaced by this entry's msg_today.
								if(m_dialog_msg_today != string.Empty) {
									// <BR> becomes a newline and %s becomes the prize and constant
									// bonus lines, then doubled newlines collapse. For example,
									// "Day 3%s<BR>" with prize "Gold" and no constant bonus gives
									// "Day 3\nGold\n".
									m_dialog_msg_today = stamp_data[index].msg_today.Replace("<BR>","\n").Replace("%s","\n" + current_pp.name + "\n" + const_msg);
                                    m_dialog_msg_today = m_dialog_msg_today.Replace("\n\n", "\n");
									
										if(!m_is_comeback_msg) {
											SetDialog (m_dialog_msg_today);
										}
									}
									
									if(m_dialog_msg_next != string.Empty) {
										// The next text is completed after the loop, and only when
										// today's slot was found here.
										is_next_msg = true;
									}
									
								m_first_prize = current_pp;

								m_naviCharaId = stamp_data[index].navi_id;
							}
							else if(index == m_stamp_today + 1) {
								next_stamp_msg = current_pp.name + "\n" + const_msg;
								m_next_prize = current_pp;
							}
						}
					}
				}
				else {
					// 空き分はスタンプのマーク、日付消す
					m_stamps[index].ClearIcon();
					// Slots past the server entries lose their icon, count and date label, so
					// m_dateMarks must be at least as long as m_stamps.
					m_dateMarks[index].text = string.Empty;
					m_dateMarks[index].gameObject.SetActive(false);
				}
			}
			
			if(is_next_msg) {
				// Fills %s with the prize of the slot after today. If today was the last entry,
				// next_stamp_msg stays empty and %s becomes a lone newline.
				m_dialog_msg_next = m_dialog_msg_next.Replace("%s","\n"+next_stamp_msg);
			}
		}
	}
	
	protected void InitStampIconDatas(List<SSvLoginStampTotal> stamp_data, int count_all) {
		if(stamp_data != null && stamp_data.Count > 0) {
			// Last day means count_all equals the final entry's day.
			m_is_last_day = (count_all == stamp_data[stamp_data.Count-1].day);
			
			bool is_today_message = false;
			
			for (int index = 0; index < m_stamps.Length; index++) {
				
				if(index < stamp_data.Count) {
					if(stamp_data[index] != null) {
						
						string const_msg = string.Empty;
						if(m_constant_bonus != null) {
							const_msg = m_constant_bonus.name + "\n";
						}
						
						if(stamp_data[index].pp != null && stamp_data[index].pp.Length > 0) {
							//--- スタンプ ---
							// 配列の種類が決められていないため、とりあえず、先頭のものだけを使用する
							SSvPrizepack current_pp = stamp_data[index].pp[0];
							if(current_pp.p_id > 0 || current_pp.p_type == 7) {
								m_stamps[index].Init(current_pp.p_type, current_pp.p_id, current_pp.p_num);
							}
							
							// Only the first entry whose day equals count_all sets the text, and
							// that same text is used for the next dialog.
							if(!is_today_message && stamp_data[index].day == count_all) {
								m_dialog_msg_today = stamp_data[index].msg.Replace("<BR>","\n").Replace("%s","\n" + current_pp.name + "\n" + const_msg);
                                m_dialog_msg_today = m_dialog_msg_next = m_dialog_msg_today.Replace("\n\n", "\n");
								is_today_message = true;
								
								m_first_prize = current_pp;

								m_naviCharaId = stamp_data[index].navi_id;
							}
						}
					}
				}
				else {
					// 空き分はスタンプのマーク、日付消す
					m_dateMarks[index].text = string.Empty;
					// Beyond the data only the date label is hidden, and the slot's icon is left
					// as it was.
					m_dateMarks[index].gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void ShowCharacterTexture()
	{
		if(m_naviChara == null) {
			return;
		}
		
		string path =	"Assets/Design/MenuUI/LoginFlow/LoginBonus/Texture/NaviChara/";
	  // Fallback image used when m_naviCharaId is 0 or less, or when the chosen image yields no
	  // texture.
	  int default_chara_id = 1;
		Action SetDefaultChara = delegate()
		{
			if(m_naviChara != null) {
				// デフォルトキャラを使用
				TextureLoader.Set (m_naviChara, path, string.Format("chara{0:00000}.png", default_chara_id), ()=>{
					if(m_naviChara != null && m_naviChara.mainTexture != null)
					{
						Vector3 scale = m_naviChara.transform.localScale;
						m_naviChara.MakePixelPerfect();
						// The scale is saved and put back around MakePixelPerfect so only the
						// widget size follows the image.
						m_naviChara.transform.localScale = scale;
					}
				}, true);
			}
		};
		if(0 < m_naviCharaId)
		{
			//　キャラクター画像を作る
			string filename = string.Format("chara{0:00000}.png", m_naviCharaId);
			
			TextureLoader.Set (m_naviChara, path, filename, ()=>{
				if(m_naviChara != null && m_naviChara.mainTexture != null)
				{
					Vector3 scale = m_naviChara.transform.localScale;
					m_naviChara.MakePixelPerfect();
					m_naviChara.transform.localScale = scale;
				}
				else
				{
					SetDefaultChara();
				}
			}, true);
		}
		else
		{
			// デフォルトキャラを使用
			SetDefaultChara();
		}
	}
}
