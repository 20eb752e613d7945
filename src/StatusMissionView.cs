/*
 * Runs a mission window with four tabs. Each tab has a click listener, a content object, a scroll
 * panel and a notification badge. Initialize must run first: it wires the tab clicks and the
 * collect-all button. Clicking a tab other than the current one plays a sound and sets
 * CurrentTabType. That setter brings the chosen tab's sprites forward, shows only its content,
 * invokes that tab's optional callback, and then calls the tutorial sealing routine.
 */
using System;
using UnityEngine;

public class StatusMissionView : SingletonBase<StatusMissionView>
{
	/// <summary>
	/// The selected tab's sprites get depth 30 and the other tabs get 20, so the selected tab draws
	/// over its neighbours.
	/// </summary>
	private const int MainTabDepth = 30;

	private const int SubTabDepth = 20;

	[Serializable]
	public class DailyDataInfo
	{
		public UIEventListener tab;

		public GameObject obj;

		public NGUIScrollPanel panel;

		public UILabel rTime;

		public GameObject hitObj;

		[SerializeField]
		private NotificationContext.BadgeInfo NotificationInfo;

		/// <summary>
		/// Write-only. The count goes to NotificationContext together with this tab's serialized
		/// badge info, so each tab's badge is updated separately.
		/// </summary>
		public int NotificationNum
		{
			set
			{
				NotificationContext.SetBadgeNum(NotificationInfo, value);
			}
		}
	}

	[Serializable]
	public class NormalDataInfo
	{
		public UIEventListener tab;

		public GameObject obj;

		public NGUIScrollPanel panel;

		public GameObject hitObj;

		[SerializeField]
		private NotificationContext.BadgeInfo NotificationInfo;

		public int NotificationNum
		{
			set
			{
				NotificationContext.SetBadgeNum(NotificationInfo, value);
			}
		}
	}

	[Serializable]
	public class EventDataInfo
	{
		public UIEventListener tab;

		public GameObject obj;

		public NGUIScrollPanel panel;

		public UILabel rTime;

		public GameObject hitObj;

		[SerializeField]
		private NotificationContext.BadgeInfo NotificationInfo;

		public int NotificationNum
		{
			set
			{
				NotificationContext.SetBadgeNum(NotificationInfo, value);
			}
		}
	}

	[Serializable]
	public class PremiumDataInfo
	{
		public UIEventListener tab;

		public GameObject obj;

		public NGUIScrollPanel panel;

		public UILabel rTime;

		public GameObject hitObj;

		public GameObject informationPremiumPack;

		[SerializeField]
		private NotificationContext.BadgeInfo NotificationInfo;

		public int NotificationNum
		{
			set
			{
				NotificationContext.SetBadgeNum(NotificationInfo, value);
			}
		}
	}

	public enum TabType
	{
		Daily_Mission,
		Normal_Mission,
		Event_Mission,
		Premium_Mission
	}

	public Action dailyAction;

	public Action normalAction;

	public Action eventAction;

	public Action premiumAction;

	[SerializeField]
	private WindowBase winBase;

	[SerializeField]
	private DailyDataInfo dailyData;

	[SerializeField]
	private NormalDataInfo normalData;

	[SerializeField]
	private EventDataInfo eventData;

	[SerializeField]
	private PremiumDataInfo premiumData;

	[SerializeField]
	private GameObject touchEvent;

	[SerializeField]
	private UIEventListener allGetButton;

	private TabType currentType;

	/// <summary>
	/// Write-only and inverted: true deactivates the touchEvent object and false activates it.
	/// </summary>
	public bool TouchEvent
	{
		set
		{
			touchEvent.SetActive(!value);
		}
	}

	public DailyDataInfo DailyData => dailyData;

	public NormalDataInfo NormalData => normalData;

	public EventDataInfo EventData => eventData;

	public PremiumDataInfo PremiumData => premiumData;

	public WindowBase WinBase => winBase;

