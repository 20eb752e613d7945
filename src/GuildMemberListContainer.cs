/*
 * Fills one row of the guild member list from either a join request or a member profile. Each
 * Setup overload stores a row index, then its SetInfo stores the data and shows the matching
 * list-type root. It fills the main icon, support icon, favourite icon and labels, and wires the
 * row's buttons to the caller's callbacks. Both label sets, for the Default and the Sub1 layout,
 * are filled every time, so ChangeDispType can later switch layouts without new data. Callbacks
 * receive the row itself, and a handler reads DispListType and the data property that was set.
 */
using UnityEngine;


// ギルドメンバー一覧のメンバーリスト.
public class GuildMemberListContainer : UnityEngine.MonoBehaviour
{
#region enum
	/// <summary>
	/// Chooses which info layout root is visible; Max matches neither root, so passing it hides
	/// both.
	/// </summary>
	public enum InfoType
	{
		Default,
		Sub1,
		Max,
	}

	/// <summary>
	/// Chooses which list root is visible; Max hides both.
	/// </summary>
	public enum ListType
	{
		MemberList,
		RequestList,
		Max,
	}
#endregion

	/// <summary>
	/// These onClick handlers are replaced on each SetInfo call. The admission and refusal buttons
	/// are assigned only by the join-request overload.
	/// </summary>
	public UIEventListener guildDetailActionBtn;
	public UIEventListener guildAdmissionActionBtn;
	public UIEventListener guildRefusalActionBtn;
	[SerializeField]
	private Emblem.Controller emblemCtrl = null;
	[SerializeField]
	private IconBaseV2 iconBase = null;
	[SerializeField]
	private BoxCollider frameCollider = null;	// 枠のアイコンのコライダー
	[SerializeField]
	private IconBaseSupport iconBaseSupport = null;	// サポートアイコン
	[SerializeField]
	private UITexture texFavorite = null;	// メンバーのお気に入りのアイコン
	// IconInfoType
	[SerializeField]
	private UILabel labelAuthority = null;	// 権限表示
	[SerializeField]
	private UILabel labelComment = null;	// コメント表示
	// InfoType : Default
	[SerializeField]
	private UILabel labelName1 = null;	// 名前表示
	[SerializeField]
	private UILabel labelRank1 = null;	// ランク表示
	[SerializeField]
	private UILabel labelLastPlayTimeTitle1 = null;	// 時間タイトル
	[SerializeField]
	private UILabel labelLastPlayTime1 = null;	// 経過時間表示
	// InfoType : Sub1
	[SerializeField]
	private UILabel labelLV2 = null;	// レベル表示
	[SerializeField]
	private UILabel labelName2 = null;	// 名前表示
	[SerializeField]
	private UILabel labelRank2 = null;	// ランク表示
	[SerializeField]
	private UILabel labelLastPlayTimeTitle2 = null;	// 時間タイトル
	[SerializeField]
	private UILabel labelLastPlayTime2 = null;	// 経過時間表示
	[SerializeField]
	private UILabel labelTotalPawerTitle = null;	// 総戦力タイトル
	[SerializeField]
	private UILabel labelTotalPawer = null;	// 総戦力表示
	[SerializeField]
	private UILabel labelGuildAdmissionBtn = null;	// 入会ボタン用
	[SerializeField]
	private UILabel labelGuildRefusalBtn = null;	// 拒否ボタン用

	/// <summary>
	/// The first pair is toggled by ChangeDispType, and the second pair by ChangeListType.
	/// </summary>
	[SerializeField]
	private Transform guildInfoType1Root = null;
	[SerializeField]
	private Transform guildInfoType2Root = null;
	[SerializeField]
	private Transform guildListType1Root = null;
	[SerializeField]
	private Transform guildListType2Root = null;

