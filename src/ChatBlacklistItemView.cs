/*
 * Shows one blacklisted user as a list row: an icon built from a card, the name, rank and time
 * since last login. Taps are reported through a callback with the user's id and name. Draw fills
 * the row and installs the tap and press handlers on m_btn_item. A press puts a per-frame function
 * on proc, which Update runs; it times the hold and cancels it if the row moves.
 */
using System;
using UnityEngine;

/// <summary>
/// ブラックリスト: リストアイテムビュー
/// </summary>
public class ChatBlacklistItemView : MonoBehaviour
{
	string m_user_name = string.Empty;
	public string UserName
	{
		get{ return m_user_name;}
		// Setting the name also writes the label, so m_txt_user_name must be assigned before this
		// is used.
		set{ m_user_name = value;	m_txt_user_name.text = m_user_name;}
	}
	
	[SerializeField] IconBaseManager	m_icon_unit;		// アイコン
	[SerializeField] UILabel			m_txt_user_name;	// 名前テキスト
	[SerializeField] UILabel 			m_txt_user_rank;	// ランクテキスト
	[SerializeField] UILabel 			m_txt_last_login;	// 最終ログインテキスト
	[SerializeField] UIEventListener	m_btn_item;			// アイテムタッチ用ウィジェット
	
	/// <summary>
	/// Start
	/// </summary>
	protected void Start () {}
	
	/// <summary>
	/// Awake
	/// </summary>
	void Awake()
	{
		// m_user_id is set only by Draw, so a row that has not been drawn yet keeps its icon
		// hidden here.
		if(m_icon_unit != null && m_user_id == 0)
		{
			m_icon_unit.gameObject.SetActive(false);
		}
	}
	float longPressCounter = 0;
	/// <summary>
	/// Hold time in seconds, measured as a sum of Time.deltaTime.
	/// </summary>
	float longPressTime = 0.5f;

	Procedure proc = new Procedure();
	
	/// <summary>
	/// Update
	/// </summary>
	void Update()
	{
		// Runs the long-press timer that InitLongPress installs on each press.
		if(proc!=null){proc.Execute();}
	}
	
	/// <summary>
	/// OnDestroy
	/// </summary>
	void OnDestroy()
	{
	}

	/// <summary>
	/// リストアイテム描画
	/// </summary>
	/// <param name="user_id">ユーザーID</param>
	/// <param name="card">カード</param>
	/// <param name="user_name">ユーザー名</param>
	/// <param name="rank">ランク</param>
	/// <param name="last_login">最終ログイン</param>
	/// <param name="clickFunc">タップ時の処理</param>
	public void Draw(int user_id, SSvCard card, string user_name, int rank, long last_login, Action<int, string> clickFunc)
	{
		m_user_id = user_id;
		m_on_click = clickFunc;
		UserName = user_name;
		m_txt_user_rank.text = rank.ToString();
		m_txt_last_login.text = FriendContext.GetElapsedPlayTime(last_login);
		DrawUnitIcon(card);
		InitTap();
		InitLongPress();
	}

	int m_user_id;
	Action<int, string> m_on_click = null;

    void DrawUnitIcon(SSvCard card)
	{
		// A null card hides the icon; otherwise the bonus mark is shown when bns1+bns2+bns3 is
		// above 0.
		if(card != null)
		{
            m_icon_unit.gameObject.SetActive(true);
            // 加護アイコンの表示判定
            bool is_bns = card.bns1 + card.bns2 + card.bns3 > 0;
            m_icon_unit.Setup(0, card.bid, card.uniq_id, card.limit, card.p_chip_bid, -1, null, 0, false, is_bns, null, false, true/*スキルアイコン*/, false, false, false, false, false);
        }
		else
		{
			m_icon_unit.gameObject.SetActive(false);
		}
	}
	
	void InitTap()
	{
		m_btn_item.onClick = (GameObject go) =>
		{
			// The fields are read at tap time, so a later Draw changes which user is reported; ids
			// of 0 or below are never reported.
			if(m_on_click != null && m_user_id > 0)
			{
				m_on_click(m_user_id, m_user_name);
			}
		};
	}
	
	void InitLongPress(Action action_press = null)
	{
		m_btn_item.onPress = (self, isPressed) =>
		{
			if(isPressed)
			{
				// Captured at press time; if the row moves more than 0.01 from here, for example
				// while scrolling, the hold is cancelled.
				Vector3 pos = this.transform.position;

				proc.Func = () =>
				{
					// 押して動かしていたらキャンセル
					if(Vector3.Distance(this.transform.position, pos) > 0.01f)
					{
						proc.Func = null;											// 処理終了
						longPressCounter = 0;
					}

					// At 60 fps each frame adds about 0.017 s, so the action fires after about 30
					// frames, after which the counter resets and the timer stops.
					if( (longPressCounter += Time.deltaTime) > longPressTime)
					{
						if(action_press != null){action_press();}
						longPressCounter = 0;
						proc.Func = null;
					}

					return;
				};
			}
			else
			{
				// Releasing early clears the timer, so the next press starts again from 0.
				proc.Func = null;
				longPressCounter = 0;
			}
		};
	}
}
