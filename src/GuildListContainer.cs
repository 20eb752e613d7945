/*
 * Renders one guild row of a guild list from a server guild record and routes its detail, join and
 * unfollow taps back to the owner. Awake fills the fixed caption labels; Setup stores the row
 * index and calls SetInfo, which picks the visible info panel, copies the record's values into
 * labels, texture, grade icon and chat icon, binds the three buttons and finally runs
 * ChangeButtonDisp. ChangeButtonDisp can be called again later to reflect a new join or follow
 * state, optionally writing it back into the kept record.
 */
using UnityEngine;
using System;



// ギルド一覧に表示する各ギルドの情報
public class GuildListContainer : MonoBehaviour
{
	/// <summary>
	/// Selects which of the two info panels is visible; Max is a count marker and shows neither
	/// panel if passed to ChangeDispType.
	/// </summary>
	public enum InfoType
	{
		Default  = 0, // 通常(デフォルト)
		Sub1, // サブ1

		Max
	}
	/// <summary>
	/// Decides the button logic: the follow list can only show an unfollow button, while the search
	/// result list shows a join button or a status notice.
	/// </summary>
	public enum UseButtonType
	{
		GuildSearchResultList = 0, // ギルド一覧
		GuildFollowList, 		   // フォロー中のギルド

		Max
	}

    public UIEventListener guildDetailActionBtn;
	public UIEventListener guildJoinActionBtn;
	public UIEventListener guildUnfollowActionBtn;

	[SerializeField]
	private UILabel labelGuildNameTitle;
	[SerializeField]
	private UILabel labelGuildName;
	[SerializeField]
	private UILabel labelFavoriteTitle;
	[SerializeField]
	private  UITexture texFavorite;
	[SerializeField]
	private UILabel labelGradeTitle;
	[SerializeField]
	private GuildGradeIcon guildGradeIcon;
	[SerializeField]
	private UILabel labelGrade;
	[SerializeField]
	private UILabel labelBelongTitle;
	[SerializeField]
	private UILabel labelBelong;
	[SerializeField]
	private UILabel labelFollowerTitle;
	[SerializeField]
	private UILabel labelFollower;
	[SerializeField]
	private UILabel labelGuildPointTitle;
	[SerializeField]
	private UILabel labelGuildPoint;
	[SerializeField]
	private UILabel labelCommentTitle;
	[SerializeField]
	private UILabel labelComment;
    [SerializeField]
    private Transform chatIconRoot;
    [SerializeField]
    private Animation chatIconAnim;
    [SerializeField]
	private UILabel labelLimitTitle;
	[SerializeField]
	private UILabel labelLimit;
	[SerializeField]
	private UILabel labelPolicyTitle;
	[SerializeField]
	private UILabel labelPolicy;
	[SerializeField]
	private UILabel labelApprovalTitle;
	[SerializeField]
	private UILabel labelApproval;

	[SerializeField]
	private UILabel labelChatLimitTitle;
	[SerializeField]
	private UILabel labelChatLimit;
	[SerializeField]
	private UILabel labelGuildJoinBtn;
	[SerializeField]
	private UILabel labelGuildJoiningInfo;
	[SerializeField]
	private UILabel labelGuildJoinNGInfo;
	[SerializeField]
	private UILabel labelGuildUnfollowBtn;


	[SerializeField]
	private Transform guildJoinBtnRoot;
	[SerializeField]
	private Transform guildJoiningInfoRoot;
	[SerializeField]
	private Transform guildJoinNGInfoRoot;
	[SerializeField]
	private Transform guildUnfollowBtnRoot;


	[SerializeField]
	private Transform guildInfoType1Root;
	[SerializeField]
	private Transform guildInfoType2Root;

	private UseButtonType useButtonType = UseButtonType.GuildSearchResultList;
	private InfoType dispInfoType       = InfoType.Default;
	private int index					= 0;

