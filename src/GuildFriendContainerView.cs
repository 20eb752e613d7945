/*
 * Fills a friend or guild-member card from a GameFriendInfoResponse. The outer view stores the
 * response and passes it to the serialized FriendCommon, which does all the work. FriendCommon
 * picks the friend-type icon and sets the name, rank, last-login time, contribution total and
 * comment. It also loads the leader, favourite and support textures and sets the limit-break
 * sprite, level and guild block. SetInfo asks ChatManager whether the user is a guild member;
 * SetInfoGuildMember forces member styling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// フレンドコンテナ（仕様違いの為、FriendContainerView.csとは別扱いに変更）
/// </summary>
public class GuildFriendContainerView : MonoBehaviour
{
	#region class FriendCommon
	[Serializable]
	public class FriendCommon
	{
		private const int GetMedal = 5;

		/// <summary>
		/// Key is the limit-break level 0 to 4; key 5 is the medal sprite, which SetInfo uses
		/// whenever fcb is 1.
		/// </summary>
		public readonly Dictionary<int, string> limitSpriteNameDir = new Dictionary<int, string>()
		{
			{0, "card_detail_limit_break_e"},
			{1, "card_detail_limit_break_a"},
			{2, "card_detail_limit_break_b"},
			{3, "card_detail_limit_break_c"},
			{4, "card_detail_limit_break_d"},
			{5, "card_detail_limit_break_medal"},    //メダル進化
		};
		
		[SerializeField] GameObject specificIcon;           // レアリティを表示するスプライト
		[SerializeField] UITexture unitTex;                 // ユニットの絵を表示するスプライト
		[SerializeField] UISprite limit;                    // 限界突破の絵を表示するスプライト
		[SerializeField] UITexture pilotElementTex;         // パイロットエレメント
		[SerializeField] UILabel lv;                        // レベルを表示するテキスト
		[SerializeField] UILabel no_entry;

		[SerializeField] UITexture supTex;                  // サポートのスプライト
		
		[SerializeField] UISprite friend_type;              // フレンドタイプ
		[SerializeField] UILabel name;                      // ネームを表示するテキスト
		[SerializeField] UILabel rank;                      // ランクを表示するテキスト
		[SerializeField] UILabel time;                      // ログインした時間を表示するテキスト
		[SerializeField] UILabel total;                     // 貢献度を表示するテキスト
		
		[SerializeField] UITexture favoriteUnitTex;         // お気に入りユニットの絵を表示するスプライト
		
		[SerializeField] UILabel message;                   // リーダーコメントを表示するテキスト

		#region ギルド所属表示
		
		[SerializeField]
		GameObject guildInfo;
		[SerializeField]
		GameObject guildNone;

		/// <summary>
		/// ギルド職種
		/// </summary>
		[SerializeField]
		UILabel guildPosition;

		/// <summary>
		/// ギルド名
		/// </summary>
		[SerializeField]
		UILabel guildName;

		/// <summary>
		/// ギルドランク
		/// </summary>
		[SerializeField]
		UILabel guildGrade;
		[SerializeField]
		GuildGradeIcon guildGradeIcon;
		#endregion ギルド所属表示

		[SerializeField] UIEventListener unitTexEvent;        // ユニットアイコンのイベント
		
		// 設定
		public void SetInfo(GameFriendInfoResponse info, bool is_my_guild_member = false)
		{
			//ギルドメンバーだったら
			if( is_my_guild_member == true )
			{
				//自分だったら
				if( info.user_id == PlayerContext.userID )
				{
					// For members, the own-user icon takes precedence and the friend flag is not
					// consulted.
					friend_type.spriteName = "btlform_friend_icon_me";
				}
				else
				{
					friend_type.spriteName = "btlform_friend_icon_guild";
				}
			}
			else
			{
				// Outside the guild, only friend values 0 and 1 set a sprite; any other value
				// keeps the previous sprite, which stays visible when the card is refilled.
				if (info.friend == 0) {
					friend_type.spriteName = "btlform_friend_icon_guest";
				}
				else if (info.friend == 1) {
					friend_type.spriteName = "btlform_friend_icon_friend";
				}
			}
			name.text = info.name;
			rank.text = info.rank.ToString();
			time.text = FriendContext.GetElapsedPlayTime(info.lasttime);
			total.text = info.l_total.ToString();
			message.text = info.comment;

			TextureLoader.SetID(unitTex, TextureUtil.Path.UNIT_ICON, info.l_bid);
			// The three flags are omega skill set, x-omega skill set, and whether the personalize
			// id equals the leader's bid.
			IconBaseManager.SetEffect(unitTex.transform, info.l_bid, info.skl_omega != 0, info.skl_xomega != 0, info.pc_personalize_id == info.l_bid);

			// i_type selects the icon folder for the favourite; only a unit favourite (0) also
			// gets effects, and a type outside 0 to 4 leaves the old texture.
			switch (info.i_type)
			{
				case 0:
					TextureLoader.SetID(favoriteUnitTex, TextureUtil.Path.UNIT_ICON, info.i_bid, null, true);
					IconBaseManager.SetEffect(favoriteUnitTex.transform, info.i_bid, false, false, false);
					break;
				case 1: TextureLoader.SetID(favoriteUnitTex, TextureUtil.Path.CAPTAIN_ICON, info.i_bid, null, true); break;
				case 2: TextureLoader.SetID(favoriteUnitTex, TextureUtil.Path.SUPPORT_ICON, info.i_bid, null, true); break;
				case 3: TextureLoader.SetID(favoriteUnitTex, TextureUtil.Path.REINFORCE_ICON, info.i_bid, null, true); break;
				case 4: TextureLoader.SetID(favoriteUnitTex, TextureUtil.Path.PILOT_ELEMENT_ICON, info.i_bid, null, true); break;
			}

			TextureLoader.SetID(supTex, TextureUtil.Path.SUPPORT_ICON, info.sup_bid);
			// With no support (bid 0 or below) the localized no-support text is shown over the
			// support slot.
			if (info.sup_bid > 0) {
				no_entry.text	= string.Empty;
			}
			else {
				no_entry.text	= Localization.Get("HELPER_SELECT_ITEM_TXT_NO_SUPPORT");
			}

			// pilotElementTex is optional; when present, a non-positive chip id clears it so no
			// stale face remains.
			if( pilotElementTex != null ) {
				if ( 0 < info.p_chip_bid ) {
					TextureLoader.SetID( pilotElementTex, TextureUtil.Path.PILOT_ELEMENT_FACE, info.p_chip_bid );
				}
				else {
					pilotElementTex.mainTexture = null;
				}
			}

			SSvUnitBaseData unitBaseData = DataContext.GetUnitBaseData( info.l_bid );
			// If no base data is found for the leader, specificIcon keeps its previous active
			// state.
			if ( unitBaseData != null ) {
				specificIcon.SetActive( unitBaseData.IsSpecificAbility( StructDefExtentions.SpecificAbilityType.ALL ) );
			}

			string	limitBreakIcon	= string.Empty;
			// Example: fcb 1 picks key 5, the medal sprite; fcb 0 with lb 3 picks
			// card_detail_limit_break_c; an lb outside 0 to 5 leaves the sprite unchanged.
			if ( limitSpriteNameDir.TryGetValue( info.fcb == 1 ? 5 : info.lb, out limitBreakIcon ) )
				limit.spriteName = limitBreakIcon;

			// Visibility depends only on the leader unit, not on which sprite was chosen above.
			limit.gameObject.SetActive( StructDefExtentions.IsUnitLimitBreakOK(info.l_bid) );

			lv.text = string.Format("Lv.{0}", info.l_lv);

			// guild_id 0 means no guild; guildNone is shown and the guild labels keep their old
			// text.
			bool bGuild = (info.guild_id != 0);
			guildInfo.SetActive(bGuild);
			guildNone.SetActive(!bGuild);
			if(bGuild)
			{
				// 職種
				string[] GuildPositionNameKey = 
				{
					"CHAT_USER_INFO_GUILD_POSITION_GUEST",
					"CHAT_USER_INFO_GUILD_POSITION_CAPTAIN",
					"CHAT_USER_INFO_GUILD_POSITION_SUB",
					"CHAT_USER_INFO_GUILD_POSITION_MEMBER"
				};
				int authority = info.authority;
				// Authority indexes the key array; a value such as -1 or 4 falls back to index 0,
				// the guest key.
				if(authority < 0 || GuildPositionNameKey.Length<= authority)
				{
					authority = 0; // 取得できなかったら〜
				}
				guildPosition.text = Localization.Get(GuildPositionNameKey[authority]);

				// ギルド名
				guildName.text = info.guild_name;

				// ギルド階級
				guildGrade.text = info.guild_grade.ToString();

				// ギルドアイコン
				guildGradeIcon.Init(info.guild_grade);
			}
		}
	}
	#endregion class FriendCommon

	[SerializeField] FriendCommon commonInfo;

	/// <summary>
	/// Last response passed in, kept by both setters.
	/// </summary>
	GameFriendInfoResponse friend;

	/// <summary>
	/// オリジナルの情報を設定する
	/// </summary>
	/// <param name="friend"></param>
	public void SetInfo(GameFriendInfoResponse friend, bool is_new = false, System.Action<GuildFriendContainerView> clickAction = null, bool showDetail = true, bool addDragComp = true, bool showFriendCoin = true)
	{
		// Only friend is used from these parameters; membership is looked up in ChatManager by
		// user_id, so its instance must exist.
		this.friend = friend;
		// 共通設定を設定する
		commonInfo.SetInfo(friend, SingletonBase<ChatManager>.Instance.IsGuildMember(friend.user_id));
	}

	public void SetInfoGuildMember(GameFriendInfoResponse friend)
	{
		// Skips the ChatManager lookup and styles the card as a guild member.
		this.friend = friend;
		// 共通設定を設定する
		commonInfo.SetInfo(friend, true);
	}
}
