/*
 * Confirmation panel that shows, read-only, the guild settings chosen earlier. Awake fills the
 * fixed captions from localization and starts the panel hidden. Start builds the top menu bar from
 * the close and my-page callbacks, so those must be assigned before Start runs. Setup copies each
 * parameter into its value label, turning the numeric fields into text through GuildUtil.
 * WindowAllOut and WindowAllIn slide the panel and its center window together.
 */
using System;

using UnityEngine;

public class GuildCreateConfirmationView : ObjectGroupTransformerBaseView {

#pragma warning disable 0649
	[SerializeField] private Transform				topMenuParent					= null;
	[SerializeField] private Animation				centerViewAnime					= null;
	[SerializeField] private UILabel				labelQuestion					= null;
	[SerializeField] private UILabel				labelDecisionBtn				= null;

	[SerializeField] private UILabel				labelCommentTitle				= null;
	[SerializeField] private UILabel				labelComment					= null;
	[SerializeField] private UILabel				labelGuildNameTitle				= null;	// 部隊名
	[SerializeField] private UILabel				labelGuildName					= null;
	[SerializeField] private UILabel				labelFavoriteTitle				= null;	// 部隊アイコン
	[SerializeField] private UITexture				texFavorite						= null;
	[SerializeField] private UILabel				labelLimitTitle					= null;	// 必要戦力
	[SerializeField] private UILabel				labelLimit						= null;
	[SerializeField] private UILabel				labelPolicyTitle				= null;	// 所属ポリシー
	[SerializeField] private UILabel				labelPolicy						= null;
	[SerializeField] private UILabel				labelApprovalTitle				= null;	// 加入承認
	[SerializeField] private UILabel				labelApproval					= null;
	[SerializeField] private UILabel				labelChatLimitTitle				= null;	// 発言制限
	[SerializeField] private UILabel				labelChatLimit					= null;
	#pragma warning restore 0649

	/// <summary>
	/// These are read only in Start, and the menu bar keeps the delegate values it was given, so
	/// reassigning them later does not reach it.
	/// </summary>
	public System.Action							closeAction						= null;
	public System.Action							mypageAction					= null;
	public System.Action							decisionAction					= null;
	/// <summary>
	/// The click handler is assigned from outside, by the controller's Setup; this class never sets
	/// onClick itself.
	/// </summary>
	public UIEventListener							decisionActionBtn				= null;

	private GuildCreateMain.GuildCreateParam		createParam;

	void Awake() {
		labelQuestion.text				= Localization.Get("GUILD_CREATE_CONFIRMATION_QUESTION");
		labelDecisionBtn.text			= Localization.Get("GUILD_CREATE_CONFIRMATION_DECISION");
		labelCommentTitle.text			= Localization.Get("GUILD_CREATE_BTN_COMMENT");
		labelGuildNameTitle.text		= Localization.Get("GUILD_CREATE_BTN_NAME_ENTORY");
		labelFavoriteTitle.text			= Localization.Get("GUILD_CREATE_BTN_FAVORITE");
		labelLimitTitle.text			= Localization.Get("GUILD_CREATE_BTN_LIMIT");
		labelPolicyTitle.text			= Localization.Get("GUILD_CREATE_BTN_POLICY");
		labelApprovalTitle.text			= Localization.Get("GUILD_CREATE_BTN_APPROVAL");
		labelChatLimitTitle.text		= Localization.Get("GUILD_CREATE_BTN_CHAT_LIMIT");

		// The panel starts hidden, so it only appears once a caller slides it in.
		WindowAllOut();
	}

	void Start() {
		MenuBarManager.CreateMenuBar(
			topMenuParent,
			null,
			Localization.Get("GUILD_CREATE_TOP_BAR_TITLE"),
			null,
			closeAction,
			mypageAction,
			0);
		MenuBarManager.ShowHelpBtn(56);
	}

	void OnDestroy() {
	}

	public void Setup(GuildCreateMain.GuildCreateParam _createParam) {
		createParam = _createParam;
		SetupCreateParam(_createParam);
	}

	public void WindowAllOut() {
		WindowOut();
		centerViewAnime.Play("guild_intro_window_slide_out");
	}

	public void WindowAllIn() {
		MoveWindowIn(true, null);
		centerViewAnime.Play("guild_intro_window_slide_in");
	}

	private void ChangeFavoriteLacal(int _title) {
		// Example: title 7 loads basename "007", while a title of 0 or below loads "all".
		TextureLoader.SetBasename(texFavorite, TextureUtil.Path.COLLECTION_LOGO, _title > 0 ? _title.ToString("D3") : "all", null, false);
	}

	/// <summary>
	/// Fills only the value labels, since the captions were set in Awake. Turning condition,
	/// policy, approve and chat_limit into text is left to GuildUtil.
	/// </summary>
	private void SetupCreateParam(GuildCreateMain.GuildCreateParam _createParam) {
		// 部隊紹介コメント
		labelComment.text	 = _createParam.comment;
		// 部隊名
		labelGuildName.text	 = _createParam.name;
		// アイコン
		ChangeFavoriteLacal(_createParam.title);
		// 戦力スコア
		labelLimit.text = GuildUtil.GetConditionText(_createParam.condition);
		// 所属ポリシー
		labelPolicy.text = GuildUtil.GetPolicyText(_createParam.policy);
		// 加入承認
		labelApproval.text = GuildUtil.GetApproveText(_createParam.approve);
		// 発言制限	
		labelChatLimit.text = GuildUtil.GetChatLimitText(_createParam.chat_limit);
	}

}
