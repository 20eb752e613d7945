/*
 * Fills one friend-list row from an SSvFriendList and chooses which of its three data parts is
 * visible. Both SetInfo overloads store the friend, write the labels and textures through Draw,
 * wire the button, and end with ChangeType. ChangeType alone sets the relation icon and which part
 * shows, so it can be called again later to flip the part without redrawing. Taps go to OnClick,
 * which hands the row to the click action stored by SetInfo.
 */
using System;
using UnityEngine;

/// <summary>
/// One row of a friend list (friend, notification, guild member or guest). The ShowType picks the
/// relation icon and which of the parameter, skill and player data parts is shown; ChangeType
/// switches the part without drawing the row again. A tap calls the click action with the row.
/// </summary>
public class FriendContainerView : MonoBehaviour
{
	/// <summary>
	/// The suffix (_PARAM, _SKILL, _PLAYERDATA) picks the part. The FRIEND, GUILD and GUEST
	/// prefixes pick the icon. NOT shows the guest icon and FRIEND the friend icon, both with the
	/// parameter part. GENERAL_PARAM, NO_FRIENDS_NO_LOGIN_PARAM and the NOTIFICATION values show no
	/// icon.
	/// </summary>
	public enum ShowType
	{
		NOT,
		FRIEND,
		GENERAL_PARAM,
		NO_FRIENDS_NO_LOGIN_PARAM,
		FRIEND_PARAM,
		FRIEND_SKILL,
		FRIEND_PLAYERDATA,
		NOTIFICATION_PARAM,
		NOTIFICATION_SKILL,
		NOTIFICATION_PLAYERDATA,
		GUILD_PARAM,
		GUILD_SKILL,
		GUILD_PLAYERDATA,
		GUEST_PARAM,
		GUEST_SKILL,
		GUEST_PLAYERDATA
	}

	[SerializeField] UISprite friendType;               // 関係アイコン
	[SerializeField] UITexture unitTex;                 // リーダーユニット
	[SerializeField] UILabel lv;
	[SerializeField] UITexture supTex;                  // サポート
	[SerializeField] UILabel name;
	[SerializeField] UILabel rank;
	[SerializeField] UILabel time;                      // 最終ログイン
	[SerializeField] UILabel total;                     // 総合力
	[SerializeField] UILabel message;                   // コメント
	[SerializeField] GameObject newIcon;
	[SerializeField] GameObject rootParam;              // パラメータ表示
	[SerializeField] GameObject rootSkill;              // スキル表示
	[SerializeField] GameObject rootPlayerData;         // プレイヤーデータ表示
	[SerializeField] GameObject rootDetail;
	[SerializeField] GameObject rootFriendCoin;
	[SerializeField] UILabel friendCoin;
	[SerializeField] UILabel skillName;
	[SerializeField] UIEventListener btn;

	/// <summary>
	/// Null until SetInfo runs; while it is null, Draw leaves every label as it was.
	/// </summary>
	private SSvFriendList friend;

	private ShowType showType;

	private Action<FriendContainerView> clickAction;

	/// <summary>
	/// The friend drawn by SetInfo.
	/// </summary>
	public SSvFriendList Friend
	{
		get { return friend; }
	}

	public ShowType CurrentType
	{
		get { return showType; }
	}

	/// <summary>
	/// The drag component is added only if the row has none, so calling SetInfo again on a reused
	/// row never adds a second one.
	/// </summary>
	public void SetInfo(SSvFriendList friend, ShowType type, bool isNew, Action<FriendContainerView> clickAction = null, bool showDetail = true, bool addDragComp = true, bool showFriendCoin = true, bool isVs = false)
	{
		this.friend = friend;
		this.clickAction = clickAction;
		Draw();
		if (newIcon != null) newIcon.SetActive(isNew);
		if (rootDetail != null) rootDetail.SetActive(showDetail);
		if (rootFriendCoin != null) rootFriendCoin.SetActive(showFriendCoin);
		if (addDragComp && GetComponent<UIDragScrollView>() == null)
		{
			gameObject.AddComponent<UIDragScrollView>();
		}
		if (btn != null)
		{
			// Assigning the handler, rather than adding it, replaces any handler from an earlier
			// SetInfo, so one tap never fires twice.
			btn.onClick = OnClick;
		}
		ChangeType(type);
	}

