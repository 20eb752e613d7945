/*
 * Shows the guild-creation form and keeps the creation parameters it edits. Awake fills the fixed
 * label texts and slides the window out, and Start builds the top menu bar with the close and
 * my-page actions. Setup stores the caller's parameter object and copies its fields into the
 * widgets. After that, each Change method writes a picked value into that same object and
 * refreshes its label, and MakeCreateParam pulls the comment and name from their labels into it.
 * The read-only properties expose the current values and fall back to 0 before Setup.
 */
using System;
using UnityEngine;

public class GuildCreateView : ObjectGroupTransformerBaseView {
    public System.Action closeAction;
    public System.Action mypageAction;
    public System.Action commentAction;
    public System.Action nameEntoryAction;
    public System.Action favoriteAction;
    public System.Action limitAction;
    public System.Action policyAction;
    public System.Action approvalAction;
    public System.Action chatLimitAction;
    public System.Action decisionAction;
    
    /// <summary>
    /// Click handlers are assigned from outside. GuildCreateController sets every listener here
    /// except commentActionBtn and nameEntoryActionBtn.
    /// </summary>
    public UIEventListener commentActionBtn;
    public UIEventListener nameEntoryActionBtn;
    public UIEventListener favoriteActionBtn;
    public UIEventListener limitActionBtn;
    public UIEventListener policyActionBtn;
    public UIEventListener approvalActionBtn;
    public UIEventListener chatLimitActionBtn;
    public UIEventListener decisionActionBtn;

    [SerializeField]
    private Transform topMenuParent;
    [SerializeField]
    private Animation centerViewAnime;
    [SerializeField]
    private UILabel labelInfomation;
    [SerializeField]
    private UILabel labelNameEntryCaution;
    [SerializeField]
    private UILabel labelNameEntryCaution2;
    [SerializeField]
    private UILabel labelCommentBtn;
    [SerializeField]
    private UILabel labelCommentCaution;
    [SerializeField]
    private UILabel labelGuildNameBtn;
    [SerializeField]
    private UILabel labelFavoriteBtn;
    [SerializeField]
    private UILabel labelLimitBtn;
    [SerializeField]
    private UILabel labelPolicyBtn;
    [SerializeField]
    private UILabel labelApprovalBtn;
    [SerializeField]
    private UILabel labelChatLimitBtn;
    [SerializeField]
    private UILabel labelDecisionBtn;

    [SerializeField]
    private UILabel labelComment;
    [SerializeField]
    private UIInput inputComment;
    [SerializeField]
    private UILabel labelGuildName;
    [SerializeField]
    private UITexture texFavorite;
    [SerializeField]
    private UILabel labelFavoriteInfo;
    [SerializeField]
    private UISprite spriteFavoriteBG;
    [SerializeField]
    private UILabel labelLimit;
    [SerializeField]
    private UILabel labelPolicy;
    [SerializeField]
    private UILabel labelApproval;
    [SerializeField]
    private UILabel labelChatLimit;

    private GuildCreateMain.GuildCreateParam createParam;

    /// <summary>
    /// Each getter returns 0 while createParam is null, and that is the value the controller's
    /// pickers compare against when choosing their starting row.
    /// </summary>
    public int FavoriteId { get { return createParam != null ? createParam.title : 0; } }
    public int Condition { get { return createParam != null ? createParam.condition : 0; } }
    public int Policy { get { return createParam != null ? createParam.policy : 0; } }
    public int Approve { get { return createParam != null ? createParam.approve : 0; } }
    public int ChatLimit { get { return createParam != null ? createParam.chat_limit : 0; } }
    /// <summary>
    /// Returns the stored object itself, so edits made through the Change methods are what
    /// GuildCreateController passes to the confirmation scene.
    /// </summary>
    public GuildCreateMain.GuildCreateParam CreateParam { get { return createParam; } }

    private void Awake()
    {
        labelInfomation.text = Localization.Get("GUILD_CREATE_INFO_TITLE");
        labelNameEntryCaution.text = Localization.Get("GUILD_CREATE_INFO_NAME_CAUTION");
        labelNameEntryCaution2.text = Localization.Get("GUILD_CREATE_INFO_NAME_CAUTION2");
        labelCommentCaution.text = Localization.Get("GUILD_CREATE_INFO_COMMENT_CAUTION");

        labelCommentBtn.text = Localization.Get("GUILD_CREATE_BTN_COMMENT");
        labelGuildNameBtn.text = Localization.Get("GUILD_CREATE_BTN_NAME_ENTORY");
        labelFavoriteBtn.text = Localization.Get("GUILD_CREATE_BTN_FAVORITE");
        labelLimitBtn.text = Localization.Get("GUILD_CREATE_BTN_LIMIT");
        labelPolicyBtn.text = Localization.Get("GUILD_CREATE_BTN_POLICY");
        labelApprovalBtn.text = Localization.Get("GUILD_CREATE_BTN_APPROVAL");
        labelChatLimitBtn.text = Localization.Get("GUILD_CREATE_BTN_CHAT_LIMIT");
        labelDecisionBtn.text = Localization.Get("GUILD_CREATE_BTN_DECISION");

        // Called in Awake so the window starts slid out, and WindowAllIn later plays the matching
        // slide-in.
        WindowAllOut();
    }