	private SSvGuildList guildListInfo  = null;
	/// <summary>
	/// The record last given to Setup; null until then, and ChangeButtonDisp with update true
	/// writes into it.
	/// </summary>
	public SSvGuildList GuildListInfo
	{
		get
		{
			return guildListInfo;
		}
	}

	void Awake()
	{
		// 文言
		labelGuildNameTitle.text     = Localization.Get("GUILD_LIST_INFO_GUILD_NAME_TITLE");
		labelFavoriteTitle.text      = Localization.Get("GUILD_LIST_INFO_FAVORITE_TITLE");
		labelGradeTitle.text         = Localization.Get("GUILD_LIST_INFO_GRADE_TITLE");
		labelBelongTitle.text        = Localization.Get("GUILD_LIST_INFO_BELONG_TITLE");
		labelFollowerTitle.text      = Localization.Get("GUILD_LIST_INFO_FOLLOWER_TITLE");
		// This caption uses the start-day text key, matching labelGuildPoint, which SetInfo fills
		// with the creation date.
		labelGuildPointTitle.text    = Localization.Get("GUILD_LIST_INFO_GUILD_START_DAY_TITLE");
		labelCommentTitle.text       = Localization.Get("GUILD_LIST_INFO_COMMENT_TITLE");

		// type2
		labelLimitTitle.text         = Localization.Get("GUILD_LIST_INFO_LIMIT_TITLE");
		labelPolicyTitle.text        = Localization.Get("GUILD_LIST_INFO_POLICY_TITLE");
		labelApprovalTitle.text      = Localization.Get("GUILD_LIST_INFO_APPROVAL_TITLE");
		labelChatLimitTitle.text     = Localization.Get("GUILD_LIST_INFO_CHAT_LIMIT_TITLE");

		labelGuildJoinBtn.text       = Localization.Get("GUILD_LIST_BTN_JOIN");
		labelGuildJoiningInfo.text   = Localization.Get("GUILD_LIST_INFO_JOINING");
		labelGuildJoinNGInfo.text    = Localization.Get("GUILD_LIST_INFO_JOIN_NG");
		labelGuildUnfollowBtn.text   = Localization.Get("GUILD_LIST_BTN_UNFOLLOW");

	}

	// ギルド情報の設定
	public void Setup(int _index , UseButtonType _useButtonType, InfoType _infoType, SSvGuildList _guildListInfo, Action<GuildListContainer> _detailAction = null, Action<GuildListContainer> _joinAction = null, Action<GuildListContainer> _unfollowAction = null)
	{
		index = _index;

		SetInfo(_useButtonType, _infoType, _guildListInfo, _detailAction, _joinAction, _unfollowAction);
	}

	// 情報タイプの変更
	public void ChangeDispType(InfoType _infoType)
	{
		dispInfoType = _infoType;
		
		// Exactly one root is active for Default or Sub1.
		guildInfoType1Root.gameObject.SetActive( (_infoType == InfoType.Default) );
		guildInfoType2Root.gameObject.SetActive( (_infoType == InfoType.Sub1) );
	}

	// ボタンの表示を更新
	public void ChangeButtonDisp(int _join, int _follow, bool _update = true)
	{
		// When true, the new values are stored into the kept record so later reads of
		// GuildListInfo agree with the buttons; SetInfo passes false because the values came from
		// that record.
		if(_update == true)
		{
			guildListInfo.en_join_req = _join;
			guildListInfo.en_flw      = _follow;
		}

		// All four roots are hidden first so at most one is shown after the branches below.
		guildJoinNGInfoRoot.gameObject.SetActive( false );
		guildJoiningInfoRoot.gameObject.SetActive( false );
		guildUnfollowBtnRoot.gameObject.SetActive( false );
		guildJoinBtnRoot.gameObject.SetActive( false );

		// In the follow list only en_flw matters: 2 shows the unfollow button and any other value
		// shows nothing. Elsewhere only en_join_req matters: 1 shows the join button, 2 or higher
		// the pending-request notice, and 0 or less the cannot-join notice.
		if( useButtonType == UseButtonType.GuildFollowList )
		{
			// フォロー中の場合

			if(_follow == 2)
			{
				// フォロー可能（解除ボタンを表示）
				guildUnfollowBtnRoot.gameObject.SetActive( true );
			}
		}
		else
		{
			// それ以外
			if(_join > 0)
			{
				// 加入可能
				if(_join == 1)
				{
					// 加入ボタンを表示
					guildJoinBtnRoot.gameObject.SetActive( true );
				}
				else
				{
					// 申請中（申請情報）
					guildJoiningInfoRoot.gameObject.SetActive( true );
				}
			}
			else
			{	// 加入不可（加入不可情報）
				guildJoinNGInfoRoot.gameObject.SetActive( true );
			}
		}
	}

