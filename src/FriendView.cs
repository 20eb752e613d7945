using System;
using UnityEngine;

/// <summary>
/// View of the friend screen: its tabs and the kinds of information its rows show.
/// </summary>
public class FriendView : MonoBehaviour
{
	public enum TabType
	{
		Friend,
		Notification,
		Profile,
		MainUnit,
		GuildFollowList
	}

	/// <summary>
	/// What a friend row shows: parameters, skills or player data.
	/// </summary>
	public enum ShowInfoType
	{
		Param,
		Skill,
		PlayerData
	}

	/// <summary>
	/// What a guild row shows: parameters or details.
	/// </summary>
	public enum ShowGuildInfoType
	{
		Param,
		Detail
	}
	// tabs
	public UIToggle tglFriend;
	public UIToggle tglNotification;
	public UIToggle tglProfile;
	public UIToggle tglMainUnit;
	public UIToggle tglGuildFollowList;

	public Action tabFriend;
	public Action tabNotification;
	public Action tabProfile;
	public Action tabMainUnit;
	public Action tabGuildFollowList;

	// buttons
	public UIEventListener notifiAll_AgreeBtn;
	public UIEventListener notifiAll_DisallAgreeBtn;
	public UIEventListener copyBtn;
	public UIEventListener sortBtn;
	public UIEventListener changeInfoBtn;
	public UIEventListener searchBtn;
	public UIEventListener guildSearchBtn;
	public UIEventListener followSortBtn;
	public UIEventListener twitterBtn;
	public UIEventListener mainUnitBtn;
	public UIEventListener subUnitBtn;
	public UIEventListener profileUnitBtn;
	public UIEventListener EmblemListener;

	/// <summary>
	/// What the main unit, sub unit and profile card buttons do on the current tab (null: nothing).
	/// </summary>
	public Action btnChangeMainUnit;
	public Action btnChangeSubUnit;
	public Action btnChangeProfileUnit;

	// lists
	public NGUIScrollPanel Panel;
	public NGUIScrollPanel FollowListPanel;

	// labels
	public UILabel MyCode;
	public UILabel labelSortType;
	public UILabel labelFollowSortType;
	public UILabel labelFriendNum;
	public UILabel labelFriendMax;
	public UILabel labelFollowNum;
	public UILabel labelFollowMax;
	public UILabel labelFriendNotificationNum;
	public UILabel labelProfileNotificationNum;
	public UILabel labelProfileMessage;
	public UIInput inputProfileMessage;

	// profile
	public IconBaseManager mainUnitIcon;
	public IconBaseManager subUnitIcon;
	public UITexture profileCardTexture;
	public Emblem.Controller EmbremController;

	public ObjectTransformer windowTrans;

	private TabType currentType = TabType.Friend;
	private ShowInfoType infoType = ShowInfoType.Param;
	private ShowGuildInfoType guildInfoType = ShowGuildInfoType.Param;

	public long MainUnitUid { get; private set; }
	public long SubUnitUid { get; private set; }
	public int ProfileCardBaseId { get; private set; }

	private void Awake()
	{
		mainUnitBtn.onClick = (go) => { if (btnChangeMainUnit != null) btnChangeMainUnit(); };
		subUnitBtn.onClick = (go) => { if (btnChangeSubUnit != null) btnChangeSubUnit(); };
		profileUnitBtn.onClick = (go) => { if (btnChangeProfileUnit != null) btnChangeProfileUnit(); };
	}

	/// <summary>
	/// Setting the tab runs its callback and turns its toggle on, as on the PvP menu.
	/// </summary>
	public TabType CurrentType
	{
		get { return currentType; }
		set
		{
			currentType = value;
			switch (currentType)
			{
			case TabType.Friend:
				if (tabFriend != null) tabFriend();
				tglFriend.value = true;
				break;
			case TabType.Notification:
				if (tabNotification != null) tabNotification();
				tglNotification.value = true;
				break;
			case TabType.Profile:
				if (tabProfile != null) tabProfile();
				tglProfile.value = true;
				break;
			case TabType.MainUnit:
				if (tabMainUnit != null) tabMainUnit();
				tglMainUnit.value = true;
				break;
			case TabType.GuildFollowList:
				if (tabGuildFollowList != null) tabGuildFollowList();
				tglGuildFollowList.value = true;
				break;
			}
		}
	}