	// 表示型
	private InfoType dispInfoType = InfoType.Default;
	// リストの型
	private ListType dispListType = ListType.MemberList;
	public ListType DispListType{ get { return dispListType; } }
	// index
	private int index = 0;
	// プロフィール情報
	private SSvGuildMemberProfileList guildMemberProfileList = null;
	/// <summary>
	/// Set only by the member-profile overload; a row set up only from a join request leaves it
	/// null.
	/// </summary>
	public SSvGuildMemberProfileList GuildMemberProfileList{ get { return guildMemberProfileList; } }
	// 入会リクエスト情報
	private SSvGuildJoinRequstList guildJoinRequstList = null;
	/// <summary>
	/// Set only by the join-request overload; a row set up only from a member profile leaves it
	/// null.
	/// </summary>
	public SSvGuildJoinRequstList GuildJoinRequstList{ get { return guildJoinRequstList; } }

	/// <summary>
	/// Fixed localized texts are set once when the row wakes; everything that depends on the row's
	/// data is written in SetInfo.
	/// </summary>
	private void Awake()
	{
		this.labelGuildAdmissionBtn.text = Localization.Get("GUILD_MEMBER_BTN_ADMISSION");
		this.labelGuildRefusalBtn.text = Localization.Get("GUILD_MEMBER_BTN_REFUSAL");
		this.labelLastPlayTimeTitle1.text = Localization.Get("GUILD_MEMBER_LAST_PLAY_TITLE");
		this.labelLastPlayTimeTitle2.text = Localization.Get("GUILD_MEMBER_LAST_PLAY_TITLE");
		this.labelTotalPawerTitle.text = Localization.Get("GUILD_MEMBER_TOTAL_PAWER_TITLE");
	}

	/// <summary>
	/// Join-request overload. All three callbacks are optional, and a null one makes its button do
	/// nothing when pressed.
	/// </summary>
	public void Setup( int _index, InfoType _infoType, SSvGuildJoinRequstList _guildJoinRequstList, System.Action<GuildMemberListContainer> _detailAction = null, System.Action<GuildMemberListContainer> _admissionAction = null, System.Action<GuildMemberListContainer> _refusalAction = null )
	{
		this.index = _index;

		SetInfo( _infoType, _guildJoinRequstList, _detailAction, _admissionAction, _refusalAction );
	}

	/// <summary>
	/// Member-profile overload; only a detail callback can be supplied.
	/// </summary>
	public void Setup( int _index, InfoType _infoType, SSvGuildMemberProfileList _guildMemberProfileList, System.Action<GuildMemberListContainer> _detailAction = null )
	{
		this.index = _index;

		SetInfo( _infoType, _guildMemberProfileList, _detailAction );
	}

	// 情報のタイプを変更する
	public void ChangeDispType( InfoType _infoType )
	{
		// Only the flag and visibility change here; the labels under both roots were already
		// filled by SetInfo.
		this.dispInfoType = _infoType;

		// タイプに合わせて表示そののオブジェを可視化
		this.guildInfoType1Root.gameObject.SetActive( _infoType == InfoType.Default );
		this.guildInfoType2Root.gameObject.SetActive( _infoType == InfoType.Sub1 );
	}

	public void ChangeListType( ListType _listType )
	{
		this.dispListType = _listType;

		//　リストのタイプを変更
		this.guildListType1Root.gameObject.SetActive( _listType == ListType.MemberList );
		this.guildListType2Root.gameObject.SetActive( _listType == ListType.RequestList );
	}
	
