/*
 * Opens one campaign-list panel, asks the server for the game-contents status and then for the
 * campaign list, and fills a recycling scroll panel with one row per campaign. Setup creates the
 * panel and starts this chain of requests. Each response handler first checks that the static
 * instance is still this object, so a reply that arrives after Clear is ignored. Closing the
 * Window leads to Clear, which removes the UI group and resets both static instances.
 */
using UnityEngine;
using System.Collections.Generic;

namespace CampaignList
{
	public class Manager : MonoBehaviour
	{
		public static bool IsOpen
		{
			get { return m_instance != null ? true : false; }
		}
		/// <summary>
		/// Returns null while no panel is open; ViewContainer reads this value when it decides
		/// which rows to seal.
		/// </summary>
		public static GameContentsStatusResponse ContentsStatus
		{
			get
			{
				if (m_instance == null)	return null;
				return m_instance.m_connect.ResponseGameContentsStatus;
			}
		}

		const string path = "Assets/Design/MenuUI/MenuFlow/CampaignList/Prefab/panel_campaign_list.prefab";
		const string group = "CampaignList";
		const string layer = "ui_object";
		
		static Manager m_instance = null;
		
		[SerializeField]
		UILabel m_titleLabel;
		[SerializeField]
		NGUIScrollPanel m_scrollPanel;
		[SerializeField]
		UILabel m_infoLabel;

		List<CampaignData> m_campaignList;
		Connect m_connect;

		void Start()
		{
			// Window's Awake sets Window.Instance, so the window must exist by the time this runs;
			// a close then goes through OnFinishedClose to Clear.
			Window.Instance.ClosedDelegate = OnFinishedClose;
		}
		
		public static void Setup()
		{
			// A second call while a panel is open does nothing, so only one panel and one request
			// chain exist at a time.
			if (m_instance != null) return;

			GameObject panel_obj = UIManager.InstantiatePanel(path, group);
			panel_obj.name = panel_obj.name;
			panel_obj.SetLayerRecrusively(LayerMask.NameToLayer(layer));

			m_instance = panel_obj.GetComponent<Manager>();
			m_instance.m_campaignList = new List<CampaignData>();
			m_instance.m_connect = new Connect();
			m_instance.m_connect.RequestGameContentsStatus(m_instance.OnFinishedContentsStatus);
		}

		public static void Clear()
		{
			// The static instance is nulled here, so any server reply still in flight fails the
			// m_instance check in the handlers below.
			UIManager.ClearGroup(group);
			m_instance = null;
			Window.Clear();
		}

		void OnFinishedClose( WindowBase base_ )
		{
			Clear();
		}

		/// <summary>
		/// The scroll panel calls this when it reuses a row object for another index; rows are
		/// always drawn with the dark overlay off.
		/// </summary>
		void ReplaceContainerDelegate( int prevIdx_, int nextIdx_, GameObject go_ )
		{
			CampaignList.ViewContainer comp = go_.GetComponent<ViewContainer>();
			if (comp != null) {
				comp.Setting(m_campaignList[nextIdx_], false);
			}
		}

		void OnFinishedContentsStatus(bool isSuccess_)
		{
			if (m_instance != this) return;
			// The campaign list is requested whether or not the status call succeeded.
			m_instance.m_connect.RequestGameCampaignGetList(m_instance.OnFinishedCampaignGetList);
		}

		void OnFinishedCampaignGetList(bool isSuccess_)
		{
			if (m_instance != this) return;
			if (!isSuccess_) return;

			SSvCampaignGroupList[] list = m_connect.ResponseGameCampaignGetList.c_list;
			for(int i=0; i<list.Length; i++)
			{
				CampaignData data = new CampaignData(TextureUtil.Path.NONE, 0, list[i].name, list[i].detail, list[i].end_ts, list[i].tran);
				m_campaignList.Add(data);
			}
			m_titleLabel.text = string.Format(Localization.Get("CAMPAIGN_LIST_TITLE"), m_campaignList.Count);

			// Sorts ascending by Time. For example, times 500 and 300 compare as 200, so the 300
			// entry comes first.
			m_campaignList.Sort(delegate( CampaignData lhs, CampaignData rhs ) {
				return (int)(lhs.Time - rhs.Time);
			});

			// The replace delegate must be in place before StartLoad, which builds rows for the
			// given count.
			m_instance.m_scrollPanel.ReplaceDelegate = m_instance.ReplaceContainerDelegate;
			m_instance.m_scrollPanel.StartLoad(m_instance.m_campaignList.Count);

			if (m_campaignList.Count <= 0) {
				m_infoLabel.text = Localization.Get("CAMPAIGN_LIST_NONE_INFO");
			} else {
				m_infoLabel.text = Localization.Get("CAMPAIGN_LIST_INFO");
			}
		}
	}
}