	/// <summary>
	/// Call once only: each call adds another handler to the tab toggles.
	/// </summary>
	public void AddTabEvent()
	{
		AddTabEvent(tglFriend, TabType.Friend);
		AddTabEvent(tglNotification, TabType.Notification);
		AddTabEvent(tglProfile, TabType.Profile);
		AddTabEvent(tglMainUnit, TabType.MainUnit);
		AddTabEvent(tglGuildFollowList, TabType.GuildFollowList);
	}

	private void AddTabEvent(UIToggle toggle, TabType type)
	{
		EventDelegate.Add(toggle.onChange, () => {
			if (toggle.value && CurrentType != type)
			{
				SeManager.PlaySE(SECommonDef.SELECT);
				CurrentType = type;
			}
		});
	}

	public ShowInfoType InfoType
	{
		get { return infoType; }
		set { infoType = value; }
	}

	public ShowGuildInfoType GuildInfoType
	{
		get { return guildInfoType; }
		set { guildInfoType = value; }
	}

	/// <summary>
	/// Param, Skill, PlayerData, then Param again.
	/// </summary>
	public void ChangeShowInfoType()
	{
		infoType = infoType == ShowInfoType.PlayerData ? ShowInfoType.Param : infoType + 1;
	}

	public void ChangeShowGuildInfoType()
	{
		guildInfoType = guildInfoType == ShowGuildInfoType.Param ? ShowGuildInfoType.Detail : ShowGuildInfoType.Param;
	}

	public string SortTypeLabel { set { labelSortType.text = value; } }
	public string FollowSortTypeLabel { set { labelFollowSortType.text = value; } }
	public string FriendNum { set { labelFriendNum.text = value; } }
	public string FriendMax { set { labelFriendMax.text = value; } }
	public string FollowNum { set { labelFollowNum.text = value; } }
	public string FollowMax { set { labelFollowMax.text = value; } }

	/// <summary>
	/// Badge counts; 0 hides the badge.
	/// </summary>
	public int FriendNotificationNum
	{
		set
		{
			labelFriendNotificationNum.text = value.ToString();
			labelFriendNotificationNum.gameObject.SetActive(value > 0);
		}
	}

	public int ProfileNotificationNum
	{
		set
		{
			labelProfileNotificationNum.text = value.ToString();
			labelProfileNotificationNum.gameObject.SetActive(value > 0);
		}
	}

	/// <summary>
	/// The profile comment as typed in the input field.
	/// </summary>
	public string ProfileMessage
	{
		get { return inputProfileMessage.value; }
		set { inputProfileMessage.value = value; }
	}

	/// <summary>
	/// Shows the owned card uid as the main (or sub) unit; 0 or a card not owned shows none.
	/// </summary>
	public void SetMainUnit(long uid)
	{
		MainUnitUid = uid;
		SetUnitIcon(mainUnitIcon, uid);
	}

	public void SetSubUnit(long uid)
	{
		SubUnitUid = uid;
		SetUnitIcon(subUnitIcon, uid);
	}

	private void SetUnitIcon(IconBaseManager icon, long uid)
	{
		SSvCard card = uid > 0 && UserInfo.Inst.CardList != null ? UserInfo.Inst.CardList.Find(c => c.uniq_id == uid) : null;
		icon.gameObject.SetActive(card != null);
		if (card != null)
		{
			icon.Setup(card);
		}
	}

	/// <summary>
	/// Shows the card of base id bid as the profile card; 0 shows none.
	/// </summary>
	public void SetProfileCard(int bid)
	{
		ProfileCardBaseId = bid;
		profileCardTexture.gameObject.SetActive(bid > 0);
		if (bid > 0)
		{
			TextureLoader.SetID(profileCardTexture, TextureUtil.Path.UNIT_ICON, bid);
		}
	}

	/// <summary>
	/// The window slides in (or is put in place at once without is_anim); on_finish runs after.
	/// </summary>
	public void MoveWindowIn(bool is_anim, Action on_finish)
	{
		if (is_anim)
		{
			windowTrans.TransformToDefault_cb(false);
		}
		else
		{
			windowTrans.SetPosToDefault_cb();
		}
		if (on_finish != null)
		{
			on_finish();
		}
	}

	public void MoveWindowOut(bool is_anim)
	{
		if (is_anim)
		{
			windowTrans.TransformToTarget_cb(false);
		}
		else
		{
			windowTrans.SetPosToTarget_cb();
		}
	}
}