	// 設定する ギルド入会リクエスト
	private void SetInfo( InfoType _infoType, SSvGuildJoinRequstList _guildJoinRequstList, System.Action<GuildMemberListContainer> _detailAction = null, System.Action<GuildMemberListContainer> _admissionAction = null, System.Action<GuildMemberListContainer> _refusalAction = null )
	{
		// Request rows also disable the frame icon's collider below; the member overload does not
		// change that collider.
		this.guildJoinRequstList = _guildJoinRequstList;

		// タイプの設定
		ChangeDispType( _infoType );
		
		// リストの種類
		ChangeListType( ListType.RequestList );
		
		// 枠のアイコンのコライダー
		this.frameCollider.enabled = false;
		
		// アイコンベース生成
		this.iconBase.gameObject.SetActive(false);
		{
			// The icon is hidden first and shown only for a positive m_bid, so a row set up again
			// with m_bid 0 shows no icon from before.
			if( _guildJoinRequstList.m_bid > 0 )
			{

				this.iconBase.gameObject.SetActive(true);
				this.iconBase.Init(
					_guildJoinRequstList.m_bid,
					_guildJoinRequstList.user_id,
					_guildJoinRequstList.m_uid,
					(byte)_guildJoinRequstList.m_lb,
					_guildJoinRequstList.fcb,
					false,
					_guildJoinRequstList.p_chip_bid
				);
				
				// イベントリスナーを削除
				var collider = this.iconBase.m_objIconBtn.transform.GetComponent<BoxCollider>();
				// The icon's own collider is disabled so that taps on the icon do nothing. The
				// null check covers an icon button without a BoxCollider.
				if( collider != null ){ collider.enabled = false; }
			}
		}
		
		// サポートを生成
		this.iconBaseSupport.gameObject.SetActive(false);
		{
			// The support icon follows the same hide-then-show rule, keyed on sup_bid. For
			// example, with m_bid 0 and sup_bid 12, only the support icon appears.
			if( _guildJoinRequstList.sup_bid > 0 )
			{
				this.iconBaseSupport.gameObject.SetActive(true);
				this.iconBaseSupport.Init(
					_guildJoinRequstList.sup_bid,
					_guildJoinRequstList.sup_uid,
					_guildJoinRequstList.user_id
				);
				
				// イベントリスナーを削除
				var collider = this.iconBaseSupport.m_objIconBtn.transform.GetComponent<BoxCollider>();
				if( collider != null ){ collider.enabled = false; }
			}
		}
		
		// メンバーのお気に入りのアイコン
		GuildUtil.TexLoardMasterFavoriteIcon(ref this.texFavorite, _guildJoinRequstList.i_type, _guildJoinRequstList.i_bid);
		
		// 権限表示
		this.labelAuthority.text = Localization.Get("GUILD_MEMBER_AUTHORITY_REQUEST");
		
		// コメント表示
		this.labelComment.text = _guildJoinRequstList.comment;
		
		// 名前表示
		this.labelName1.text = _guildJoinRequstList.name;
		
		// メンバーの名前表示
		this.labelName2.text = _guildJoinRequstList.name;
		
		// ランク表示
		this.labelRank1.text = _guildJoinRequstList.rank.ToString();
		
		// メンバーのランク表示
		this.labelRank2.text = _guildJoinRequstList.rank.ToString();
		
		// 経過時間の取得
		var elapsedText = GuildUtil.GetElapsedPlayTime( _guildJoinRequstList.lasttime );
		
		// 経過時間
		this.labelLastPlayTime1.text = elapsedText;
		
		// メンバーの経過時間
		this.labelLastPlayTime2.text = elapsedText;

		// メンバーのレベル表示
		this.labelLV2.text = GuildUtil.GetUserLevelText( _guildJoinRequstList.m_lv );

		// 総戦力
		this.labelTotalPawer.text = _guildJoinRequstList.m_total.ToString();

		// 入会ボタン設定
		this.guildAdmissionActionBtn.onClick = (GameObject self) => {
			// Each lambda captures its callback and passes this row, so one handler can serve
			// every row and read its GuildJoinRequstList.
			if( _admissionAction != null ){ _admissionAction(this); }
		};

		// 拒否ボタン設定
		this.guildRefusalActionBtn.onClick = (GameObject self) => {
			if( _refusalAction != null ){ _refusalAction(this); }
		};

		// 詳細ボタン設定
		this.guildDetailActionBtn.onClick = (GameObject self) => {
			if( _detailAction != null ){ _detailAction(this); }
		};
	}

