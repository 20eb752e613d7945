using System;
using UnityEngine;

/// <summary>
/// Bottom menu bar of the guild screens. Each button is shown or hidden from the response flags,
/// and the grid then lays out the visible ones.
/// </summary>
public class GuildMenuBarBottomView : MonoBehaviour {

	// ボタンの位置
	private const float buttonPosX_001 = -424f;
	private const float buttonPosX_002 = -212f;
	private const float buttonPosX_003 = 0f;
	private const float buttonPosX_004 = 212f;
	private const float buttonPosX_005 = 424f;
	private const float buttonPosX_011 = -318f;
	private const float buttonPosX_012 = -106f;
	private const float buttonPosX_013 = 106f;
	private const float buttonPosX_014 = 318f;


	/// <summary>
	/// プロフィール編集ボタンタップ時.
	/// </summary>
	/// <value>The profile action.</value>
	public Action profileAction;

	/// <summary>
	/// メンバー一覧ボタンタップ時.
	/// </summary>
	/// <value>The member list action.</value>
	public Action memberListAction;

	/// <summary>
	/// 検索ボタンタップ時.
	/// </summary>
	/// <value>The search action.</value>
	public Action searchAction;

	/// <summary>
	/// 指令所ボタンタップ時.
	/// </summary>
	/// <value>The command room action.</value>
	public Action commandRoomAction;

	/// <summary>
	/// ハンガーボタンタップ時.
	/// </summary>
	/// <value>The hanger action.</value>
	public Action hangerAction;


	/// <summary>
	/// Sets a value indicating whether this <see cref="GuildMenuBarBottomView"/> profile button active.
	/// </summary>
	/// <value><c>true</c> if profile button active; otherwise, <c>false</c>.</value>
	public bool ProfileBtnActive { set {
			profileBtnRoot.gameObject.SetActive(value);
		}}

	/// <summary>
	/// Sets a value indicating whether this <see cref="GuildMenuBarBottomView"/> member list button active.
	/// </summary>
	/// <value><c>true</c> if member list button active; otherwise, <c>false</c>.</value>
	public bool MemberListBtnActive { set {
			memberListBtnRoot.gameObject.SetActive(value);
		}}

	/// <summary>
	/// Sets a value indicating whether this <see cref="GuildMenuBarBottomView"/> ssearch button active.
	/// </summary>
	/// <value><c>true</c> if ssearch button active; otherwise, <c>false</c>.</value>
	public bool SsearchBtnActive { set {
			searchBtnRoot.gameObject.SetActive(value);
		}}

	/// <summary>
	/// Sets a value indicating whether this <see cref="GuildMenuBarBottomView"/> command room button active.
	/// </summary>
	/// <value><c>true</c> if command room button active; otherwise, <c>false</c>.</value>
	public bool CommandRoomBtnActive { set {
			commandRoomBtnRoot.gameObject.SetActive(value);
		}}

	/// <summary>
	/// Sets a value indicating whether this <see cref="GuildMenuBarBottomView"/> hanger button active.
	/// </summary>
	/// <value><c>true</c> if hanger button active; otherwise, <c>false</c>.</value>
	public bool HangerBtnActive { set {
			hangerBtnRoot.gameObject.SetActive(value);
		}}

	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private UIEventListener profileBtn;
	[SerializeField]
	private UIEventListener memberListBtn;
	[SerializeField]
	private UIEventListener searchBtn;
	[SerializeField]
	private UIEventListener commandRoomBtn;
	[SerializeField]
	private UIEventListener hangerBtn;

	[SerializeField]
	private Transform profileBtnRoot;
	[SerializeField]
	private Transform memberListBtnRoot;
	[SerializeField]
	private Transform searchBtnRoot;
	[SerializeField]
	private Transform commandRoomBtnRoot;
	[SerializeField]
	private Transform hangerBtnRoot;

	[SerializeField]
	private UILabel labelProfileBtn;
	[SerializeField]
	private UILabel labelMemberListBtn;
	[SerializeField]
	private UILabel labelSearchBtn;
	[SerializeField]
	private UILabel labelCommandRoomBtn;
	[SerializeField]
	private UILabel labelHangerBtn;



	void Awake () {
		// Each action is checked for null when the button is tapped, so a button does nothing
		// until a controller assigns its action.
		profileBtn.onClick     = _go => { if (profileAction     != null) profileAction     (); };
		memberListBtn.onClick  = _go => { if (memberListAction  != null) memberListAction  (); };
		searchBtn.onClick      = _go => { if (searchAction      != null) searchAction      (); };
		// The command room button starts hidden, and SetExistButton never shows it again.
		CommandRoomBtnActive = false;
		hangerBtn.onClick      = _go => { if (hangerAction      != null) hangerAction      (); };

		// Places profile, member list and search in the middle three of the five slots, at -212, 0
		// and 212.
		Vector3 localPosition = profileBtnRoot.localPosition;
		localPosition.x = buttonPosX_002;
		profileBtnRoot.localPosition = localPosition;
		localPosition = memberListBtnRoot.localPosition;
		localPosition.x = buttonPosX_003;
		memberListBtnRoot.localPosition = localPosition;
		localPosition = searchBtnRoot.localPosition;
		localPosition.x = buttonPosX_004;
		searchBtnRoot.localPosition = localPosition;

		labelProfileBtn.text = Localization.Get("GUILD_MENU_BTN_PROFILE_EDIT");
		labelMemberListBtn.text = Localization.Get("GUILD_MENU_BTN_MEMBER_LIST");
		labelSearchBtn.text = Localization.Get("GUILD_MENU_BTN_SEARCH");
		labelCommandRoomBtn.text = Localization.Get("GUILD_MENU_BTN_COMMAND_ROOM");
		labelHangerBtn.text = Localization.Get("GUILD_MENU_BTN_HANGER");
	}

	/// <summary>
	/// ステータスによって各ボタンの表示設定を変更.
	/// </summary>
	public void SetExistButton (GameGuildResponse _gameGuildResponse) {
		// Any nonzero flag shows the button; only 0 hides it.
		if( _gameGuildResponse.en_prf_edit != 0)	ProfileBtnActive = true;
		else ProfileBtnActive = false;

		if( _gameGuildResponse.en_mem_list != 0)	MemberListBtnActive = true;
		else MemberListBtnActive = false;

		if( _gameGuildResponse.en_sch != 0)	SsearchBtnActive = true;
		else SsearchBtnActive = false;

		if( _gameGuildResponse.en_guild_arena != 0)	HangerBtnActive = true;
		else HangerBtnActive = false;

		// Must run after the visibility changes so the grid lays out only the buttons now shown.
		grid.Reposition();
	}
}
