/*
 * Exposes the shop screen's widgets to GoodsListController. It has write-only setters for the CP
 * labels and the campaign badge, and getters for the scroll panel and the buttons. Awake moves the
 * window to its out position, and the controller slides it in later. Start builds the top and
 * bottom menu bars with closeAction, so closeAction must be assigned before Start runs.
 */
using System;
using UnityEngine;

public class GoodsListView : ObjectGroupTransformerBaseView
{
	
	[SerializeField]
	private Transform topMenuParent;
	
	[SerializeField]
	private Transform bottomMenuParent;
	
	[SerializeField]
	private NGUIScrollPanel panel;
	
	[SerializeField]
	private UILabel cp;
	
	[SerializeField]
	private UILabel freeCp;
	
	[SerializeField]
	private UIEventListener policy;
	
	[SerializeField]
	private UIEventListener cpHistory;
	
	[SerializeField]
	private NotificationContext.BadgeInfo campaignNotificationInfo;


	public string ShopNotificationInfo {
		set
		{
			NotificationContext.SetBadgeTxt(campaignNotificationInfo, value);
		}
	}
	
	public NGUIScrollPanel Panel
	{
		get { return this.panel; }
	}
	
	public string Cp {
		set { this.cp.text = value; }
	}
	
	public string FreeCp {
		set { this.freeCp.text = value; }
	}
	
	public UIEventListener PolicyBtn
	{
		get { return policy; }
	}
	
	public UIEventListener CpHistory
	{
		get { return cpHistory; }
	}

	public UIEventListener buyBtn;
	public System.Action closeAction;

	void Awake()
	{
		this.WindowOut();
	}
	
	void Start()
	{
		MenuBarManager.CreateMenuBar(this.topMenuParent, this.bottomMenuParent,
		                             Localization.Get("SHOP_TITLE"),
		                             Localization.Get("TOP_BAR_SUB_MESSAGE_SHOP"),
		                             this.closeAction);
	}
	
	
}