	// 設定する メンバーのプロフィール
	private void SetInfo( InfoType _infoType, SSvGuildMemberProfileList _guildMemberProfileList, System.Action<GuildMemberListContainer> _detailAction = null )
	{
		this.guildMemberProfileList = _guildMemberProfileList;

		// タイプの設定
		ChangeDispType( _infoType );

		// リストの種類
		ChangeListType( ListType.MemberList );
		
		// エンブレム表示
		if( _guildMemberProfileList.emblem != null && _guildMemberProfileList.emblem.Length > 0 )
		{
			// Only the first emblem entry is used. With a null or empty array the emblem
			// controller is not called, so it keeps any earlier setup.
			this.emblemCtrl.Setup( _guildMemberProfileList.emblem[0].img, _guildMemberProfileList.emblem[0].e_name );
		}

		// アイコンベース生成
		this.iconBase.gameObject.SetActive(false);
		// The same hide-then-show handling as in the request overload, keyed on m_bid.
		if( _guildMemberProfileList.m_bid > 0 )
		{
			this.iconBase.gameObject.SetActive(true);
			this.iconBase.Init(
				_guildMemberProfileList.m_bid,
				_guildMemberProfileList.user_id,
				_guildMemberProfileList.m_uid,
				(byte)_guildMemberProfileList.m_lb,
				_guildMemberProfileList.fcb,
				false,
				_guildMemberProfileList.p_chip_bid
			);

			// イベントリスナーを削除
			var collider = this.iconBase.m_objIconBtn.transform.GetComponent<BoxCollider>();
			if( collider != null ){ collider.enabled = false; }
		}

		// サポートを生成
		this.iconBaseSupport.gameObject.SetActive(false);
		// The support icon is shown only for a positive sup_bid, and its collider is disabled as
		// above.
		if( _guildMemberProfileList.sup_bid > 0 )
		{
			this.iconBaseSupport.gameObject.SetActive(true);
			this.iconBaseSupport.Init(
				_guildMemberProfileList.sup_bid,
				_guildMemberProfileList.sup_uid,
				_guildMemberProfileList.user_id
			);
			
			// イベントリスナーを削除
			var collider = this.iconBaseSupport.m_objIconBtn.transform.GetComponent<BoxCollider>();
			if( collider != null ){ collider.enabled = false; }
		}

		// メンバーのお気に入りのアイコン
		GuildUtil.TexLoardMasterFavoriteIcon(ref this.texFavorite, _guildMemberProfileList.i_type, _guildMemberProfileList.i_bid);

		// 権限表示
		this.labelAuthority.text = GuildUtil.GetAuthorityText( _guildMemberProfileList.authority );
		
		// コメント表示
		this.labelComment.text = _guildMemberProfileList.comment;
		
		// 名前表示
		this.labelName1.text = _guildMemberProfileList.name;
		
		// メンバーの名前表示
		this.labelName2.text = _guildMemberProfileList.name;
		
		// ランク表示
		this.labelRank1.text = _guildMemberProfileList.rank.ToString();
		
		// メンバーのランク表示
		this.labelRank2.text = _guildMemberProfileList.rank.ToString();
		
		// 経過時間の取得
		var elapsedText = GuildUtil.GetElapsedPlayTime( _guildMemberProfileList.lasttime );
		
		// 経過時間
		this.labelLastPlayTime1.text = elapsedText;
		
		// メンバーの経過時間
		this.labelLastPlayTime2.text = elapsedText;

		// メンバーのレベル表示
		this.labelLV2.text = GuildUtil.GetUserLevelText( _guildMemberProfileList.m_lv );

		// 総戦力
		this.labelTotalPawer.text = _guildMemberProfileList.m_total.ToString();

		// 詳細ボタン設定
		this.guildDetailActionBtn.onClick = (GameObject self) => {
			// For member rows only the detail button is wired; the handler receives this row and
			// reads GuildMemberProfileList from it.
			if( _detailAction != null ){ _detailAction(this); }
		};
	}
}
