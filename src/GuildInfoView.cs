/*
 * Fills the guild info panel from a guild response. SetupParam writes every localized title, every
 * value label and the favorite and master icons, plus the founding date. SetupProfile rewrites
 * only the favorite logo, comment, limit, policy, approval and chat-limit labels, using the same
 * helpers, so both paths render those fields identically.
 */
using UnityEngine;

/// <summary>
/// ギルド　トップページのInfo.
/// </summary>
public class GuildInfoView : MonoBehaviour {

	/// <summary>
	/// Panel heading, filled from a localization key in SetupParam.
	/// </summary>
	[SerializeField]
	private UILabel labelTitle;

	/// <summary>
	/// The label master name.
	/// </summary>
	[SerializeField]
	private UILabel labelMasterName;

	/// <summary>
	/// The teximage master favorite.
	/// </summary>
	[SerializeField]
	private UITexture texMasterFavorite;

	/// <summary>
	/// The label comment.
	/// </summary>
	[SerializeField]
	private UILabel labelComment;

	/// <summary>
	/// The label guild name title.
	/// </summary>
	[SerializeField]
	private UILabel labelGuildNameTitle;

	/// <summary>
	/// The label guild name.
	/// </summary>
	[SerializeField]
	private UILabel labelGuildName;

	[SerializeField]
	private UILabel labelFavoriteTitle;

	[SerializeField]
	private UITexture texFavorite;

	[SerializeField]
	private UILabel labelGradeTitle;

	[SerializeField]
	private UILabel labelGrade;

	/// <summary>
	/// Driven by the grade value cast to int, next to the numeric grade label.
	/// </summary>
	[SerializeField]
	private GuildGradeIcon guildGradeIcon;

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

	/// <summary>
	/// Has no separate title label; its localized template already wraps the date.
	/// </summary>
	[SerializeField]
	private UILabel labelFormationDay;

	/// <summary>
	/// データを反映.
	/// </summary>
	public void SetupParam (GameGuildResponse _gameGuildResponse) {
		// Titles are rewritten on every call, so repeat calls are harmless.
		labelTitle.text = Localization.Get("GUILD_INFO_TITLE");

		labelGuildNameTitle.text = Localization.Get("GUILD_INFO_GUILD_NAME_TITLE");
		labelFavoriteTitle.text = Localization.Get("GUILD_INFO_FAVORITE_TITLE");
		labelGradeTitle.text = Localization.Get("GUILD_INFO_GRADE_TITLE");
		labelBelongTitle.text = Localization.Get("GUILD_INFO_BELONG_TITLE");
		labelFollowerTitle.text = Localization.Get("GUILD_INFO_FOLLOWER_TITLE");
		labelGuildPointTitle.text = Localization.Get("GUILD_INFO_GUILD_POINT_TITLE");
		labelLimitTitle.text = Localization.Get("GUILD_INFO_LIMIT_TITLE");
		labelPolicyTitle.text = Localization.Get("GUILD_INFO_POLICY_TITLE");
		labelApprovalTitle.text = Localization.Get("GUILD_INFO_APPROVAL_TITLE");
		labelChatLimitTitle.text = Localization.Get("GUILD_INFO_CHAT_LIMIT_TITLE");

		int titleType = _gameGuildResponse.title;
		// A positive title is zero-padded to three digits, so 7 becomes "007" and 12 becomes
		// "012". Zero or a negative value loads "all".
		TextureLoader.SetBasename(texFavorite, TextureUtil.Path.COLLECTION_LOGO, (titleType > 0) ? titleType.ToString("D3") : "all");
		GuildUtil.TexLoardMasterFavoriteIcon(ref texMasterFavorite, (int)_gameGuildResponse.master_icon_tid, (int)_gameGuildResponse.master_icon_bid);
		// When master_icon_tid is 0, an effect selected by master_icon_bid is added on top of the
		// loaded icon.
		if (_gameGuildResponse.master_icon_tid == 0) {    //Bisは追加で設定
			IconBaseManager.SetEffect(texMasterFavorite.transform, (int)_gameGuildResponse.master_icon_bid);
		}

		labelMasterName.text = _gameGuildResponse.master_name;
		labelComment.text = _gameGuildResponse.comment;

		labelGuildName.text = _gameGuildResponse.name;
		labelGrade.text = _gameGuildResponse.grade.ToString();
		guildGradeIcon.Init((int)_gameGuildResponse.grade);
		// Shown as current over maximum members, for example "12/30".
		labelBelong.text = string.Format("{0}/{1}", _gameGuildResponse.mem_num, _gameGuildResponse.max_mem_num);
		labelFollower.text = _gameGuildResponse.flwr_num.ToString();
		labelGuildPoint.text = _gameGuildResponse.point.ToString();
		labelLimit.text = GuildUtil.GetConditionText(_gameGuildResponse.condition);
		labelPolicy.text = GuildUtil.GetPolicyText(_gameGuildResponse.policy);
		labelApproval.text = GuildUtil.GetApproveText(_gameGuildResponse.approve);
		labelChatLimit.text = GuildUtil.GetChatLimitText(_gameGuildResponse.c_limit);
		// create_ts is converted from server time to a DateTime, formatted as date only and
		// inserted into the localized template.
		labelFormationDay.text = string.Format(Localization.Get("GUILD_INFO_GUILD_FORMATION_DAY"), TimeUtil.Date2String(TimeUtil.ServerTime2DateTime(_gameGuildResponse.create_ts, true), TimeUtil.DATE_TYPE.DATE));
	}

	/// <summary>
	/// Leaves name, master, grade, counts, points and date untouched, so SetupParam must have
	/// filled them first.
	/// </summary>
	public void SetupProfile(GameGuildResponse _gameGuildResponse) {
		int titleType = _gameGuildResponse.title;
		TextureLoader.SetBasename(texFavorite, TextureUtil.Path.COLLECTION_LOGO, (titleType > 0) ? titleType.ToString("D3") : "all");

		labelComment.text = _gameGuildResponse.comment;
		labelLimit.text = GuildUtil.GetConditionText(_gameGuildResponse.condition);
		labelPolicy.text = GuildUtil.GetPolicyText(_gameGuildResponse.policy);
		labelApproval.text = GuildUtil.GetApproveText(_gameGuildResponse.approve);
		labelChatLimit.text = GuildUtil.GetChatLimitText(_gameGuildResponse.c_limit);
	}
}