	/// <summary>
	/// Draws the row for a user's information pop-up; without isTap the row does not react to taps.
	/// </summary>
	public void SetInfo(SSvFriendList friend, ShowType type, bool isShowClaim, bool isShowDelete, bool isTap, bool isDrawBarHp, bool isDrawBarMind, bool isShowAP)
	{
		this.friend = friend;
		// Cleared so that a click action from an earlier SetInfo on this row cannot run.
		this.clickAction = null;
		Draw();
		if (newIcon != null) newIcon.SetActive(false);
		if (btn != null)
		{
			// A null handler removes any earlier one, so the row ignores taps.
			btn.onClick = isTap ? (UIEventListener.VoidDelegate)OnClick : null;
		}
		ChangeType(type);
	}

	/// <summary>
	/// Shows the relation icon and the part of the row that the type names.
	/// </summary>
	public void ChangeType(ShowType type)
	{
		showType = type;
		bool param = false;
		bool skill = false;
		bool playerData = false;
		string sprite = null;
		// Each listed value turns on exactly one of the three parts. An int outside the enum turns
		// all three off and hides the icon.
		switch (type)
		{
		case ShowType.FRIEND:
			sprite = "btlform_friend_icon_friend"; param = true; break;
		case ShowType.NOT:
			sprite = "btlform_friend_icon_guest"; param = true; break;
		case ShowType.GENERAL_PARAM:
		case ShowType.NO_FRIENDS_NO_LOGIN_PARAM:
			param = true; break;
		case ShowType.FRIEND_PARAM:
			sprite = "btlform_friend_icon_friend"; param = true; break;
		case ShowType.FRIEND_SKILL:
			sprite = "btlform_friend_icon_friend"; skill = true; break;
		case ShowType.FRIEND_PLAYERDATA:
			sprite = "btlform_friend_icon_friend"; playerData = true; break;
		case ShowType.NOTIFICATION_PARAM:
			param = true; break;
		case ShowType.NOTIFICATION_SKILL:
			skill = true; break;
		case ShowType.NOTIFICATION_PLAYERDATA:
			playerData = true; break;
		case ShowType.GUILD_PARAM:
			sprite = "btlform_friend_icon_guild"; param = true; break;
		case ShowType.GUILD_SKILL:
			sprite = "btlform_friend_icon_guild"; skill = true; break;
		case ShowType.GUILD_PLAYERDATA:
			sprite = "btlform_friend_icon_guild"; playerData = true; break;
		case ShowType.GUEST_PARAM:
			sprite = "btlform_friend_icon_guest"; param = true; break;
		case ShowType.GUEST_SKILL:
			sprite = "btlform_friend_icon_guest"; skill = true; break;
		case ShowType.GUEST_PLAYERDATA:
			sprite = "btlform_friend_icon_guest"; playerData = true; break;
		}
		if (friendType != null)
		{
			// With no sprite the icon is hidden, rather than keeping the sprite of the previous
			// type.
			friendType.gameObject.SetActive(sprite != null);
			if (sprite != null) friendType.spriteName = sprite;
		}
		if (rootParam != null) rootParam.SetActive(param);
		if (rootSkill != null) rootSkill.SetActive(skill);
		if (rootPlayerData != null) rootPlayerData.SetActive(playerData);
	}

	private void Draw()
	{
		// Without a friend there is nothing to write, so the previous text stays.
		if (friend == null)
		{
			return;
		}
		if (name != null) name.text = friend.name;
		if (rank != null) rank.text = friend.rank.ToString();
		if (time != null) time.text = FriendContext.GetElapsedPlayTime(friend.lasttime);
		if (total != null) total.text = friend.l_total.ToString();
		if (message != null) message.text = friend.comment;
		// For example, an l_lv of 35 shows as "Lv.35".
		if (lv != null) lv.text = string.Format("Lv.{0}", friend.l_lv);
		if (friendCoin != null) friendCoin.text = friend.coin.ToString();
		if (unitTex != null) TextureLoader.SetID(unitTex, TextureUtil.Path.UNIT_ICON, friend.l_bid);
		if (supTex != null) TextureLoader.SetID(supTex, TextureUtil.Path.SUPPORT_ICON, friend.sup_bid);
		if (skillName != null)
		{
			// A skill id of 0 or less, or an id with no leader skill data, leaves the skill name
			// empty.
			SSvSkillLeaderBaseData skill = (friend.l_skill_id > 0) ? DataContext.GetSkillLeaderBaseData(friend.l_skill_id) : null;
			skillName.text = (skill != null) ? skill.leader_skill_name : string.Empty;
		}
	}

	private void OnClick(GameObject go)
	{
		if (clickAction != null)
		{
			// Passes the row itself, so the caller can read its Friend and CurrentType.
			clickAction(this);
		}
	}
}