	// 情報の設定
	private void SetInfo(UseButtonType _useButtonType, InfoType _infoType, SSvGuildList _guildListInfo, Action<GuildListContainer> _detailAction = null, Action<GuildListContainer> _joinAction = null, Action<GuildListContainer> _unfollowAction = null)
	{
		ChangeDispType(_infoType);

		// Everything below reads this stored record; the favorite texture name is the title
		// zero-padded to three digits (7 becomes "007"), or "all" when title is 0 or less.
		guildListInfo = _guildListInfo;
		useButtonType = _useButtonType;

		// 共通
		labelGuildName.text          = guildListInfo.name;
		// 変更可能ならば変更
		TextureLoader.SetBasename(texFavorite, TextureUtil.Path.COLLECTION_LOGO,
			guildListInfo.title > 0 ? guildListInfo.title.ToString("D3") : "all");
		labelGrade.text              = guildListInfo.grade.ToString();
		guildGradeIcon.Init(guildListInfo.grade);
		// Shows members over capacity, e.g. 12 of 30 as "12/30".
		labelBelong.text             = string.Format("{0}/{1}", guildListInfo.mem_num, guildListInfo.max_mem_num);
		labelFollower.text           = guildListInfo.flwr_num.ToString();
		// Converts the server timestamp create_ts to a DateTime and formats it as a date.
		labelGuildPoint.text         = TimeUtil.Date2String(TimeUtil.ServerTime2DateTime( _guildListInfo.create_ts , true ), TimeUtil.DATE_TYPE.DATE);
		labelComment.text            = guildListInfo.comment;

		// type2
		labelLimit.text              = GuildUtil.GetConditionText( guildListInfo.condition );
		labelPolicy.text             = GuildUtil.GetPolicyText( guildListInfo.policy );
		labelApproval.text           = GuildUtil.GetApproveText( guildListInfo.approve );
		labelChatLimit.text          = GuildUtil.GetChatLimitText( guildListInfo.c_limit );

		// チャットアイコン表示
		var isChatActive = guildListInfo.is_active == 1;
		// The chat icon is shown only when is_active is exactly 1, and its animation is then set
		// to loop and started.
		chatIconRoot.gameObject.SetActive(isChatActive);
		if(isChatActive)
		{
			var animName = "chat_icon";
			chatIconAnim[animName].wrapMode = WrapMode.Loop;
			chatIconAnim.Play(animName);
		}

		// ボタン
		guildDetailActionBtn.onClick = (GameObject go) => {
			// Each handler passes this row back so the owner can read GuildListInfo; a null action
			// makes the tap do nothing.
			if(_detailAction != null)
			{
				_detailAction(this);
			}
		};
		guildJoinActionBtn.onClick = (GameObject go) => {
			if(_joinAction != null)
			{
				_joinAction(this);
			}
		};
		guildUnfollowActionBtn.onClick = (GameObject go) => {
			if(_unfollowAction != null)
			{
				_unfollowAction(this);
			}
		};

		// ボタンの表示を更新
		ChangeButtonDisp(_guildListInfo.en_join_req, _guildListInfo.en_flw,false);
    }
}