    void Start()
    {
        // closeAction and mypageAction are passed as values here, so they must be assigned before
        // Start runs. A later assignment does not reach the menu bar.
        MenuBarManager.CreateMenuBar(topMenuParent, null, Localization.Get("GUILD_CREATE_TOP_BAR_TITLE"), null, closeAction, mypageAction);
        MenuBarManager.ShowHelpBtn(Heaven.ToolLog.ActionKind.GuildCreateLogHelp);
    }

    private void OnDestroy()
    {
    }

    public void Setup(GuildCreateMain.GuildCreateParam _createParam)
    {
        // The reference is kept rather than copied, so the Change methods and MakeCreateParam edit
        // the caller's object.
        createParam = _createParam;

        SetupCreateParam(_createParam);
    }

    public void MakeCreateParam()
    {
        // createParam is passed by ref, so GetCommentText can replace the stored comment using the
        // label and the 140 limit, and the input is then reset to that result. Setup must have run
        // first, since createParam is used without a null check.
        GuildUtil.GetCommentText(labelComment, ref createParam.comment, 140);
        inputComment.value = createParam.comment;
        inputComment.defaultText = createParam.comment;
        // The name is read the same way, with 15 as the limit.
        GuildUtil.GetCommentText(labelGuildName, ref createParam.name, 15);
    }

    #region Window

    public void WindowAllOut()
    {
        WindowOut();
        centerViewAnime.Play("guild_intro_window_slide_out");
    }

    public void WindowAllIn()
    {
        MoveWindowIn();
        centerViewAnime.Play("guild_intro_window_slide_in");
    }
    #endregion

    public void ChangeFavorite(int _title)
    {
        createParam.title = _title;
        // Stores the title and then redraws. SetupCreateParam calls ChangeFavoriteLacal alone,
        // because the object already holds the title at that point.
        ChangeFavoriteLacal(_title);
    }

    public void ChangeFavoriteLacal(int _title)
    {
        // A positive title picks a logo named by the id padded to three digits, so 7 becomes
        // "007". Zero or a negative id picks "all".
        TextureLoader.SetBasename(texFavorite, TextureUtil.Path.COLLECTION_LOGO, _title > 0 ? _title.ToString("D3") : "all");
        if (_title > 0) {
            // With a title chosen, the info text becomes a single space and the background sprite
            // shows. Otherwise the info message shows and the sprite is hidden.
            labelFavoriteInfo.text = " ";
            spriteFavoriteBG.enabled = true;
        } else {
            labelFavoriteInfo.text = Localization.Get("GUILD_CREATE_FAVORITE_INFOMATION");
            spriteFavoriteBG.enabled = false;
        }
    }

    public void ChangeCondition(int _condition)
    {
        createParam.condition = _condition;
        labelLimit.text = GuildUtil.GetConditionText(_condition);
    }

    public void ChangePolicy(int _policy)
    {
        createParam.policy = _policy;
        labelPolicy.text = GuildUtil.GetPolicyText(_policy);
    }

    public void ChangeApprove(int _approve)
    {
        createParam.approve = _approve;
        labelApproval.text = GuildUtil.GetApproveText(_approve);
    }

    public void ChangeChatLimit(int _chat_limit)
    {
        createParam.chat_limit = _chat_limit;
        labelChatLimit.text = GuildUtil.GetChatLimitText(_chat_limit);
    }

    private void SetupCreateParam(GuildCreateMain.GuildCreateParam _createParam) {
        // Fills every widget from the parameter object, using the same GuildUtil text helpers as
        // the Change methods so initial and later labels read alike.
        labelComment.text = _createParam.comment;
        inputComment.value = _createParam.comment;
        inputComment.defaultText = _createParam.comment;
        // Same 140 that MakeCreateParam passes for the comment.
        inputComment.characterLimit = 140;
        labelGuildName.text = _createParam.name;
        ChangeFavoriteLacal(_createParam.title);
        labelLimit.text = GuildUtil.GetConditionText(_createParam.condition);
        labelPolicy.text = GuildUtil.GetPolicyText(_createParam.policy);
        labelApproval.text = GuildUtil.GetApproveText(_createParam.approve);
        labelChatLimit.text = GuildUtil.GetChatLimitText(_createParam.chat_limit);
    }
}