	/// <summary>
	/// The setter has no equality check, so assigning the current tab again re-applies depths and
	/// visibility and fires the callback again. The click handlers in Initialize skip that case
	/// themselves.
	/// </summary>
	public TabType CurrentTabType
	{
		get
		{
			return currentType;
		}
		set
		{
			currentType = value;
			switch (currentType)
			{
			case TabType.Daily_Mission:
				TabDepthSetting(dailyData.tab.gameObject, premiumData.tab.gameObject, normalData.tab.gameObject, eventData.tab.gameObject);
				TabPanelSetting(dailyData.obj, premiumData.obj, normalData.obj, eventData.obj);
				if (dailyAction != null)
				{
					dailyAction();
				}
				break;
			case TabType.Normal_Mission:
				TabDepthSetting(normalData.tab.gameObject, premiumData.tab.gameObject, dailyData.tab.gameObject, eventData.tab.gameObject);
				TabPanelSetting(normalData.obj, premiumData.obj, dailyData.obj, eventData.obj);
				if (normalAction != null)
				{
					normalAction();
				}
				break;
			case TabType.Event_Mission:
				TabDepthSetting(eventData.tab.gameObject, premiumData.tab.gameObject, normalData.tab.gameObject, dailyData.tab.gameObject);
				TabPanelSetting(eventData.obj, premiumData.obj, normalData.obj, dailyData.obj);
				if (eventAction != null)
				{
					eventAction();
				}
				break;
			case TabType.Premium_Mission:
				// The other three tabs are listed in different orders in these two calls. The
				// order has no effect, because each one just gets depth 20 or is deactivated.
				TabDepthSetting(premiumData.tab.gameObject, normalData.tab.gameObject, dailyData.tab.gameObject, eventData.tab.gameObject);
				TabPanelSetting(premiumData.obj, eventData.obj, normalData.obj, dailyData.obj);
				if (premiumAction != null)
				{
					premiumAction();
				}
				break;
			}
			// This runs after every assignment, including values outside the four enum cases,
			// which skip the switch entirely.
			Tutorial.TutorialSealedManager.SealedDailyMission(true);
		}
	}

	public Action<TabType> OnClickAllGetButton { get; set; }

	public bool IsLockReceive { get; set; }

	/// <summary>
	/// Each handler is assigned rather than added, so calling this again replaces the earlier
	/// handlers instead of stacking them.
	/// </summary>
	public void Initialize()
	{
		dailyData.tab.onClick = delegate(GameObject go)
		{
			if (currentType != TabType.Daily_Mission)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				CurrentTabType = TabType.Daily_Mission;
			}
		};
		normalData.tab.onClick = delegate(GameObject go)
		{
			if (currentType != TabType.Normal_Mission)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				CurrentTabType = TabType.Normal_Mission;
			}
		};
		eventData.tab.onClick = delegate(GameObject go)
		{
			if (currentType != TabType.Event_Mission)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				CurrentTabType = TabType.Event_Mission;
			}
		};
		premiumData.tab.onClick = delegate(GameObject go)
		{
			if (currentType != TabType.Premium_Mission)
			{
				SeManager.PlaySE(SECommonDef.SELECT, false);
				CurrentTabType = TabType.Premium_Mission;
			}
		};
		// The current tab is read when the button is clicked, so the callback receives whichever
		// tab is selected at that moment.
		allGetButton.onClick = delegate
		{
			if (OnClickAllGetButton != null)
			{
				OnClickAllGetButton(CurrentTabType);
			}
		};
	}

	public void SetAllGetButtonVisibility(bool isVisible)
	{
		allGetButton.gameObject.SetActive(isVisible);
	}

	/// <summary>
	/// Sets the depth on the object's own sprite and on every sprite beneath it. Sprites named
	/// icon_infobadge keep their own depth, so a badge keeps its own draw order over the tab.
	/// </summary>
	private void SetDepth(GameObject obj, int depth)
	{
		UISprite component = obj.GetComponent<UISprite>();
		if (component != null)
		{
			component.depth = depth;
		}
		// GetComponentsInChildren also returns the root's own sprite. A root sprite named
		// icon_infobadge therefore still gets the new depth from the step above.
		UISprite[] componentsInChildren = obj.GetComponentsInChildren<UISprite>();
		foreach (UISprite uISprite in componentsInChildren)
		{
			if (!(uISprite.spriteName == "icon_infobadge"))
			{
				uISprite.depth = depth;
			}
		}
	}

	private void TabDepthSetting(GameObject main, params GameObject[] sub)
	{
		SetDepth(main, MainTabDepth);
		foreach (GameObject obj in sub)
		{
			SetDepth(obj, SubTabDepth);
		}
	}

	/// <summary>
	/// The main object is activated before the others are deactivated. An object passed both as
	/// main and in sub would therefore end up hidden.
	/// </summary>
	private void TabPanelSetting(GameObject main, params GameObject[] sub)
	{
		main.SetActive(value: true);
		foreach (GameObject gameObject in sub)
		{
			gameObject.SetActive(value: false);
		}
	}
}
