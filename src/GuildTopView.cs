using UnityEngine;
using System;

#if RECORD_ACTION_LOG
//ギルトップページ用
using Heaven;//アクションログ用
#endif

/// <summary>
/// ギルド　トップページのView.
/// </summary>
public class GuildTopView : ObjectGroupTransformerBaseView {

	/// <summary>
	/// The close action.
	/// </summary>
	public Action closeAction;

	/// <summary>
	/// The entry action.
	/// </summary>
	public Action entryAction;

	/// <summary>
	/// The entry wait action.
	/// </summary>
	public Action entryWaitAction;

	/// <summary>
	/// The follow action.
	/// </summary>
	public Action followAction;

	/// <summary>
	/// The unfollow action.
	/// </summary>
	public Action unfollowAction;

	/// <summary>
	/// The campaign list action.
	/// </summary>
	public Action campaignListAction;

	/// <summary>
	/// The grade action.
	/// </summary>
	public Action gradeAction;

	/// <summary>
	/// The applying list action.
	/// </summary>
	public Action applyingListAction;



	/// <summary>
	/// Sets the guild identifier.
	/// </summary>
	/// <value>The guild identifier.</value>
	public int GuildID { set { guild_id = value; } }

	/// <summary>
	/// Gets the info view.
	/// </summary>
	/// <value>The info view.</value>
	public GuildInfoView InfoView { get { return infoView; } }


	/// <summary>
	/// The entry action button.
	/// </summary>
	public UIEventListener entryActionBtn;

	/// <summary>
	/// The entry wait action button.
	/// </summary>
	public UIEventListener entryWaitActionBtn;

	/// <summary>
	/// The follow action button.
	/// </summary>
	public UIEventListener followActionBtn;

	/// <summary>
	/// The unfollow action button.
	/// </summary>
	public UIEventListener unfollowActionBtn;

	/// <summary>
	/// The campaign list action button.
	/// </summary>
	public UIEventListener campaignListActionBtn;

	/// <summary>
	/// The grade action button.
	/// </summary>
	public UIEventListener gradeActionBtn;

	/// <summary>
	/// The applying list action button.
	/// </summary>
	public UIEventListener applyingListActionBtn;

	/// <summary>
	/// The chat Top view.
	/// </summary>
	public ChatTopView chatTopView;

	[SerializeField]
	private Transform topMenuParent;
	[SerializeField]
	private Transform bottomMenuParent;

	[SerializeField]
	private GuildInfoView infoView;

	[SerializeField]
	private UILabel labelEntryActionBtn;
	[SerializeField]
	private UILabel labelEntryWaitActionBtn;
	[SerializeField]
	private UILabel labelFollowActionBtn;
	[SerializeField]
	private UILabel labelUnfollowActionBtn;
	[SerializeField]
	private UILabel labelCampaignListActionBtn;
	[SerializeField]
	private UILabel labelGradeActionBtn;
	[SerializeField]
	private UILabel labelApplyingListActionBtn;

	[SerializeField]
	private Transform entryBtnRoot;

	[SerializeField]
	private Transform entryWaitBtnRoot;

	[SerializeField]
	private Transform followBtnRoot;

	[SerializeField]
	private Transform unfollowBtnRoot;

	[SerializeField]
	private Transform campaignListBtnRoot;

	[SerializeField]
	private Transform gradeBtnRoot;

	[SerializeField]
	private Transform applyingListBtnRoot;

	[SerializeField]
	private UILabel labelApplyingListActionBat;

	[SerializeField]
	private Transform entryApplyingListActionBatRoot;

	private int guild_id = 0;

	void Awake () {
		WindowOut();

		labelEntryActionBtn.text = Localization.Get("GUILD_MENU_TEAM_ENTRY");
		labelEntryWaitActionBtn.text = Localization.Get("GUILD_MENU_TEAM_ENTRY_WAIT");
		labelFollowActionBtn.text = Localization.Get("GUILD_MENU_TEAM_FOLLOW");
		labelUnfollowActionBtn.text = Localization.Get("GUILD_MENU_TEAM_UNFOLLOW");
		labelCampaignListActionBtn.text = Localization.Get("GUILD_MENU_CAMPAIGN_LIST");
		labelGradeActionBtn.text = Localization.Get("GUILD_MENU_GRADE_CONFIRMATION");
		labelApplyingListActionBtn.text = Localization.Get("GUILD_MENU_APPLYING_LIST");
	}

	void Start () {
		GuildMenuBarManager.CreateMenuBar(topMenuParent, bottomMenuParent, Localization.Get("GUILD_MENU_TOP_BAR_TITLE"), closeAction);
		GuildMenuBarManager.ShowHelpBtn(58);
	}

	void OnDestroy () {}

	/// <summary>
	/// ステータスによる各ボタンの表示切替.
	/// </summary>
	public void SetupParam (GameGuildResponse _gameGuildResponse) {
		entryBtnRoot.gameObject.SetActive(			_gameGuildResponse.en_join_req == 1);
		entryWaitBtnRoot.gameObject.SetActive(		_gameGuildResponse.en_join_req == 2);
		followBtnRoot.gameObject.SetActive(			_gameGuildResponse.en_flw == 1);
		unfollowBtnRoot.gameObject.SetActive(		_gameGuildResponse.en_flw == 2);
		campaignListBtnRoot.gameObject.SetActive(	false);
		gradeBtnRoot.gameObject.SetActive(			_gameGuildResponse.en_cam_list != 0);
		applyingListBtnRoot.gameObject.SetActive(	_gameGuildResponse.en_req_list != 0);

		int numApplying = 0;
		if( _gameGuildResponse.req_list != null) {
			numApplying = _gameGuildResponse.req_list.Length;
		}
		labelApplyingListActionBat.text = numApplying.ToString();
		entryApplyingListActionBatRoot.gameObject.SetActive( numApplying > 0);

		GuildMenuBarManager.SetBottomButton (_gameGuildResponse);	//BOTTOMメニューバー変更
	}


}
