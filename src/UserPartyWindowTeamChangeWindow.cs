/*
 * A dialog that lists teams, each with a select button and a star button. InitWindowInfo tags each
 * button pair with its index, disables and highlights the current team's button, places the
 * main-team mark on the main team's star and stores two callbacks. A team click passes the index
 * to the change callback and then closes the dialog. A star click passes the index plus an action
 * that moves the mark once the main team is set. Clicks on the team that the open party window
 * already has as current or main are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserPartyWindowTeamChangeWindow : SimpleOKWindow
{
	private const string m_groupName = "user_party_window";

	public List<UIEventListener> m_btn_teams;
	public List<UIEventListener> m_btn_star_pos;
	public List<UILabel> m_txt_team_name;
	public GameObject m_obj_main_team_mark;

	private System.Action<int> m_action_change_team;
	private System.Action<int, System.Action> m_action_set_main_team;

	protected override void Start()
	{
		base.Start();
		isClosePermission = true;  // close時の動作を書き換え可能にする
	}

	/// <summary>
	/// チームボタンを押した時、及びスターボタンを押した時の行動を登録する
	/// Noを押した時の動作を設定
	/// </summary>
	public void InitWindowInfo(System.Action<int> action_change_team, System.Action<int, System.Action> action_set_main_team, int current_team_no, int main_team_no, System.Action on_click_no = null)
	{
		GameObject _objTemp = null;

		// 各パーツにメモリ登録
		for(int i = 0; i < m_btn_teams.Count; ++i) {
			_objTemp = m_btn_teams[i].gameObject;
			// The index is stored on the GameObject so the shared click handlers can recover which
			// team was pressed.
			ObjectParameterMemorizer.SetMemo( ref _objTemp, i);
			_objTemp = m_btn_star_pos[i].gameObject;
			ObjectParameterMemorizer.SetMemo( ref _objTemp, i);
			m_btn_teams[i].onClick = OnTeamBtnClick;
			m_btn_star_pos[i].onClick = OnStarBtnClick;

			// ColliderをFalseにして、現在のチームを選択できないようにする
			if( i == current_team_no ) {
				m_btn_teams[i].GetComponent<BoxCollider>().enabled = false;
				m_btn_teams[i].GetComponent<UISprite>().spriteName = "cmnbtn_a_base_green_on";
				m_btn_teams[i].GetComponent<UIButton>().normalSprite = "cmnbtn_a_base_green_on";
			}
		}

		// An out-of-range main_team_no, such as -1, leaves the mark where it was.
		if( 0 <= main_team_no && main_team_no < m_btn_star_pos.Count )
		{
			m_obj_main_team_mark.transform.localPosition = m_btn_star_pos[main_team_no].transform.localPosition;
		}

		this.m_action_change_team = action_change_team;
		this.m_action_set_main_team = action_set_main_team;

		if( on_click_no != null ) {
			// Without on_click_no the window keeps its existing close action.
			this.m_OnWindowClose = on_click_no;
		}
	}

	/// <summary>
	/// チームを選択
	/// </summary>
	private void OnTeamBtnClick(GameObject team_btn)
	{
		if( team_btn != null ) {
			int team_no = ObjectParameterMemorizer.GetMemo(team_btn);
			// The check is made against the live party window, so selecting the team it already
			// shows does nothing.
			if( UserPartyWindowCaller.IsInstanceExist() && team_no == UserPartyWindowCaller.GetInstance(false, -1).GetCurrentTeamNo() ) {
				return;
			}

			if( m_action_change_team != null ) {
				m_action_change_team(team_no);
			}

			// The dialog closes only after the change callback has run.
			OnClosePressed(null);
		}
	}

	private void OnStarBtnClick(GameObject star_btn)
	{
		if( star_btn != null ) {
			int team_no = ObjectParameterMemorizer.GetMemo(star_btn);
			if( UserPartyWindowCaller.IsInstanceExist() && team_no == UserPartyWindowCaller.GetInstance(false, -1).GetMainTeamNo() ) {
				return;
			}
			// The index must also fall within the star list before the main team is changed.
			if( 0 <= team_no && team_no < m_btn_star_pos.Count ) {
				SeManager.PlaySE(SECommonDef.BUTTON_OK);

				// メインにしたパーティ番号を登録、実データも変更する
				if( m_action_set_main_team != null ) {
					// The mark moves only when the callback invokes the action it was given, which
					// happens after the main team has been saved.
					m_action_set_main_team(team_no, ()=>{
						if( m_obj_main_team_mark != null ) {
							m_obj_main_team_mark.transform.localPosition = m_btn_star_pos[team_no].transform.localPosition;
						}
					});
				}
			}
		}
	}
}
